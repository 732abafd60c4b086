/*
 * Runs a one-time lab cutscene as a state machine stepped in Update. When the player enters the
 * trigger, the player is locked in place and the camera is reframed. Once the player lands, a
 * first dialog with Frankie starts; Timothy appears partway through it and walks right, and a
 * second dialog then plays between Timothy and Frankie. The shared Values list supplies the camera
 * settings, Timothy's target x and speed, and the dialog index at which he appears. Completion is
 * saved in PlayerPrefs under CutscenePref, and OnEnable checks that same pair so later visits skip
 * the scene and deactivate this object.
 */
using UnityEngine;
using System.Collections.Generic;

public class MainLabFirstSceneManager : MonoBehaviour {
	
	public PrefsBuilderScript CutscenePref;
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	//Player
	public GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator PlayerMinator;

	//Early/Late Scene
	public GameObject PreSceneTimothy;
	public GameObject PostSceneTimothy;

	//Timothy/Frankie
	public GameObject Timothy;
	private tk2dSprite TimSpritter;
	private tk2dSpriteAnimator TimMinator;
	private TheTimsAnimsScr TimAnimScr;
	private NpcConversationScript TimNpcScr;
	public GameObject Frankie;
	private tk2dSprite FrankieSpritter;
	private tk2dSpriteAnimator FrankieMinator;
	private NpcConversationScript FrankieNpcScr;

	//CameraCrap
	public Character_Follow CameraMan;

	//DialogStuff
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	public GameObject AnchorObjt;

	private bool Finished;

	public Staters CurrState;
	/// <summary>
	/// FinalTalking is pinned to 11, so Done, AwaitingLanding and DoorClosing take 12, 13 and 14,
	/// while the first three keep 0, 1 and 2. Unity serializes enum fields by these numbers, so
	/// states set in the inspector depend on them.
	/// </summary>
	public enum Staters{AwaitingPlayer,FirstTalking,AwaitingTim,FinalTalking = 11,Done,AwaitingLanding,DoorClosing}

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter(Collider Detektor)
	{
		// Both checks are needed: the state check stops a second trigger entry from restarting the
		// sequence, and the preference check skips the scene once FinalTalkingM has saved
		// completion.
		if(CurrState == Staters.AwaitingPlayer && PlayerPrefs.GetInt(CutscenePref.PrefName) != CutscenePref.PrefValue)
			if(Detektor.gameObject.tag == "Player")
		{
			StartItM(Detektor.gameObject);
		}
	}

	void StartItM(GameObject Feed)
	{

		PlayerS = Feed;
		Explorer = PlayerS.GetComponent<Explore_Movement>();
		PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		Explorer.left = false;
		Explorer.right = true;
		// The camera's current distance and height are copied into Values slots 5 and 6 before
		// slots 3 and 4 replace them for the cutscene framing.
		Values[5].ParamValue = CameraMan.OtherDistance;
		Values[6].ParamValue = CameraMan.HeighForOther;
		CameraMan.OtherDistance = Values[3].ParamValue;
		CameraMan.MakeHeighHolder2(Values[4].ParamValue);
		CameraMan.OtherToFollow = PlayerS;
		CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

		CurrState = Staters.AwaitingLanding;
	}

	void OnEnable()
	{
		if(PlayerPrefs.GetInt(CutscenePref.PrefName) == CutscenePref.PrefValue){
			CurrState = Staters.Done;
			PreSceneTimothy.SetActive(false);
			gameObject.SetActive(false);
		}
		else{
			CurrState = Staters.AwaitingPlayer;
			TimSpritter = Timothy.GetComponent<tk2dSprite>();
			TimMinator = Timothy.GetComponent<tk2dSpriteAnimator>();
			TimAnimScr = Timothy.GetComponent<TheTimsAnimsScr>();
			TimAnimScr.Dialogger2 = Dialogger = DialogObjt.GetComponent<DialogScript>();
			TimAnimScr.enabled = false;
			Timothy.GetComponent<NpcConversationScript>().enabled = false;
			Timothy.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
			Timothy.collider.enabled = false;
			PostSceneTimothy.SetActive (false);
			FrankieSpritter = Frankie.GetComponent<tk2dSprite>();
			FrankieMinator = Frankie.GetComponent<tk2dSpriteAnimator>();
			FrankieNpcScr = Frankie.GetComponent<NpcConversationScript>();
			FrankieNpcScr.enabled = false;
			FrankieNpcScr.TalkIcon.SetActive(false);
			// Frankie is flipped here and flipped back in AwaitingLandingM, so a pass through both
			// leaves the sprite as it was authored.
			FrankieSpritter.FlipX = !FrankieSpritter.FlipX;

			Dialogger = DialogObjt.GetComponent<DialogScript>();
		}
	}

