// Plain stand-in for the 2D Toolkit sprite animation (tk2dSpriteAnimator, tk2dSpriteAnimation, tk2dSpriteAnimationClip,
// tk2dSpriteAnimationFrame), written for this project. The animator plays clips with Time.deltaTime in LateUpdate, as the plug-in does,
// sets the frames' sprites on the tk2dBaseSprite beside it and calls AnimationEventTriggered / AnimationCompleted.
// A clip that no library holds is a blank one-frame placeholder (fps 30, played once), so completion still comes.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
	public tk2dSpriteCollectionData spriteCollection;
	public int spriteId;
	public bool triggerEvent;
	public string eventInfo = "";
	public int eventInt;
	public float eventFloat;
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }
	public string name = "";
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public float fps = 30.0f;
	public int loopStart;
	public WrapMode wrapMode = WrapMode.Loop;
	public bool Empty { get { return name.Length == 0 || frames == null || frames.Length == 0; } }
	public tk2dSpriteAnimationFrame GetFrame (int frame) { return frames[frame]; }
	public override string ToString () { return name; }
}

public class tk2dSpriteAnimation : Object
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
	public tk2dSpriteAnimationClip GetClipByName (string name)
	{
		int id = GetClipIdByName (name);
		return id >= 0 ? clips[id] : null;
	}
	public int GetClipIdByName (string name)
	{
		for (int i = 0; i < clips.Length; i++)
			if (clips[i] != null && clips[i].name == name) return i;
		return -1;
	}
	public tk2dSpriteAnimationClip GetClipById (int id) { return id >= 0 && id < clips.Length ? clips[id] : null; }
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	[SerializeField] tk2dSpriteAnimation library;
	[SerializeField] int defaultClipId;
	public bool playAutomatically;

	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;
	public System.Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip, int> AnimationEventTriggered;

	readonly List<tk2dSpriteAnimationClip> placeholders = new List<tk2dSpriteAnimationClip> ();
	tk2dSpriteAnimationClip currentClip;
	float clipTime, clipFps = -1f;
	int currentFrame;
	bool playing, paused;

	public tk2dSpriteAnimation Library { get { return library; } set { library = value; } }
	public int DefaultClipId { get { return defaultClipId; } set { defaultClipId = value; } }
	public tk2dSpriteAnimationClip DefaultClip {
		get { return library != null ? library.GetClipById (defaultClipId) : null; }
		set {
			if (library == null) library = new tk2dSpriteAnimation { name = name + " Library" };
			int id = System.Array.IndexOf (library.clips, value);
			if (id < 0) {
				List<tk2dSpriteAnimationClip> l = new List<tk2dSpriteAnimationClip> (library.clips);
				l.Add (value);
				library.clips = l.ToArray ();
				id = l.Count - 1;
			}
			defaultClipId = id;
		}
	}
	public tk2dBaseSprite Sprite { get { return GetComponent<tk2dBaseSprite> (); } }
	public tk2dSpriteAnimationClip CurrentClip { get { return currentClip; } }
	public int CurrentFrame { get { return currentClip != null ? currentFrame : 0; } }
	public bool Playing { get { return playing; } }
	public bool Paused { get { return paused; } }
	public float ClipFps { get { return clipFps; } set { if (currentClip != null) clipFps = value > 0 ? value : currentClip.fps; } }
	public float ClipTimeSeconds { get { return clipFps > 0 ? clipTime / clipFps : (currentClip != null && currentClip.fps > 0 ? clipTime / currentClip.fps : 0f); } }

	void Start ()
	{
		if (playAutomatically) Play (DefaultClip);
	}

	// the library's clip, or a blank one-frame placeholder named as asked
	public tk2dSpriteAnimationClip GetClipByName (string name)
	{
		// Where 2D Toolkit gives null for a name its library lacks, or when there is no library,
		// this stub makes and keeps a placeholder and also adds a sprite of that name to the
		// sprite's collection.
		tk2dSpriteAnimationClip clip = library != null ? library.GetClipByName (name) : null;
		if (clip != null) return clip;
		clip = placeholders.Find (c => c.name == name);
		if (clip != null) return clip;
		tk2dSpriteAnimationFrame frame = new tk2dSpriteAnimationFrame ();
		if (Sprite != null) {
			frame.spriteCollection = Sprite.Collection;
			frame.spriteId = Sprite.Collection.FindOrAddSprite (name);
		}
		clip = new tk2dSpriteAnimationClip { name = name, frames = new[] { frame }, fps = 30f, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
		placeholders.Add (clip);
		return clip;
	}

	public bool IsPlaying (string name) { return playing && currentClip != null && currentClip.name == name; }
	public bool IsPlaying (tk2dSpriteAnimationClip clip) { return playing && currentClip != null && currentClip == clip; }

	public void Play ()
	{
		if (currentClip == null) currentClip = DefaultClip;
		Play (currentClip);
	}
	public void Play (string name) { Play (GetClipByName (name)); }
	// like the plug-in: the clip already playing goes on
	public void Play (tk2dSpriteAnimationClip clip)
	{
		if (clip == null || (playing && clip == currentClip)) return;
		PlayFrom (clip, 0f);
	}
	public void PlayFromFrame (int frame)
	{
		if (currentClip == null) currentClip = DefaultClip;
		PlayFromFrame (currentClip, frame);
	}
	public void PlayFromFrame (string name, int frame) { PlayFromFrame (GetClipByName (name), frame); }
	public void PlayFromFrame (tk2dSpriteAnimationClip clip, int frame)
	{
		if (clip == null) return;
		PlayFrom (clip, (frame + 0.001f) / (clip.fps > 0 ? clip.fps : 30f));
	}
	public void PlayFrom (string name, float clipStartTime) { PlayFrom (GetClipByName (name), clipStartTime); }
	public void PlayFrom (tk2dSpriteAnimationClip clip, float clipStartTime)
	{
		if (clip == null) return;
		playing = true;
		currentClip = clip;
		clipFps = clip.fps;
		int n = clip.frames != null ? clip.frames.Length : 0;
		if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Single || n == 0) {
			if (n > 0) Warp (0f);
			playing = false;
		} else if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.RandomFrame || clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.RandomLoop) {
			Warp (Random.Range (0, n));
			if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.RandomFrame) playing = false;
		} else {
			float t = clipStartTime * clipFps;
			if (clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && t >= n) {
				Warp (n - 1);
				playing = false;
			} else
				Warp (t);
		}
	}

	public void Stop () { playing = false; }
	public void StopAndResetFrame ()
	{
		if (currentClip != null && currentClip.frames != null && currentClip.frames.Length > 0) {
			currentFrame = 0;
			clipTime = 0f;
			ShowFrame (0);
		}
		Stop ();
	}
	public void Pause () { paused = true; }
	public void Resume () { paused = false; }
	public void SetFrame (int frame) { if (currentClip != null) Warp (frame); }

	// the frame shown at step k (whole frames since the start) of the clip
	int FrameAt (int k)
	{
		int n = currentClip.frames.Length;
		switch (currentClip.wrapMode) {
		case tk2dSpriteAnimationClip.WrapMode.Once:
			return Mathf.Min (k, n - 1);
		case tk2dSpriteAnimationClip.WrapMode.LoopSection:
			if (k < currentClip.loopStart || currentClip.loopStart >= n) return Mathf.Min (k, n - 1);
			return currentClip.loopStart + (k - currentClip.loopStart) % (n - currentClip.loopStart);
		case tk2dSpriteAnimationClip.WrapMode.PingPong:
			if (n < 2) return 0;
			int m = k % (2 * n - 2);
			return m >= n ? 2 * n - 2 - m : m;
		case tk2dSpriteAnimationClip.WrapMode.Single:
			return 0;
		case tk2dSpriteAnimationClip.WrapMode.RandomFrame:
			return currentFrame;
		default:
			return k % n;
		}
	}

	void ShowFrame (int frame)
	{
		tk2dSpriteAnimationFrame f = currentClip.frames[frame];
		if (f != null && Sprite != null) Sprite.SetSprite (f.spriteCollection, f.spriteId);
	}

	bool FireEvent (tk2dSpriteAnimationClip clip, int frame)
	{
		tk2dSpriteAnimationFrame f = clip.frames[frame];
		if (f != null && f.triggerEvent && AnimationEventTriggered != null) AnimationEventTriggered (this, clip, frame);
		return currentClip == clip;
	}

	void Warp (float time)
	{
		clipTime = time;
		currentFrame = FrameAt ((int)time);
		ShowFrame (currentFrame);
		FireEvent (currentClip, currentFrame);
	}

	void LateUpdate ()
	{
		UpdateAnimation (Time.deltaTime);
	}

	public void UpdateAnimation (float deltaTime)
	{
		if (!playing || paused || currentClip == null || currentClip.frames == null || currentClip.frames.Length == 0) return;
		tk2dSpriteAnimationClip clip = currentClip;
		int n = clip.frames.Length;
		int from = (int)clipTime;
		clipTime += deltaTime * clipFps;
		int to = (int)clipTime;
		if (to == from) return;
		bool ends = clip.wrapMode == tk2dSpriteAnimationClip.WrapMode.Once && to >= n;
		int last = ends ? n - 1 : to;
		if (last - from > 4 * n) from = last - 4 * n;
		currentFrame = FrameAt (last);
		ShowFrame (currentFrame);
		if (ends) playing = false;
		for (int k = from + 1; k <= last; k++)
			if (!FireEvent (clip, FrameAt (k))) return;
		if (ends && AnimationCompleted != null) AnimationCompleted (this, clip);
	}
}
