/*
 * Puts AdMob banner views behind the AdNetwork interface. initialize sets up the shared CAAdmob
 * state. requestBanner turns the program's size and position enums into SDK values, replaces any
 * existing view, subscribes the handlers and starts a load with the shared request builder.
 * showBanner and hideBanner act on whichever view is current. All the banner event handlers are
 * empty, so load results, failures and clicks are never forwarded to ConsoliAds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using System;

class CAAdmobBannerAd : AdNetwork
{

    //AdMob Banner Ad
    private BannerView bannerView;
    #region AdNetwork impl

    /// <summary>
    /// Yields "success" once after setup; this adapter does not set isInitialized.
    /// </summary>
    public override IEnumerator initialize(string gameObjectName, string deviceID, bool userConsent)
    {
        // Ad IDs come from the adIDs table, keyed by CAConstants entries, for the app and the ad
        // unit.
        CAAdmob.Instance.initialize(adIDs[CAConstants.ADAPP_ID]);
        CAAdmob.Instance.setUserConsent(userConsent);
        yield return "success";
    }

    public override void requestBanner(BannerSize adSize, BannerPosition adPosition)
    {
        // These defaults are overwritten by the switches below; any enum value the switches do not
        // list falls back to Top and the standard Banner size.
        AdPosition position = AdPosition.Top;
        GoogleMobileAds.Api.AdSize size = GoogleMobileAds.Api.AdSize.Banner;

        // The mapping is one to one by name; for example, BannerPosition.BottomRight becomes
        // AdPosition.BottomRight.
        switch (adPosition)
        {
            case BannerPosition.Top:
                position = AdPosition.Top;
                break;
            case BannerPosition.Bottom:
                position = AdPosition.Bottom;
                break;
            case BannerPosition.Center:
                position = AdPosition.Center;
                break;
            case BannerPosition.BottomLeft:
                position = AdPosition.BottomLeft;
                break;
            case BannerPosition.BottomRight:
                position = AdPosition.BottomRight;
                break;
            case BannerPosition.TopLeft:
                position = AdPosition.TopLeft;
                break;
            case BannerPosition.TopRight:
                position = AdPosition.TopRight;
                break;
            default:
                position = AdPosition.Top;
                break;
        }

        // For example, BannerSize.MediumRectangle maps to the SDK's MediumRectangle and
        // SmartBanner maps to SmartBanner; any other value gives Banner.
        switch (adSize)
        {
            case BannerSize.Banner:
                size = GoogleMobileAds.Api.AdSize.Banner;
                break;
            case BannerSize.IABBanner:
                size = GoogleMobileAds.Api.AdSize.IABBanner;
                break;
            case BannerSize.Leaderboard:
                size = GoogleMobileAds.Api.AdSize.Leaderboard;
                break;
            case BannerSize.MediumRectangle:
                size = GoogleMobileAds.Api.AdSize.MediumRectangle;
                break;
            case BannerSize.SmartBanner:
                size = GoogleMobileAds.Api.AdSize.SmartBanner;
                break;
            default:
                size = GoogleMobileAds.Api.AdSize.Banner;
                break;
        }

        // Each call builds and loads a new view with its own event subscriptions, in place of the one before.
        if (bannerView != null)
            bannerView.Destroy();
        // The view is created for the configured ad unit; constructing it does not load an ad
        // until LoadAd is called below.
        bannerView = new BannerView(adIDs[CAConstants.ADUNIT_ID],
            size,
            position);

        // Register for ad events.
        bannerView.OnAdLoaded += this.HandleBannerAdLoaded;
        // Handlers are attached before LoadAd so that no event from this view's load is missed.
        bannerView.OnAdFailedToLoad += this.HandleBannerAdFailedToLoad;
        bannerView.OnAdOpening += this.HandleBannerAdOpened;
        bannerView.OnAdClosed += this.HandleBannerAdClosed;
        bannerView.OnAdLeavingApplication += this.HandleBannerAdLeftApplication;

        // The request takes its consent extras and child-directed tag from CAAdmob at this moment.
        bannerView.LoadAd(CAAdmob.Instance.createAdRequest());
    }

    public override void showBanner()
    {
        // Does nothing until requestBanner has created a view.
        if (bannerView != null)
            bannerView.Show();

    }

    public override void hideBanner()
    {
        // Destroys the current view instead of hiding it, so a later display needs a new
        // requestBanner; the field keeps its reference until the next request replaces it.
        if (bannerView != null)
            bannerView.Destroy();
    }

    #endregion

    #region Banner callback handlers

    /// <summary>
    /// The banner handlers have empty bodies, so no banner event reaches ConsoliAds.
    /// </summary>
    public void HandleBannerAdLoaded(object sender, EventArgs args)
    {
    }

    public void HandleBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleBannerAdOpened(object sender, EventArgs args)
    {
    }

    public void HandleBannerAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleBannerAdLeftApplication(object sender, EventArgs args)
    {
    }
    #endregion

}
