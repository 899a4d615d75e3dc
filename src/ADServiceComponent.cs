using UnityEngine;

/// <summary>
/// Runs the ad coroutines on the GameObject ADService makes, and passes the return from an ad
/// (the application resuming) to the reward video.
/// </summary>
public class ADServiceComponent : MonoBehaviour
{
    public enum eRewardVideoResult
    {
        UNKNOWN = 0,
        PLAY_COMPLETE,
        FAIL_LOAD,
        SOLD_OUT
    }

    public ADServiceRewardVideo RewardVideo;

    void OnApplicationPause(bool pause)
    {
        if (!pause && RewardVideo != null)
        {
            RewardVideo.SetReturnToGame();
        }
    }
}
