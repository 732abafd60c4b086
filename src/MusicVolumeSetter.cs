/*
 * On Awake, sets the audio source to a tenth of the stored music volume, so a stored 5 gives 0.5,
 * then disables itself.
 */
using UnityEngine;

public class MusicVolumeSetter : MonoBehaviour
{
    void Awake()
    {
        GetComponent<AudioSource>().volume = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
        enabled = false;
    }

    void Update()
    {

    }
}
