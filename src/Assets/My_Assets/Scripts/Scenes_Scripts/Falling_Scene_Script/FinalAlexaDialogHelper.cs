/*
 * While the dialog is enabled, the camera follows an anchor placed once at the midpoint between
 * the player and Alexa. When the dialog is disabled, the camera goes back to following the player.
 */
using UnityEngine;

public class FinalAlexaDialogHelper : MonoBehaviour {

	public enum Staters{
		Off,
		On
	}

	public DialogScript Dialogger;
	public GameObject Alexa;
	private GameObject PlayerS;
	public GameObject AnchorObjt;
	private Character_Follow CameraMan;
	public Staters CurrState = Staters.Off;

	void Start () {
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
	}
	
	void Update () {
		switch (CurrState){
		case Staters.Off:
			if (Dialogger.enabled){
				if (PlayerS == null){
					PlayerS = GameObject.FindWithTag("Player");
				}
				// The anchor is set only on the frame the dialog starts and is not updated during
				// On.
				AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position,Alexa.transform.position,0.5f);
				CameraMan.OtherToFollow = AnchorObjt;
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
				CurrState = Staters.On;
			}
		break;
		case Staters.On:
			if (!Dialogger.enabled){
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
				CurrState = Staters.Off;
			}
		break;
		}
	}
}
