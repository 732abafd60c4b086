/*
 * Serializable record tying a dialog number to an object, with a Spent flag.
 */
using UnityEngine;

[System.Serializable]
public class DialogSwitcherAdditBuilder
{
	public int DialogNumber;
	public bool Spent;
	public GameObject SwitchToObjt;
}
