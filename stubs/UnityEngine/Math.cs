// Stand-in for the Unity engine: vectors, rotations, colours, rectangles, maths and the small
// types the scripts name.
using System;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator *(float d, Vector3 a) => a * d;
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
		public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v) {
			var r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);

		static Quaternion Turn(float degrees, int axis) {
			float half = degrees * (float)Math.PI / 360f, s = (float)Math.Sin(half);
			return new Quaternion(axis == 0 ? s : 0f, axis == 1 ? s : 0f, axis == 2 ? s : 0f, (float)Math.Cos(half));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => Turn(y, 1) * Turn(x, 0) * Turn(z, 2);
		public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		public Vector3 eulerAngles {
			get {
				double sx = Math.Clamp(2.0 * (w * x - y * z), -1.0, 1.0);
				return new Vector3(Degrees(Math.Asin(sx)),
					Degrees(Math.Atan2(2.0 * (x * z + w * y), 1.0 - 2.0 * (x * x + y * y))),
					Degrees(Math.Atan2(2.0 * (x * y + w * z), 1.0 - 2.0 * (x * x + z * z))));
			}
		}

		static float Degrees(double radians) => (float)((radians * 180.0 / Math.PI % 360.0 + 360.0) % 360.0);

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) {
			t = Math.Clamp(t, 0f, 1f);
			double dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = dot < 0 ? -1.0 : 1.0;
			dot = Math.Abs(dot);
			double angle = Math.Acos(Math.Min(dot, 1.0)), sa = 1.0 - t, sb = t;
			if (angle > 1e-4) {
				sa = Math.Sin((1.0 - t) * angle) / Math.Sin(angle);
				sb = Math.Sin(t * angle) / Math.Sin(angle);
			}
			sb *= sign;
			return new Quaternion((float)(sa * a.x + sb * b.x), (float)(sa * a.y + sb * b.y),
				(float)(sa * a.z + sb * b.z), (float)(sa * a.w + sb * b.w));
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow => new Color(1f, 0.92f, 0.016f, 1f);
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector3 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		public override string ToString() => $"(x:{x:F2}, y:{y:F2}, width:{width:F2}, height:{height:F2})";
	}

	public static class Mathf {
		public static int RoundToInt(float f) => (int)Math.Round(f);
	}

	public static class Random {
		static readonly System.Random source = new System.Random();
		// The int form leaves out max; equal bounds give min.
		public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
		/// <summary>
		/// Here max itself is never returned, as NextDouble stays below 1, while Unity's float form
		/// may return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	/// <summary>
	/// This stub's KeyCode has only five keys, and their numbers are not Unity's.
	/// </summary>
	public enum KeyCode { Space, UpArrow, DownArrow, RightArrow, LeftArrow }
	public enum Space { World, Self }
	public enum ScreenOrientation { LandscapeLeft }

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}
