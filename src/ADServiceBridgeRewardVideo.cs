/*
 * Connects the reward-video handlers to the owning ADServiceRewardVideo, with each handler
 * forwarding to one owner method. Show calls a static method on an Android Java class. It then
 * invokes the opened, rewarded and closed handlers itself, in that order, so the owner sees a full
 * open-reward-close cycle before Show returns. IsLoaded reports true unconditionally, and
 * RequestLoadRewardVideo issues no load request.
 */
using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class ADServiceBridgeRewardVideo
{
    private RewardBasedVideoAd rewardBasedAd;

    private ADServiceRewardVideo owner;

    public ADServiceBridgeRewardVideo()
    {
    }

    public void Initialize(ADServiceRewardVideo _owner)
    {
        // Initialize must run before any handler, because every handler dereferences owner.
        owner = _owner;
    }

    public void RequestLoadRewardVideo()
    {
    }

    public bool IsLoaded()
    {
        return true;
    }

    public void Show()
    {
        AndroidJavaClass javaClass = new AndroidJavaClass("com.crazy.craft.Ads");
        javaClass.CallStatic("showInterstitial", "interReward");
        javaClass.Dispose();

        HandleRewardBasedVideoOpened(null, null);
        HandleRewardBasedVideoRewarded(null, new Reward() { Type = "coins", Amount = 10.0 });
        HandleRewardBasedVideoClosed(null, null);
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        owner.OnLoadedRewardAD();
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        owner.OnLoadFailRewardAD(args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        owner.OnOpenRewardAD();
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        owner.OnStartRewardAD();
    }

    public void HandleRewardBasedVideoCompleted(object sender, EventArgs args)
    {
        owner.HandleRewardBasedAdComplete();
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        // The cast truncates toward zero, so an Amount of 10.9 would be passed on as 10.
        int amount = (int)args.Amount;
        owner.HandleRewardBasedAdRewarded(type, amount);
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        owner.HandleRewardBasedAdClosed();
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
    {
        owner.HandleRewardBasedLeaveApplication();
    }
}
