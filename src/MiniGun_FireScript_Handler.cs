/*
 * Each LateUpdate casts a line from startPosition to the first child. While that line hits an
 * Enemy, the gun first scans for 0.5 s and then fires every frame: red crosshair, camera shake,
 * tracer particles, sound, muzzle mesh, ejected shells, and a GunBulletsFired event carrying the
 * hit object. When the line loses the enemy, all firing and scan state is reset at once.
 */
using UnityEngine;
using System.Collections;
using Random=UnityEngine.Random;
using DG.Tweening;

public class MiniGun_FireScript_Handler : MonoBehaviour {

	public string enemyTag;
	public string envTag;
	RaycastHit hit;
	public GameObject miniGun_FrontSideRotator;
	public GameObject emptyShellSpawn_location;
	public GameObject emptyshells;
	public GameObject bulletTracer;
	public float customFire_delay;
	public float barrelRotationSpeed;
	public bool firing;
	public bool stopping;
	ParticleSystem pst;
	public delegate void BulletsFired(GameObject enemy);
	public static event BulletsFired GunBulletsFired;

	public delegate void ChangeYAxis(int minY,int maxY);
	public static event ChangeYAxis SetYAxis;

	public bool gunStartFiring;
	bool once;
	public Transform startPosition;
	public GameObject scanner;
	public GameObject targetLocked;
	public GameObject greenCrossHair;
	public GameObject redCrossHair;
	public ShakeCamera cam;
	public Material playerMat;
	bool isTargetLocked = false;
	bool onceAgain = false;
	// Use this for initialization
	void Start () {
		pst =bulletTracer.GetComponent<ParticleSystem>();

	}
	IEnumerator scanTarget(){
		scanner.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		scanner.SetActive(false);
		targetLocked.SetActive(true);
		onceAgain = false;
		isTargetLocked = true;
	}
	void LateUpdate(){
			// Uses the literal Enemy tag; hit is only read when the linecast returns true.
			if(Physics.Linecast(startPosition.position,transform.GetChild(0).position,out hit) && hit.transform.CompareTag("Enemy")){
				// Firing waits for the lock. The first frame on an enemy starts scanTarget, which
				// sets isTargetLocked 0.5 s later, and onceAgain keeps it from restarting each
				// frame meanwhile.
				if(isTargetLocked){
						if(!cam.isShakeRunning){
							cam.shakeIntensity = 0.03f;
							cam.DoShake();
						}
						greenCrossHair.SetActive(false);
						redCrossHair.SetActive(true);
						fireBarrel_Rotation();

						firing = true;
						stopping = false;
						// once keeps a single shell-spawning chain alive while firing.
						if(!once){
							once = true;
							StartCoroutine("spawnEmptyBullets");
						}
						ParticleSystem.EmissionModule emission = pst.emission;
						emission.enabled = true;
						SoundManager.instance.SetMiniGunFiredSound(true);
						miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = true;

						// Raised every frame the enemy stays on the line, so hits per second
						// follow the frame rate.
						ApplyDamage(hit.transform.gameObject);
					}
					else if(!onceAgain){
						onceAgain = true;
						StartCoroutine("scanTarget");
					}
				}
				else if(firing || onceAgain || isTargetLocked){
						greenCrossHair.SetActive(true);
						redCrossHair.SetActive(false);
						isTargetLocked = false;
						scanner.SetActive(false);
						targetLocked.SetActive(false);
						onceAgain = false;
						// This works because scanTarget is started by name; it cancels a lock that
						// is still in progress.
						StopCoroutine("scanTarget");


						once = false;
						firing = false;
						stopping = true;
						SoundManager.instance.SetMiniGunFiredSound(false);
						miniGun_FrontSideRotator.transform.GetChild(0).GetComponent<MeshRenderer>().enabled = false;
						ParticleSystem.EmissionModule emission = pst.emission;
						emission.enabled = false;
					}

		Debug.DrawLine(startPosition.position,transform.GetChild(0).position,Color.red);
	}

	IEnumerator spawnEmptyBullets(){
		yield return new WaitForSeconds(0.1f);
		// Reschedules itself every 0.1 s while firing and ends at the first check after firing
		// turns false.
		if(firing){
			Instantiate(emptyshells,emptyShellSpawn_location.transform.position,emptyShellSpawn_location.transform.rotation);
			StartCoroutine("spawnEmptyBullets");


		}
	}

	public void fireButton_State(bool isPressed){
			if (isPressed) {
				gunStartFiring = true;
			} else {
				gunStartFiring = false;
			}
	}

	void ApplyDamage(GameObject enemyObject){
		// LateUpdate sets stopping to false just before this call, so the event fires whenever it
		// has listeners.
		if (!stopping && GunBulletsFired != null) {

			GunBulletsFired(enemyObject);
		}
	}
	void fireBarrel_Rotation(){

	}
}
