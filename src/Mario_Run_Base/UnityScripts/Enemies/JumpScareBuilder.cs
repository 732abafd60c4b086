/*
 * Serializable data holding a scare's name, sound clip and image set.
 */
using UnityEngine;

[System.Serializable]
public class JumpScareBuilder 
{
	public string ScareName;
	public AudioClip ScareSound;
	public Texture2D[] ScareImages;
	public JumpScareBuilder()
	{
	}
}
