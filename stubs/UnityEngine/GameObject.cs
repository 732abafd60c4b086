// Plain stand-in for Unity's GameObject and LayerMask, written for this project (not Unity's code).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isAsset, keepOnLoad;
		bool m_Active = true;
		readonly Transform m_Transform;

		public string tag = "Untagged";
		/// <summary>
		/// Any int is kept here, whereas Unity logs an error for a layer outside 0 to 31.
		/// </summary>
		public int layer;
		public bool isStatic;

		public GameObject () : this("New Game Object") { }
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			m_Transform = new Transform();
			Attach(m_Transform);
			EngineLoop.objects.Add(this);
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return m_Transform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return m_Active; } }
		public bool activeInHierarchy { get { return m_Active && !IsDestroyed && (m_Transform.parent == null || m_Transform.parent.gameObject.activeInHierarchy); } }
		internal bool InScene { get { return !isAsset && !IsDestroyed; } }

		public void SetActive (bool value)
		{
			if (value == m_Active)
				return;
			bool was = activeInHierarchy;
			m_Active = value;
			EngineLoop.HierarchyChanged(this, was);
		}
		internal void SetActiveQuietly (bool value) { m_Active = value; }

		/// <summary>
		/// A plain string compare here, so a tag that is not defined just gives false; Unity
		/// reports an error for an undefined tag.
		/// </summary>
		public bool CompareTag (string tag) { return this.tag == tag; }

		internal void Attach (Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (!(c is Transform))
				EngineLoop.comps.Add(c);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent (string className)
		{
			foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in a.GetTypes())
					if (t.Name == className && typeof(Component).IsAssignableFrom(t))
						return AddComponent(t);
			Debug.LogError("AddComponent: class '" + className + "' not found");
			return null;
		}
		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in new Type[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (req != null && GetComponent(req) == null)
						AddComponent(req);
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			if (InScene && activeInHierarchy)
				EngineLoop.Wake(c);
			return c;
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.IsDestroyed)
					return c;
			return null;
		}
		public T GetComponent<T> () { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent (string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type && !c.IsDestroyed)
						return c;
			return null;
		}
		public Component[] GetComponents (Type type)
		{
			List<Component> list = new List<Component>();
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.IsDestroyed)
					list.Add(c);
			return list.ToArray();
		}
		public T[] GetComponents<T> () { return Array.ConvertAll(GetComponents(typeof(T)), c => (T)(object)c); }

		void Collect (Type type, bool includeInactive, List<Component> into, bool first)
		{
			if (!includeInactive && !activeInHierarchy)
				return;
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && !c.IsDestroyed) {
					into.Add(c);
					if (first)
						return;
				}
			}
			for (int i = 0; i < m_Transform.childCount && !(first && into.Count > 0); i++)
				m_Transform.GetChild(i).gameObject.Collect(type, includeInactive, into, first);
		}
		public Component GetComponentInChildren (Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			Collect(type, includeInactive, list, true);
			return list.Count > 0 ? list[0] : null;
		}
		public T GetComponentInChildren<T> (bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInChildren (Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			Collect(type, includeInactive, list, false);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return Array.ConvertAll(GetComponentsInChildren(typeof(T), includeInactive), c => (T)(object)c); }
		public Component[] GetComponentsInParent (Type type, bool includeInactive = false)
		{
			List<Component> list = new List<Component>();
			for (Transform t = m_Transform; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy)
					list.AddRange(t.gameObject.GetComponents(type));
			return list.ToArray();
		}
		public T[] GetComponentsInParent<T> (bool includeInactive = false) { return Array.ConvertAll(GetComponentsInParent(typeof(T), includeInactive), c => (T)(object)c); }
		public Component GetComponentInParent (Type type)
		{
			Component[] all = GetComponentsInParent(type);
			return all.Length > 0 ? all[0] : null;
		}
		public T GetComponentInParent<T> () { return (T)(object)GetComponentInParent(typeof(T)); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!EngineLoop.SendTo(this, methodName, value) && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessageUpwards (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			for (Transform t = m_Transform; t != null; t = t.parent)
				found |= EngineLoop.SendTo(t.gameObject, methodName, value);
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage (string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!Broadcast(methodName, parameter) && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage (string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		bool Broadcast (string methodName, object parameter)
		{
			if (!activeInHierarchy)
				return false;
			bool found = EngineLoop.SendTo(this, methodName, parameter);
			foreach (Transform child in m_Transform)
				found |= child.gameObject.Broadcast(methodName, parameter);
			return found;
		}

		public static GameObject Find (string name)
		{
			if (name == null)
				return null;
			string[] parts = name.Split('/');
			bool rooted = name.StartsWith("/");
			string first = rooted ? parts[1] : parts[0];
			string rest = string.Join("/", parts, rooted ? 2 : 1, parts.Length - (rooted ? 2 : 1));
			foreach (GameObject go in EngineLoop.SceneObjects()) {
				if (go.name != first || (rooted && go.transform.parent != null))
					continue;
				Transform t = rest.Length == 0 ? go.transform : go.transform.Find(rest);
				if (t != null && t.gameObject.activeInHierarchy)
					return t.gameObject;
			}
			return null;
		}
		/// <summary>
		/// Any string is matched here, so a tag that is not defined just gives null; Unity throws a
		/// UnityException for it.
		/// </summary>
		public static GameObject FindWithTag (string tag)
		{
			foreach (GameObject go in EngineLoop.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy)
					return go;
			return null;
		}
		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag (string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in EngineLoop.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy)
					list.Add(go);
			return list.ToArray();
		}
	}

	public struct LayerMask
	{
		// Stand-in only: the project's layer names (Unity's built-in ones preset).
		public static readonly string[] Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int (LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask (int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		public static int NameToLayer (string layerName)
		{
			int i = Array.IndexOf(Names, layerName);
			return string.IsNullOrEmpty(layerName) ? -1 : i;
		}
		public static string LayerToName (int layer) { return layer >= 0 && layer < 32 ? Names[layer] : ""; }
		public static int GetMask (params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames) {
				int l = NameToLayer(n);
				if (l >= 0)
					mask |= 1 << l;
			}
			return mask;
		}
	}
}
