/*
 * Keeps one object alive across scenes that connects game services, in-app purchases, Google
 * Mobile Ads banners and interstitials, and Supersonic rewarded video. Awake makes the first
 * instance the shared Instance and destroys later copies. Start then reads the stored "NoAds" flag
 * and initializes ads, game services and purchases, in that order. The "NoAds" value in
 * ObscuredPrefs is the state these paths share: purchase and restore write 1, and BannerInit
 * rereads it to decide between showing and hiding the banner. The purchase and restore paths then
 * load "GameScene".
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SA.IOSNative.StoreKit;
using SA.Common.Pattern;


public class ThirdPartyManager : MonoBehaviour
{
    private static ThirdPartyManager instance = null;
    /// <summary>
    /// The setter discards its value, so the Instance property can only be set through Awake.
    /// </summary>
    public static ThirdPartyManager  Instance
    {
        get
        {
            return instance;
        }

        set
        { }
    }

    /// <summary>
    /// Created lazily by BannerInit the first time it is needed and reused after that; EraseBanner
    /// only hides it.
    /// </summary>
    public GoogleMobileAdBanner banner = null;

    private void Awake()
    {
        // Because the first object survives scene loads, a copy in a reloaded scene finds instance
        // already set and destroys itself and this component, so only one manager stays alive.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
            DestroyImmediate(this);
        }
    }

    /// <summary>
    /// Cached copy of the stored "NoAds" flag, where 1 means ads were bought; BannerInit refreshes
    /// it on every call.
    /// </summary>
    private int BuyNoAds = 0;
    private int CheckRewardAds = 0;
    GameObject GetCoinManager;
    GameObject RevivalManager;
    GameObject BuyBallManager;
    GameObject AudioManager;

    //서버 코드 ! super sonic ! 
    public const string SuperSonicIOS =
            "YOUR_SUPERSONIC_IOS_APP_KEY";
    public const string SuperSonicAndroid =
            "YOUR_SUPERSONIC_ANDROID_APP_KEY";

    private void Start()
    {
        // Defaults to 0 when no flag has been stored yet.
        BuyNoAds = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("NoAds", 0);

        ADInit();

        GameServiceInit();
        InAppInit();
    }

    #region 게임 서비스
    private void GameServiceInit()
    {
        // Subscribes before connecting; both handlers are empty, so connection changes trigger no
        // action here.
        UM_GameServiceManager.OnPlayerConnected += OnPlayerConnected;
        UM_GameServiceManager.OnPlayerDisconnected += OnPlayerDisconnected;

        UM_GameServiceManager.Instance.Connect();
    }
    void OnPlayerConnected()
    {
    }

    void OnPlayerDisconnected()
    {
    }

    #region leaderboard & achievement

    /// <summary>
    /// Forwards the score unchanged; the caller supplies the leaderboard ID.
    /// </summary>
    public void UpdateLeaderBoard(string leaderboardID, long score)
    {
        UM_GameServiceManager.Instance.SubmitScore(leaderboardID, score);
    }
    public void UpdateAchievement(string achievementID)
    {
        UM_GameServiceManager.Instance.UnlockAchievement(achievementID);
    }

    public void ShowLeaderBoard()
    {
        UM_GameServiceManager.Instance.ShowLeaderBoardsUI();
    }

    public void ShowAchievement()
    {
        UM_GameServiceManager.Instance.ShowAchievementsUI();
    }
    #endregion
    #endregion

    #region 인앱 구매
    private void InAppInit()
    {
        UM_InAppPurchaseManager.Client.Connect();
        // Results arrive from two sources: the cross-platform client's restore and purchase
        // events, and the StoreKit PaymentManager's transaction events.
        UM_InAppPurchaseManager.Client.OnRestoreFinished += OnRestoreFinished;
        PaymentManager.OnTransactionComplete += OnTransactionComplete;

        UM_InAppPurchaseManager.Client.OnPurchaseFinished += OnPurchaseFinished;
    }

    /// <summary>
    /// Checks only the "no_ads" product and takes no action for it.
    /// </summary>
    public void OnTransactionComplete(PurchaseResult tmpResult)
    {
        if (tmpResult.ProductIdentifier == "no_ads")
        {
        }
    }
    public void EraseBanner()
    {
        if (banner != null)
        {
            banner.Hide();
        }
    }

    /// <summary>
    /// If the client already reports "no_ads" as owned, the flag is stored and the banner hidden
    /// first. A restore is then requested and the purchase of itemID is started; its outcome
    /// arrives in OnPurchaseFinished.
    /// </summary>
    public void PurchaseItem(string itemID)
    {


        if (UM_InAppPurchaseManager.Client.IsProductPurchased("no_ads"))
        {

            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("NoAds", 1);
            // Because the flag is now 1, BannerInit takes its hide branch.
            Instance.BannerInit();
        }
        UM_InAppPurchaseManager.Client.RestorePurchases();
        UM_InAppPurchaseManager.Client.Purchase(itemID);

    }

    void OnPurchaseFlowFinishedAction(UM_PurchaseResult result)
    {
    }
    /// <summary>
    /// For a successful "no_ads" purchase, it stores the flag, hides the banner and loads
    /// GameScene. Products other than "no_ads" are ignored.
    /// </summary>
    void OnPurchaseFinished(UM_PurchaseResult result)
    {
        if (result.isSuccess)
        {
            switch (result.product.id)
            {
                case "no_ads":
                    CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("NoAds", 1);
                    Instance.BannerInit();
                    SceneManager.LoadScene("GameScene");
                    break; //모든 광고 제거
            }
        }

        else
        {

        }

        // Runs whatever the outcome, so any "no_ads" result loads GameScene here, and a successful
        // one loads it a second time.
        if(result.product.id == "no_ads")
        {
            SceneManager.LoadScene("GameScene");
        }
    }

    public void RestoreItem()
    {
        Restore();
    }
    /// <summary>
    /// Sets the flag from the client's owned state, requests a restore, and loads GameScene without
    /// waiting for OnRestoreFinished.
    /// </summary>
    public void Restore()
    {

        if (UM_InAppPurchaseManager.Client.IsProductPurchased("no_ads"))
        {
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("NoAds", 1);
            Instance.BannerInit();
        }
        UM_InAppPurchaseManager.Client.RestorePurchases();
        SceneManager.LoadScene("GameScene");

    }

    private void OnRestoreFinished(UM_BaseResult result)
    {
        if (result.IsSucceeded)
        {

        }

    }
    #endregion

    #region ADs

    /// <summary>
    /// Rereads the flag on every call. When it is not 1, it creates a bottom-center banner if none
    /// exists and shows it; when it is 1, it hides the banner.
    /// </summary>
    public void BannerInit()
    {
        BuyNoAds = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("NoAds", 0);

        if (BuyNoAds != 1)
        {
            if (banner == null)
            {
                banner = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.BANNER);
            }
            banner.Show();
        }
        else
        {
            // banner is still null here if it was never created, and the resulting exception is
            // swallowed.
            try
            {
                banner.Hide();
            }
            catch(Exception) { }
            
        }
    }

    /// <summary>
    /// Loads the first interstitial right away; InterstitialClosed loads the next one each time an
    /// ad is dismissed.
    /// </summary>
    private void ADInit()
    {
        GoogleMobileAd.Init();
        GoogleMobileAd.OnInterstitialClosed += InterstitialClosed;
        GoogleMobileAd.LoadInterstitialAd();

        SupersonicEvents.onRewardedVideoInitSuccessEvent += RewardedVideoInitSuccessEvent;
        SupersonicEvents.onRewardedVideoInitFailEvent += RewardedVideoInitFailEvent;
        SupersonicEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        SupersonicEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        SupersonicEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        SupersonicEvents.onVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
        SupersonicEvents.onVideoStartEvent += VideoStartEvent;
        SupersonicEvents.onVideoEndEvent += VideoEndEvent;



        Supersonic.Agent.start();
        // Rewarded video is initialized with the Android key and the fixed uniqueUserId on every
        // platform.
        Supersonic.Agent.initRewardedVideo(SuperSonicAndroid, uniqueUserId);
    }

    public void ShowInterstitialAd() //구글 광고 콜 
    {

        GoogleMobileAd.ShowInterstitialAd();
    }

    //callback func googleAd 
    void InterstitialClosed()
    {
        GoogleMobileAd.LoadInterstitialAd();
    }

    //show supersonic
    public void ShowRewardAd()
    {
        // When no video is available, it re-initializes and calls show in the same call without
        // waiting for the init result.
        if (Supersonic.Agent.isRewardedVideoAvailable())
            Supersonic.Agent.showRewardedVideo();
        else
        {
            Supersonic.Agent.initRewardedVideo(SuperSonicAndroid, uniqueUserId);
            Supersonic.Agent.showRewardedVideo();
        }
    }


    /// <summary>
    /// Fixed value passed on every rewarded-video init, so every install uses the same user ID.
    /// </summary>
    string uniqueUserId = "toucha";

    void VideoAvailabilityChangedEvent(bool available)
    { 
    }

    /// <summary>
    /// Only reads the stored "CheckRewardAds" value into a field; no reward is granted here.
    /// </summary>
    void RewardedVideoAdRewardedEvent(SupersonicPlacement placement)
    {
        CheckRewardAds = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("CheckRewardAds", 0);
    }
    void RewardedVideoAdClosedEvent()
    {
    }
    void RewardedVideoInitSuccessEvent()
    {
    }
    void RewardedVideoInitFailEvent(SupersonicError error)
    {
    }
    void RewardedVideoAdOpenedEvent()
    {
    }


    void VideoStartEvent()
    {
    }
    void VideoEndEvent()
    {
    }

    #endregion





    public void ClickFacebook()
    {
        // Opens the link in whatever browser or app handles it.
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }
    public void ClickRate()
    {
        // The market scheme opens the store listing through the Play Store app on Android.
        Application.OpenURL("market://details?id=com.example.toucha");
    }






}
