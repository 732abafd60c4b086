/*
 * Keeps inactive copies of prefabs for reuse, keyed by the prefab's GameObject. Spawn takes the
 * oldest waiting instance, or instantiates a new one and records its prefab in Owners. Recycle
 * deactivates an instance and queues it again, and destroys any object that Owners doesn't know.
 * Every Spawn overload creates the pool first, so calling CreatePool beforehand is optional. Both
 * maps are static and live beyond any one scene.
 */
using UnityEngine;
using System.Collections.Generic;

public static class ObjectPool
{
	//the pooled instances of each prefab, the inactive ones waiting in its list
	static Dictionary<GameObject, List<Component>> Pools = new Dictionary<GameObject, List<Component>>();
	//every instance the pools made, with the prefab it came from
	static Dictionary<GameObject, GameObject> Owners = new Dictionary<GameObject, GameObject>();
	
	public static void CreatePool<T>(T prefab) where T : Component
	{
		if (prefab != null && !Pools.ContainsKey(prefab.gameObject))
		{
			Pools.Add(prefab.gameObject, new List<Component>());
		}
	}
	
	public static T Spawn<T>(T prefab) where T : Component
	{
		return Spawn(prefab, prefab.transform.position, prefab.transform.rotation);
	}
	
	public static T Spawn<T>(T prefab, Vector3 position) where T : Component
	{
		return Spawn(prefab, position, prefab.transform.rotation);
	}
	
	public static T Spawn<T>(T prefab, Vector3 position, Quaternion rotation) where T : Component
	{
		CreatePool(prefab);
		List<Component> Waiting = Pools[prefab.gameObject];
		
		while (Waiting.Count > 0)
		{
			Component Pooled = Waiting[0];
			Waiting.RemoveAt(0);
			
			//destroyed on the way (a scene change), forget it
			if (Pooled == null)
			{
				continue;
			}
			
			Pooled.transform.parent = null;
			Pooled.transform.position = position;
			Pooled.transform.rotation = rotation;
			Pooled.gameObject.SetActive(true);
			// The waiting lists hold Transforms, since Recycle adds obj.transform, so the
			// component of the prefab's type is looked up again here.
			return (T)Pooled.GetComponent(prefab.GetType());
		}
		
		T Made = (T)Object.Instantiate(prefab, position, rotation);
		Owners[Made.gameObject] = prefab.gameObject;
		if (!Made.gameObject.activeSelf)
		{
			Made.gameObject.SetActive(true);
		}
		return Made;
	}
	
	public static void Recycle<T>(T obj) where T : Component
	{
		if (obj == null)
		{
			return;
		}
		
		GameObject Prefab;
		if (Owners.TryGetValue(obj.gameObject, out Prefab) && Pools.ContainsKey(Prefab))
		{
			List<Component> Waiting = Pools[Prefab];
			// The Contains check keeps a second Recycle of the same object from queueing it twice.
			if (!Waiting.Contains(obj.transform))
			{
				Waiting.Add(obj.transform);
			}
			obj.gameObject.SetActive(false);
		}
		else
		{
			//not made by a pool
			Object.Destroy(obj.gameObject);
		}
	}
}
