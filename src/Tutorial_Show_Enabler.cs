/*
 * Turns itself off once Tutorial_Done is 1. Otherwise, when a collider whose root is tagged
 * PlayerCar enters, it freezes the assigned car's physics and starts the transform button's
 * Animator.
 */
using UnityEngine;

public class Tutorial_Show_Enabler : MonoBehaviour {

			public GameObject transformButton;
			public GameObject car;
			void Start()
			{
				if(PlayerPrefs.GetInt("Tutorial_Done",0) == 1)
					this.gameObject.SetActive(false);
			}

			void OnTriggerEnter(Collider col)
			{
				if(col.transform.root.CompareTag("PlayerCar"))
				{
					car.GetComponent<Rigidbody>().isKinematic = true;
			transformButton.GetComponent<Animator>().enabled = true;
				}
			}
}
