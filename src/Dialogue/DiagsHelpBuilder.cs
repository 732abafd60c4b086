/*
 * Serializable record pairing a target name and a help icon rectangle with letter sounds.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DiagsHelpBuilder 
{
	public string TargetName;
	public Rect HelpIconRect;
	
	public List<AbcSoundArray>LetterSounds = new List<AbcSoundArray>();
}
