// Stands in for the AdMob banner: it loads on the next frame; Show prints the banner it shows.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// Only OnAdLoaded fires and nothing is drawn; AdMob banners can also fail to load, open and
	/// close.
	/// </summary>
	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		readonly string adUnitId;
		readonly AdSize size;
		readonly AdPosition position;
		bool destroyed;

		public BannerView (string adUnitId, AdSize size, AdPosition position)
		{
			this.adUnitId = adUnitId;
			this.size = size;
			this.position = position;
		}

		public void LoadAd (AdRequest request)
		{
			NextFrame.Run (() => {
				if (!destroyed)
					OnAdLoaded?.Invoke (this, EventArgs.Empty);
			});
		}

		public void Show ()
		{
			Debug.Log ("AdMob showed a " + size + " banner at " + position + ": " + adUnitId);
		}

		public void Destroy ()
		{
			if (destroyed)
				return;
			destroyed = true;
			Debug.Log ("AdMob removed the banner: " + adUnitId);
		}
	}
}
