/*
 * Runs rewarded-video playback through an ADServiceBridgeRewardVideo, whose callbacks set the
 * flags and result that ShowRewardBasedAd polls in realtime. The expected order is Initialize,
 * then ReadyVideoTape, then the ShowRewardBasedAd coroutine. PlayRewardAD marks a show as
 * reserved, the open callback turns it into an open ad, and either close or SetReturnToGame ends
 * it. A static failure counter, kept between 0 and 4, decides whether a missing ad is reported as
 * a load failure or as sold out. It also sets how soon the next load is requested.
 */
using UnityEngine;
using System;
using System.Collections;

public class ADServiceRewardVideo : ADServiceFormat
{
    // load 실패 횟수가 4번이면 광고 소진
    private const int soldOutFailJudge = 4;
    /// <summary>
    /// Static, so failures counted through one instance affect all instances; OnLoadFailRewardAD
    /// raises it and OnLoadedRewardAD lowers it.
    /// </summary>
    private static int loadFailCount = 0;
    private bool isOpenAD = false;
    private bool isReserved = false;
    private ADServiceComponent.eRewardVideoResult playResult;

    private ADServiceBridgeRewardVideo rewardAD;

    public ADServiceRewardVideo() { }

    public void Initialize()
    {
        rewardAD = new ADServiceBridgeRewardVideo();
        rewardAD.Initialize(this);
        Initialized = true;
    }

    public void RequestRewardVideo()
    {
        rewardAD.RequestLoadRewardVideo();
    }

    /// <summary>
    /// Must run before each show: ShowRewardBasedAd never resets playResult, so a PLAY_COMPLETE
    /// from the previous video would otherwise be reported again.
    /// </summary>
    public void ReadyVideoTape()
    {
        isOpenAD = false;
        isReserved = false;
        playResult = ADServiceComponent.eRewardVideoResult.UNKNOWN;
        ADs.SetGameStatePause();
    }

    public IEnumerator ShowRewardBasedAd(Action<ADServiceComponent.eRewardVideoResult> onComplete)
    {
        // Every branch below breaks or exits, so this loop body runs once, after a half-second
        // delay.
        while (true)
        {
            yield return new WaitForSecondsRealtime(0.5f);

            if (!PhoneInfo.IsEnableNetwork)
            {
                onComplete(ADServiceComponent.eRewardVideoResult.FAIL_LOAD);
                yield break;
            }
                        
            if (!rewardAD.IsLoaded())
            {
                float elapsedTime = 0.0f;
                // Waits up to 10 seconds (20 checks) only when no failure has been counted; with
                // any failure counted, it falls through immediately.
                while (loadFailCount == 0 && rewardAD.IsLoaded() == false && elapsedTime < 10.0f)
                {
                    elapsedTime += 0.5f;
                    yield return new WaitForSecondsRealtime(0.5f);
                }

                if (!rewardAD.IsLoaded())
                {
                    if (loadFailCount >= soldOutFailJudge)
                    {
                        playResult = ADServiceComponent.eRewardVideoResult.SOLD_OUT;
                        onComplete(playResult);
                        yield break;
                    }
                    else
                    {
                        playResult = ADServiceComponent.eRewardVideoResult.FAIL_LOAD;
                        onComplete(playResult);
                        yield break;
                    }
                }
                else
                {
                    PlayRewardAD();
                    break;
                }
            }
            else
            {
                PlayRewardAD();
                break;
            }      
        }

        // isReserved clears when the open callback fires, and isOpenAD clears on close or
        // SetReturnToGame; with the bridge's Show, both are already clear here.
        while (isReserved)
        {
            yield return new WaitForSecondsRealtime(0.25f);
        }

        while (isOpenAD)
        {
            yield return new WaitForSecondsRealtime(0.25f);
        }

        yield return new WaitForSecondsRealtime(0.25f);
        if (playResult == ADServiceComponent.eRewardVideoResult.PLAY_COMPLETE)
        {
            CraftSoundMgr.PlayOneShot(EAudioOneShotCode.CoinGet);
        }
        onComplete(playResult);
    }

    public void OnLoadFailRewardAD(string errorMsg)
    {
        loadFailCount++;
        // max 4 outage connection 
        loadFailCount = loadFailCount <= soldOutFailJudge ? loadFailCount : soldOutFailJudge;
        // Example: a fourth straight failure holds the count at 4 and schedules the next load
        // after 600 instead of 1.
        if (loadFailCount < soldOutFailJudge)
        {
            // retry
            ADs.PreorderRewardVideo(1.0f);
        }
        else
        {
            // give up. re-check ad. cooltime 600sec
            ADs.PreorderRewardVideo(600.0f);
        }
    }
    
    public void OnLoadedRewardAD()
    {
        loadFailCount--;
        // min 0 fail count
        loadFailCount = loadFailCount >= 0 ? loadFailCount : 0;
    }

    public void PlayRewardAD()
    {
        isReserved = true;
        rewardAD.Show();
    }

    public void OnOpenRewardAD()
    {
        isOpenAD = true;
        isReserved = false;
    }

    public void OnStartRewardAD()
    {

    }

    public void HandleRewardBasedAdComplete()
    {
        playResult = ADServiceComponent.eRewardVideoResult.PLAY_COMPLETE;
    }
    public void HandleRewardBasedAdRewarded(string item, int amount)
    {
        playResult = ADServiceComponent.eRewardVideoResult.PLAY_COMPLETE;
    }
    public void HandleRewardBasedAdClosed()
    {
        // Only the first of close and SetReturnToGame passes this guard, so one reload is
        // requested per opened ad.
        if (!isOpenAD) return;
        isOpenAD = false;
        RequestRewardVideo();
    }
    public void HandleRewardBasedLeaveApplication()
    {

    }

    public void SetReturnToGame()
    {
        // pause 광고로 돌아왔을때.
        if (!isOpenAD) return;
        isOpenAD = false;
        RequestRewardVideo();
    }
}
