/*
 * Serializable pairing of one background texture with a list of text-line groups.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable] 
public class PrologueSlidersBuilder  {

	public Texture2D BgTexture;
	public List<PrologueSliderTextBuilder> Texters= new List<PrologueSliderTextBuilder>();
}
