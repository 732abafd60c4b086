// Plain stand-in for Unity's AnimationCurve and Keyframe, written for this project.
// Evaluate works as Unity's: cubic Hermite between keys from their tangents, clamped to the first and last key.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Keyframe, there are no weights or weighted mode, so Evaluate gives only
	/// unweighted Hermite segments.
	/// </summary>
	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;
		public Keyframe (float time, float value) { this.time = time; this.value = value; inTangent = outTangent = 0f; }
		public Keyframe (float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	/// <summary>
	/// Unity's curve has pre- and post-wrap modes that can loop or ping-pong outside the keys; this
	/// stub has none.
	/// </summary>
	[Serializable]
	public class AnimationCurve
	{
		Keyframe[] m_Keys;
		public AnimationCurve () { m_Keys = new Keyframe[0]; }
		public AnimationCurve (params Keyframe[] keys) { this.keys = keys; }
		public Keyframe[] keys {
			get { return (Keyframe[])m_Keys.Clone (); }
			set { m_Keys = value != null ? (Keyframe[])value.Clone () : new Keyframe[0]; Array.Sort (m_Keys, (a, b) => a.time.CompareTo (b.time)); }
		}
		public int length { get { return m_Keys.Length; } }
		public Keyframe this[int i] { get { return m_Keys[i]; } }
		public int AddKey (float time, float value) { return AddKey (new Keyframe (time, value)); }
		public int AddKey (Keyframe key)
		{
			List<Keyframe> l = new List<Keyframe> (m_Keys);
			if (l.Exists (k => k.time == key.time)) return -1;
			l.Add (key);
			keys = l.ToArray ();
			return Array.FindIndex (m_Keys, k => k.time == key.time);
		}

		public float Evaluate (float time)
		{
			int n = m_Keys.Length;
			if (n == 0) return 0f;
			if (time <= m_Keys[0].time) return m_Keys[0].value;
			if (time >= m_Keys[n - 1].time) return m_Keys[n - 1].value;
			int i = 0;
			while (time > m_Keys[i + 1].time) i++;
			Keyframe a = m_Keys[i], b = m_Keys[i + 1];
			float dt = b.time - a.time;
			if (dt <= 0f) return b.value;
			if (float.IsInfinity (a.outTangent) || float.IsInfinity (b.inTangent)) return a.value;
			float t = (time - a.time) / dt, t2 = t * t, t3 = t2 * t;
			return (2f * t3 - 3f * t2 + 1f) * a.value + (t3 - 2f * t2 + t) * a.outTangent * dt
				+ (-2f * t3 + 3f * t2) * b.value + (t3 - t2) * b.inTangent * dt;
		}

		public static AnimationCurve Linear (float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float s = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
			return new AnimationCurve (new Keyframe (timeStart, valueStart, 0f, s), new Keyframe (timeEnd, valueEnd, s, 0f));
		}
		public static AnimationCurve EaseInOut (float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve (new Keyframe (timeStart, valueStart, 0f, 0f), new Keyframe (timeEnd, valueEnd, 0f, 0f));
		}
	}
}
