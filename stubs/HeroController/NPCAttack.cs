// Stands in for the hero-controller asset's NPCAttack: an enemy that hurts the Player at its rate while within range.
using UnityEngine;

public class NPCAttack : MonoBehaviour {
	public delegate void PlayerHealth (float damage);
	public static event PlayerHealth ConsumePlayerHealth;

	public float damage = 5f, range = 30f, rate = 1f;
	float timer;

	void Update ()
	{
		timer += Time.deltaTime;
		if (timer < rate)
			return;
		GameObject player = GameObject.FindWithTag ("Player");
		if (player == null || Vector3.Distance (player.transform.position, transform.position) > range)
			return;
		timer = 0f;
		if (ConsumePlayerHealth != null)
			ConsumePlayerHealth (damage);
	}
}
