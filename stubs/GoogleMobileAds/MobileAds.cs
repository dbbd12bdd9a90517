// Stands in for the AdMob SDK's setup and request types (GoogleMobileAds.Api).
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	/// <summary>
	/// The request builder drops the child-directed flag and extras, so requests carry nothing;
	/// Initialize only logs the app id.
	/// </summary>
	public static class MobileAds
	{
		public static void Initialize (string appId)
		{
			Debug.Log ("AdMob initialized: " + appId);
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder TagForChildDirectedTreatment (bool childDirected) { return this; }
			public Builder AddExtra (string key, string value) { return this; }
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs { }

	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize ("320x50");
		public static readonly AdSize MediumRectangle = new AdSize ("300x250");
		public static readonly AdSize IABBanner = new AdSize ("468x60");
		public static readonly AdSize Leaderboard = new AdSize ("728x90");
		public static readonly AdSize SmartBanner = new AdSize ("smart");

		readonly string size;

		AdSize (string size) { this.size = size; }

		public override string ToString () { return size; }
	}
}
