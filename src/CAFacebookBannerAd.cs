using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wraps a Facebook Audience Network banner. The view is built and loaded in requestBanner, and it
/// appears only when the load callback fires.
/// </summary>
internal class CAFacebookBannerAd : AdNetwork
{	
	private AudienceNetwork.AdView adView;

	private GameObject myGameobject;

	private AudienceNetwork.AdSize adSize;

	private AudienceNetwork.AdPosition adPosition;

	private bool userConsent = true;	

	#region SDK specific methods
    public override IEnumerator initialize(string gameObjectName, string deviceID ,bool userConsent){

		setUserConsent(userConsent);

		yield return "success";
    }
	
	public override void requestBanner(BannerSize bannerSize, BannerPosition bannerPosition)
	{
		// Any size not listed falls back to the 50-high banner, the same as BannerSize.Banner.
		switch (bannerSize)
		{
			case BannerSize.Banner:
				adSize = AudienceNetwork.AdSize.BANNER_HEIGHT_50;
				break;
			case BannerSize.IABBanner:
				adSize = AudienceNetwork.AdSize.BANNER_HEIGHT_90;
				break;
			case BannerSize.MediumRectangle:
				adSize = AudienceNetwork.AdSize.RECTANGLE_HEIGHT_250;
				break;
			default:
				adSize = AudienceNetwork.AdSize.BANNER_HEIGHT_50;
				break;
		}

		// Any position other than Top puts the banner at the bottom.
		switch (bannerPosition)
		{
			case BannerPosition.Top:
				adPosition = AudienceNetwork.AdPosition.TOP;
				break;
			case BannerPosition.Bottom:
				adPosition = AudienceNetwork.AdPosition.BOTTOM;
				break;
			default:
				adPosition = AudienceNetwork.AdPosition.BOTTOM;
				break;
		}

	    // Create a banner's ad view with a unique placement ID, in place of the one shown before.
	    if (adView != null)
	        adView.Dispose();
	    adView = new AudienceNetwork.AdView(adIDs[CAConstants.ADUNIT_ID], adSize);

	    // Register the ad view for logging
	    adView.Register(ConsoliAds.Instance.gameObject);

	    // Set delegates to get notified on changes or when the user interacts with the ad.
	    adView.AdViewDidLoad += HandleAdViewDidLoad;
	    adView.AdViewDidFailWithError += HandleAdViewDidFailWithError;
	    adView.AdViewWillLogImpression += HandleAdViewWillLogImpression;
	    adView.AdViewDidClick += HandleAdViewDidClick;

	    // Initiate a request to load an ad.
		adView.LoadAd();
	}

	public override void showBanner()
	{
	}

	/// <summary>
	/// This disposes the view rather than hiding it, so requestBanner must run again before another
	/// banner can appear.
	/// </summary>
	public override void hideBanner() 
	{
		adView.Dispose();
	}

	public override void setUserConsent(bool consent)
	{

	}

	#region BannerCallBacks
	/// <summary>
	/// The banner is shown here, on load, at the position chosen in requestBanner, rather than in
	/// showBanner.
	/// </summary>
	public void HandleAdViewDidLoad()
	{
		adView.Show(adPosition);
	}

	public void HandleAdViewDidFailWithError(string error)
	{
	}

	public void HandleAdViewWillLogImpression()
	{

	}

	public void HandleAdViewDidClick()
	{
	}

	#endregion
}
#endregion	
