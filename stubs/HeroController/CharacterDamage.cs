// Stands in for the hero-controller asset's CharacterDamage: an enemy's hit points; at zero it reports the kill, stops
// attacking and colliding at once, and is hidden a moment later (a dying character falls first).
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
		if (hitPoints > 0f)
			return;
		GetComponent<NPCAttack> ().enabled = false;
		foreach (Collider c in GetComponentsInChildren<Collider> ())
			c.enabled = false;
		Invoke ("Fall", 1.5f);
		if (EnemyKilled != null)
			EnemyKilled ();
	}

	// Longer than RocketDamage_AreaHandler's 1 s wait, so the missile it hid is still destroyed.
	void Fall ()
	{
		gameObject.SetActive (false);
	}
}
