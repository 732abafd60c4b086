/*
 * Runs a switch-order puzzle as a state machine that Update steps each frame, once the player and
 * its Explore_Movement have been found. The order of the player's first full pass over the
 * switches is stored in CorrectCombo as the answer. Dialogs, a delayed reset, MothyObjt leaving
 * and a screen fade then lead to a second attempt. Repeating that order raises EndGate and zeroes
 * AblingPref; any other order resets the switches for another try. Timed states share the Values
 * list: index 2 takes the current time, and the state moves on once it passes the deadline in
 * index 0.
 */
using System.Collections.Generic;
using UnityEngine;


public class TreeSwitchesEventManagerScr : MonoBehaviour {
	
	public enum Staters : int
	{
		AwaitingPlayer = 0,
		IntroductoryDialog = 1,
		ReIntroductoryDialog = 2,
		AwaitingPatternInput = 3,
		AfterPatternTalking = 4,
		SwitchesResetting = 5,
		MothyLastTalk = 6,
		MothyLeaving = 7,
		AwaitingReInput = 8,
		GateRising = 9,
		Done = 10,
		FarTalking = 11,
		AwaitingReset = 12,
		ReResetting = 13,
		FadingIn = 14,
		FadeHolding = 15,
		FadingOut = 16,
	};

	public enum Switches : int
	{
		Number1 = 0,
		Number2 = 1,
		Number3 = 2,
		Number4 = 3
	};
	
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	/// <summary>
	/// Switch ids in press order, added by each switch's UsingM; cleared after the first pass is
	/// recorded and after each failed retry.
	/// </summary>
	public List<Switches> CurrInput = new List<Switches>();
	/// <summary>
	/// Its Count sets how many presses AwaitingReInputM compares.
	/// </summary>
	public List<Switches> CorrectCombo = new List<Switches>();
	public List<TreeSwitchesEventSwitchScr> SwitchesArr = new List<TreeSwitchesEventSwitchScr>();
	/// <summary>
	/// Used by index: 0 deadline, 1 start time, 2 current time, 3 wait after the pattern dialog, 4
	/// reset wait, 5 x where MothyObjt stops, 6 its speed, 7 fade step per frame, 8 fade hold time.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	/// <summary>
	/// PlayerPrefs key: Start runs the event only when it is 1, and it is set to 0 when the gate
	/// rises.
	/// </summary>
	public string AblingPref;
	/// <summary>
	/// When this key is 1, dialog 1 is used instead of dialog 0 on first contact.
	/// </summary>
	public string UsedOncePref;
	
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	public GameObject StartingColl;
	public GameObject MothyObjt;
	public GameObject TalkIconObjt;
	
	private tk2dSpriteAnimator MothMinator;
	public string MothyLeftAnim;
	public string MothyRightAnim;

	public Vector3 MothyEndPos;
	public Vector3 PlayerEndPos;
	public AudioClip DrillSounds;
	public AudioClip EurekaSound;
	public AudioClip WrongSound;
	
	public StoryGateManagerScr EndGate;

	public Texture2D Filter;
	public Color GuiColor;
	public int GuiDepth;

	public Staters CurrState;

	private Character_Follow CameraMan;
	
	/// <summary>
	/// Only the player entering while AwaitingPlayer starts the event: movement is locked by the
	/// Interacting state and the talk icon is hidden.
	/// </summary>
	void OnTriggerEnter (Collider Detektor) {
		switch (CurrState){
			case Staters.AwaitingPlayer:
				if (Detektor.gameObject==PlayerS){
					Explorer.Over_State=Explore_Movement.Player_States.Interacting;
					MothMinator.Play(MothyLeftAnim);
					TalkIconObjt.SetActive(false);
					if (PlayerPrefs.GetInt(UsedOncePref)==1){
						MakeTalkM(1, Staters.ReIntroductoryDialog);
					}
					else{
						MakeTalkM(0, Staters.IntroductoryDialog);
					}
				}
				break;
		}
	}

