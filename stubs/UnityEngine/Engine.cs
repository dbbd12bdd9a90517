// Stand-in for the Unity engine's player loop: life-cycle messages, frames, coroutines, Invoke, scenes, physics events
// and the renderer's OnWillRenderObject. Host drives it: RegisterScene, LoadScene, Step, PressKey.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Objects sit in one list that Step walks once per phase, and each message is found by
	/// reflection through Call, which starts any IEnumerator it returns as a coroutine. Invoke
	/// times and coroutine waits are read from Time, which Step moves forward. During a scene build
	/// ActivationChanged sends nothing, and DoLoad then wakes every active script.
	/// </summary>
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static bool loading;
		internal static int pendingRequests;
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		static readonly List<string> sceneOrder = new List<string> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static string pendingScene;

		/// <summary>Seconds of one frame, before Time.timeScale.</summary>
		public static float frameTime = 1f / 30f;
		public static string activeScene { get; private set; }
		/// <summary>Exceptions that scripts threw; each is also printed, and the frame goes on, as in Unity.</summary>
		public static readonly List<Exception> errors = new List<Exception> ();

		public static void RegisterScene (string name, Action build)
		{
			scenes [name] = build;
			sceneOrder.Add (name);
		}

		public static void LoadScene (string name) { pendingScene = name; }
		/// <summary>
		/// The index counts scenes in RegisterScene order, where Unity uses the build settings;
		/// registering a name twice adds it twice.
		/// </summary>
		public static void LoadScene (int index) { pendingScene = sceneOrder [index]; }
		public static void PressKey (KeyCode key) { keys.Add (key); }

		/// <summary>Every object, the inactive ones too, by name or by path from a root ("Canvas/Store/Back").</summary>
		public static GameObject Find (string path) { return FindPath (path.TrimStart ('/'), true); }
		public static IEnumerable<GameObject> Roots () { return objects.Where (o => o.transform.parent == null).ToList (); }

		/// <summary>Destroys everything, kept objects too, and forgets the scenes: a new start.</summary>
		public static void Reset ()
		{
			foreach (GameObject o in Roots ())
				Destroy (o);
			objects.Clear (); coroutines.Clear (); invokes.Clear (); keys.Clear (); errors.Clear ();
			scenes.Clear (); sceneOrder.Clear (); touching.Clear ();
			pendingScene = activeScene = null;
			pendingRequests = 0;
			Time.Reset ();
		}

		/// <summary>One frame: a pending scene load, Start, physics events, Update, Invoke, coroutines, LateUpdate, then
		/// OnWillRenderObject for the scripts of each object with an enabled renderer.</summary>
		public static void Step ()
		{
			// While requests are pending, each frame also waits frameTime in real time; unlike
			// Unity, the frame is held back for them.
			if (pendingRequests > 0)
				System.Threading.Thread.Sleep ((int)(frameTime * 1000));
			if (pendingScene != null)
				DoLoad ();
			// Each frame passes the same frameTime to Time however long it took, where Unity's
			// deltaTime follows the real frame length.
			Time.Advance (frameTime);
			StartPending ();
			Physics.Step ();
			foreach (Behaviour b in Live ())
				Call (b, "Update", null);
			foreach (Invocation i in invokes.ToList ()) {
				if (i.owner == null) {
					invokes.Remove (i);
				} else if (Time.time >= i.due && invokes.Contains (i)) {
					if (i.repeat < 0)
						invokes.Remove (i);
					else
						i.due += Math.Max (i.repeat, 0.0001f);
					Call (i.owner, i.method, null);
				}
			}
			foreach (Coroutine c in coroutines.ToList ())
				if (coroutines.Contains (c) && c.Ready ())
					Advance (c);
			StartPending ();
			foreach (Behaviour b in Live ())
				Call (b, "LateUpdate", null);
			// Called once per frame for each script on an object with an enabled renderer, with no
			// camera or visibility test; Unity calls it for each camera that sees the object.
			foreach (Behaviour b in Live ().Where (b => b.GetComponent<Renderer> () is Renderer r && r.enabled))
				Call (b, "OnWillRenderObject", null);
			keys.Clear ();
		}

		/// <summary>Start for each script that has not had it, before its first Update or LateUpdate.</summary>
		static void StartPending ()
		{
			foreach (Behaviour b in Live ().Where (b => !b.started && b.awoken)) {
				b.started = true;
				Call (b, "Start", null);
			}
		}

		/// <summary>Frames for that many seconds of real (unscaled) time.</summary>
		public static void Run (float seconds)
		{
			for (float t = 0; t < seconds - frameTime / 2; t += frameTime)
				Step ();
		}

		static List<Behaviour> Live ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ())
				.Where (b => b.enabled && !b.destroyed).Cast<Behaviour> ().ToList ();
		}

		internal static IEnumerable<Component> ActiveComponents ()
		{
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components).Where (c => !c.destroyed).ToList ();
		}

		static void DoLoad ()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject o in Roots ().Where (o => !o.kept))
				Destroy (o);
			activeScene = name;
			loading = true;
			try {
				scenes [name] ();
			} finally {
				loading = false;
			}
			foreach (GameObject o in objects.ToList ())
				if (o.activeInHierarchy)
					foreach (Component c in o.components.ToList ())
						if (c is Behaviour b && !b.awoken && o.activeInHierarchy)
							Wake (c);
		}

		internal static void Keep (Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null)
				go.transform.root.gameObject.kept = true;
		}

		internal static void Wake (Component c)
		{
			if (!(c is Behaviour b))
				return;
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake", null);
			}
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy)
				Call (b, "OnEnable", null);
		}

		internal static void ActivationChanged (GameObject go, bool active)
		{
			if (loading)
				return;
			foreach (Component c in go.components.ToList ()) {
				if (active) {
					if (go.activeInHierarchy)
						Wake (c);
				} else if (c is Behaviour b && b.awoken && b.enabled) {
					Call (b, "OnDisable", null);
					coroutines.RemoveAll (r => r.owner == b);
				}
			}
			foreach (Transform child in go.transform.children.ToList ())
				if (child.gameObject.selfActive)
					ActivationChanged (child.gameObject, active);
		}

		internal static void Destroy (Object obj)
		{
			if (obj == null)
				return;
			if (obj is GameObject go) {
				if (go.activeInHierarchy)
					ActivationChanged (go, false);
				foreach (Transform child in go.transform.children.ToList ())
					Destroy (child.gameObject);
				foreach (Component c in go.components.ToList ())
					Destroy (c);
				go.transform.parent?.children.Remove (go.transform);
				objects.Remove (go);
				go.destroyed = true;
				return;
			}
			var comp = (Component)obj;
			if (comp is Behaviour b) {
				if (b.awoken && b.enabled && comp.gameObject.activeInHierarchy && !(comp.gameObject.destroyed))
					Call (b, "OnDisable", null);
				if (b.awoken)
					Call (b, "OnDestroy", null);
				coroutines.RemoveAll (r => r.owner == b);
				invokes.RemoveAll (i => i.owner == b);
			}
			comp.destroyed = true;
			if (!(comp is Transform))
				comp.gameObject.components.Remove (comp);
		}

		internal static GameObject FindPath (string path, bool includeInactive)
		{
			string[] parts = path.Split ('/');
			foreach (GameObject root in objects.Where (o => o.transform.parent == null && o.name == parts [0])) {
				Transform t = parts.Length == 1 ? root.transform : root.transform.Find (string.Join ("/", parts.Skip (1)));
				if (t != null && (includeInactive || t.gameObject.activeInHierarchy))
					return t.gameObject;
			}
			if (!includeInactive)
				return null;
			GameObject first = objects.FirstOrDefault (o => o.name == parts [0]);
			return first == null || parts.Length == 1 ? first : first.transform.Find (string.Join ("/", parts.Skip (1)))?.gameObject;
		}

		static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo> ();

		internal static MethodInfo FindMethod (Type type, string name, bool withArgument = false)
		{
			if (methods.TryGetValue ((type, name, withArgument), out MethodInfo found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				var candidates = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where (m => m.Name == name && m.GetParameters ().Length <= 1).ToList ();
				found = candidates.FirstOrDefault (m => m.GetParameters ().Length == (withArgument ? 1 : 0)) ?? candidates.FirstOrDefault ();
			}
			return methods [(type, name, withArgument)] = found;
		}

		/// <summary>Calls a message by name; a method that returns IEnumerator runs as a coroutine. False when none.</summary>
		internal static bool Call (Object target, string name, object argument)
		{
			MethodInfo m = FindMethod (target.GetType (), name, argument != null);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters ();
			object[] args = ps.Length == 0 ? null : new[] { Convert (argument, ps [0].ParameterType) };
			try {
				object result = m.Invoke (target, args);
				if (result is IEnumerator routine && target is MonoBehaviour mb)
					StartCoroutine (mb, routine);
			} catch (TargetInvocationException e) {
				Report (e.InnerException);
			}
			return true;
		}

		static object Convert (object value, Type type)
		{
			if (value == null)
				return type.IsValueType ? Activator.CreateInstance (type) : null;
			if (type.IsInstanceOfType (value))
				return value;
			if (type.IsEnum)
				return Enum.Parse (type, value.ToString ());
			return System.Convert.ChangeType (value, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static void Report (Exception e)
		{
			errors.Add (e);
			Console.WriteLine (e.GetType ().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add (c);
			Advance (c);
			return c;
		}

		static void Advance (Coroutine c)
		{
			bool more;
			try {
				more = c.routine.MoveNext ();
			} catch (Exception e) {
				Report (e);
				more = false;
			}
			if (!more || !coroutines.Contains (c)) {
				c.finished = true;
				coroutines.Remove (c);
				return;
			}
			c.Wait (c.routine.Current);
		}

		/// <summary>
		/// Each collider counts as a sphere of its radius at its transform's position, and no
		/// Rigidbody is needed; Unity uses the real shapes, needs a Rigidbody on one side, and also
		/// sends OnCollisionStay and OnCollisionExit, which never come here. For example, centres 3
		/// apart with radii 1 and 2 touch; 3.1 apart do not.
		/// </summary>
		internal static void StepPhysics (List<Collider> colliders)
		{
			var now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if (Vector3.Distance (colliders [i].transform.position, colliders [j].transform.position) <= colliders [i].radius + colliders [j].radius)
						now.Add ((colliders [i], colliders [j]));
			foreach (var pair in now) {
				bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
				if (!touching.Contains (pair)) {
					if (trigger)
						Touch (pair, "OnTriggerEnter");
					else {
						Message (pair.Item1, "OnCollisionEnter", new Collision (pair.Item2));
						Message (pair.Item2, "OnCollisionEnter", new Collision (pair.Item1));
					}
				} else if (trigger)
					Touch (pair, "OnTriggerStay");
			}
			foreach (var pair in touching.Where (p => !now.Contains (p)))
				if ((pair.Item1.isTrigger || pair.Item2.isTrigger) && pair.Item1 != null && pair.Item2 != null)
					Touch (pair, "OnTriggerExit");
			touching = now;
		}

		static void Touch ((Collider a, Collider b) pair, string message)
		{
			Message (pair.a, message, pair.b);
			Message (pair.b, message, pair.a);
		}

		static void Message (Collider to, string message, object argument)
		{
			if (to == null || !to.enabled || !to.gameObject.activeInHierarchy)
				return;
			var receivers = new List<GameObject> { to.gameObject };
			Rigidbody body = to.attachedRigidbody;
			if (body != null && body.gameObject != to.gameObject)
				receivers.Add (body.gameObject);
			// Disabled scripts get no physics message here, while Unity sends collision and
			// trigger messages to disabled MonoBehaviours too.
			foreach (GameObject go in receivers)
				foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour> ().ToList ())
					if (b.enabled)
						Call (b, message, argument);
		}

		internal static Object Clone (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object> ();
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CloneTree (source, null, map);
			loading = wasLoading;
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Component c in map.Values.OfType<Component> ())
				for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue (c, Remap (f.GetValue (c), map));
			if (!loading && copy.activeInHierarchy)
				ActivationChanged (copy, true);
			return map [original];
		}

		static GameObject CloneTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var go = new GameObject (source.name, source.transform is RectTransform ? new[] { typeof (RectTransform) } : new Type[0]);
			go.tag = source.tag;
			go.layer = source.layer;
			go.selfActive = source.selfActive;
			map [source] = go;
			map [source.transform] = go.transform;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components.Skip (1)) {
				var copy = (Component)c.CloneShallow ();
				copy.gameObject = go;
				if (copy is Behaviour b)
					b.awoken = b.started = false;
				go.components.Add (copy);
				map [c] = copy;
			}
			if (parent != null)
				go.transform.SetParent (parent, false);
			foreach (Transform child in source.transform.children.ToList ())
				CloneTree (child.gameObject, go.transform, map);
			return go;
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			if (value is Object o && !(value is GameObject g && g == null) && map.TryGetValue (o, out Object mapped))
				return mapped;
			if (value is Array a && typeof (Object).IsAssignableFrom (a.GetType ().GetElementType ())) {
				var copy = (Array)a.Clone ();
				for (int i = 0; i < copy.Length; i++)
					copy.SetValue (Remap (copy.GetValue (i), map), i);
				return copy;
			}
			return value;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal bool finished;
		object waitFor;
		float resumeAt;
		int resumeFrame;

		internal void Wait (object current)
		{
			waitFor = current;
			resumeFrame = Time.frameCount + 1;
			if (current is WaitForSeconds w)
				resumeAt = Time.time + w.seconds;
			else if (current is IEnumerator nested && !(current is CustomYieldInstruction))
				waitFor = Engine.StartCoroutine (owner, nested);
		}

		internal bool Ready ()
		{
			if (waitFor is WaitForSeconds)
				return Time.time >= resumeAt;
			if (waitFor is Coroutine other)
				return other.finished;
			if (waitFor is CustomYieldInstruction custom)
				return !custom.keepWaiting;
			return Time.frameCount >= resumeFrame;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext () { return keepWaiting; }
		public void Reset () { }
	}
}
