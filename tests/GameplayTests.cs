// The gameplay jobs, each played through host's commands from robot selection to its end, and the rules they rest on.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// Command that dismisses the objective dialog; most tests send it right after Enter so that
	/// play can start.
	/// </summary>
	const string Ok = "tap GpUi/Objective/Ok OkButtonClicked";

	/// <summary>A new run with levels up to unlocked open, played from the main menu into the level.</summary>
	static void Enter (int level, int unlocked = 16, float wait = 15)
	{
		// The prefs below are written after Start and before any menu command, so the menu and
		// selection screens read these values when they open.
		Play.Start ();
		PlayerPrefs.SetInt (MyPlayerPrefs.LevelsUnlocked, unlocked);
		PlayerPrefs.SetInt (MyPlayerPrefs.RobotSelectionFirstTime, 1);
		// The final wait defaults to 15 s to cover loading. The first test waits 1 s here, checks
		// the loading screen, then waits the remaining 14 s.
		Play.Do ("send Consent callbackFromConsent true", "wait 2", "tap DailyAward ClaimAwardClicked", "tap MainMenu PlayButtonClicked", "tap LevelSelection Mode_Selection",
			"tap LevelSelection LevelCardClicked " + level, "tap RobotSelection/Select SelectClicked", "wait " + wait);
	}

	static string[] Kill (int level)
	{
		// Builds six commands: an aim at Criminal0, 1 and 2, each followed by a 2 s wait.
		// Kill(3).Skip(2) drops the Criminal0 pair and keeps the last two kills.
		return Enumerable.Range (0, 3).SelectMany (k => new[] { "aim Levels/Level" + level + "/Criminals/Criminal" + k, "wait 2" }).ToArray ();
	}

	static string[] Rescue (int level, string pickUp = "PickUp", string to = "FinalSpot")
	{
		// The 2.5 s wait lets the pick-up finish before flying to the target, and the 3 s wait
		// lets the level end. Level 14 passes "PickUp2" for its second rescue.
		return new[] { "goto Levels/Level" + level + "/" + pickUp, "tap GpUi/Controls/PickUp pickUpButtonPressed", "wait 2.5", "goto Levels/Level" + level + "/" + to, "wait 3" };
	}

	/// <summary>
	/// Reads the fill of a UI bar, from 0 for empty to 1 for full; Text below reads a label.
	/// </summary>
	static float Fill (string path) { return Engine.Find (path).GetComponent<Image> ().fillAmount; }
	static string Text (string path) { return Engine.Find (path).GetComponent<Text> ().text; }

	[Fact]
	public void ALevelStartsWithLoadingCutSceneAndObjectiveThenRunsItsBarsAndFlies ()
	{
		Enter (3, wait: 1);
		Assert.True (Play.Shown ("GpUi/Loading"));
		Play.Do ("wait 14");
		Assert.False (Play.Shown ("Levels/Level3/CutSceneCam"));
		Assert.Equal ("Kill the 3 criminals.", Text ("GpUi/Objective/Text"));
		// The fly control stays hidden while the objective dialog is up.
		Assert.False (Play.Shown ("GpUi/Controls/Fly"));
		Play.Do (Ok, "tap GpUi/Controls/Fly flyButtonPressed", "wait 2");
		Assert.True (Engine.Find ("Player").GetComponent<HeroCtrl> ().doFly);
		// Two seconds of flight already drains both the time bar and the stamina bar below full.
		Assert.True (Fill ("GpUi/Controls/Time") < 1 && Fill ("GpUi/Controls/Stamina") < 1);
		Play.Do ("tap GpUi/Controls/Fly flyButtonPressed");
		Assert.False (Engine.Find ("Player").GetComponent<HeroCtrl> ().doFly);
	}

	[Fact]
	public void TheCameraPadTurnsTheCamera ()
	{
		Enter (3);
		Transform cam = Engine.Find ("MainCamera").transform;
		// Holding the horizontal touch axis at 1 for 0.5 s turns the camera. Resetting the axis to
		// 0 before moving stops the turn, and the 1 s wait lets the camera settle.
		Play.Do (Ok, "axis Horizontal_Touch 1", "wait 0.5", "axis Horizontal_Touch 0", "goto Levels/Level3/Criminals/Criminal0", "wait 1");
		// Maps the yaw from 0–360 into -180–180. For example, 340 becomes (520 % 360) - 180 = -20,
		// which falls inside -22 to -18.
		Assert.InRange ((cam.eulerAngles.y + 180) % 360 - 180, -22f, -18f);
		// The camera's look point, 3 units ahead of it, must sit within 0.01 of a point 1.7 units
		// above the player.
		Assert.InRange (Vector3.Distance (cam.position + cam.forward * 3, Engine.Find ("Player").transform.position + Vector3.up * 1.7f), 0f, 0.01f);
	}

	[Fact]
	public void ATrafficCarHaltsWhileThePlayerIsAtItAndDrivesOnWhenThePlayerLeavesLateInALevel ()
	{
		Enter (3);
		Transform car = Engine.Find ("NPCManager/Car1").transform;
		// The 40 s wait puts the run late in the level before the player stands at the car's stop
		// point.
		Play.Do (Ok, "wait 40", "goto NPCManager/Car1/Stop", "wait 2");
		Vector3 halted = car.position;
		// The position taken after 2 s must not change over one more second, which shows the car
		// has halted.
		Play.Do ("wait 1");
		Assert.Equal (halted, car.position);
		Play.Do ("goto Levels/Level3/Start", "wait 2");
		Assert.NotEqual (halted, car.position);
	}

	[Fact]
	public void TheTutorialLeadsThroughItsStepsToTheEndDialogAndUnlocksLevelOne ()
	{
		// Level 0 with nothing unlocked; finishing the tutorial pays 50 coins and sets
		// LevelsUnlocked to 1.
		Enter (0, 0);
		int coins = Play.Int (MyPlayerPrefs.coins);
		Play.Do ("goto Levels/Level0/Point1", "wait 10", "tap Levels/Level0/Tutorial/Fly FlyButtonClicked", "wait 13",
			"goto Levels/Level0/Point2", "tap Levels/Level0/Tutorial/Fly FlyButtonClicked", "wait 5");
		Assert.True (Play.Shown ("GpUi/TutorialEnd"));
		Assert.Equal (coins + 50, Play.Int (MyPlayerPrefs.coins));
		Assert.Equal (1, Play.Int (MyPlayerPrefs.LevelsUnlocked));
	}

	[Fact]
	public void ARescueIsPickingUpAtTheSpotAndFlyingToTheFinalSpot ()
	{
		// Level 1 is the highest unlocked level, so completing it raises the unlock count to 2.
		Enter (1, 1);
		int coins = Play.Int (MyPlayerPrefs.coins);
		// Ok goes in its own call because Rescue hands Do a whole command array.
		Play.Do (Ok);
		Play.Do (Rescue (1));
		Assert.True (Play.Shown ("GpUi/LevelComplete"));
		Assert.Equal (coins + 50, Play.Int (MyPlayerPrefs.coins));
		Assert.Equal (2, Play.Int (MyPlayerPrefs.LevelsUnlocked));
	}

	[Fact]
	public void AimingLocksTheGunOnEachCriminalAndTheLastKillCompletesTheLevel ()
	{
		Enter (3);
		// The scanner shows after 0.3 s of aiming, and the lock shows after another 0.3 s.
		Play.Do (Ok, "aim Levels/Level3/Criminals/Criminal0", "wait 0.3");
		Assert.True (Play.Shown ("GpUi/Controls/Scanner"));
		Play.Do ("wait 0.3");
		Assert.True (Play.Shown ("GpUi/Controls/TargetLocked"));
		Play.Do ("wait 2");
		Assert.Equal ("1/3", Text ("GpUi/Controls/Kills"));
		// The killed criminal no longer blocks the line, so the gun stops.
		Assert.False (Play.Shown ("GpUi/Controls/TargetLocked"));
		Assert.False (Engine.Find ("Player/MiniGun").GetComponent<MiniGun_FireScript_Handler> ().firing);
		Play.Do (Kill (3).Skip (2).ToArray ());
		// The level-complete dialog needs a few seconds after the last kill to appear.
		Play.Do ("wait 4");
		Assert.True (Play.Shown ("GpUi/LevelComplete"));
	}

	[Fact]
	public void ARocketExplodesOnTheNearestCriminalKillsItAndIsGone ()
	{
		Enter (3);
		Play.Do (Ok, "tap GpUi/Controls/Rocket rocketFireButtonPressed", "wait 3");
		// Scans the root objects by name: an explosion clone remains, and no rocket clone does.
		Assert.Contains (Engine.Roots (), o => o.name == "Explosion(Clone)");
		Assert.DoesNotContain (Engine.Roots (), o => o.name == "Rocket(Clone)");
		Assert.Equal ("1/3", Text ("GpUi/Controls/Kills"));
	}

	[Fact]
	public void ATriosLevelIsARescueToTheDropThenTheKillsThenTheSecondRescue ()
	{
		Enter (14);
		Play.Do (Ok);
		Play.Do ("goto Levels/Level14/PickUp", "tap GpUi/Controls/PickUp pickUpButtonPressed", "wait 2.5");
		Assert.True (Play.Shown ("Player/Hands/Person14"));
		Play.Do ("goto Levels/Level14/Drop", "wait 3");
		Assert.False (Play.Shown ("Player/Hands/Person14"));
		Assert.True (Play.Shown ("Levels/Level14/Criminals"));
		// The second pick-up stays hidden until all three criminals are dead.
		Assert.False (Play.Shown ("Levels/Level14/PickUp2"));
		Play.Do (Kill (14));
		Assert.True (Play.Shown ("Levels/Level14/PickUp2"));
		Play.Do (Rescue (14, "PickUp2"));
		Assert.True (Play.Shown ("GpUi/LevelComplete"));
	}

	[Fact]
	public void EachClearedRobotWaveSpawnsTheNextAndHealsThePlayer ()
	{
		Enter (17);
		Play.Do (Ok, "goto Levels/Level17/Spawn1", "wait 2", "goto Levels/Level17/Start");
		var hero = Engine.Find ("Player").GetComponent<HeroControllerExtension> ();
		// Health is read after the visit to Spawn1, so it is the wounded value that the heal must
		// exceed.
		float hurt = hero.healthLeft;
		// Counts the first wave's robots so the loop aims once, for 3 s, at each of them.
		int wave = Engine.Roots ().Count (o => o.name == "EnemyRobot(Clone)");
		for (int k = 0; k < wave; k++)
			Play.Do ("aim EnemyRobot(Clone)", "wait 3");
		Assert.True (hero.healthLeft > hurt);
		Assert.True (Engine.Roots ().Count (o => o.name == "EnemyRobot(Clone)") > wave);
		// The kill counter starts again from 0 for the new wave.
		Assert.StartsWith ("0/", Text ("GpUi/Controls/Kills"));
	}

	[Fact]
	public void FailingByTimeThenByHealthShowsEachReasonAndTheSecondOffersTheVideoUnlock ()
	{
		// Level 3 is the highest unlocked level here, which the video unlock on the second failure
		// needs.
		Enter (3, 3);
		// The time bar runs out within 103 s after the objective is dismissed.
		Play.Do (Ok, "wait 103");
		Assert.True (Play.Shown ("GpUi/LevelFail/TimeUp"));
		Assert.True (Play.Shown ("GpUi/LevelFail/DoubleTime"));
		Assert.False (Play.Shown ("GpUi/LevelFail/WatchVideo"));
		// Once the level has failed, standing at a criminal does not bring up the glow.
		Play.Do ("goto Levels/Level3/Criminals/Criminal0", "wait 5");
		Assert.False (Play.Shown ("GpUi/Glow"));
		Play.Do ("tap GpUi/LevelFail/Restart RestartClicked", "wait 15", Ok, "goto Levels/Level3/Criminals/Criminal0", "wait 5");
		Assert.True (Play.Shown ("GpUi/Glow"));
		Play.Do ("wait 2");
		Assert.True (Play.Shown ("GamePlayManager/RobotDeath"));
		Assert.False (Play.Shown ("Player"));
		Play.Do ("wait 8");
		Assert.True (Play.Shown ("GpUi/LevelFail/HealthLost"));
		Assert.True (Play.Shown ("GpUi/LevelFail/DoubleHealth"));
		// Watching the video unlocks level 4 (3 + 1) and returns to level selection.
		Play.Do ("tap GpUi/LevelFail/WatchVideo WatchVideoClicked", "wait 1");
		Assert.Equal (4, Play.Int (MyPlayerPrefs.LevelsUnlocked));
		Assert.True (Play.Shown ("LevelSelection"));
	}

	[Fact]
	public void PauseResumesRestartsAndGoesHome ()
	{
		Enter (3);
		Play.Do (Ok, "tap GpUi/Controls/Pause ShowPauseDialogue");
		// The time bar is read while paused; five more seconds must leave it unchanged.
		float time = Fill ("GpUi/Controls/Time");
		Play.Do ("wait 5");
		Assert.Equal (time, Fill ("GpUi/Controls/Time"));
		Play.Do ("tap GpUi/PauseMenu/Resume ResumeClicked", "wait 1");
		Assert.False (Play.Shown ("GpUi/PauseMenu"));
		Assert.True (Fill ("GpUi/Controls/Time") < time);
		Play.Do ("tap GpUi/Controls/Pause ShowPauseDialogue", "tap GpUi/PauseMenu/Restart RestartClicked", "wait 1");
		Assert.True (Play.Shown ("GpUi/Loading"));
		Play.Do ("wait 14", Ok, "tap GpUi/Controls/Pause ShowPauseDialogue", "tap GpUi/PauseMenu/Home HomeClicked", "wait 1");
		Assert.True (Play.Shown ("MainMenu"));
	}

	[Fact]
	public void LevelEndRestartsGoesToTheNextLevelAndHome ()
	{
		Enter (3, 3);
		Play.Do (Ok);
		Play.Do (Kill (3));
		// Five seconds let the complete dialog appear, and fifteen cover the reload.
		Play.Do ("wait 5", "tap GpUi/LevelComplete/Restart RestartClicked", "wait 15");
		Assert.Equal ("Kill the 3 criminals.", Text ("GpUi/Objective/Text"));
		Play.Do (Kill (3));
		Play.Do ("wait 5", "tap GpUi/LevelComplete/Next NextClicked", "wait 1", "tap LevelSelection Mode_Selection");
		Assert.False (Play.Shown ("LevelSelection/SimpleLevels/LevelCards/Level4/Lock"));
		// The longer wait covers loading level 4 from selection.
		Play.Do ("tap LevelSelection LevelCardClicked 4", "tap RobotSelection/Select SelectClicked", "wait 20", Ok);
		Play.Do (Rescue (4));
		Play.Do ("tap GpUi/LevelComplete/Home HomeClicked", "wait 1");
		Assert.True (Play.Shown ("MainMenu"));
		Assert.Equal (5, Play.Int (MyPlayerPrefs.LevelsUnlocked));
	}

	// The rules the jobs rest on.

	[Fact]
	public void ReplayingAnOlderLevelPaysButUnlocksNothingAndOffersNoVideoUnlock ()
	{
		// Level 3 is older than the five unlocked levels, so its reward pays but leaves the unlock
		// count at 5.
		Enter (3, 5);
		int coins = Play.Int (MyPlayerPrefs.coins);
		Play.Do (Kill (3));
		Play.Do ("wait 5");
		Assert.Equal (coins + 50, Play.Int (MyPlayerPrefs.coins));
		Assert.Equal (5, Play.Int (MyPlayerPrefs.LevelsUnlocked));
		// Setting the fail count by hand makes the next failure count as a second one. That is the
		// case where the fail test offers the video, yet this older level still must not.
		GameConstants.levelFailCount = 1;
		Play.Do ("tap GpUi/LevelComplete/Restart RestartClicked", "wait 15", Ok, "wait 101");
		Assert.True (Play.Shown ("GpUi/LevelFail"));
		Assert.False (Play.Shown ("GpUi/LevelFail/WatchVideo"));
	}

	[Fact]
	public void BoughtDoubleTimeHalvesTheDrainAndHidesItsFailOffer ()
	{
		Enter (3);
		// Grants the double-time purchase directly. The restart then loads the level with the
		// purchase in place.
		Engine.Find ("MainMenu/Store").GetComponent<StoreHandler> ().PurchaseSuccessful (Program.PackageId + ".double_time");
		Play.Do (Ok, "tap GpUi/Controls/Pause ShowPauseDialogue", "tap GpUi/PauseMenu/Restart RestartClicked", "wait 15", Ok, "wait 101");
		// With the drain halved, 101 s is not enough to fail; 100 s more is.
		Assert.False (Play.Shown ("GpUi/LevelFail"));
		Play.Do ("wait 100");
		Assert.True (Play.Shown ("GpUi/LevelFail"));
		Assert.False (Play.Shown ("GpUi/LevelFail/DoubleTime"));
	}
}
