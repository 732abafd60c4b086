/*
 * Sets this object's audio volume every frame from the saved volume settings, in one of three
 * modes chosen by TyperOf. It either follows the music box's volume, eases toward the full effects
 * level, or moves opposite to the music volume.
 */
using UnityEngine;

public class RelativeSfxVolScr : MonoBehaviour
{
  public enum Typers
  {
        MusicMaker, NormalMaker, MusicInverser
  }

    MusicBoxScript MuscBoxer;
    private float MaxMuscVol;
    private float MaxSfxVol;
    public Typers TyperOf;

    void Start()
    {
        MuscBoxer = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();

        // Both saved settings are scaled by 0.1, so a stored value of 10 gives a maximum of 1.
        MaxMuscVol = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
        MaxSfxVol = 0.1f* PlayerPrefs.GetFloat("SFXVolume");

    }
	
	// Update is called once per frame
    void Update()
	{
        switch (TyperOf)
        {
            case Typers.MusicMaker:
                {
                    // Music volume is mapped onto the effects range; for example, MaxMuscVol 0.8,
                    // MaxSfxVol 0.5 and music at 0.4 give halfway, so 0.25.
                    audio.volume = Mathf.Lerp(0f, MaxSfxVol, Mathf.InverseLerp(0f, MaxMuscVol, MuscBoxer.audio.volume));
                }
            break;

            case Typers.NormalMaker:
                {
                    // Each frame closes one percent of the remaining gap to the full effects
                    // level.
                    audio.volume = Mathf.Lerp(audio.volume, MaxSfxVol, 0.01f);
                }
                break;

            case Typers.MusicInverser:
                {
                if (MuscBoxer.SceneType != MusicBoxScript.SceneTypes.Starting)
                {
                    // The inverse mapping: silent music gives full effects volume, and music at
                    // MaxMuscVol gives zero. During the Starting scene type the volume is held at
                    // zero.
                    audio.volume = Mathf.Lerp(0f, MaxSfxVol, Mathf.InverseLerp(MaxMuscVol, 0f, MuscBoxer.audio.volume));
                }
                else
                {
                    audio.volume = 0f;
                }
                }
                break;

        }
    }
}
