// Scene "GamePlay", its gameplay part: the levels under LevelHandler ("Levels"), the player with its weapons, the
// camera, the traffic, the prefabs (kept under a hidden root) and the gameplay UI ("GpUi"), wired as the scripts expect.
using System;
using System.Linq;
using CnControls;
using SWS;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Effects;

public static partial class Scenes
{
	// PersonSwitchingHandler names its fields by the designer's rescue order; the level each serves.
	static readonly int[] carryLevels = { 9, 1, 4, 6, 2, 7, 11, 12, 13 };
	static readonly string[] carryFields = { "level1", "level2", "level3", "level4", "level5", "level6", "level8", "level9", "level13" };

	/// <summary>
	/// Builds the gameplay objects in dependency order and stores them in the GameManager's fields.
	/// The store comes in already built because the level-fail buttons are shared with it. The
	/// roots are created hidden; this method never activates them.
	/// </summary>
	static void BuildGameplay (GameManager gm, StoreHandler store)
	{
		// A hidden root for templates: the explosion, rocket, shell and enemy robot made under it
		// stay inactive and do not act until the scripts copy them.
		GameObject prefabs = Obj ("Prefabs", null, false);
		GameObject env = gm.Environment = Obj ("Environment", null, false);
		GameObject city = Obj ("City", env);
		// A trigger sphere at (0, 50, 100) with the "RocketDistraction" tag and its own rocket
		// damage area, placed under the environment.
		GameObject distraction = Obj ("RocketDistraction", env, true, typeof (SphereCollider), typeof (RocketDamage_AreaHandler));
		distraction.tag = "RocketDistraction";
		distraction.GetComponent<SphereCollider> ().isTrigger = true;
		distraction.transform.position = new Vector3 (0, 50, 100);
		GameObject water = Obj ("Water", env, true, typeof (SpecularLighting), typeof (PlanarReflection));
		// The water's specular light follows the City object's transform.
		water.GetComponent<SpecularLighting> ().specularLight = city.transform;
		water.GetComponent<WaterBase> ().sharedMaterial = new Material ();
		// The water's one tile, given a renderer and its WaterTile script.
		Obj ("Tile", water, true, typeof (MeshRenderer), typeof (WaterTile));

		// The player: controller, weapons (shown by the shooting levels), fly effects and the persons it carries.
		GameObject player = gm.character = Obj ("Player", null, false, typeof (CapsuleCollider), typeof (HeroCtrl), typeof (HeroControllerExtension), typeof (HeroCamera));
		// Program's goto command finds the player by this tag, so renaming the tag stops goto from
		// working.
		player.tag = "Player";
		var hero = player.GetComponent<HeroControllerExtension> ();
		// Health starts full: both values are 100, so the health bar starts at a ratio of 1.
		hero.healthLeft = hero.totalHealth = 100;
		// Two hidden effect objects under the player, one for each side.
		hero.flyParticles = new[] { Obj ("FlyLeft", player, false), Obj ("FlyRight", player, false) };
		var hands = Obj ("Hands", player).AddComponent<PersonSwitchingHandler> ();

		// A root-level camera placed 3 up and 5 behind the origin; screenRotation gets the player
		// transform, and the mini-gun and gameplay manager also reference this camera.
		GameObject cam = gm.mainCam = Obj ("MainCamera", null, false, typeof (Camera), typeof (ShakeCamera), typeof (screenRotation));
		cam.transform.position = new Vector3 (0, 3, -5);
		cam.GetComponent<screenRotation> ().player = player.transform;

		// The gameplay UI.
		GameObject uiObject = gm.gpUiManager = Obj ("GpUi", null, false);
		var ui = uiObject.AddComponent<GpUiManager> ();
		ui.timeDecreaseAmount = 0.01f;
		// Stamina rises and falls at the same rate, 0.05; the timer drains at 0.01.
		ui.staminaIncreaseAmount = ui.staminaDecreaseAmount = 0.05f;
		GameObject controls = Obj ("Controls", uiObject);
		// The joystick itself is hidden; its Base child is the rect the UI manager moves, and
		// JoystickHome is the separate rect it returns to.
		GameObject stick = Obj ("Joystick", controls, false, typeof (RectTransform), typeof (SimpleJoystick));
		ui.joystickBase = (RectTransform)Obj ("Base", stick, true, typeof (RectTransform)).transform;
		ui.joyStickPosition = (RectTransform)Obj ("JoystickHome", controls, true, typeof (RectTransform)).transform;
		ui.timerFiller = Ui<Image> ("Time", controls);
		ui.staminaFiller = Ui<Image> ("Stamina", controls);
		ui.healthBarFiller = Ui<Image> ("Health", controls);
		// Seven objects grouped so the UI manager can switch them as a set: the stick, the touch
		// pad, the Fly and Pause buttons and the three bars.
		ui.commonControls = new[] { stick, Obj ("TouchPad", controls), Btn ("Fly", controls), Btn ("Pause", controls), ui.timerFiller.gameObject, ui.staminaFiller.gameObject, ui.healthBarFiller.gameObject };
		GameObject rocketButton = Btn ("Rocket", controls);
		ui.rocketLauncherButton = rocketButton.GetComponent<Button> ();
		ui.criminalCount = Ui<Text> ("Kills", controls);
		// Order matters: the mini-gun wiring below reads index 0 as the red cross-hair, 1 as
		// target-locked and 3 as the green cross-hair, so a reorder would swap them.
		ui.shootingControls = new[] { Obj ("RedCrossHair", controls), Obj ("TargetLocked", controls), rocketButton, Obj ("GreenCrossHair", controls), Btn ("Fire", controls), Btn ("Weapon", controls), ui.criminalCount.gameObject };
		ui.rescueControls = new[] { Btn ("PickUp", controls) };
		ui.map = Obj ("Map", controls);
		// Every control built so far starts hidden, and only JoystickHome stays active; the
		// Scanner is made after this loop and is hidden by its own flag.
		foreach (Transform c in controls.transform)
			c.gameObject.SetActive (c.name == "JoystickHome");
		GameObject scanner = Obj ("Scanner", controls, false);
		ui.GlowImage = Obj ("Glow", uiObject, false);
		// The loading screen fades its own Image: LoadingLayer points at the Image on the same
		// object, and the alpha step is 0.02.
		ui.realLoading = Obj ("Loading", uiObject, false, typeof (Image), typeof (LoadingHandler));
		ui.realLoading.GetComponent<LoadingHandler> ().LoadingLayer = ui.realLoading.GetComponent<Image> ();
		ui.realLoading.GetComponent<LoadingHandler> ().alphaDecreaseAmount = 0.02f;
		ui.dummyLoading = Obj ("NextLoading", uiObject, false);

		// The objective dialog's text goes to its handler; the Ok button has no script, so a tap
		// with a method name climbs to the dialog's handler through Program.Send.
		ui.objectiveDialogue = Obj ("Objective", uiObject, false, typeof (ObjectiveDialogueHandler));
		ui.objectiveDialogue.GetComponent<ObjectiveDialogueHandler> ().objectiveTextField = Ui<Text> ("Text", ui.objectiveDialogue);
		Btn ("Ok", ui.objectiveDialogue);
		ui.pauseDialogue = Obj ("PauseMenu", uiObject, false, typeof (PauseHandler));
		Btn ("Resume", ui.pauseDialogue);
		Btn ("Home", ui.pauseDialogue);
		Btn ("Restart", ui.pauseDialogue);
		// Each end dialog is hidden and has its own LevelEndHandler, with its buttons added in the
		// order given.
		ui.levelCompleteDialogue = EndDialog ("LevelComplete", uiObject, "Next", "Home", "Restart");
		// The coin display is a hidden child of the dialog with its Text inside; the tutorial-end
		// dialog gets a matching pair below.
		ui.coinField = Obj ("Coins", ui.levelCompleteDialogue, false);
		ui.coinText = Ui<Text> ("Text", ui.coinField);
		ui.tutorialEndDialogue = EndDialog ("TutorialEnd", uiObject, "Next", "Home");
		ui.coinField2 = Obj ("Coins", ui.tutorialEndDialogue, false);
		ui.coinText2 = Ui<Text> ("Text", ui.coinField2);
		ui.levelFailDialogue = EndDialog ("LevelFail", uiObject, "Home", "Restart");
		// The GameManager keeps the fail dialog's handler, not the one on the level-complete
		// dialog.
		gm.levelEndHandler = ui.levelFailDialogue.GetComponent<LevelEndHandler> ();
		ui.watchVideoToUnlock = Btn ("WatchVideo", ui.levelFailDialogue, false);
		// The same hidden button objects serve both the UI manager and the store, so either one's
		// changes show on the one button.
		ui.doubleTimeButton = store.doubleTimeButtonLevelFail = Btn ("DoubleTime", ui.levelFailDialogue, false);
		ui.doubleHealthButton = store.doubleHealthButtonLevelFail = Btn ("DoubleHealth", ui.levelFailDialogue, false);
		// Index 0 is the time-up reason and index 1 the health-lost reason; both start hidden.
		ui.reasonsOfLevelFail = new[] { Obj ("TimeUp", ui.levelFailDialogue, false), Obj ("HealthLost", ui.levelFailDialogue, false) };

		// The weapons and what they spawn.
		GameObject explosion = Obj ("Explosion", prefabs, true, typeof (ParticleSystem), typeof (ParticleSystemMultiplier), typeof (ExplosionPhysicsForce));
		// The rocket template: a 0.3 collider, a 0.3 s trail, the explosion template to spawn, and
		// a speed of 20. The "Rocket" tag is set next.
		GameObject rocket = Obj ("Rocket", prefabs, true, typeof (SphereCollider), typeof (MeshRenderer), typeof (TrailRenderer), typeof (HomingMissile_Launcher), typeof (TrailEffectManager));
		rocket.tag = "Rocket";
		rocket.GetComponent<SphereCollider> ().radius = 0.3f;
		rocket.GetComponent<TrailRenderer> ().time = 0.3f;
		rocket.GetComponent<HomingMissile_Launcher> ().explosion = explosion;
		rocket.GetComponent<HomingMissile_Launcher> ().velocity = 20;
		// One material object shared by the mini-gun (playerMat) and the gameplay manager
		// (robotMaterial), so both refer to the same instance.
		var robotMaterial = new Material ();

		GameObject gun = Obj ("MiniGun", player, false);
		var mg = gun.AddComponent<MiniGun_FireScript_Handler> ();
		// Aim must stay the gun's first child, because Scenes.Aim moves child 0. It sits 20 ahead
		// at muzzle height, so the line from the muzzle runs straight forward.
		Obj ("Aim", gun).transform.localPosition = new Vector3 (0, 2, 20);
		mg.startPosition = Obj ("Muzzle", gun).transform;
		mg.startPosition.localPosition = new Vector3 (0, 2, 0);
		mg.miniGun_FrontSideRotator = Obj ("Barrel", gun);
		// The muzzle flash hangs under the rotating barrel with its renderer off.
		Obj ("Flash", mg.miniGun_FrontSideRotator, true, typeof (MeshRenderer)).GetComponent<MeshRenderer> ().enabled = false;
		mg.emptyShellSpawn_location = Obj ("ShellSpawn", gun);
		// Spent shells are copied from a template under the hidden prefabs root, so the template
		// itself never falls.
		mg.emptyshells = Obj ("Shell", prefabs, true, typeof (Rigidbody), typeof (ShellRemover_Handler));
		mg.bulletTracer = Obj ("Tracer", gun, true, typeof (ParticleSystem));
		// This must match the tag that Enemy gives the criminals and the robot template.
		mg.enemyTag = "Enemy";
		mg.scanner = scanner;
		mg.targetLocked = ui.shootingControls [1];
		mg.greenCrossHair = ui.shootingControls [3];
		mg.redCrossHair = ui.shootingControls [0];
		mg.cam = cam.GetComponent<ShakeCamera> ();
		mg.playerMat = robotMaterial;
		hero.miniGun = gun;
		GameObject launcher = hero.rocketLauncher = Obj ("Launcher", player, false);
		launcher.tag = "Launcher";
		var lm = launcher.AddComponent<LauncherMechanics_Handler> ();
		lm.rocketSpawn_Point = Obj ("RocketSpawn", launcher);
		// Rockets spawn from a point 3 units up inside the launcher, which is another hidden child
		// of the player.
		lm.rocketSpawn_Point.transform.localPosition = new Vector3 (0, 3, 0);
		lm.rocket = rocket;

		GameObject gpObject = gm.gpManager = Obj ("GamePlayManager", null, false);
		var gp = gpObject.AddComponent<GamePlayManager> ();
		gp.myPlayer = player;
		gp.playerCam = cam;
		gp.dustParticles = Obj ("Dust", player, false);
		gp.miniGunFireHandler = mg;
		gp.rocketLauncherHandler = lm;
		gp.gpUiManager = ui;
		gp.personSwitchingHandler = hands;
		// Five 1×1 textures named Robot0 to Robot4, one for each of the five robots that the robot
		// selection lists.
		gp.robotTextures = Enumerable.Range (0, 5).Select (i => (Texture)new Texture2D (1, 1) { name = "Robot" + i }).ToArray ();
		gp.robotDeathTexture = new Texture2D (1, 1) { name = "RobotDeath" };
		gp.robotMaterial = robotMaterial;
		// A hidden child of the manager with a Flare object under it.
		gp.robotDeathScene = Obj ("RobotDeath", gpObject, false);
		gp.flareParticles = Obj ("Flare", gp.robotDeathScene);

		// Traffic and passers-by.
		GameObject npc = gm.npcManager = Obj ("NPCManager", null, false);
		var traffic = npc.AddComponent<TrafficHandler> ();
		// Five looping cars in a column at x = -100, z = -100, -120, … -180; each one's route
		// steps 20 in x, so Car0 runs through x -80, -60, -40.
		traffic.trafficCars = Enumerable.Range (0, 5).Select (i => Car ("Car" + i, npc, -100, -100 - 20 * i)).ToArray ();
		traffic.civilians = new[] { Obj ("Civilian0", npc), Obj ("Civilian1", npc) };

		// The levels: 0 the tutorial, rescue, shooting and dual levels up to 16, then the robot wars.
		GameObject levels = gm.levelHandler = Obj ("Levels", null, false);
		gp.levelHandler = levels.AddComponent<LevelHandler> ();
		GameObject enemyRobot = Enemy ("EnemyRobot", prefabs, 0, 0);
		// Level0 is the tutorial, Level1 to LevelN (N = GameConstants.TotalLevels) are the story
		// levels, and the four after N are the robot wars, so N + 5 levels in all.
		for (int i = 0; i <= GameConstants.TotalLevels + 4; i++) {
			GameObject lv = Obj ("Level" + i, levels, false);
			var model = lv.AddComponent<LevelModel> ();
			// The tutorial looks this child up by the name "Start", so it must exist before
			// Tutorial is called.
			model.startPosition = Obj ("Start", lv).transform;
			if (i == 0) {
				Tutorial (lv, player);
				continue;
			}
			GameObject cutCam = Obj ("CutSceneCam", lv, true, typeof (Camera));
			// The last four levels share one setup and differ only in the gameplay-manager field
			// that receives their battle handler.
			if (i > GameConstants.TotalLevels) {
				model.isShootingLevel = true;
				model.objectiveText = "Destroy the enemy robots, wave after wave.";
				var battle = lv.AddComponent<RobotBattleHandler> ();
				battle.enemyPrefab = enemyRobot;
				// Six spawn points in two rows of three: x is -20, 0 or 20 from k % 3, and z is 60
				// or 80 from k / 3; k = 4 gives (0, 80).
				battle.spawnPositions = Enumerable.Range (0, 6).Select (k => At (Obj ("Spawn" + k, lv), 20 * (k % 3) - 20, 60 + 20 * (k / 3))).ToArray ();
				battle.minimumEnemiesToSpawn = 2;
				battle.maximumEnemiesToSpawn = 4;
				// Both index arrays are sized to the maximum of 4 enemies per wave.
				battle.lastSpawnPosition = new int[4];
				battle.newPositions = new int[4];
				battle.cutScene = cutCam;
				cutCam.AddComponent<RobotBattleCutSceneHandler> ();
				battle.group2ActiveTime = 2;
				battle.cutSceneLength = 3;
				battle.group2Objects = new[] { Obj ("Robots", cutCam, false) };
				battle.liveEnvironment = city;
				battle.traffic = npc;
				var war = new[] { "robotBattleHandler", "prisonEscapeHandler", "gangChaosHandler", "scientificExperimentHandler" };
				// The first war level (N + 1) maps to robotBattleHandler and the last (N + 4) to
				// scientificExperimentHandler; each name must be an exact public field name of
				// GamePlayManager.
				Field (gp, war [i - GameConstants.TotalLevels - 1], battle);
				continue;
			}
			// Every story level gets a finish at x 200 and a pickup at x 100 whose finalSpot is
			// that finish; the 14 to 16 case re-points it to a drop spot.
			GameObject final = Spot<FinalSpotHandler> ("FinalSpot", lv, 200, 0);
			GameObject pick = Spot<PickUpHandler> ("PickUp", lv, 100, 0);
			pick.GetComponent<PickUpHandler> ().finalSpot = final;
			pick.GetComponent<PickUpHandler> ().mapPoint = Obj ("MapMark", lv);
			model.pickingPosition = pick.transform;
			// These are the five levels whose switch cases are pure rescues.
			model.isRescueLevel = i == 1 || i == 2 || i == 4 || i == 6 || i == 9;
			// Stays null unless the case creates a person to carry; that decides whether the hand
			// fields get filled after the switch.
			GameObject person = null;
			switch (i) {
			case 1:
				model.objectiveText = "A car crash! Fly the injured man to the hospital.";
				var crash = lv.AddComponent<AccidentHandler> ();
				crash.fastCar = Obj ("FastCar", lv);
				crash.slowCar = Obj ("SlowCar", lv, true, typeof (splineMove));
				// The slow car's three waypoints step 10 in x from where it stands: from the
				// origin that gives x 10, 20, 30.
				Route (crash.slowCar, lv, 10, 0);
				crash.hitParticle = Obj ("Hit", lv, false);
				crash.dyingPerson = person = Obj ("Person", lv, false);
				crash.damagedCar = Obj ("DamagedCar", lv, false);
				crash.cutSceneCam = cutCam;
				crash.dummySpot = pick;
				crash.timeDelay = 1;
				crash.timeOfHit = 2;
				break;
			case 2:
				model.objectiveText = "The petrol pump blew up. Fly the burnt man to the hospital.";
				var blast = lv.AddComponent<petrolPumpBlastHandler> ();
				blast.explosionParticles = Obj ("Blast", lv, false);
				blast.repairedCar = Obj ("Car", lv);
				blast.damagedCar = Obj ("BurntCar", lv, false);
				blast.pickingSpot = pick;
				blast.cutSceneCam = cutCam;
				person = Obj ("Person", lv);
				break;
			case 4:
				model.objectiveText = "The ambulance broke down. Fly the patient to the hospital.";
				var amb = lv.AddComponent<AmbulanceHandler> ();
				amb.patient = person = Obj ("Person", lv, false);
				amb.ambulanceDriver = Obj ("Driver", lv, false);
				amb.cutSceneCam = cutCam;
				amb.pickingSpot = pick;
				amb.ambulance = Obj ("Ambulance", lv, true, typeof (splineMove)).GetComponent<splineMove> ();
				amb.ambulance.onStart = true;
				Route (amb.ambulance.gameObject, lv, 10, 0);
				amb.dummyAmbulance = Obj ("ParkedAmbulance", lv, false);
				break;
			case 6:
				model.objectiveText = "A car hit a man. Fly him to the hospital.";
				var hit = lv.AddComponent<PersonHitHandler> ();
				hit.walkingPerson = Obj ("WalkingPerson", lv, true, typeof (splineMove), typeof (Animator));
				// Short steps of 2 give a walking pace of waypoints at x 2, 4, 6.
				Route (hit.walkingPerson, lv, 2, 0);
				hit.pickingSpot = pick;
				hit.cutSceneCam = cutCam;
				hit.wheelAnims = new[] { Obj ("HitCar", lv, true, typeof (Animation)).GetComponent<Animation> () };
				hit.hitDelay = hit.walkingDelay = 1;
				hit.realInjuredPerson = person = Obj ("Person", lv, false);
				hit.trafficCar = Obj ("TrafficCar", lv);
				break;
			case 9:
				model.objectiveText = "A roof top is on fire. Fly the trapped man to the ambulance.";
				var fire = lv.AddComponent<RoofTopFireHandler> ();
				fire.pickingPoint = pick;
				fire.cutSceneCam = cutCam;
				fire.dummyAmbulance = Obj ("Ambulance", lv);
				fire.dummyFireCar = Obj ("FireCar", lv);
				fire.realAmbulance = Obj ("ParkedAmbulance", lv, false);
				fire.realFireCar = Obj ("ParkedFireCar", lv, false);
				fire.characters = Obj ("People", lv, false);
				// The person to carry sits inside the hidden People group, so it shows only when
				// the group does.
				person = Obj ("Person", fire.characters);
				fire.delay = 5;
				break;
			case 14:
			case 15:
			case 16:
				model.isDualLevel = true;
				model.criminalCount = 3;
				model.objectiveText = "Take the wounded man to safety, then kill the 3 criminals and rescue the second one.";
				var trio = lv.AddComponent<TriosLevelHandler> ();
				trio.cutSceneCam = cutCam;
				trio.dummyCriminals = Obj ("DummyCriminals", lv, false);
				for (int k = 0; k < 2; k++)
					Route (Obj ("Criminal" + k, trio.dummyCriminals, true, typeof (splineMove), typeof (Animation)), lv, 10 * k - 5, 10);
				trio.dummyCivilians = Obj ("DummyCivilians", lv);
				Obj ("Civilian", trio.dummyCivilians, true, typeof (Animation));
				// The first rescue now ends at the Drop spot (150, 100) instead of the finish. The
				// second pickup at (100, 200) then leads to the finish.
				GameObject drop = Spot<DropPerson> ("Drop", lv, 150, 100);
				drop.GetComponent<DropPerson> ().mapPoint = Obj ("DropMark", lv);
				pick.GetComponent<PickUpHandler> ().finalSpot = drop;
				trio.pickingPosition1 = pick;
				trio.realCivilian = Obj ("Person", lv, false);
				trio.realCriminals = Criminals (lv);
				trio.pickingPosition2 = Spot<PickUpHandler> ("PickUp2", lv, 100, 200);
				trio.pickingPosition2.GetComponent<PickUpHandler> ().finalSpot = final;
				trio.pickingPosition2.GetComponent<PickUpHandler> ().mapPoint = Obj ("MapMark2", lv);
				trio.realCivilian2 = Obj ("Person2", lv, false);
				trio.delayTime = 5;
				trio.fadeAmount = 0.1f;
				trio.fadeDelay = 0.05f;
				trio.blackImage = Obj ("Black", lv, false, typeof (Image)).GetComponent<Image> ();
				// Level 14 fills criminalOnLoose, 15 fills warDogs and 16 fills killingSpree.
				Field (gp, i == 14 ? "criminalOnLoose" : i == 15 ? "warDogs" : "killingSpree", trio);
				// The fields are named per level, such as "level14LyingPerson1", so these levels
				// bypass the carryFields table.
				Field (hands, "level" + i + "LyingPerson1", trio.realCivilian);
				Field (hands, "level" + i + "LyingPerson2", trio.realCivilian2);
				break;
			default:
				// The default levels split by number: 7 and those above 10 are dual (kill, then
				// rescue), and the rest are shooting only; level 3 is shooting, level 12 dual.
				bool dual = i == 7 || i > 10;
				model.isShootingLevel = !dual;
				model.isDualLevel = dual;
				model.criminalCount = 3;
				model.objectiveText = dual ? "Kill the 3 criminals, then fly the wounded officer to the hospital." : "Kill the 3 criminals.";
				var heist = lv.AddComponent<HiestHandler> ();
				heist.cutSceneCam = cutCam;
				heist.dummyCriminals = Obj ("DummyCriminals", lv, false);
				heist.realCriminals = Criminals (lv);
				heist.delayTime = 5;
				if (dual) {
					heist.isDualLevel = true;
					heist.pickingPosition = pick;
					heist.dummyOfficers = Obj ("DummyOfficers", lv);
					heist.OfficerToDie = Obj ("Officer", heist.dummyOfficers, true, typeof (Animation)).GetComponent<Animation> ();
					heist.realOfficers = Obj ("Officers", lv, false);
					person = Obj ("Person", heist.realOfficers);
					var heists = new[] { "policeHiestHandler", "museumHiestHandler", "streetTerrorHiestHandler", "roofTopHiestHandler" };
					// Level 7 takes index 0; the others take i - 10, so 11, 12 and 13 map to
					// museum, street-terror and roof-top.
					Field (gp, heists [i == 7 ? 0 : i - 10], heist);
				}
				// Level 12 also gets three cars that blow up, each with a burnt copy and a blast,
				// all timed at 1.
				if (i == 12) {
					var cars = lv.AddComponent<CarBlastHandler> ();
					cars.cars = Enumerable.Range (0, 3).Select (k => Obj ("Car" + k, lv)).ToArray ();
					cars.burnedCars = Enumerable.Range (0, 3).Select (k => Obj ("BurntCar" + k, lv, false)).ToArray ();
					cars.explosion = Enumerable.Range (0, 3).Select (k => Obj ("Blast" + k, lv, false)).ToArray ();
					cars.explosion1Time = cars.explosion2Time = cars.explosion3Time = 1;
				}
				break;
			}
			if (person != null)
				Field (hands, carryFields [Array.IndexOf (carryLevels, i)] + "LyingPerson", person);
			if (person != null || i >= 14)
				Field (hands, (i >= 14 ? "level" + i : carryFields [Array.IndexOf (carryLevels, i)]) + "PersonInHand", Obj ("Person" + i, hands.gameObject, false));
		}
	}

