/*
 * Once a Player-tagged object exists, this deactivates the pickup if that player's inventory
 * already holds its ItemID, then disables itself so the check runs once.
 */
using UnityEngine;

public class CheckIfInInvDisabler : MonoBehaviour 
{
	void Update () 
	{
		CheckM();
	}
	
	void CheckM()
	{
		if(GameObject.FindWithTag("Player"))
		{
			PlayerInventory Scropper = GameObject.FindWithTag("Player").GetComponent<PlayerInventory>();
			int IDD = GetComponent<ItemPickUpScript>().ItemID;
			
			foreach(ItemAspects Neo in Scropper.Inventory)
			{
				if(Neo.ItemID == IDD)
				{
					gameObject.SetActive(false);
				}
			}
			
			enabled = false;
		}
	}
}
