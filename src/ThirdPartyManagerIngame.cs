/*
 * Scene-side button handlers that forward to the persistent ThirdPartyManager.Instance. They also
 * show a loading image while a purchase or restore runs. The image is hidden only by
 * LoadingActiveFalse, and both paths end by loading GameScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThirdPartyManagerIngame : MonoBehaviour
{
    public GameObject LoadingImg = null;

    private int InterAdsCount = 0;
    private int CheckAds = 0;
    private int BuyNoAds = 0;

    // Use this for initialization
    private void Start()
    {
    }

    /// <summary>
    /// The loading image appears at once, while the purchase starts one second later through the
    /// coroutine.
    /// </summary>
    public void PurchaseNoAds()
    {
        StartCoroutine(StartPurchaseNoAds());
        LoadingImg.SetActive(true);
    }

    private IEnumerator StartPurchaseNoAds()
    {
        yield return new WaitForSeconds(1.0f);

        ThirdPartyManager.Instance.PurchaseItem("no_ads");
    }

    public void LoadingActiveFalse()
    {
        LoadingImg.SetActive(false);
    }

    public void FaceBook()
    {
        ThirdPartyManager.Instance.ClickFacebook();
    }

    public void RateUs()
    {
        ThirdPartyManager.Instance.ClickRate();
    }

    public void ShowLeaderBoard()
    {
        ThirdPartyManager.Instance.ShowLeaderBoard();
    }

    public void ShowAchievement()
    {
        ThirdPartyManager.Instance.ShowAchievement();
    }

    public void ReStore()
    {
        LoadingImg.SetActive(true);
        ThirdPartyManager.Instance.RestoreItem();
    }

    public void SetLoadingImg(GameObject Image)
    {
    }

    /// <summary>
    /// Reads the stored flag: 0 shows the banner, and any other value hides it. BannerInit, by
    /// contrast, hides only on 1.
    /// </summary>
    public void SetBanner()
    {
        BuyNoAds = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("NoAds", 0);
        if (BuyNoAds == 0)
        {
            ThirdPartyManager.Instance.BannerInit();
        }
        else
        {
            ThirdPartyManager.Instance.EraseBanner();
        }
    }
}