	void Start () {
		// Starts fully transparent so the overlay stays invisible until FadingInM raises alpha.
		GuiColor.a=0.0f;
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Dialogger=DialogObjt.GetComponent<DialogScript>();
		MothMinator=MothyObjt.GetComponent<tk2dSpriteAnimator>();
		MothMinator.Play(MothyRightAnim);
		StartingColl.SetActive(true);
		if (PlayerPrefs.GetInt(AblingPref)==1){
			CurrState= Staters.AwaitingPlayer;
		}
		else{		
			CurrState= Staters.Done;
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Finding the player can take several frames; the state logic stays idle until both
		// PlayerS and Explorer are set.
		if (Explorer==null){
			if (PlayerS==null){
				Trackingtong.PlayerFindingMethod2 (ref PlayerS);			
			}
			else{
				Explorer=PlayerS.GetComponent<Explore_Movement>();
			}
		}
		else{
			switch (CurrState){
				case Staters.AwaitingPlayer:
					if (!TalkIconObjt.activeInHierarchy){
						TalkIconObjt.SetActive(true);
					}
					break;
				case Staters.IntroductoryDialog:
					IntroTalkingM();
					break;
				case Staters.ReIntroductoryDialog:
					IntroTalkingM();
					break;
				case Staters.AwaitingPatternInput:
					AwaitingPatternInputM();
					break;
				case Staters.AfterPatternTalking:
					AfterPatternTalkingM();
					break;
				case Staters.AwaitingReset:
					AwaitingResetM();
					break;
				case Staters.SwitchesResetting:
					SwitchesResettingM();
					break;
				case Staters.MothyLastTalk:
					MothyLastTalkingM();
					break;
				case Staters.MothyLeaving:
					MothyLeavingM();
					break;
				case Staters.FadingIn:
					FadingInM();
					break;
				case Staters.FadeHolding:
					FadeHoldingM();
					break;
				case Staters.FadingOut:
					FadingOutM();
					break;
				case Staters.AwaitingReInput:
					AwaitingReInputM();
					break;
				case Staters.ReResetting:
					ReResettingM();
					break;
				case Staters.GateRising:
					GateRisingM();
					break;
				case Staters.Done:
					break;
			}
		}
		
	}
	
	void OnGUI ()
	{
		// Covers the whole screen with Filter, tinted by GuiColor, only during the three fade
		// states.
		if (CurrState==Staters.FadingIn||CurrState==Staters.FadeHolding||CurrState==Staters.FadingOut)
		{
			GUI.depth=GuiDepth;
			GUI.color=GuiColor;
			GUI.DrawTexture(new Rect(0,0,Screen.width, Screen.height),Filter);		
		}
	}
	
	/// <summary>
	/// Ends the event once EndGate reports Open, then deactivates this object so Update stops.
	/// </summary>
	void GateRisingM (){
		if (EndGate.CurrState==StoryGateManagerScr.Staters.Open){
			CurrState=Staters.Done;
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// After a wrong retry, waits for the deadline set in AwaitingReInputM, then clears the input,
	/// restores every switch and frees the player.
	/// </summary>
	void ReResettingM (){
		Values[2].ParamValue=Time.time;
		if (Values[2].ParamValue > Values[0].ParamValue){
			CurrInput.Clear();
			for (int Course = 0; Course < SwitchesArr.Count; Course++) {
				SwitchesArr[Course].MakeRestoreM();
			}
			Explorer.Over_State=Explore_Movement.Player_States.Exploring;
			CurrState=Staters.AwaitingReInput;
		}
	}
	
	void AwaitingReInputM (){
		bool SwitchesConfirmed=true;

		// A retry is judged only once every switch is IdleUsed, meaning each one has been pressed
		// since its last restore.
		for (int SwitComp = 0; SwitComp < SwitchesArr.Count; SwitComp++) {
			if (SwitchesArr[SwitComp].CurrState!=TreeSwitchesEventSwitchScr.Staters.IdleUsed){
				SwitchesConfirmed=false;
				break;
			}
		}
		
		if (SwitchesConfirmed){
			bool PatternCom =true;
			// Compares entry by entry over CorrectCombo.Count, so CurrInput must hold at least
			// that many entries. For example, a recorded [Number2, Number1, Number4, Number3]
			// accepts only that exact press order.
			for (int PatternComp = 0; PatternComp < CorrectCombo.Count; PatternComp++) {
				if (CurrInput[PatternComp]!=CorrectCombo[PatternComp]){
					PatternCom=false;
					break;
				}
			}
		
			if (PatternCom){
			//PASS. End Gate.
				EndGate.MakeRiseM();
				// Zeroing AblingPref makes Start deactivate this event on later loads.
				PlayerPrefs.SetInt(AblingPref, 0);
				PlayerPrefs.SetInt(EndGate.GatePref, 0);
				
				Trackingtong.PlayOneShotOnSecondary(EurekaSound);
				CurrState=Staters.GateRising;
			}
			else{
				Explorer.Over_State=Explore_Movement.Player_States.Interacting;
				
				// Deadline is now plus Values[4]; for example, at time 12.0 with 1.5 the switches
				// restore once Time.time passes 13.5.
				Values[2].ParamValue=Time.time;
				Values[1].ParamValue=Values[2].ParamValue;
				Values[0].ParamValue=Values[1].ParamValue+Values[4].ParamValue;
				
				Trackingtong.PlayOneShotOnSecondary(WrongSound);
				
				CurrState=Staters.ReResetting;
			}
		}
		
	}
	
	void FadingOutM (){
		// Alpha drops by Values[7] each frame and can go below zero before the else branch runs.
		if (GuiColor.a>0.0f){
			GuiColor.a-=Values[7].ParamValue;
		}
		else{
			Explorer.Over_State=Explore_Movement.Player_States.Exploring;
			CurrState=Staters.AwaitingReInput;
		}
	}
	
	void FadeHoldingM (){
		Values[2].ParamValue=Time.time;
		// Keeps the screen covered until the deadline set in FadingInM, then returns the camera to
		// following the player.
		if (Values[2].ParamValue > Values[0].ParamValue){
			CameraMan.CurrentStates=Character_Follow.CameraStates.FollowingPlayer;
			CurrState=Staters.FadingOut;
		}
	}
	
	void FadingInM (){
		// Steps alpha per frame, not per second. With 0.25 it goes 0, 0.25, 0.5, 0.75, 1.0, and
		// the next frame runs the else branch.
		if (GuiColor.a<1.0f){
			GuiColor.a+=Values[7].ParamValue;
		}
		else{
			// While the screen is covered, the player moves to PlayerEndPos's x and y but keeps
			// its own z, and is set facing right.
			PlayerS.transform.position = new Vector3 (PlayerEndPos.x, PlayerEndPos.y, PlayerS.transform.position.z);
			Explorer.left=false;
			Explorer.right=true;
			
			CameraMan.OtherToFollow=PlayerS;
			CameraMan.CurrentStates=Character_Follow.CameraStates.FollowingOther;
			
			Values[2].ParamValue=Time.time;
			Values[1].ParamValue=Values[2].ParamValue;
			Values[0].ParamValue=Values[1].ParamValue+Values[8].ParamValue;
			
			CurrState=Staters.FadeHolding;
		}
	}
	
	void MothyLeavingM (){
		float CurX = MothyObjt.transform.position.x;
		// Each frame moves MothyObjt by -transform.right times Values[6] times deltaTime until x
		// is at or below Values[5], then snaps it to MothyEndPos.
		if (CurX<= Values[5].ParamValue){
			MothyObjt.transform.position=MothyEndPos;
			CameraMan.OtherToFollow=PlayerS;
			CurrState=Staters.FadingIn;
		}
		else{
			MothyObjt.transform.Translate(-MothyObjt.transform.right*Values[6].ParamValue*Time.deltaTime);
		}
	}
	
	void MothyLastTalkingM (){
		if (!Dialogger.enabled){
			Explorer.Over_State=Explore_Movement.Player_States.Interacting;
			MothMinator.Play(MothyLeftAnim);
			// Flips the sprite on X before MothyObjt starts moving.
			MothyObjt.GetComponent<tk2dSprite>().FlipX = true;
			MothyObjt.GetComponent<tk2dSpriteAnimator>().Play(MothyRightAnim);
			CurrState=Staters.MothyLeaving;
			
		}
	}
	
	void SwitchesResettingM (){
		Values[2].ParamValue=Time.time;
		// Once the reset deadline passes, every switch is restored and the camera turns to
		// MothyObjt. Player audio is stopped before dialog 3.
		if (Values[2].ParamValue > Values[0].ParamValue){
			//Switches Reset
			for (int ResetSwitches = 0; ResetSwitches < SwitchesArr.Count; ResetSwitches++) {
				SwitchesArr[ResetSwitches].MakeRestoreM();
			}
			CameraMan.OtherToFollow=MothyObjt;
			
			Trackingtong.AuSourceStopper(PlayerS.audio);
			
			MakeTalkM(3, Staters.MothyLastTalk);
			
		}
	}
	
	void AwaitingResetM (){
		// Waits out Values[3] after the pattern dialog, then starts a second wait of Values[4]
		// before the switches restore.
		Values[2].ParamValue=Time.time;
		if (Values[2].ParamValue > Values[0].ParamValue){
			Values[2].ParamValue=Time.time;
			Values[1].ParamValue=Values[2].ParamValue;
			Values[0].ParamValue=Values[1].ParamValue+Values[4].ParamValue;
			
			CurrState=Staters.SwitchesResetting;
		}
	}
	
	void AfterPatternTalkingM (){
		// Runs once the pattern dialog is no longer enabled.
		if (!Dialogger.enabled){
			CameraMan.OtherToFollow=PlayerS;
			Explorer.Over_State=Explore_Movement.Player_States.Interacting;
			
			Values[2].ParamValue=Time.time;
			Values[1].ParamValue=Values[2].ParamValue;
			Values[0].ParamValue=Values[1].ParamValue+Values[3].ParamValue;
			
			// Records the first pass as the answer. CurrInput needs at least four entries, and
			// CorrectCombo must already have four slots, since these are overwritten rather than
			// added.
			CorrectCombo[0]=CurrInput[0];
			CorrectCombo[1]=CurrInput[1];
			CorrectCombo[2]=CurrInput[2];
			CorrectCombo[3]=CurrInput[3];
			
			// Cleared so the retry builds its list from empty.
			CurrInput.Clear();
			Trackingtong.PlayOneShotOnSecondary(DrillSounds);
			CurrState=Staters.AwaitingReset;
		}
	}

	
	void AwaitingPatternInputM(){
		bool Converg=true;
		for (int Search = 0; Search < SwitchesArr.Count; Search++) {
			// Any order is accepted on this first pass; it is only recorded later, in
			// AfterPatternTalkingM.
			if (SwitchesArr[Search].CurrState != TreeSwitchesEventSwitchScr.Staters.IdleUsed){
				Converg=false;
				break;
			}
		}
		
		if (Converg){
			Explorer.Over_State=Explore_Movement.Player_States.Interacting;
			Explorer.left=true;
			Explorer.right=false;
			
			CameraMan.OtherToFollow=MothyObjt;
			CameraMan.CurrentStates=Character_Follow.CameraStates.FollowingOther;
			
			MothyObjt.GetComponent<tk2dSpriteAnimator>().Play(MothyRightAnim);
			//MOTH facing right
			MakeTalkM(2, Staters.AfterPatternTalking);
		}
	
	}
	
	
	void IntroTalkingM (){
		if (!Dialogger.enabled){
			CurrState=Staters.AwaitingPatternInput;
		}
		
	}
	
	/// <summary>
	/// Moves the dialog object to the player, loads dialog set DialogNumber and enables the
	/// DialogScript. Callers use sets 0 and 1 for the intro, 2 after the pattern and 3 before
	/// leaving. ToState then waits until the script is no longer enabled.
	/// </summary>
	public void MakeTalkM (int DialogNumber, Staters ToState){
		DialogObjt.transform.position=PlayerS.transform.position;
		Dialogger.Dialogs=Dialogs[DialogNumber].Dialogs;
		Dialogger.enabled=true;
		CurrState= ToState;
	}

}
