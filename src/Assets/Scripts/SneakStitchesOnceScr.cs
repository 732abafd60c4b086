using UnityEngine;

/// <summary>
/// One-shot tutorial trigger. It deactivates in Start unless ActivePref is 1, and sets the pref to
/// 0 once Stitches reaches Done.
/// </summary>
public class SneakStitchesOnceScr : MonoBehaviour
{
	public string ActivePref;			//Pref string if this tutorial is still to be active
	public SneakStitchesScr Sneaker;	//To get his 0)Hidden 1)Role states
	public enum Staters
	{
		Idle,
		Stitching
	}
	public Staters CurrState;			//To set up state of this cutscene
	
	void OnTriggerEnter(Collider Detektor)	//To detect the player is going on this tutorial
	{
		if (Detektor.gameObject.tag == "Player" && CurrState == Staters.Idle)
		{
			// Disabling the collider stops further player entries from calling MakeUnHideM again.
			collider.enabled = false;
			Sneaker.MakeUnHideM();
			CurrState = Staters.Stitching;
		}
	}
	
	void Start()						//Sets up pref or self deactivate
	{
		if (PlayerPrefs.GetInt(ActivePref) == 1) CurrState = Staters.Idle;
		else gameObject.SetActive(false);
	}
	
	void Update()						//Checks if Stitches is done, then turns this tutorial off for good
	{
		if (CurrState == Staters.Stitching)
		{
			if (Sneaker.CurrState == SneakStitchesScr.Staters.Done)
			{
				PlayerPrefs.SetInt(ActivePref,0);
				gameObject.SetActive(false);
			}
		}
	}
}
