/*
 * Plays a scripted NPC sequence. When the player enters the trigger, the player is locked into
 * Interacting, the camera follows the NPC and the first dialog runs. After that dialog the NPC
 * visits three positions in turn; at each one it goes, preps, blows (disabling a candle object and
 * storing its pref) and waits. After a final dialog the two lights fade out, the object
 * deactivates, and control returns to the player and camera. The timed states share a start and
 * end window kept in Values[0] and Values[1].
 */
using UnityEngine;
using System.Collections.Generic;

public class BroBlowieManagerScr : MonoBehaviour {
	//Preferences List
	public PrefsBuilderScript EnablerPref;

	//Variable Bit
	private GameObject PlayerS;
	/// <summary>
	/// Cached on the first trigger entry and kept afterward.
	/// </summary>
	private Explore_Movement Explorer;
	private Character_Follow CameraMan;
	public GameObject BroBlowie;
	private tk2dSprite BroSpritter;
	private tk2dSpriteAnimator BroMinator;
	public ParticleSystem BroParticler;
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	public GameObject FirstCandle;
	public PrefsBuilderScript FirstCandlePref;
	public GameObject SecondCandle;
	public PrefsBuilderScript SecondCandlePref;
	public GameObject ThirdCandle;
	public PrefsBuilderScript ThirdCandlePref;
	public Light FrontBroLight;
	/// <summary>
	/// Intensities captured in Start so DisappearingM can fade from them.
	/// </summary>
	private float FrontIntent;
	public Light BackBroLight;
	private float BackIntent;
	public Staters CurrState;

	//Lists
	public List <DialogPrefChooserScript> Dialogs = new List <DialogPrefChooserScript>();
	/// <summary>
	/// Anims[0] plays at rest between steps, Anims[1] when blowing starts, and Anims[2] when
	/// disappearing.
	/// </summary>
	public List <StringsBuilder> Anims = new List <StringsBuilder>();
	/// <summary>
	/// Used by index: 0 and 1 the window's start and end times, 2 movement fraction, 3 arrival
	/// tolerance, then the durations of prepping (4), blowing (5), waiting (6) and fading (7).
	/// </summary>
	public List <FloatsBuilder> Values = new List <FloatsBuilder>();
	/// <summary>
	/// The three positions visited in order.
	/// </summary>
	public List <Vector3> Poosers = new List <Vector3>();
	
	//Function For Player Entering Trigger
	void OnTriggerEnter (Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			//Setting Player Stuff
			if (Explorer == null) {
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			// Looked up again on each entry.
			CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Explorer.left = false;
			Explorer.right = true;
			//Setting Dialog Stuff
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			//Setting Bro Stuff
			BroSpritter.FlipX = true;
			//Setting Camera
			CameraMan.OtherToFollow = BroBlowie;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

			//Setting to Talk
			Dialogger.enabled = true;
			CurrState = Staters.FirstTalking;
		}
	}
	
	//Initiliazation;
	void Start () {
		// Stays inactive unless the enabler pref matches, and also once the third candle's pref
		// has been stored.
		if (PlayerPrefs.GetInt(EnablerPref.PrefName) != EnablerPref.PrefValue) {
			gameObject.SetActive(false);
		} else if (PlayerPrefs.GetInt(ThirdCandlePref.PrefName) == ThirdCandlePref.PrefValue) {
			gameObject.SetActive(false);
		} else {
			BroSpritter = BroBlowie.GetComponent<tk2dSprite>();
			BroMinator = BroBlowie.GetComponent<tk2dSpriteAnimator>();
			// Cleared so the particles appear only during blowing.
			BroParticler.Stop ();
			BroParticler.Clear ();

			FrontIntent = FrontBroLight.intensity;
			BackIntent = BackBroLight.intensity;

			Dialogger = DialogObjt.GetComponent<DialogScript>();

			BroMinator.Play (Anims[0].Text);

			CurrState = Staters.AwaitingPlayer;
		}
	}
	
	//Uberman
	void Update () {
		UberM();
	}

