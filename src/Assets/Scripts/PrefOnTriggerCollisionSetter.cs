using UnityEngine;
using System.Collections.Generic;

public class PrefOnTriggerCollisionSetter : MonoBehaviour {
	public List<PrefsBuilderScript> ListOfPref = new List<PrefsBuilderScript>();
	
	/// <summary>
	/// Each player entry rewrites every listed int pref, so repeat visits set the same values
	/// again.
	/// </summary>
	void OnTriggerEnter(Collider Detektor) {
		if(Detektor.gameObject.tag == "Player") {
			for(int i = 0; i < ListOfPref.Count; i ++) {
				PlayerPrefs.SetInt(ListOfPref[i].PrefName, ListOfPref[i].PrefValue);
			}
		}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
