/*
 * At start, turns off the PlatformScript and collider on every active object tagged Platform, each
 * of which must have a PlatformScript.
 */
using UnityEngine;

public class PlatformsDisablerOnStarScript : MonoBehaviour {

	void Start ()
	{	
		GameObject[] Platters=GameObject.FindGameObjectsWithTag("Platform");
		for(int i=0;i<Platters.Length;i++)
		{
			Platters[i].GetComponent<PlatformScript>().enabled=false;
			Platters[i].collider.enabled=false;
		}
	}
	
	void Update ()
	{
		
	}
}
