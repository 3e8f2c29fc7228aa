// Stand-in for UnityEngine's math types (Vector3, Quaternion, Mathf, Rect): the members that the
// game's scripts call, with Unity's meanings (angles in degrees, Euler angles applied Z, X then Y).
using System;
using System.Globalization;

namespace UnityEngine
{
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
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public Vector3 normalized { get { float length = magnitude; return length > 1e-5f ? this / length : zero; } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return a * d; }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		public static float Dot(Vector3 a, Vector3 b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z;
		}

		public static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		public static float Distance(Vector3 a, Vector3 b)
		{
			return (a - b).magnitude;
		}

		// 0 to 180 degrees; 0 where either vector is zero.
		public static float Angle(Vector3 from, Vector3 to)
		{
			float lengths = from.magnitude * to.magnitude;
			if (lengths < 1e-15f)
				return 0;
			return (float)Math.Acos(Math.Clamp(Dot(from, to) / lengths, -1f, 1f)) * Mathf.Rad2Deg;
		}

		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
		{
			Vector3 toTarget = target - current;
			float distance = toTarget.magnitude;
			return distance <= maxDistanceDelta || distance == 0 ? target : current + toTarget / distance * maxDistanceDelta;
		}

		// Turns the direction of a toward b and blends their lengths; t is clamped to 0..1.
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			Vector3 turned = Quaternion.AngleAxis(Angle(a, b) * t, Cross(a, b)) * a.normalized;
			return turned * Mathf.Lerp(a.magnitude, b.magnitude, t);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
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

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			Vector3 n = axis.normalized;
			float half = angle * Mathf.Deg2Rad / 2;
			float sin = (float)Math.Sin(half);
			return new Quaternion(n.x * sin, n.y * sin, n.z * sin, (float)Math.Cos(half));
		}

		public static Quaternion Euler(Vector3 euler)
		{
			return AngleAxis(euler.y, Vector3.up) * AngleAxis(euler.x, Vector3.right) * AngleAxis(euler.z, Vector3.forward);
		}

		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 n = forward.normalized;
			return Euler(new Vector3(-(float)Math.Asin(n.y) * Mathf.Rad2Deg, (float)Math.Atan2(n.x, n.z) * Mathf.Rad2Deg, 0));
		}

		public Vector3 eulerAngles
		{
			get
			{
				float sinX = Math.Clamp(-2 * (y * z - x * w), -1f, 1f);
				float ax = (float)Math.Asin(sinX), ay, az = 0;
				if (Math.Abs(sinX) < 0.9999f)
				{
					ay = (float)Math.Atan2(2 * (x * z + y * w), 1 - 2 * (x * x + y * y));
					az = (float)Math.Atan2(2 * (x * y + z * w), 1 - 2 * (x * x + z * z));
				}
				else
					ay = (float)Math.Atan2(-2 * (x * z - y * w), 1 - 2 * (y * y + z * z));
				return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
			}
		}

		static float Degrees(float radians)
		{
			return (radians * Mathf.Rad2Deg % 360 + 360) % 360;
		}

		static float Dot(Quaternion a, Quaternion b)
		{
			return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
		}

		public static float Angle(Quaternion a, Quaternion b)
		{
			float dot = Math.Min(Math.Abs(Dot(a, b)), 1f);
			return dot > 0.999999f ? 0 : (float)Math.Acos(dot) * 2 * Mathf.Rad2Deg;
		}

		public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
		{
			float angle = Angle(from, to);
			if (angle <= maxDegreesDelta)
				return to;
			float t = maxDegreesDelta / angle, sign = Dot(from, to) < 0 ? -1 : 1;
			float theta = angle * Mathf.Deg2Rad / 2, sin = (float)Math.Sin(theta);
			float a = (float)Math.Sin((1 - t) * theta) / sin, b = sign * (float)Math.Sin(t * theta) / sin;
			return new Quaternion(a * from.x + b * to.x, a * from.y + b * to.y, a * from.z + b * to.z, a * from.w + b * to.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 axis = new Vector3(q.x, q.y, q.z);
			Vector3 t = 2 * Vector3.Cross(axis, v);
			return v + q.w * t + Vector3.Cross(axis, t);
		}
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public const float Epsilon = float.Epsilon;
		public const float Deg2Rad = (float)(Math.PI / 180);
		public const float Rad2Deg = (float)(180 / Math.PI);

		public static float Abs(float f)
		{
			return Math.Abs(f);
		}

		public static float Clamp01(float value)
		{
			return Math.Clamp(value, 0f, 1f);
		}

		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		internal bool Contains(float px, float py)
		{
			return px >= x && px < x + width && py >= y && py < y + height;
		}
	}
}
