/*
 * Thin wrappers that pass design events and level progression events to GameAnalytics, with a
 * level given as two or three progression strings.
 */
using GameAnalyticsSDK;

public static class CustomAnalytics {

	public static void logDesignEvent (string eventName) {
		GameAnalytics.NewDesignEvent (eventName);
	}

	public static void logLevelStarted (string progression1, string progression2) {
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, progression1, progression2);
	}

	/// <summary>
	/// The three-part form exists only for starts; completing or failing a level always passes two
	/// strings.
	/// </summary>
	public static void logLevelStarted (string progression1, string progression2, string progression3) {
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Start, progression1, progression2, progression3);
	}

	public static void logLevelCompleted (string progression1, string progression2) {
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Complete, progression1, progression2);
	}

	public static void logLevelFailed (string progression1, string progression2) {
		GameAnalytics.NewProgressionEvent (GAProgressionStatus.Fail, progression1, progression2);
	}
}
