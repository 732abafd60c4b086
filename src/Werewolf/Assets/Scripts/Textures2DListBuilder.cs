/*
 * Inspector-editable record of a word, two texture arrays and a size rectangle.
 */
using UnityEngine;

[System.Serializable]
public class Textures2DListBuilder 
{
	public string Words;
	public Texture2D[] UpperTextures;
	public Texture2D[] LowerTextures;
	public Rect WordSizeRect;
}
