/*
 * Waits for the sibling DialogScript to be enabled and then disabled. After that, each frame it
 * sets the "Main Character(Clone)" object's Explore_Movement to Interacting and switches the "Main
 * Camera" Character_Follow to FollowingOther. Once the camera has read FollowingOther on two later
 * frames, it disables itself.
 */
using UnityEngine;

public class CutsceneStartDialogEnd : MonoBehaviour {
    public bool StartedDialog;
    private bool FollowedOther;

	// Use this for initialization
	void Start () {
        StartedDialog = false;
	}
	
	// Update is called once per frame
	void Update () {
        // This needs a DialogScript on the same object, looked up every frame.
        if ((!StartedDialog)&&(GetComponent<DialogScript>().enabled)) {
            StartedDialog = true;
        }

        if ((StartedDialog) && (!GetComponent<DialogScript>().enabled)) {
            GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Interacting;
            if (GameObject.Find("Main Camera").GetComponent<Character_Follow>().CurrentStates != Character_Follow.CameraStates.FollowingOther) {
                GameObject.Find("Main Camera").GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingOther;
            } else {
                if (!FollowedOther) {
                    FollowedOther = true;
                } else {
                    enabled = false;
                }
            }
        }
	}
}
