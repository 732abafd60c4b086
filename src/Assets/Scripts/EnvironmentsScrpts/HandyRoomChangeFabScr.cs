/*
 * Replays a pooled light-and-particle effect on each enable, resetting the light to LughtIntent,
 * and returns it to ObjectPool once the light has faded and the particles finished.
 */
using UnityEngine;

public class HandyRoomChangeFabScr : MonoBehaviour 
{
		
	
	public float LughtIntent;
	void OnEnable () 
	{
		GetComponent<AttackLightKiller2>().enabled =false;
		light.enabled =false;
		light.intensity = LughtIntent;
		light.enabled =true;
		particleSystem.Play ();
		GetComponent<AttackLightKiller2>().enabled =true;
	}
	
	void Update () 
	{
		if(light.intensity <=0)
		{
			if (particleSystem.IsAlive() ==false) 
			{
				ObjectPool.Recycle (
                    transform
                );
			}
		}
	}
}
