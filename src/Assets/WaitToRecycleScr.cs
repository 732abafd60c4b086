/*
 * Plays a pooled particle effect and returns it to ObjectPool once RecycleTime seconds have passed
 * since it was enabled.
 */
using UnityEngine;
using System.Collections;

public class WaitToRecycleScr : MonoBehaviour
{
	public float RecycleTime;
	
	float MaxTimer;
	
	#region    Unity Methods
	void OnEnable()
	{
		particleSystem.Play();
		
		// The deadline is set on each enable, so reused instances start their count again.
		MaxTimer = RecycleTime + Time.time;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(Time.time > MaxTimer )
		{
			ObjectPool.Recycle<Transform>(transform);
		}
	}
	#endregion Unity Methods
	
	IEnumerator WaiterToRecyclerR()
	{
		yield return new WaitForSeconds(RecycleTime);
		
		ObjectPool.Recycle<WaitToRecycleScr>(this);
	}
}
