/*
 * Holds a serializable string and an X/Y offset pair that can be edited in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class GuiXYoffsets {
	public string Objecto;
	public float OffsetX, OffsetY;
}
