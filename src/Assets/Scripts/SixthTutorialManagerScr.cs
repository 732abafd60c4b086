/*
 * Runs a scripted fight tutorial that teaches the burst attack, one state per frame from Update.
 * It runs only when EnablingPref equals 1. It finds the player, waits for combat with
 * TutorialEnemy, and then steps through dialogs, the burst input, the burst attacks and a final
 * talk. Most waits end either when DialogScript disables itself or when Time.time passes a
 * deadline kept in Values. Finishing writes 0 to EnablingPref, so later Starts deactivate the
 * object at once.
 */
using UnityEngine;
using System.Collections.Generic;



public class SixthTutorialManagerScr : MonoBehaviour
{
						/// <summary>
						/// Indexed tuning and scratch slots: [0] is a deadline, [1] a start time
						/// and [2] the current time. [3] is a position tolerance, [4] and [10] are
						/// delays, [5] and [6] are press windows, [7] is the window length, and [8]
						/// and [9] are an attack counter and its limit.
						/// </summary>
						public List <FloatsBuilder> Values = new List<FloatsBuilder>();
		public string EnablingPref;
		
		GameObject PlayerS;
		Explore_Movement Explorer;
		tk2dSpriteAnimator PlayerMinator;
		public GameObject TutorialEnemy;
		EnemyHealthPointsScript EnemScr;
		tk2dSpriteAnimator EnemMinator;
		public GameObject AnchorObjt;
		Character_Follow CameraMan;
		public GameObject DialogObjt;
		DialogScript Dialogger;
		public List <DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
		public CombatLimitersManagerScr LimitersManager;
		bool Limiter;
		public Vector2 [] ArrowPosOffsets;
		
		PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
		
		public Staters CurrState;
	public enum Staters
	{
		FindingPlayer,
		AwaitingCombat,
		AwaitingInCombat,
		IntroductionDialog,
		BurstAppearing,
		BurstTalking1,
		ShowingMeter,
		BurstTalking2,
		AwaitingBurstInput,
		InBurstTalk1,
		InBurstInput,
		BurstAttacking,
		InBurstTalk2,
		BurstEntering,
		BurstExitting,
		FinalTalk
	}

		// Use this for initialization
		void Start () {
			// Any value other than 1, including the 0 written by FinalTalkingM, deactivates the
			// tutorial.
			if(PlayerPrefs.GetInt(EnablingPref)!=1)
			{
				UsedBootM();
			}
			else{
				UnUsedBootM();
			}
		}
		void Update () {
			UberM();
		}

		void UberM()
		{
			switch(CurrState)
			{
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
			case Staters.BurstAppearing:
				BurstAppearingM();
				break;
			case Staters.BurstTalking1:
				BurstTalking1M();
				break;
			case Staters.ShowingMeter:
				ShowingBurstMeterM();
				break;
			case Staters.BurstTalking2:
				BurstTalking2M();
				break;
			case Staters.AwaitingBurstInput:
				BurstInputtingM();
				break;
			case Staters.BurstEntering:
				BurstEnteringM();
				break;
			case Staters.InBurstTalk1:
				InBurstTalking1M();
				break;
			case Staters.InBurstInput:
				InBurstInputtingM();
				break;
			case Staters.BurstAttacking:
				InBurstAttackingM();
				break;
			case Staters.InBurstTalk2:
				InBurstTalking2M();
				break;
			case Staters.BurstExitting:
				BurstEndingM();
				break;
			case Staters.FinalTalk:
				FinalTalkingM();
				break;
			}
		}
		
