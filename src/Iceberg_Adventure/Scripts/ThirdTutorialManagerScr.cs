/*
 * Runs a one-time scripted combat tutorial that teaches the slingshot attack against a set enemy,
 * as a state machine driven from Update. Start reads an int pref. Only when it equals 1 are the
 * enemy, dialog and camera references cached and the machine started; otherwise the object
 * switches itself off. Each frame Update dispatches on CurrState, and each handler polls the
 * player, enemy, dialog or animator and moves to the next state, so the states run in enum order.
 * Dialog steps chain by enabling the DialogScript and waiting for its enabled flag to turn false.
 * Animation steps hand off through tk2d AnimationCompleted callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class ThirdTutorialManagerScr : MonoBehaviour
{
	public enum Staters
	{
		FindingPlayer,
		AwaitingCombat,
		AwaitingInCombat,
		IntroductionDialog,

		SlingAppearing,
		SlingTalking,
		SlingInputting,
		SlingPrepping,
		SlingHolding,
		SlingAttacking,

		EnemyHurting,
		FinalDialog,
	}

	/// <summary>
	/// Name of the PlayerPrefs int that gates the tutorial: 1 runs it, and FinalTalkingM writes 0
	/// when it ends so later loads skip it.
	/// </summary>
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

	public CombatLimitersManagerScr LimitersManager;

	public Vector2 ArrowPosOffset;

	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	public Staters CurrState;

	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	/// <summary>
	/// One-shot guard so SlingAttackingM throws the stone once; re-armed to false when the sling
	/// input is accepted.
	/// </summary>
	bool Limiter;
	/// <summary>
	/// Set when the enemy is seen playing Anims 6 or 7 during EnemyHurting; FinalTalkingM calls
	/// MothyBattleSetting2M again only when this stayed false.
	/// </summary>
	bool Hitted;

	void Start()
	{
		if (PlayerPrefs.GetInt(EnablingPref) != 1)
		{
			UsedBootM();
		}
		else
		{
			UnUsedBootM();
		}
	}

	void Update()
	{
		UberM();
	}

	void UberM()
	{
		switch (CurrState)
		{
			case Staters.FindingPlayer:
			{
				FindingPlayerM();
				break;
			}

			case Staters.AwaitingCombat:
			{
				AwaitingCombatM();
				break;
			}
			case Staters.AwaitingInCombat:
			{
				AwaitingInCombatM();
				break;
			}
			case Staters.IntroductionDialog:
			{
				FirstTalkingM();
				break;
			}

			case Staters.SlingAppearing:
			{
				SlingAppearingM();
				break;
			}
			case Staters.SlingTalking:
			{
				SlingTalkingM();
				break;
			}
			case Staters.SlingInputting:
			{
				SlingInputtingM();
				break;
			}
			case Staters.SlingPrepping:
			{
				SlingPreppingM();
				break;
			}
			case Staters.SlingHolding:
			{
				SlingHoldingM();
				break;
			}
			case Staters.SlingAttacking:
			{
				SlingAttackingM();
				break;
			}
			
			case Staters.EnemyHurting:
			{
				EnemyHurtingM();
				break;
			}
			case Staters.FinalDialog:
			{
				FinalTalkingM();
				break;
			}
		}
	}

	void FinalTalkingM()
	{
		// Once the last dialog closes, this clears the pref, hands the camera back to the player,
		// prepares the enemy for real combat and returns the player to grounded selection. It then
		// deactivates this object, which stops further Updates.
		if (!Dialogger.enabled)
		{
			PlayerPrefs.SetInt(EnablingPref, 0);
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			if (!Hitted)
			{
				EnemScr.MothyBattleSetting2M();
			}
			EnemScr.MakeCombatMothyPrepM();

			Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
			Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;

			gameObject.SetActive(false);
		}
	}

	void EnemyHurtingM()
	{
		// Values[4] is a seconds timer zeroed in SlingAttackingDelgator, and Values[3] is its
		// limit; with Values[3] = 1.5 the final dialog opens on the first frame past 1.5 s of
		// accumulated deltaTime.
		Values[4].ParamValue += Time.deltaTime;
		if (Values[4].ParamValue > Values[3].ParamValue)
		{
			Dialogger.Dialogs = Dialogs[2].Dialogs;

			Dialogger.enabled = true;
			CurrState = Staters.FinalDialog;
		}
		else
		{
			if (!Hitted)
			{
				if (EnemScr.GetComponent<tk2dSpriteAnimator>().IsPlaying(EnemScr.Anims[6].Text) || EnemScr.GetComponent<tk2dSpriteAnimator>().IsPlaying(EnemScr.Anims[7].Text))
				{
					Hitted = true;
				}
			}
		}
	}

	void SlingAttackingM()
	{
		// CurrentFrame >= 0 holds once the throw clip is playing; Limiter keeps SlingStoneThrowM2
		// from firing again on later frames of the clip.
		if (PlayerMinator.CurrentFrame >= 0 && Limiter == false)
		{
			Explorer.SlingStoneThrowM2();
			Limiter = true;
		}

		// This is a plain assignment, so setting it again each frame still leaves a single
		// handler; the handler clears it so later clips don't come back into this step.
		PlayerMinator.AnimationCompleted = SlingAttackingDelgator;
	}

	void SlingAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		PlayerMinator.AnimationCompleted = null;
		Explorer.SlingObjts.SetActive(false);

		// Returns the player to the Anims[0] clip and zeroes the hurt timer before EnemyHurting
		// starts counting.
		PlayerMinator.Play(Explorer.Anims[0].Text);

		Values[4].ParamValue = 0;

		CurrState = Staters.EnemyHurting;
	}

	void SlingHoldingM()
	{
		Explorer.SlingHolding2M();

		// The hold ends on the first frame the throw input is no longer held: W for mouse and
		// keyboard, joystick button 3 for a controller. For any other input type Dealer stays
		// false and the hold continues.
		bool Dealer = false;
		switch (Explorer.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
			{
				if (!Input.GetKey(KeyCode.W))
				{
					Dealer = true;
				}
				break;
			}
			case Explore_Movement.InputType.PcController:
			{
				if (!Input.GetButton("joystick button 3"))
				{
					Dealer = true;
				}
				break;
			}
		}

		if (Dealer)
		{
			PlayerMinator.Play(Explorer.Anims[46].Text);
			CurrState = Staters.SlingAttacking;
		}
	}

	void SlingPreppingM()
	{
		// The prep clip (Anims[44]) was started by SlingInputtingM; when it completes, the
		// delegate shows the sling objects, starts the hold clip and moves to SlingHolding.
		PlayerMinator.AnimationCompleted = SlingPreppingDelgator;
	}

	void SlingPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		Explorer.SlingObjts.SetActive(true);

		PlayerMinator.Play(Explorer.Anims[45].Text); 

		CurrState = Staters.SlingHolding;
	}

	void SlingInputtingM()
	{
		// GetKeyDown and GetButtonDown are true only on the frame of the press, so the sling
		// starts once per press.
		bool Dealer = false;
		switch (Explorer.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
			{
				if (Input.GetKeyDown(KeyCode.W))
				{
					Dealer = true;
				}
				break;
			}
			case Explore_Movement.InputType.PcController:
			{
				if (Input.GetButtonDown("joystick button 3"))
				{
					Dealer = true;
				}
				break;
			}
		}

		if (Dealer)
		{
			Trackingtong.TutArrowStopperAtM();

			// Charges the sling's stamina cost, read from the player's own Values[21].
			Explorer.CurrStamina -= Explorer.Values[21].ParamValue;

			EnemScr.MothyBattleSetting2M();
			KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);

			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Slingshot;

			Limiter = false;

			PlayerMinator.Play(Explorer.Anims[44].Text);

			Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[16].Clip);

			CurrState = Staters.SlingPrepping;
		}
	}

	void SlingTalkingM()
	{
		if (!Dialogger.enabled)
		{
			CurrState = Staters.SlingInputting;
		}
	}

	void SlingAppearingM()
	{
		// Waits for the limiter manager to go Idle after showing the sling option. It then points
		// the tutorial arrow at its target, shifted by ArrowPosOffset, and opens the second
		// dialog.
		if (LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
		{
			Trackingtong.TutArrowPointAtM(LimitersManager.SlingAbler.TargetObjt, ArrowPosOffset);

			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.SlingTalking;
		}
	}

	void FirstTalkingM()
	{
		// Applied again every frame while the intro dialog is open, so neither side leaves manual
		// control before the sling is unlocked.
		KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
		KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);

		if (!Dialogger.enabled)
		{
			LimitersManager.ActivateOne(LimitersManager.SlingAbler);

			CurrState = Staters.SlingAppearing;
		}
	}

	void AwaitingInCombatM()
	{
		// Each frame until the player reaches Selecting, the camera stays on the player–enemy
		// midpoint and the enemy is held friendly on its Anims[0] clip.
		KeepAnchorAtMidM();
		KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.Friendly);
		EnemMinator.Play(EnemScr.Anims[0].Text);

		if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
		{
			// Once the player can select, it is made to face the enemy on the left and the
			// slingshot is preselected. The intro dialog then opens at the player's position.
			Explorer.CastHitM(Vector3.left);
			KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Slingshot;
			Explorer.EnemyLeft = true;
			Explorer.EnemyRight = false;
			PlayerMinator.Play(Explorer.Anims[0].Text);

			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.IntroductionDialog;
		}
	}

	void AwaitingCombatM()
	{
		if (EnemScr.InCombat)
		{
			CurrState = Staters.AwaitingInCombat;
		}
	}

	void FindingPlayerM()
	{
		// Resolves the player over several frames: one to find the object, the next to cache its
		// animator and Explore_Movement, and the next to move on to AwaitingCombat.
		if (Explorer == null)
		{
			if (PlayerS == null)
			{
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			}
			else
			{
				PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		else
		{
			CurrState = Staters.AwaitingCombat;
		}
	}

	void KeepAnchorAtMidM()
	{
		// A factor of 0.5 gives the midpoint: player at x 0 and enemy at x 4 put the anchor at x
		// 2, which the camera follows.
		AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, TutorialEnemy.transform.position, 0.5f);

		// Switches the camera only when it isn't already following another object, so repeated
		// calls don't reassign it every frame.
		if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
		{
			CameraMan.OtherToFollow = AnchorObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		}
	}

	void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep)
	{
		if (EnemScr.CurrCombatState != ToKeep)
		{
			EnemScr.CurrCombatState = ToKeep;
		}
	}
	void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep)
	{
		if (Explorer.CurrBattleState != ToKeep)
		{
			Explorer.CurrBattleState = ToKeep;
		}
	}

	void UnUsedBootM()
	{
		// Runs only when the pref equals 1; it caches the enemy, dialog and main-camera
		// components, while the player is looked up later in FindingPlayerM.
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
