/*
 * Sets the TakenByGhost PlayerPrefs flag to 1 whenever an object tagged Player enters this
 * trigger.
 */
using UnityEngine;

public class SetTakenGhostTrigger : MonoBehaviour 
{
	void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			PlayerPrefs.SetInt("TakenByGhost", 1);
		}
	}
}
