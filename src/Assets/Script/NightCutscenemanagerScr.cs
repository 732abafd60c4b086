/*
 * Runs a one-shot night cutscene as a state machine that Update advances once per frame. When the
 * player is inside the trigger and presses the interact input, the first dialog starts. Once the
 * DialogScript is no longer enabled, OnGUI fades the screen to black, and the player is moved to
 * SleepPos with a sleeping animation. A 12-second coroutine then lets the fade reverse, after
 * which the player is put in the FacePlanting state, and a second dialog plays once that state
 * ends. GuiColor's alpha is shared between the fade steps and the GUI drawing.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NightCutscenemanagerScr : MonoBehaviour {
	
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public GameObject ActionIcon;
	
	public Collider DoorColl;
	
	public GameObject NoteObjt;
	
	GameObject PlayerS;
	Explore_Movement Explorer;
	tk2dSprite Spritter;
	tk2dSpriteAnimator Minator;
	
	bool PlayerHere;
	DialogScript Dialogger;
	

	public Vector2 SleepPos;
	
	public Texture2D BlackFilter;
	Color GuiColor = Color.white;
	
	
	public Staters CurrState = new Staters();
	
	/// <summary>
	/// FirstWait has no Update handler, so the machine idles there until WaiterR sets FirstUnfade;
	/// Done has no handler in either switch, so the cutscene stops there.
	/// </summary>
	public enum Staters{
		Awaiting,
		FirstTalk,
		FirstFade,
		FirstWait,
		FirstUnfade,
		WaitToRise,
		SecondTalk,
		Done
	}
	
	
	
	
	void OnTriggerEnter( Collider Detektor ){
		if ( Detektor.gameObject.tag == "Player" ){
			if (PlayerS == null){
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
				Spritter =  PlayerS.GetComponent<tk2dSprite>();
				Minator =  PlayerS.GetComponent<tk2dSpriteAnimator>();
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
		Dialogger.CombatDialog = false;
		
		// Alpha starts at 0 so the black filter is invisible on the first frame FirstFade draws
		// it.
		GuiColor.a = 0;
		
		
	}
	
	void Update () {
		UberM();
	}
	
	void OnGUI(){
		// The filter is drawn only in the three fade states; by WaitToRise the alpha has already
		// reached 0, so stopping the draw causes no visible jump.
		switch ( CurrState ){
			case Staters.Awaiting:
				break;
			case Staters.FirstTalk:
				break;
			case Staters.FirstFade:
				DrawFilterM();
				break;
			case Staters.FirstWait:
				DrawFilterM();
				break;
			case Staters.FirstUnfade:
				DrawFilterM();
				break;				
		}
	}
	
	void DrawFilterM(){
		GUI.depth = 0;
		GUI.color = GuiColor;
		GUI.DrawTexture ( new Rect(0, 0, Screen.width,Screen.height), BlackFilter );
	}
	
	void UberM(){
		
		switch ( CurrState ){
			case Staters.Awaiting:
				Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
				AwaitingM();
				break;
			case Staters.FirstTalk:
				Trackingtong.ActionIconEnabler(ActionIcon, false);
				FirstTalkM();
				break;
			case Staters.FirstFade:
				FirstFadeM();
				break;
			case Staters.FirstUnfade:
				FirstUnfadeM();
				break;
			case Staters.WaitToRise:
				WaitToRiseM();
				break;
			case Staters.SecondTalk:
				SecondTalkM();
				break;				
		}
	}
	
	/// <summary>
	/// Runs after the second dialog closes: it writes both PlayerPrefs flags, turns the door
	/// collider off and parks the machine in Done.
	/// </summary>
	void SecondTalkM(){
		if ( !Dialogger.enabled ){
			PlayerPrefs.SetInt("NightTimeCutSceneOn", 0);
			PlayerPrefs.SetInt("GrayKidRound2", 1);
			DoorColl.enabled = false;
				
			CurrState = Staters.Done;
		}
	}
	
	void WaitToRiseM (){
		// This class set FacePlanting in FirstUnfadeM and never clears it itself, so the cutscene
		// waits here until other code changes Over_State.
		if ( Explorer.Over_State != Explore_Movement.Player_States.FacePlanting ){
			// Dialogs needs at least two entries: index 0 is the first talk and index 1 the
			// second.
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.enabled = true;
			CurrState = Staters.SecondTalk;
		}
	}
	
	void FirstUnfadeM(){
		// Alpha moves 0.01 per frame with no deltaTime, so each fade takes about 100 frames and
		// its length in seconds depends on frame rate.
		if ( GuiColor.a > 0 ){
			GuiColor.a -= 0.01F;
		}else{
			Explorer.Over_State = Explore_Movement.Player_States.FacePlanting;
			CurrState = Staters.WaitToRise;
		}
	}
	
	void FirstFadeM(){
		if ( GuiColor.a < 1 ){
			GuiColor.a += 0.01F;
		}else{
			// X and y come from SleepPos, but z is this object's own z, so the player is placed in
			// this object's depth plane.
			PlayerS.transform.position = new Vector3( SleepPos.x, SleepPos.y, transform.position.z );
			Minator.Play("L Planting 2");
			// The coroutine starts only once because the state leaves FirstFade in the same call;
			// staying in FirstFade would start a new coroutine every frame.
			StartCoroutine( WaiterR() );
			NoteObjt.SetActive(true);
			CurrState = Staters.FirstWait;
		}
	}
	
	IEnumerator WaiterR(){
		yield return new WaitForSeconds(12);
		// Sounds[1] marks the wake-up, while Sounds[0] plays when the first dialog closes.
		Trackingtong.PlayOneShotOnSecondary( Sounds[1].Clip );
		
		CurrState = Staters.FirstUnfade;
	}
							
	
	void FirstTalkM(){
		if ( !Dialogger.enabled ){
			Trackingtong.PlayOneShotOnSecondary( Sounds[0].Clip );
			Explorer.Over_State = Explore_Movement.Player_States.Other;
			CurrState = Staters.FirstFade;
		}
	}
	
	void AwaitingM(){
		// The player may be found here before any trigger event; Explorer and the sprite
		// components are then cached on the next frame.
		if ( PlayerS == null ){
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}else{
			if ( Explorer == null ){
				Spritter =  PlayerS.GetComponent<tk2dSprite>();
				Minator =  PlayerS.GetComponent<tk2dSpriteAnimator>();
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			
			// Both states are compared with 0, the enums' zero value, so input is only accepted
			// while the player is in that default state for both.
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
		// Turning this object's collider off stops further trigger events, so the cutscene cannot
		// be entered a second time.
		GetComponent<Collider>().enabled = false;
		CurrState = Staters.FirstTalk;
	}
}
