// Stands in for the GameAnalytics SDK: prints each event it receives.
using UnityEngine;

namespace GameAnalyticsSDK
{
	/// <summary>
	/// Calls only log; the real SDK sends events to GameAnalytics' servers.
	/// </summary>
	public enum GAProgressionStatus { Undefined, Start, Complete, Fail }

	public static class GameAnalytics
	{
		public static void Initialize ()
		{
			Debug.Log ("GameAnalytics initialized");
		}

		public static void NewDesignEvent (string eventName)
		{
			Debug.Log ("GameAnalytics design event: " + eventName);
		}

		public static void NewProgressionEvent (GAProgressionStatus progressionStatus, string progression01, string progression02, string progression03 = null)
		{
			string progression = progression01 + ":" + progression02;
			if (progression03 != null)
				progression += ":" + progression03;
			Debug.Log ("GameAnalytics progression event: " + progressionStatus + " " + progression);
		}
	}
}
