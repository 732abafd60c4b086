// Stand-in only (not in Unity): the scene and the frame loop that Unity runs, written for this project.
// It calls the scripts' messages in Unity's order; an exception in a message is logged and kept, and the loop goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> comps = new List<Component>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroy = new List<KeyValuePair<Object, double>>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		// Every exception a script message, coroutine, Invoke or SendMessage threw.
		public static readonly List<Exception> Exceptions = new List<Exception>();
		// Every Debug.Log* line.
		public static readonly List<string> Log = new List<string>();

		public static void Reset ()
		{
			foreach (GameObject go in objects) {
				go.IsDestroyed = true;
				foreach (Component c in go.components)
					c.IsDestroyed = true;
			}
			objects.Clear();
			comps.Clear();
			pendingDestroy.Clear();
			Routines.Clear();
			Time.ResetState();
			Input.ClearAll();
			GUI.BeginFrame();
			Physics.Reset();
			Exceptions.Clear();
			Log.Clear();
			Application.ResetState();
			// Random gets the same seed after every Reset, so runs repeat, while Unity seeds it
			// differently on each launch.
			Random.InitState(0);
			PlayerPrefs.Load();
		}

		public static void RunFrame ()
		{
			Input.BeginFrame();
			RunStarts();
			Time.Advance();
			while (Time.NextFixed()) {
				Dispatch("FixedUpdate");
				Physics.Simulate(Time.fixedDeltaTime);
				Routines.Resume(Wait.Fixed);
			}
			RunStarts();
			Dispatch("Update");
			Routines.RunInvokes();
			Routines.Resume(Wait.Frame);
			Dispatch("LateUpdate");
			GUI.BeginFrame();
			Event.current = new Event { type = EventType.Repaint };
			// OnGUI runs once a frame here with a Repaint event only, while Unity calls it at
			// least for a Layout and a Repaint event each frame, plus once per input event.
			Dispatch("OnGUI");
			Event.current = null;
			Routines.Resume(Wait.EndOfFrame);
			RunDestroys();
			RunLevelLoad();
		}
		public static void RunFrames (int n)
		{
			for (int i = 0; i < n; i++)
				RunFrame();
		}
		// Unscaled seconds, at Time's fixed frame step.
		public static void RunSeconds (float s) { RunFrames((int)Math.Ceiling(s / Time.FrameStep - 1e-4)); }
		public static bool RunUntil (Func<bool> cond, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++) {
				if (cond())
					return true;
				RunFrame();
			}
			return cond();
		}

		// Components on scene objects active in hierarchy, not destroyed.
		public static IEnumerable<T> Active<T> () where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T && !c.IsDestroyed)
							list.Add((T)c);
			return list;
		}

		public static void CallMessage (Component target, string method, object arg) { Call(target, method, arg); }

		// Takes the object and its children out of the scene: a prefab that Instantiate clones.
		public static GameObject MakeAsset (GameObject go)
		{
			go.isAsset = true;
			foreach (Component c in go.components)
				if (c is MonoBehaviour) {
					Routines.Stop((MonoBehaviour)c, x => true);
					Routines.CancelInvokes((MonoBehaviour)c, null);
				}
			foreach (Transform t in go.transform)
				MakeAsset(t.gameObject);
			return go;
		}

		internal static List<GameObject> SceneObjects ()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects)
				if (go.InScene)
					list.Add(go);
			return list;
		}

		internal static void Report (Exception e)
		{
			Exceptions.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// Messages: methods of the script's own classes, any access level, 0 or 1 parameter.
		static MethodInfo[] MethodsNamed (Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methodCache.TryGetValue(type, out byName))
				methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type k = type; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component); k = k.BaseType)
				foreach (MethodInfo m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition)
						list.Add(m);
			return byName[name] = list.ToArray();
		}

		internal static MethodInfo FindMethod (Type type, string name, object arg)
		{
			MethodInfo zero = null, one = null, match = null;
			foreach (MethodInfo m in MethodsNamed(type, name)) {
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0)
					zero = zero ?? m;
				else {
					one = one ?? m;
					if (arg != null && ps[0].ParameterType.IsInstanceOfType(arg))
						match = match ?? m;
				}
			}
			return arg != null ? match ?? zero ?? one : zero ?? one;
		}

		internal static object[] ArgsFor (MethodInfo m, object arg)
		{
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 0)
				return null;
			Type pt = ps[0].ParameterType;
			return new object[] { arg ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
		}

		// Calls the message if the component has it; an IEnumerator result runs as a coroutine.
		internal static bool Call (Component target, string name, object arg = null)
		{
			MethodInfo m = FindMethod(target.GetType(), name, arg);
			if (m == null)
				return false;
			object r;
			try {
				r = m.Invoke(target, ArgsFor(m, arg));
			} catch (TargetInvocationException e) {
				Report(e.InnerException ?? e);
				return true;
			} catch (ArgumentException e) {
				Report(e);
				return true;
			}
			if (r is IEnumerator && target is MonoBehaviour)
				Routines.Start((MonoBehaviour)target, (IEnumerator)r, null);
			return true;
		}

		// SendMessage: every MonoBehaviour of an active object, enabled or not.
		internal static bool SendTo (GameObject go, string name, object arg)
		{
			if (!go.InScene || !go.activeInHierarchy)
				return false;
			bool found = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.IsDestroyed)
					found |= Call(c, name, arg);
			return found;
		}

		static void Dispatch (string name)
		{
			foreach (Component c in comps.ToArray()) {
				if (!c.started || c.IsDestroyed || !c.Live || MethodsNamed(c.GetType(), name).Length == 0)
					continue;
				if (c.gameObject.InScene && c.gameObject.activeInHierarchy)
					Call(c, name);
			}
		}

		static void RunStarts ()
		{
			for (int round = 0; round < 20; round++) {
				bool any = false;
				foreach (Component c in comps.ToArray()) {
					if (c.started || !c.awoken || c.IsDestroyed || !c.Live || !c.gameObject.InScene || !c.gameObject.activeInHierarchy)
						continue;
					c.started = any = true;
					Call(c, "Start");
				}
				if (!any)
					return;
			}
		}

		internal static void Wake (Component c)
		{
			c.awoken = true;
			Call(c, "Awake");
			if (c.Live && !c.IsDestroyed && c.gameObject.activeInHierarchy)
				Call(c, "OnEnable");
		}

		internal static void HierarchyChanged (GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || !go.InScene)
				return;
			if (now)
				Activate(go);
			else
				Deactivate(go);
		}

		static void Activate (GameObject go)
		{
			if (!go.activeSelf)
				return;
			foreach (Component c in go.components.ToArray()) {
				if (c.IsDestroyed || !go.activeInHierarchy)
					continue;
				if (!c.awoken) {
					c.awoken = true;
					Call(c, "Awake");
				}
				if (c.Live && !c.IsDestroyed && go.activeInHierarchy)
					Call(c, "OnEnable");
			}
			foreach (Transform t in go.transform)
				if (go.activeInHierarchy)
					Activate(t.gameObject);
		}

		// Coroutines stop when the object goes inactive; Invokes go on.
		static void Deactivate (GameObject go, bool root = true)
		{
			if (!root && !go.activeSelf)
				return;
			foreach (Component c in go.components.ToArray()) {
				if (c.IsDestroyed)
					continue;
				if (c is MonoBehaviour)
					Routines.Stop((MonoBehaviour)c, x => true);
				if (c.awoken && c.Live)
					Call(c, "OnDisable");
			}
			foreach (Transform t in go.transform)
				Deactivate(t.gameObject, false);
		}

		internal static void QueueDestroy (Object obj, float t)
		{
			if (obj != null)
				pendingDestroy.Add(new KeyValuePair<Object, double>(obj, Time.t + t));
		}

		static void RunDestroys ()
		{
			for (int round = 0; round < 10; round++) {
				List<KeyValuePair<Object, double>> due = pendingDestroy.FindAll(p => p.Value <= Time.t + 1e-5);
				if (due.Count == 0)
					return;
				pendingDestroy.RemoveAll(p => p.Value <= Time.t + 1e-5);
				foreach (KeyValuePair<Object, double> p in due)
					DestroyNow(p.Key);
			}
		}

		internal static void DestroyNow (Object o)
		{
			if (o == null)
				return;
			GameObject go = o as GameObject;
			Component c = o as Component;
			if (go != null) {
				if (go.InScene && go.activeInHierarchy)
					Deactivate(go);
				Kill(go);
				go.transform.AttachQuietly(null);
			} else if (c is Transform)
				Debug.LogError("Can't destroy Transform component of '" + c.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
			else if (c != null) {
				if (c.awoken && c.Live && c.gameObject.InScene && c.gameObject.activeInHierarchy)
					Call(c, "OnDisable");
				Kill(c);
				c.gameObject.components.Remove(c);
			} else
				o.IsDestroyed = true;
		}

		static void Kill (GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (!c.IsDestroyed)
					Kill(c);
			foreach (Transform t in go.transform)
				Kill(t.gameObject);
			go.IsDestroyed = true;
			objects.Remove(go);
		}

		static void Kill (Component c)
		{
			if (c.awoken && c.gameObject.InScene)
				Call(c, "OnDestroy");
			if (c is MonoBehaviour) {
				Routines.Stop((MonoBehaviour)c, x => true);
				Routines.CancelInvokes((MonoBehaviour)c, null);
			}
			c.IsDestroyed = true;
			if (!(c is Transform))
				comps.Remove(c);
		}

		// Application.LoadLevel: every scene object not kept by DontDestroyOnLoad goes; no scene is loaded.
		static void RunLevelLoad ()
		{
			string level = Application.pendingLevel;
			if (level == null)
				return;
			int index = Application.pendingIndex;
			Application.pendingLevel = null;
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null && !go.keepOnLoad && !go.IsDestroyed)
					DestroyNow(go);
			Application.loadedLevelName = level;
			Application.loadedLevel = index;
			Time.levelStart = Time.t;
			foreach (Component c in comps.ToArray())
				if (c.awoken && c.Live && !c.IsDestroyed && c.gameObject.InScene && c.gameObject.activeInHierarchy)
					Call(c, "OnLevelWasLoaded", index);
		}
	}
}
