/*
 * Each time this object is enabled, it sets the tagged music box's scene type and then deactivates
 * itself. Normal starts the secondary source in step with the main audio. Muted stops that source
 * and clears its detector's Beated flag.
 */
using UnityEngine;

public class SingleMusicBoxSwitcher : MonoBehaviour
{

	public MusicBoxScript.SceneTypes SwitchTo;
	
	
	// Use this for initialization
	void OnEnable () {
		MusicBoxScript MandoliOrgiaScr = GameObject.FindGameObjectWithTag ("MusicBox").GetComponent<MusicBoxScript> ();
		MandoliOrgiaScr.SceneType = SwitchTo;

		switch(SwitchTo)
		{
		case MusicBoxScript.SceneTypes.Normal:
			MandoliOrgiaScr.BeatSoul.Play();
			// Copying the main source's sample position after Play lines the two tracks up.
			MandoliOrgiaScr.BeatSoul.timeSamples = MandoliOrgiaScr.audio.timeSamples;
			break;
		case MusicBoxScript.SceneTypes.Muted:
			MandoliOrgiaScr.BeatSoul.Stop();
			MandoliOrgiaScr.BeatSoul.GetComponent<SpectrumDetektor>().Beated = false;
			break;
		}
		



		gameObject.SetActive (false);
	}
}