	/// <summary>
	/// Sets a public instance field by its exact name. A name with no such field makes GetField
	/// return null, and the SetValue call then throws.
	/// </summary>
	static void Field (object target, string name, object value)
	{
		target.GetType ().GetField (name).SetValue (target, value);
	}

	/// <summary>
	/// Sets the local x and z with y at 0 and returns the same object, so it can wrap an Obj call.
	/// </summary>
	static GameObject At (GameObject o, float x, float z)
	{
		o.transform.localPosition = new Vector3 (x, 0, z);
		return o;
	}

	/// <summary>The mover's path: three waypoints under parent, each a step of (dx, dz) on from the last.</summary>
	static void Route (GameObject mover, GameObject parent, float dx, float dz)
	{
		GameObject path = Obj (mover.name + "Path", parent);
		// The start is the mover's world position, but the points are placed in the path's local
		// space; the two agree because every parent used here sits at the origin.
		Vector3 from = mover.transform.position;
		mover.GetComponent<splineMove> ().waypoints = Enumerable.Range (1, 3).Select (k => At (Obj ("Point" + k, path), from.x + dx * k, from.z + dz * k).transform).ToArray ();
	}

	/// <summary>A hidden spot the player reaches: a trigger with its arrow and (child 1) its ring.</summary>
	static GameObject Spot<T> (string name, GameObject parent, float x, float z) where T : Component
	{
		GameObject spot = At (Obj (name, parent, false, typeof (SphereCollider), typeof (T)), x, z);
		spot.GetComponent<SphereCollider> ().isTrigger = true;
		spot.GetComponent<SphereCollider> ().radius = 1.5f;
		// Arrow is created first so that Ring ends up as child 1.
		Obj ("Arrow", spot, true, typeof (SimpleRotate));
		Obj ("Ring", spot, true, typeof (SkinnedMeshRenderer));
		return spot;
	}

