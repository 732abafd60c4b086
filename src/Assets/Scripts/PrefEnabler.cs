/*
 * Deactivates its object on Awake if the chosen int pref is 0 (CheckForActive) or 1
 * (CheckForInactive); unset prefs read 0.
 */
using UnityEngine;

public class PrefEnabler : MonoBehaviour {
	public string PrefToCheck;
	public bool CheckForActive;
	public bool CheckForInactive;
	void Awake() {
		if(enabled) {
			if(CheckForActive) {
				if(PlayerPrefs.GetInt(PrefToCheck) == 0) {
					gameObject.SetActive(false);
				}
			}
			if(CheckForInactive) {
				if(PlayerPrefs.GetInt(PrefToCheck) == 1) {
					gameObject.SetActive(false);
				}
			}
		}
	}
	void Update () {
		
	}
}
