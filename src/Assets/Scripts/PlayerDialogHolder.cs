/*
 * Starts the player's dialog: it picks a dialog set from PlayerPrefs flags and enables
 * DialogScript. While a non-auto dialog runs, it stops horizontal motion and holds the player in
 * Interacting.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDialogHolder : MonoBehaviour {
    public DialogScript.DialogProgressTypes Progesser;
    private int Counter;
    private Explore_Movement Explorer;
    private DialogScript Dialogger;
    private tk2dSpriteAnimator Amminator;
    public List<StringsBuilder>DialogPref =
        new List<StringsBuilder>();
    public List<DialogPrefChooserScript> Dialogs =
        new List<DialogPrefChooserScript>();
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Use this for initialization
	void Awake () {
        Explorer = GetComponent<Explore_Movement>();
        Dialogger = GetComponent<DialogScript>();
        Amminator = GetComponent<tk2dSpriteAnimator>();
	}
	
	// Update is called once per frame
	void Update () {
        if (Dialogger.enabled && Progesser != DialogScript.DialogProgressTypes.AutoDialog && Explorer.Over_State != Explore_Movement.Player_States.Interacting) {
            // Vertical velocity is kept so that gravity still acts during dialog.
            rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
            Explorer.MovementVector = new Vector3(0, rigidbody.velocity.y, 0);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
	}
    }

    public void MakeElizabethTalkM() {
        Counter = 0;
        if (Progesser != DialogScript.DialogProgressTypes.AutoDialog) {
            Explorer.Over_State = Explore_Movement.Player_States.Other;
            rigidbody.velocity = new Vector3(0, rigidbody.velocity.y, 0);
            Explorer.MovementVector = new Vector3(0, rigidbody.velocity.y, 0);
        }
        Dialogger.ProgressType = Progesser;
        // The last DialogPref whose pref equals 1 wins, and none set means index 0. With flags at
        // 0 and 2 set, Counter is 2. Dialogs needs at least as many entries as DialogPref.
        for (int i = 0; i < DialogPref.Count; i++) {
            if (PlayerPrefs.GetInt(DialogPref[i].Text) == 1) {
               Counter = i;
            }
        }
        Dialogger.Dialogs = Dialogs[Counter].Dialogs;
        // An optional pref is written when the chosen set starts, so it can select a different set
        // next time.
        if (Dialogs[Counter].SetsPref) {
            PlayerPrefs.SetInt(Dialogs[Counter].PrefToSet, Dialogs[Counter].PrefValue);
        }
        Dialogger.enabled = true;
    }
}
