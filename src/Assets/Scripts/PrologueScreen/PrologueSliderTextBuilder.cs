/*
 * Serializable container holding an array of text lines, editable in the inspector.
 */
using UnityEngine;

[System.Serializable] 
public class PrologueSliderTextBuilder  {

	public string[] TextLines;
}