	//UberManFunction;
	private void UberM() {
		switch (CurrState) {
			// AwaitingPlayer does nothing; only OnTriggerEnter moves the sequence on.
			case Staters.AwaitingPlayer : break;
			case Staters.FirstTalking : FirstTalkM(); break;
			case Staters.GoingToFirst : GoingToM(Staters.PreppingFirst, Poosers[0]); break;
			case Staters.PreppingFirst : PreppingM(Staters.BlowingFirst); break;
			case Staters.BlowingFirst : BlowingM(Staters.WaitingFirst, FirstCandlePref, ref FirstCandle); break;
			case Staters.WaitingFirst : WaitingM(Staters.GoingToSecond); break;
			case Staters.GoingToSecond : GoingToM(Staters.PreppingSecond, Poosers[1]); break;
			case Staters.PreppingSecond : PreppingM(Staters.BlowingSecond); break;
			case Staters.BlowingSecond : BlowingM(Staters.WaitingSecond, SecondCandlePref, ref SecondCandle); break;
			case Staters.WaitingSecond : WaitingM(Staters.GoingToThird); break;
			case Staters.GoingToThird : GoingToM(Staters.PreppingThird, Poosers[2]); break;
			case Staters.PreppingThird : PreppingM(Staters.BlowingThird); break;
			case Staters.BlowingThird : BlowingM(Staters.WaitingThird, ThirdCandlePref, ref ThirdCandle); break;
			case Staters.WaitingThird : WaitingM(Staters.FinalTalking); break;
			case Staters.FinalTalking : FinalTalkingM(); break;
			case Staters.Disappearing : DisappearingM(); break;
		}
	}

