/*
 * While enabled, Update spawns a pooled PlatFab at a random point in the MinPos to MaxPos box each
 * time the random delay runs out. It remembers every spawn, and ClearPlatsM recycles them all and
 * empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class DialogPlatsSpawnerScr : MonoBehaviour
{
	//Spawns dialog platforms every MinTime to MaxTime seconds inside the box of MinPos and MaxPos, while enabled.
	public Component PlatFab;
	public float MinTime, MaxTime;
	public Vector3 MinPos, MaxPos;
	private float NextTime;
	private List<Component> Spawned = new List<Component>();

	void OnEnable()
	{
		ObjectPool.CreatePool(PlatFab);
		// Unity's float Random.Range includes both ends, so MinTime equal to MaxTime gives a fixed
		// period.
		NextTime = Time.time + Random.Range(MinTime, MaxTime);
	}

	void Update()
	{
		if (Time.time > NextTime)
		{
			Vector3 Pooser = new Vector3(Random.Range(MinPos.x, MaxPos.x), Random.Range(MinPos.y, MaxPos.y), Random.Range(MinPos.z, MaxPos.z));
			Spawned.Add(ObjectPool.Spawn(PlatFab, Pooser));
			NextTime = Time.time + Random.Range(MinTime, MaxTime);
		}
	}

	public void ClearPlatsM()
	{
		foreach (Component Plat in Spawned)
		{
			if (Plat != null)
			{
				ObjectPool.Recycle(Plat.transform);
			}
		}
		Spawned.Clear();
	}
}
