/*
 * On start, shows only the light snow object and writes SnowPref's name and value to PlayerPrefs.
 */
using UnityEngine;

public class TempSnowChangeScr : MonoBehaviour 
{

	public GameObject HeavySnow;
	public GameObject LightSnow;
	public PrefsBuilderScript SnowPref;

	// Use this for initialization
	void Start () 
	{
		HeavySnow.SetActive(false);
		LightSnow.SetActive(true);
		PlayerPrefs.SetInt(SnowPref.PrefName, SnowPref.PrefValue);
	}
}
