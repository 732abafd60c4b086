/*
 * A serializable pair of a name and an audio clip. The arena scripts keep these in lists and read
 * the clips by index, not by ClipName.
 */
using UnityEngine;

[System.Serializable]
public class AudioClipsBuilder
{
	public string ClipName;
	public AudioClip Clip;
}
