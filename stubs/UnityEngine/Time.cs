// Plain stand-in for Unity's Time, written for this project (not Unity's code).
// Each frame of the loop lasts FrameStep seconds of real time, scaled by timeScale; fixed steps catch up with the scaled time.
using System;

namespace UnityEngine
{
	public static class Time
	{
		// Stand-in only: the real length of one frame.
		public const float FrameStep = 0.02f;

		internal static double t, fixedT, realT, levelStart;
		static bool inFixed;
		static float scale = 1f, frameDelta = FrameStep, unscaledDelta = FrameStep, fixedDelta = 0.02f;

		public static float time { get { return (float)(inFixed ? fixedT : t); } }
		public static float fixedTime { get { return (float)fixedT; } }
		public static float unscaledTime { get { return (float)realT; } }
		public static float realtimeSinceStartup { get { return (float)realT; } }
		public static float timeSinceLevelLoad { get { return (float)(t - levelStart); } }
		public static float deltaTime { get { return inFixed ? fixedDelta : frameDelta; } }
		public static float smoothDeltaTime { get { return frameDelta; } }
		public static float unscaledDeltaTime { get { return unscaledDelta; } }
		public static float fixedDeltaTime { get { return fixedDelta; } set { fixedDelta = Math.Max(value, 0.0001f); } }
		public static float maximumDeltaTime = 0.3333333f;
		public static int frameCount { get; private set; }
		public static int captureFramerate;
		public static float timeScale {
			get { return scale; }
			set {
				if (value < 0f || value > 100f)
					Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
				else
					scale = value;
			}
		}

		internal static void ResetState ()
		{
			t = fixedT = realT = levelStart = 0;
			inFixed = false;
			scale = 1f;
			frameDelta = unscaledDelta = FrameStep;
			fixedDelta = 0.02f;
			frameCount = 0;
		}

		internal static void Advance ()
		{
			frameCount++;
			unscaledDelta = FrameStep;
			frameDelta = FrameStep * scale;
			t += frameDelta;
			realT += FrameStep;
		}

		// The next fixed step, if the scaled time has reached it.
		internal static bool NextFixed ()
		{
			inFixed = scale > 0f && fixedT + fixedDelta <= t + 1e-6;
			if (inFixed)
				fixedT += fixedDelta;
			return inFixed;
		}
	}
}
