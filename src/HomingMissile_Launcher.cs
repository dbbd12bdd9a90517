/*
 * A homing rocket. On spawn it collects the tagged enemies and makes a short iTween hop near the
 * launcher. When the hop ends it tweens toward the nearest enemy, or toward the
 * "RocketDistraction" object if none is found. Any collision spawns an explosion. Hitting an
 * "Enemy" also raises RocketFired with that enemy and this rocket, leaving damage and destruction
 * (DestroyGameobject) to listeners.
 */
using UnityEngine;

public class HomingMissile_Launcher : MonoBehaviour
{
				public delegate void RocketLauncherFired (GameObject enemy, HomingMissile_Launcher referenceObject);

				public static event RocketLauncherFired RocketFired;

				public GameObject closestTarget, rocketLauncher, explosion, noTarget;

				public GameObject[] enemiesInScene;

				private GameObject closestEnemy;

				public float velocity;

				public bool enemyFound;

				void Start ()
				{
								// Enemies are gathered only once here. Later spawns are never
								// targeted, and destroyed ones are skipped by the null check.
								enemiesInScene = GameObject.FindGameObjectsWithTag ("Enemy");
								rocketLauncher = GameObject.FindWithTag ("Launcher");
								noTarget = GameObject.FindGameObjectWithTag ("RocketDistraction");
								fireRocket ();
								iTween.MoveTo (this.gameObject, iTween.Hash ("x", (rocketLauncher.transform.position.x + Random.Range (10, 11) * Time.deltaTime), "y", (rocketLauncher.transform.position.y + Random.Range (10, 13) * Time.deltaTime), "z", (rocketLauncher.transform.position.z + Random.Range (10, 12)), "time", 0.5f, "oncomplete", "onCompletePart1"));
								
				}

				//allow the position of target, can change while rocket is on the way
				void LateUpdate ()
				{
						// Refreshes closestTarget every frame. onCompletePart1 reads it at the
						// moment the first hop ends.
						fireRocket ();
				}

				void onCompletePart1 ()
				{
								transform.LookAt (closestTarget.transform);
								iTween.MoveTo (this.gameObject, iTween.Hash ("x", closestTarget.transform.position.x, "y", closestTarget.transform.position.y, "z", closestTarget.transform.position.z, "time", 1f));
				}
		
				void fireRocket ()
				{
								// Assigns and tests in one step. If no enemy is found, enemyFound
								// keeps its previous value.
								if ((closestTarget = findClosestTarget ()) != null) {
												enemyFound = true;
								} else
												closestTarget = noTarget;
				}

				GameObject findClosestTarget ()
				{
								// Compares squared distances to avoid square roots, measured from
								// the launcher rather than the rocket. Example: enemies 3 and 4
								// units away give 9 and 16, so the first is chosen.
								float distanceSqr = Mathf.Infinity;
								for (int item = 0; item < enemiesInScene.Length; item++) {
												if (enemiesInScene [item] == null)
																continue;
												Vector3 directionToTarget = enemiesInScene [item].transform.position - rocketLauncher.transform.position;
												float currentDistanceSqr = directionToTarget.sqrMagnitude;
												if (currentDistanceSqr < distanceSqr) {
																closestEnemy = enemiesInScene [item];
																distanceSqr = currentDistanceSqr;
												}
								}
								return closestEnemy;
				}
		
				/// <summary>
				/// The rocket is not destroyed here, so further collisions spawn further
				/// explosions.
				/// </summary>
				void OnCollisionEnter (Collision col)
				{
			
								if (col.transform.CompareTag ("Enemy")) {
												ApplyDamage (col.transform.gameObject);
												CreateExplosion ();
								} else
												CreateExplosion ();
				}

				void ApplyDamage (GameObject enemy)
				{
				
								if (RocketFired != null)
												RocketFired (enemy, this);
				
				}

				void CreateExplosion ()
				{
								Instantiate (explosion, this.transform.position, this.transform.rotation);
	
				}

				public void DestroyGameobject ()
				{
								Destroy (this.gameObject);
				}

}
