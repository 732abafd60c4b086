/*
 * Serializable item record with fields that several constructor overloads fill. Every named
 * overload loads its icon from Resources at "Item Icons/" plus the item name. Only the
 * ten-argument overload also loads "Item Prefabs/" plus the name and leaves ItemValue3 and
 * ItemValue4 at zero. The parameterless overload only sets ItemID to 99999. Resources.Load returns
 * null when no asset matches, so a misspelled name leaves ItemIcon or ItemPrefab null.
 */
using UnityEngine;

[System.Serializable]
public class ItemAspects
{
	//fields.
	public string ItemName;
	public int ItemID;
	public string ItemDescription;
	public Texture2D ItemIcon;
	public Component ItemPrefab;
	public int ItemValue1;
	public int ItemValue2;
	public int ItemValue3;
	public int ItemValue4;
	public string PickUpLine1;
	public string PickUpLine2;
	public string PickUpLine3;
	public string PickUpLine4;
	public enum ItemType
	{
		Weapon,
		Equipment,
		Consumable,
		QuestItem,
		KeyItem,
		Cocktail,
		Salsa,
		Chilli,
	}
	public ItemType TypeOfItem;
	
	//Constructor.
	public ItemAspects (string Name, int ID, string Decription, int Value1, int Value2, ItemType Type, string Liner1, string Liner2, string Liner3, string Liner4)
	{
		ItemName = Name;
		ItemID = ID;
		ItemDescription = Decription; 
		ItemValue1 = Value1;
		ItemValue2 = Value2;
		PickUpLine1 = Liner1;
		PickUpLine2 = Liner2;
		PickUpLine3 = Liner3;
		PickUpLine4 = Liner4;
		TypeOfItem = Type;
		
		// For example, Name "Rope" loads the texture at "Item Icons/Rope".
		ItemIcon = Resources.Load <Texture2D> ("Item Icons/" + Name);
		
		ItemPrefab = Resources.Load <Component> ("Item Prefabs/" + Name);
	}
	
	/// <summary>
	/// Leaves all four pickup lines null and ItemPrefab unset.
	/// </summary>
	public ItemAspects (string Name, int ID, string Decription, int Value1, int Value2, int Value3, int Value4, ItemType Type)
	{
		ItemName = Name;
		ItemID = ID;
		ItemDescription = Decription; 
		ItemValue1 = Value1;
		ItemValue2 = Value2;
		ItemValue3 = Value3;
		ItemValue4 = Value4;
		TypeOfItem = Type;
		
		ItemIcon = Resources.Load <Texture2D> ("Item Icons/" + Name);
		
	}
	
	public ItemAspects (string Name, int ID, string Decription, int Value1, int Value2, int Value3, int Value4, ItemType Type, string Liner1, string Liner2, string Liner3, string Liner4)
	{
		ItemName = Name;
		ItemID = ID;
		ItemDescription = Decription; 
		ItemValue1 = Value1;
		ItemValue2 = Value2;
		ItemValue3 = Value3;
		ItemValue4 = Value4;
		PickUpLine1 = Liner1;
		PickUpLine2 = Liner2;
		PickUpLine3 = Liner3;
		PickUpLine4 = Liner4;
		TypeOfItem = Type;
		
		ItemIcon = Resources.Load <Texture2D> ("Item Icons/" + Name);
		
	}
	
	
	/// <summary>
	/// Every field other than ItemID keeps its default, including a null name and icon.
	/// </summary>
	public ItemAspects ()
	{
		ItemID = 99999;
	}
}
