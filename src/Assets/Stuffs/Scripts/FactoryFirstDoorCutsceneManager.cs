/*
 * Plays a one-time door scene as a state machine that Update steps once per frame. If the
 * PlayerPrefs key already holds its value, Start hides the grey kid and this object; otherwise it
 * caches animators and disables the door script. Entering the trigger locks the player and
 * repoints the camera. States then chain through four dialogs, Timothy walking to the console, the
 * door opening, two fades and a final talk. The door-closing callback saves prefs and sets
 * Finished, and DoneM hands control back. Anims, Values and Dialogs are read by fixed index, so
 * their inspector order must match the indices used here.
 */
using UnityEngine;
using System.Collections.Generic;

public class FactoryFirstDoorCutsceneManager : MonoBehaviour 
{
	public enum Staters
	{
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
		DoorClosing,
	}
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	public PrefsBuilderScript CutscenePref;
	
	public GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator PlayerMinator;
	
	public GameObject GrayKid;
	private tk2dSprite GraySpritter;
	private tk2dSpriteAnimator GrayMinator;
	
	public GameObject Timothy;
	private tk2dSprite TimSpritter;
	private tk2dSpriteAnimator TimMinator;
	
	public GameObject DoorObjt;
	private tk2dSpriteAnimator DoorMinator;
	private LabDoorsScr DoorScr;
	
	public Character_Follow CameraMan;
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	public GameObject AnchorObjt;
	
	private bool Finished;
	
	public Staters  CurrState;
	
	private void OnTriggerEnter ( Collider Detektor )
	{
		// Starts only while waiting and only if the cutscene pref has not yet been recorded.
		if(CurrState == Staters.AwaitingPlayer && PlayerPrefs.GetInt(CutscenePref.PrefName) != CutscenePref.PrefValue && Detektor.gameObject.tag == "Player")
		{
			StartItM(Detektor.gameObject);
			
		}
	}
	
	private void StartItM( GameObject Feed)
	{
		PlayerS = Feed;
		Explorer = PlayerS.GetComponent<Explore_Movement>();
		PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		Explorer.left = false;
		Explorer.right = true;
		// Current camera distance and height go into Values[5] and [6] before Values[3] and [4]
		// replace them.
		Values[5].ParamValue = CameraMan.OtherDistance;
		Values[6].ParamValue = CameraMan.HeighForOther;
		CameraMan.OtherDistance = Values[3].ParamValue;
		CameraMan.MakeHeighHolder2 (Values[4].ParamValue);
		CameraMan.OtherToFollow = PlayerS;
		CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		// The first dialog waits for Explorer.GroundBelow, so a player who enters mid-jump is not
		// addressed in the air.
		CurrState = Staters.AwaitingLanding;
	}
	
	// Use this for initialization
	void Start () 
	{
		if(PlayerPrefs.GetInt(CutscenePref.PrefName) != CutscenePref.PrefValue)
		{
			CurrState = Staters.AwaitingPlayer;
			GraySpritter = GrayKid.GetComponent<tk2dSprite> ();
			GrayMinator = GrayKid.GetComponent<tk2dSpriteAnimator>();
			TimSpritter = Timothy.GetComponent<tk2dSprite>();
			TimMinator = Timothy.GetComponent<tk2dSpriteAnimator>();
			DoorMinator = DoorObjt.GetComponent<tk2dSpriteAnimator>();
			DoorScr = DoorObjt.GetComponent<LabDoorsScr>();
			Dialogger = DialogObjt.GetComponent<DialogScript>();
			GrayMinator.Play(Anims[0].Text);
			DoorScr.enabled = false;
		
		}
		else
		{
			GrayKid.SetActive(false);
			// Deactivating this object stops both Update and the trigger, so the scene cannot
			// start on this load.
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// AwaitingPlayer has nothing to do per frame, and DoorClosing has no case here.
		switch(CurrState)
		{
			case Staters.AwaitingPlayer:
				break;
			case Staters.AwaitingLanding:
				AwaitingLandingM();
				break;
			case Staters.FirstTalking:
				FirstTalkingM();
				break;
			case Staters.AwaitingTim:
				AwaitingTimConsoleM();
				break;
			case Staters.TimAtWork:
				TimAtWorkM();
				break;
			case Staters.DoorOpening:
				DoorOpeningM();
				break;
			case Staters.TimTalking:
				TimTalkingM();
				break;
			case Staters.TimLeaving:
				AwaitingTimLeaveM();
				break;
			case Staters.TimFading:
				TimFadingM();
				break;
			case Staters.GreyTalking:
				GrayTalkingM();
				break;
			case Staters.GreyLeaving:
				GreyKidLeavingM();
				break;
			case Staters.GreyFading:
				GrayFadingM();
				break;
			case Staters.FinalTalking:
				FinalTalkingM();
				break;
			case Staters.Done:
				DoneM();
				break;
		}	
	}
	private void DoneM ()
	{
		// Finished is set only by DoorColsingDelgator, so Done waits for the door-closing
		// animation to end.
		if(Finished)
		{
			if(Explorer.Over_State != Explore_Movement.Player_States.Exploring)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			}
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			enabled = false;
		}
	}
	
