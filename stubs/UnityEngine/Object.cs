// Plain stand-in for Unity's UnityEngine.Object, written for this project (not Unity's code).
// A destroyed object compares equal to null. Instantiate clones a GameObject tree the way Unity does:
// serialized fields are copied, references into the cloned tree point at the clones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int id = ++nextId;
		string m_Name;

		// Stand-in only: true once the object is destroyed.
		public bool IsDestroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }
		public int GetInstanceID () { return id; }
		public override string ToString () { return name + " (" + GetType().FullName + ")"; }

		static bool Dead (Object o) { return (object)o == null || o.IsDestroyed; }
		public static bool operator == (Object a, Object b)
		{
			if (Dead(a) || Dead(b))
				return Dead(a) && Dead(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !Dead(o); }

		public static void Destroy (Object obj, float t = 0f) { EngineLoop.QueueDestroy(obj, t); }
		public static void DestroyObject (Object obj, float t = 0f) { EngineLoop.QueueDestroy(obj, t); }
		/// <summary>
		/// allowDestroyingAssets is ignored in this stub and every object is destroyed at once,
		/// whereas Unity refuses to destroy an asset unless that flag is true.
		/// </summary>
		public static void DestroyImmediate (Object obj, bool allowDestroyingAssets = false) { EngineLoop.DestroyNow(obj); }

		public static void DontDestroyOnLoad (Object target)
		{
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			// For a child object this stub keeps the whole root tree across loads, whereas Unity
			// only accepts root GameObjects (or components on them) and otherwise warns and does
			// nothing.
			if (go != null)
				go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate (Object original) { return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Cloner.Clone(original, true, position, rotation); }
		public static T Instantiate<T> (T original) where T : Object { return (T)Cloner.Clone(original, false, Vector3.zero, Quaternion.identity); }
		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, true, position, rotation); }

		public static Object FindObjectOfType (Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType (Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in EngineLoop.SceneObjects()) {
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.components)
					if (!c.IsDestroyed && type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found.ToArray();
		}
		public static T[] FindObjectsOfType<T> () where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }
	}

	static class Cloner
	{
		static readonly Assembly stubs = typeof(Object).Assembly;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		internal static Object Clone (Object original, bool placed, Vector3 position, Quaternion rotation)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null)
				return CloneAsset(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CloneTree(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			root.transform.localPosition = placed ? position : src.transform.position;
			root.transform.localRotation = placed ? rotation : src.transform.rotation;
			foreach (KeyValuePair<Component, Component> p in pairs)
				CopyFields(p.Key, p.Value, map);
			root.SetActive(src.activeSelf);
			return map[original];
		}

		static Object CloneAsset (Object original)
		{
			// Unity copies only the serialized fields of an asset such as a ScriptableObject. This
			// stub copies every instance field by reference, including non-serialized ones, so
			// lists and other reference fields stay shared with the original.
			Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
			foreach (FieldInfo f in AllFields(original.GetType()))
				f.SetValue(copy, f.GetValue(original));
			copy.IsDestroyed = false;
			copy.name = original.name + "(Clone)";
			return copy;
		}

		static GameObject CloneTree (GameObject src, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(src.name);
			go.SetActiveQuietly(parent == null ? false : src.activeSelf);
			go.tag = src.tag;
			go.layer = src.layer;
			map[src] = go;
			Transform st = src.transform, t = go.transform;
			map[st] = t;
			if (parent != null)
				t.AttachQuietly(parent);
			t.localPosition = st.localPosition;
			t.localRotation = st.localRotation;
			t.localScale = st.localScale;
			foreach (Component c in src.components) {
				if (c is Transform || c.IsDestroyed)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				go.Attach(n);
				map[c] = n;
				pairs.Add(new KeyValuePair<Component, Component>(c, n));
			}
			for (int i = 0; i < st.childCount; i++)
				CloneTree(st.GetChild(i).gameObject, t, map, pairs);
			return go;
		}

		// Game classes: Unity's serialized fields. Stand-in classes: their whole state (they are engine objects).
		static FieldInfo[] FieldsOf (Type type)
		{
			FieldInfo[] result;
			if (fieldCache.TryGetValue(type, out result))
				return result;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type k = type; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component) && k != typeof(Object) && k != typeof(object); k = k.BaseType) {
				foreach (FieldInfo f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					if (k.Assembly == stubs || (!f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType)))
						list.Add(f);
				}
			}
			if (typeof(Behaviour).IsAssignableFrom(type))
				list.Add(typeof(Behaviour).GetField("m_Enabled", BindingFlags.Instance | BindingFlags.NonPublic));
			return fieldCache[type] = list.ToArray();
		}

		static List<FieldInfo> AllFields (Type type)
		{
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type k = type; k != null; k = k.BaseType)
				list.AddRange(k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
			return list;
		}

		static bool Serializable (Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == stubs)
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && !t.GetElementType().IsArray && Serializable(t.GetElementType());
			if (t.IsGenericType)
				return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		static void CopyFields (object from, object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in FieldsOf(from.GetType()))
				f.SetValue(to, Copy(f.GetValue(from), map, 0, f.DeclaringType.Assembly == stubs));
		}

		static object Copy (object v, Dictionary<Object, Object> map, int depth, bool shallow)
		{
			if (v == null)
				return null;
			Object o = v as Object;
			if ((object)o != null) {
				Object r;
				return map.TryGetValue(o, out r) ? r : o;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || (t.IsValueType && t.Assembly == stubs) || v is Delegate)
				return v;
			if (v is Array) {
				Array a = (Array)v;
				if (a.Rank != 1)
					return a.Clone();
				Array b = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					b.SetValue(Copy(a.GetValue(i), map, depth + 1, shallow), i);
				return b;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
				IList l = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v)
					l.Add(Copy(e, map, depth + 1, shallow));
				return l;
			}
			if (shallow || depth > 7 || t.Assembly == stubs)
				return v;
			object n = t.IsValueType ? v : (t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t));
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))
					f.SetValue(n, Copy(f.GetValue(v), map, depth + 1, false));
			return n;
		}
	}
}
