/*
 * Runs a one-time scripted combat tutorial that only starts when the "CombatTutorial" player pref
 * is 1; otherwise the object turns itself off in Start. Each frame UberM first finds the player,
 * then caches its movement, HUD and shield parts, and only after both steps runs the state
 * machine. WaitingCombat waits for a fight to begin, stops horizontal motion and sets up the
 * battle at once if grounded, or goes through WaitingToFall if airborne. Talking reads the dialog
 * index each frame and runs the block whose DialogActions value matches it, forcing HUD choices,
 * enemy combat states and one-shot attacks. When the dialog component turns off, control goes back
 * to the player, the pref is set to 0 and this object deactivates.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialScr : MonoBehaviour {
	/// <summary>
	/// Only used to look up the player object, once per frame, until it is found.
	/// </summary>
	PlayerTrackingFunctions Trackingong = new PlayerTrackingFunctions();
	/// <summary>
	/// Each ParamValue is rounded to an int and compared with the current dialog index; TalkingTutM
	/// reads entries 0 to 16, so the list needs at least 17 entries.
	/// </summary>
	public List<FloatsBuilder> DialogActions = new List<FloatsBuilder>(); //oh dear god what have i done you can potentially have an infinite size list of this
	/// <summary>
	/// One-shot flags. A dialog line stays current for many frames, so each action sets its flag
	/// after firing and then never repeats. Indices 0 to 8 are read, so at least nine entries are
	/// needed.
	/// </summary>
	public List<BoolsBuilder> ActionBoolers = new List<BoolsBuilder>();
	
	GameObject PlayerS;
	tk2dSpriteAnimator PAmminator;
	Explore_Movement Explorer;
	GameObject BattleHUD;
	GameObject AttackHUD;
	GameObject PlayerShield;
	PlayerShieldScr PlayerShielder;
	GameObject TutEnemy;
	EnemyHealthPointsScript EnemLifer;
	Character_Follow Cameraman;
	DialogScript Dialogger;
	
	public GameObject OtherTut;
	public enum States{
		WaitingCombat,
		WaitingToFall,
		Talking,
		Done
	}
	/// <summary>
	/// Starts at WaitingCombat, the first enum value, unless it is set otherwise in the Inspector.
	/// </summary>
	public States CurrState; 
	// Use this for initialization
	void Start () {
		// GetInt returns 0 for a missing key, so the tutorial runs only when the pref was
		// explicitly set to 1.
		if(PlayerPrefs.GetInt("CombatTutorial") == 1){
			Dialogger = GetComponent<DialogScript>();
			Cameraman = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
		}
		else{
			gameObject.SetActive(false);
		}
	
	}
	
	// Update is called once per frame
	void Update () {
		UberM();
	}
	/// <summary>
	/// Setup is spread over frames: the frame that finds the player does no more, the next one
	/// caches components, and only later frames run the states. PlayerShielder being null marks the
	/// components as not yet cached.
	/// </summary>
	void UberM(){
		if(PlayerS == null){
			PlayerS = Trackingong.PlayerFindingMethod(PlayerS);
		}
		else if(PlayerShielder == null){
			Explorer = PlayerS.GetComponent<Explore_Movement>();
			PAmminator = PlayerS.GetComponent<tk2dSpriteAnimator>();
			BattleHUD = Explorer.Battle_HUD;
			AttackHUD = Explorer.Battle_Attack_HUD;
			PlayerShield = Explorer.PlayerShield;
			PlayerShielder = PlayerShield.GetComponent<PlayerShieldScr>();
		}
		else{
			// Done has no case, so nothing happens in that state.
			switch(CurrState){
				case States.WaitingCombat:
					AwaitingCombatM();
					break;
				case States.WaitingToFall:
					AwaitingFallM();
					break;
				case States.Talking:
					TalkingTutM();
					break;
			}
		}
	}
	void TalkingTutM(){ //i'm going to regret this so much; if you somehow don't use the same dialogue as me, this is going to A. use the wrong things at the wrong time and B. error that buddy out
		// Puts the battle HUD back at its top level with Attack and Sword selected.
		if(CheckIfCurrDiagEquals(DialogActions[0].ParamValue)){
			Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
			Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
			Explorer.Battle_HUD.SetActive(true);
			Explorer.Battle_Attack_HUD.SetActive(false);
		}
		if(CheckIfCurrDiagEquals(DialogActions[1].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
			// This runs every frame while the line is shown, so any cursor move by the player is
			// undone on the next frame.
			if(Explorer.Battle_HUD_Select != Explore_Movement.Battle_HUD_Objects.Potion){
				Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Potion;
			}
		}
		if(CheckIfCurrDiagEquals(DialogActions[2].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
			if(Explorer.Battle_HUD_Select != Explore_Movement.Battle_HUD_Objects.Run){
				Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Run;
			}
		}
		if(CheckIfCurrDiagEquals(DialogActions[3].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
			if(Explorer.Battle_HUD_Select != Explore_Movement.Battle_HUD_Objects.Attack){
				Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
			}
		}
		if(CheckIfCurrDiagEquals(DialogActions[4].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
			// Opens the attack submenu only once, when it is not already active.
			if(!Explorer.Battle_Attack_HUD.activeInHierarchy){
				Explorer.Fight_States = Explore_Movement.Fighting_States.Attacking;
				Explorer.Battle_Attack_HUD.SetActive(true);
			}
		}
		if(CheckIfCurrDiagEquals(DialogActions[5].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
			// Plays the sword attack toward whichever side the enemy is on: Anims 5 for left, 6
			// for right.
			if(!ActionBoolers[0].Booler){
				if(Explorer.EnemyLeft){
					Explorer.MainFightCommandMethod(Explorer.Anims[5].Text, Explore_Movement.LefterRighterter.Left,Explorer.CharacterSounds[5].Clip,Explorer.CharacterSounds[6].Clip);
				}
				if(Explorer.EnemyRight){
					Explorer.MainFightCommandMethod(Explorer.Anims[6].Text, Explore_Movement.LefterRighterter.Right,Explorer.CharacterSounds[5].Clip,Explorer.CharacterSounds[6].Clip);
				}
				ActionBoolers[0].Booler = true;
			}
		}
		if(CheckIfCurrDiagEquals(DialogActions[6].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Prepping);
			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
		}
		if(CheckIfCurrDiagEquals(DialogActions[7].ParamValue)){
			if(!ActionBoolers[1].Booler){
				if(Explorer.EnemyLeft){
					Explorer.MainFightCommandMethod(Explorer.Anims[7].Text,Explore_Movement.LefterRighterter.Left,Explorer.CharacterSounds[7].Clip,Explorer.CharacterSounds[8].Clip);
				}
				if(Explorer.EnemyRight){
					Explorer.MainFightCommandMethod(Explorer.Anims[8].Text,Explore_Movement.LefterRighterter.Right,Explorer.CharacterSounds[7].Clip,Explorer.CharacterSounds[8].Clip);
				}
				ActionBoolers[1].Booler = true;
			}
		}
		if(CheckIfCurrDiagEquals(DialogActions[8].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Slingshot;
		}
		if(CheckIfCurrDiagEquals(DialogActions[9].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
			if(!ActionBoolers[2].Booler){
				if(Explorer.EnemyLeft){
					Explorer.MainFightCommandMethod(Explorer.Anims[9].Text,Explore_Movement.LefterRighterter.Left,Explorer.CharacterSounds[9].Clip,Explorer.CharacterSounds[6].Clip);
				}
				if(Explorer.EnemyRight){
					Explorer.MainFightCommandMethod(Explorer.Anims[10].Text,Explore_Movement.LefterRighterter.Right,Explorer.CharacterSounds[9].Clip,Explorer.CharacterSounds[6].Clip);
				}
				ActionBoolers[2].Booler = true;
			}
		}
		if(CheckIfCurrDiagEquals(DialogActions[10].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Prepping);
			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
			// Raises the shield only once, but ShieldHoldingM keeps being called every frame while
			// this line is current.
			if(!ActionBoolers[3].Booler){
				Explorer.ShieldInvokingM();
				PlayerShield.SetActive(true);
				ActionBoolers[3].Booler = true;
			}
			Explorer.ShieldHoldingM();
		}
		if(CheckIfCurrDiagEquals(DialogActions[11].ParamValue)){
			// On the first frame the enemy's limiter is reset and the player is set defending. On
			// later frames, once shield durability drops below max (the shield has taken a hit),
			// attacking stops and the enemy goes back to Friendly.
			if(!ActionBoolers[4].Booler){
				EnemLifer.AttackLimiter =0;
				Explorer.Defending = true;
				Explorer.IsAttacking = true;
				ActionBoolers[4].Booler = true;
			}
			else if(PlayerShielder.ShieldDuability < PlayerShielder.ShieldMaxDura){
				Explorer.IsAttacking = false;
				KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Friendly);
			}
		}
		if(CheckIfCurrDiagEquals(DialogActions[12].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Prepping);
			if(!ActionBoolers[5].Booler){
				Explorer.ShieldReleaseM();
				Explorer.Defending = false;
				ActionBoolers[5].Booler = true;
			}
		}
		if(CheckIfCurrDiagEquals(DialogActions[13].ParamValue)){
			// The enemy plays a hint animation facing the player, Anims 3 for left and 2 for
			// right, and is set to Hinting only once.
			if(EnemLifer.CurrCombatState != EnemyHealthPointsScript.CombatStates.Hinting && !ActionBoolers[6].Booler){
				EnemLifer.AttackLimiter = 0;
				if(EnemLifer.PlayerLeft){
					EnemLifer.gameObject.GetComponent<tk2dSpriteAnimator>().Play(EnemLifer.Anims[3].Text);
				}
				if(EnemLifer.PlayerRight){
					EnemLifer.gameObject.GetComponent<tk2dSpriteAnimator>().Play(EnemLifer.Anims[2].Text);
				}
				EnemLifer.CurrCombatState = EnemyHealthPointsScript.CombatStates.Hinting;
			}
			
			// The hint is finished when the enemy's shown sprite id equals the last frame of its
			// current clip. Only then is the countering shield raised.
			if(!ActionBoolers[6].Booler && TutEnemy.GetComponent<tk2dSprite>().spriteId == TutEnemy.GetComponent<tk2dSpriteAnimator>().CurrentClip.frames[TutEnemy.GetComponent<tk2dSpriteAnimator>().CurrentClip.frames.Length-1].spriteId){
				Explorer.ShieldInvokingM();
				Explorer.Defending = true;
				Explorer.Countering = true;
				PlayerShield.SetActive(true);
				ActionBoolers[6].Booler = true;
			}
			// Before the shield goes up the player keeps holding; after it, the enemy's coroutines
			// are stopped every frame so it stays frozen.
			if(ActionBoolers[6].Booler){
				EnemLifer.StopAllCoroutines();
			}
			else{
				Explorer.ShieldHoldingM();
			}
			
		}
		if(CheckIfCurrDiagEquals(DialogActions[14].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Stunned);
			if(!ActionBoolers[7].Booler){
				Explorer.ShieldReleaseM();
				ActionBoolers[7].Booler = true;
			}
		}
		if(CheckIfCurrDiagEquals(DialogActions[15].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Stunned);
			if(!ActionBoolers[8].Booler){
				Explorer.BeatBox.Beated = true;
				if(Explorer.EnemyLeft){
					Explorer.MainFightCommandMethod(Explorer.Anims[5].Text, Explore_Movement.LefterRighterter.Left,Explorer.CharacterSounds[5].Clip,Explorer.CharacterSounds[6].Clip);
				}
				if(Explorer.EnemyRight){
					Explorer.MainFightCommandMethod(Explorer.Anims[6].Text, Explore_Movement.LefterRighterter.Right,Explorer.CharacterSounds[5].Clip,Explorer.CharacterSounds[6].Clip);
				}
				ActionBoolers[8].Booler = true;
			}
		}
		if(CheckIfCurrDiagEquals(DialogActions[16].ParamValue)){
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Stunned);
			Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
			Explorer.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Attack;
			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
			Explorer.Battle_HUD.SetActive(true);
			Explorer.Battle_Attack_HUD.SetActive(false);
		}
		// Checked every frame after the dialog blocks. Setting the pref to 0 makes Start turn the
		// tutorial off on later loads. The enemy is left in Prepping so the fight carries on
		// normally.
		if(!Dialogger.enabled){
			Explorer.Defending = false;
			Explorer.Countering = false;
			Cameraman.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			Explorer.Over_State = Explore_Movement.Player_States.Fighting;
			PlayerPrefs.SetInt("CombatTutorial",0);
			KeepEnemyIn(EnemyHealthPointsScript.CombatStates.Prepping);
			gameObject.SetActive(false);
		}
		else{
			// While the dialog runs, the player is held in the Other state so normal input does
			// not act.
			KeepPlayerInOther();
		}
	}
	void AwaitingFallM(){ //shouldn't happen, but part of a failsafe just in case
		// Same setup as the grounded path of AwaitingCombatM, plus an idle animation that faces
		// the enemy, Anims 0 for left and 1 for right.
		if(Explorer.GroundBelow){
			transform.position = PlayerS.transform.position;
			KeepPlayerInOther();
			Explorer.Battle_HUD_Select =  Explore_Movement.Battle_HUD_Objects.Attack;
			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
			Explorer.Battle_HUD.SetActive(true);
			Explorer.Battle_Attack_HUD.SetActive(false);
			if(Explorer.EnemyLeft){
				PAmminator.Play(Explorer.Anims[0].Text);
			}
			else if(Explorer.EnemyRight){
				PAmminator.Play(Explorer.Anims[1].Text);
			}
			TutEnemy = Explorer.TouchedEnemy;
			EnemLifer = TutEnemy.GetComponent<EnemyHealthPointsScript>();
			CameraManTutter();
			Dialogger.enabled = true;
			CurrState = States.Talking;
		}
	}
	void AwaitingCombatM(){
		if(Explorer.Over_State == Explore_Movement.Player_States.Fighting){
			// Horizontal velocity is cleared and vertical velocity kept, so an airborne player
			// still falls.
			PlayerS.rigidbody.velocity = new Vector3(0,PlayerS.rigidbody.velocity.y,0);
			Explorer.MovementVector = new Vector3(0,PlayerS.rigidbody.velocity.y,0);
			// A grounded player starts the tutorial now. An airborne player is put in Interacting
			// and left to land in WaitingToFall.
			if(Explorer.GroundBelow){
				transform.position = PlayerS.transform.position;
				KeepPlayerInOther();
				Explorer.Battle_HUD_Select =  Explore_Movement.Battle_HUD_Objects.Attack;
				Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
				Explorer.Battle_HUD.SetActive(true);
				Explorer.Battle_Attack_HUD.SetActive(false);
				TutEnemy = Explorer.TouchedEnemy;
				EnemLifer = TutEnemy.GetComponent<EnemyHealthPointsScript>();
				CameraManTutter();
				Dialogger.enabled = true;
				CurrState = States.Talking;
			}
			else{
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				CurrState = States.WaitingToFall;
			}
		}
	}
	void KeepPlayerInOther(){
		if(Explorer.Over_State != Explore_Movement.Player_States.Other){
			Explorer.Over_State = Explore_Movement.Player_States.Other;
		}
	}
	bool CheckIfCurrDiagEquals(float ToCheck){
		// The float is rounded before comparing, so a ParamValue of 2.6 matches dialog 3.
		if(Dialogger.CurrentDialog == Mathf.RoundToInt(ToCheck)){
			return true;
		}
		return false;
	}
	void CameraManTutter(){
		// Places OtherTut halfway between the two on x, at the enemy's height. Example: enemy x
		// 10, player x 4 gives 10 + (4 - 10)/2 = 7. The else branch gives the same midpoint when
		// the enemy is on the left.
		if(TutEnemy.transform.position.x > PlayerS.transform.position.x){
			OtherTut.transform.position = new Vector3(TutEnemy.transform.position.x + (PlayerS.transform.position.x -TutEnemy.transform.position.x)/2,TutEnemy.transform.position.y,0);
		}
		else{
			OtherTut.transform.position = new Vector3(TutEnemy.transform.position.x - (TutEnemy.transform.position.x -PlayerS.transform.position.x)/2,TutEnemy.transform.position.y,0);
		}
		// The camera then frames both fighters, and the music box under the camera switches to its
		// fighting state.
		Cameraman.OtherToFollow = OtherTut;
		Cameraman.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		Cameraman.gameObject.GetComponentInChildren<MusicBoxScript>().CurrState = MusicBoxScript.BoxesState.Fighting;
	}
	void KeepEnemyIn(EnemyHealthPointsScript.CombatStates Keeper){
		// The state is written only when it differs, but coroutines are stopped on every call, so
		// calling this each frame keeps the enemy from acting.
		if(EnemLifer.CurrCombatState != Keeper){
			EnemLifer.CurrCombatState = Keeper;
		}
		EnemLifer.StopAllCoroutines();
	}
}
