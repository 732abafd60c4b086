/*
 * Stages a three-step encounter with GrayKid, driven from Update. While it waits, the player
 * pressing interact inside the trigger starts a dialog, swaps PlatFloor for AuxFloor, enables the
 * side blockers and shows GrayKid idling. During the dialog, dialog index ranges read from Values
 * steer the camera, and GrayKid is pinned to its start position. When the dialog ends, the camera
 * and music change and GrayKid starts moving. Once GrayKid's mode becomes Stuck, the stage breaks:
 * the floor colliders go off, GrayKid switches to SkyDive, particles play and a PlayerPrefs flag
 * is cleared.
 */
using UnityEngine;
using System.Collections.Generic;

public class NightFightManagerScr : MonoBehaviour {

	public GameObject GrayKid;
	GrayKidFightScript GrayFighter;
	
	public GameObject ActionSprite;
	public GameObject NoteSprt;
	
	
	public GameObject AuxFloor;
	public GameObject PlatFloor;
	public GameObject[] SideBlockers;
	
	public GameObject ConvAnchor;
	
	public GameObject StageObjt;
	tk2dSprite StageSpritter;
	public ParticleSystem[] Patriclers;
	
	public Collider[] FloorColls;
	
	/// <summary>
	/// Indices 0–1 store the camera's original explore settings, 2–3 are the fight explore
	/// settings, 4–5 bound the dialog range that focuses GrayKid, and 6–7 are the ConvAnchor
	/// distance and height, so at least eight entries are needed.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
		
	GameObject PlayerS;
	Explore_Movement Explorer;
	
	bool PlayerHere;
	
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
			
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	[SerializeField]
	Character_Follow CameraMan;
	
	Vector3 GrayPos;
	
	DialogScript Dialogger;
	
	public Staters CurrState = new Staters();
	
	public enum Staters{
		AwatingPlayer,
		FirstTalk,
		Fighting,
	}
	
	bool Ended;
	
	
	
	
	void OnTriggerEnter( Collider Detektor ){
		if ( Detektor.gameObject.tag == "Player" ){
			if ( Explorer == null ){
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
		// The start position is saved so TalkingM can put GrayKid back there on every frame of the
		// dialog.
		GrayPos = GrayKid.transform.position;
		GrayFighter = GrayKid.GetComponent<GrayKidFightScript>();
		
		Values[0].ParamValue = CameraMan.Explore_Distance;
		Values[1].ParamValue = CameraMan.Heigh_for_Explore;
		
		Dialogger = GetComponent<DialogScript>();
		
		
		StageSpritter = StageObjt.GetComponent<tk2dSprite>();
	}
	
	void Update () {
		UberM();
	}
	
	void UberM(){
		
		switch ( CurrState ){
			case Staters.AwatingPlayer:
					AwaitingM();
					break;
			case Staters.FirstTalk:
					TalkingM();
					break;
			case Staters.Fighting:
					FightingM();
					break;
					
		}
	}	
	
	void FightingM(){
		// Ended makes the stage-break block run once even if GrayKid stays Stuck for later frames.
		if ( GrayFighter.CurrMode == GrayKidFightScript.AttackModes.Stuck && !Ended ){
			
			StageObjt.transform.position = new Vector3( StageObjt.transform.position.x, StageObjt.transform.position.y, -0.15F );
			
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			foreach( Collider Coll in FloorColls ){
				Coll.enabled = false;
			}
			AuxFloor.collider.enabled = false;
			
			GrayFighter.CurrMode = GrayKidFightScript.AttackModes.SkyDive;
			
			StageSpritter.SetSprite("Theater 2 broken Stage");
			
			foreach ( ParticleSystem Partic in Patriclers ){
				Partic.Play();
			}
			
			PlayerPrefs.SetInt("GrayKidRound2", 0);
			
			
			
			Trackingtong.MakeSceneTypeM( MusicBoxScript.SceneTypes.Muted );
			Ended = true;
		}else if( GrayFighter.CurrMode == 0 ){
			GrayFighter.CurrMode = GrayKidFightScript.AttackModes.Moving;
		}
	}
	
	
	void TalkingM(){
		if ( Dialogger.enabled ){
			// For as long as the dialog runs, GrayFighter.Values[32] is kept half a second ahead
			// of the current time, and Idling is forced on every frame.
			GrayFighter.Values[32].ParamValue = Time.time + 0.5F;
			GrayFighter.CurrMode = GrayKidFightScript.AttackModes.Idling;
			
			PlayerHere = false;
			
			Trackingtong.ActionIconEnabler( ActionSprite, PlayerHere );
				
			if ( Dialogger.CurrentDialog >= Mathf.RoundToInt( Values[4].ParamValue ) && Dialogger.CurrentDialog < Mathf.RoundToInt(Values[5].ParamValue) ) {
				Explorer.right = true;	
				Explorer.left = false;	
				
				if ( CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther ){
					CameraMan.OtherToFollow = GrayKid;
					CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
				}
				
			}else if( Dialogger.CurrentDialog >= Mathf.RoundToInt(Values[5].ParamValue) && CameraMan.OtherToFollow != ConvAnchor ){
				CameraMan.OtherDistance = Values[6].ParamValue;
				CameraMan.HeighForOther = Values[7].ParamValue;
				
				CameraMan.OtherToFollow = ConvAnchor;
			}
			
			GrayKid.transform.position = GrayPos;
		}else{
			
			// This branch runs on the first frame the dialog is no longer enabled, so the fight
			// starts right as the talk ends.
			Trackingtong.MakeSceneType3M( MusicBoxScript.SceneTypes.Action, 0 );
				
			CameraMan.Explore_Distance = Values[2].ParamValue;
			CameraMan.Heigh_for_Explore = Values[3].ParamValue;
			
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			
			CurrState = Staters.Fighting;
			
			GrayFighter.CurrMode = GrayKidFightScript.AttackModes.Moving;
		}
	}
	
	void AwaitingM(){
		// Explorer is set only by OnTriggerEnter, so nothing here runs until the player has
		// touched the trigger.
		if ( Explorer != null ){
			Trackingtong.ActionIconEnabler( ActionSprite, PlayerHere );
						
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
		Dialogger.Dialogs = Dialogs[0].Dialogs;
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		Dialogger.enabled = true;
		// Turning the collider off stops further trigger events, so the encounter cannot start
		// again.
		collider.enabled = false;
		NoteSprt.SetActive(false);
			
		PlayerHere = false;
			
		foreach( GameObject Sidesy in SideBlockers ){
			Sidesy.SetActive(true);
		}
		
		PlatFloor.SetActive(false);
		AuxFloor.SetActive(true);
		
		GrayFighter.Values[32].ParamValue = Time.time + 0.5F;
		GrayFighter.CurrMode = GrayKidFightScript.AttackModes.Idling;
		
		GrayKid.SetActive(true);
			
		CurrState = Staters.FirstTalk;
	}
}
