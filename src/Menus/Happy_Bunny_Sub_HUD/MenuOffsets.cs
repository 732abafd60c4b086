/*
 * Serializable pair holding a name string and an integer value.
 */
using UnityEngine;

[System.Serializable]
public class MenuOffsets 
{
	public	string Offset;
	public	int Value;
	void ValueFiller (string name, int number)
	{
		Offset = name;
		Value = number;
	}	
}
