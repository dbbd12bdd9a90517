/*
 * Keeps the hero's health and passes animation and gameplay callbacks on as static events. Damage
 * and healing keep health within 0 to totalHealth and publish it as a 0 to 1 fraction through
 * NormalizedHealthLeft. The other methods toggle weapon and flight-effect objects or forward
 * notifications without state of their own.
 */
using UnityEngine;

public class HeroControllerExtension : MonoBehaviour
{
				public delegate void NormalizedHealth (float value);

				public static event NormalizedHealth NormalizedHealthLeft;

				public delegate void PickedUpPerson ();

				public static event PickedUpPerson HasPickedUpPerson;

				public delegate void SwitchPerson ();

				public static event SwitchPerson SwitchPersons;

				public delegate void LandingEffect ();

				public static event LandingEffect OnLandingEffect;

				public delegate void SetPosition ();

				public static event SetPosition OnSetPosition;

				public float healthLeft, totalHealth;

				public GameObject miniGun;

				public GameObject rocketLauncher;

				public GameObject[] flyParticles;

				void OnEnable ()
				{
								// Both values double, so the fraction stays the same. Example:
								// 100/100 becomes 200/200.
								if (PlayerPrefs.GetInt (MyPlayerPrefs.doubleHealth, 0) == 1) {
												healthLeft = healthLeft * 2;
												totalHealth = totalHealth * 2;
								}
				}

				public void ApplyDamage (float damage)
				{
								// Damage is ignored once the level has ended, so the health bar
								// freezes.
								if (!GameConstants.levelFailed && !GameConstants.levelComplete) {
												healthLeft = healthLeft - damage;
												if (healthLeft < 0) {
																healthLeft = 0;
												}
												if (NormalizedHealthLeft != null) {
																NormalizedHealthLeft (normalizeHealth ());
												}
								}
				}

				float normalizeHealth ()
				{
								// totalHealth must be nonzero. Example: 30 / 200 = 0.15.
								return (healthLeft / totalHealth);
				}

				public void pickupAnimHandler ()
				{
								// Needs a HeroCtrl on the same GameObject. OnSetPosition is raised
								// only after the animator has been changed.
								GetComponent<HeroCtrl> ().SetPickUpAnimValue (false);
								GetComponent<HeroCtrl> ().ChangeAnimator ();
								if (OnSetPosition != null)
												OnSetPosition ();
				}

				public void ShowWeaponary ()
				{

								miniGun.SetActive (true);
								rocketLauncher.SetActive (true);
				}

				public void HasPickedUp ()
				{
					
								if (HasPickedUpPerson != null)
												HasPickedUpPerson ();
				}

				public void SwitchPersonInHand ()
				{
								if (SwitchPersons != null)
												SwitchPersons ();
				}

				public void SetFlyParticles (bool check)
				{
								for (int i = 0; i < flyParticles.Length; i++) {
												flyParticles [i].SetActive (check);
								}
				}

				public void AddHealth (float amount)
				{
								// Caps at totalHealth. Example: 180 + 50 with total 200 gives 200.
								// Unlike ApplyDamage, healing is not blocked after the level ends.
								if (healthLeft + amount > totalHealth) {
												healthLeft = totalHealth;
								} else
												healthLeft = healthLeft + amount;

								if (NormalizedHealthLeft != null) {
												NormalizedHealthLeft (normalizeHealth ());
								}
								
				}

				public void HandleLandingEffect ()
				{
								if (OnLandingEffect != null)
												OnLandingEffect ();
				
				}
}
