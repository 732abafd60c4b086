/*
 * Runs a teleport portal as a three-state machine stepped from Update. In Idle it waits for the
 * player inside the trigger to press the action input. In Active it floats the player toward a
 * curve-driven height. In Done it keeps floating while a full-screen overlay fades in and the next
 * scene loads. StartPortalM prepares the player and starts two coroutines: TeleportTimer later
 * switches to Done, and the animator's completion callback sets Fading, which drives the fade.
 * Particle rate and looped audio follow whether the player stands in the trigger.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BossPortalScript : MonoBehaviour {
	//prefs
	public enum PortalStates {Idle, Active, Done};
	public PrefsBuilderScript PortalPref;
	public GameObject ActionIcon;
	/// <summary>
	/// Read from the particle system in Start; MinParticles is a fifth of it, so a rate of 50 gives
	/// 10.
	/// </summary>
	private float MaxParticles;
	private float MinParticles;
	/// <summary>
	/// Set only by the trigger callbacks, and only for the object already found as the player.
	/// </summary>
	private bool PlayerHere;
	/// <summary>
	/// Set by Faded when the player's current animation clip completes; it gates the overlay fade
	/// in DoneM.
	/// </summary>
	private bool Fading;
	public AudioClip StandBySound;
	public AudioClip ActiveSound;
	public AudioClip TeleportSound;
	public string NextScene;
	public AnimationCurve FloatCurve;
	/// <summary>
	/// Index use in this class: 0 is the delay before Done, 1 the float speed, 2 the base height
	/// offset, 3 the curve amplitude, 4 the curve period, 5 and 6 the current period's start and
	/// end times (written by FloatValuer), and 7 the alpha step per frame.
	/// </summary>
	public List<FloatsBuilder> FloatVals = new List<FloatsBuilder>();
	public Texture2D Filter;
	/// <summary>
	/// White with alpha forced to 0 in Start, so the overlay begins invisible.
	/// </summary>
	private Color GuiColorer = Color.white;
	
	//funcs
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator PlayerAmminator;
	public PortalStates CurrState;
	
	
	void OnTriggerEnter(Collider Detektor){
		// Comparing against PlayerS means contacts before the player has been found are ignored.
		if(Detektor.gameObject == PlayerS){
			PlayerHere = true;
		}	
	}
	
	void OnTriggerExit(Collider Detektor){
		if(Detektor.gameObject == PlayerS){
			PlayerHere = false;
		}
	}

	
	void Start () {
		MaxParticles = particleSystem.emissionRate;
		MinParticles = MaxParticles / 5;
		particleSystem.emissionRate = MinParticles;
		PlayerHere = false;
		Fading = false;
		GuiColorer.a = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	
	void OnGUI(){
		if(CurrState == PortalStates.Done){
			GUI.depth = 0;
			GUI.color = GuiColorer;
			GUI.DrawTexture(new Rect(0f,0f,(float)Screen.width,(float)Screen.height), Filter);
		}
	}
	
	void UberM(){
		// Until the player is found, no state logic, particle update or audio update runs.
		if(PlayerS == null){
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}else{
			if(Explorer == null){
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			ParticlesAmountStterMethod(PlayerHere, MaxParticles, MinParticles);
			switch(CurrState){
				case PortalStates.Idle:
					IdleM();
				break;
				case PortalStates.Active:
					ActiveM();
				break;
				case PortalStates.Done:
					DoneM();
				break;
			}
		}
	}
	
	void DoneM(){
		if(PlayerS.activeInHierarchy){
			// Same float motion as ActiveM, skipped while the player is inactive in the hierarchy.
			TranslateToPos(PlayerS, new Vector3(transform.position.x , transform.position.y + FloatVals[2].ParamValue + FloatVals[3].ParamValue * FloatCurve.Evaluate(Mathf.InverseLerp(FloatVals[5].ParamValue,FloatVals[6].ParamValue,Time.time)) , PlayerS.transform.position.z) , FloatVals[1].ParamValue);
		}
		// PlayerAmminator is assigned in StartPortalM, which always runs before Done can be
		// reached. Because TeleportTimer plays "Portal Fade" as it enters Done, the callback fires
		// when that clip ends.
		PlayerAmminator.AnimationCompleted = Faded;
		if(Fading){
			if(GuiColorer.a < 1f){
				// Alpha grows by a fixed step each frame, so the fade speed depends on frame rate:
				// a step of 0.02 reaches 1 after 50 frames.
				GuiColorer.a += FloatVals[7].ParamValue;
			}else{
				// Once the overlay is opaque, this sets the candle lifetime to 0, saves the player
				// prefs, stores this portal's pref and the current scene as PastScene, then loads
				// NextScene.
				Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.GetComponent<MrHandyCharacterScript>().CandleLifeTime = 0;
				PlayerTempprefSaver.PrefSaver();
				PlayerPrefs.SetInt(PortalPref.PrefName, PortalPref.PrefValue);
				PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
				Application.LoadLevel(NextScene);
			}
			// Ties the volume fade to the overlay alpha.
			Trackingtong.LerpVolToZeroM(GuiColorer.a);
		}
	}
	
	/// <summary>
	/// Matches the tk2d AnimationCompleted callback signature; its arguments are unused.
	/// </summary>
	void Faded(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper){
		Fading = true;
	}
	void ActiveM(){
		// The target y is the portal y plus FloatVals[2], plus FloatVals[3] times the curve at the
		// fraction of the current period. For example, a base of 1, an amplitude of 0.5 and a
		// curve value of 0.4 give the portal y plus 1.2.
		TranslateToPos(PlayerS, new Vector3(transform.position.x , transform.position.y + FloatVals[2].ParamValue + FloatVals[3].ParamValue * FloatCurve.Evaluate(Mathf.InverseLerp(FloatVals[5].ParamValue,FloatVals[6].ParamValue,Time.time)) , PlayerS.transform.position.z) , FloatVals[1].ParamValue);
	}
	
	/// <summary>
	/// Moves only along y, by Speed * deltaTime per frame, with no clamping. Near the target it
	/// steps past it and back, and it stops only on an exact match.
	/// </summary>
	void TranslateToPos(GameObject Obj, Vector3 TargetPos, float Speed){
		if(TargetPos.y > Obj.transform.position.y){
			Obj.transform.Translate(Vector3.up * Speed * Time.deltaTime);
		}else if(TargetPos.y < Obj.transform.position.y){
			Obj.transform.Translate(Vector3.down * Speed * Time.deltaTime);
		}
	}
	
	void IdleM(){
		Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
		if(PlayerHere){
			// Only the two listed input types can start the portal.
			switch(Explorer.CurrentInput){
			case Explore_Movement.InputType.MouseAndKey:
				if(Input.GetKeyDown(KeyCode.Return)){
					StartPortalM();
				}
				break;
			case Explore_Movement.InputType.PcController:
				if(Input.GetButtonDown("joystick button 2")){
					StartPortalM();
				}
				break;	
			}
			
		}
	}
	
	void StartPortalM(){
		PlayerAmminator = PlayerS.GetComponent<tk2dSpriteAnimator>();
		// Puts the player in the Teleporting state and zeroes movement. With gravity off below,
		// only TranslateToPos moves the player.
		Explorer.Over_State = Explore_Movement.Player_States.Teleporting;
		Explorer.MovementVector = Vector3.zero;
		PlayerS.rigidbody.velocity = Vector3.zero;
		// Sets the sprite flip from the player's facing flag.
		if (Explorer.left){ 
			PlayerS.GetComponent<tk2dSprite>().FlipX = false;
		}else{
			PlayerS.GetComponent<tk2dSprite>().FlipX = true;
		}
		PlayerS.rigidbody.useGravity = false;
		PlayerAmminator.Play("Portal Rise");
		// StartPortalM runs only from Idle and leaves Idle at once, so each coroutine starts once
		// per activation.
		StartCoroutine(FloatValuer(FloatVals[4].ParamValue));
		StartCoroutine(TeleportTimer());
		Trackingtong.ActionIconEnabler(ActionIcon, false);
		CurrState = PortalStates.Active;
	}
	
	/// <summary>
	/// Restarts itself every Timer seconds and rolls FloatVals[5] and [6] forward, so the curve
	/// input repeats from 0 to 1 for as long as this object lives.
	/// </summary>
	IEnumerator FloatValuer(float Timer){
		FloatVals[5].ParamValue = Time.time;
		FloatVals[6].ParamValue = FloatVals[5].ParamValue + Timer;
		yield return new WaitForSeconds(Timer);
		StartCoroutine(FloatValuer(Timer));
	}
	
	IEnumerator TeleportTimer(){
		yield return new WaitForSeconds(FloatVals[0].ParamValue);
		CurrState = PortalStates.Done;
		PlayerAmminator.Play("Portal Fade");
		Trackingtong.PlayOneShotOnSecondary(TeleportSound);
	}
	
	/// <summary>
	/// Called every frame. Besides setting the emission rate and loop clip, it keeps this source's
	/// playback position equal to that of the object tagged MusicBox, which must exist with an
	/// AudioSource.
	/// </summary>
	public void ParticlesAmountStterMethod(bool OnOff, float Max, float Min){
		if(OnOff){
			particleSystem.emissionRate = Max;
			Trackingtong.PlayLoopedOnSpecific(audio, ActiveSound);
			if(audio.clip == ActiveSound){
				if(audio.timeSamples != GameObject.FindWithTag("MusicBox").audio.timeSamples){
					audio.timeSamples = GameObject.FindWithTag("MusicBox").audio.timeSamples;
				}
			}
		}else{
			particleSystem.emissionRate =  Min;
			Trackingtong.PlayLoopedOnSpecific(audio, StandBySound);
			if(audio.clip == StandBySound){
				if(audio.timeSamples != GameObject.FindWithTag("MusicBox").audio.timeSamples){
					audio.timeSamples = GameObject.FindWithTag("MusicBox").audio.timeSamples;
				}
			}
		}
	}
}
