// Stand-in for the Unity engine's runtime services: Time, Debug, Application, SceneManager, PlayerPrefs (kept in a
// file), Input, Screen, the Android bridge class and the inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static int frameCount { get; private set; }

		internal static void Advance (float frame)
		{
			frameCount++;
			unscaledTime += frame;
			deltaTime = frame * timeScale;
			time += deltaTime;
		}

		internal static void Reset ()
		{
			timeScale = 1f;
			time = deltaTime = unscaledTime = 0;
			frameCount = 0;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogWarning (object message) { Console.WriteLine ("Warning: " + message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
		/// <summary>
		/// Draws nothing; Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color) { }
	}

	public enum RuntimePlatform { Android, IPhonePlayer, OSXPlayer }
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static string identifier { get; set; }
		public static string productName { get; set; }
		/// <summary>
		/// Always Android here, whatever the host runs on; Unity reports the running platform.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// Fixed as reachable here, unlike Unity, which reports the device's network state.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		/// <summary>
		/// Only prints the address; Unity would open it.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine ("OpenURL: " + url); }
		public static void LoadLevel (string name) { Engine.LoadScene (name); }
		public static void LoadLevel (int index) { Engine.LoadScene (index); }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// Returns the host machine's name, where Unity gives a per-device identifier.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int sleepTimeout = -2;
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		public static bool GetKey (KeyCode key) { return Engine.keys.Contains (key); }
	}

	/// <summary>The Android device's Java classes: a static call is printed, and nothing else happens.</summary>
	public class AndroidJavaClass : IDisposable
	{
		readonly string className;
		public AndroidJavaClass (string className) { this.className = className; }
		public void CallStatic (string methodName, params object[] args) { Console.WriteLine ("Android " + className + "." + methodName + "(" + string.Join (", ", args) + ")"); }
		public void Dispose () { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, JsonElement> values;
		static string file;

		/// <summary>The file that keeps the values between runs; host sets it before the first scene.</summary>
		public static string path
		{
			get { return file; }
			set
			{
				file = value;
				values = File.Exists (file) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (file)) : null;
			}
		}

		static Dictionary<string, JsonElement> All { get { return values ?? (values = new Dictionary<string, JsonElement> ()); } }

		static void Set (string key, object value)
		{
			All [key] = JsonSerializer.SerializeToElement (value);
			// Each set writes the whole file at once, whereas Unity keeps changes in memory until
			// Save or quit.
			Save ();
		}

		static bool TryGet (string key, JsonValueKind kind, out JsonElement value)
		{
			return All.TryGetValue (key, out value) && (value.ValueKind == kind);
		}

		public static void SetInt (string key, int value) { Set (key, new Dictionary<string, int> { { "int", value } }); }
		public static void SetFloat (string key, float value) { Set (key, new Dictionary<string, float> { { "float", value } }); }
		public static void SetString (string key, string value) { Set (key, value); }

		public static int GetInt (string key, int defaultValue = 0)
		{
			return TryGet (key, JsonValueKind.Object, out JsonElement v) && v.TryGetProperty ("int", out JsonElement i) ? i.GetInt32 () : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			return TryGet (key, JsonValueKind.Object, out JsonElement v) && v.TryGetProperty ("float", out JsonElement f) ? f.GetSingle () : defaultValue;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return TryGet (key, JsonValueKind.String, out JsonElement v) ? v.GetString () : defaultValue;
		}

		public static void Save ()
		{
			if (file != null)
				File.WriteAllText (file, JsonSerializer.Serialize (All));
		}

		/// <summary>Every key with its value, for host's prefs command.</summary>
		public static IEnumerable<KeyValuePair<string, JsonElement>> Entries () { return All; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute (string header) { }
	}

	[AttributeUsage (AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent (Type type) { this.type = type; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) { Engine.LoadScene (sceneName); }
		public static void LoadScene (int sceneBuildIndex) { Engine.LoadScene (sceneBuildIndex); }
	}
}
