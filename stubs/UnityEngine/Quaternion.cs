// Stand-in for Unity's Quaternion (the 2D use: turns about z).
namespace UnityEngine
{
	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		public Vector3 eulerAngles {
			get {
				float sinr = 2 * (w * x + y * z), cosr = 1 - 2 * (x * x + y * y);
				float sinp = Mathf.Clamp(2 * (w * y - z * x), -1f, 1f);
				float siny = 2 * (w * z + x * y), cosy = 1 - 2 * (y * y + z * z);
				return new Vector3(_deg(Mathf.Atan2(sinr, cosr)), _deg((float)System.Math.Asin(sinp)), _deg(Mathf.Atan2(siny, cosy)));
			}
			set { this = Euler(value); }
		}

		/// <summary>
		/// Applies the three turns in a different order from Unity's Euler (z, then x, then y); the
		/// results agree when only one angle is non-zero, as in a 2D turn.
		/// </summary>
		public static Quaternion Euler(Vector3 e)
		{
			float cx = Mathf.Cos(e.x * Mathf.Deg2Rad / 2), sx = Mathf.Sin(e.x * Mathf.Deg2Rad / 2);
			float cy = Mathf.Cos(e.y * Mathf.Deg2Rad / 2), sy = Mathf.Sin(e.y * Mathf.Deg2Rad / 2);
			float cz = Mathf.Cos(e.z * Mathf.Deg2Rad / 2), sz = Mathf.Sin(e.z * Mathf.Deg2Rad / 2);
			return new Quaternion(sx * cy * cz - cx * sy * sz, cx * sy * cz + sx * cy * sz, cx * cy * sz - sx * sy * cz, cx * cy * cz + sx * sy * sz);
		}

		public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			var n = axis.normalized;
			float s = Mathf.Sin(angle * Mathf.Deg2Rad / 2);
			return new Quaternion(n.x * s, n.y * s, n.z * s, Mathf.Cos(angle * Mathf.Deg2Rad / 2));
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		/// <summary>
		/// A normalized linear blend: it follows the same arc as Unity's Slerp, but not at an even
		/// angular speed.
		/// </summary>
		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if (dot < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); dot = -dot; }
			var q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
			float m = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var p = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(p.x, p.y, p.z);
		}

		private static float _deg(float rad)
		{
			var d = rad * Mathf.Rad2Deg;
			return d < 0 ? d + 360f : d;
		}
	}
}
