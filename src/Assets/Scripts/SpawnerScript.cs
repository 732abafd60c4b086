/*
 * Keeps the scene stocked with pooled copies of Prefab, spawning at most one per frame at a random
 * point in the min/max box.
 */
using UnityEngine;

public class SpawnerScript : MonoBehaviour
{
	public Component Prefab;
	
	public int MaxItems;
	
	public GameObject[] Counter;
		
	public float MinXSpawn;
	public float MaxXSpawn;
	public float MinYSpawn;
	public float MaxYSpawn;
	public float MinZSpawn;
	public float MaxZSpawn;
	
	void Start()
	{
		ObjectPool.CreatePool(Prefab);
	}
	
	void Update()
	{
		// Counts every object tagged ForestLeaves, including any not spawned by this script,
		// against MaxItems.
		Counter = GameObject.FindGameObjectsWithTag("ForestLeaves");
		int Sizor = Counter.Length;
		
		if (Sizor < MaxItems)
		{
			ObjectPool.Spawn(Prefab, 
							 new Vector3(Random.Range(MinXSpawn, MaxXSpawn),
						    	Random.Range(MinYSpawn, MaxYSpawn),
						    	Random.Range(MinZSpawn, MaxZSpawn))
						   );
		}
	}
}
