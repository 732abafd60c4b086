/*
 * Serializable data holder pairing an icon texture and rect with text lines and their base rect.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseGUiBuilderScr
{
	public Texture2D DrawIcon;
	public Rect IconRect;
	
	public string[] Lines;
	public Rect LinesBaseRect;


}
