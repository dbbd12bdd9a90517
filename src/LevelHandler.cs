/*
 * Sets up the level whose index is in GameConstants.currentLevel and announces it to other
 * components through static events on a timer. OnEnable caches that level's LevelModel settings
 * and starts two independent coroutines. One raises the level type and the pick-up or enemy-count
 * events after 2 s. The other waits 7 s, shows weapons and activates the level 2 s later, then
 * raises the start position after 2 more. Each event is raised once, only if it has listeners, so
 * subscribers must be in place before these delays run out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;

public class LevelHandler : MonoBehaviour {
	public LevelModel levelModel;
	public LevelModel robotBattleLevelModel;
	int currentLevel;
	bool isShootingLevel;
	bool isRescueLevel;
	bool isDualLevel;//if it is rescue and battle mode level
	string objectiveText;
	Transform startPosition;
	Transform pickUpPosition;
	int criminalsToKill;
	public delegate void LevelType(int type);
	public static event LevelType SetLevelType;

	public delegate void LevelObjectiveText(string text);
	public static event LevelObjectiveText SetLevelObjectiveText;

	public delegate void RobotWeapons ();
	public static event RobotWeapons ShowWeaponary;

	public delegate void StartPosition(Transform startPoint);
	public static event StartPosition SetStartPosition;
								
	public delegate  void PickingUpPosition(Transform pickPoint);
	public static event PickingUpPosition SetPickUpPosition;

	public delegate void EnemiesToKill(int enemyToKill);
	public static event EnemiesToKill SetEnemiesToKill;
	void OnEnable () {
		currentLevel = GameConstants.currentLevel;
		// Level numbers above TotalLevels are robot war levels; they log a different analytics
		// event and later skip the pick-up setup.
		if(currentLevel > GameConstants.TotalLevels){
			Debug.Log("PlayingWarRobots");
			CustomAnalytics.logDesignEvent("RobotWar LevelStarted");
		}
		else{
			CustomAnalytics.logLevelStarted("LevelsMode","LevelNo",currentLevel.ToString());
		}
		// The child index equals the level number, so the children must be ordered by level.
		levelModel = transform.GetChild(currentLevel).GetComponent<LevelModel>();
		startPosition = levelModel.startPosition;
		isShootingLevel = levelModel.isShootingLevel;
		isRescueLevel = levelModel.isRescueLevel;
		isDualLevel = levelModel.isDualLevel;
		objectiveText = levelModel.objectiveText;
		// Both run in parallel from enable: level type at 2 s, weapons and level activation at 9 s
		// (7 + 2), start position at 11 s.
		StartCoroutine(AddDelay());
		StartCoroutine(StartGamePlay());

	}
	 IEnumerator StartGamePlay(){
		yield return new WaitForSeconds(7f);
		StartCoroutine(SetGame());
	}

	IEnumerator AddDelay(){
		yield return new WaitForSeconds(2f);
		// Each flag is checked separately, so a model with several flags set raises SetLevelType
		// once per flag, in the order 1, 2, 3.
		if(SetLevelType!=null){
			if(isShootingLevel){
				SetLevelType(1);
			}
			if(isRescueLevel){
				SetLevelType(2);
			}
			if(isDualLevel){
				SetLevelType(3);
			}
		}
		if(GameConstants.currentLevel <= GameConstants.TotalLevels){
			SetPickingPosition();
		}
	}
	void SetPickingPosition(){
		// Rescue wins: a model with both isRescueLevel and isDualLevel set sends only the pick-up
		// point and no enemy count.
		if(isRescueLevel){
			pickUpPosition = levelModel.pickingPosition;

			if(SetPickUpPosition!=null){
				SetPickUpPosition(pickUpPosition);
			}
		}
		else if(isShootingLevel || isDualLevel){
			criminalsToKill = levelModel.criminalCount;
			if(isDualLevel){
				pickUpPosition = levelModel.pickingPosition;
				if(SetPickUpPosition!=null){
					SetPickUpPosition(pickUpPosition);
				}
			}
			if(SetEnemiesToKill!=null){
				SetEnemiesToKill(criminalsToKill);
			}
		}
	}
	IEnumerator SetGame(){
		yield return new WaitForSeconds(2f);
		if(isShootingLevel || isDualLevel){
			if(ShowWeaponary!=null){
				ShowWeaponary();
			}
		}
		// Reads the same child as OnEnable, since currentLevel is not changed; the level object is
		// only activated here.
		levelModel = transform.GetChild(currentLevel).GetComponent<LevelModel>();
		levelModel.gameObject.SetActive(true);
		// Started by name, so only StopCoroutine("spawn") can stop it.
		StartCoroutine("spawn");
	}
	public void SetObjectiveText(){
		if(SetLevelObjectiveText!=null){
			SetLevelObjectiveText(objectiveText);
		}

	}
	void SpawnAtStartPosition(){
		if(SetStartPosition!=null){
			SetStartPosition(startPosition);
		}
	}
	IEnumerator spawn(){
		yield return new WaitForSeconds(2f);
		SpawnAtStartPosition();
	}
}
