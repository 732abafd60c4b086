using UnityEngine;
using System.Collections.Generic;

public class ItemDatabase : MonoBehaviour
{
	//every item of the game, its index is its ItemID
	public List<ItemAspects> ItemsCompendium = new List<ItemAspects>();
	
	//the lines the pick up liners FAB reads when it's enabled
	public string Liner1;
	public string Liner2;
	public string Liner3;
	public string Liner4;
	
	public Component PickUpLinersFab;
	
	void Start ()
	{
		if (PickUpLinersFab != null)
		{
			ObjectPool.CreatePool(PickUpLinersFab);
		}
	}
	
	//Shows the pick up lines of the item, if it has any
	public void SpawnPickIfCan (int Id)
	{
		if (PickUpLinersFab == null || Id < 0 || Id >= ItemsCompendium.Count)
		{
			return;
		}
		
		ItemAspects Item = ItemsCompendium[Id];
		if (string.IsNullOrEmpty(Item.PickUpLine1))
		{
			return;
		}
		
		Liner1 = Item.PickUpLine1;
		Liner2 = Item.PickUpLine2 ?? string.Empty;
		Liner3 = Item.PickUpLine3 ?? string.Empty;
		Liner4 = Item.PickUpLine4 ?? string.Empty;
		
		ObjectPool.Spawn(PickUpLinersFab);
	}
}
