// Stands in for the Unity engine's maths types (Vector3, Vector2, Quaternion, Mathf, Random).
// Rotations are handed on to System.Numerics; Euler angles turn in the engine's order (z, x, y).
using System;
using N = System.Numerics;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 back => new Vector3(0f, 0f, -1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 down => new Vector3(0f, -1f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);

		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator * (Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		internal static Vector3 Scale (Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		internal static Vector3 Unscale (Vector3 a, Vector3 b) => new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);

		public override string ToString () => "(" + x.ToString("0.00") + ", " + y.ToString("0.00") + ", " + z.ToString("0.00") + ")";
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public float magnitude => MathF.Sqrt(x * x + y * y);

		public static Vector2 operator - (Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
	}

	public struct Quaternion {
		N.Quaternion q;

		Quaternion (N.Quaternion q) {
			this.q = q;
		}

		public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

		/// <summary>Turns z degrees about z, then x about x, then y about y.</summary>
		public static Quaternion Euler (float x, float y, float z) {
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		public static Quaternion Euler (Vector3 euler) => Euler(euler.x, euler.y, euler.z);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

		public static Vector3 operator * (Quaternion a, Vector3 v) {
			N.Vector3 r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
			return new Vector3(r.X, r.Y, r.Z);
		}

		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Lerp(a.q, b.q, Mathf.Clamp01(t)));

		internal Quaternion Inverse () => new Quaternion(N.Quaternion.Inverse(q));

		/// <summary>Degrees in 0..360, read back in the order Euler turns.</summary>
		public Vector3 eulerAngles {
			get {
				Vector3 f = this * Vector3.forward, r = this * Vector3.right, u = this * Vector3.up;
				return new Vector3(Wrap(MathF.Asin(Math.Clamp(-f.y, -1f, 1f))), Wrap(MathF.Atan2(f.x, f.z)), Wrap(MathF.Atan2(r.y, u.y)));
			}
		}

		static float Wrap (float radians) {
			float d = radians * Mathf.Rad2Deg;
			return d < 0f ? d + 360f : d;
		}
	}

	public static class Mathf {
		public const float Deg2Rad = MathF.PI / 180f;
		public const float Rad2Deg = 180f / MathF.PI;

		public static float Abs (float f) => Math.Abs(f);

		/// <summary>Halves go to the even number, as the engine rounds.</summary>
		public static int RoundToInt (float f) => (int)Math.Round(f);

		public static float Clamp01 (float value) => Math.Clamp(value, 0f, 1f);
	}

	public static class Random {
		/// <summary>
		/// The seed is fixed at 0 here, so the draws repeat from run to run unless InitState is
		/// called. Unity seeds its generator anew at startup, so its draws differ between runs.
		/// </summary>
		static System.Random random = new System.Random(0);

		/// <summary>The host seeds the draws.</summary>
		public static void InitState (int seed) {
			random = new System.Random(seed);
		}

		/// <summary>Both ends included.</summary>
		public static float Range (float min, float max) => min + (float)(random.Next(0x1000001) / (double)0x1000000) * (max - min);

		/// <summary>The max is excluded.</summary>
		public static int Range (int min, int max) => random.Next(min, max);
	}
}
