/*
 * A trigger zone that, each physics step while a player with PlayerDialogHolder stays inside,
 * hands that holder this zone's dialog lists and progress type.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDialogSwitcher : MonoBehaviour {
    public DialogScript.DialogProgressTypes Progresst;
    public List<StringsBuilder> DialoggersPref =
        new List<StringsBuilder>();
    public List<DialogPrefChooserScript> Dialoggers =
        new List<DialogPrefChooserScript>();

    void OnTriggerStay(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player" && Detektor.gameObject.GetComponent<PlayerDialogHolder>()) {
            PlayerDialogHolder DialBox = Detektor.gameObject.GetComponent<PlayerDialogHolder>();
            // Compares and assigns references, so the holder ends up sharing these very list
            // instances.
            if (DialBox.Dialogs != Dialoggers) {
                DialBox.Dialogs = Dialoggers;
            }
            if (DialBox.DialogPref != DialoggersPref) {
                DialBox.DialogPref = DialoggersPref;
            }
            if (DialBox.Progesser != Progresst) {
                DialBox.Progesser = Progresst;
            }
        }
    }
}
