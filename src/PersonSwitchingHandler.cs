/*
 * Replaces a level's lying person with the carried version when the player picks them up. The
 * level number picks the pair, but the field names do not match the numbers: 9 uses level1, 1 uses
 * level2, 4 uses level3, 6 uses level4, 2 uses level5, 7 uses level6, 11 uses level8 and 12 uses
 * level9. Only 13 to 16 use matching names.
 */
using UnityEngine;

public class PersonSwitchingHandler : MonoBehaviour {
	public GameObject level1LyingPerson;
	public GameObject level1PersonInHand;

	public GameObject level2LyingPerson;
	public GameObject level2PersonInHand;

	public GameObject level3LyingPerson;
	public GameObject level3PersonInHand;

	public GameObject level4LyingPerson;
	public GameObject level4PersonInHand;

	public GameObject level5LyingPerson;
	public GameObject level5PersonInHand;

	public GameObject level6LyingPerson;
	public GameObject level6PersonInHand;

	public GameObject level8LyingPerson;
	public GameObject level8PersonInHand;

	public GameObject level9LyingPerson;
	public GameObject level9PersonInHand;

	public GameObject level13LyingPerson;
	public GameObject level13PersonInHand;

	public GameObject level14LyingPerson1;
	public GameObject level14LyingPerson2;
	public GameObject level14PersonInHand;

	public GameObject level15LyingPerson1;
	public GameObject level15LyingPerson2;
	public GameObject level15PersonInHand;

	public GameObject level16LyingPerson1;
	public GameObject level16LyingPerson2;
	public GameObject level16PersonInHand;
	int currentLevel;
	public void SwitchPersons(){
		currentLevel = GameConstants.currentLevel;
		// Only one branch runs per call. Levels not listed, such as 0, 3, 5, 8, 10 or above 16,
		// change nothing.
		if(currentLevel == 9){
			level1LyingPerson.SetActive(false);
			level1PersonInHand.SetActive(true);
		}
		else if(currentLevel == 1){
			level2LyingPerson.SetActive(false);
			level2PersonInHand.SetActive(true);
		}
		else if(currentLevel == 4){
			level3LyingPerson.SetActive(false);
			level3PersonInHand.SetActive(true);
		}
		else if(currentLevel == 6){
			level4LyingPerson.SetActive(false);
			level4PersonInHand.SetActive(true);
		}
		else if(currentLevel == 2){
			level5LyingPerson.SetActive(false);
			level5PersonInHand.SetActive(true);
		}
		else if(currentLevel == 7){
			level6LyingPerson.SetActive(false);
			level6PersonInHand.SetActive(true);
		}
		else if(currentLevel == 11){
			level8LyingPerson.SetActive(false);
			level8PersonInHand.SetActive(true);
		}
		else if(currentLevel == 12){
			level9LyingPerson.SetActive(false);
			level9PersonInHand.SetActive(true);
		}
		else if(currentLevel == 13){
			level13LyingPerson.SetActive(false);
			level13PersonInHand.SetActive(true);
		}
		else if(currentLevel == 14){
			// Levels 14 to 16 have two lying persons, and both are hidden when the single carried
			// model is shown.
			level14LyingPerson1.SetActive(false);
			level14LyingPerson2.SetActive(false);
			level14PersonInHand.SetActive(true);
		}
		else if(currentLevel == 15){
			level15LyingPerson1.SetActive(false);
			level15LyingPerson2.SetActive(false);
			level15PersonInHand.SetActive(true);
		}
		else if(currentLevel == 16){
			level16LyingPerson1.SetActive(false);
			level16LyingPerson2.SetActive(false);
			level16PersonInHand.SetActive(true);
		}
	}
	/// <summary>
	/// Hides only the carried models of levels 14 to 16; the other levels' carried models stay
	/// active.
	/// </summary>
	public void HidePersonInHand(){
		level14PersonInHand.SetActive(false);
		level15PersonInHand.SetActive(false);
		level16PersonInHand.SetActive(false);
	}

}
