/*
 * Every frame sets each assigned audio source's volume to one tenth of the stored SFXVolume
 * preference, so changes to the setting apply while the object runs.
 */
using UnityEngine;



public class MultiVolumeSetter : MonoBehaviour
{
    public AudioSource Source1;
    public AudioSource Source2;
    public AudioSource Source3;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (Source1 != null)
        {
            // An SFXVolume of 5 gives a volume of 0.5; a missing key reads as 0 and mutes the
            // source.
            Source1.volume = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
        }

        if(Source2 != null)
        {
            Source2.volume = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
        }

        if(Source3 !=  null)
        {
            Source3.volume = 0.1f * PlayerPrefs.GetFloat("SFXVolume");
        }
    }
}
