// The start: one short example that does the engine's part of loading a scene. It makes a main camera and the
// game objects with the components named on the command line (the game's first screen, the controls splash, when
// none is named), wires what the scene would, runs the frame loop and prints the log and the level that gets loaded.
using System;
using UnityEngine;

static class Program {
	static int Main (string[] args) {
		EngineLoop.Reset();
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		if (args.Length == 0) {
			GameObject splash = new GameObject("Controls Splasher");
			splash.SetActive(false);
			ControlsSplasher splasher = splash.AddComponent<ControlsSplasher>();
			splasher.Filter = new Texture2D(1, 1);
			splasher.FadeSpeed = 0.05f;
			splasher.WaitTime = 1;
			splasher.Spritters = new tk2dSprite[2];
			for (int i = 0; i < splasher.Spritters.Length; i++) {
				GameObject controls = new GameObject("Controls " + i);
				controls.transform.parent = splash.transform;
				splasher.Spritters[i] = controls.AddComponent<tk2dSprite>();
			}
			splash.SetActive(true);
		} else {
			foreach (string name in args) {
				Type type = typeof(ControlsSplasher).Assembly.GetType(name);
				if (type == null || !typeof(Component).IsAssignableFrom(type)) {
					Console.Error.WriteLine("No component class named " + name + " in the game.");
					return 1;
				}
				new GameObject(name).AddComponent(type);
			}
		}
		EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 1000);
		Console.WriteLine("Frames run: " + Time.frameCount + ", scripts' exceptions: " + EngineLoop.Exceptions.Count);
		Console.WriteLine(Application.LoadedLevels.Count > 0 ? "Loaded level: " + Application.LoadedLevels[0] : "No level loaded.");
		return 0;
	}
}
