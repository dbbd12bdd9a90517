// Stands in for the Audience Network interstitial: it loads on the next frame; Show logs its impression, and it closes
// when it leaves the screen (AdOnShow); a tap on it raises its click.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public class InterstitialAd
	{
		public event Action InterstitialAdDidLoad;
		public event Action<string> InterstitialAdDidFailWithError;
		public event Action InterstitialAdWillLogImpression;
		public event Action InterstitialAdDidClick;
		public event Action InterstitialAdDidClose;

		readonly string placementId;
		bool loaded, disposed;

		public InterstitialAd (string placementId) { this.placementId = placementId; }

		public void Register (GameObject gameObject) { }

		public void LoadAd ()
		{
			NextFrame.Run (() => {
				if (disposed)
					return;
				loaded = true;
				InterstitialAdDidLoad?.Invoke ();
			});
		}

		public bool Show ()
		{
			if (!loaded)
				return false;
			loaded = false;
			Debug.Log ("Audience Network showed an interstitial: " + placementId);
			InterstitialAdWillLogImpression?.Invoke ();
			AdOnShow.Show (() => InterstitialAdDidClick?.Invoke (), () => InterstitialAdDidClose?.Invoke ());
			return true;
		}

		public void Dispose ()
		{
			disposed = true;
			loaded = false;
		}
	}
}
