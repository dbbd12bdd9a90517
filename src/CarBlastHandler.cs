/*
 * Blows up three cars in turn from Start. Each stage shows its explosion with a blast sound and,
 * half a second later, swaps the car for its burned version. The three arrays are read in parallel
 * at indices 0 to 2, so each needs at least three entries.
 */
using UnityEngine;
using System.Collections;

public class CarBlastHandler : MonoBehaviour {

	public GameObject[] cars;
	public GameObject[] burnedCars;
	public GameObject[] explosion;
	public float explosion1Time;
	public float explosion2Time;
	public float explosion3Time;

	// Use this for initialization
	void Start () {
		StartCoroutine (explodeCars ());
	}
	
	IEnumerator explodeCars()
	{
		yield return new WaitForSeconds (explosion1Time);
		explosion [0].SetActive (true);
		SoundManager.instance.PlayBlastSound ();
		yield return new WaitForSeconds(0.5f);
		cars [0].SetActive (false);
		burnedCars [0].SetActive (true);
		yield return new WaitForSeconds(0.5f);

		// Each later wait adds to the previous stage's extra second. For example, explosion1Time 2
		// and explosion2Time 3 put the second blast at 2 + 1 + 3 = 6 s.
		yield return new WaitForSeconds (explosion2Time);
		explosion [1].SetActive (true);
		SoundManager.instance.PlayBlastSound ();
		yield return new WaitForSeconds(0.5f);
		cars [1].SetActive (false);
		burnedCars [1].SetActive (true);
		yield return new WaitForSeconds(0.5f);

		yield return new WaitForSeconds (explosion3Time);
		explosion [2].SetActive (true);
		SoundManager.instance.PlayBlastSound ();
		yield return new WaitForSeconds(0.5f);
		cars [2].SetActive (false);
		burnedCars [2].SetActive (true);
		yield return new WaitForSeconds(0.5f);
	}
}
