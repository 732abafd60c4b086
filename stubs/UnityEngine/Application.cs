// Plain stand-in for Unity's Application, written for this project (not Unity's code).
// LoadLevel records the level; at the end of the frame the loop destroys every scene object not kept by DontDestroyOnLoad.
// No scene is loaded: scenes are not part of this project.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, LinuxPlayer = 13 }

	public static class Application
	{
		// Stand-in only: the build's level list (names get an index on first load), the levels asked for.
		public static readonly List<string> LevelNames = new List<string>();
		public static readonly List<string> LoadedLevels = new List<string>();
		public static bool QuitCalled;
		internal static string pendingLevel;
		internal static int pendingIndex;

		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static int levelCount { get { return LevelNames.Count; } }
		public static bool isLoadingLevel { get { return pendingLevel != null; } }
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }
		public static string dataPath { get { return Path.Combine(Path.GetTempPath(), "Game_Data"); } }
		public static string persistentDataPath { get { return Path.GetTempPath(); } }
		public static string unityVersion { get { return "4.6.9f1"; } }

		/// <summary>
		/// An unlisted name is added and loaded here, while Unity refuses a level that is missing
		/// from the build settings.
		/// </summary>
		public static void LoadLevel (string name)
		{
			if (!LevelNames.Contains(name))
				LevelNames.Add(name);
			pendingLevel = name;
			pendingIndex = LevelNames.IndexOf(name);
			LoadedLevels.Add(name);
		}
		public static void LoadLevel (int index) { LoadLevel(index >= 0 && index < LevelNames.Count ? LevelNames[index] : index.ToString()); }

		public static void Quit () { QuitCalled = true; PlayerPrefs.Save(); }
		/// <summary>
		/// This does nothing here, while Unity opens the URL.
		/// </summary>
		public static void OpenURL (string url) { }

		internal static void ResetState ()
		{
			loadedLevelName = "";
			loadedLevel = 0;
			pendingLevel = null;
			LoadedLevels.Clear();
			QuitCalled = false;
			targetFrameRate = -1;
		}
	}
}
