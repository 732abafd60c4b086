/*
 * A serializable pair that links a Letter string to an AudioClip.
 */
using UnityEngine;

[System.Serializable]
public class AbcSoundArray
{
	public string Letter;
	public AudioClip Sound;
}
