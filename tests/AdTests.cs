/*
 * Drives Adunion4Unity frame by frame and checks, through Game.ShownAfter, what the ad SDK was
 * asked to show in each frame. xUnit builds the class anew for each test, so each test starts on a
 * fresh launch with an empty shown list and no saved prefs. A delay is checked by splitting it
 * across frames: the ad must be absent before the wait is over and present in the frame that
 * passes it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class AdTests
{
    readonly Adunion4Unity ad = Game.Launch();

    [Fact]
    public void InterstitialComesAfterHalfASecondOrAtOnce()
    {
        // Expected only after half a second: nothing at 0.25 s, then the interstitial once the
        // clock reaches 0.5 s.
        ad.ShowFullScreenAd("3");
        Assert.Empty(Game.ShownAfter(0.25f));
        Assert.Equal(new[] { "interstitial 3" }, Game.ShownAfter(0.25f));
        // FullScreenAndroid is expected in the next frame with no time passing.
        ad.FullScreenAndroid("4");
        Assert.Equal(new[] { "interstitial 4" }, Game.ShownAfter(0));
    }

    [Fact]
    public void PauseAdComesAfterFiveSecondsUnlessCancelled()
    {
        // A five-second wait: 4.5 s shows nothing, and the next 0.5 s brings the interstitial.
        AdVedioCallBack.Instance.ExecutePauseAd();
        Assert.Empty(Game.ShownAfter(4.5f));
        Assert.Equal(new[] { "interstitial 11" }, Game.ShownAfter(0.5f));
        AdVedioCallBack.Instance.ExecutePauseAd();
        Assert.Empty(Game.ShownAfter(4));
        // Cancelled at 4 s, so nothing may appear by 6 s.
        AdVedioCallBack.Instance.canclePauseAd();
        Assert.Empty(Game.ShownAfter(2));
    }

    [Fact]
    public void NavigationAdsComeOnceBackAtTheHub()
    {
        ad.OnPressAd("ButtonPackages");
        ad.GoBackAd("Hub");
        ad.OnPressAd("ButtonArsenal");
        ad.GoBackAd("Hub");
        ad.OnClickAd("ButtonMoreCurrenciesBg");
        ad.GoBackAd("Hub");
        // A second return to Hub adds nothing: three presses give three interstitials.
        ad.GoBackAd("Hub");
        Assert.Equal(new[] { "interstitial 15", "interstitial 16", "interstitial 17" }, Game.ShownAfter(0.5f));

        // A return to another scene, or a press on ButtonStart, is expected to show nothing.
        ad.OnPressAd("ButtonPackages");
        ad.GoBackAd("Shop");
        ad.OnClickAd("ButtonStart");
        ad.GoBackAd("Hub");
        Assert.Empty(Game.ShownAfter(0.5f));
    }

    [Fact]
    public void ExitAdOnlyAfterLevelThreeAndTheExitDialog()
    {
        ad.showFinishAd();
        Assert.Empty(Game.ShownAfter(0.5f));
        ad.sethavePassLevel3();
        ad.showFinishAd();
        ad.ExitGame();
        Assert.Equal(new[] { "exit dialog: Are you sure exit game?", "interstitial 12" }, Game.ShownAfter(0.5f));
    }

    [Fact]
    public void RewardedVideoRunsTheCallbackOnceInALaterFrame()
    {
        // The answer goes through UnitySendMessage, so the callback runs only in the next frame; a
        // later direct handleResult("1") must not run it again.
        List<bool> results = new List<bool>();
        AdVedioCallBack.Instance.SetCallback(results.Add);
        ad.ShowVideoAd("3");
        Assert.Empty(results);
        Assert.Equal(new[] { "video 14" }, Game.ShownAfter(0));
        Assert.Equal(new[] { true }, results);
        AdVedioCallBack.Instance.handleResult("1");
        Assert.Single(results);
    }

    [Fact]
    public void VideoAnswerOtherThanOneRunsNothing()
    {
        AdVedioCallBack.Instance.SetCallback(done => Assert.Fail("the callback ran"));
        AdVedioCallBack.Instance.handleResult("");
        AdVedioCallBack.Instance.handleResult("0");
    }

    [Fact]
    public void RewardMessagesShowTheirAmounts()
    {
        ad.Toast("Hello");
        // Both amounts are expected doubled: 100 and 20 show as 200 and 40.
        ad.ShowVideoRewardDlg(100, 20);
        ad.ShowVideoRewardDlg(50L);
        Assert.Equal(new[] {
            "message: Hello",
            "message: Congratulations! Get a double rewards, Gold: 200, Cash: 40",
            "message: Congratulations! Get Extra Golds: 50" }, Game.ShownAfter(0));
    }

    [Fact]
    public void VideoIconTakesOnlyATouchThatBeginsOnTheShownIcon()
    {
        Touch At(float x, float y, TouchPhase phase = TouchPhase.Began) => new Touch { phase = phase, position = new Vector2(x, y) };
        ad.ShowVideoIcon();
        Host.Frame(0, At(50, 50));
        Assert.True(ad.CheckInVideoIconArea());
        Host.Frame(0, At(50, 50, TouchPhase.Moved));
        Assert.False(ad.CheckInVideoIconArea());
        Host.Frame(0);
        Assert.False(ad.CheckInVideoIconArea());

        // The icon spans 200 to 240 across and 300 to 340 down, so a touch at 210,310 is on it and
        // one at 50,50 is not.
        ad.ShowVideoIcon("icon", "14", 200, 300, 40, 40, false);
        Host.Frame(0, At(210, 310));
        Assert.True(ad.CheckInVideoIconArea());
        Host.Frame(0, At(50, 50));
        Assert.False(ad.CheckInVideoIconArea());
        Host.Frame(0, At(210, 310));
        ad.HiddenVideoIcon();
        Assert.False(ad.CheckInVideoIconArea());
    }
}
