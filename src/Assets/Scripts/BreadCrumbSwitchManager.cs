/*
 * Links two floor switches. When both have been pressed, meaning both are Inactive, it clears both
 * saved prefs and, after WaitTime seconds, returns both switches to Active. A switch whose saved
 * pref equals its value at Start begins pressed, so presses survive scene loads.
 */
using UnityEngine;

public class BreadCrumbSwitchManager : MonoBehaviour {
	//prefs
	public PrefsBuilderScript LeftPref;
	public PrefsBuilderScript RightPref;
	private bool BothPressed;
	private bool StartedCount;
	public float WaitTime;
	private float MaxTime;
	
	//funcs
	public GameObject LeftSwitch;
	private BreadCrumbSwitchScr LeftScr;
	public GameObject RightSwitch;
	private BreadCrumbSwitchScr RightScr;
	
	
	
	// Use this for initialization
	void Start () {
		BothPressed = false;
		StartedCount = false;
		LeftScr = LeftSwitch.GetComponent<BreadCrumbSwitchScr>();
		RightScr = RightSwitch.GetComponent<BreadCrumbSwitchScr>();
		// Restores a pressed switch from its saved pref.
		if(PlayerPrefs.GetInt(LeftPref.PrefName) == LeftPref.PrefValue){
			LeftScr.CurrState = BreadCrumbSwitchScr.Staters.Inactive;
		}
		if(PlayerPrefs.GetInt(RightPref.PrefName) == RightPref.PrefValue){
			RightScr.CurrState = BreadCrumbSwitchScr.Staters.Inactive;
		}
	}
	
	// Update is called once per frame
	void Update () {
		ControlM();
	}
	
	void ControlM(){
		if(BothPressed){
			if(!StartedCount){
				// The deadline is recorded on the first frame after both switches are pressed; the
				// reset happens on the first frame past it.
				MaxTime = Time.time + WaitTime;
				StartedCount = true;
			} else {
				if(Time.time > MaxTime){
					LeftScr.MakeState(BreadCrumbSwitchScr.Staters.Active);
					RightScr.MakeState(BreadCrumbSwitchScr.Staters.Active);
					StartedCount = false;
					BothPressed = false;
				}
			}
		}else{
			bool LeftProper = false;
			bool RightProper = false;
			// CheckScr only ever sets the flag to true, which is why both locals start false each
			// frame.
			CheckScr(ref LeftProper, LeftScr, LeftPref);
			CheckScr(ref RightProper, RightScr, RightPref);
			if(LeftProper && RightProper){
				// Clearing to 0 means a reload during the wait finds no saved press, unless
				// PrefValue is itself 0.
				PlayerPrefs.SetInt(LeftPref.PrefName, 0);
				PlayerPrefs.SetInt(RightPref.PrefName, 0);
				BothPressed = true;
			}
		}
	}
	
	/// <summary>
	/// For a pressed switch, this writes its pref if it differs, so the press persists, and sets
	/// Booler. For an active switch it leaves Booler untouched.
	/// </summary>
	void CheckScr(ref bool Booler, BreadCrumbSwitchScr Scr, PrefsBuilderScript Preffer){
		if(Scr.CurrState == BreadCrumbSwitchScr.Staters.Inactive){
			if(PlayerPrefs.GetInt(Preffer.PrefName) != Preffer.PrefValue){
				PlayerPrefs.SetInt(Preffer.PrefName, Preffer.PrefValue);
			}
			Booler = true;
		}
	}
}