	private void FinalTalkingM ()
	{
		if(Dialogger.enabled)
		{
			// This replaces DoorOpeningDelgate as the completion callback, so the next finished
			// door clip, the one started in GrayFadingM, ends the scene.
			DoorMinator.AnimationCompleted = DoorColsingDelgator;
		}
		else
		{
			if(!Finished)
			{
				// After the dialog closes, the player stays locked facing right until the door
				// callback sets Finished.
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				Explorer.left = false;
				Explorer.right = true;
			}
			CurrState = Staters.Done;
		}
	}
	
	private void DoorColsingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		
		// Marks the door as opened and the scene as seen, so Start skips the scene on later loads;
		// it also re-enables the door script disabled in Start.
		PlayerPrefs.SetInt(DoorScr.DoorPref, 1);
		PlayerPrefs.SetInt(CutscenePref.PrefName, CutscenePref.PrefValue);
		Finished = true;
		DoorScr.enabled = true;

	}
	
	
	private void GrayFadingM()
	{
		// True only once alpha has reached zero; until then each call lowers it a step.
		if(SpritterFadingM(ref GraySpritter))
		{
			GrayKid.SetActive(false);
			CameraMan.OtherToFollow = PlayerS;
			Dialogger.Dialogs = Dialogs[3].Dialogs;
			Dialogger.enabled = true;
			DoorMinator.Play(Anims[5].Text);
			CurrState = Staters.FinalTalking;
		}
	}
	
	private void GreyKidLeavingM ()
	{
		// Walks right at Values[14] units per second until local x reaches Values[13], then
		// switches to the idle clip and fades.
		if(GrayKid.transform.localPosition.x >= Values[13].ParamValue)
		{
			GrayMinator.Play(Anims[0].Text);
			CurrState = Staters.GreyFading;
		}
		else
		{
			GrayKid.transform.Translate(Vector3.right * Values[14].ParamValue * Time.deltaTime);
		}
	}
	
	private void GrayTalkingM ()
	{
		if(Dialogger.enabled)
		{
		}
		else
		{
			CameraMan.OtherToFollow = GrayKid;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = false;
			Explorer.right = true;
			GraySpritter.FlipX = false;
			GrayMinator.Play(Anims[4].Text);
			CurrState = Staters.GreyLeaving;
		}
	}
	
	private void TimFadingM ()
	{
		if(SpritterFadingM(ref TimSpritter))
		{
			Timothy.SetActive(false);
			GraySpritter.FlipX = true;
			// Anchor sits halfway between player and kid; for example, with the player at x 0 and
			// the kid at x 4 the camera follows x 2.
			AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, GrayKid.transform.position, 0.5f);
			CameraMan.OtherToFollow = AnchorObjt;
			Dialogger.Dialogs = Dialogs[2].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.GreyTalking;
		}
	}
	
	/// <summary>
	/// Lowers alpha by Values[12] per second; at 0.5 an opaque sprite takes about 2 seconds. It
	/// returns true on the call after alpha reaches zero, so the last step can go below zero.
	/// </summary>
	private bool SpritterFadingM(ref tk2dSprite Spritter)
	{
		bool TheReturn = false;
		if(Spritter.color.a <= 0)
		{
			TheReturn = true;
		}
		else
		{
			Color ColorHolder = Spritter.color;
			ColorHolder.a -= Values[12].ParamValue * Time.deltaTime;
			Spritter.color = ColorHolder;
		}
		return TheReturn;
	}
	
	private void AwaitingTimLeaveM()
	{
		// Same walk as to the console, but with target x Values[11].
		if(MoveTimToConsoleM(Values[11].ParamValue))
		{
			CurrState = Staters.TimFading;
		}
	}
	
	private void TimTalkingM()
	{
		if(Dialogger.enabled)
		{
		}
		else
		{
			CameraMan.OtherToFollow = Timothy;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = false;
			Explorer.right = true;
			DoorMinator.Play(Anims[3].Text);
			CurrState = Staters.DoorOpening;
		}
	}
	
	private void DoorOpeningM()
	{
		// Set again every frame in this state; the callback checks the state, so a clip that
		// completes after the state has moved on changes nothing.
		DoorMinator.AnimationCompleted = DoorOpeningDelgate;
	}
	private void DoorOpeningDelgate(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		if(CurrState == Staters.DoorOpening)
		{
			TimMinator.Play(Anims[2].Text);
			Timothy.GetComponent<TheTimsAnimsScr>().enabled = false;
			CurrState = Staters.TimLeaving;
		}
	}
	
	private void TimAtWorkM()
	{
		// Values[2] holds the current time, compared against the deadline Values[0] set in
		// AwaitingTimConsoleM.
		Values[2].ParamValue = Time.time;
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			Timothy.GetComponent<TheTimsAnimsScr>().enabled = true;
			AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, Timothy.transform.position, 0.5f);
			CameraMan.OtherToFollow = AnchorObjt;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.TimTalking;
		}
	}
	
	private void AwaitingTimConsoleM()
	{
		if(MoveTimToConsoleM(Values[8].ParamValue))
		{
			CameraMan.OtherToFollow = Timothy;
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			// Example: arriving at time 10 with Values[10] at 3 gives a deadline of 13, so Tim
			// works for 3 seconds.
			Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
			CurrState = Staters.TimAtWork;
		}
	}
	
	private void FirstTalkingM()
	{
		if(Dialogger.enabled)
		{
			// When the dialog index reaches Values[7] rounded, Tim appears and walks while the
			// talk continues. The frame that activates him does not move him yet.
			if(Dialogger.CurrentDialog >= Mathf.RoundToInt(Values[7].ParamValue))
			{
				if(!Timothy.activeInHierarchy)
				{
					Timothy.SetActive(true);
					TimMinator.Play(Anims[2].Text);
				}
				else
				{
					TimMinator.Play(Anims[2].Text);
					MoveTimToConsoleM(Values[8].ParamValue);
				}
				
			}
		}
		else
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = false;
			Explorer.right = true;
			CurrState = Staters.AwaitingTim;
		}
	}
	
	/// <summary>
	/// Moves Timothy right at Values[9] per second and returns true only when local x is already at
	/// or past MoveToX, so callers switch states one frame after arrival. While no dialog is open,
	/// it also turns the player and the grey kid toward him.
	/// </summary>
	private bool MoveTimToConsoleM (float MoveToX)
	{
		bool TheReturn = false;
		if(Timothy.transform.localPosition.x >= MoveToX)
		{
			TheReturn = true;
		}
		else
		{
			Timothy.transform.Translate(Vector3.right * Values[9].ParamValue  * Time.deltaTime);
		}
		if(!Dialogger.enabled)
		{
			if(Timothy.transform.position.x < PlayerS.transform.position.x)
			{
				Explorer.left = true;
				Explorer.right = false;
			}
			else
			{
				Explorer.left = false;
				Explorer.right = true;
			}
			
			if(Timothy.transform.position.x < GrayKid.transform.position.x)
			{
				GraySpritter.FlipX = true;
			}
			else
			{
				GraySpritter.FlipX = false;
			}
		}
		return TheReturn;
	}
	
	private void AwaitingLandingM ()
	{
		if(Explorer.GroundBelow)
		{
			AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, GrayKid.transform.position, 0.5f);
			CameraMan.OtherToFollow = AnchorObjt;
			// Places the dialog box at the player before the first dialog set is enabled.
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.FirstTalking;
		}
	}
}
