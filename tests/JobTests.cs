using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Play;

/// <summary>One test a job of the game, played through the example's scenes.</summary>
public class JobTests
{
    /// <summary>
    /// Marks the tutorial as finished: a first catch writes this same 1, so booting with it skips
    /// the tutorial and goes straight to the three-two-one countdown.
    /// </summary>
    static void TutorialDone() => ObscuredPrefs.SetInt("TutorialOn", 1);

    [Fact]
    public void LoadingWaitsItsSecondThenOpensGameSceneAndThirdPartyManagerSurvives()
    {
        // Stopping at 0.9 s leaves the one-second loading wait unfinished, so the scene is still
        // Loading; the 0.2 s below crosses it.
        Player player = Boot(wait: 0.9f);
        Assert.Equal("Loading", Engine.SceneName);
        ThirdPartyManager manager = ThirdPartyManager.Instance;

        player.Wait(0.2f);

        Assert.Equal("GameScene", Engine.SceneName);
        Assert.True(Up("Title_UI"));
        // Object's bool conversion makes this fail if the scene change destroyed the manager, and
        // Assert.Same shows no second instance replaced it.
        Assert.True(manager);
        Assert.Same(manager, ThirdPartyManager.Instance);
    }

    [Fact]
    public void TitleShowsStartAfterASecondAndNoAdsButtonsFollowThePref()
    {
        Player player = Boot();
        // The start button must appear between 0.8 s and 1.1 s after boot.
        player.Wait(0.8f);
        Assert.False(Up("Btn_Start"));
        player.Wait(0.3f);
        Assert.True(Up("Btn_Start"));
        Assert.True(Up("Btn_NoAds"));
        Assert.False(Up("Btn_ReStore"));

        // A second boot with the NoAds pref already at 1 hides the purchase button from the start;
        // the restore button stays hidden in both boots.
        Boot(() => ObscuredPrefs.SetInt("NoAds", 1));

        Assert.False(Up("Btn_NoAds"));
        Assert.False(Up("Btn_ReStore"));
    }

    [Fact]
    public void FirstPlayFreezesTheTutorialArrowAndACatchEndsTheTutorialForGood()
    {
        Player player = Boot();
        player.Wait(1);
        player.Run("click Btn_Start");
        // In the tutorial the arrow moves at first and then stops, which is when the aim hint is
        // shown.
        Assert.True(player.FliesWithin(1));
        player.Wait(0.4f);
        Assert.False(player.FliesWithin(0.5f));
        Assert.True(Up("Img_TutorialAim"));

        player.Tap(Head);

        Assert.False(Up("Img_TutorialAim"));
        Assert.Equal(1, ObscuredPrefs.GetInt("TutorialOn", 0));
    }

    [Fact]
    public void LaterPlaysCountThreeTwoOneThenLaunch()
    {
        Player player = Boot(TutorialDone);
        player.Wait(1);
        player.Run("click Btn_Start");
        // Timeline: "3" at 0.65 s, then one digit per 0.5 s; at "1" the arrow still holds for 0.45
        // s, then launches within 3.2 s and the counter hides.
        player.Wait(0.65f);
        Assert.Equal("3", Text("Text_Count"));
        player.Wait(0.5f);
        Assert.Equal("2", Text("Text_Count"));
        player.Wait(0.5f);
        Assert.Equal("1", Text("Text_Count"));
        Assert.False(player.FliesWithin(0.45f));

        Assert.True(player.FliesWithin(3.2f));
        Assert.False(Up("Text_Count"));
    }

    [Fact]
    public void SavedTotalPutsTheSpeedInItsBand()
    {
        Player player = Boot(() =>
        {
            TutorialDone();
            PlayerPrefs.SetFloat("TotalScore", 2500);
        });
        player.StartRun();
        Assert.True(player.FliesWithin(5));

        Vector3 from = ArrowPosition;
        player.Wait(0.2f);
        // Speed is the distance the arrow covers in 0.2 s; a saved total of 2500 must give 34 to
        // 38 units per second.
        float speed = Vector3.Distance(from, ArrowPosition) / 0.2f;

        Assert.InRange(speed, 34, 38);
    }

