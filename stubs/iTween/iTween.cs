// Stands in for the iTween library: MoveTo, MoveBy and RotateBy over time, then the "oncomplete" message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	Vector3 from, to;
	bool rotate, pingPong;
	float time, delay, elapsed;
	string onComplete;
	GameObject onCompleteTarget;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable h = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2)
			h [args [i]] = args [i + 1];
		return h;
	}

	public static void MoveTo (GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.position;
		Launch (target, args, false, p, new Vector3 (Get (args, "x", p.x), Get (args, "y", p.y), Get (args, "z", p.z)));
	}

	public static void MoveBy (GameObject target, Hashtable args)
	{
		Vector3 p = target.transform.position;
		Launch (target, args, false, p, p + Amount (args));
	}

	public static void RotateBy (GameObject target, Hashtable args)
	{
		Vector3 r = target.transform.eulerAngles;
		Launch (target, args, true, r, r + Amount (args) * 360f);
	}

	static Vector3 Amount (Hashtable args)
	{
		return new Vector3 (Get (args, "x", 0), Get (args, "y", 0), Get (args, "z", 0));
	}

	static float Get (Hashtable args, string key, float fallback)
	{
		return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : fallback;
	}

	static void Launch (GameObject target, Hashtable args, bool rotate, Vector3 from, Vector3 to)
	{
		iTween t = target.AddComponent<iTween> ();
		t.rotate = rotate;
		t.from = from;
		t.to = to;
		t.time = Get (args, "time", 1f);
		t.delay = Get (args, "delay", 0f);
		// Only the string "pingPong" starts a ping-pong loop; a LoopType value, which iTween also
		// takes, does not.
		t.pingPong = "pingPong".Equals (args ["loopType"]);
		t.onComplete = args ["oncomplete"] as string;
		t.onCompleteTarget = args ["oncompletetarget"] as GameObject ?? target;
	}

	void Update ()
	{
		elapsed += Time.deltaTime;
		if (elapsed < delay)
			return;
		float t = (elapsed - delay) / time;
		// Moves linearly, with no easing, where iTween's default ease is easeOutExpo.
		Vector3 v = Vector3.Lerp (from, to, t);
		if (rotate)
			transform.eulerAngles = v;
		else
			transform.position = v;
		if (t < 1f)
			return;
		if (pingPong) {
			Vector3 s = from;
			from = to;
			to = s;
			elapsed = delay;
			return;
		}
		Destroy (this);
		if (onComplete != null)
			onCompleteTarget.SendMessage (onComplete);
	}
}
