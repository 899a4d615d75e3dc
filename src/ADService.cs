using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The reward video of App; its coroutines run on an ADServiceComponent of its own GameObject.
/// </summary>
public class ADService
{
    #region Member

    private ADServiceComponent component;
    private ADServiceRewardVideo rewardVideo;
    private int preorderCount = 0;

    /// <summary>
    /// Realtime delay of the pending reload booking; 0 when none is pending.
    /// </summary>
    public float PreorderSeconds { get; private set; }

    #endregion

    public ADService()
    {
        component = new GameObject("ADService").AddComponent<ADServiceComponent>();
    }

    #region Reward Video

    public void InitializeRewardVideo()
    {
        rewardVideo = new ADServiceRewardVideo();
        rewardVideo.Initialize();
        rewardVideo.RequestRewardVideo();
        component.RewardVideo = rewardVideo;
    }

    public void SetGameStatePause()
    {
        App.Instance.IsPaused = true;
        Time.timeScale = 0f;
    }

    /// <summary>
    /// Books a reload after the realtime delay; a newer booking replaces a pending one.
    /// </summary>
    public void PreorderRewardVideo(float seconds)
    {
        component.StartCoroutine(requestAfter(++preorderCount, seconds));
    }

    IEnumerator requestAfter(int booking, float seconds)
    {
        PreorderSeconds = seconds;
        yield return new WaitForSecondsRealtime(seconds);
        if (booking != preorderCount)
            yield break;
        PreorderSeconds = 0f;
        rewardVideo.RequestRewardVideo();
    }

    /// <summary>
    /// Pauses the game, plays the reward video and resumes the game before handing back the result.
    /// </summary>
    public void ShowRewardVideo(Action<ADServiceComponent.eRewardVideoResult> onComplete)
    {
        rewardVideo.ReadyVideoTape();
        component.StartCoroutine(rewardVideo.ShowRewardBasedAd(result => {
            App.Instance.IsPaused = false;
            Time.timeScale = 1f;
            onComplete(result);
        }));
    }

    #endregion
}
