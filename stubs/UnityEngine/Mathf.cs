// Stand-in for the Unity 4 engine (UnityEngine): float maths, random numbers seeded from the clock
// at start (or as set), colours.
using System;

namespace UnityEngine
{
	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Ceil(float f) { return MathF.Ceiling(f); }
		public static int CeilToInt(float f) { return (int)MathF.Ceiling(f); }
		public static float Floor(float f) { return MathF.Floor(f); }
		public static float Round(float f) { return MathF.Round(f); }
		public static float Pow(float f, float p) { return MathF.Pow(f, p); }
		public static float Sin(float f) { return MathF.Sin(f); }
		public static float Cos(float f) { return MathF.Cos(f); }
		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
	}

	public static class Random
	{
		static int current = (int)DateTime.Now.Ticks;
		static System.Random generator = new System.Random(current);

		public static int seed
		{
			get { return current; }
			// Numbers come from System.Random, not Unity's own generator, so the same seed gives
			// other numbers than in Unity.
			set { current = value; generator = new System.Random(value); }
		}

		public static float value { get { return (float)generator.NextDouble(); } }
		public static float Range(float min, float max) { return min + (max - min) * value; }
		public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color(float r, float g, float b) : this(r, g, b, 1f) { }

		public static Color red { get { return new Color(1f, 0f, 0f); } }
		public static Color green { get { return new Color(0f, 1f, 0f); } }
		public static Color blue { get { return new Color(0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f); } }
		public static Color yellow { get { return new Color(1f, 0.92156863f, 0.015686275f); } }
		public override string ToString() { return "RGBA" + Format.List("F3", r, g, b, a); }
	}
}
