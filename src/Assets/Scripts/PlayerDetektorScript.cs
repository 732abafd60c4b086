/*
 * Tracks whether a Player-tagged collider is inside this trigger. Each frame it shows TalkIcon
 * only while the player is inside and this object's DialogScript is disabled.
 */
using UnityEngine;

public class PlayerDetektorScript : MonoBehaviour {
    public GameObject TalkIcon;
    public bool HeIsHere;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    void OnTriggerEnter(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            HeIsHere = true;
        }
    }
    void OnTriggerStay(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            HeIsHere = true;
        }
    }
    void OnTriggerExit(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            HeIsHere = false;
        }
    }

	void Start () {
	
	}

	void Update () {
        // The icon is hidden for as long as the dialog runs, whatever HeIsHere says.
        if (!GetComponent<DialogScript>().enabled) {
            Trackingtong.ActionIconEnabler(TalkIcon, HeIsHere);
        }
        else {
            Trackingtong.ActionIconEnabler(TalkIcon, false);
        }
	}
}
