// The host's input and output: the commands the start reads, as the UI library's camera and the
// gamepad plug-in would deliver them, and what the screen would show.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Shell
{
	/// <summary>Builds the scene and runs its first frame.</summary>
	public static void Start(string scene)
	{
		// The scene builder is set before the scene loads, and one step then runs the scene's
		// first frame.
		Host.SceneBuilder = Scenes.Build;
		Host.LoadScene(scene);
		Host.Step();
	}

	/// <summary>Runs one command; returns what it printed.</summary>
	public static string Run(string line)
	{
		// Output is copied to both the screen and a buffer while the command runs. The finally
		// block puts the screen writer back even if the command throws.
		TextWriter screen = Host.Out;
		var printed = new StringWriter();
		Host.Out = new Tee(screen, printed);
		// Runs of spaces give no empty words, so a blank line leaves the array empty and does
		// nothing.
		try { Execute(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries)); }
		finally { Host.Out = screen; }
		return printed.ToString();
	}

	static void Execute(string[] word)
	{
		if (word.Length == 0) return;
		// A missing second word becomes an empty argument.
		string arg = word.Length > 1 ? word[1] : "";
		switch (word[0])
		{
			case "click": Send(arg, "OnClick"); break;
			case "press": Send(arg, "OnPress", true); break;
			case "release": Send(arg, "OnPress", false); break;
			case "drag":
				// The drag command expects a source name and a drop-target name.
				GameObject onto = Find(word[2]);
				// The press must reach the source before the drag goes on, so a disabled or
				// off-screen source gets no drag.
				if (onto == null || !Send(arg, "OnPress", true)) return;
				Host.Notify(Find(arg), "OnDrag", new Vector2(0, 0));
				// The last hit is set to the drop target so that the release lands over it.
				UICamera.lastHit = new RaycastHit { point = onto.transform.position, collider = onto.collider, transform = onto.transform };
				Host.Notify(Find(arg), "OnPress", false);
				Host.Step();
				break;
			case "tap":
				// With two numbers, the tap goes to the world point (x, 0, z) on the screen.
				// Otherwise it goes to the named object's position.
				if (word.Length > 2) Moga_Input.Tap(Camera.main.WorldToScreenPoint(new Vector3(Number(word[1]), 0, Number(word[2]))));
				else if (Find(arg) is GameObject target) Moga_Input.Tap(Camera.main.WorldToScreenPoint(target.transform.position));
				Host.Step();
				break;
			case "key": Moga_Input.Key((KeyCode)Enum.Parse(typeof(KeyCode), arg)); Host.Step(); break;
			case "pad": Moga_ControllerManager.controllerConnected = true; break;
			case "stick": Moga_Input.Stick(Number(word[1]), Number(word[2])); Host.Step(); break;
			// The wait counts 60 steps per second, so "wait 0.5" runs 30 steps. It stops early
			// once quit is requested.
			case "wait": for (int i = (int)Math.Round(Number(arg) * 60); i > 0 && !Host.quitRequested; i--) Host.Step(); break;
			case "load": Host.LoadScene(arg); Host.Step(); break;
			case "quit": Host.quitRequested = true; PlayerPrefs.Save(); break;
			case "show": Show.Print(Find(arg)); break;
			case "pref": Host.Print(arg + " = " + Show.Pref(arg)); break;
			default: Host.Print("unknown command: " + word[0]); break;
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same on every locale.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name);
		if (go == null) Host.Print("no active object " + name);
		return go;
	}

	/// <summary>Delivers a UI event to an object as the UI camera does: a disabled button's collider
	/// takes no events, nor does a widget parked off its camera's screen.</summary>
	static bool Send(string name, string message, params object[] args)
	{
		GameObject go = Find(name);
		if (go == null) return false;
		Vector3 at = Vector3.zero;
		// Local positions are summed up to the first camera's transform. A panel parked at x=-3000
		// gives -3000, which is off screen.
		for (Transform t = go.transform; t != null && !t.GetComponent<Camera>(); t = t.parent) at += t.localPosition;
		if (Mathf.Abs(at.x) >= 1000 || Mathf.Abs(at.y) >= 1000)
		{
			Host.Print(name + " is off screen");
			return false;
		}
		UIButton button = go.GetComponent<UIButton>();
		if ((go.collider != null && !go.collider.enabled) || (button != null && !button.isEnabled))
		{
			Host.Print(name + " is disabled");
			return false;
		}
		Host.Notify(go, message, args);
		Host.Step();
		return true;
	}

	/// <summary>
	/// Writes not overridden here reach both writers through TextWriter's own Write(char).
	/// </summary>
	sealed class Tee : TextWriter
	{
		readonly TextWriter a, b;
		public Tee(TextWriter a, TextWriter b) { this.a = a; this.b = b; }
		public override System.Text.Encoding Encoding { get { return a.Encoding; } }
		public override void Write(char value) { a.Write(value); b.Write(value); }
		public override void WriteLine(string value) { a.WriteLine(value); b.WriteLine(value); }
	}
}
