using UnityEngine;

/// <summary>
/// Name and int value pair, serializable so it shows in the inspector.
/// </summary>
[System.Serializable]
public class PrefsBuilderScript
// holds a pref with name and value
{
	public string PrefName;
	public int PrefValue;
	
	public 	PrefsBuilderScript ( string Name, int Value)
	{
		
		// setting the pref name to the name
		this.PrefName = Name;
		// making the pref value in the script = in the pref to carry it
		this.PrefValue = Value;
		
	}
}
