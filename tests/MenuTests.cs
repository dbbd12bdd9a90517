/*
 * Checks the menu screens through the same Play command harness: each test starts a run, sets
 * player prefs, sends taps, keys and waits, then checks what is shown, the saved prefs and the
 * text the commands return. Some tests pass a prefs file from Path.GetTempFileName to Start and
 * restart with it through Restart, so saved state carries across launches. The launch and rate-us
 * tests need this to count starts and to keep the award date.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	static string Restart (string prefs)
	{
		// Starts again on the same prefs file and returns what a 1.5 s wait prints.
		Play.Start (prefs, true);
		return Play.Do ("wait 1.5");
	}

	[Fact]
	public void ClaimingTheDailyAwardAddsFiftyCoinsAndClosesIt ()
	{
		Play.Start ();
		// The daily award needs about 1.5 s after launch to appear.
		Play.Do ("wait 1.5");
		Assert.True (Play.Shown ("DailyAward"));
		Play.Do ("tap DailyAward ClaimAwardClicked");
		// A fresh start holds no coins, so both the balance and the lifetime total show exactly
		// the 50 awarded.
		Assert.Equal (50, Play.Int (MyPlayerPrefs.coins));
		Assert.Equal (50, Play.Int (MyPlayerPrefs.totalCoinsEarned));
		Assert.False (Play.Shown ("DailyAward"));
	}

	[Fact]
	public void LaunchShowsTheMenuWithMusicAndTheAwardOnlyAfterADay ()
	{
		string prefs = Path.GetTempFileName ();
		Play.Start (prefs);
		Play.Do ("wait 1.5");
		Assert.True (Play.Shown ("MainMenu"));
		Assert.True (SoundManager.instance.mm.isPlaying);
		// A second launch within the same day shows no award.
		Restart (prefs);
		Assert.False (Play.Shown ("DailyAward"));
		// The key holds a DateTime as a ToBinary string. Moving it two days back makes the next
		// launch show the award again.
		PlayerPrefs.SetString ("sysString", DateTime.Now.AddDays (-2).ToBinary ().ToString ());
		Restart (prefs);
		Assert.True (Play.Shown ("DailyAward"));
	}

	[Fact]
	public void RateUsComesEveryThirdStartUntilNever ()
	{
		string prefs = Path.GetTempFileName ();
		Play.Start (prefs);
		Assert.False (Play.Shown ("RateUs"));
		Restart (prefs);
		Assert.False (Play.Shown ("RateUs"));
		Restart (prefs);
		// The dialog appears on the third start, after two starts without it.
		Assert.True (Play.Shown ("RateUs"));
		// After Never, none of the next three starts shows it, including the sixth, which would
		// otherwise have been the next third start.
		Play.Do ("tap RateUs NeverClicked");
		for (int i = 0; i < 3; i++) {
			Restart (prefs);
			Assert.False (Play.Shown ("RateUs"));
		}
	}

	[Fact]
	public void AboutUsLinksPrintTheirAddressesAndBackReloads ()
	{
		Play.Start ();
		Play.Do ("tap MainMenu AboutUsClicked");
		// Each link tap's printed output must include an OpenURL line with that link's address.
		Assert.Contains ("OpenURL: https://twitter.com/ExampleDevHouse/", Play.Do ("tap AboutUs Tw"));
		Assert.Contains ("OpenURL: " + ConsoliAds.Instance.moreFunURL, Play.Do ("tap AboutUs MoreAppsButton"));
		Play.Do ("tap AboutUs BackButtonClicked", "wait 0.1");
		Assert.False (Play.Shown ("AboutUs"));
		Assert.True (Play.Shown ("MainMenu"));
	}

	[Fact]
	public void SettingsShowTheSavedVolumesAndSaveAMovedSlider ()
	{
		Play.Start ();
		PlayerPrefs.SetFloat (MyPlayerPrefs.fxValue, 0.3f);
		Play.Do ("tap MainMenu StoreClicked", "tap Store BackButtonClicked", "wait 0.1", "tap MainMenu SettingsClicked");
		Assert.Equal (0.3f, Engine.Find ("Settings/Sound").GetComponent<Slider> ().value);
		// Moving the music slider to 0.1 both saves the pref and sets the music source's volume.
		Play.Do ("tap Settings/Music value 0.1");
		Assert.Equal (0.1f, PlayerPrefs.GetFloat (MyPlayerPrefs.musicValue));
		Assert.Equal (0.1f, SoundManager.instance.mm.volume);
	}

	[Fact]
	public void StoreItemsAnswerUnpaidAndOwnedItemsAreHidden ()
	{
		Play.Start ();
		// An item already owned is hidden from the store.
		PlayerPrefs.SetInt (MyPlayerPrefs.doubleTime, 1);
		// With no payment made, the purchase reports OnPurchaseFailed and the flag stays 0.
		string said = Play.Do ("tap MainMenu StoreClicked", "tap Store/DoubleHealth InAppClicked double_health");
		Assert.Contains ("OnPurchaseFailed", said);
		Assert.Equal (0, Play.Int (MyPlayerPrefs.doubleHealth));
		Assert.True (Play.Shown ("Store/DoubleHealth"));
		Assert.False (Play.Shown ("Store/DoubleTime"));
	}

	[Fact]
	public void LevelSelectionShowsLocksAndOpensRobotSelectionForAnUnlockedCard ()
	{
		Play.Start ();
		PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, 2);
		Play.Do ("tap MainMenu PlayButtonClicked");
		Assert.True (Play.Shown ("LevelSelection/ModeSelection"));
		Play.Do ("tap LevelSelection/ModeSelection/Simple Mode_Selection");
		Assert.False (Play.Shown ("LevelCards/Level2/Lock"));
		Assert.True (Play.Shown ("LevelCards/Level3/Lock"));
		// Tapping a locked card must not open robot selection.
		Play.Do ("tap LevelCards/Level3 LevelCardClicked 3");
		Assert.False (Play.Shown ("RobotSelection"));
		Play.Do ("tap SimpleLevels/Contracts ContractsButtonUp");
		Assert.True (Play.Shown ("ContractLevels"));
		Play.Do ("tap ContractLevels BackToSimpleLevelsPressed", "tap LevelCards/Level2 LevelCardClicked 2");
		Assert.True (Play.Shown ("RobotSelection"));
		Assert.Equal (2, GameConstants.currentLevel);
	}

	[Fact]
	public void RobotSelectionRunsItsTutorialThenBuysWithCoinsOnly ()
	{
		Play.Start ();
		PlayerPrefs.SetInt (MyPlayerPrefs.coins, 1500);
		Play.Do ("tap MainMenu PlayButtonClicked", "tap LevelSelection Mode_Selection", "tap LevelCards/Level0 LevelCardClicked 0");
		// During robot selection's tutorial, Back is refused and its output says so.
		Assert.Contains ("can't be pressed now", Play.Do ("tap RobotSelection/Back BackClicked"));
		// This purchase leaves the 1500 coins untouched.
		Play.Do ("tap RobotSelection/Buy BuyClicked", "tap Confirmation/Yes YesClicked", "tap Purchased/Ok OkButtonClicked false");
		Assert.Equal (1500, Play.Int (MyPlayerPrefs.coins));
		Play.Do ("tap RobotSelection/Right ArrowClicked false");
		Assert.Equal ("1000", Engine.Find ("RobotSelection/Cost").GetComponent<Text> ().text);
		Play.Do ("tap RobotSelection/Buy BuyClicked", "tap Confirmation/Yes YesClicked");
		// The second robot costs 1000, so 1500 - 1000 = 500 coins remain and robot1 is set.
		Assert.Equal (500, Play.Int (MyPlayerPrefs.coins));
		Assert.Equal (1, Play.Int (MyPlayerPrefs.robot1));
		Assert.True (Play.Shown ("RobotSelection/Select"));
		Play.Do ("tap Purchased/Ok OkButtonClicked false", "tap RobotSelection/Right ArrowClicked false", "tap RobotSelection/Buy BuyClicked", "tap Confirmation/Yes YesClicked");
		// The third robot cannot be bought with 500 coins, and the balance stays 500.
		Assert.True (Play.Shown ("NotEnoughCoins"));
		Assert.Equal (500, Play.Int (MyPlayerPrefs.coins));
		Play.Do ("tap NotEnoughCoins/Ok OkButtonClicked true", "tap RobotSelection/Left ArrowClicked true", "tap RobotSelection/Select SelectClicked", "wait 0.1");
		Assert.Equal (1, GameConstants.currentRobot);
		Assert.True (Play.Shown ("GamePlayManager"));
	}

	[Fact]
	public void LeaderboardSignsInAndReportsTheLifetimeCoins ()
	{
		Play.Start ();
		PlayerPrefs.SetInt (MyPlayerPrefs.totalCoinsEarned, 120);
		Assert.Contains ("Signed In...", Play.Do ("tap MainMenu ShowLeaderBoard"));
		Play.Do ("tap MainMenu AboutUsClicked", "tap AboutUs BackButtonClicked", "wait 0.1");
		// The second tap reports the lifetime total, 120.
		Assert.Contains ("120", Play.Do ("tap MainMenu ShowLeaderBoard"));
		Assert.Contains ("Achievements", Play.Do ("tap MainMenu ShowAcheivements"));
	}

	[Fact]
	public void EscapeShowsTheExitDialogAtMostOnceASecond ()
	{
		Play.Start ();
		string said = Play.Do ("key Escape", "key Escape", "wait 0.5", "key Escape");
		// Splitting on the marker yields 2 parts only if it appears once, so three presses within
		// 0.5 s open the dialog only once.
		Assert.Equal (2, said.Split ("showExitDialog").Length);
		// About 1.1 s after the first press, Escape opens the dialog again.
		Assert.Contains ("showExitDialog", Play.Do ("wait 0.6", "key Escape"));
	}
}
