// Stand-in for the Unity engine (UnityEngine): input keys, maths, vectors and colours.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Members count up from 0 in declared order here, whereas Unity's KeyCode values follow
	/// character codes, so casts to int differ.
	/// </summary>
	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, Delete,
		UpArrow, DownArrow, RightArrow, LeftArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
		Mouse0, Mouse1, Mouse2,
	}

	/// <summary>Answers from the keys that the host or a test sets for the current frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> sHeld = new HashSet<KeyCode>(), sDown = new HashSet<KeyCode>();

		/// <summary>The key goes down for the next frame only.</summary>
		public static void Press(KeyCode key) { sDown.Add(key); }
		public static void Hold(KeyCode key) { if (sHeld.Add(key)) sDown.Add(key); }
		public static void Release(KeyCode key) { sHeld.Remove(key); }
		internal static void EndFrame() { sDown.Clear(); }

		public static bool GetKeyDown(KeyCode key) { return sDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return sHeld.Contains(key) || sDown.Contains(key); }
		public static bool anyKeyDown => sDown.Count > 0;
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Abs(float v) { return Math.Abs(v); }
		public static int Abs(int v) { return Math.Abs(v); }
		public static int CeilToInt(float v) { return (int)Math.Ceiling(v); }
		public static int FloorToInt(float v) { return (int)Math.Floor(v); }
		public static int RoundToInt(float v) { return (int)Math.Round(v, MidpointRounding.ToEven); }
		public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
		public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
		public static float Clamp01(float v) { return Clamp(v, 0f, 1f); }
		public static float Max(float a, float b) { return Math.Max(a, b); }
		public static int Max(int a, int b) { return Math.Max(a, b); }
		public static float Min(float a, float b) { return Math.Min(a, b); }
		public static int Min(int a, int b) { return Math.Min(a, b); }
		public static float Sqrt(float v) { return (float)Math.Sqrt(v); }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 up => new Vector2(0, 1);
		public static float SignedAngle(Vector2 from, Vector2 to)
		{
			return (float)((Math.Atan2(to.y, to.x) - Math.Atan2(from.y, from.x)) * 180 / Math.PI + 540) % 360 - 180;
		}
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator *(Vector2 a, float f) { return new Vector2(a.x * f, a.y * f); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		/// <summary>
		/// Unity formats each part with fixed decimals, whereas here, as in Vector3, the plain
		/// float text is printed.
		/// </summary>
		public override string ToString() { return $"({x}, {y})"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString() { return $"({x}, {y}, {z})"; }
	}

	public struct Vector2Int : IEquatable<Vector2Int>
	{
		public int x, y;
		public Vector2Int(int x, int y) { this.x = x; this.y = y; }
		public static Vector2Int zero => new Vector2Int(0, 0);
		public static Vector2Int operator +(Vector2Int a, Vector2Int b) { return new Vector2Int(a.x + b.x, a.y + b.y); }
		public static Vector2Int operator -(Vector2Int a, Vector2Int b) { return new Vector2Int(a.x - b.x, a.y - b.y); }
		public static bool operator ==(Vector2Int a, Vector2Int b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2Int a, Vector2Int b) { return !(a == b); }
		public bool Equals(Vector2Int o) { return this == o; }
		public override bool Equals(object o) { return o is Vector2Int v && this == v; }
		public override int GetHashCode() { return x * 73856093 ^ y * 19349663; }
		public override string ToString() { return $"({x}, {y})"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1);
		public static Color black => new Color(0, 0, 0);
		public static Color red => new Color(1, 0, 0);
		public static bool operator ==(Color a, Color b) { return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a; }
		public static bool operator !=(Color a, Color b) { return !(a == b); }
		public override bool Equals(object o) { return o is Color c && this == c; }
		public override int GetHashCode() { return (r, g, b, a).GetHashCode(); }
		public override string ToString() { return $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})"; }
	}
}
