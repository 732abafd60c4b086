// Plain stand-in for Unity's Debug, written for this project (not Unity's code).
// Log lines are printed to standard output and kept in EngineLoop.Log; drawing calls do nothing.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		/// <summary>
		/// Fixed true here, whereas in Unity it is false in a non-development player build.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }

		static void Write (string text)
		{
			Console.WriteLine(text);
			EngineLoop.Log.Add(text);
		}
		static string Text (object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log (object message) { Write(Text(message)); }
		public static void Log (object message, Object context) { Write(Text(message)); }
		public static void LogWarning (object message) { Write("Warning: " + Text(message)); }
		public static void LogWarning (object message, Object context) { Write("Warning: " + Text(message)); }
		public static void LogError (object message) { Write("Error: " + Text(message)); }
		public static void LogError (object message, Object context) { Write("Error: " + Text(message)); }
		public static void LogException (Exception exception) { Write(exception.GetType().Name + ": " + exception.Message); }
		public static void LogException (Exception exception, Object context) { LogException(exception); }

		public static void DrawLine (Vector3 start, Vector3 end) { }
		public static void DrawLine (Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { }
		public static void DrawRay (Vector3 start, Vector3 dir) { }
		public static void DrawRay (Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { }
		/// <summary>
		/// Does nothing here; in Unity it pauses the editor.
		/// </summary>
		public static void Break () { }
	}
}
