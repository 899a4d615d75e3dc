using UnityEngine;
using Xunit;
using RV = ADServiceComponent.eRewardVideoResult;

/// <summary>
/// Rewarded video and banner ads.
/// </summary>
public class AdsTests : TestBase
{
    [Theory]
    [InlineData(true, RV.PLAY_COMPLETE)]
    [InlineData(false, RV.FAIL_LOAD)]
    public void RewardVideo_PausesPlaysAndResumes(bool network, RV expected)
    {
        App app = NewApp();
        app.ADs.InitializeRewardVideo();
        if (!network)
            Application.internetReachability = NetworkReachability.NotReachable;
        RV result = RV.UNKNOWN;
        app.ADs.ShowRewardVideo(r => result = r);
        Assert.Equal((true, 0f), (app.IsPaused, Time.timeScale));

        Assert.True(RunUntil(() => result != RV.UNKNOWN, 5f));
        Assert.Equal(expected, result);
        Assert.Equal(network, AndroidDevice.ShownPlacements.Contains("interReward"));
        Assert.Equal(network, CraftSoundMgr.Played.Contains(EAudioOneShotCode.CoinGet));
        Assert.Equal((false, 1f), (app.IsPaused, Time.timeScale));
    }

    // F: a load failure, S: a load success. Four failures book the reload after 600 s, fewer
    // after 1 s; a success lowers the count by one, and the count stays within 0 to 4.
    [Theory]
    [InlineData("FFFF", 600f)]
    [InlineData("FFF", 1f)]
    [InlineData("FFFFSF", 600f)]
    [InlineData("SSFFFF", 600f)]
    [InlineData("FFFFFFSSF", 1f)]
    public void LoadFailures_BookTheReload(string loads, float seconds)
    {
        App app = NewApp();
        app.ADs.InitializeRewardVideo();
        var video = new ADServiceRewardVideo();
        foreach (char load in loads)
        {
            if (load == 'F') video.OnLoadFailRewardAD("no fill");
            else video.OnLoadedRewardAD();
        }
        Assert.Equal(seconds, app.ADs.PreorderSeconds);
        Run(seconds - 0.5f, 0.25f);
        Assert.Equal(seconds, app.ADs.PreorderSeconds);
        Run(1f, 0.25f);
        Assert.Equal(0f, app.ADs.PreorderSeconds);
    }

    // The first load fails without network; the one retry 5 s later loads only with the test id
    // (TEST_REAL and RELEASE have no banner id). Reward video ids follow the mode as well.
    [Theory]
    [InlineData(ADServiceProjectSetting.MODE.TEST_DUMMY, "ca-app-pub-3940256099942544/5224354917", true)]
    [InlineData(ADServiceProjectSetting.MODE.TEST_REAL, "YOUR_TEST_REAL_ANDROID_REWARDVIDEO_ID", false)]
    [InlineData(ADServiceProjectSetting.MODE.RELEASE, "YOUR_ANDROID_REWARDVIDEO_ID", false)]
    public void Banner_RetriesOnce_LoadsWithTheTestId(ADServiceProjectSetting.MODE mode, string rewardId, bool loads)
    {
        ADServiceProjectSetting.TEST_MODE = mode;
        Assert.Equal(rewardId, ADServiceProjectSetting.REWARDVIDEO_ID);
        Application.internetReachability = NetworkReachability.NotReachable;
        var banner = new ADServiceBanner();
        bool said = false;
        banner.OnLoadBanner.Listen(() => said = true);
        new GameObject("Ads").AddComponent<ADServiceComponent>().StartCoroutine(banner.Initialize());

        Run(1f);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Run(3.5f);
        Assert.False(said);
        Run(60f);
        Assert.Equal(loads, said);
    }
}
