// Plain stand-in for Unity's Random, written for this project: a seedable xorshift128 generator like Unity's.
namespace UnityEngine
{
	public static class Random
	{
		static uint s0, s1, s2, s3;
		static int m_Seed;
		/// <summary>
		/// This stub starts from seed 0 on every run, so sequences repeat between runs, whereas
		/// Unity seeds the generator with a varying value at startup.
		/// </summary>
		static Random () { InitState (0); }

		public static void InitState (int seed)
		{
			m_Seed = seed;
			s0 = (uint)seed;
			s1 = s0 * 1812433253u + 1u;
			s2 = s1 * 1812433253u + 1u;
			s3 = s2 * 1812433253u + 1u;
		}
		public static int seed { get { return m_Seed; } set { InitState (value); } }

		static uint Next ()
		{
			uint t = s0 ^ (s0 << 11);
			s0 = s1; s1 = s2; s2 = s3;
			s3 = s3 ^ (s3 >> 19) ^ t ^ (t >> 8);
			return s3;
		}

		// 0..1 inclusive
		public static float value { get { return (Next () & 0x7FFFFFu) / 8388607f; } }
		public static float Range (float min, float max) { return min + (max - min) * value; }
		// max exclusive
		public static int Range (int min, int max)
		{
			if (min < max) return (int)(min + (long)(Next () % (uint)((long)max - min)));
			if (min > max) return (int)(min - (long)(Next () % (uint)((long)min - max)));
			return min;
		}
		public static Vector2 insideUnitCircle {
			get {
				float a = Range (0f, 2f * Mathf.PI), r = Mathf.Sqrt (value);
				return new Vector2 (Mathf.Cos (a) * r, Mathf.Sin (a) * r);
			}
		}
		public static Vector3 onUnitSphere {
			get {
				float z = Range (-1f, 1f), a = Range (0f, 2f * Mathf.PI), r = Mathf.Sqrt (1f - z * z);
				return new Vector3 (Mathf.Cos (a) * r, Mathf.Sin (a) * r, z);
			}
		}
		public static Vector3 insideUnitSphere { get { return onUnitSphere * Mathf.Pow (value, 1f / 3f); } }
		public static Quaternion rotation { get { return Quaternion.Euler (Range (0f, 360f), Range (0f, 360f), Range (0f, 360f)); } }
	}
}
