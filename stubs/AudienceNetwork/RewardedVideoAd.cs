// Stands in for the Audience Network rewarded video: it loads on the next frame; Show logs its impression, and it
// closes when it leaves the screen (AdOnShow); a tap on it raises its click.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public class RewardedVideoAd
	{
		public event Action RewardedVideoAdDidLoad;
		public event Action<string> RewardedVideoAdDidFailWithError;
		public event Action RewardedVideoAdWillLogImpression;
		public event Action RewardedVideoAdDidClick;
		public event Action RewardedVideoAdDidClose;

		readonly string placementId;
		bool loaded, disposed;

		public RewardedVideoAd (string placementId) { this.placementId = placementId; }

		public void Register (GameObject gameObject) { }

		public void LoadAd ()
		{
			NextFrame.Run (() => {
				if (disposed)
					return;
				loaded = true;
				RewardedVideoAdDidLoad?.Invoke ();
			});
		}

		public bool Show ()
		{
			if (!loaded)
				return false;
			loaded = false;
			Debug.Log ("Audience Network showed a rewarded video: " + placementId);
			RewardedVideoAdWillLogImpression?.Invoke ();
			AdOnShow.Show (() => RewardedVideoAdDidClick?.Invoke (), () => RewardedVideoAdDidClose?.Invoke ());
			return true;
		}

		public void Dispose ()
		{
			disposed = true;
			loaded = false;
		}
	}
}
