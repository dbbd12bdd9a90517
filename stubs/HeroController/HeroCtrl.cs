// Stands in for the hero-controller asset's HeroCtrl: the robot's joystick movement, flying, combat and pick-up states.
using System.Collections;
using UnityEngine;
using CnControls;

/// <summary>
/// Update moves by the joystick axes; flying and pick-up only set flags and message this object's
/// scripts, pick-up after two one-second waits.
/// </summary>
public class HeroCtrl : MonoBehaviour {
	public delegate void FlyingStopped ();
	public static event FlyingStopped RobotFlyingStopped;

	public float h, v;
	public float speed = 10f;
	public bool doFly, doCombat;
	public bool pickingUp, carrying;

	void Update ()
	{
		h = CnInputManager.GetAxis ("Horizontal");
		v = CnInputManager.GetAxis ("Vertical");
		transform.position += (transform.right * h + transform.forward * v) * speed * Time.deltaTime;
	}

	public bool PlayerState ()
	{
		return doFly;
	}

	public void StartFlying ()
	{
		doFly = true;
		SendMessage ("SetFlyParticles", true);
	}

	public void StopFlying ()
	{
		if (!doFly)
			return;
		doFly = false;
		SendMessage ("SetFlyParticles", false);
		SendMessage ("HandleLandingEffect");
		if (RobotFlyingStopped != null)
			RobotFlyingStopped ();
	}

	public void PickUpPerson ()
	{
		pickingUp = true;
		StartCoroutine (PickUpAnimation ());
	}

	IEnumerator PickUpAnimation ()
	{
		yield return new WaitForSeconds (1f);
		SendMessage ("SwitchPersonInHand");
		yield return new WaitForSeconds (1f);
		SendMessage ("pickupAnimHandler");
		SendMessage ("HasPickedUp");
	}

	public void SetPickUpAnimValue (bool value)
	{
		pickingUp = value;
	}

	public void ChangeAnimator ()
	{
		carrying = true;
	}

	public void GotoNormalMode ()
	{
		carrying = false;
	}
}
