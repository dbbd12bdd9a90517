// Stands in for the AdMob interstitial: it loads on the next frame; Show raises opening, and closed when the ad leaves
// the screen (AdOnShow); a tap on it raises leaving application.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		readonly string adUnitId;
		bool loaded, destroyed;

		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd (AdRequest request)
		{
			NextFrame.Run (() => {
				if (destroyed)
					return;
				loaded = true;
				OnAdLoaded?.Invoke (this, EventArgs.Empty);
			});
		}

		public bool IsLoaded () { return loaded; }

		public void Show ()
		{
			if (!loaded)
				return;
			loaded = false;
			Debug.Log ("AdMob showed an interstitial: " + adUnitId);
			OnAdOpening?.Invoke (this, EventArgs.Empty);
			AdOnShow.Show (() => OnAdLeavingApplication?.Invoke (this, EventArgs.Empty), () => OnAdClosed?.Invoke (this, EventArgs.Empty));
		}

		public void Destroy ()
		{
			destroyed = true;
			loaded = false;
		}
	}
}
