// Stand-in for the Unity 4 engine (UnityEngine): cameras with one plain perspective projection
// (60 degrees high) onto the 1024x768 screen.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width { get { return 1024; } }
		public static int height { get { return 768; } }
	}

	public class Camera : Behaviour
	{
		const float slope = 0.57735027f;

		public int cullingMask { get; set; } = -1;
		public float farClipPlane { get; set; } = 1000f;

		static Camera current;

		/// <summary>The scene's main camera; the host sets it, as the editor tags it MainCamera.</summary>
		public static Camera main
		{
			get { return current ? current : null; }
			set { current = value; }
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float half = Screen.height / 2f;
			Vector3 view = new Vector3((position.x - Screen.width / 2f) / half * slope, (position.y - half) / half * slope, 1f);
			return new Ray(transform.position, transform.rotation * view);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 view = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float half = Screen.height / 2f, scale = half / (view.z * slope);
			return new Vector3(Screen.width / 2f + view.x * scale, half + view.y * scale, view.z);
		}
	}

	public class GUILayer : Behaviour { }
}
