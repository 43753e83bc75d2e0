// Stand-in for Sound Manager Pro (antilunchbox): the music of each level ("connections"), its
// volume and mute. Nothing is played; the state is kept for the host and a change of music printed.
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static string currentConnection { get; private set; }
	public static float volumeMusic { get; private set; } = 1f;
	public static bool musicMuted { get; private set; }

	public static void PlayConnection(string levelName, bool syncPlaybackTime = false, int trackNumber = 0)
	{
		if (levelName == currentConnection) return;
		currentConnection = levelName;
		Host.Print("music: " + levelName);
	}

	public static void SetVolumeMusic(float setVolume) { volumeMusic = setVolume; }

	public static bool MuteMusic(bool toggle) { return musicMuted = toggle; }
}
