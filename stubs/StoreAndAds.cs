// Stand-ins for the store, ad and game-service SDKs (the cross-platform store and game-service managers, iOS StoreKit,
// Google Mobile Ads, Supersonic). They print what they are asked to do and raise the events that the SDKs raise.
// The store answers unpaid: only a test's own call to MarkPaid makes a product paid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SA.Common.Pattern
{
    /// <summary>One shared instance, made on first use.</summary>
    public abstract class Singleton<T> where T : Singleton<T>, new()
    {
        static T instance;

        public static T Instance => instance ?? (instance = new T());
    }
}

namespace SA.IOSNative.StoreKit
{
    public class PurchaseResult
    {
        public string ProductIdentifier { get; set; }
    }

    public static class PaymentManager
    {
        /// <summary>
        /// Nothing in this stub raises OnTransactionComplete, whereas StoreKit's payment manager
        /// raises it when a transaction finishes.
        /// </summary>
        public static event Action<PurchaseResult> OnTransactionComplete;
    }
}

static class SdkEvents
{
    /// <summary>Calls each handler, except those of a destroyed Unity object, which has left the game.</summary>
    internal static void Raise(Delegate handlers, params object[] args)
    {
        if (handlers == null) return;
        foreach (Delegate handler in handlers.GetInvocationList())
            if (!(handler.Target is UnityEngine.Object owner) || owner) handler.DynamicInvoke(args);
    }
}

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
    public static event Action OnPlayerConnected;
    public static event Action OnPlayerDisconnected;

    readonly Dictionary<string, long> scores = new Dictionary<string, long>();
    readonly List<string> achievements = new List<string>();

    /// <summary>
    /// Connects at once, with no sign-in and no failure, and nothing here raises
    /// OnPlayerDisconnected; the real service connects only after the player signs in.
    /// </summary>
    public void Connect() => SdkEvents.Raise(OnPlayerConnected);

    public void SubmitScore(string leaderboardId, long score)
    {
        scores[leaderboardId] = score;
        Console.WriteLine("game service: score " + score + " submitted to " + leaderboardId);
    }

    public void UnlockAchievement(string achievementId)
    {
        if (!achievements.Contains(achievementId)) achievements.Add(achievementId);
        Console.WriteLine("game service: achievement " + achievementId + " unlocked");
    }

    public void ShowLeaderBoardsUI() =>
        Console.WriteLine("game service: leaderboards: " + (scores.Count == 0 ? "nothing submitted" : string.Join(", ", scores.Select(s => s.Key + " " + s.Value))));

    public void ShowAchievementsUI() =>
        Console.WriteLine("game service: achievements: " + (achievements.Count == 0 ? "none unlocked" : string.Join(", ", achievements)));
}

public class UM_InAppProduct
{
    public string id { get; set; }
}

public class UM_BaseResult
{
    public bool IsSucceeded { get; set; }
}

public class UM_PurchaseResult
{
    public bool isSuccess { get; set; }
    public UM_InAppProduct product { get; set; }
}

public class UM_InAppPurchaseManager
{
    public static UM_InAppPurchaseManager Client { get; } = new UM_InAppPurchaseManager();

    readonly HashSet<string> paid = new HashSet<string>();

    public event Action<UM_PurchaseResult> OnPurchaseFinished;
    public event Action<UM_BaseResult> OnRestoreFinished;

    /// <summary>
    /// Does nothing here; the real manager connects to the platform's store before products can be
    /// bought.
    /// </summary>
    public void Connect() { }

    public bool IsProductPurchased(string productId) => paid.Contains(productId);

    /// <summary>For tests alone: marks a product paid, or unpaid again.</summary>
    public void MarkPaid(string productId, bool isPaid)
    {
        if (isPaid) paid.Add(productId);
        else paid.Remove(productId);
    }

    public void Purchase(string productId)
    {
        bool success = paid.Contains(productId);
        Console.WriteLine("store: purchase " + productId + ": " + (success ? "paid" : "not paid"));
        SdkEvents.Raise(OnPurchaseFinished, new UM_PurchaseResult { isSuccess = success, product = new UM_InAppProduct { id = productId } });
    }

    public void RestorePurchases()
    {
        Console.WriteLine("store: restore: " + (paid.Count == 0 ? "nothing to restore" : string.Join(", ", paid)));
        SdkEvents.Raise(OnRestoreFinished, new UM_BaseResult { IsSucceeded = paid.Count > 0 });
    }
}

public enum GADBannerSize { BANNER }

public class GoogleMobileAdBanner
{
    readonly TextAnchor anchor;
    readonly GADBannerSize size;

    internal GoogleMobileAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        this.anchor = anchor;
        this.size = size;
    }

    public void Show() => Console.WriteLine("ads: banner shown (" + size + ", " + anchor + ")");
    public void Hide() => Console.WriteLine("ads: banner hidden");
}

public static class GoogleMobileAd
{
    static bool interstitialLoaded;

    public static event Action OnInterstitialClosed;

    public static void Init() { }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) => new GoogleMobileAdBanner(anchor, size);

    public static void LoadInterstitialAd()
    {
        interstitialLoaded = true;
        Console.WriteLine("ads: interstitial loaded");
    }

    /// <summary>A shown interstitial closes at once.</summary>
    public static void ShowInterstitialAd()
    {
        if (!interstitialLoaded)
        {
            Console.WriteLine("ads: no interstitial loaded");
            return;
        }
        interstitialLoaded = false;
        Console.WriteLine("ads: interstitial shown");
        SdkEvents.Raise(OnInterstitialClosed);
    }
}

public class SupersonicPlacement { }

public class SupersonicError { }

public static class SupersonicEvents
{
    public static Action onRewardedVideoInitSuccessEvent;
    public static Action<SupersonicError> onRewardedVideoInitFailEvent;
    public static Action onRewardedVideoAdOpenedEvent;
    public static Action onRewardedVideoAdClosedEvent;
    public static Action<SupersonicPlacement> onRewardedVideoAdRewardedEvent;
    public static Action<bool> onVideoAvailabilityChangedEvent;
    public static Action onVideoStartEvent;
    public static Action onVideoEndEvent;
}

public class Supersonic
{
    public static Supersonic Agent { get; } = new Supersonic();

    bool videoAvailable;

    public void start() { }

    /// <summary>
    /// Video becomes available at once, with no download, whereas the real SDK reports availability
    /// only after an ad has loaded.
    /// </summary>
    public void initRewardedVideo(string appKey, string userId)
    {
        videoAvailable = true;
        SdkEvents.Raise(SupersonicEvents.onRewardedVideoInitSuccessEvent);
        SdkEvents.Raise(SupersonicEvents.onVideoAvailabilityChangedEvent, true);
    }

    public bool isRewardedVideoAvailable() => videoAvailable;

    /// <summary>A shown video plays to its end at once and rewards the player.</summary>
    public void showRewardedVideo()
    {
        Console.WriteLine("ads: reward video shown");
        SdkEvents.Raise(SupersonicEvents.onRewardedVideoAdOpenedEvent);
        SdkEvents.Raise(SupersonicEvents.onVideoStartEvent);
        SdkEvents.Raise(SupersonicEvents.onVideoEndEvent);
        SdkEvents.Raise(SupersonicEvents.onRewardedVideoAdRewardedEvent, new SupersonicPlacement());
        SdkEvents.Raise(SupersonicEvents.onRewardedVideoAdClosedEvent);
    }
}
