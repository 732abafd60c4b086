/*
 * Serializable record pairing a name with a texture and a screen Rect.
 */
using UnityEngine;

[System.Serializable]
public class IconAndRectBuild
{
	public string Name;
	public Texture2D Texturer;
	public Rect Recter;
}
