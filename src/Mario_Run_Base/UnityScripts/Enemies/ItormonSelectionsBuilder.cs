/*
 * Serializable data pairing a selection name and its sprite names with a SelectionsEnums value.
 */
using UnityEngine;

[System.Serializable]
public class ItormonSelectionsBuilder 
{
	public string SelectionName;
	public string[] SelectionSprites;
	public ItormonIconsManagerScr.SelectionsEnums Selection;
	public ItormonSelectionsBuilder()
	{
	}
}
