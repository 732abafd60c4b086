/*
 * Writes each listed pref to PlayerPrefs, parsing Value according to its Typer, on Start and on
 * every OnEnable, so the first activation writes everything twice.
 */
using UnityEngine;
using System.Collections.Generic;

public class PrefOnEnable : MonoBehaviour {
	public List<PrefTestSetterBuilder> ListOfPref = new List<PrefTestSetterBuilder>();
	// Use this for initialization
	void Start () {
		for(int i = 0; i < ListOfPref.Count; i ++) {
			switch(ListOfPref[i].Typer) {
			case PrefTestSetterBuilder.Typers.Int:
				// int.Parse and float.Parse throw on text they cannot read, which stops the loop
				// and leaves later entries unwritten; float.Parse follows the current culture's
				// decimal separator.
				PlayerPrefs.SetInt(ListOfPref[i].Pref, int.Parse(ListOfPref[i].Value));
			break;
			case PrefTestSetterBuilder.Typers.Float:
				PlayerPrefs.SetFloat(ListOfPref[i].Pref, float.Parse(ListOfPref[i].Value));
			break;
			case PrefTestSetterBuilder.Typers.String:
				PlayerPrefs.SetString(ListOfPref[i].Pref, ListOfPref[i].Value);
			break;
			}
		}
	}
	void OnEnable() {
		for(int i = 0; i < ListOfPref.Count; i ++) {
			switch(ListOfPref[i].Typer) {
			case PrefTestSetterBuilder.Typers.Int:
				PlayerPrefs.SetInt(ListOfPref[i].Pref, int.Parse(ListOfPref[i].Value));
			break;
			case PrefTestSetterBuilder.Typers.Float:
				PlayerPrefs.SetFloat(ListOfPref[i].Pref, float.Parse(ListOfPref[i].Value));
			break;
			case PrefTestSetterBuilder.Typers.String:
				PlayerPrefs.SetString(ListOfPref[i].Pref, ListOfPref[i].Value);
			break;
			}
		}
	}
}