	void Update ()
	{
		switch(CurrState)
		{
		case Staters.AwaitingPlayer :
			break;
		case Staters.AwaitingLanding : AwaitingLandingM();
			break;
		case Staters.FirstTalking : FirstTalkingM();
			break;
		case Staters.AwaitingTim : AwaitingTimM();
			break;
		case Staters.FinalTalking : FinalTalkingM();
			break;
		case Staters.Done : break;
		}
	}

	void FinalTalkingM()
	{
		if(!Dialogger.enabled){
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			Timothy.GetComponent<NpcConversationScript>().enabled = true;
			FrankieNpcScr.enabled = true;
			// Saving this preference is what makes OnEnable and OnTriggerEnter skip the scene
			// afterwards.
			PlayerPrefs.SetInt(CutscenePref.PrefName,CutscenePref.PrefValue);
			CurrState = Staters.Done;

		}
	}

	void AwaitingTimM()
	{
		if(MoveTimToConsoleM(Values[7].ParamValue))
		{
			TimAnimScr.enabled = true;
			// The camera follows a point halfway between Timothy and Frankie, fixed at the moment
			// he arrives.
			AnchorObjt.transform.position = Vector3.Lerp(Timothy.transform.position,Frankie.transform.position,0.5f);
			CameraMan.OtherToFollow = AnchorObjt;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.FinalTalking;
		}
	}

	void FirstTalkingM()
	{
		if(Dialogger.enabled){
			// Timothy enters once the dialog index reaches Values[9] rounded. For example, 2.6
			// rounds to 3, so he appears on dialog 3. The first qualifying frame only activates
			// him, and later frames also walk him.
			if(Dialogger.CurrentDialog >= Mathf.RoundToInt(Values[9].ParamValue))
				if(!Timothy.activeInHierarchy){
					Timothy.SetActive( true );
					TimMinator.Play(Anims[0].Text);
				}
				else{
					TimMinator.Play(Anims[0].Text);
					MoveTimToConsoleM(Values[7].ParamValue);
				}
		}
		else{
			// When the first dialog closes, the player is locked again and the camera switches to
			// Timothy, who keeps walking in AwaitingTimM.
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = false;
			Explorer.right = true;
			CameraMan.OtherToFollow = Timothy;
			CurrState = Staters.AwaitingTim;
		}
	}

	/// <summary>
	/// Returns true once Timothy's local x has reached MoveToX. Otherwise it moves him along his
	/// own right axis by Values[8] units per second; for example, 2 with a 0.02 s frame moves him
	/// 0.04. While no dialog is running, it also turns the player to face Timothy.
	/// </summary>
	bool MoveTimToConsoleM(float MoveToX)
	{
		bool Result = false;
		if(Timothy.transform.localPosition.x >= MoveToX)
		{
			Result = true;
		}
		else
		{
			Timothy.transform.Translate(Vector3.right*Values[8].ParamValue*Time.deltaTime);
		}
		if(!Dialogger.enabled){
			if(Timothy.transform.position.x < PlayerS.transform.position.x){
				Explorer.left = true;
				Explorer.right = false;
			}
			else
			{
				Explorer.left = false;
				Explorer.right = true;
			}
		}

		return Result;
	}

	void AwaitingLandingM()
	{
		if(Explorer.GroundBelow)
		{
			FrankieSpritter.FlipX = !FrankieSpritter.FlipX;
			PreSceneTimothy.SetActive(false);
			// The first dialog is framed on a point halfway between the player and Frankie, fixed
			// when the player lands.
			AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position,Frankie.transform.position,0.5f);
			CameraMan.OtherToFollow = AnchorObjt;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.FirstTalking;
		}
	}
}
