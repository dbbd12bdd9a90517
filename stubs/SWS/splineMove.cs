// Stands in for the Simple Waypoint System's splineMove: moves its object along waypoints, with start, pause, resume and stop; a looping route starts over from its first waypoint.
using UnityEngine;

namespace SWS {
	public class splineMove : MonoBehaviour {
		public Transform[] waypoints = new Transform[0];
		public float speed = 5f;
		public bool onStart;
		/// <summary>Scene setting: from the last waypoint the mover goes back to the first and on again.</summary>
		public bool loop;
		public bool moving { get; private set; }
		public bool paused { get; private set; }
		int next;

		void Start ()
		{
			if (onStart)
				StartMove ();
		}

		public void StartMove ()
		{
			next = 0;
			moving = true;
			Resume ();
		}

		public void Pause (float seconds)
		{
			CancelInvoke ("Resume");
			paused = true;
			if (seconds > 0f)
				Invoke ("Resume", seconds);
		}

		public void Resume ()
		{
			CancelInvoke ("Resume");
			paused = false;
		}

		public void Stop ()
		{
			moving = false;
			Resume ();
		}

		void Update ()
		{
			if (!moving || paused)
				return;
			if (next >= waypoints.Length && loop)
				next = 0;
			if (next >= waypoints.Length) {
				moving = false;
				return;
			}
			transform.position = Vector3.MoveTowards (transform.position, waypoints [next].position, speed * Time.deltaTime);
			if (transform.position == waypoints [next].position)
				next++;
		}
	}
}