    [Fact]
    public void CatchOnTheHeadScoresAHundredAndRaisesStageTotalAndBackground()
    {
        Player player = Boot();
        player.StartTutorial();

        player.Tap(Head);
        player.Wait(0.5f);

        Assert.Contains("game service: achievement touch100 unlocked", Output.ToString());
        Assert.Contains("sound: catch", Output.ToString());
        Assert.Equal("100%", Text("Text_Percent"));
        Assert.Equal("1", Text("Text_Stage"));
        Assert.Equal("100", Text("Text_TotalScore"));
        Assert.Equal(100, PlayerPrefs.GetFloat("TotalScore"));
        // After another 0.7 s the next background image has faded fully in, and the next launch
        // comes within 3.5 s.
        player.Wait(0.7f);
        Assert.Equal(1, Find<UnityEngine.UI.Image>("Bg2").color.a);
        Assert.True(player.FliesWithin(3.5f));
    }

    [Theory]
    [InlineData(87, 75)]
    [InlineData(-15, 100)]
    public void CatchScoresByTheTapsDistanceAboveTheHead(float pixelsAbove, int percent)
    {
        Player player = Boot();
        player.StartTutorial();

        player.Tap(Head, pixelsAbove);

        Assert.Equal(percent + "%", Text("Text_Percent"));
    }

    [Fact]
    public void MissOnEmptySpaceShowsThePooledMissEffectThenGameOver()
    {
        Player player = Boot(TutorialDone);
        player.StartRun();

        player.Run("tap 900 1000");

        Assert.Contains("sound: miss", Output.ToString());
        Assert.True(Up("GameOver_UI"));
        GameObject miss = GameObject.Find("MissEffect");
        // The miss effect is placed at the tapped point: its y matches the tap's world y to three
        // decimal places.
        Assert.Equal(Camera.main.ScreenToWorldPoint(new Vector3(900, 1000)).y, miss.transform.position.y, 3);
        player.Wait(1);
        Assert.False(Up("MissEffect"));
        // Once hidden, the pool hands back the very same object, so the effect went back to the
        // pool rather than being destroyed.
        Assert.Same(miss, ObjectPool.Instance.PullObject("MissEffect"));
    }

    [Fact]
    public void MissIsIgnoredInTheTutorialWhileTheUIIsUpAndOnASelectedButton()
    {
        Player player = Boot();
        player.StartTutorial();
        // Three cases that must not count as a miss: a tap during the tutorial, a tap while the
        // title is still up, and a tap that lands on a button.
        player.Run("tap 900 1000");
        Assert.False(Up("GameOver_UI"));

        player = Boot(TutorialDone);
        player.Run("tap 900 1000");
        Assert.False(Up("GameOver_UI"));

        player = Boot(TutorialDone);
        player.StartRun();
        player.Run("click EffectSoundOn");
        Assert.False(Up("GameOver_UI"));
        Assert.DoesNotContain("sound: miss", Output.ToString());
    }

    [Fact]
    public void ArrowReachingTheTargetEndsTheRun()
    {
        Player player = Boot(TutorialDone);
        player.StartRun();

        // With no tap, four seconds let the arrow fall past y = -7 to the target and stop there.
        player.Wait(4);

        Assert.True(Up("GameOver_UI"));
        Assert.True(ArrowPosition.y < -7);
        Assert.False(player.FliesWithin(0.5f));
    }

    [Fact]
    public void RetryReloadsGameSceneWithTheTitle()
    {
        Player player = Boot(TutorialDone);
        player.StartRun();
        player.Run("tap 900 1000");
        GameObject oldArrow = GameObject.Find("Arrow");

        player.Run("click Btn_Retry");

        // Object's == treats a destroyed object as null, so this passes once the reload has
        // destroyed the old arrow.
        Assert.True(oldArrow == null);
        Assert.True(Up("Title_UI"));
        Assert.False(Up("GameOver_UI"));
        Assert.True(ThirdPartyManager.Instance);
    }

    [Fact]
    public void ContinuePanelGivesUpToGameOverOrCountsDownAndFliesAgain()
    {
        Player player = Boot(TutorialDone);
        player.StartRun();
        player.Run("tap 900 1000");
        ContinueManager continueManager = Find<ContinueManager>("ContinueManager");

        continueManager.StartContinueAnimaion();
        Assert.True(Up("Continue_UI"));
        // Game over is hidden by hand first, so the assertion below proves that Give Up shows it.
        Find<GameoverManager>("GameoverManager").GameOver_UI.SetActive(false);
        player.Run("click Btn_GiveUp");
        Assert.False(Up("Continue_UI"));
        Assert.True(Up("GameOver_UI"));

        // The second pass takes the watch-an-ad branch, which starts a fresh countdown from 3
        // before the arrow flies again.
        continueManager.StartContinueAnimaion();
        player.Run("click Btn_ShowAds");
        Assert.False(Up("Continue_UI"));
        Assert.Equal("3", Text("Text_Count"));
        player.Wait(1.6f);
        Assert.True(player.FliesWithin(5));
    }

