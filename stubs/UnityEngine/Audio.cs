// Plain stand-in for Unity's audio (AudioSource, AudioClip, AudioListener), written for this project.
// No sound is made: a source keeps its clip, settings and play state, and its play position follows Time.time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioClip : Object
	{
		public int frequency = 44100;
		public int samples;
		public int channels = 1;
		public AudioClip () { }
		public float length {
			get { return frequency > 0 ? samples / (float)frequency : 0f; }
			set { samples = Mathf.RoundToInt (value * frequency); }
		}
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		public int priority = 128;
		public bool bypassEffects, bypassListenerEffects, bypassReverbZones;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
		public float minDistance = 1f, maxDistance = 500f;
		public float panStereo, spatialBlend, dopplerLevel = 1f;

		// stand-in only: what PlayOneShot was last given, and every one-shot clip of this source
		public AudioClip LastOneShot;
		public readonly List<AudioClip> OneShots = new List<AudioClip> ();
		// stand-in only: clips given to PlayClipAtPoint
		public static List<AudioClip> ClipsPlayedAtPoint = new List<AudioClip> ();

		bool playing, paused;
		float startTime, pausedAt;

		float Elapsed { get { return ((paused ? pausedAt : Time.time) - startTime) * Mathf.Abs (pitch); } }

		// a clip that is not looped stops at its end (a blank clip of length 0 stops after the frame it started in)
		public bool isPlaying {
			get {
				if (!playing || paused || clip == null) return false;
				if (!loop && Elapsed > clip.length) { playing = false; return false; }
				return true;
			}
		}
		public float time {
			get {
				if (clip == null || !playing) return 0f;
				float e = Mathf.Max (0f, Elapsed);
				return loop && clip.length > 0 ? e % clip.length : Mathf.Min (e, clip.length);
			}
			set {
				float p = pitch != 0 ? Mathf.Abs (pitch) : 1f;
				startTime = (paused ? pausedAt : Time.time) - value / p;
			}
		}
		public int timeSamples {
			get { return clip != null ? Mathf.FloorToInt (time * clip.frequency) : 0; }
			set { time = clip != null && clip.frequency > 0 ? value / (float)clip.frequency : 0f; }
		}

		// like Unity: a source set to play on awake plays whenever it gets enabled, and stops when disabled
		void OnEnable () { if (playOnAwake && clip != null) Play (); }
		void OnDisable () { Stop (); }

		public void Play () { PlayDelayed (0f); }
		public void Play (ulong delay) { PlayDelayed (delay / 44100f); }
		public void PlayDelayed (float delay)
		{
			if (clip == null) return;
			playing = true; paused = false;
			startTime = Time.time + delay;
		}
		public void Stop () { playing = false; paused = false; }
		public void Pause ()
		{
			if (!playing || paused) return;
			pausedAt = Time.time; paused = true;
		}
		public void UnPause ()
		{
			if (!paused) return;
			startTime += Time.time - pausedAt; paused = false;
		}
		public void PlayOneShot (AudioClip oneShot) { PlayOneShot (oneShot, 1f); }
		public void PlayOneShot (AudioClip oneShot, float volumeScale)
		{
			LastOneShot = oneShot;
			OneShots.Add (oneShot);
		}
		// like Unity: a temporary object playing the clip, removed when the clip ends
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { PlayClipAtPoint (clip, position, 1f); }
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position, float volume)
		{
			ClipsPlayedAtPoint.Add (clip);
			if (clip == null) return;
			GameObject go = new GameObject ("One shot audio");
			go.transform.position = position;
			AudioSource s = go.AddComponent<AudioSource> ();
			s.clip = clip; s.volume = volume;
			s.Play ();
			Object.Destroy (go, clip.length * (Time.timeScale < 0.01f ? 0.01f : Time.timeScale));
		}
	}
}
