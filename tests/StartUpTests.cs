/*
 * Checks what launching leaves behind: the play count in PlayerPrefs, and both SDKs holding the
 * current activity and the names of their callback objects.
 */
using com.sdkUnityAccent;
using com.unity3d.player;
using pay.unity;
using UnityEngine;
using Xunit;

public class StartUpTests
{
    [Fact]
    public void LaunchCountsPlaysAndHandsBothSdksTheirCallbackObjects()
    {
        // Cleared first so the handle names can only match if this launch sets them.
        UnityApiNovAccent.handleName = UnityPayNovAccent.handleName = null;
        Game.Launch();
        Assert.Equal(1, PlayerPrefs.GetInt("PLAY_TIMES", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("FIRST_COME", 0));
        Assert.Same(UnityPlayer.currentActivity, UnityApiNovAccent.activity);
        Assert.Equal("AdVedioCallBack", UnityApiNovAccent.handleName);
        Assert.Same(UnityPlayer.currentActivity, UnityPayNovAccent.activity);
        Assert.Equal("PayCallback", UnityPayNovAccent.handleName);
        Assert.Equal("AdVedioCallBack", AdVedioCallBack.Instance.gameObject.name);
        Assert.Equal("PayCallback", AdPayCallback.Instance.gameObject.name);

        // A relaunch that keeps the prefs counts a second play.
        Game.Launch(newInstall: false);
        Assert.Equal(2, PlayerPrefs.GetInt("PLAY_TIMES", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("FIRST_COME", 0));
    }
}
