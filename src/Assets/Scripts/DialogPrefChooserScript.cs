/*
 * Serializable bundle of dialogs, a pref name and int value with a SetsPref flag, and two object
 * lists to enable or disable, each with a SoundDetectTypes defaulting to None.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DialogPrefChooserScript
{
	public List<DialogBuilder> Dialogs = new List<DialogBuilder>();
	
	public bool SetsPref;
	public string PrefToSet;
	public int PrefValue;
	
	public DialogScript.SoundDetectTypes EnableDetect = DialogScript.SoundDetectTypes.None;
	/// <summary>
	/// Both lists start as empty arrays rather than null.
	/// </summary>
	public GameObject[] EnableObjts = new GameObject[0];
	public DialogScript.SoundDetectTypes DisableDetect = DialogScript.SoundDetectTypes.None;
	public GameObject[] DisableObjts = new GameObject[0];
}
