// Starts the game through host's scene in this process, as a fresh run would, and types host's commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class Play
{
	static StringWriter output;
	static System.Collections.Generic.Dictionary<FieldInfo, object> initial;

	/// <summary>A new run: every static of the game and the stand-ins back to its start, then host's start.</summary>
	public static void Start (string prefs = null, bool keepPrefs = false)
	{
		Engine.Reset ();
		if (initial == null)
			initial = new[] { typeof (GameManager).Assembly, typeof (Engine).Assembly }.SelectMany (a => a.GetTypes ())
				.Where (t => !t.IsGenericTypeDefinition && t != typeof (Engine))
				.SelectMany (t => t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where (f => !f.IsLiteral).ToDictionary (f => f, f => f.GetValue (null));
		foreach (var f in initial)
			if (!f.Key.IsInitOnly)
				f.Key.SetValue (null, Fresh (f.Value));
			else
				f.Value?.GetType ().GetMethod ("Clear", Type.EmptyTypes)?.Invoke (f.Value, null);
		prefs = prefs ?? Path.Combine (Path.GetTempPath (), "prefs-" + Guid.NewGuid () + ".json");
		if (!keepPrefs)
			File.Delete (prefs);
		output = new StringWriter ();
		Console.SetOut (output);
		Program.Start (prefs);
	}

	/// <summary>A new object in place of one of the game's or the stand-ins' own, as a new run would make.</summary>
	static object Fresh (object value)
	{
		Type t = value?.GetType ();
		bool own = t != null && (t.Assembly == typeof (GameManager).Assembly || t.Assembly == typeof (Engine).Assembly);
		return own && !(value is UnityEngine.Object) && t.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
			? Activator.CreateInstance (t, true) : value;
	}

	/// <summary>Runs the commands and returns what they printed.</summary>
	public static string Do (params string[] commands)
	{
		output.GetStringBuilder ().Clear ();
		foreach (string c in commands)
			Program.Do (c);
		return output.ToString ();
	}

	public static int Int (string key) { return PlayerPrefs.GetInt (key, 0); }
	public static bool Shown (string path) { return Engine.Find (path).activeInHierarchy; }
}
