/*
 * Keeps one shared AdMob setup that all the AdMob adapters use. The first initialize call starts
 * the Mobile Ads SDK, and later calls are ignored. createAdRequest reads the consent flag each
 * time it runs, so an adapter should call setUserConsent before it loads anything.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class CAAdmob
{
    /// <summary>
    /// Guards the SDK start so that several adapters can each call initialize; any app ID passed
    /// after the first call is ignored.
    /// </summary>
    private bool isInitialized = false;

    /// <summary>
    /// Defaults to true, so requests carry the consented extra until setUserConsent(false) is
    /// called.
    /// </summary>
    private bool userConsent = true;

    private static CAAdmob _instance;

    public static CAAdmob Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CAAdmob();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Only the first call on the shared instance reaches MobileAds.Initialize.
    /// </summary>
    public void initialize(string appID)
    {
        if (!isInitialized)
        {
            MobileAds.Initialize(appID);
            isInitialized = true;
        }
    }

    public void setUserConsent(bool consent)
    {
        this.userConsent = consent;
    }

    /// <summary>
    /// A new request is built for each load, so a consent change affects the next load but not ads
    /// already loaded.
    /// </summary>
    public AdRequest createAdRequest()
    {
        // Both branches tag child-directed treatment from ConsoliAds; with consent the request
        // gets a "color_bg" extra, and without it gets an "npa" extra set to "1".
        if (this.userConsent)
        {
            return new AdRequest.Builder()
			.TagForChildDirectedTreatment(ConsoliAds.Instance.ChildDirected) 
            .AddExtra("color_bg", "9B30FF")
            .Build();
        }
        else
        {
            return new AdRequest.Builder()
			.TagForChildDirectedTreatment(ConsoliAds.Instance.ChildDirected) 
            .AddExtra("npa", "1")
            .Build();
        }
    }
}
