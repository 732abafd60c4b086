/*
 * Serializable title and text pair, editable in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class StringsBuilder{

	public string Title;
	public string Text;
	
	
}
