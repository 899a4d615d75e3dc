using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial: the chain of steps, LearnUnion, ReturnToLobby's rewards, the lock gauge.
/// </summary>
public class TutorialTests : TestBase
{
    const float Frame = 1f / 30f;

    static App bootAt(eTutorial step)
    {
        UserProperty.Tutorial = (int)step;
        App app = Scene.Build();
        Assert.True(RunUntil(() => app.Lobby.Tutorial.Scenario != null));
        return app;
    }

    static Vector3 toScreen(Vector3 world)
    {
        Camera cam = App.Instance.LobbyCamera;
        float perUnit = Screen.height / (2f * cam.orthographicSize);
        Vector3 d = world - cam.transform.position;
        return new Vector3(Screen.width / 2f + d.x * perUnit, Screen.height / 2f + d.y * perUnit, 0f);
    }

    static void press(Vector3 world, bool held)
    {
        Input.mousePosition = toScreen(world);
        Input.SetMouseButton(0, held);
        Engine.Step(Frame);
    }

    static void drag(Vector3 from, Vector3 to)
    {
        press(from, true);
        press(to, true);
        press(to, false);
    }

    static void near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);
    }

    /// <summary>Taps the faker over tab 0 once it shows, as the player does; the lock window opens.</summary>
    static void openLockWindow(UITutorial tutorial)
    {
        Assert.True(RunUntil(() => tutorial.Faker.enabled));
        tutorial.Faker.onClick.Invoke();
        Assert.True(RunUntil(() => tutorial.LockDescriptWindow.IsWindowOpen));
    }

    static void passLockWindow(UITutorial tutorial)
    {
        openLockWindow(tutorial);
        tutorial.LockDescriptWindow.Close.onClick.Invoke();
    }

    [Fact]
    public void TutorialRunsFromSavedStepToTheEnd()
    {
        App app = bootAt(eTutorial.BattleScreen);
        UITutorial tutorial = app.Lobby.Tutorial;

        Assert.True(RunUntil(() => tutorial.Scenario.EpisodeTitle == eTutorial.ReturnToLobby));
        // MainMenu has slid the lobby area down and turned touch on; the step is saved.
        Assert.Equal(0f, app.Lobby.LobbyAreaRect.anchorMin.y);
        Assert.True(tutorial.TouchPads[0].enabled);
        Assert.Equal((int)eTutorial.ReturnToLobby, UserProperty.Tutorial);

        passLockWindow(tutorial);
        Assert.True(RunUntil(() => tutorial == null));
        Assert.Equal(UserProperty.FinishedTutorial, UserProperty.Tutorial);
        Assert.False(UserProperty.IsOnTutorial);
        Assert.Equal(new[] {
            "tutorial_complete:BattleScreen", "tutorial_complete:LearnSlot", "tutorial_complete:MainMenu",
            "tutorial_complete:LearnBeastLevelUp", "tutorial_complete:ReturnToLobby", "account_level:1" },
            app.Analytics.SentEvents);
        // Network up: game services signed in; the reward video is set going.
        Assert.True(app.GameService.IsConnect);
        Assert.NotNull(GameObject.Find("ADService").GetComponent<ADServiceComponent>().RewardVideo);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LearnUnion_GuidesUntilTwoBabiesUnite()
    {
        App app = bootAt(eTutorial.LearnUnion);
        LobbyRuler ruler = GameHost.LobbyRuler;
        List<BeastSpirit> babies = ruler.Babies;
        Assert.Equal(3, babies.Count);
        BeastSpirit first = babies[0], second = babies[1];
        first.transform.position = new Vector3(-6f, -5f, 0f);
        second.transform.position = new Vector3(6f, -5f, 0f);
        babies[2].transform.position = new Vector3(0f, -12f, 0f);
        Run(0.5f);

        // The circle marks baby 0 and the arrow moves toward baby 1; only baby 0 can be touched.
        UITutorial tutorial = app.Lobby.Tutorial;
        Assert.True(tutorial.Circle.gameObject.activeSelf);
        near(new Vector3(-6f, -4.8f, 0f), tutorial.Circle.position);
        Assert.True(tutorial.ArrowMove.isPlaying);
        Assert.True(tutorial.ArrowMove.transform.position.x > -4f);
        Assert.Equal((true, false), (first.Coll2D.enabled, second.Coll2D.enabled));

        // Dropped away from the others it stays; a press on an untouchable baby drags nothing.
        drag(first.transform.position, new Vector3(0f, -5f, 0f));
        drag(second.transform.position, new Vector3(0f, 5f, 0f));
        Assert.Equal(3, babies.Count);
        near(new Vector3(0f, -5f, 0f), first.transform.position);
        near(new Vector3(6f, -5f, 0f), second.transform.position);

        // Held next to baby 1 the guide gives way a frame at a time; dropped there, they unite.
        press(first.transform.position, true);
        for (int i = 0; i < 30; i++)
            press(second.transform.position - Vector3.right, true);
        press(second.transform.position - Vector3.right, false);
        Assert.Equal(2, babies.Count);
        Assert.True(first == null && second == null);
        Assert.Equal(new[] { 1000010, 1000020 }, babies.ConvertAll(b => b.ID));
        Assert.Equal(new Vector3(6f, -5f, 0f), babies[1].transform.position);
        Assert.True(app.Lobby.NewBeast.IsWindowOpen);
        Assert.Equal(1000020, app.Lobby.NewBeast.BeastID);

        // The step waits for the new-beast window, then leaves the babies untouchable.
        Run(2f);
        Assert.Equal(eTutorial.LearnUnion, tutorial.Scenario.EpisodeTitle);
        app.Lobby.NewBeast.Close.onClick.Invoke();
        Assert.True(RunUntil(() => tutorial.Scenario.EpisodeTitle != eTutorial.LearnUnion, 5f));
        Assert.Equal(eTutorial.BattleScreen, tutorial.Scenario.EpisodeTitle);
        Assert.True(babies.TrueForAll(b => !b.Coll2D.enabled));
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void ReturnToLobby_GivesRewardsAndEachEventGiftOnce()
    {
        UserProperty.Candy.Value = 5;
        UserProperty.Gold.Value = 7d;
        bool closed = false;
        UserProperty.EventReward190122(() => closed = true, 0, false);
        Assert.True(closed);
        App app = bootAt(eTutorial.ReturnToLobby);
        Application.internetReachability = NetworkReachability.NotReachable;
        UITutorial tutorial = app.Lobby.Tutorial;
        Assert.False(app.Lobby.MainMenu.IsSelectedTabIndex(0));

        passLockWindow(tutorial);
        Assert.True(app.Lobby.MainMenu.IsSelectedTabIndex(0));
        Assert.True(GameHost.LobbyRuler.LevelBeast.ItemDic[1000020].LevelUp.enabled);
        var splashes = new List<string>();
        Assert.True(RunUntil(() => {
            foreach (var splash in app.PopMsg.GetComponentsInChildren<UIPopupMsgElement>())
                if (!splashes.Contains(splash.Text)) splashes.Add(splash.Text);
            return tutorial == null;
        }));

        // Candy: 5 + 50 (the event given before) + 100 + three events' 50; Gold and Meat are set.
        Assert.Equal(305L, UserProperty.Candy.Value);
        Assert.Equal((100d, 2000L), (UserProperty.Gold.Value, UserProperty.Meat.Value));
        Assert.Equal(new[] { "Tutorial complete! Here is your reward.", "+50" }, splashes);
        Assert.Contains("Lobby_BuyGold", app.Sound.Fx.Played);
        // Network down: no game services, but the reward video starts all the same.
        Assert.False(app.GameService.IsConnect);
        Assert.NotNull(GameObject.Find("ADService").GetComponent<ADServiceComponent>().RewardVideo);
        Assert.Empty(Engine.Errors);
    }

    [Fact]
    public void LockGauge_FillsWhileHeldAndFailsOnReleaseOrDrag()
    {
        App app = bootAt(eTutorial.ReturnToLobby);
        UITutorial tutorial = app.Lobby.Tutorial;
        openLockWindow(tutorial);
        UITutorialLockGauge gauge = tutorial.LockGauge;
        Vector3 at = gauge.transform.position;

        press(at + new Vector3(1f, 1f, 0f), true);
        Run(0.5f);
        Assert.Equal("DragGauge_Touch", gauge.SelfAnim.PlayedState);
        Assert.InRange(gauge.GaugeBar.value, 0.45f, 0.6f);
        Assert.Equal(gauge.GaugeBar.value, gauge.Circle.value);
        press(at, false);
        Assert.Equal(("DragGauge_FadeOut", "FadeOut"), (gauge.SelfAnim.PlayedState, gauge.Fail.PlayedState));

        // A drag past the threshold fails while still held, and stops the fill.
        gauge.SelfAnim.Play("Idle");
        press(at, true);
        press(at + new Vector3(BeastSpirit.LockDragThreshold + 0.1f, 0f, 0f), true);
        Assert.Equal("DragGauge_FadeOut", gauge.SelfAnim.PlayedState);
        float value = gauge.GaugeBar.value;
        Run(0.3f);
        Assert.Equal(value, gauge.GaugeBar.value);
        press(at, false);

        // A press farther than 1.9 from the gauge is not a touch on it.
        gauge.SelfAnim.Play("Idle");
        press(at + new Vector3(2f, 0f, 0f), true);
        Run(0.3f);
        Assert.Equal("Idle", gauge.SelfAnim.PlayedState);
        Assert.Empty(Engine.Errors);
    }
}
