// Stands in for AdMob's shared rewarded video: it loads on the next frame; Show raises opening, started and rewarded,
// and closed when the ad leaves the screen (AdOnShow); a tap on it raises leaving application.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class RewardBasedVideoAd
	{
		public static RewardBasedVideoAd Instance = new RewardBasedVideoAd ();

		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		string adUnitId;
		bool loaded;

		RewardBasedVideoAd () { }

		public void LoadAd (AdRequest request, string adUnitId)
		{
			this.adUnitId = adUnitId;
			NextFrame.Run (() => {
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
			Debug.Log ("AdMob showed a rewarded video: " + adUnitId);
			OnAdOpening?.Invoke (this, EventArgs.Empty);
			OnAdStarted?.Invoke (this, EventArgs.Empty);
			OnAdRewarded?.Invoke (this, new Reward ());
			AdOnShow.Show (() => OnAdLeavingApplication?.Invoke (this, EventArgs.Empty), () => OnAdClosed?.Invoke (this, EventArgs.Empty));
		}
	}
}
