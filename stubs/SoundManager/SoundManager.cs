// Stand-in for Sound Manager Pro (antilunchbox): the music of each level ("connections"), its
// volume and mute. Nothing is played; a change of music and its mute are printed.
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static string currentConnection { get; private set; }

	public static void PlayConnection(string levelName, bool syncPlaybackTime = false, int trackNumber = 0)
	{
		if (levelName == currentConnection) return;
		currentConnection = levelName;
		Host.Print("music: " + levelName);
	}

	public static void SetVolumeMusic(float setVolume) { }

	public static bool MuteMusic(bool toggle) { Host.Print("music: " + (toggle ? "muted" : "on")); return toggle; }
}
