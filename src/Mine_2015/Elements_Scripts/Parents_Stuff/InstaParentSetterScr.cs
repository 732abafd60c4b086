/*
 * On each enable, detaches the object, then parents it under the Item Database spawner's Parenter
 * when both exist.
 */
using UnityEngine;

public class InstaParentSetterScr : MonoBehaviour 
{

	void OnEnable ()
	{
		transform.parent = null;
		
		if (GameObject.FindWithTag ("Item Database").GetComponent <NumberersSpawnerScr> ())
		{
			NumberersSpawnerScr Spawner = GameObject.FindWithTag ("Item Database").GetComponent <NumberersSpawnerScr> ();
			
			if (Spawner.Parenter != null)
			{
				transform.parent = Spawner.Parenter.transform;
			}
		}
	}
}
