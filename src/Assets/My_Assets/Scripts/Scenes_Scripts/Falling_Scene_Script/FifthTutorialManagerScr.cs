/*
 * A scripted hammer tutorial fight, run as a state machine that UberM steps once per frame. It
 * runs only when EnablingPref is 1. In order, it finds the player and waits until the enemy is in
 * combat. It then locks both sides in manual control with the camera on their midpoint and plays
 * an intro dialog. Next it reveals the hammer limiter and points an arrow at it, then walks the
 * player through pressing, holding and releasing the hammer key. It applies one hit, waits, shows
 * a final dialog, and finally restores normal combat, clears the preference and deactivates
 * itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class FifthTutorialManagerScr : MonoBehaviour {

	public enum Staters{
		FindingPlayer,
		AwaitingCombat,
		AwaitingInCombat,
		IntroductionDialog,
		HammerAppearing,
		HammerTalking,
		HammerInputting,
		HammerPrepping,
		HammerHolding,
		HammerAttacking,
		EnemyHurting,
		FinalDialog
	}

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	//-----
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	//------
	public string EnablingPref;

	//Player
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator PlayerMinator;
	//enem
	public GameObject TutorialEnemy;
	private EnemyHealthPointsScript EnemScr;
	private tk2dSpriteAnimator EnemMinator;
	//Other
	public GameObject AnchorObjt;
	private Character_Follow CameraMan;

	public GameObject DialogObjt;
	private DialogScript Dialogger;

	public CombatLimitersManagerScr LimitersManager;
	public Vector2 ArrowPosOffset;

	/// <summary>
	/// Entries of Values serve as timers. Values[2] holds the hit time, Values[3] the end of the
	/// hurt pause, Values[4] the current time, and Values[5] the pause length.
	/// </summary>
	public Staters CurrState = Staters.FindingPlayer;
	void Start () {
		if (PlayerPrefs.GetInt(EnablingPref) != 1){
			UsedBootM();
		}
		else{
			UnUsedBootM();
		}
	}

	void Update () {
		UberM();
	}

	/// <summary>
	/// Makes the hammer hit apply once per attack. HammerInputtingM resets it to false.
	/// </summary>
	bool Limiter;

	//--General
	private void UberM(){
		switch (CurrState){
		case Staters.FindingPlayer:
			FindingPlayerM();
		break;
		case Staters.AwaitingCombat:
			AwaitingCombatM();
		break;
		case Staters.AwaitingInCombat:
			AwaitingInCombatM();
		break;
		case Staters.IntroductionDialog:
			FirstTalkingM();
		break;
		case Staters.HammerAppearing:
			HammerAppearingM();
		break;
		case Staters.HammerTalking:
			HammerTalkingM();
		break;
		case Staters.HammerInputting:
			HammerInputtingM();
		break;
		case Staters.HammerPrepping:
			HammerPreppingM();
		break;
		case Staters.HammerHolding:
			HammerHoldingM();
		break;
		case Staters.HammerAttacking:
			HammerAttackingM();
		break;
		case Staters.EnemyHurting:
			EnemyHurtingM();
		break;
		case Staters.FinalDialog:
			FinalTalkingM();
		break;
		}
	}

	//------Part Amino-------------
	private void FinalTalkingM(){
		if (!Dialogger.enabled){
			// Storing 0 makes Start deactivate this manager from then on, because only a value of
			// 1 starts the tutorial.
			PlayerPrefs.SetInt(EnablingPref,0);
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
			EnemScr.MakeAminoPrepM();
			Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
			Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
			this.gameObject.SetActive(false);
		}
	}

	private void EnemyHurtingM(){
		// If the hit came at t=12 with Values[5] at 1.5, the enemy stays in the hurt clip until t
		// passes 13.5.
		Values[4].ParamValue = Time.time;
		if (Values[4].ParamValue > Values[3].ParamValue){
			EnemMinator.Play(EnemScr.Anims[0].Text);
			Dialogger.Dialogs = Dialogs[2].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.FinalDialog;
		}
	}

	private void HammerAttackingM(){
		// The hit lands on frame 20 of the attack clip or later. Limiter keeps the damage, camera
		// shake and timer from repeating on the frames that follow.
		if (PlayerMinator.CurrentFrame >= 20 && !Limiter){
			EnemMinator.Play(EnemScr.Anims[14].Text);
			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
			Explorer.NewEnemyHammerHittingMethod(EnemScr,Explorer.CharacterSounds[39].Clip,Explorer.PlayerPower*Mathf.RoundToInt(Explorer.Values[35].ParamValue));
			Trackingtong.ShakeTheCamM();
			Values[2].ParamValue = Time.time;
			Values[3].ParamValue = Values[2].ParamValue + Values[5].ParamValue;
			Limiter = true;
		}
		// The handler is assigned rather than added, so setting it every frame leaves one handler
		// attached.
		PlayerMinator.AnimationCompleted = HammerAttackingDelgator;
	}

	private void HammerAttackingDelgator(tk2dSpriteAnimator Amminator,tk2dSpriteAnimationClip Clipper){
		// The handler detaches itself so that later clips do not send the state back to
		// EnemyHurting.
		PlayerMinator.AnimationCompleted = null;
		PlayerMinator.Play(Explorer.Anims[0].Text);
		CurrState = Staters.EnemyHurting;
	}
	//------Hammer Part
	private void HammerHoldingM(){
		bool HoldChecker = false;
		switch (Explorer.CurrentInput){
		case Explore_Movement.InputType.MouseAndKey:
			if (!Input.GetKey(KeyCode.D)){
				HoldChecker = true;
			}
		break;
		case Explore_Movement.InputType.PcController:
			if (!Input.GetButton("joystick button 1")){
				HoldChecker = true;
			}
		break;
		}
		// Release counts only from frame 2 of the hold clip onward. An input type other than these
		// two never sets HoldChecker, so the state waits.
		if (HoldChecker && PlayerMinator.CurrentFrame >= 2){
			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
			PlayerMinator.Play(Explorer.Anims[58].Text);
			Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[38].Clip);
			CurrState = Staters.HammerAttacking;
		}
	}

	private void HammerPreppingM(){
		PlayerMinator.AnimationCompleted = HammerPreppingDelgator;
	}

	private void HammerPreppingDelgator(tk2dSpriteAnimator Amminator,tk2dSpriteAnimationClip Clipper){
		// The handler stays attached, so if the hold clip completes it replays the hold clip and
		// keeps HammerHolding. HammerAttackingM replaces it later.
		PlayerMinator.Play(Explorer.Anims[57].Text);
		CurrState = Staters.HammerHolding;
	}

	private void HammerInputtingM(){
		bool KeyChecker = false;
		switch (Explorer.CurrentInput){
		case Explore_Movement.InputType.MouseAndKey:
			if (Input.GetKeyDown(KeyCode.D)){
				KeyChecker = true;
			}
		break;
		case Explore_Movement.InputType.PcController:
			if (Input.GetButtonDown("joystick button 1")){
				KeyChecker = true;
			}
		break;
		}
		// A single key-down removes the hammer's stamina cost, plays the prep clip with its sound
		// and hides the arrow.
		if (KeyChecker){
			Trackingtong.TutArrowStopperAtM();
			Limiter = false;
			Explorer.CurrStamina -= Explorer.Values[22].ParamValue;
			PlayerMinator.Play(Explorer.Anims[56].Text);
			Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[16].Clip);
			CurrState = Staters.HammerPrepping;
		}
	}
	//-----Part Prep
	private void HammerTalkingM(){
		if (!Dialogger.enabled){
			CurrState = Staters.HammerInputting;
		}
	}

	private void HammerAppearingM(){
		// The arrow and dialog wait until the limiter manager is back in Idle after ActivateOne.
		if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle){
			Trackingtong.TutArrowPointAtM(LimitersManager.HammerAbler.TargetObjt,ArrowPosOffset);
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.HammerTalking;
		}
	}
	private void FirstTalkingM(){
		KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
		KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);

		if (!Dialogger.enabled){
			LimitersManager.ActivateOne(LimitersManager.HammerAbler);
			CurrState = Staters.HammerAppearing;
		}
	}

	private void AwaitingInCombatM(){
		KeepAnchorAtMidM();
		KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
		EnemMinator.Play(EnemScr.Anims[0].Text);
		// Setup waits until the player is in Selecting. It then faces the player left toward the
		// enemy, preselects the hammer and moves the dialog object onto the player.
		if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting){
			Explorer.CastHitM(Vector3.left);
			KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
			Explorer.EnemyLeft = true;
			Explorer.EnemyRight = false;
			PlayerMinator.Play(Explorer.Anims[0].Text);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.IntroductionDialog;
		}
	}

	private void AwaitingCombatM(){
		if (EnemScr.InCombat){
			CurrState = Staters.AwaitingInCombat;
		}
	}

	private void FindingPlayerM(){
		// This takes three frames: the first finds the player object, the next caches its
		// components, and the third advances to AwaitingCombat.
		if (Explorer == null){
			if (PlayerS == null){
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			}
			else{
				PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		else{
			CurrState = Staters.AwaitingCombat;
		}
	}
	//----Amino Keepers
	private void KeepAnchorAtMidM(){
		// The anchor is moved to the midpoint every frame. The camera is pointed at it only when
		// it is not already following some other object.
		AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position,TutorialEnemy.transform.position,0.5f);
		if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther){
			CameraMan.OtherToFollow = AnchorObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		}
	}

	private void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep){
		// The state is written only when it differs from the wanted one, so a value set elsewhere
		// is forced back each frame.
		if (EnemScr.CurrCombatState != ToKeep){
			EnemScr.CurrCombatState = ToKeep;
		}
	}

	private void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep){
		if (Explorer.CurrBattleState != ToKeep){
			Explorer.CurrBattleState = ToKeep;
		}
	}
	//------This Boot
	private void UnUsedBootM(){
		EnemScr = TutorialEnemy.GetComponent<EnemyHealthPointsScript>();
		EnemMinator = TutorialEnemy.GetComponent<tk2dSpriteAnimator>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		CurrState = Staters.FindingPlayer;
	}

	private void UsedBootM(){
		this.gameObject.SetActive(false);
	}
}
