// Scene builders: what the Unity editor's scenes hold, made in code. The first scene only passes on to "GamePlay";
// "GamePlay" holds the ad and store objects, the menus and the gameplay (GameplayScene.cs), wired as the scripts expect.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public static void Register ()
	{
		// The first scene holds a single object running dummyLoading; GamePlay is built by
		// BuildGamePlay.
		Engine.RegisterScene ("Loading", () => Obj ("Loading").AddComponent<dummyLoading> ());
		Engine.RegisterScene ("GamePlay", BuildGamePlay);
	}

	/// <summary>A new object under parent (a root when null), shown or hidden.</summary>
	public static GameObject Obj (string name, GameObject parent = null, bool active = true, params Type[] components)
	{
		// Components are added at construction. Parenting keeps the local transform at its
		// defaults, so positions set later with At are relative to the parent.
		var go = new GameObject (name, components);
		if (parent != null)
			go.transform.SetParent (parent.transform, false);
		// A child made active still stays hidden in the hierarchy while any parent is hidden.
		go.SetActive (active);
		return go;
	}

	/// <summary>A button under parent; the tap command presses it and reaches the handler on a parent.</summary>
	public static GameObject Btn (string name, GameObject parent, bool active = true)
	{
		return Obj (name, parent, active, typeof (Button));
	}

	static T Ui<T> (string name, GameObject parent) where T : Component
	{
		return Obj (name, parent, true, typeof (T)).GetComponent<T> ();
	}

	static void BuildGamePlay ()
	{
		// The object returned here is stored as the GameManager's consoli.
		GameObject ads = BuildServices ();

		var sound = Obj ("SoundManager").AddComponent<SoundManager> ();
		// Each public AudioSource field of SoundManager gets its own child object named after the
		// field.
		foreach (FieldInfo f in typeof (SoundManager).GetFields ().Where (f => f.FieldType == typeof (AudioSource)))
			f.SetValue (sound, Obj (f.Name, sound.gameObject).AddComponent<AudioSource> ());

		GameObject gmObject = Obj ("GameManager", null, false);
		var gm = gmObject.AddComponent<GameManager> ();
		gmObject.AddComponent<DailyRewardManager> ();
		gm.consoli = ads;

		var award = Obj ("DailyAward", null, false).AddComponent<DailyAwardHandler> ();
		gm.dailyAwardDialogue = award.gameObject;

		// Main menu and its dialogs.
		GameObject menu = Obj ("MainMenu", null, false);
		var mm = menu.AddComponent<MainMenuHandler> ();
		gm.mainMenu = menu;
		mm.aboutUsDialogue = Obj ("AboutUs", menu, false, typeof (AboutUsHandler));
		GameObject settingsDialog = Obj ("Settings", menu, false);
		var set = settingsDialog.AddComponent<settings> ();
		set.musicSlider = Ui<Slider> ("Music", settingsDialog);
		set.soundSlider = Ui<Slider> ("Sound", settingsDialog);
		set.musicSlider.onValueChanged.AddListener (v => set.MusicSliderValueChanged ());
		set.soundSlider.onValueChanged.AddListener (v => set.SoundSliderValueChanged ());
		mm.settingsDialogue = settingsDialog;
		mm.rateUsDialogue = Obj ("RateUs", menu, false, typeof (RateUsHandler));
		GameObject storeDialog = Obj ("Store", menu, false);
		mm.storeDialogue = storeDialog;

		BuildPromo (menu);

		// Level selection: the mode screen, the simple levels 0-16 and the contracts, the robot-war levels 17-20.
		GameObject ls = Obj ("LevelSelection", null, false);
		GameObject lsCam = Obj ("LevelSelectionCam", null, false, typeof (Camera));
		var lss = ls.AddComponent<LevelSelectionScript> ();
		gm.levelSelectionScript = lss;
		// The level selection and its camera are passed together as a pair.
		gm.ssDetails = new[] { ls, lsCam };
		mm.levelSelection = ls;
		mm.levelSelectionCam = lsCam;
		lss.levelSelectionCam = lsCam;
		lss.ModeSelection = Obj ("ModeSelection", ls, false);
		Btn ("Simple", lss.ModeSelection);
		lss.simpleLevels = Obj ("SimpleLevels", ls, false);
		lss.contractLevels = Obj ("ContractLevels", ls, false);
		Btn ("Contracts", lss.simpleLevels);
		lss.tickImage = Obj ("Tick", ls, false);
		lss.unlockAllButton = Btn ("UnlockAll", lss.simpleLevels);
		lss.unlockAllButton2 = Btn ("UnlockAll2", lss.contractLevels);
		GameObject cards = Obj ("LevelCards", lss.simpleLevels);
		lss.levelCards = cards.transform;
		// One card for each level from 0 to N, then one contract button for each of the four
		// robot-war levels built in BuildGameplay.
		for (int i = 0; i <= GameConstants.TotalLevels; i++)
			Card (i, cards);
		for (int i = GameConstants.TotalLevels + 1; i <= GameConstants.TotalLevels + 4; i++)
			Btn ("Level" + i, lss.contractLevels);

		// Robot selection: five robots with their bars and costs.
		GameObject rs = Obj ("RobotSelection", null, false);
		var rsh = rs.AddComponent<RobotSelectionHandler> ();
		gm.robotSelectionHandler = rsh;
		lss.robotSelection = rs;
		rsh.levelSelection = ls;
		rsh.levelSelectionCam = lsCam;
		rsh.stamina = Ui<Image> ("Stamina", rs);
		rsh.health = Ui<Image> ("Health", rs);
		rsh.energy = Ui<Image> ("Energy", rs);
		rsh.power = Ui<Image> ("Power", rs);
		rsh.cost = Ui<Text> ("Cost", rs);
		rsh.totalCoinsText = Ui<Text> ("Coins", rs);
		// Each array has one entry per robot, in the same order as the five robot sprites; the
		// first robot costs 0, the last 5000.
		rsh.staminaDetails = new[] { 0.4f, 0.5f, 0.6f, 0.8f, 1f };
		rsh.healthDetails = new[] { 0.4f, 0.5f, 0.7f, 0.8f, 1f };
		rsh.energyDetails = new[] { 0.3f, 0.5f, 0.6f, 0.8f, 1f };
		rsh.powerDetails = new[] { 0.3f, 0.4f, 0.6f, 0.9f, 1f };
		rsh.costDetails = new[] { 0, 1000, 2000, 3500, 5000 };
		rsh.robotSprites = Enumerable.Range (0, 5).Select (i => Obj ("Robot" + i, rs, false)).ToArray ();
		rsh.selectedImage = Obj ("Selected", rs, false);
		rsh.selectButton = Btn ("Select", rs);
		rsh.buyButton = Btn ("Buy", rs);
		rsh.buyButton.AddComponent<Animation> ();
		rsh.unloackAllButton = Btn ("UnlockAll", rs);
		// The same contract-screen button object is shared by the level selection and the robot
		// selection.
		rsh.unloackAllButton2 = lss.unlockAllButton2;
		rsh.rightArrow = Btn ("Right", rs);
		rsh.leftArrow = Btn ("Left", rs);
		rsh.backButton = Btn ("Back", rs);
		rsh.watchVideoButton = Btn ("WatchVideo", rs);
		rsh.confirmationDialogue = Obj ("Confirmation", rs, false);
		rsh.yesButton = Btn ("Yes", rsh.confirmationDialogue);
		rsh.yesButton.AddComponent<Animation> ();
		rsh.noButton = Btn ("No", rsh.confirmationDialogue);
		rsh.purchaseSuccessfulDialogue = Obj ("Purchased", rs, false);
		rsh.okButton = Btn ("Ok", rsh.purchaseSuccessfulDialogue);
		rsh.okButton.AddComponent<Animation> ();
		rsh.notEnoughCoinsDialogue = Obj ("NotEnoughCoins", rs, false);
		Btn ("Ok", rsh.notEnoughCoinsDialogue);

		// The store comes after the selections because it reuses their unlock buttons, and before
		// BuildGameplay, which shares its level-fail buttons.
		var store = storeDialog.AddComponent<StoreHandler> ();
		store.removeAdsButton = Btn ("RemoveAds", storeDialog);
		store.doubleTimeButton = Btn ("DoubleTime", storeDialog);
		store.doubleStaminaButton = Btn ("DoubleStamina", storeDialog);
		store.doubleHealthButton = Btn ("DoubleHealth", storeDialog);
		store.unlockallrobots = Btn ("UnlockAllRobots", storeDialog);
		store.unlockallrobots2 = rsh.unloackAllButton;
		store.unlocklevels = Btn ("UnlockAllLevels", storeDialog);
		store.unlocklevels2 = lss.unlockAllButton;
		store.unlockeverything = Btn ("UnlockEverything", storeDialog);

		BuildGameplay (gm, store);
		gmObject.SetActive (true);
	}

	/// <summary>
	/// A level card is a button with two children, Lock and LockImage.
	/// </summary>
	static void Card (int level, GameObject parent)
	{
		GameObject card = Btn ("Level" + level, parent);
		Obj ("Lock", card);
		Obj ("LockImage", card);
	}
}
