using UnityEngine;

public class LevelModel : MonoBehaviour {

	public bool isShootingLevel;//if true, robot can shoot
	public bool isRescueLevel;//if true, only rescue work, no battle

	public string objectiveText;
	public Transform startPosition;
	public Transform pickingPosition;//if only rescue, pick up at this point after reaching destination point
	public int criminalCount;
	public bool isDualLevel;//if true, both rescue and battle are there

}