	//For Each Stuffs
	private void DisappearingM () {
		//Setting Fadeout param
		float TimeNow = Time.time;
		// After the fade window ends, returns control to the player and the camera before
		// deactivating.
		if (TimeNow > Values[1].ParamValue) {
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			gameObject.SetActive(false);
		} else {
			// With a window from 10 to 12, at time 11 the factor is 0.5 and both lights are at
			// half intensity.
			float Facture = Mathf.InverseLerp(Values[0].ParamValue,Values[1].ParamValue,TimeNow);
			FrontBroLight.intensity = Mathf.Lerp(FrontIntent,0,Facture);
			BackBroLight.intensity = Mathf.Lerp(BackIntent,0,Facture);
		}
	}
	private void FinalTalkingM () {
		//Setting To Disappear has dialog has finished
		if (!Dialogger.enabled) {
			//Keeping Player interacting
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;

			//Setting Fade Time
			float TimeNow = Time.time;
			Values[0].ParamValue = TimeNow; Values[1].ParamValue = Values[0].ParamValue + Values[7].ParamValue;

			//Playing the disappearing animation
			BroMinator.Play (Anims[2].Text);

			//Setting to Disappear
			CurrState = Staters.Disappearing;

		}
	}
	/// <summary>
	/// Waits for the window to end. Before the final talk it sets the dialog and camera up again,
	/// the way OnTriggerEnter does.
	/// </summary>
	private void WaitingM (Staters ToState) {
		float TimeNow = Time.time;
		//Setting up Next STate and ResetingTime
		if (TimeNow > Values[1].ParamValue) {
			BroMinator.Play (Anims[0].Text);
			//Setting to Final Talking State
			if (ToState == Staters.FinalTalking) {
				//Setting Dialog Stuff
				DialogObjt.transform.position = PlayerS.transform.position;
				Dialogger.Dialogs = Dialogs[1].Dialogs;
				BroSpritter.FlipX = true;
				//Setting Camera
				CameraMan.OtherToFollow = BroBlowie;
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
				//Setting to Talk
				Dialogger.enabled = true;
			}
			//Moving to next state
			CurrState = ToState;
		}
	}
	/// <summary>
	/// The window set by PreppingM lasts Values[5]. Particles start at 65% of it, and the pref is
	/// saved and the candle disabled at 75%. For a window from 10 to 14, these happen at 12.6 and
	/// 13. When the window ends, a waiting window of Values[6] begins.
	/// </summary>
	private void BlowingM (Staters ToState, PrefsBuilderScript Preffer, ref GameObject ToDisable) {
		float TimeNow = Time.time;		
		//Reseting Time Adn Animation
		if (TimeNow > Values[1].ParamValue) {
			//Reseting Stuff
			Values[0].ParamValue = TimeNow; Values[1].ParamValue = Values[0].ParamValue + Values[6].ParamValue;
			BroMinator.Play (Anims[0].Text);
			BroParticler.Stop ();
			BroParticler.Clear ();
			//Moving States now
			CurrState = ToState;
		}
		
		//Turning it off int he moddle
		if (ToDisable.activeInHierarchy) {
			float TimePercentOne = Mathf.Lerp(Values[0].ParamValue, Values[1].ParamValue,0.65f);
			float TimePercentTwo = Mathf.Lerp(Values[0].ParamValue, Values[1].ParamValue,0.75f);
			if (TimeNow >= TimePercentOne && !BroParticler.isPlaying) BroParticler.Play ();
			if (TimeNow >= TimePercentTwo) {
				PlayerPrefs.SetInt(Preffer.PrefName, Preffer.PrefValue);
				ToDisable.SetActive(false);
			}
		}
	}
	/// <summary>
	/// Enters blowing after the prep window and opens a blowing window of Values[5].
	/// </summary>
	private void PreppingM (Staters ToState) {
		//Setting Ready Time
		float TimeNow = Time.time;
		//Changing State
		if (TimeNow > Values[1].ParamValue) {
			Values[0].ParamValue = TimeNow; Values[1].ParamValue = Values[0].ParamValue + Values[5].ParamValue;
			BroMinator.Play (Anims[1].Text);
			CurrState = ToState;
		}
	}
	/// <summary>
	/// Once the target is reached, opens a prep window of Values[4].
	/// </summary>
	private void GoingToM (Staters ToState, Vector3 GoingToPos) {
		//Setting to next state if Reached;
		if (MoveToPosM (GoingToPos)) {
			//Choosing Time
			Values[0].ParamValue = Time.time; Values[1].ParamValue = Values[0].ParamValue + Values[4].ParamValue;
			//Choosing Animation
			BroMinator.Play (Anims[0].Text);
			//Choosing State
			CurrState = ToState;
		}
	}
	/// <summary>
	/// Arrival uses a box of plus or minus Values[3] on x and half that on y, and z is ignored.
	/// Otherwise the NPC moves the fraction Values[2] toward the target, so it returns true only on
	/// a frame with no movement.
	/// </summary>
	private bool MoveToPosM (Vector3 TargetPos) {
		//Bool To Return
		bool ReadyToState = false;
		//Getting Info about bro
		Vector3 Broswana = BroBlowie.transform.position;
		//Getting Precision
		float Precisionos = Values[3].ParamValue;
		//Check if Close enough to change
		if (Broswana.x >= TargetPos.x - Precisionos && Broswana.x <= TargetPos.x + Precisionos && Broswana.y >= TargetPos.y - Precisionos/2 && Broswana.y <= TargetPos.y + Precisionos/2) {
			ReadyToState = true;
		} else {
			//Moving over if not done
			Broswana = Vector3.Lerp(Broswana, TargetPos, Values[2].ParamValue);
			//Setting Bro's postiion to it.
			BroBlowie.transform.position = Broswana;
		}
				return ReadyToState;
	}
	/// <summary>
	/// After the dialog closes, keeps the player locked and unflips the sprite before the candle
	/// route starts.
	/// </summary>
	private void FirstTalkM () {
		if(!Dialogger.enabled) {
			//Keeping Player interacting
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			//Reset Bro facing
			BroSpritter.FlipX = false;
			//Setting to Remove Candles now
			CurrState = Staters.GoingToFirst;
		}
	}
	/// <summary>
	/// Declared in the order the sequence runs.
	/// </summary>
	public enum Staters {
		AwaitingPlayer,
		FirstTalking,
		GoingToFirst,
		PreppingFirst,
		BlowingFirst,
		WaitingFirst,
		GoingToSecond,
		PreppingSecond,
		BlowingSecond,
		WaitingSecond,
		GoingToThird,
		PreppingThird,
		BlowingThird,
		WaitingThird,
		FinalTalking,
		Disappearing
	}
}
