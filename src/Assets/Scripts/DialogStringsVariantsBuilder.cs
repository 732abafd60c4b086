/*
 * Serializable entry: an Occurrence string with its keyboard and controller replacements.
 */
using UnityEngine;

[System.Serializable]
public class DialogStringsVariantsBuilder
{
	public string Occurrence;
	public string KeyboardSwitch;
	public string ControllerSwitch;
}
