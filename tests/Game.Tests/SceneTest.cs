using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty scene with its own PlayerPrefs file, and wires its objects as a scene would:
// inactive, components added and fields set, then activated (Awake, OnEnable, then Start before the first Update).
public abstract class SceneTest : IDisposable {
	/// <summary>
	/// One prefs file per test, so PlayerPrefs never carry over between tests.
	/// </summary>
	readonly string prefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

	protected SceneTest () {
		// The variable and the engine loop are process-wide, which is why tests run one at a time.
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefsFile);
		EngineLoop.Reset();
	}

	public void Dispose () {
		// Clears this test's scene before its prefs file is removed.
		EngineLoop.Reset();
		File.Delete(prefsFile);
	}

	// an inactive object, to be wired and then activated
	protected static GameObject Obj (string name, string tag = "Untagged", float x = 0, float y = 0) {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0);
		return go;
	}

	protected static T Add<T> (GameObject go, Action<T> wire = null) where T : Component {
		T c = go.AddComponent<T>();
		if (wire != null)
			wire(c);
		return c;
	}

	protected static BoxCollider Box (GameObject go, float size = 1, bool trigger = false) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(size, size, size);
		box.isTrigger = trigger;
		return box;
	}

	// runs the loop and fails on any exception a script threw
	protected static void Run (int frames) {
		EngineLoop.RunFrames(frames);
		NoErrors();
	}

	protected static void NoErrors () {
		// The message is the first exception thrown, or empty when none was.
		Assert.True(EngineLoop.Exceptions.Count == 0, EngineLoop.Exceptions.Count == 0 ? "" : EngineLoop.Exceptions[0].ToString());
	}

	protected static void Press (KeyCode key, int frames = 1) {
		Input.SetKey(key, true);
		EngineLoop.RunFrames(frames);
		Input.SetKey(key, false);
		// One more frame after release, so scripts see the key go up.
		EngineLoop.RunFrame();
	}
}
