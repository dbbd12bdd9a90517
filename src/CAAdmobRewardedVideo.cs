/*
 * Puts AdMob rewarded video behind the AdNetwork interface, using the SDK's single shared
 * RewardBasedVideoAd object. initialize does the CAAdmob setup and subscribes all the handlers
 * once, inside a try block. requestAd loads an ad for the configured unit, and showAd shows it
 * only if the SDK reports that one is loaded. The handlers report events to ConsoliAds as
 * ADMOBREWARDEDVIDEO, and the reward event is sent separately as a completion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using System;

class CAAdmobRewardedVideo : AdNetwork
{
    private RewardBasedVideoAd rewardBasedVideo;

    #region AdNetwork impl

    public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
    {
        myProfiler = new CodeProfiler();
        this.myProfiler.Start(this.GetType().Name, "initialize");
        try{
            CAAdmob.Instance.initialize(adIDs[CAConstants.ADAPP_ID]);
            CAAdmob.Instance.setUserConsent(userConsent);
            // RewardBasedVideoAd.Instance is one object for the whole app, so the ad unit ID is
            // passed on each LoadAd call rather than at construction.
            this.rewardBasedVideo = RewardBasedVideoAd.Instance;
            // Handlers are added with +=, so each extra initialize call adds another subscription
            // and every later event then reaches the handler once per call.
            this.rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
            this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
            this.rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
            this.rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
            this.rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
            this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
            this.rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;
            this.isInitialized = true;
        }catch(Exception e){
            // On an exception, isInitialized stays unchanged and rewardBasedVideo may still be
            // null, yet the coroutine still yields "success".
            CALogManager.Instance.Log(CALogManager.LogType.INFO, this.GetType().Name, "HandleNativeAdFailedToLoad", "ADMOB Exception: " + e.Message, e.StackTrace);
        }
        this.myProfiler.Stop(this.GetType().Name, "initialize");
        yield return "success";
    }

    public override bool showAd()
    {
        // Unlike the interstitial, nothing is shown and false is returned when no ad is loaded.
        if (this.rewardBasedVideo.IsLoaded())
        {
            myProfiler.Start(this.GetType().Name, "showAd");
            this.rewardBasedVideo.Show();
            return true;
        }
        return false;
    }

    public override void requestAd(PlaceholderName placeholder = PlaceholderName.None)
    {
        // The profiler is started only if it is not already running, so repeated requests do not
        // start a second timing over one already in progress.
        if(!this.myProfiler.IsRunning())
        {
            myProfiler.Start(this.GetType().Name, "requestAd");
        }
        // The request is built at this moment, so it reflects the current consent flag.
        this.rewardBasedVideo.LoadAd(CAAdmob.Instance.createAdRequest(), adIDs[CAConstants.ADUNIT_ID]);
        this.isAdLoaded = RequestState.Requested;
    }

    public override bool isAdAvailable(PlaceholderName placeholder = PlaceholderName.None)
    {
        if (this.rewardBasedVideo.IsLoaded())
        {
            return true;
        }
        return false;
    }

    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        this.isAdLoaded = RequestState.Completed;
        ConsoliAds.Instance.onAdLoadSuccess(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Failures containing "Network Error" are ignored, which leaves the state at Requested
        // with no report to ConsoliAds.
        if (!args.Message.Contains("Network Error"))
        {
            this.isAdLoaded = RequestState.Failed;
            ConsoliAds.Instance.onAdLoadFailed(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
        }
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        ConsoliAds.Instance.onAdShowSuccess(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        ConsoliAds.Instance.onAdClosed(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }

    /// <summary>
    /// The Reward argument is not read; ConsoliAds is told only that this network's video
    /// completed.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        ConsoliAds.Instance.onRewardedVideoAdCompleted(AdNetworkName.ADMOBREWARDEDVIDEO);
    }

    /// <summary>
    /// Leaving the application is reported as a click.
    /// </summary>
    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        ConsoliAds.Instance.onAdClick(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }

    #endregion
}
