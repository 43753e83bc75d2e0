using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene as the start does, with fresh saved values and a fixed random seed.</summary>
static class Play
{
	public static void Start(string scene, params (string key, object value)[] prefs)
	{
		Host.Out = TextWriter.Null;
		Host.quitRequested = false;
		Host.LoadPrefs(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
		Random.seed = 1;
		Time.timeScale = 1;
		Unibiller.answerPaid = false;
		foreach (var (key, value) in prefs)
		{
			if (value is int i) PlayerPrefs.SetInt(key, i);
			else if (value is float f) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetString(key, (string)value);
		}
		Shell.Start(scene);
	}

	public static string Run(string command) { return Shell.Run(command); }
	public static Vector3 At(string name) { return GameObject.Find(name).transform.localPosition; }
	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
