/*
 * Carries the player sideways on a conveyor. Trigger callbacks record whether the player is
 * inside, and the player object comes from the parent PlatformScript's Checker. Each frame the
 * player moves right at MoveSpeed units per second (a negative value moves left) while both this
 * trigger and the platform report the player present.
 */
using UnityEngine;

public class ConveyorBeltMoverScr : MonoBehaviour {
    GameObject PlayerS;
    PlatformScript Platter;

    public float MoveSpeed;
    private bool PlayerHere;

    void OnTriggerEnter(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            if (!PlayerHere) PlayerHere = true;
        }
    }

    void OnTriggerStay(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            if (!PlayerHere) PlayerHere = true;
        }
    }

    void OnTriggerExit(Collider Detektor) {
        if (Detektor.gameObject.tag == "Player") {
            if (PlayerHere) PlayerHere = false;
        }
    }

    void Start() {
        if (GetComponentInParent<PlatformScript>()) Platter = GetComponentInParent<PlatformScript>();
    }

    void Update() {
        MovePlayerM();
    }

    private void MovePlayerM() {
        // The frame that first finds the player doesn't move it; movement starts on the next
        // frame.
        if (PlayerS == null && Platter != null) {
            if (Platter.Checker != null) PlayerS = Platter.Checker.gameObject;
        } else if (PlayerHere && Platter.PlayerOnThis) {
            PlayerS.transform.Translate(Vector3.right * MoveSpeed * Time.deltaTime);
        }
    }
}
