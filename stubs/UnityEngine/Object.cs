// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed, bNull = ReferenceEquals (b, null) || b.destroyed;
			if (aNull || bNull)
				return aNull && bNull;
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object other) { return other == null ? this == null : ReferenceEquals (this, other); }
		public override int GetHashCode () { return base.GetHashCode (); }
		/// <summary>
		/// Returns the bare name, whereas Unity's Object.ToString appends the type in parentheses,
		/// as "Player (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString () { return name; }

		public static void Destroy (Object obj) { Engine.Destroy (obj); }
		public static void DontDestroyOnLoad (Object obj) { Engine.Keep (obj); }

		public static T FindObjectOfType<T> () where T : class { return Engine.ActiveComponents ().OfType<T> ().FirstOrDefault (); }

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Engine.Clone (original, position, rotation); }

		internal Object CloneShallow () { return (Object)MemberwiseClone (); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool selfActive = true;
		internal bool kept;
		public string tag = "Untagged";
		public int layer;

		public GameObject () : this ("New Game Object") { }

		public GameObject (string name) : this (name, new Type[0]) { }

		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			components.Add (types.Contains (typeof (RectTransform)) ? new RectTransform { gameObject = this } : new Transform { gameObject = this });
			Engine.objects.Add (this);
			foreach (Type t in types.Where (t => t != typeof (RectTransform)))
				AddComponent (t);
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return !destroyed && selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (selfActive == value)
				return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy)
				Engine.ActivationChanged (this, !was);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			var c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (GetComponent (r.type) == null)
					AddComponent (r.type);
			if (activeInHierarchy && !Engine.loading)
				Engine.Wake (c);
			return c;
		}

		public T GetComponent<T> () { return (T)(object)GetComponent (typeof (T)); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (c => !c.destroyed && type.IsInstanceOfType (c)); }
		public T[] GetComponents<T> () { return components.Where (c => !c.destroyed).OfType<T> ().ToArray (); }
		public T GetComponentInChildren<T> (bool includeInactive = false) { return GetComponentsInChildren<T> (includeInactive).FirstOrDefault (); }

		public T[] GetComponentsInChildren<T> (bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy)
				return new T[0];
			var list = new List<T> (GetComponents<T> ());
			foreach (Transform child in transform.children)
				list.AddRange (child.gameObject.GetComponentsInChildren<T> (includeInactive));
			return list.ToArray ();
		}

		public T GetComponentInParent<T> ()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T> () is T found && found != null)
					return found;
			return default (T);
		}

		public bool CompareTag (string t) { return tag == t; }

		public void SendMessage (string methodName) { SendMessage (methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, object value) { SendMessage (methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage (methodName, null, options); }

		public void SendMessage (string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (var b in components.OfType<MonoBehaviour> ().ToArray ())
				received |= Engine.Call (b, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver on " + name);
		}

		public static GameObject Find (string name)
		{
			if (name.Contains ("/"))
				return Engine.FindPath (name, false);
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public static GameObject FindWithTag (string tag) { return FindGameObjectWithTag (tag); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindGameObjectsWithTag (tag).FirstOrDefault (); }
		/// <summary>
		/// Any string is accepted as a tag here, and an unknown one just yields an empty array;
		/// Unity throws a UnityException for a tag that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag (string tag) { return Engine.objects.Where (o => o.tag == tag && o.activeInHierarchy).ToArray (); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		GameObject owner;

		public GameObject gameObject { get { return owner; } internal set { owner = value; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public T[] GetComponents<T> () { return owner.GetComponents<T> (); }
		public T GetComponentInChildren<T> (bool includeInactive = false) { return owner.GetComponentInChildren<T> (includeInactive); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return owner.GetComponentsInChildren<T> (includeInactive); }
		public T GetComponentInParent<T> () { return owner.GetComponentInParent<T> (); }
		public bool CompareTag (string t) { return owner.CompareTag (t); }
		public void SendMessage (string methodName) { owner.SendMessage (methodName); }
		public void SendMessage (string methodName, object value) { owner.SendMessage (methodName, value); }
		public void SendMessage (string methodName, object value, SendMessageOptions options) { owner.SendMessage (methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (gameObject.activeInHierarchy && awoken)
					Engine.Call (this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return Engine.StartCoroutine (this, routine); }
		public Coroutine StartCoroutine (string methodName) { return StartCoroutine (methodName, null); }

		public Coroutine StartCoroutine (string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod (GetType (), methodName);
			Coroutine c = StartCoroutine ((IEnumerator)m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value }));
			if (c != null)
				c.name = methodName;
			return c;
		}

		/// <summary>Stops the coroutines that were started by this name.</summary>
		public void StopCoroutine (string methodName) { Engine.coroutines.RemoveAll (c => c.owner == this && c.name == methodName); }

		public void Invoke (string methodName, float time) { Engine.invokes.Add (new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Engine.invokes.Add (new Engine.Invocation { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke (string methodName) { Engine.invokes.RemoveAll (i => i.owner == this && i.method == methodName); }
	}

	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }

		public void SetParent (Transform newParent) { SetParent (newParent, true); }

		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
			}
			if (was != gameObject.activeInHierarchy)
				Engine.ActivationChanged (gameObject, !was);
		}

		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.FirstOrDefault (c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>
		/// Multiplies by the product of the ancestors' scales and then rotates. Under a rotated
		/// parent with non-uniform scale, Unity's full-matrix transform can skew, so it gives a
		/// different point than this stub.
		/// </summary>
		public Vector3 TransformPoint (Vector3 p) { return position + rotation * Vector3.Scale (LossyScale (), p); }

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 local = Quaternion.Inverse (rotation) * (p - position), s = LossyScale ();
			return new Vector3 (local.x / s.x, local.y / s.y, local.z / s.z);
		}

		Vector3 LossyScale () { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.LossyScale (), localScale); }

		public void Rotate (float x, float y, float z) { localRotation = localRotation * Quaternion.Euler (x, y, z); }
		public void LookAt (Transform target) { LookAt (target.position); }
		public void LookAt (Vector3 target) { rotation = Quaternion.LookRotation (target - position); }
	}

	/// <summary>
	/// Adds nothing to Transform here; Unity's RectTransform carries anchors, pivot and size.
	/// </summary>
	public class RectTransform : Transform { }
}
