// Stand-in for the NGUI 2.x UI library (Tasharen Entertainment): Localization. No language file
// is shipped, so every key reads as itself, as NGUI shows a key its language file lacks.
using UnityEngine;

public class Localization : MonoBehaviour
{
	/// <summary>Made on first use and kept out of the scenes, so it outlives scene loads as NGUI's
	/// (DontDestroyOnLoad) does.</summary>
	public static Localization instance { get; } = new Localization();

	/// <summary>Printed when set, as a scene load is.</summary>
	public string currentLanguage { set { Host.Print("language: " + value); } }

	public string Get(string key) { return key; }
}
