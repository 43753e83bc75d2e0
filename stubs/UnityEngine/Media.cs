// Stand-in for the Unity 4 engine (UnityEngine): sound, particles, renderers and textures keep the state
// they are given.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute { get; set; }

		public void PlayOneShot(AudioClip clip) { }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;

		public void Play() { }
		public void Stop() { }
	}

	public class ParticleEmitter : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class Renderer : Component
	{
		bool seen;
		public bool enabled { get; set; } = true;

		/// <summary>OnBecameVisible and OnBecameInvisible as the object comes into or leaves the
		/// main camera's view.</summary>
		protected internal override void EngineUpdate()
		{
			Camera eye = Camera.main;
			Vector3 p = eye ? eye.WorldToScreenPoint(transform.position) : Vector3.zero;
			bool now = enabled && eye && p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height;
			if (now == seen) return;
			seen = now;
			Host.Notify(gameObject, now ? "OnBecameVisible" : "OnBecameInvisible");
		}
	}

	public class Texture : Object { }
}
