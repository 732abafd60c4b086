using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Throws a random prefab from ThrashFabs at random intervals. [0] next throw, [1] last throw, [2]
/// now, [3]/[4] interval range.
/// </summary>
public class TrullasGarbageObjtScr : MonoBehaviour
{
	// Array of Garbage to use
	public Component[] ThrashFabs;
	
	// To contain variables
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	// All array elementes must dedicate to their own pool on start, because there will be more than 1 object
	void Start ()
	{
		// Just make sure there are objects in the array, no empty array check out
		if (ThrashFabs.Length > 0)
		{
			// Making objects to store, with their own pools
			for (int i = 0; i < ThrashFabs.Length; i++)
			{
				if (ThrashFabs[i] != null)
				{
					// Spawn needs a pool per prefab. Null slots get none.
					ObjectPool.CreatePool<Component>(ThrashFabs[i]);
				}
			}
		}
	}
	
	// Updating and reproducing with random times between each other
	void Update ()
	{
		Values[2].ParamValue = Time.time;
		
		// After a throw at time 10 with range 1..3, the next falls between 11 and 13.
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			if (ThrashFabs.Length > 0)
			{
				// Selecting a random object in the array
				int Randomer = Random.Range(0, ThrashFabs.Length);
				
				// A null slot skips this throw, but the next one is still scheduled.
				if (ThrashFabs[Randomer] != null)
				{
					ObjectPool.Spawn(ThrashFabs[Randomer], transform.position);
				}	
			}
			
			// Making current time as new throwing time
			Values[1].ParamValue = Values[2].ParamValue;
			
			// Making another throw point with new random time
			Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
		}
	}// End of Update Method
}// End of Script
