/*
 * Serializable name and integer pair for inspector-edited lists.
 */
using UnityEngine;

[System.Serializable]
public class IntsBuilder
{
	public string Name;
	public int Value;	
}
