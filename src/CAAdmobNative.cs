/*
 * Loads AdMob custom native template ads and draws two of their images onto scene objects.
 * configureNativeAd records the names of the target objects. showAd starts a load, and requestAd
 * does nothing. The load callback stores the ad and marks it Completed. The next onGUIForNativeAd
 * call copies the two textures once and moves the state to Failed. The expected order is
 * initialize, then configureNativeAd, then showAd, and after that the GUI calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using System;

public class CAAdmobNative : AdNetwork
{
    //Add the template ID from the AdMob Console between the quotation marks 
    public const string TemplateId = "YOUR_TEMPLATE_ID";
    CustomNativeTemplateAd nativeAd;

    private GameObject unityGameObject;
    /// <summary>
    /// image1 and image2 hold GameObject names that onUpdate looks up with GameObject.Find, not
    /// image URLs or assets.
    /// </summary>
    private string image1;
    private string image2;


    #region AdNetwork impl

    public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
    {
        myProfiler = new CodeProfiler();
        CAAdmob.Instance.initialize(adIDs[CAConstants.ADAPP_ID]);
        CAAdmob.Instance.setUserConsent(userConsent);
        this.isInitialized = true;
        yield return "success";
    }

    public override void configureNativeAd(GameObject unityGameObject, string image1, string image2)
    {
        this.unityGameObject = unityGameObject;
        this.image1 = image1;
        this.image2 = image2;
    }

    /// <summary>
    /// Left empty; loading starts in showAd instead.
    /// </summary>
    public override void requestAd(PlaceholderName placeholder = PlaceholderName.None)
    {
    }

    public override bool showAd()
    {
        // A new loader is built on each call, and the method returns true once loading has
        // started, before any image is shown.
        AdLoader adLoader = new AdLoader.Builder(adIDs[CAConstants.ADUNIT_ID])
            .ForCustomNativeAd(TemplateId)
            .Build();

        adLoader.OnCustomNativeTemplateAdLoaded += this.HandleCustomNativeAdLoaded;
        adLoader.OnAdFailedToLoad += this.HandleNativeAdFailedToLoad;
        adLoader.LoadAd(CAAdmob.Instance.createAdRequest());
        return true;
    }

    public override bool isAdAvailable(PlaceholderName placeholder = PlaceholderName.None)
    {
        // True only between a successful load and the next onUpdate, which uses up the loaded
        // state.
        if (this.isAdLoaded == RequestState.Completed)
        {

            return true;
        }
        return false;
    }

    #endregion

    #region Native ad callbacks

    private void HandleCustomNativeAdLoaded(object sender, CustomNativeEventArgs args)
    {
        this.nativeAd = args.nativeAd;
        this.isAdLoaded = RequestState.Completed;
        ConsoliAds.Instance.onAdLoadSuccess(AdNetworkName.ADMOBNATIVEAD, AdFormat.NATIVE);
    }

    private void HandleNativeAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // The failure message is logged, the state is set to Failed and ConsoliAds is notified;
        // unlike the other adapters, network errors are not filtered out here.
        CALogManager.Instance.Log(CALogManager.LogType.INFO, this.GetType().Name, "HandleNativeAdFailedToLoad", "Ad Loader fail event received with message: " , args.Message);
        this.isAdLoaded = RequestState.Failed;
        ConsoliAds.Instance.onAdLoadFailed(AdNetworkName.ADMOBNATIVEAD, AdFormat.NATIVE);
    }

    public void HandleNativeAdWillLogImpression()
    {
    }

    public void HandleNativeAdDidClick()
    {
    }

    #endregion

    public override void onGUIForNativeAd()
    {
        this.onUpdate();
    }

    #region Ad loading methods
    /// <summary>
    /// Requires configureNativeAd to have named two active GameObjects that each have a Renderer;
    /// otherwise Find or GetComponent gives null and the assignment throws.
    /// </summary>
    private void onUpdate()
    {
        if (this.isAdLoaded == RequestState.Completed)
        {

            // "Image1" and "Image2" are asset names inside the custom template ad.
            Texture2D adTexture1 = nativeAd.GetTexture2D("Image1");
            Texture2D adTexture2 = nativeAd.GetTexture2D("Image2");

            GameObject.Find(image1).GetComponent<Renderer>().material.mainTexture = adTexture1;

            GameObject.Find(image2).GetComponent<Renderer>().material.mainTexture = adTexture2;
            // Setting Failed after applying the textures makes this run once per load; it also
            // makes isAdAvailable return false until the next load.
            this.isAdLoaded = RequestState.Failed;
        }
    }
    #endregion

}
