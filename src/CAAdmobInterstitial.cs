/*
 * Puts AdMob interstitials behind the AdNetwork interface. initialize does the shared CAAdmob
 * setup inside a try block. requestAd builds a new ad object, subscribes its events, loads it and
 * marks the state Requested. The event handlers set isAdLoaded and report load, failure, open,
 * close and leave-app events to ConsoliAds as ADMOBINTERSTITIAL. showAd and isAdAvailable
 * dereference the ad object, so requestAd must run before either of them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using System;

class CAAdmobInterstitial : AdNetwork
{
    //AdMob Interstitial
    private InterstitialAd interstitial;

    #region AdNetwork impl

    public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
    {
        // The profiler is created here, and requestAd and showAd call it, so initialize has to run
        // first.
        myProfiler = new CodeProfiler();
        this.myProfiler.Start(this.GetType().Name, "initialize");
        try{
            CAAdmob.Instance.initialize(adIDs[CAConstants.ADAPP_ID]);
            CAAdmob.Instance.setUserConsent(userConsent);
            // This is reached only if both setup calls succeed; after an exception the flag is
            // left unchanged.
            this.isInitialized = true;
        }catch(Exception e){
            // The exception is logged, and the coroutine still yields "success" below.
            CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, "initialize", "Admob Exception: " + e.Message + " " + e.StackTrace);
        }
        this.myProfiler.Stop(this.GetType().Name, "initialize");
        yield return "success";
    }

    public override bool showAd()
    {
        myProfiler.Start(this.GetType().Name, "showAd");
        // Returns true as soon as Show is called, whether or not the ad had finished loading.
        this.interstitial.Show();
        return true;
    }

    public override void requestAd(PlaceholderName placeholder = PlaceholderName.None)
    {
        myProfiler.Start(this.GetType().Name, "requestAd");
        // The previous ad object is destroyed before a new one is created, subscribed and loaded.
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }
        this.interstitial = new InterstitialAd(adIDs[CAConstants.ADUNIT_ID]);

        this.interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
        this.interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
        this.interstitial.OnAdOpening += this.HandleInterstitialOpened;
        this.interstitial.OnAdClosed += this.HandleInterstitialClosed;
        this.interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;
        this.interstitial.LoadAd(CAAdmob.Instance.createAdRequest());
        // Marked Requested only after the load starts; the loaded and failed handlers later move
        // it to Completed or Failed.
        this.isAdLoaded = RequestState.Requested;
    }

    public override bool isAdAvailable(PlaceholderName placeholder)
    {
        // Availability comes from the SDK's own loaded flag, not from isAdLoaded.
        if (this.interstitial.IsLoaded())
        {
            return true;
        }
        return false;
    }

    #endregion

    #region Interstitial callback handlers

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        this.isAdLoaded = RequestState.Completed;
        ConsoliAds.Instance.onAdLoadSuccess(AdNetworkName.ADMOBINTERSTITIAL, AdFormat.INTERSTITIAL);
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // A failure whose message contains "Network Error" is dropped: the state stays Requested
        // and ConsoliAds is not told.
        if (!args.Message.Contains("Network Error"))
        {
            this.isAdLoaded = RequestState.Failed;
            ConsoliAds.Instance.onAdLoadFailed(AdNetworkName.ADMOBINTERSTITIAL, AdFormat.INTERSTITIAL);
        }
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        ConsoliAds.Instance.onAdShowSuccess(AdNetworkName.ADMOBINTERSTITIAL, AdFormat.INTERSTITIAL);
    }

    /// <summary>
    /// Not subscribed to any event in this file.
    /// </summary>
    void HandleInterstitialClosing(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        ConsoliAds.Instance.onAdClosed(AdNetworkName.ADMOBINTERSTITIAL, AdFormat.INTERSTITIAL);
    }

    /// <summary>
    /// Leaving the application is reported to ConsoliAds as a click.
    /// </summary>
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        ConsoliAds.Instance.onAdClick(AdNetworkName.ADMOBINTERSTITIAL, AdFormat.INTERSTITIAL);
    }

    #endregion


}
