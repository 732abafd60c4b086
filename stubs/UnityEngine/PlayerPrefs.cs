// Plain stand-in for Unity's PlayerPrefs, written for this project (not Unity's code).
// Kept in memory and saved by Save() to the file named by the environment variable UNITY_PLAYERPREFS
// (default: playerprefs.txt in the temp folder), one key a line: type, key and value, tab-separated and escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> data = new Dictionary<string, object>();

		static PlayerPrefs () { Load(); }

		// Stand-in only: the file the prefs are kept in.
		public static string FilePath {
			get {
				string p = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
				return string.IsNullOrEmpty(p) ? Path.Combine(Path.GetTempPath(), "playerprefs.txt") : p;
			}
		}

		public static int GetInt (string key, int defaultValue = 0) { object v; return data.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static float GetFloat (string key, float defaultValue = 0f) { object v; return data.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { object v; return data.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static void SetInt (string key, int value) { data[key] = value; }
		public static void SetFloat (string key, float value) { data[key] = value; }
		public static void SetString (string key, string value) { data[key] = value ?? ""; }
		public static bool HasKey (string key) { return data.ContainsKey(key); }
		public static void DeleteKey (string key) { data.Remove(key); }
		public static void DeleteAll () { data.Clear(); }

		static string Esc (string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
		static string Unesc (string s)
		{
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length) {
					c = s[++i];
					c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c;
				}
				b.Append(c);
			}
			return b.ToString();
		}

		/// <summary>
		/// Only an explicit call writes the file here; Unity also writes the prefs to disk when the
		/// application quits.
		/// </summary>
		public static void Save ()
		{
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in data) {
				string type = kv.Value is int ? "int" : kv.Value is float ? "float" : "string";
				string val = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				b.Append(type).Append('\t').Append(Esc(kv.Key)).Append('\t').Append(Esc(val)).Append('\n');
			}
			try {
				File.WriteAllText(FilePath, b.ToString());
			} catch (Exception e) {
				Debug.LogError("PlayerPrefs: cannot save " + FilePath + ": " + e.Message);
			}
		}

		// Stand-in only: forgets what is unsaved and reads the file again (EngineLoop.Reset).
		public static void Load ()
		{
			data.Clear();
			if (!File.Exists(FilePath))
				return;
			foreach (string line in File.ReadAllLines(FilePath)) {
				string[] f = line.Split('\t');
				if (f.Length != 3)
					continue;
				string key = Unesc(f[1]), val = Unesc(f[2]);
				int i;
				float x;
				if (f[0] == "int" && int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
					data[key] = i;
				else if (f[0] == "float" && float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out x))
					data[key] = x;
				else if (f[0] == "string")
					data[key] = val;
			}
		}
	}
}