	static GameObject Enemy (string name, GameObject parent, float x, float z)
	{
		// The enemy's tag must match the mini-gun's enemyTag; its body sphere has radius 1.
		GameObject e = At (Obj (name, parent, true, typeof (SphereCollider), typeof (CharacterDamage), typeof (NPCAttack)), x, z);
		e.tag = "Enemy";
		e.GetComponent<SphereCollider> ().radius = 1;
		// The rocket's damage area (radius 0.5) lies inside the body, so a rocket and the gun's line meet the body first.
		GameObject area = Obj ("RocketArea", e, true, typeof (SphereCollider), typeof (RocketDamage_AreaHandler));
		area.GetComponent<SphereCollider> ().isTrigger = true;
		// Marks this damage area as belonging to an enemy rather than the scene's distraction
		// target.
		area.GetComponent<RocketDamage_AreaHandler> ().isEnemy = true;
		return e;
	}

	/// <summary>
	/// Three criminals in a hidden group at x -10, 0 and 10, all at z 60.
	/// </summary>
	static GameObject Criminals (GameObject level)
	{
		GameObject group = Obj ("Criminals", level, false);
		for (int k = 0; k < 3; k++)
			Enemy ("Criminal" + k, group, 10 * k - 10, 60);
		return group;
	}

	/// <summary>
	/// A car that starts moving and loops on a route stepping 20 in x. Its child Stop trigger
	/// (radius 3) drives a TrafficController that holds the car's mover and wheel animation.
	/// </summary>
	static GameObject Car (string name, GameObject parent, float x, float z)
	{
		GameObject car = At (Obj (name, parent, true, typeof (splineMove), typeof (Animation)), x, z);
		car.GetComponent<splineMove> ().onStart = true;
		car.GetComponent<splineMove> ().loop = true;
		Route (car, parent, 20, 0);
		var stop = Obj ("Stop", car, true, typeof (SphereCollider), typeof (TrafficController)).GetComponent<TrafficController> ();
		stop.GetComponent<SphereCollider> ().isTrigger = true;
		stop.GetComponent<SphereCollider> ().radius = 3;
		stop.car = car.GetComponent<splineMove> ();
		stop.wheelAnims = new[] { car.GetComponent<Animation> () };
		return car;
	}

