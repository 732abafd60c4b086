/*
 * Inspector-editable bundle of a named text with its GUI style and rectangle.
 */
using UnityEngine;

[System.Serializable]
public class TextAndRectBuilder 
{
	public string ParamName;
	public string ParamText;
	public GUIStyle TextStyle;
	public Rect DrawRect;
}
