// Stand-in for the Unity 4 engine (UnityEngine): quality level, system, touches, key codes and the
// script attributes.
using System;

namespace UnityEngine
{
	public static class QualitySettings
	{
		/// <summary>
		/// Empty in this stub, so the quality level never changes, unlike Unity, which applies the
		/// chosen level.
		/// </summary>
		public static void SetQualityLevel(int index) { }
	}

	public static class SystemInfo
	{
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
	}

	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase { get; }
		public Vector2 position { get; }
	}

	public enum KeyCode
	{
		Escape = 27,
		Joystick1Button0 = 350, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5, Joystick1Button6,
		Joystick1Button7, Joystick1Button8, Joystick1Button9, Joystick1Button10, Joystick1Button11, Joystick1Button12
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
