// Plain stand-in for Unity's Resources, written for this project. There are no asset files: Load gives a blank placeholder
// of the asked type, named after the last part of the path, and the same one for the same path and type.
// A GameObject or component placeholder lives on an asset object (EngineLoop.MakeAsset), so Instantiate gives scene clones.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

		public static Object Load (string path) { return Load (path, typeof(Object)); }
		public static T Load<T> (string path) where T : Object { return (T)Load (path, typeof(T)); }
		public static Object Load (string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path;
			Object o;
			if (loaded.TryGetValue (key, out o) && o != null) return o;
			loaded[key] = o = Make (path.Substring (path.LastIndexOf ('/') + 1), systemTypeInstance);
			return o;
		}

		// stand-in only: what the game's Resources folder holds at a path (the start or a test puts it there)
		public static void Put (string path, Type type, Object asset) { loaded[type.FullName + ":" + path] = asset; }

		static Object Make (string name, Type type)
		{
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom (type)) {
				GameObject go = new GameObject (name);
				EngineLoop.MakeAsset (go);
				if (type == typeof(Object) || type == typeof(GameObject)) return go;
				if (type.IsAssignableFrom (typeof(Transform))) return go.transform;
				return go.AddComponent (type);
			}
			if (type == typeof(Texture) || type == typeof(Texture2D)) return new Texture2D (64, 64) { name = name };
			if (type == typeof(Material)) return new Material (Shader.Find ("Diffuse")) { name = name };
			if (type == typeof(Shader)) return Shader.Find (name);
			Object made = (Object)Activator.CreateInstance (type, true);
			made.name = name;
			return made;
		}

		public static T[] LoadAll<T> (string path) where T : Object { return new T[0]; }
		public static void UnloadUnusedAssets () { }
	}
}
