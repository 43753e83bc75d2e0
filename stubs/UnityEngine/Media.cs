// Stand-in for the Unity 4 engine (UnityEngine): sound, particles, renderers and textures keep the state
// they are given.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute { get; set; }
		/// <summary>The last clip played, for the host to show.</summary>
		public AudioClip lastClip { get; private set; }

		public void PlayOneShot(AudioClip clip) { lastClip = clip; }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Texture : Object { }
}
