using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds race dialog and settings references, but Start and Update are empty, so nothing here reads
/// them.
/// </summary>
public class GraveyardRaceManagerScr : MonoBehaviour {

    public GameObject RacerBlowie;
    public GameObject TalkIcon;
    private bool PlayerHere;
    private DialogScript Dialogger;
    public DialogPrefChooserScript Dialogs;

    /////Dialog Positions/////

    public Vector3 Positions;

    //////Internal Race Settings///
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
