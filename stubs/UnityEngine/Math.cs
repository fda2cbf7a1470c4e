// A plain stand-in for the Unity 4.6 engine, written for this project (not Unity's code): vectors,
// quaternions (Euler angles in the engine's Z-X-Y order), Mathf and a seedable Random.
using System;
using Numerics = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }

		internal Numerics.Vector3 N { get { return new Numerics.Vector3(x, y, z); } }
		internal static Vector3 From(Numerics.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }

		/// <summary>
		/// Any index other than 0 or 1 reads z in this stub, while Unity throws an
		/// IndexOutOfRangeException for an index outside 0 to 2.
		/// </summary>
		public float this[int index] { get { return index == 0 ? x : index == 1 ? y : z; } }

		public float magnitude { get { return N.Length(); } }

		public Vector3 normalized { get { float length = magnitude; return length > 1e-5f ? this / length : zero; } }

		public void Normalize() { this = normalized; }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return From(a.N + b.N); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return From(a.N - b.N); }
		public static Vector3 operator -(Vector3 a) { return From(-a.N); }
		public static Vector3 operator *(Vector3 a, float d) { return From(a.N * d); }
		public static Vector3 operator /(Vector3 a, float d) { return From(a.N / d); }

		public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public static float Dot(Vector3 a, Vector3 b) { return Numerics.Vector3.Dot(a.N, b.N); }
		public static Vector3 Cross(Vector3 a, Vector3 b) { return From(Numerics.Vector3.Cross(a.N, b.N)); }

		/// <summary>Eases towards the target like a critically damped spring over about smoothTime seconds.</summary>
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			float omega = 2f / Math.Max(0.0001f, smoothTime);
			float step = omega * Time.deltaTime;
			float decay = 1f / (1f + step + 0.48f * step * step + 0.235f * step * step * step);
			Vector3 change = current - target;
			Vector3 temp = (currentVelocity + change * omega) * Time.deltaTime;
			currentVelocity = (currentVelocity - temp * omega) * decay;
			Vector3 result = target + (change + temp) * decay;
			if (Dot(target - current, result - target) > 0)
			{
				currentVelocity = zero;
				return target;
			}
			return result;
		}

		public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		internal Numerics.Quaternion N { get { return new Numerics.Quaternion(x, y, z, w); } }
		static Quaternion From(Numerics.Quaternion q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		static Numerics.Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			return Numerics.Quaternion.CreateFromAxisAngle(new Numerics.Vector3(ax, ay, az), degrees * MathF.PI / 180f);
		}

		/// <summary>Turns about z, then x, then y, in degrees.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return From(Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z));
		}

		/// <summary>Each angle in degrees within [0, 360).</summary>
		public Vector3 eulerAngles
		{
			get
			{
				double qx = x, qy = y, qz = z, qw = w;
				double sinX = Math.Clamp(-2 * (qy * qz - qw * qx), -1, 1);
				double ax = Math.Asin(sinX);
				double ay = Math.Atan2(2 * (qx * qz + qw * qy), 1 - 2 * (qx * qx + qy * qy));
				double az = Math.Atan2(2 * (qx * qy + qw * qz), 1 - 2 * (qx * qx + qz * qz));
				return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
			}
		}

		static float Degrees(double radians)
		{
			double degrees = radians * 180 / Math.PI % 360;
			return (float)(degrees < 0 ? degrees + 360 : degrees) % 360f;
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) { return From(a.N * b.N); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.From(Numerics.Vector3.Transform(v.N, q.N)); }

		public static Quaternion Inverse(Quaternion q) { return From(Numerics.Quaternion.Inverse(q.N)); }

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			return From(Numerics.Quaternion.Normalize(Numerics.Quaternion.Slerp(a.N, b.N, Math.Clamp(t, 0f, 1f))));
		}

		public static float Angle(Quaternion a, Quaternion b)
		{
			float dot = Math.Min(Math.Abs(Numerics.Quaternion.Dot(a.N, b.N)), 1f);
			return dot > 0.999999f ? 0 : 2f * MathF.Acos(dot) * 180f / MathF.PI;
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle(from, to);
			// The fraction is clamped to [0, 1] inside Slerp, so a negative maxDegreesDelta leaves
			// the rotation at from, whereas Unity turns away from to in that case; a step larger
			// than the angle ends exactly on to in both.
			return angle == 0 ? to : Slerp(from, to, maxDegreesDelta / angle);
		}

		/// <summary>Faces the direction with the world's up kept up, so it adds no roll.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 d = forward.normalized;
			return Euler(-MathF.Asin(d.y) * 180f / MathF.PI, MathF.Atan2(d.x, d.z) * 180f / MathF.PI, 0);
		}

		public static Quaternion FromToRotation(Vector3 fromDirection, Vector3 toDirection)
		{
			Vector3 a = fromDirection.normalized;
			Vector3 b = toDirection.normalized;
			Vector3 axis = Vector3.Cross(a, b);
			float w = 1 + Vector3.Dot(a, b);
			if (w < 1e-6f)
			{
				axis = Vector3.Cross(a, Math.Abs(a.y) < 0.99f ? Vector3.up : new Vector3(1, 0, 0));
				w = 0;
			}
			return From(Numerics.Quaternion.Normalize(new Numerics.Quaternion(axis.N, w)));
		}
	}

	public static class Mathf
	{
		public static float Clamp(float value, float min, float max)
		{
			return value < min ? min : value > max ? max : value;
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		/// <summary>Setting the seed makes the draws that follow repeat.</summary>
		public static int seed { set { generator = new System.Random(value); } }

		/// <summary>From min up to max, max left out.</summary>
		public static int Range(int min, int max)
		{
			return max <= min ? min : min + generator.Next(max - min);
		}

		public static float Range(float min, float max)
		{
			// NextDouble stays below 1, so max itself is never returned here, while Unity's float
			// Range can return max.
			return min + (float)generator.NextDouble() * (max - min);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Vector3 point;
	}
}
