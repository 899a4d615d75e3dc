/*
 * Boots the whole scene with Scene.Build and advances engine time with RunUntil and Run, then
 * checks what the boot leaves behind. That covers the tutorial or the post-tutorial lobby, the
 * store and sign-in state, the loading curtain and the ad placements shown. Each test sets
 * UserProperty and network reachability before building, because the boot path branches on them.
 * The last test drives LoadingCurtain by hand from a bare host object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : TestBase
{
    /// <summary>
    /// Empty component whose only job is to host StartCoroutine for the curtain's coroutines.
    /// </summary>
    class Runner : MonoBehaviour { }

    [Fact]
    public void BootReachesLobbyAndTutorial()
    {
        App app = Scene.Build();

        // With the tutorial unfinished, boot is done once the lobby holds a scenario. The checks
        // after this read the settled state, so the curtain must already show 100% and be hidden.
        Assert.True(RunUntil(() => app.Lobby.Tutorial.Scenario != null));
        Assert.Same(app, App.Instance);
        Assert.True(app.IAPSystem.IsConnected);
        Assert.Equal("100%", app.Curtain.Percent.text);
        Assert.False(app.Curtain.gameObject.activeSelf);
        Assert.Equal(new[] { "interLoading" }, AndroidDevice.ShownPlacements);
        Assert.Equal(5, app.Lobby.LaneSlots.Count);
        Assert.Equal(eTutorial.Intro, app.Lobby.Tutorial.Scenario.EpisodeTitle);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BootAfterTheTutorialSignsInAndStartsTheRewardVideo()
    {
        UserProperty.Tutorial = UserProperty.FinishedTutorial;
        App app = Scene.Build();

        Assert.True(RunUntil(() => app.GameService.IsConnect));
        Assert.Null(app.Lobby.Tutorial.Scenario);
        // Zero here once the tutorial is finished, where the lobby layout test, run with the
        // tutorial, sees 0.4.
        Assert.Equal(0f, app.Lobby.LobbyAreaRect.anchorMin.y);
        Assert.NotNull(GameObject.Find("ADService").GetComponent<ADServiceComponent>().RewardVideo);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void BootAfterTheTutorialOffline_StartsTheRewardVideoWithoutSignIn()
    {
        UserProperty.Tutorial = UserProperty.FinishedTutorial;
        Application.internetReachability = NetworkReachability.NotReachable;
        App app = Scene.Build();

        // Offline, boot stops at the retry popup. Pressing Ignore lets it go on without a
        // connection, so the reward video still appears and sign-in is still off two seconds
        // later.
        Assert.True(RunUntil(() => GameObject.Find("RetryConnectPopup") != null));
        GameObject.Find("RetryConnectPopup").GetComponentsInChildren<Button>().First(b => b.name == "Ignore").onClick.Invoke();
        Assert.True(RunUntil(() => GameObject.Find("ADService").GetComponent<ADServiceComponent>().RewardVideo != null));
        Run(2f);
        Assert.False(app.GameService.IsConnect);
        Assert.Null(app.Lobby.Tutorial.Scenario);
    }

    [Fact]
    public void CurtainFollowsProcessAndCompletesOnce()
    {
        var runner = new GameObject("Runner").AddComponent<Runner>();
        LoadingCurtain curtain = Scene.BuildCurtain(runner.transform);
        int completes = 0;
        curtain.OnLoadFXComplete = () => completes++;

        runner.StartCoroutine(curtain.LoadScreenFadeIn());
        Run(1f);
        Assert.True(curtain.gameObject.activeSelf);
        Assert.Equal(1f, curtain.Background.color.a);

        runner.StartCoroutine(curtain.Loading());
        // Process is set after Loading has started, and a single 0.1 s step is enough for the
        // label to read 42% for 0.42.
        curtain.Process = 0.42f;
        Run(0.1f);
        Assert.Equal("42%", curtain.Percent.text);
        Assert.Equal(new[] { "interLoading" }, AndroidDevice.ShownPlacements);

        curtain.Process = 1f;
        Assert.True(RunUntil(() => completes == 1, 5f));
        Assert.False(curtain.gameObject.activeSelf);
        Assert.Equal("100%", curtain.Percent.text);

        // The callback is cleared after it runs, so a second load does not call it again; a
        // paused game (time scale zero) still sees the curtain lift.
        Time.timeScale = 0f;
        runner.StartCoroutine(curtain.LoadScreenFadeIn());
        Run(1f);
        runner.StartCoroutine(curtain.Loading());
        curtain.Process = 1f;
        Run(3f);
        Assert.False(curtain.gameObject.activeSelf);
        Assert.Equal(1, completes);
    }
}
