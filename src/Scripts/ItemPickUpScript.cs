/*
 * An item collected on trigger or collision contact with a Player-tagged object. If the inventory
 * has room, it adds ItemID, optionally writes the PlayerPrefs value and plays the sound. It then
 * hands itself to ObjectPool.Recycle, which destroys it when no pool made it.
 */
using UnityEngine;

public class ItemPickUpScript : MonoBehaviour
{
	public int ItemID;
	
	public bool SetsPref;
	public PrefsBuilderScript Preffer = new PrefsBuilderScript(string.Empty, 0);
	
	public AudioClip PickUpSound;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnTriggerEnter (Collider Detektor)
	{
		PickM(Detektor.gameObject);
	}
	
	void OnCollisionEnter (Collision Detektor)
	{
		PickM(Detektor.gameObject);
	}
	
	void PickM (GameObject Picker)
	{
		if (Picker.tag != "Player")
		{
			return;
		}
		
		PlayerInventory Inv = Picker.GetComponent<PlayerInventory>();
		if (Inv.Inventory.Count >= Inv.MaxItemsPosible)
		{
			return;
		}
		
		Inv.InventoryAdderMethod(ItemID);
		if (SetsPref)
		{
			PlayerPrefs.SetInt(Preffer.PrefName, Preffer.PrefValue);
		}
		if (PickUpSound != null)
		{
			Trackingtong.PlayOneShotOnSecondary(PickUpSound);
		}
		ObjectPool.Recycle(transform);
	}
}
