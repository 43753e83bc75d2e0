using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the start does, with fresh saved values and a fixed random seed.</summary>
static class Play
{
	static string prefsFile;

	public static void Start(string scene, params (string key, object value)[] prefs)
	{
		Host.Out = TextWriter.Null;
		Host.quitRequested = false;
		Host.LoadPrefs(prefsFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		Random.seed = 1;
		Host.ResetClock();
		Time.timeScale = 1;
		Unibiller.answerPaid = false;
		Moga_ControllerManager.controllerConnected = false;
		foreach (var (key, value) in prefs)
		{
			if (value is int i) PlayerPrefs.SetInt(key, i);
			else if (value is float f) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetString(key, (string)value);
		}
		Shell.Start(scene);
	}

	/// <summary>A new warrior, Conan, in slot 1, whose story and daily reward are already seen.</summary>
	public static void Hero(string scene, params (string key, object value)[] prefs)
	{
		float now = (System.DateTime.Now.Ticks - 621355968000000000) / 10000000;
		Start(scene, new[] { ("LOADCHAR", (object)1), ("SAVE1_GENDER", 2), ("SAVE1_CHARNAME", "Conan"), ("STORY1_0", 1), ("DATA000", now) }.Concat(prefs).ToArray());
		Run("wait 1");
	}

	/// <summary>The next start of the game after a quit: the saved values read again from their file.</summary>
	public static void Again(string scene)
	{
		Host.quitRequested = false;
		Host.LoadPrefs(prefsFile);
		Shell.Start(scene);
		Run("wait 1");
	}

	public static calculatrice Calc { get { return Get<calculatrice>("Calculatrice"); } }
	public static string Label(string name) { return Get<UILabel>(name).text; }

	public static string Run(string command) { return Shell.Run(command); }
	public static Vector3 At(string name) { return GameObject.Find(name).transform.localPosition; }
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
