// Stand-in for the MOGA gamepad plug-in (Moga_ControllerManager, Moga_Input). The scripts read all
// their input through Moga_Input; the host feeds it: taps of the mouse, key strokes and the stick.
using System.Collections.Generic;
using UnityEngine;

public class Moga_ControllerManager : MonoBehaviour
{
	/// <summary>Host hook: whether a pad is paired. None is unless the host says so.</summary>
	public static bool controllerConnected;

	public string p1AxisHorizontal = "Horizontal";
	public string p1AxisVertical = "Vertical";

	public bool isControllerConnected() { return controllerConnected; }
}

/// <summary>Input as UnityEngine.Input gives it. A tap or key stroke given between frames belongs to
/// the next frame: a stroke is a press and release within that frame, so both GetKeyDown and
/// GetKeyUp see it. The stick stays where it was put. There is no touch screen: taps come as the
/// mouse.</summary>
public static class Moga_Input
{
	static readonly Dictionary<KeyCode, int> strokes = new Dictionary<KeyCode, int>();
	static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
	static int tapFrame = -1;

	public static Vector3 mousePosition { get; private set; }
	public static int touchCount { get { return 0; } }
	public static Touch[] touches { get { return new Touch[0]; } }

	/// <summary>Host hook: a press of mouse button 0 at the screen point.</summary>
	public static void Tap(Vector3 screenPoint)
	{
		mousePosition = screenPoint;
		tapFrame = Time.frameCount;
	}

	/// <summary>Host hook: a stroke of the key or pad button.</summary>
	public static void Key(KeyCode key) { strokes[key] = Time.frameCount; }

	/// <summary>Host hook: the stick's axes, "Horizontal" and "Vertical", from -1 to 1.</summary>
	public static void Stick(float x, float y)
	{
		axes["Horizontal"] = x;
		axes["Vertical"] = y;
	}

	public static float GetAxis(string axisName)
	{
		float value;
		return axes.TryGetValue(axisName, out value) ? value : 0f;
	}

	public static bool GetKeyDown(KeyCode key) { return Stroked(key); }
	public static bool GetKeyUp(KeyCode key) { return Stroked(key); }
	public static bool GetMouseButtonDown(int button) { return button == 0 && tapFrame == Time.frameCount; }

	static bool Stroked(KeyCode key)
	{
		int frame;
		return strokes.TryGetValue(key, out frame) && frame == Time.frameCount;
	}
}
