// Scene "GamePlay", its gameplay part: the level objects, the player, the enemies and the gameplay UI.
using UnityEngine;

public static partial class Scenes
{
	static void BuildGameplay (GameManager gm, StoreHandler store)
	{
		gm.Environment = Obj ("Environment", null, false);
		gm.levelHandler = Obj ("LevelHandler", null, false);
		gm.mainCam = Obj ("MainCamera", null, false);
		gm.npcManager = Obj ("NPCManager", null, false);
		gm.gpUiManager = Obj ("GpUiManager", null, false);
		gm.gpManager = Obj ("GamePlayManager", null, false);
		gm.character = Obj ("Player", null, false);
		store.doubleTimeButtonLevelFail = Btn ("DoubleTime", gm.gpUiManager);
		store.doubleHealthButtonLevelFail = Btn ("DoubleHealth", gm.gpUiManager);
	}

	/// <summary>Points the mini-gun's aim at the target.</summary>
	public static void Aim (GameObject target)
	{
	}
}
