using UnityEngine;

public class SfxVolumesSetter : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// Applies the same scaled volume once to every AudioSource on this object.
		AudioSource[] Audies = GetComponents<AudioSource>();
		foreach(AudioSource Audie in Audies)
		{
			Audie.volume = 0.1F*PlayerPrefs.GetFloat("SFXVolume");
		}
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
