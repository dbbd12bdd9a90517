// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events, GUILayout), kept as plain data: no drawing.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public class UnityEvent<T>
	{
		readonly List<Action<T>> listeners = new List<Action<T>> ();
		public void AddListener (Action<T> call) { listeners.Add (call); }
		public void Invoke (T arg) { foreach (Action<T> l in listeners.ToArray ()) l (arg); }
	}
}

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public float fillAmount = 1f;
		public Sprite sprite;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable { }

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }

		float current;
		public float minValue = 0f, maxValue = 1f;
		public SliderEvent onValueChanged = new SliderEvent ();

		public float value
		{
			get { return current; }
			set
			{
				float v = Mathf.Clamp (value, minValue, maxValue);
				if (v == current)
					return;
				current = v;
				onValueChanged.Invoke (v);
			}
		}
	}

	public class InputField : Selectable
	{
		public class SubmitEvent : UnityEvent<string> { }

		public string text = "";
		public SubmitEvent onEndEdit = new SubmitEvent ();
	}

	public class Dropdown : Selectable
	{
		public class DropdownEvent : UnityEvent<int> { }

		int current;
		public DropdownEvent onValueChanged = new DropdownEvent ();

		public int value
		{
			get { return current; }
			set
			{
				if (value == current)
					return;
				current = value;
				onValueChanged.Invoke (value);
			}
		}
	}
}

namespace UnityEngine
{
	public static class GUILayout
	{
		public static void Label (string text) { }
		/// <summary>
		/// Never reports a click, unlike Unity, where it returns true on the frame the button is
		/// clicked; the label and layout calls draw nothing.
		/// </summary>
		public static bool Button (string text) { return false; }
		public static void BeginHorizontal () { }
		public static void EndHorizontal () { }
	}
}

// Imported by the game but unused: each namespace holds only a marker so that it exists.
namespace UnityEngine.Analytics { internal class Marker { } }
namespace UnityEngine.Advertisements { internal class Marker { } }
