/*
 * Runs a scripted scene at a factory door as a state machine. OnEnable holds the player in
 * Interacting, switches off both characters' conversation scripts and colliders, and starts in
 * AwaitingLanding. Update then calls the handler for the current state, and each handler moves
 * CurrState on when its condition is met. The scene runs through landing, door opening, the first
 * dialog, Tim walking off and fading, the grey kid walking off and fading, a final dialog, and
 * Done. Door progress arrives through tk2d AnimationCompleted callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class FactoryBigDoorCutsceneScr : MonoBehaviour {

	//ENUUUUMS
	public enum Staters {
		AwaitingPlayer,
		FirstTalking,
		AwaitingTim,
		TimAtWork,
		TimTalking,
		DoorOpening,
		TimLeaving,
		TimFading,
		GreyTalking,
		GreyLeaving,
		GreyFading,
		FinalTalking,
		Done,
		AwaitingLanding,
		DoorClosing
	}//FIN ENUUUM
	//ENUUUUMS


	//OUTSIDE ACCESS
	public GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator PlayerMinator;
	public GameObject GrayKid;
	private tk2dSprite GraySpritter;
	private tk2dSpriteAnimator GrayMinator;
	public GameObject Timothy;
	private tk2dSprite TimSpritter;
	private tk2dSpriteAnimator TimMinator;
	private TheTimsAnimsScr TimAnimScr;
	public GameObject DoorObjt;
	private tk2dSpriteAnimator DoorMinator;
	private LabDoorsScr DoorScr;
	public Character_Follow CameraMan;
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	public GameObject AnchorObjt;
	//OUTSIDE ACCESS

	//PUBLIC PARAMTERS - PREFAB RELATED
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	/// <summary>
	/// Values is read by fixed index: 3 is the fade rate in alpha per second, 4 and 5 are Tim's
	/// stop x and walk speed, and 6 and 7 are the grey kid's stop x and speed. Anims and Dialogs
	/// are also picked by index, so reordering these inspector lists changes the scene.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	//PUBLIC PARAMTERS - PREFAB RELATED

	//PRIVATE REFERENCES
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// Only DoorColsingDelgator sets this flag, and Done keeps waiting until it is true.
	/// </summary>
	private bool Finished;
	//PRIVATE REFERENCES
	
	//STATE TRACKERS
	public Staters CurrState;
	//STATE TRACKERS

	void OnEnable () {//Name Changing Method



		PlayerS = Trackingtong.PlayerFindingMethod3();
		Explorer = PlayerS.GetComponent<Explore_Movement>();
		PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		Explorer.left = true;
		Explorer.right = false;


		CurrState = Staters.AwaitingLanding;
		
		GraySpritter = GrayKid.GetComponent<tk2dSprite>();
		GrayMinator = GrayKid.GetComponent<tk2dSpriteAnimator>();
		GrayKid.GetComponent<NpcConversationScript>().enabled = false;
		GrayKid.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
		GrayKid.collider.enabled = false;
		

		TimSpritter = Timothy.GetComponent<tk2dSprite>();
		TimMinator = Timothy.GetComponent<tk2dSpriteAnimator>();
		TimAnimScr = Timothy.GetComponent<TheTimsAnimsScr>();
		TimAnimScr.Dialogger2 = Dialogger = DialogObjt.GetComponent<DialogScript>();
		
		Timothy.GetComponent<NpcConversationScript>().enabled = false;
		Timothy.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
		Timothy.collider.enabled = false;
		

		DoorMinator = DoorObjt.GetComponent<tk2dSpriteAnimator>();
		DoorScr = DoorObjt.GetComponent<LabDoorsScr>();

		Dialogger = DialogObjt.GetComponent<DialogScript>();


		DoorScr.enabled = false;
	}//FIN Name changing Method

	void Update () {
		switch(CurrState){
		case(Staters.AwaitingLanding):AwaitingLandingM();break;
		case(Staters.DoorOpening):DoorOpeningM();break;
		case(Staters.FirstTalking):FirstTalkingM();break;
		case(Staters.TimLeaving):AwaitingTimLeaveM();break;
		case(Staters.TimFading):TimFadingM();break;
		case(Staters.GreyLeaving):GreyKidLeavingM();break;
		case(Staters.GreyFading):GrayFadingM();break;
		case(Staters.FinalTalking):FinalTalkingM();break;
		case(Staters.Done):DoneM();break;
		}//FIN SWITCH
	}//FIN Update

	void DoneM(){
		
		// Done is reached once the final dialog closes, but the player is released only after the
		// door clip has also set Finished. The component then disables itself, which stops Update.
		if(Finished == true){

			if(Explorer.Over_State != Explore_Movement.Player_States.Exploring){
			
				Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			
			}//FINIS IF

			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

			enabled = false;

		}//FIN IF

	}//FIN M





	void FinalTalkingM(){

		// The callback is reassigned every frame while the dialog is open, replacing
		// DoorOpeningDelgate. If the dialog closes first, Done waits for the clip; if the clip
		// ends first, Done releases the player at once.
		if(Dialogger.enabled == true){

			DoorMinator.AnimationCompleted =  DoorColsingDelgator;

		}else{

			// The door clip has not finished yet, so the player stays in Interacting, with right
			// set, until Finished.
			if(Finished == false){

				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				Explorer.left = false;
				Explorer.right = true;

			}//FIN IF

			CurrState = Staters.Done;

		}//FIN IFELSE

	}//FIN M

	void DoorColsingDelgator(tk2dSpriteAnimator Amminator,tk2dSpriteAnimationClip Clipper){
		Finished = true;
		DoorScr.enabled = true;
	}//FIN METHOD
	void GrayFadingM(){
		

		// Once the grey kid is fully transparent, it is hidden, the camera returns to the player,
		// the second dialog set opens and the door plays Anims[1]. FinalTalkingM then ties the end
		// of that clip to DoorColsingDelgator.
		if(SpritterFadingM(ref GraySpritter) == true){
			GrayKid.SetActive(false);
			CameraMan.OtherToFollow = PlayerS;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			DoorMinator.Play(Anims[1].Text);
			CurrState = Staters.FinalTalking;
		}//FIN IF

	}//FIN M
	




	void GreyKidLeavingM(){

		// Example: from local x 10 toward stop x 4 at speed 3, the walk takes about 2 seconds, and
		// then Anims[0] plays and fading starts.
		if(GrayKid.transform.localPosition.x <= Values[6].ParamValue){

			GrayMinator.Play(Anims[0].Text);
			CurrState = Staters.GreyFading;

		}else{

			GrayKid.transform.Translate(-Vector3.right * Values[7].ParamValue * Time.deltaTime);

		}//FIN IF

	}//FIN M
	

	void GrayTalkingM(){
		if(Dialogger.enabled == true){
		}else{//else MAKE THE JUMP TO SPACELIGHT SPEED

			CameraMan.OtherToFollow = GrayKid;
			
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = false;
			Explorer.right = true;


			GraySpritter.FlipX = false;
			GrayMinator.Play(Anims[4].Text);
			CurrState = Staters.GreyLeaving;
		}//FIn IF
		 
	}//FIN M
	

	void TimFadingM(){
		if(SpritterFadingM(ref TimSpritter) == true){

			Timothy.SetActive(false);
			GraySpritter.FlipX = true;
			CameraMan.OtherToFollow = GrayKid;
			
			CurrState = Staters.GreyLeaving;

		}//FIN IF

	}//FIN M
	/// <summary>
	/// Lowers alpha by Values[3] per second. It returns true only on the first frame that finds
	/// alpha at or below zero, one frame after the last decrement, so alpha may end slightly
	/// negative. At rate 0.5 from alpha 1, the fade takes about 2 seconds.
	/// </summary>
	bool SpritterFadingM(ref tk2dSprite Spritter){
		
		bool ReadyToReturn = false;
		
		if(Spritter.color.a <= 0f){
			
			ReadyToReturn = true;
			
		}else{
			
			Color TempColor = Spritter.color;
			TempColor.a -= Values[3].ParamValue * Time.deltaTime;
			Spritter.color = TempColor;
			
		}//FIN IF

		return ReadyToReturn;
	}//FIN M


	void AwaitingTimLeaveM(){

		if(MoveTimToConsoleM(Values[4].ParamValue) == true){
			
			CurrState = Staters.TimFading;
			
		}//FIN IF
		
	}//FIN M
	

	void TimTalkingM(){
		if(Dialogger.enabled == true){
		}else{//else MAKE THE JUMP TO SPACELIGHT SPEED

			CameraMan.OtherToFollow = Timothy;
			
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = false;
			Explorer.right = true;


			
			DoorMinator.Play(Anims[3].Text);
			
			CurrState = Staters.DoorOpening;
		}//FIn IF
		 
	}//FIN M
	





	void DoorOpeningM(){
		DoorMinator.AnimationCompleted =  DoorOpeningDelgate;	
	}//FIN M
	/// <summary>
	/// The callback stays attached until FinalTalkingM replaces it, so the state check stops a clip
	/// completing in any other state from reopening the first dialog.
	/// </summary>
	void DoorOpeningDelgate(tk2dSpriteAnimator Amminator,tk2dSpriteAnimationClip Clipper){

		if(CurrState == Staters.DoorOpening){

			// The camera target sits halfway between Tim and the grey kid; x 2 and x 8 give an
			// anchor at x 5.
			AnchorObjt.transform.position = Vector3.Lerp(Timothy.transform.position,GrayKid.transform.position,0.5f);
			CameraMan.OtherToFollow = AnchorObjt;

			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;

		
			CurrState = Staters.FirstTalking;

		}//FIN IF

	}//FIN M
	


	void TimAtWorkM(){
		Values[2].ParamValue = Time.time;
		
		if(Values[2].ParamValue > Values[0].ParamValue){
			
			Timothy.GetComponent<TheTimsAnimsScr>().enabled = true;

			AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position,Timothy.transform.position,0.5f);
			CameraMan.OtherToFollow = AnchorObjt;

			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;

			CurrState = Staters.TimTalking;
		}//FIN IF
		
	}//FIN M
	




	void AwaitingTimConsoleM(){
		
		if(MoveTimToConsoleM(Values[8].ParamValue) == true){//move Tim to Console
		
			
			CameraMan.OtherToFollow = Timothy;
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
			CurrState = Staters.TimAtWork;

		}//FIN IF
		
	}//FIN M
	


	void FirstTalkingM(){
		
		if(Dialogger.enabled == true){
		}else{//else MAKE THE JUMP TO SPACELIGHT SPEED
			
			CameraMan.OtherToFollow = Timothy;
			
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = true;
			Explorer.right = false;

			CurrState = Staters.TimLeaving;
		}//FIn IF
		
	}//FIN M


	/// <summary>
	/// Moves Tim right at Values[5] per second until his local x reaches MoveToX, then returns
	/// true. While no dialog is open, it also sets the player's left/right flags and the grey kid's
	/// FlipX by comparing world x with Tim's.
	/// </summary>
	private bool MoveTimToConsoleM(float MoveToX){
		
		bool ReturnValue = false;

		if(Timothy.transform.localPosition.x >= MoveToX){//move Tim to Console

			ReturnValue = true;

		}else{//else move Tim

			Timothy.transform.Translate(Vector3.right * Values[5].ParamValue * Time.deltaTime);

		}//FIN IF


		if(Dialogger.enabled == false){
			if(Timothy.transform.position.x < PlayerS.transform.position.x){
				Explorer.left = true;
				Explorer.right = false;
			}else{
				Explorer.left = false;
				Explorer.right = true;
			}//FIN IFELSE
				
			if(Timothy.transform.position.x < GrayKid.transform.position.x){
				GraySpritter.FlipX = true;
			}else{
				GraySpritter.FlipX = false;
			}//FIN IF
		}//FIN IF

		return ReturnValue;

	}//FIN M
	

	void AwaitingLandingM(){
		// The door clip starts only after GroundBelow; DoorOpeningM then attaches the callback
		// that opens the first dialog.
		if(Explorer.GroundBelow == true){
			DoorScr.enabled = false;
			DoorMinator.Play(Anims[3].Text);
			CurrState = Staters.DoorOpening;
		}//FIN IF
	}//FIN M
}//FIN CLASS
