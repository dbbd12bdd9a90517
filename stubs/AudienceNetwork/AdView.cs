// Stands in for the Audience Network banner: it loads on the next frame; Show prints the banner and logs its impression.
using System;
using UnityEngine;

namespace AudienceNetwork
{
	public enum AdSize { BANNER_HEIGHT_50, BANNER_HEIGHT_90, RECTANGLE_HEIGHT_250 }

	public enum AdPosition { TOP, BOTTOM }

	public class AdView
	{
		public event Action AdViewDidLoad;
		public event Action<string> AdViewDidFailWithError;
		public event Action AdViewWillLogImpression;
		public event Action AdViewDidClick;

		readonly string placementId;
		readonly AdSize size;
		bool disposed;

		public AdView (string placementId, AdSize size)
		{
			this.placementId = placementId;
			this.size = size;
		}

		public void Register (GameObject gameObject) { }

		public void LoadAd ()
		{
			// Every load here succeeds a frame later, so AdViewDidFailWithError is never raised,
			// unlike the real SDK, where a load can fail.
			NextFrame.Run (() => {
				if (!disposed)
					AdViewDidLoad?.Invoke ();
			});
		}

		public bool Show (AdPosition position)
		{
			Debug.Log ("Audience Network showed a " + size + " banner at " + position + ": " + placementId);
			AdViewWillLogImpression?.Invoke ();
			return true;
		}

		public void Dispose ()
		{
			if (disposed)
				return;
			disposed = true;
			Debug.Log ("Audience Network removed the banner: " + placementId);
		}
	}
}