		/// <summary>
		/// Runs once the last dialog closes. It hands the camera, enemy and player back to normal
		/// combat, then deactivates this tutorial.
		/// </summary>
		void FinalTalkingM()
		{
			if(!Dialogger.enabled)
			{
				PlayerPrefs.SetInt(EnablingPref, 0);
				
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
				EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Prepping;
				Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
				Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
				
				EnemScr.MakeSaltyPrepM();
								
				gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Waits until the deadline set in InBurstTalking2M, which is Values[10] seconds after that
		/// dialog closed, then opens the final dialog.
		/// </summary>
		void BurstEndingM()
		{
			Values[2].ParamValue = Time.time;
			if(Values[2].ParamValue > Values[0].ParamValue)
			{
				EnemMinator.Play(EnemScr.Anims[0].Text);
				
				Dialogger.Dialogs = Dialogs[5].Dialogs;
				Dialogger.enabled = true;
				CurrState = Staters.FinalTalk;
			}
		}

		void InBurstTalking2M()
		{
			if(!Dialogger.enabled)
			{
				PlayerMinator.Play(Explorer.Anims[1].Text);
				Values[1].ParamValue = Time.time;
				Values[0].ParamValue = Values[1].ParamValue + Values[10].ParamValue;
				
				CurrState = Staters.BurstExitting;
			}
		}

		void InBurstAttackingM()
		{
			PlayerMinator.AnimationCompleted = BurstAttackingDelgator;
		}
		/// <summary>
		/// The handler clears itself so it runs once per attack clip. Values[8] restarts at 0 on
		/// burst entry, so with Values[9] = 2 the checks see 0, 1 and 2, and the third attack leads
		/// to the dialog. That is Values[9] + 1 attacks in all.
		/// </summary>
		void BurstAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
		{
			PlayerMinator.AnimationCompleted = null;
			KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
			PlayerMinator.Play(Explorer.Anims[85].Text);
			
			if(Values[8].ParamValue >= Values[9].ParamValue)
			{
				Dialogger.Dialogs = Dialogs[4].Dialogs;
				Dialogger.enabled = true;
				Trackingtong.TutArrowStopperAtM();
						
				CurrState = Staters.InBurstTalk2;
			}
			else{
				Values[8].ParamValue ++;
				CurrState = Staters.InBurstInput;
			}
		}

		void InBurstInputtingM()
		{
			bool TheInput = false;
			switch(Explorer.CurrentInput)
			{
			case Explore_Movement.InputType.MouseAndKey:
				if(Input.GetKeyDown(KeyCode.A))
				{
					TheInput = true;
				}
				break;
			case Explore_Movement.InputType.PcController:
				if(Input.GetButtonDown("joystick button 2"))
				{
					TheInput = true;
				}
				break;
			}

			if(TheInput)
			{
				Explorer.BurstSwordUseM();
				Explorer.BurstDamageProcessMethod();
				CurrState = Staters.BurstAttacking;
			}
		}

		void InBurstTalking1M()
		{
			if(!Dialogger.enabled)
			{
				Trackingtong.TutArrowPointAtM(LimitersManager.SwordAbler.TargetObjt, ArrowPosOffsets[2]);
				CurrState = Staters.InBurstInput;
			}
		}

		void BurstEnteringM()
		{
			PlayerMinator.AnimationCompleted = BurstEnteringDelgator;
		}
		void BurstEnteringDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
		{
			PlayerMinator.Play(Explorer.Anims[85].Text);
			
			Dialogger.Dialogs = Dialogs[3].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.InBurstTalk1;
		}

		/// <summary>
		/// Each key opens a window ending Values[7] seconds after it is pressed, and input fires
		/// while both windows are open. With a window of 0.2, Q at 10.0 sets 10.2 and E at 10.15
		/// sets 10.35, so both are still open at 10.15 and the burst starts.
		/// </summary>
		void BurstInputtingM()
		{
			bool TheInput = false;
			Values[2].ParamValue = Time.time;
			switch(Explorer.CurrentInput)
			{
			case Explore_Movement.InputType.MouseAndKey:
				if(Input.GetKeyDown(KeyCode.Q))
				{
					Values[5].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
				}
				if(Input.GetKeyDown(KeyCode.E))
				{
					Values[6].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
				}
				if(Values[5].ParamValue >= Values[2].ParamValue && Values[6].ParamValue > Values[2].ParamValue)
				{
					TheInput = true;
				}
				break;
			case Explore_Movement.InputType.PcController:
				if(Input.GetButtonDown("joystick button 4"))
				{
					Values[5].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
				}
				if(Input.GetButtonDown("joystick button 5"))
				{
					Values[6].ParamValue = Values[2].ParamValue + Values[7].ParamValue;
				}
				if(Values[5].ParamValue >= Values[2].ParamValue && Values[6].ParamValue > Values[2].ParamValue)
				{
					TheInput = true;
				}
				break;
			}

			if(TheInput)
			{
				Trackingtong.TutArrowStopperAtM();
				Values[8].ParamValue = 0f;
				
				Explorer.BurstFabSpawningM();
				EnemMinator.Play(EnemScr.Anims[8].Text);
				PlayerMinator.Play(Explorer.Anims[83].Text);
				Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[22].Clip);
				CurrState = Staters.BurstEntering;
			}
		}

		void BurstTalking2M()
		{
			if(!Dialogger.enabled)
			{
				Trackingtong.TutArrowPointAtM(Explorer.BurstInputObjt, ArrowPosOffsets[0]);
				// Fills burst energy to its maximum before the player is asked to trigger it.
				Explorer.CurrBurstEnergy = Explorer.MaxBurstEnergy;
				CurrState = Staters.AwaitingBurstInput;
			}
		}

		/// <summary>
		/// Values[0] was set in BurstTalking1M to the dialog-close time plus Values[4], so the
		/// meter arrow appears after that delay.
		/// </summary>
		void ShowingBurstMeterM()
		{
			Values[2].ParamValue = Time.time;
			if(Values[2].ParamValue > Values[0].ParamValue)
			{
				Trackingtong.TutArrowPointAtM(PlayerS.GetComponent<PlayerBurstEnergyManagerScr>().MeterObjt, ArrowPosOffsets[1]);
				Dialogger.Dialogs = Dialogs[2].Dialogs;
				Dialogger.enabled = true;
				CurrState = Staters.BurstTalking2;
			}
		}

		void BurstTalking1M()
		{
			if(!Dialogger.enabled)
			{
				Values[1].ParamValue = Time.time;
				Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
				CurrState = Staters.ShowingMeter;
			}
		}

		/// <summary>
		/// Waits until the burst input HUD piece has moved within Values[3] of its mover's end
		/// height. With EndPos.y of -2 and a tolerance of 0.1, any y from -1.9 to -2.1 passes.
		/// </summary>
		void BurstAppearingM()
		{
			Vector3 CurrPos = Explorer.BurstInputObjt.transform.localPosition;
			Vector3 EndPos = Explorer.BurstInputObjt.GetComponent<CombatHudPieceMoverScr>().EndPos;
			if(CurrPos.y >=EndPos.y-Values[3].ParamValue && CurrPos.y <=EndPos.y+Values[3].ParamValue)
			{
				Trackingtong.TutArrowPointAtM(Explorer.BurstInputObjt, ArrowPosOffsets[0]);
				Dialogger.Dialogs = Dialogs[1].Dialogs;
				Dialogger.enabled = true;
				CurrState = Staters.BurstTalking1;
			}
		}

		/// <summary>
		/// Both sides are forced into manual control every frame while the intro dialog is open.
		/// </summary>
		void FirstTalkingM()
		{
			KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
			KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
			
			if(!Dialogger.enabled)
			{
				// Unlocking the burst is saved as a preference before the HUD piece is shown.
				PlayerPrefs.SetInt("CanUseBurst", 1);
				Explorer.CombatUseRefreshM();
				Explorer.BurstInputObjt.SetActive(true);
				CurrState = Staters.BurstAppearing;
			}
		}

		/// <summary>
		/// Each frame, the camera anchor is held halfway between player and enemy and the enemy is
		/// kept in manual control. The intro dialog starts at the player's position once the player
		/// reaches the Selecting fight state.
		/// </summary>
		void AwaitingInCombatM()
		{
			KeepAnchorAtMidM();
			
			KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
			EnemMinator.Play(EnemScr.Anims[0].Text);
			if(Explorer.Fight_States==Explore_Movement.Fighting_States.Selecting)
			{
				Explorer.CastHitM(Vector3.right);
			
				KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
				Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Sword;
				Explorer.EnemyLeft = false;
				Explorer.EnemyRight = true;
				PlayerMinator.Play(Explorer.Anims[1].Text);
				
				DialogObjt.transform.position = PlayerS.transform.position;
				Dialogger.Dialogs = Dialogs[0].Dialogs;
				Dialogger.enabled = true;
				CurrState = Staters.IntroductionDialog;
			}
		}

		void AwaitingCombatM()
		{
			if(EnemScr.InCombat)
			{
				CurrState = Staters.AwaitingInCombat;
			}
		}

		/// <summary>
		/// Takes at least three frames: the first locates the player object, the next caches its
		/// components, and the one after that moves on.
		/// </summary>
		void FindingPlayerM()
		{
			if(Explorer==null)
			{
				if(PlayerS==null)
				{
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

		void KeepAnchorAtMidM()
		{
			AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, TutorialEnemy.transform.position, 0.5f);
			if(CameraMan.CurrentStates!=Character_Follow.CameraStates.FollowingOther)
			{
				CameraMan.OtherToFollow = AnchorObjt;
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			}
		}

		/// <summary>
		/// The state is written only when it differs, so repeated calls each frame leave a matching
		/// state untouched.
		/// </summary>
		void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep)
		{
			if(EnemScr.CurrCombatState!=ToKeep)
			{
				EnemScr.CurrCombatState = ToKeep;
			}
		}
		
		void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep)
		{
			if(Explorer.CurrBattleState != ToKeep)
			{
				Explorer.CurrBattleState = ToKeep;
			}
		}

		/// <summary>
		/// Caches enemy, dialog and main camera components; the player is found later, in
		/// FindingPlayerM.
		/// </summary>
		void UnUsedBootM()
		{
			EnemScr = TutorialEnemy.GetComponent<EnemyHealthPointsScript>();
			EnemMinator = TutorialEnemy.GetComponent<tk2dSpriteAnimator>();
			
			Dialogger = DialogObjt.GetComponent<DialogScript>();
			
			CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			
			CurrState = Staters.FindingPlayer;
		}

		void UsedBootM()
		{
			gameObject.SetActive(false);
		}
}
