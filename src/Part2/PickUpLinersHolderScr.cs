/*
 * Holds an inspector-editable list of entries, each pairing an item string with up to four text
 * lines.
 */
using UnityEngine;
using System.Collections.Generic;

public class PickUpLinersHolderScr : MonoBehaviour
{
	public List<PickUpLinesBuilder> Lines=new List<PickUpLinesBuilder>();
}

[System.Serializable]
public class PickUpLinesBuilder
{
	public string Item;
	public string Liner1;
	public string Liner2;
	public string Liner3;
	public string Liner4;
}
