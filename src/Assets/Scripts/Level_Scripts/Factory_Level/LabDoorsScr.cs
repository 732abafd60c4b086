/*
 * A door state machine run from Update. Start and the Locked state read the int pref named by
 * DoorPref. The trigger callbacks keep PlayerHere up to date, and the Anims clips carry the door
 * through StandBy, Opening, Opened and Closing. Blocker is the separate solid part that stops the
 * player.
 */
using UnityEngine;
using System.Collections.Generic;

public class LabDoorsScr : MonoBehaviour {

	//A lab door: locked until its DoorPref is 1 (its console's password), then it opens for the player and closes behind him.
	public enum DoorStaters {
		Locked,
		StandBy,
		Opening,
		Opened,
		Closing
	}
	public DoorStaters CurrDoorState;

	public string DoorPref;
	public List<StringsBuilder> Anims = new List<StringsBuilder>();	//0 StandBy, 1 Opening, 2 Closing
	public Collider Blocker;	//the solid part, off while open

	private tk2dSpriteAnimator Minator;
	private bool PlayerHere;

	void OnTriggerEnter(Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			PlayerHere = true;
		}
	}

	/// <summary>
	/// Stay sets the flag again on every physics step while the player remains inside.
	/// </summary>
	void OnTriggerStay(Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			PlayerHere = true;
		}
	}

	void OnTriggerExit(Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			PlayerHere = false;
		}
	}

	void Start(){
		Minator = GetComponent<tk2dSpriteAnimator>();
		if(PlayerPrefs.GetInt(DoorPref) == 1){
			Minator.Play(Anims[0].Text);
			CurrDoorState = DoorStaters.StandBy;
		}else{
			// A locked door turns off its own trigger collider, so PlayerHere can't be set. The
			// Locked case turns it back on once the pref reads 1.
			collider.enabled = false;
			CurrDoorState = DoorStaters.Locked;
		}
	}

	void Update(){
		switch(CurrDoorState){
		case(DoorStaters.Locked):
			if(PlayerPrefs.GetInt(DoorPref) == 1){
				collider.enabled = true;
				Minator.Play(Anims[0].Text);
				CurrDoorState = DoorStaters.StandBy;
			}break;
		case(DoorStaters.StandBy):
			if(PlayerHere){
				Minator.Play(Anims[1].Text);
				CurrDoorState = DoorStaters.Opening;
			}break;
		case(DoorStaters.Opening):
			// Blocker stays solid until the opening clip has stopped playing.
			if(!Minator.IsPlaying(Anims[1].Text)){
				Blocker.enabled = false;
				CurrDoorState = DoorStaters.Opened;
			}break;
		case(DoorStaters.Opened):
			if(!PlayerHere){
				// Blocker goes solid as soon as closing starts, before the closing clip ends.
				Blocker.enabled = true;
				Minator.Play(Anims[2].Text);
				CurrDoorState = DoorStaters.Closing;
			}break;
		case(DoorStaters.Closing):
			if(!Minator.IsPlaying(Anims[2].Text)){
				Minator.Play(Anims[0].Text);
				CurrDoorState = DoorStaters.StandBy;
			}break;
		}
	}
}
