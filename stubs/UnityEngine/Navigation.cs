// Stand-in for the Unity 4 engine (UnityEngine): the navigation agent, walking straight to its destination.
using System;

namespace UnityEngine
{
	public class NavMeshAgent : Behaviour
	{
		Vector3 target;

		public float speed { get; set; } = 3.5f;
		public float stoppingDistance { get; set; }
		public bool hasPath { get; private set; }

		public Vector3 destination
		{
			get { return target; }
			set { target = value; hasPath = true; }
		}

		public void Stop() { hasPath = false; }
		public void ResetPath() { hasPath = false; }

		protected internal override void EngineUpdate()
		{
			if (!hasPath) return;
			Vector3 way = target - transform.position;
			float left = way.magnitude - stoppingDistance, step = speed * Time.deltaTime;
			// The agent moves at full speed straight away, with no acceleration or turning, unlike
			// Unity's agent.
			if (left > 0f) transform.position += way.normalized * Math.Min(step, left);
			if (left <= step) hasPath = false;
		}
	}
}
