// Plain stand-in for Unity's (4.x) ParticleSystem, written for this project. No particles are simulated: the system keeps
// its settings and play state; a system that does not loop ends after its duration, and particles live startLifetime seconds.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public bool loop = true;
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public float duration = 5f;
		public float emissionRate = 10f;
		public Color startColor = Color.white;
		public float startLifetime = 5f;
		public float startSpeed = 5f;
		public float startSize = 1f;
		public float startRotation;
		public float startDelay;
		public float gravityModifier;
		public float playbackSpeed = 1f;
		public int maxParticles = 1000;

		bool playing, paused;
		float startTime, pausedAt, aliveUntil = float.NegativeInfinity;
		int emitted;

		float Now { get { return paused ? pausedAt : Time.time; } }

		public bool isPlaying {
			get {
				if (!playing || paused) return false;
				if (!loop && (Now - startTime) * playbackSpeed > startDelay + duration) { Finish (startTime + (startDelay + duration) / Mathf.Max (playbackSpeed, 0.0001f)); }
				return playing;
			}
		}
		public bool isPaused { get { return paused; } }
		public bool isStopped { get { return !isPlaying && !paused; } }
		public float time { get { return playing ? Mathf.Max (0f, (Now - startTime) * playbackSpeed - startDelay) : 0f; } }
		public int particleCount {
			get {
				if (!IsAliveSelf ()) return 0;
				// Unlike Unity, which counts the particles it actually simulates, this gives an
				// estimate: the Emit total plus emissionRate times elapsed time up to
				// startLifetime, rounded up and capped at maxParticles, so rate 10 after 0.25 s
				// gives 3.
				if (isPlaying && enableEmission) return Mathf.Min (maxParticles, emitted + Mathf.CeilToInt (Mathf.Min (time, startLifetime) * emissionRate));
				return Mathf.Min (maxParticles, emitted);
			}
		}

		void Finish (float at)
		{
			playing = false;
			if (enableEmission && emissionRate > 0) aliveUntil = Mathf.Max (aliveUntil, at + startLifetime);
		}
		bool IsAliveSelf () { return isPlaying || paused || Time.time < aliveUntil; }

		ParticleSystem[] Tree (bool withChildren)
		{
			if (!withChildren || gameObject == null) return new[] { this };
			return GetComponentsInChildren<ParticleSystem> ();
		}

		// like Unity: plays when its object gets active if set to, and stops and clears when it goes inactive
		void OnEnable () { if (playOnAwake) Play (false); }
		void OnDisable () { Stop (false); Clear (false); }

		public void Play () { Play (true); }
		public void Play (bool withChildren)
		{
			foreach (ParticleSystem p in Tree (withChildren)) {
				if (p.paused) { p.startTime += Time.time - p.pausedAt; p.paused = false; }
				else if (!p.playing) { p.playing = true; p.startTime = Time.time; }
			}
		}
		public void Stop () { Stop (true); }
		public void Stop (bool withChildren)
		{
			foreach (ParticleSystem p in Tree (withChildren))
				if (p.playing) { p.paused = false; p.Finish (Time.time); }
		}
		public void Pause () { Pause (true); }
		public void Pause (bool withChildren)
		{
			foreach (ParticleSystem p in Tree (withChildren))
				if (p.playing && !p.paused) { p.pausedAt = Time.time; p.paused = true; }
		}
		public void Clear () { Clear (true); }
		public void Clear (bool withChildren)
		{
			foreach (ParticleSystem p in Tree (withChildren)) { p.aliveUntil = float.NegativeInfinity; p.emitted = 0; }
		}
		public bool IsAlive () { return IsAlive (true); }
		public bool IsAlive (bool withChildren)
		{
			foreach (ParticleSystem p in Tree (withChildren)) if (p.IsAliveSelf ()) return true;
			return false;
		}
		public void Emit (int count)
		{
			// Only a counter grows here and no particles are spawned as in Unity; the system still
			// counts as alive for startLifetime seconds.
			emitted += count;
			aliveUntil = Mathf.Max (aliveUntil, Time.time + startLifetime);
		}
	}
}
