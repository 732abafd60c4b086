/*
 * On enable, either shuts the save booth down (dialog manager, collider and animator off, sprite
 * set to "secretary brb") while a camera countdown is running or has finished, or otherwise
 * deactivates its own object.
 */
using UnityEngine;

public class VolcanoSaveDisabler : MonoBehaviour {
	
	public GameObject SaveBooth;

	void OnEnable ()
	{
		if(PlayerPrefs.GetFloat("CameraCountdownVal") > 0)
		{
			BoothDisablerM();
		}
		else if(PlayerPrefs.GetInt("CameraCountdownDone") == 1)
		{
			BoothDisablerM();
		}
		else
		{
			gameObject.SetActive(false);
		}
	}
	
	void Update () {
	
	}

	void BoothDisablerM()
	{
		SaveBooth.GetComponent<SaveBoothDialogManager>().enabled = false;
		SaveBooth.collider.enabled = false;
		
		SaveBooth.GetComponent<tk2dSpriteAnimator>().Stop();
		SaveBooth.GetComponent<tk2dSpriteAnimator>().enabled = false;
		
		SaveBooth.GetComponent<tk2dSprite>().SetSprite("secretary brb");
	}
}
