/*
 * Boots to the tutorial, initializes GameService, then drives sign-in, achievement and leaderboard
 * reports against the bound game services plugin. The plugin records what was sent in
 * ReportedAchievements, Scores and ShownView. Sign-in comes either from the title check through
 * GameHost.Bind.GameServiceChecker or from the lobby's achievement and leaderboard triggers. A
 * marker save file links the two paths.
 */
using System.IO;
using UnityEngine.EventSystems;
using VoxelBusters.NativePlugins;
using Xunit;

public class GameServiceTests : TestBase
{
    static App boot()
    {
        App app = Scene.Build();
        Assert.True(RunUntil(() => app.Lobby.Tutorial.Scenario != null));
        app.GameService.Initialize();
        return app;
    }

    static void tap(EventTrigger trigger)
    {
        // Invokes the trigger's first entry with no event data, as a tap would.
        trigger.triggers[0].callback.Invoke(null);
    }

    [Fact]
    public void TitleSignInReportsMissingMilestonesThenLobbyOpensUIAfterBlocker()
    {
        App app = boot();
        GameServices services = NPBinding.GameServices;
        services.ReportedAchievements.Add(GameServiceIds.Achievement_ClearStage_50);
        UserProperty.MaxClearStage.Value = 300;

        // With 50 already reported and a max stage of 300, the title check appends 10, 100, 200
        // and 300 and skips the one already there.
        GameHost.Bind.GameServiceChecker.CheckGameService();

        Assert.True(app.GameService.IsConnect);
        Assert.Equal(new[] {
            GameServiceIds.Achievement_ClearStage_50, GameServiceIds.Achievement_ClearStage_10,
            GameServiceIds.Achievement_ClearStage_100, GameServiceIds.Achievement_ClearStage_200,
            GameServiceIds.Achievement_ClearStage_300 }, services.ReportedAchievements);

        // A second tap while the first request runs is ignored; the UI opens once the blocker is gone.
        tap(app.Lobby.GSAchievement);
        tap(app.Lobby.GSLeaderBoard);
        Assert.True(app.BlockMessage.gameObject.activeSelf);
        Assert.Null(services.ShownView);
        Assert.True(RunUntil(() => services.ShownView != null, 1f));
        Assert.Equal("Achievements", services.ShownView);
        Assert.False(app.BlockMessage.gameObject.activeSelf);

        tap(app.Lobby.GSLeaderBoard);
        Assert.True(RunUntil(() => services.ShownView == GameServiceIds.Leaderboard_ExpLeader, 1f));
    }

    [Fact]
    public void FailedTitleSignInWritesMarkerUntilLobbySignIn()
    {
        App app = boot();
        LocalUser user = NPBinding.GameServices.LocalUser;
        string marker = PhoneInfo.GetSavePath("DeniedGameServiceLogin");

        user.DenySignIn = true;
        GameHost.Bind.GameServiceChecker.CheckGameService();
        // A denied sign-in from the title check writes the DeniedGameServiceLogin save file.
        Assert.True(File.Exists(marker));

        // The marker makes the next title-page connect skip sign-in.
        user.DenySignIn = false;
        GameHost.Bind.GameServiceChecker.CheckGameService();
        Assert.False(app.GameService.IsConnect);

        // A failed lobby sign-in shows the failure splash, which goes back to the pool when done.
        user.DenySignIn = true;
        tap(app.Lobby.GSAchievement);
        Assert.True(RunUntil(() => app.PopMsg.ActiveCount == 1, 1f));
        UIPopupMsgElement splash = app.PopMsg.GetComponentsInChildren<UIPopupMsgElement>()[0];
        Assert.Equal(app.Lang.Word(99002000), splash.Text);
        // The splash lasts under five seconds and its element is inactive again afterward. A
        // failed lobby sign-in leaves the marker in place.
        Assert.True(RunUntil(() => app.PopMsg.ActiveCount == 0, 5f));
        Assert.False(splash.gameObject.activeSelf);
        Assert.True(File.Exists(marker));

        user.DenySignIn = false;
        tap(app.Lobby.GSLeaderBoard);
        Assert.True(app.GameService.IsConnect);
        // A successful lobby sign-in deletes the marker and then shows the tapped leaderboard.
        Assert.False(File.Exists(marker));
        Assert.True(RunUntil(() => NPBinding.GameServices.ShownView == GameServiceIds.Leaderboard_ExpLeader, 1f));
    }

    [Fact]
    public void OnlyListedMilestonesUnlock()
    {
        App app = boot();
        app.GameService.Connect(ok => { });
        GameServices services = NPBinding.GameServices;

        // Only 10, 50, 300 and 1500 are milestones here; 700 and 2001 report nothing.
        foreach (long stage in new long[] { 10, 50, 300, 700, 1500, 2001 })
        {
            UserProperty.MaxClearStage.Value = stage;
            app.GameService.ListenToUpdateMaxStage();
        }

        Assert.Equal(new[] {
            GameServiceIds.Achievement_ClearStage_10, GameServiceIds.Achievement_ClearStage_50,
            GameServiceIds.Achievement_ClearStage_300, GameServiceIds.Achievement_ClearStage_1500 },
            services.ReportedAchievements);
    }

    [Fact]
    public void ExpAndTimeAttackScores()
    {
        App app = boot();
        GameServices services = NPBinding.GameServices;
        UserProperty.StackedAccountEXP = 1000000;
        app.GameService.Connect(ok => { });

        // No EXP score while the tutorial runs.
        app.GameService.ListenToIncreaseEXP();
        Assert.Empty(services.Scores);

        UserProperty.Tutorial = UserProperty.FinishedTutorial;
        app.GameService.ListenToIncreaseEXP();
        app.GameService.SubmitTimeAttackRecord(eTimeAttackType.Stage_201_400, 12.5d);
        // A negative record of -1 is not submitted, which is why Scores ends with only two
        // entries.
        app.GameService.SubmitTimeAttackRecord(eTimeAttackType.Stage_1801_2000, -1d);

        // 1000000 stacked EXP is reported as 600000, and the 12.5 second record as 12, with the
        // fraction dropped.
        Assert.Equal(600000L, services.Scores[GameServiceIds.Leaderboard_ExpLeader]);
        Assert.Equal(12L, services.Scores[GameServiceIds.Leaderboard_TimeAttack_201_400]);
        Assert.Equal(2, services.Scores.Count);
    }
}
