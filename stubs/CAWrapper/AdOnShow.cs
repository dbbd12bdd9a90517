// Stands in for the device's screen while a full-screen ad is up: the ad that showed last stays on show, and the
// player can tap it, until the player goes back to the game (host's next command) or another ad shows.
using System;

public static class AdOnShow
{
	static Action click, close;

	/// <summary>Puts an ad on show, closing the one before it.</summary>
	public static void Show (Action onClick, Action onClose)
	{
		Close ();
		click = onClick;
		close = onClose;
	}

	/// <summary>Taps the ad on show; false when none is.</summary>
	public static bool Click ()
	{
		click?.Invoke ();
		return click != null;
	}

	public static void Close ()
	{
		Action closing = close;
		click = close = null;
		closing?.Invoke ();
	}
}
