using UnityEngine;

public class TestPastSceneSetter : MonoBehaviour 
{
	public string ToSet;

	// Use this for initialization
	void Start () 
	{
		// Overwrites the "PastScene" pref on every scene start, whatever value it held before.
		PlayerPrefs.SetString("PastScene", ToSet);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
