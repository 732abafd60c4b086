/*
 * Keeps the OnIce flag on the player's Explore_Movement true while a "Player"-tagged collider is
 * inside this trigger, and clears it when that collider leaves.
 */
using UnityEngine;

public class PlayerOnIceTrigger : MonoBehaviour 
{
	
	
	
	private void OnTriggerEnter(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player") 
		{
			Detektor.gameObject.GetComponent<Explore_Movement>().OnIce = true;
		}
	}
	
	private void OnTriggerStay(Collider Detektor)
	{
		// Sets the flag again if something cleared it while the player is still inside, such as
		// another ice trigger's exit.
		if (Detektor.gameObject.tag == "Player" && Detektor.gameObject.GetComponent<Explore_Movement>().OnIce == false) 
		{
			Detektor.gameObject.GetComponent<Explore_Movement>().OnIce = true;
		}
	}

	private void OnTriggerExit(Collider Detektor)
	{
		if (Detektor.gameObject.tag == "Player") 
		{
			Detektor.gameObject.GetComponent<Explore_Movement>().OnIce = false;
		}
	}
	
	
}
