// Stands in for AdMob's custom native ads: the loader delivers a template ad on the next frame.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Loads never fail here, and GetTexture2D gives a blank 1x1 texture, not the ad's image asset
	/// as AdMob does.
	/// </summary>
	public class AdLoader
	{
		public event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		readonly string adUnitId, templateId;

		AdLoader (string adUnitId, string templateId)
		{
			this.adUnitId = adUnitId;
			this.templateId = templateId;
		}

		public void LoadAd (AdRequest request)
		{
			NextFrame.Run (() => {
				Debug.Log ("AdMob loaded native template " + templateId + ": " + adUnitId);
				OnCustomNativeTemplateAdLoaded?.Invoke (this, new CustomNativeEventArgs { nativeAd = new CustomNativeTemplateAd () });
			});
		}

		public class Builder
		{
			readonly string adUnitId;
			string templateId;

			public Builder (string adUnitId) { this.adUnitId = adUnitId; }

			public Builder ForCustomNativeAd (string templateId)
			{
				this.templateId = templateId;
				return this;
			}

			public AdLoader Build () { return new AdLoader (adUnitId, templateId); }
		}
	}

	public class CustomNativeEventArgs : EventArgs
	{
		public CustomNativeTemplateAd nativeAd { get; set; }
	}

	public class CustomNativeTemplateAd
	{
		public Texture2D GetTexture2D (string key)
		{
			Texture2D texture = new Texture2D (1, 1);
			texture.name = key;
			return texture;
		}
	}
}
