/*
 * Runs the gameplay scene by subscribing to static events from the UI, player, weapon, enemy and
 * level scripts, and forwarding each one to the matching component. Level scripts push in the
 * level type, start and pick-up transforms and enemy count first; later kill, pick-up and drop
 * events use that stored state to pick the next step. Kill counting drives a "killed/total" bar
 * and either ends the level or hands control to a level-specific handler. A warning mode flashes
 * the robot material between two textures, and robot death swaps the player for a death scene
 * before the fail dialogue.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

public class GamePlayManager : MonoBehaviour {

	/// <summary>
	/// Set in Awake from components on myPlayer.
	/// </summary>
	private HeroCamera playerCamera; 										//Refrence to the player camera script..
	private HeroCtrl playerController;										//Reference to the player controller (RobotController)
	private HeroControllerExtension playerControllerExtension ;				//Reference to the player controller extension
	public GameObject myPlayer;																	//Refrence to my hero..
	public GameObject playerCam;																	//Refrence to the player camera..
	/// <summary>
	/// Camera shake component taken from playerCam in Awake; used by OnLandingEffect.
	/// </summary>
	private ShakeCamera camObj;
	public GameObject dustParticles;																	//Refrence to the landing dust particles..
	public MiniGun_FireScript_Handler miniGunFireHandler;									//Reference to the MiniGun fire script handler..
	public LauncherMechanics_Handler rocketLauncherHandler;								//Refrence to the Rocket launcher hanlder..
	public GpUiManager gpUiManager;										//Refrece to the GameplayUIManager script..
	public PersonSwitchingHandler personSwitchingHandler;					//Refrence to the PersonSwitchingHandler script..
	public LevelHandler levelHandler;										//Refrence to the LevelHandler script..


	/// <summary>
	/// Set only through SetPickUpPosition; OnSetPosition and OnPickingPosition read it, so one of
	/// the level scripts must raise SetPickUpPosition before either runs.
	/// </summary>
	private Transform pickingUpPosition;									//Reference to the position where the person will be picked/dropped..
	private int totalEnemiesToKill = 0;										//Total number of enemies to destroy..
	private int enemiesKilledSoFar = 0;										//Number of enemies that have been killed so far..
	/// <summary>
	/// Stored by SetLevelType; EnemyKilled treats type 3 differently from every other type.
	/// </summary>
	private int currentLevelType;											//Current level type..

	public Texture[] robotTextures;
	public Material robotMaterial;
	public Texture robotDeathTexture;
	public GameObject robotDeathScene;
	public GameObject flareParticles;

	public HiestHandler policeHiestHandler;
	public HiestHandler museumHiestHandler;
	public HiestHandler streetTerrorHiestHandler;
	public HiestHandler roofTopHiestHandler;
	public TriosLevelHandler criminalOnLoose;
	public TriosLevelHandler warDogs;
	public TriosLevelHandler killingSpree;

	public RobotBattleHandler robotBattleHandler;
	public RobotBattleHandler prisonEscapeHandler;
	public RobotBattleHandler gangChaosHandler;
	public RobotBattleHandler scientificExperimentHandler;

	/// <summary>
	/// The events are static, so each += keeps this instance reachable from the publishing class
	/// until the matching -= in OnDisable runs; removing one here without removing its counterpart
	/// there leaves a handler bound to a destroyed object after the scene reloads.
	/// </summary>
	void OnEnable(){
		LevelHandler.SetPickUpPosition += SetPickUpPosition;
		LevelHandler.SetLevelType += SetLevelType;
		LevelHandler.SetLevelObjectiveText += SetLevelObjectiveText;
		LevelHandler.ShowWeaponary += ShowWeaponary;
		LevelHandler.SetStartPosition += SetStartPosition;

		LevelHandler.SetEnemiesToKill += SetEnemiesToKill;
		RobotBattleHandler.SetEnemiesToKill += SetEnemiesToKill;

		RobotBattleHandler.ShowLevelObjective += ShowLevelObjective;
		//SubscribeEvents
		GpUiManager.OnFlyPressed += OnFlyPressed;
		GpUiManager.OnFirePressed += OnFirePressed;
		GpUiManager.OnEquipWeaponPressed += OnEquipWeaponPressed;
		GpUiManager.OnRocketFirePressed += OnRocketFirePressed;
		GpUiManager.OnPickUpPressed += OnPickUpPressed;
		GpUiManager.DisableJoyStick += DisableJoyStick;
		GpUiManager.StopRobotFlying += StopRobotFlying;

		GpUiManager.ShowWarning += ShowWarning;
		GpUiManager.CancelWarning += CancelWarning;
		GpUiManager.OnRobotDied += OnRobotDied;
		//End of the events..

		LauncherMechanics_Handler.SetRocketButton += SetRocketButton;

		HeroControllerExtension.NormalizedHealthLeft += NormalizedHealthLeft;
		HeroControllerExtension.HasPickedUpPerson +=  HasPickedUpPerson;
		HeroControllerExtension.SwitchPersons += SwitchPersons;
		HeroControllerExtension.OnLandingEffect += OnLandingEffect;
		HeroControllerExtension.OnSetPosition += OnSetPosition;

		NPCAttack.ConsumePlayerHealth += ConsumePlayerHealth;

		MiniGun_FireScript_Handler.GunBulletsFired += GunBulletsFired;
		MiniGun_FireScript_Handler.SetYAxis += SetYAxis;

		HomingMissile_Launcher.RocketFired += RocketFired;

		ObjectiveDialogueHandler.ShowControls += ShowControls;

		PickUpHandler.OnPickingPosition += OnPickingPosition;

		AccidentHandler.ShowLevelObjective += ShowLevelObjective;
		HiestHandler.ShowLevelObjective += ShowLevelObjective;
		petrolPumpBlastHandler.ShowLevelObjective += ShowLevelObjective;
		PersonHitHandler.ShowLevelObjective += ShowLevelObjective;
		AmbulanceHandler.ShowLevelObjective += ShowLevelObjective;
		RoofTopFireHandler.ShowLevelObjective += ShowLevelObjective;
		TriosLevelHandler.ShowLevelObjective += ShowLevelObjective;

		FinalSpotHandler.LevelCompleteHandler += LevelCompleteHandler;

		CharacterDamage.EnemyKilled += EnemyKilled;

		LevelEndHandler.OnNextPressed += OnNextPressed;
		LevelEndHandler.OnRestartPressed += OnRestartPressed;

		HeroCtrl.RobotFlyingStopped += RobotFlyingStopped;

		PauseHandler.ShowGameControls += ShowControls;
		PauseHandler.OnRestartPressed += OnRestartPressed;

		TutorialHandler.LevelCompleteHandler += TutuorialEnd;
		TutorialHandler.DisableJoyStick += DisableJoyStick;

		TriosLevelHandler.OnExitPickingPosition += OnExitPickingPosition;
		TriosLevelHandler.SetPickUpPosition += SetPickUpPosition;
		DropPerson.OnDropingPosition += OnDropingPosition;
	}

	void OnDisable(){
		//UnSubscribeEvents..
		GpUiManager.OnFlyPressed -= OnFlyPressed;
		GpUiManager.OnFirePressed -= OnFirePressed;
		GpUiManager.OnEquipWeaponPressed -= OnEquipWeaponPressed;
		GpUiManager.OnRocketFirePressed -= OnRocketFirePressed;
		GpUiManager.OnPickUpPressed -= OnPickUpPressed;
		GpUiManager.DisableJoyStick -= DisableJoyStick;
		GpUiManager.StopRobotFlying -= StopRobotFlying;
		GpUiManager.CancelWarning -= CancelWarning;
		GpUiManager.ShowWarning -= ShowWarning;
		GpUiManager.OnRobotDied -= OnRobotDied;

		LauncherMechanics_Handler.SetRocketButton -= SetRocketButton;

		HeroControllerExtension.NormalizedHealthLeft -= NormalizedHealthLeft; 
		HeroControllerExtension.HasPickedUpPerson -=  HasPickedUpPerson;
		HeroControllerExtension.SwitchPersons -= SwitchPersons;
		HeroControllerExtension.OnLandingEffect -= OnLandingEffect;
		HeroControllerExtension.OnSetPosition -= OnSetPosition;

		NPCAttack.ConsumePlayerHealth -= ConsumePlayerHealth;

		MiniGun_FireScript_Handler.GunBulletsFired -= GunBulletsFired;
		MiniGun_FireScript_Handler.SetYAxis -= SetYAxis;

		HomingMissile_Launcher.RocketFired -= RocketFired;

		LevelHandler.SetLevelType -= SetLevelType;
		LevelHandler.SetLevelObjectiveText -= SetLevelObjectiveText;
		LevelHandler.ShowWeaponary -= ShowWeaponary;
		LevelHandler.SetStartPosition -= SetStartPosition;
		LevelHandler.SetPickUpPosition -= SetPickUpPosition;
		LevelHandler.SetEnemiesToKill -= SetEnemiesToKill;

		ObjectiveDialogueHandler.ShowControls -= ShowControls;

		PickUpHandler.OnPickingPosition -= OnPickingPosition;

		AccidentHandler.ShowLevelObjective -= ShowLevelObjective;
		HiestHandler.ShowLevelObjective -= ShowLevelObjective;
		petrolPumpBlastHandler.ShowLevelObjective -= ShowLevelObjective;
		PersonHitHandler.ShowLevelObjective -= ShowLevelObjective;
		AmbulanceHandler.ShowLevelObjective -= ShowLevelObjective;
		RoofTopFireHandler.ShowLevelObjective -= ShowLevelObjective;
		FinalSpotHandler.LevelCompleteHandler -= LevelCompleteHandler;
		TriosLevelHandler.ShowLevelObjective -= ShowLevelObjective;

		CharacterDamage.EnemyKilled -= EnemyKilled;

		LevelEndHandler.OnNextPressed -= OnNextPressed;
		LevelEndHandler.OnRestartPressed -= OnRestartPressed;

		HeroCtrl.RobotFlyingStopped -= RobotFlyingStopped;

		PauseHandler.ShowGameControls -= ShowControls;
		PauseHandler.OnRestartPressed -= OnRestartPressed;

		TutorialHandler.LevelCompleteHandler -= TutuorialEnd;
		TutorialHandler.DisableJoyStick -= DisableJoyStick;

		TriosLevelHandler.OnExitPickingPosition -= OnExitPickingPosition;
		TriosLevelHandler.SetPickUpPosition -= SetPickUpPosition;

		DropPerson.OnDropingPosition -= OnDropingPosition;

		RobotBattleHandler.SetEnemiesToKill -= SetEnemiesToKill;
		RobotBattleHandler.ShowLevelObjective -= ShowLevelObjective;
	}

	/// <summary>
	/// myPlayer must carry HeroCtrl, HeroControllerExtension and HeroCamera, and playerCam must
	/// carry ShakeCamera. GameConstants.currentRobot must be a valid index into robotTextures, or
	/// the initial texture lookup throws.
	/// </summary>
	void Awake(){
		//Getting different references...
		playerController = myPlayer.GetComponent<HeroCtrl>();
		playerControllerExtension = myPlayer.GetComponent<HeroControllerExtension>();
		playerCamera = myPlayer.GetComponent<HeroCamera>();
		camObj = playerCam.GetComponent<ShakeCamera>();
		SetTexture(robotTextures[GameConstants.currentRobot]);
	}

	void Start () {
		// Shows the bar after 10 seconds even if no enemy count arrived, in which case it reads
		// "0/0".
		StartCoroutine(UpdateEnemyBar(10f));

		if(!GoogleGameCenter.isSignedIn()){
			GoogleGameCenter.beginSignIn();
		}
	}

	/// <summary>
	/// Copies the player's position and rotation to the death scene before hiding the player, so
	/// the death scene appears exactly where the robot was.
	/// </summary>
	void OnRobotDied(){
		robotDeathScene.transform.position = myPlayer.transform.position;
		robotDeathScene.transform.rotation = myPlayer.transform.rotation;

		myPlayer.SetActive(false);
		robotDeathScene.SetActive(true);
		StartCoroutine(ManageDeathScene());
	}

	/// <summary>
	/// Sparks play for 4 seconds, then the flare is turned off, and the fail dialogue appears after
	/// another 2 seconds, about 6 seconds after death.
	/// </summary>
	IEnumerator ManageDeathScene(){
		SoundManager.instance.PlaySparkSound(true);
		yield return new WaitForSeconds(4f);
		SoundManager.instance.PlaySparkSound(false);
		SoundManager.instance.PlayRobotOffSound(true);
		flareParticles.SetActive(false);
		SoundManager.instance.PlayRobotOffSound(false);
		yield return new WaitForSeconds(2f);
		gpUiManager.ShowLevelFailDialogue();
	}

	/// <summary>
	/// The isShowingWarning flag keeps repeated warnings from starting a second flashing loop or
	/// beep timer.
	/// </summary>
	void ShowWarning(){
		if(!GameConstants.isShowingWarning){
			GameConstants.isShowingWarning = true;
			SoundManager.instance.PlayWarningBeepSound(true);
			StartCoroutine("DisplayWarning");
			StartCoroutine(OffBeepSound());
		}
	}

	/// <summary>
	/// Stops the flashing loop by name and puts the robot's normal texture back in case it was
	/// stopped mid-flash on robotDeathTexture.
	/// </summary>
	void CancelWarning(){
		GameConstants.isShowingWarning = false;

		SoundManager.instance.PlayWarningBeepSound(false);

		StopCoroutine("DisplayWarning");
		SetTexture(robotTextures[GameConstants.currentRobot]);
	}

	/// <summary>
	/// Each pass shows the death texture for 0.75 s and the normal texture for 0.75 s, a 1.5 s
	/// cycle, then starts a fresh copy of itself by name; starting by string is what lets
	/// StopCoroutine("DisplayWarning") in CancelWarning halt whichever copy is running.
	/// </summary>
	IEnumerator DisplayWarning(){
		if(GameConstants.isShowingWarning){
			yield return new WaitForSeconds(0.75f);
			SetTexture(robotDeathTexture);
			yield return new WaitForSeconds(0.75f);
			SetTexture(robotTextures[GameConstants.currentRobot]);
			StartCoroutine("DisplayWarning");
		}
	}

	/// <summary>
	/// Started by reference and not stopped in CancelWarning, so the beep is switched off 10
	/// seconds after ShowWarning whether or not the flashing is still going.
	/// </summary>
	IEnumerator OffBeepSound(){
		yield return new WaitForSeconds(10f);
		SoundManager.instance.PlayWarningBeepSound(false);
	}

	/// <summary>
	/// Changes mainTexture on the one material assigned in the inspector, so every renderer sharing
	/// robotMaterial changes together.
	/// </summary>
	void SetTexture(Texture robotTexture){
		robotMaterial.mainTexture = robotTexture;
	}

	/// <summary>
	/// PlayerState is read again after StartFlying or StopFlying so the UI shows the state the
	/// controller actually ended up in.
	/// </summary>
	void OnFlyPressed(){
		if(!playerController.PlayerState())
		{
			playerController.StartFlying();
			SetFlying(playerController.PlayerState());
		}else{
			playerController.StopFlying();
			SetFlying(playerController.PlayerState());
		}
	}

	IEnumerator flyHandler(){
		yield return new WaitForSeconds(0.1f);	//Cover Up some frames..
		playerController.doFly = !playerController.doFly;			//Change the state..
		SetFlying(playerController.PlayerState());
	}

	/// <summary>
	/// Sets the camera's vertical angle limits to the range sent by the minigun script.
	/// </summary>
	void SetYAxis(int minY ,int maxY){
		playerCamera.minAngleY = minY;
		playerCamera.maxAngleY = maxY;
	}

	void OnFirePressed(bool check){
		miniGunFireHandler.fireButton_State(check);
	}

	void OnPickUpPressed(){
		playerController.PickUpPerson();
	}

	/// <summary>
	/// Snaps the player to the stored pick-up transform.
	/// </summary>
	void OnSetPosition(){
		myPlayer.transform.position = pickingUpPosition.position;
		myPlayer.transform.rotation = pickingUpPosition.rotation;
	}

	/// <summary>
	/// Flips doCombat and flips it back 0.1 s later, so HeroCtrl sees a short pulse rather than a
	/// lasting change.
	/// </summary>
	void OnEquipWeaponPressed(){
		playerController.doCombat = !playerController.doCombat;			//Change the state..
		StartCoroutine("equipWeaponHandler");
	}

	IEnumerator equipWeaponHandler(){
		yield return new WaitForSeconds(0.1f);	//Cover Up some frames..
		playerController.doCombat = !playerController.doCombat;		//Change the state back..
	}

	void OnRocketFirePressed(){
		rocketLauncherHandler.rocketLauncher_Clicked();
	}

	void SetRocketButton(bool check){
		gpUiManager.setRocketLauncherButton(check);
	}

	void ConsumePlayerHealth(float damage){
		playerControllerExtension.ApplyDamage(damage);
	}

	//Change health bar accordingly...
	void NormalizedHealthLeft(float healthLeft){
		gpUiManager.UpdateHealthBar(healthLeft);
	}

	//Enemy hit..Update bar accordingly..
	void GunBulletsFired(GameObject enemy){
		enemy.GetComponent<CharacterDamage>().ApplyDamage(UnityEngine.Random.Range(3,8),Vector3.zero,Vector3.zero,myPlayer.transform,true,false,null,0f);		//Update health bar..
	}

	/// <summary>
	/// The missile object is destroyed through its launcher before the fixed 200 damage is applied
	/// to the enemy.
	/// </summary>
	void RocketFired(GameObject enemy,HomingMissile_Launcher referenceObject){
		referenceObject.DestroyGameobject();
		enemy.GetComponent<CharacterDamage>().ApplyDamage(200f,Vector3.zero,Vector3.zero,myPlayer.transform,true,false,null,0f);
	}

	//Bind calls with the respective sub-classes..
	void SetLevelType(int type)
	{
		currentLevelType = type;
		gpUiManager.SetLevelType(type);
	}

	void SetLevelObjectiveText(string objectiveText){
		gpUiManager.ShowObjectiveDialogue(objectiveText);
	}

	void ShowControls(GameObject dialogueReference){
		gpUiManager.ShowControls(dialogueReference);
	}

	void ShowWeaponary(){
		playerControllerExtension.ShowWeaponary();
	}


	void SetStartPosition(Transform startPosition){

		myPlayer.transform.position = startPosition.position;
		myPlayer.transform.rotation = startPosition.rotation;
	}

	/// <summary>
	/// Shared by LevelHandler and TriosLevelHandler; the last one to raise the event decides where
	/// picking and OnSetPosition place the player.
	/// </summary>
	void SetPickUpPosition(Transform pickingPosition){
		pickingUpPosition = pickingPosition;
	}

	/// <summary>
	/// Moves the player onto the pick-up transform and refreshes the fly button from the
	/// controller's current state.
	/// </summary>
	void OnPickingPosition(){
		gpUiManager.ManagePickUp();

        myPlayer.transform.position = pickingUpPosition.position;
		myPlayer.transform.rotation = pickingUpPosition.rotation;

		SetFlying(playerController.PlayerState());
	}

	/// <summary>
	/// Level 14 uses criminalOnLoose, level 16 uses killingSpree, and any other level falls through
	/// to warDogs.
	/// </summary>
	void OnDropingPosition(){

		if(GameConstants.currentLevel == 14)
			criminalOnLoose.ShowCriminals();
		else if(GameConstants.currentLevel == 16)
			killingSpree.ShowCriminals();
		else
			warDogs.ShowCriminals();
	}

	void HasPickedUpPerson(){
		gpUiManager.HasPickedUp();
	}

	void SwitchPersons(){
		personSwitchingHandler.SwitchPersons();
	}

	/// <summary>
	/// Zeroes the controller's h and v values, so input stored there has no effect until new values
	/// are written.
	/// </summary>
	void DisableJoyStick(){
		playerController.h = 0;
		playerController.v = 0;
	}

	void ShowLevelObjective(){
		levelHandler.SetObjectiveText();
	}

	/// <summary>
	/// Puts the time scale back to 1, undoing the slow motion that EnemyKilled sets before invoking
	/// this method.
	/// </summary>
	void LevelCompleteHandler(){
		Time.timeScale = 1;
		gpUiManager.ShowLevelCompleteDialogue();
	}

	void TutuorialEnd(){
		gpUiManager.TutuorialEnd();
	}

	/// <summary>
	/// Replaces the total but keeps enemiesKilledSoFar; the bar is refreshed with the new total.
	/// </summary>
	void SetEnemiesToKill(int enemyCount){
		totalEnemiesToKill = enemyCount;
		StartCoroutine(UpdateEnemyBar(0f));
	}

	/// <summary>
	/// The count is compared with ==, so the end-of-count step runs only on the kill that makes the
	/// two equal; with a total of 0 the first kill makes 1/0 and nothing fires.
	/// </summary>
	void EnemyKilled(){
		enemiesKilledSoFar++;
		// Levels up to GameConstants.TotalLevels count toward a fixed total. Higher levels follow
		// the branch below and restart the count each time the total is reached.
		if(GameConstants.currentLevel <= GameConstants.TotalLevels){
			StartCoroutine(UpdateEnemyBar(0f));
			if(enemiesKilledSoFar == totalEnemiesToKill){
				// For level type 3, reaching the total reveals a picking position through the
				// handler for the current level (7, 11 to 16); any other level number does nothing
				// here.
				if(currentLevelType==3){
					if(GameConstants.currentLevel == 7){
						policeHiestHandler.ShowPickingPosition();
					}else if(GameConstants.currentLevel == 11){
						museumHiestHandler.ShowPickingPosition();
					}else if(GameConstants.currentLevel == 12){
						streetTerrorHiestHandler.ShowPickingPosition();
					}else if(GameConstants.currentLevel == 13){
						roofTopHiestHandler.ShowPickingPosition();
					}else if(GameConstants.currentLevel == 14){
						criminalOnLoose.ShowPickingPosition();
					}else if(GameConstants.currentLevel == 15){
						warDogs.ShowPickingPosition();
					}else if(GameConstants.currentLevel == 16){
						killingSpree.ShowPickingPosition();
					}
				}
				else{

					// Invoke counts scaled time, so at a scale of 0.3 the 1.3 s delay lasts about
					// 4.3 real seconds before LevelCompleteHandler restores normal speed.
					Time.timeScale = 0.3f;
					Invoke("LevelCompleteHandler",1.3f);
				}
			}
		}else{
			// Every kill on these levels gives the player 10 health. When the total is reached the
			// counter goes back to 0, and level 17, 18, 19 or any other level passes control to
			// its own RobotBattleHandler. This branch does not refresh the bar itself.
			if(enemiesKilledSoFar == totalEnemiesToKill){
				enemiesKilledSoFar = 0;
				playerControllerExtension.AddHealth(10);
        
				if(GameConstants.currentLevel == 17)
					robotBattleHandler.ManageEnemies();
				else if(GameConstants.currentLevel == 18)
					prisonEscapeHandler.ManageEnemies();
				else if(GameConstants.currentLevel == 19)
					gangChaosHandler.ManageEnemies();
				else
					scientificExperimentHandler.ManageEnemies();
			}
			else
				playerControllerExtension.AddHealth(10);
		}
	}

	/// <summary>
	/// Formats the bar as killed over total, so 3 kills of 10 shows "3/10".
	/// </summary>
	IEnumerator UpdateEnemyBar(float wait){
		yield return new WaitForSeconds(wait);
		gpUiManager.UpdateEnemyBar(enemiesKilledSoFar.ToString()+"/"+totalEnemiesToKill.ToString());
	}


	/// <summary>
	/// Both next and restart show the loading screen and reload the same "GamePlay" scene; what
	/// changes between levels is left to the state that the reloaded scene reads.
	/// </summary>
	void OnNextPressed(){
		gpUiManager.ShowLoading();
		Application.LoadLevel("GamePlay");
	}

	void OnRestartPressed(){
		gpUiManager.ShowLoading();
		Application.LoadLevel("GamePlay");
	}

	void StopRobotFlying(){
		playerController.StopFlying();
	}

	void SetFlying(bool value){
		gpUiManager.SetFlying(value);
	}

	void SetGamePaused(bool value){
		gpUiManager.SetGamePaused(value);
	}

	void RobotFlyingStopped(){
		SetFlying(playerController.PlayerState());
	}

	/// <summary>
	/// Hides the person shown in the robot's hand and puts the controller back into normal mode.
	/// </summary>
	void OnExitPickingPosition(){
		personSwitchingHandler.HidePersonInHand();
		playerController.GotoNormalMode();
	}

	/// <summary>
	/// Turns on the dust, shakes the camera at 0.2 intensity and hides the dust again 0.5 seconds
	/// later.
	/// </summary>
	void OnLandingEffect(){
		Debug.Log("ShakingCam");
		dustParticles.SetActive(true);
		camObj.shakeIntensity = 0.2f;
		camObj.DoShake();
		StartCoroutine(HideParticles());
	}

	IEnumerator HideParticles(){
		yield return new WaitForSeconds(0.5f);
		dustParticles.SetActive(false);
	}

}
