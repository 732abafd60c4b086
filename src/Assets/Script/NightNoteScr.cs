/*
 * Shows a readable note: while the player is in range its icon is shown, and interacting hides the
 * sprite and starts the dialog. When that dialog closes, DoorColl is re-enabled and the note
 * deactivates itself.
 */
using UnityEngine;

public class NightNoteScr : MonoBehaviour {
	
	public GameObject Icon;
	
	DialogScript Dialogger;
	
	public Collider DoorColl;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	bool PlayerHere;
		
	GameObject PlayerS;
	Explore_Movement Explorer;
	
	bool Talked;
	

	void OnTriggerEnter( Collider Detektor ){
		if ( Detektor.gameObject.tag == "Player" ){
			if ( PlayerS == null ){
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			
			PlayerHere = true;
		}
	}
	
	void OnTriggerExit( Collider Detektor ){
		if ( Detektor.gameObject.tag == "Player" ){
			PlayerHere = false;
		}
	}
	
	void Start () {
		
		Dialogger = GetComponent<DialogScript>();
	}
	
	void Update () {
		Trackingtong.ActionIconEnabler( Icon, PlayerHere );
		
		AwaitingM();
		
		// Talked separates "dialog finished" from "never started", since Dialogger.enabled is
		// false in both cases; without it the note would vanish on the first frame.
		if ( Talked && !Dialogger.enabled ){
			DoorColl.enabled = true;
			gameObject.SetActive(false);
		}
	}
	
	
	void AwaitingM(){
		if ( Explorer != null ){
						
			if ( ( PlayerHere && Explorer.Over_State == 0 ) &&  Explorer.Exp_State == 0 ){
				switch ( Explorer.CurrentInput ){
					case Explore_Movement.InputType.MouseAndKey:
						if ( Input.GetKeyDown( KeyCode.Return ) ){
							StartPressM();
						}
						break;
					case Explore_Movement.InputType.PcController:
						if ( Input.GetButtonDown("joystick button 2") ){
							StartPressM();
						}						
						break;
				}
			}
		}
	}
	
	void StartPressM(){
		GetComponent<tk2dSprite>().enabled = false;
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		Dialogger.enabled = true;
		Talked = true;
	}
}
