/*
 * Serializable named list of IntsBuilder entries, editable in the inspector.
 */
using UnityEngine;
using System.Collections.Generic;


[System.Serializable]
public class IntArraysBuilder 
{
	public string ArrayName;
	
	public List <IntsBuilder> Array = new List <IntsBuilder>();
}
