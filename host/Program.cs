// The start: does Unity's part for the game. It sets the app's identity, registers the scenes, loads the first one,
// then reads one command a line from standard input and prints what happens.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Also given to the cross-promo component as its application package.
	/// </summary>
	public const string PackageId = "com.pelderix.grand.city.rescue.flyingrobot";

	public static void Main (string[] args)
	{
		// A --prefs argument followed by a path overrides the default prefs.json beside the
		// program; a --prefs flag with nothing after it falls back to the default.
		int at = Array.IndexOf (args, "--prefs");
		Start (at >= 0 && at + 1 < args.Length ? args [at + 1] : Path.Combine (AppContext.BaseDirectory, "prefs.json"));
		at = Array.IndexOf (args, "--mechanism");
		if (at >= 0 && at + 1 < args.Length)
			ConsoliAds.Instance.showAdMechanism = (ConsoliAdsShowAdMechanism)Enum.Parse (typeof (ConsoliAdsShowAdMechanism), args [at + 1]);
		string line;
		// Reads until input ends or Do returns false on quit.
		while ((line = Console.ReadLine ()) != null && Do (line))
			;
	}

	/// <summary>Loads the first scene, which passes on to "GamePlay", and lets a few frames run.</summary>
	public static void Start (string prefsPath)
	{
		Application.identifier = PackageId;
		Application.productName = "Flying Robot Rescue";
		// The prefs path is set before any scene is registered or loaded, so anything reading
		// PlayerPrefs while loading uses this file.
		PlayerPrefs.path = prefsPath;
		Scenes.Register ();
		Engine.LoadScene (0);
		Engine.Run (0.2f);
	}

	/// <summary>Runs one command; false on quit.</summary>
	public static bool Do (string line)
	{
		// At most four words: the fourth keeps the rest of the line, spaces included, so "send Obj
		// Method a b" passes "a b" as one argument.
		string[] w = line.Trim ().Split (new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return true;
		// Every command other than click, show and prefs first closes an ad on show; those three
		// leave it open so it can be clicked or inspected.
		if (w [0] != "click" && w [0] != "show" && w [0] != "prefs")
			AdOnShow.Close ();
		switch (w [0]) {
		case "quit":
			// DontRequireReceiver lets roots with no OnApplicationQuit handler pass silently.
			foreach (GameObject o in Engine.Roots ())
				o.SendMessage ("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
			return false;
		case "wait":
			// With no number, or one that does not parse, it waits 1 second.
			Engine.Run (w.Length > 1 && Number (w [1], out float s) ? s : 1f);
			return true;
		case "key":
			if (w.Length > 1 && Enum.TryParse (w [1], out KeyCode key))
				Engine.PressKey (key);
			else
				Console.WriteLine ("! no such key");
			// The frame step still runs when the key name is unknown.
			Engine.Step ();
			return true;
		case "prefs":
			foreach (var p in PlayerPrefs.Entries ().OrderBy (p => p.Key))
				Console.WriteLine (p.Key + " = " + p.Value);
			return true;
		case "show":
			// A named show goes 99 levels deep from that object; a bare show lists the active
			// roots and their shown children, one level down.
			Show (w.Length > 1 ? Engine.Find (w [1]) : null, w.Length > 1 ? 99 : 1, "");
			return true;
		case "click":
			if (!AdOnShow.Click ())
				Console.WriteLine ("! no ad on show");
			Engine.Step ();
			return true;
		case "axis":
			if (w.Length > 2 && Number (w [2], out float v))
				CnControls.CnInputManager.SetAxis (w [1], v);
			else
				Console.WriteLine ("! axis <name> <value>");
			Engine.Step ();
			return true;
		}
		// The commands below all need an object name as the second word.
		GameObject target = w.Length > 1 ? Engine.Find (w [1]) : null;
		if (target == null) {
			Console.WriteLine ("! no object " + (w.Length > 1 ? w [1] : "named"));
			return true;
		}
		switch (w [0]) {
		case "tap":
			if (!target.activeInHierarchy)
				Console.WriteLine ("! " + w [1] + " is not shown");
			else if (target.GetComponent<Selectable> () != null && !target.GetComponent<Selectable> ().interactable)
				Console.WriteLine ("! " + w [1] + " can't be pressed now");
			else if (!Enter (target, w))
				Send (target, w, BindingFlags.Public);
			break;
		case "send":
			Send (target, w, BindingFlags.Public | BindingFlags.NonPublic);
			break;
		case "goto":
			GameObject player = GameObject.FindWithTag ("Player");
			if (player == null) {
				Console.WriteLine ("! no player");
				return true;
			}
			player.transform.position = target.transform.position;
			break;
		case "aim":
			Scenes.Aim (target);
			break;
		default:
			Console.WriteLine ("! unknown command " + w [0]);
			return true;
		}
		// Each object command that gets here runs one frame; failures and unknown commands above
		// return without stepping.
		Engine.Step ();
		return true;
	}

	/// <summary>Calls the method on the object, or on the nearest parent that has it, or else on whatever object has
	/// it, as a button's click does.</summary>
	static void Send (GameObject target, string[] w, BindingFlags access)
	{
		// No method name (fewer than three words) makes every test false, so the lookup fails with
		// the message below. GetMethods also lists inherited methods.
		Func<GameObject, bool> has = o => w.Length > 2 && o.GetComponents<MonoBehaviour> ().Any (b => b.GetType ().GetMethods (access | BindingFlags.Instance).Any (m => m.Name == w [2]));
		Transform t = target.transform;
		while (t != null && !has (t.gameObject))
			t = t.parent;
		// With no match up the parent chain, the search covers every object under every root,
		// hidden ones included, and takes the first in that order.
		GameObject receiver = t != null ? t.gameObject : Engine.Roots ().SelectMany (r => r.GetComponentsInChildren<Transform> (true)).Select (c => c.gameObject).FirstOrDefault (has);
		if (receiver == null)
			Console.WriteLine ("! " + target.name + " has no method " + (w.Length > 2 ? w [2] : ""));
		else
			receiver.SendMessage (w [2], w.Length > 3 ? w [3] : null);
	}

	/// <summary>A number as the commands write it, with a point for decimals whatever the machine's culture.</summary>
	static bool Number (string text, out float number)
	{
		return float.TryParse (text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out number);
	}

	/// <summary>Typing into a field or moving a slider or drop-down: "value" or "text" and what to set.</summary>
	static bool Enter (GameObject target, string[] w)
	{
		if (w.Length < 4)
			return false;
		// A text that is not a number leaves number at 0; the text case ignores it.
		Number (w [3], out float number);
		// Example: "tap Music value 0.5" sets the slider to 0.5; a drop-down truncates, so 2.7
		// selects option 2.
		if (w [2] == "value" && target.GetComponent<Slider> () is Slider slider && slider != null)
			slider.value = number;
		else if (w [2] == "value" && target.GetComponent<Dropdown> () is Dropdown drop && drop != null)
			drop.value = (int)number;
		else if (w [2] == "text" && target.GetComponent<InputField> () is InputField field && field != null) {
			field.text = w [3];
			// Raising onEndEdit runs the listeners as if typing had finished, such as the form
			// handlers wired in PromoScene.
			field.onEndEdit.Invoke (w [3]);
		} else
			return false;
		return true;
	}

	/// <summary>What is active, with what each shows, to the given depth.</summary>
	static void Show (GameObject from, int depth, string indent)
	{
		foreach (GameObject o in from == null ? Engine.Roots () : new[] { from }) {
			// Hidden roots are skipped only in the bare listing; a named object is shown even when
			// hidden, marked "(hidden)".
			if (!o.activeInHierarchy && from == null)
				continue;
			// Only the top line of a named show adds the world position and the y rotation,
			// rounded to whole degrees.
			Console.WriteLine (indent + o.name + (o.activeSelf ? "" : " (hidden)") + (indent == "" && from != null ? " at " + o.transform.position + " y=" + o.transform.eulerAngles.y.ToString ("0") : "") + Describe (o));
			// Children that are hidden themselves are left out at every depth.
			if (depth > 0)
				foreach (Transform c in o.transform)
					if (c.gameObject.activeSelf)
						Show (c.gameObject, depth - 1, indent + "  ");
		}
	}

	static string Describe (GameObject o)
	{
		string s = "";
		foreach (Component c in o.GetComponents<Component> ()) {
			// Order matters: Slider, Dropdown and InputField are Selectables, so they are tested
			// before the general Selectable case. Each component adds at most one note, and an
			// Image adds one only when partly filled, such as fill=0.50.
			if (c is Text t) s += " text=\"" + t.text + "\"";
			else if (c is Image i && i.fillAmount != 1f) s += " fill=" + i.fillAmount.ToString ("0.00");
			else if (c is Slider sl) s += " value=" + sl.value.ToString ("0.00");
			else if (c is Dropdown d) s += " value=" + d.value;
			else if (c is InputField f) s += " text=\"" + f.text + "\"";
			else if (c is Selectable b && !b.interactable) s += " (disabled)";
			else if (c is AudioSource a && a.isPlaying) s += " (playing)";
			else if (c is Animation an && an.isPlaying) s += " (animating)";
		}
		return s;
	}
}
