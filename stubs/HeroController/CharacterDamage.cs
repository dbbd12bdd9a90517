// Stands in for the hero-controller asset's CharacterDamage: an enemy's hit points; at zero it reports the kill and goes away.
using UnityEngine;

public class CharacterDamage : MonoBehaviour {
	public delegate void Killed ();
	public static event Killed EnemyKilled;

	public float hitPoints = 100f;

	public void ApplyDamage (float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion = false, Rigidbody hitBody = null, float rayHitTime = 0f)
	{
		if (hitPoints <= 0f)
			return;
		hitPoints -= damage;
		if (hitPoints <= 0f && EnemyKilled != null)
			EnemyKilled ();
	}

	// The body goes on the next frame, so a caller on it (e.g. RocketDamage_AreaHandler) can still start its coroutine.
	void Update ()
	{
		if (hitPoints <= 0f)
			gameObject.SetActive (false);
	}
}
