// Plain stand-in for Unity's Component, written for this project (not Unity's code).
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		// Set by GameObject.AddComponent before Awake.
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;

		public Transform transform { get { return gameObject != null ? gameObject.transform : null; } }
		public override string name {
			get { return gameObject != null ? gameObject.name : base.name; }
			set { if (gameObject != null) gameObject.name = value; else base.name = value; }
		}
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		/// <summary>
		/// This is only a string comparison, so a tag that is not defined gives false here, while
		/// Unity reports an error for it.
		/// </summary>
		public bool CompareTag (string tag) { return gameObject.tag == tag; }

		// Whether the loop sends frame messages to it (Behaviour: its enabled flag).
		internal virtual bool Live { get { return true; } }

		public Component GetComponent (Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T> () { return gameObject.GetComponent<T>(); }
		public Component GetComponent (string type) { return gameObject.GetComponent(type); }
		public Component[] GetComponents (Type type) { return gameObject.GetComponents(type); }
		public T[] GetComponents<T> () { return gameObject.GetComponents<T>(); }
		public Component GetComponentInChildren (Type type, bool includeInactive = false) { return gameObject.GetComponentInChildren(type, includeInactive); }
		public T GetComponentInChildren<T> (bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren (Type type, bool includeInactive = false) { return gameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T> (bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
		public Component GetComponentInParent (Type type) { return gameObject.GetComponentInParent(type); }
		public T GetComponentInParent<T> () { return gameObject.GetComponentInParent<T>(); }
		public T[] GetComponentsInParent<T> (bool includeInactive = false) { return gameObject.GetComponentsInParent<T>(includeInactive); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage(methodName, value, options); }
		public void SendMessage (string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, null, options); }
		public void SendMessageUpwards (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessageUpwards(methodName, value, options); }
		public void BroadcastMessage (string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.BroadcastMessage(methodName, parameter, options); }
		public void BroadcastMessage (string methodName, SendMessageOptions options) { gameObject.BroadcastMessage(methodName, null, options); }
	}

	public class Behaviour : Component
	{
		bool m_Enabled = true;

		public bool enabled {
			get { return m_Enabled; }
			set {
				if (m_Enabled == value)
					return;
				m_Enabled = value;
				if (awoken && gameObject != null && gameObject.InScene && gameObject.activeInHierarchy)
					EngineLoop.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		public bool isActiveAndEnabled { get { return m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }
		internal override bool Live { get { return m_Enabled; } }
	}
}
