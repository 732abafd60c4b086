/*
 * Serializable pairing of an integer and a flag for inspector lists.
 */
using UnityEngine;

[System.Serializable]
public class IntAndBoolsBuilder 
{
	public int NumberHolder;
	public bool Booler;
}
