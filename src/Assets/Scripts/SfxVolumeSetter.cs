using UnityEngine;

public class SfxVolumeSetter : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		// The stored value is scaled by 0.1, so a saved 5 gives 0.5. A missing key reads as 0 and
		// mutes the source.
		audio.volume = 0.1F*PlayerPrefs.GetFloat("SFXVolume");
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