	static GameObject EndDialog (string name, GameObject parent, params string[] buttons)
	{
		GameObject dialog = Obj (name, parent, false, typeof (LevelEndHandler));
		foreach (string b in buttons)
			Btn (b, dialog);
		return dialog;
	}

	/// <summary>
	/// Sets up the tutorial: seven prompts, a walk point at x 30 shown at once, and a hidden second
	/// point at x 60 that completes the level. A car hint at x -60 enables the transform button.
	/// </summary>
	static void Tutorial (GameObject level, GameObject player)
	{
		GameObject ui = Obj ("Tutorial", level);
		var t = ui.AddComponent<TutorialHandler> ();
		t.tutorialTexts = new[] {
			"Move with the joystick to the marked point.", "Swipe the screen to look around.", "Press the fly button to take off.",
			"Swipe up and down to fly higher and lower.", "Steer with the joystick while flying.", "Fly to the marked point.",
			"Press the fly button to land."
		};
		t.joyStickButton = Obj ("Joystick", ui, false, typeof (SimpleJoystick));
		t.FlyButton = Btn ("Fly", ui, false);
		t.touchDetails = new[] { Obj ("SwipeUp", ui, false), Obj ("SwipeSide", ui, false) };
		t.tutorialHeading = Obj ("Heading", ui, false);
		t.tutorialTextField = Ui<Text> ("Text", t.tutorialHeading);
		// Depends on the "Start" child that the level loop creates before calling here.
		t.StartPosition = level.transform.Find ("Start");
		t.blackImage = Obj ("Black", ui, false, typeof (Image)).GetComponent<Image> ();
		t.fadeDelay = 0.05f;
		t.fadeAmount = 0.1f;
		t.myPlayer = player.transform;
		t.pointerToFly = Obj ("Pointer", ui, false);
		t.mapData = Obj ("Map", ui, false);
		t.playerPoint = Spot<TutorialWalkPoint> ("Point1", level, 30, 0);
		// Spot makes points hidden, so the first walk target is switched on here; the second stays
		// hidden.
		t.playerPoint.SetActive (true);
		t.secondPosition = Spot<TutorialWalkPoint> ("Point2", level, 60, 0);
		// Both walk points report to the same tutorial handler.
		t.playerPoint.GetComponent<TutorialWalkPoint> ().tutorialHandler = t.secondPosition.GetComponent<TutorialWalkPoint> ().tutorialHandler = t;
		t.secondPosition.GetComponent<TutorialWalkPoint> ().isLevelComplete = true;
		GameObject hint = At (Obj ("CarHint", level, true, typeof (SphereCollider), typeof (Tutorial_Show_Enabler)), -60, 0);
		hint.GetComponent<SphereCollider> ().isTrigger = true;
		hint.GetComponent<Tutorial_Show_Enabler> ().car = Obj ("Car", level, true, typeof (Rigidbody));
		hint.GetComponent<Tutorial_Show_Enabler> ().transformButton = Obj ("Transform", ui, true, typeof (Animator));
		// The transform button's Animator starts disabled.
		hint.GetComponent<Tutorial_Show_Enabler> ().transformButton.GetComponent<Animator> ().enabled = false;
	}

	/// <summary>Points the mini-gun's aim (its child 0) at the target, or at a live one of that name.</summary>
	public static void Aim (GameObject target)
	{
		// GameObject.Find only returns active objects, so a hidden target is swapped for an active
		// one of the same name if one exists; otherwise the hidden one is kept.
		if (!target.activeInHierarchy)
			target = GameObject.Find (target.name) ?? target;
		// FindObjectOfType skips inactive objects, so this is null while the mini-gun stays hidden
		// under the player.
		var gun = UnityEngine.Object.FindObjectOfType<MiniGun_FireScript_Handler> ();
		if (gun == null)
			Console.WriteLine ("! the mini-gun is not out");
		else
			gun.transform.GetChild (0).position = target.transform.position;
	}
}
