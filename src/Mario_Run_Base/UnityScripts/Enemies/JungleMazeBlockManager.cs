/*
 * Swaps a grass blocker for a transition object once a dialog reaches FallDialogNumber. On start,
 * a PlayerPrefs value that matches CheckPref skips straight to Done. Otherwise the script waits
 * for the dialog to become enabled, then for its current index to reach FallDialogNumber. At that
 * point it shows the transition object and lets the grass fall through SpriteFallBackScr.
 */
using UnityEngine;

public class JungleMazeBlockManager : MonoBehaviour
{
	public int FallDialogNumber;
	public DialogScript Dialogger;

	public PrefsBuilderScript CheckPref;
	public GameObject TransistObjt;
	public GameObject GrassObjt;
	public enum Staters
	{
		Idle,
		Talking,
		Done
	}
	
	public Staters CurrState;
	
	void Start () 
	{
		if (PlayerPrefs.GetInt (CheckPref.PrefName) == CheckPref.PrefValue) 
		{
			TransistObjt.SetActive(true);

			GrassObjt.SetActive(false);

			CurrState = Staters.Done;
			
			enabled = false;
		} 
		else 
		{
			TransistObjt.SetActive(false);

			GrassObjt.SetActive(true);

			CurrState = Staters.Idle;
		}
	}
	
	void Update () 
	{
		switch (CurrState) 
		{
		case Staters.Idle:
			if (Dialogger.enabled) 
			{
				CurrState = Staters.Talking;
			}
			break;
		case Staters.Talking:
			if (Dialogger.CurrentDialog >= FallDialogNumber) 
			{
				TransistObjt.SetActive(true);

				GrassObjt.GetComponent<SpriteFallBackScr>().enabled = true;

				CurrState = Staters.Done;
				
				enabled = false;
			}
			break;
		}
	}
}