    [Fact]
    public void MuteButtonsFlipPersistAndSilence()
    {
        Player player = Boot();
        player.Run("click BackSoundOn");
        player.Run("click EffectSoundOn");
        Assert.True(Find<AudioSource>("Bgm").mute);
        Assert.True(Find<AudioSource>("Effect").mute);
        // Clearing Output limits the final check to sounds played after the reload.
        Output.GetStringBuilder().Clear();

        SceneManager.LoadScene("GameScene");
        player.Wait(0.1f);
        // The reloaded scene shows the saved mute state on the button's sprite.
        Assert.Equal("SoundOff", Find<UnityEngine.UI.Image>("BackSoundOn").sprite.name);
        player.Run("click BackSoundOn");

        Assert.False(Find<AudioSource>("Bgm").mute);
        Assert.True(Find<AudioSource>("Effect").mute);
        // Only background music was unmuted, so just its pref returns to 0 while the effect mute
        // stays saved as 1.
        Assert.Equal(0, PlayerPrefs.GetInt("MuteBackSound"));
        Assert.Equal(1, PlayerPrefs.GetInt("MuteSoundEffect"));
        Assert.DoesNotContain("sound:", Output.ToString());
    }

    [Fact]
    public void UnpaidNoAdsPurchaseShowsLoadingAndReloadsWithAdsOn()
    {
        Player player = Boot();
        player.Wait(1);
        GameObject title = GameObject.Find("Title_UI");

        player.Run("click Btn_NoAds");
        Assert.True(Up("Img_Loading"));
        player.Wait(1.1f);

        Assert.Contains("store: purchase no_ads: not paid", Output.ToString());
        // The title from before the purchase is destroyed, which shows the scene was reloaded.
        Assert.True(title == null);
        Assert.False(Up("Img_Loading"));
        Assert.True(Up("Btn_NoAds"));
        Assert.Equal(0, ObscuredPrefs.GetInt("NoAds", 0));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void PaidNoAdsByPurchaseOrRestoreHidesBothButtonsAfterTheReload(bool restore)
    {
        Player player = Boot();
        player.Wait(1);
        // The store client is reached statically, so the finally clears the paid mark even if the
        // run throws, keeping other tests unpaid.
        UM_InAppPurchaseManager.Client.MarkPaid("no_ads", true);
        try
        {
            if (restore) Find<ThirdPartyManagerIngame>("ThirdPartyManagerIngame").ReStore();
            else player.Run("click Btn_NoAds");
            player.Wait(1.1f);
        }
        finally
        {
            UM_InAppPurchaseManager.Client.MarkPaid("no_ads", false);
        }

        Assert.Contains(restore ? "store: restore: no_ads" : "store: purchase no_ads: paid", Output.ToString());
        Assert.Equal(1, ObscuredPrefs.GetInt("NoAds", 0));
        Assert.False(Up("Btn_NoAds"));
        Assert.False(Up("Btn_ReStore"));
    }

    [Fact]
    public void LeaderboardAchievementsRateFacebookAndBannerReachTheirStandIns()
    {
        Player player = Boot();
        player.Wait(1);
        ThirdPartyManagerIngame ingame = Find<ThirdPartyManagerIngame>("ThirdPartyManagerIngame");

        player.Run("click Btn_LeaderBoard");
        ingame.ShowAchievement();
        player.Run("click Btn_Rating");
        player.Run("click Btn_FaceBook");
        ingame.SetBanner();
        ingame.LoadingImg.SetActive(true);
        ingame.LoadingActiveFalse();

        string output = Output.ToString();
        Assert.Contains("game service: leaderboards:", output);
        Assert.Contains("game service: achievements:", output);
        Assert.Contains("browser: opens market://details?id=com.example.toucha", output);
        Assert.Contains("browser: opens https://www.facebook.com/examplestudio/", output);
        Assert.Contains("ads: banner shown", output);
        Assert.False(Up("Img_Loading"));
    }
}
