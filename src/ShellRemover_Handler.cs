/*
 * Gives a spawned object a random forward force between 40 and 69 and destroys it half a second
 * later.
 */
using UnityEngine;
using System.Collections;

public class ShellRemover_Handler : MonoBehaviour
{

	 void Awake()
	{
        GetComponent<Rigidbody>().AddForce(transform.forward*Random.Range(40,70));
        StartCoroutine(delayed_ObjectPool_Destroyer());
	}


	 IEnumerator delayed_ObjectPool_Destroyer()
	{
		yield return new WaitForSeconds(0.5f);
		Destroy(gameObject);
	}
}
