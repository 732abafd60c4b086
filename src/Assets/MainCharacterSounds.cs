/*
 * A serializable wrapper that holds one AudioClip.
 */
using UnityEngine;

[System.Serializable]
public class MainCharacterSounds
{
	public AudioClip Clip;
}
