// Stand-in for the Unity 4 engine (UnityEngine): legacy animation and the Animator keep which clips play
// and the values they are given; a Once clip ends after one second.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		internal bool on;
		internal float time;

		public string name { get; internal set; }
		public int layer { get; set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public AnimationState this[string name]
		{
			get
			{
				if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		/// <summary>The clip playing on the highest layer, for the host to show.</summary>
		public string playing
		{
			get
			{
				AnimationState top = null;
				foreach (AnimationState s in states.Values)
					if (s.on && (top == null || s.layer >= top.layer)) top = s;
				return top?.name;
			}
		}

		static void Set(AnimationState s, bool on)
		{
			if (on && !s.on) s.time = 0f;
			s.on = on;
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState other in states.Values)
				if (other != s && other.layer == s.layer) other.on = false;
			Set(s, true);
			return true;
		}

		public void CrossFade(string animation) { Play(animation); }
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void Blend(string animation, float targetWeight, float fadeLength) { Set(this[animation], targetWeight > 0f); }
		public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.on; }
		public void Stop(string name) { this[name].on = false; }

		public void Stop()
		{
			foreach (AnimationState s in states.Values) s.on = false;
		}

		protected internal override void EngineUpdate()
		{
			foreach (AnimationState s in states.Values)
				if (s.on && s.wrapMode == WrapMode.Once && (s.time += Time.deltaTime * s.speed) >= 1f) s.on = false;
		}
	}

	public class Animator : Behaviour
	{
		/// <summary>The values set, for the host to show.</summary>
		public readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string name, float value) { floats[name] = value; }
	}
}
