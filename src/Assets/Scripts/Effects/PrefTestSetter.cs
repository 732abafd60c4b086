using UnityEngine;
using System.Collections.Generic; // allows for lists

/// <summary>
/// Writes each listed entry into PlayerPrefs at Start. A Value that int.Parse or float.Parse
/// rejects throws and skips the remaining entries. float.Parse follows the current culture.
/// </summary>
public class PrefTestSetter : MonoBehaviour {
	// BEST WAY TO TEST A PREF WITHOUT HASSELING YOURSELF.

	// make a new list with this
	public List<PrefTestSetterBuilder> ListOfPref = new List<PrefTestSetterBuilder>();

	// Use this for initialization
	void Start () {
		for (int i=0;i<ListOfPref.Count;i++)
		{
			// possibole values
			switch (ListOfPref[i].Typer)
			{
				// check pref type
				case PrefTestSetterBuilder.Typers.Int: 
					// check pref type
					PlayerPrefs.SetInt(ListOfPref[i].Pref, int.Parse(ListOfPref[i].Value));
					break;
				case PrefTestSetterBuilder.Typers.Float:
					// check pref type
					PlayerPrefs.SetFloat(ListOfPref[i].Pref, float.Parse(ListOfPref[i].Value));
					break;
				case PrefTestSetterBuilder.Typers.String:
					// check pref type
					PlayerPrefs.SetString(ListOfPref[i].Pref, ListOfPref[i].Value);
					break;	
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
 
	}
}
