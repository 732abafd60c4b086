/*
 * Drives a scripted tutorial fight as a per-frame state machine. Start either deactivates the
 * object or caches the enemy, dialog and camera components and begins at FindingPlayer; Update
 * then runs the one method matching CurrState. Each state polls a condition, such as the shared
 * Dialogger being disabled after its lines end, LimitersManager reaching 0, a key or axis press,
 * an animation frame or callback, or a Time.time deadline. It then loads the next dialog set and
 * advances CurrState. The sequence runs from finding the player through talk, potion, enemy
 * attack, healing and bribe lessons to a final dialog that hands control back.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecondTutorialManagerScr : MonoBehaviour
{
	/// <summary>
	/// PlayerPrefs key read in Start: the tutorial runs only when it holds 1, and FinalTalkingM
	/// writes 0 so later loads deactivate it straight away.
	/// </summary>
	public string EnablingPref;

	/// <summary>
	/// Filled in by FindingPlayerM rather than Start, so every state after FindingPlayer assumes
	/// PlayerS, Explorer and PlayerMinator are already set.
	/// </summary>
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSpriteAnimator PlayerMinator;

	public GameObject TutorialEnemy;
	private EnemyHealthPointsScript EnemScr;
	private tk2dSpriteAnimator EnemMinator;

	public GameObject AnchorObjt;
	private Character_Follow CameraMan;

	public GameObject DialogObjt;
	private DialogScript Dialogger;

	public CombatLimitersManagerScr LimitersManager;

	/// <summary>
	/// Dialog sets by index, as the states use them: 0 IntroductionDialog, 1 DialogoDeMierda, 2
	/// ProvocationDialog, 3 PotionDialog, 4 FinalDialog, 5 AfterEnemyDialog, 6 BribeIntroDialog, 7
	/// BribeDialog. At least eight entries are needed.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	/// <summary>
	/// Index 0 offsets the arrow at the talk target, index 1 at the potion target.
	/// </summary>
	public Vector2[] ArrowPosOffsets;

	/// <summary>
	/// Timing slots used around the attack: 2 holds the time the attack animation ended, 5 the wait
	/// length, 3 their sum as the deadline, and 4 the latest Time.time.
	/// </summary>
	public List <FloatsBuilder> Values = new List<FloatsBuilder>();

	public enum Staters
	{
		FindingPlayer,
		AwaitingCombat,
		AwaitingInCombat,
		IntroductionDialog,
		TalkAppearing,
		TalkInputting,
		EnemyDialog,
		/// <summary>
		/// Explicit numbers keep every value distinct: PotionAppearing = 7 resumes after
		/// EnemyDialog (6), so FinalDialog is 15 and DialogoDeMierda 16, AfterEnemyDialog takes 17
		/// and the bribe states run 18 to 22. Unity stores serialized enums as numbers, so
		/// renumbering changes what saved values mean.
		/// </summary>
		AfterEnemyDialog = 17,
		PotionAppearing = 7,
		ProvocationDialog,
		AminowanaHinting1,
		AminowanaAttacking,
		PlayerHurting,
		PotionDialog,
		PotionInputting,
		Healing,
		FinalDialog,
		DialogoDeMierda,
		BribeIntroDialog = 18,
		BribeAppearing,
		BribeDialog,
		BribeInputting,
		Bribbing,
	}

	public Staters CurrState;

	/// <summary>
	/// Set when the attack damage lands so it applies once per attack; cleared on every frame of
	/// PotionInputting and BribeInputting.
	/// </summary>
	private bool Limiter;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();	

	// Use this for initialization
	void Start () 
	{
		// PlayerPrefs.GetInt returns 0 for an absent key, so anything but an explicit 1
		// deactivates this object at once.
		if (PlayerPrefs.GetInt(EnablingPref) != 1)
		{
			UsedBootM();
		}
		else
		{
			UnUsedBootM();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}

	/// <summary>
	/// Runs one state method per frame. State methods only assign CurrState, so a new state's
	/// method first runs on a later frame.
	/// </summary>
	private void UberM()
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
			case Staters.TalkAppearing:
				TalkAppearingM();
				break;
			case Staters.DialogoDeMierda:
				MierdaTalkingM();
				break;
			case Staters.TalkInputting:
				TalkInputtingM();
				break;
			case Staters.EnemyDialog:
				EnemyTalkingM();
				break;
			case Staters.AfterEnemyDialog:
				AfterEnemTalkM();
				break;
			case Staters.PotionAppearing:
				PotionAppearingM();
				break;
			case Staters.ProvocationDialog:
				ProvocationTalkingM();
				break;
			case Staters.AminowanaHinting1:
				AttackHintingM();
				break;
			case Staters.AminowanaAttacking:
				AminoAttacking();
				break;
			case Staters.PlayerHurting:
				PlayerHurtingM();
				break;
			case Staters.PotionDialog:
				PotionTalkingM();
				break;
			case Staters.PotionInputting:
				PotionPressM();
				break;
			case Staters.Healing:
				HealingM();
				break;
			case Staters.BribeIntroDialog:
				BribeIntroTalkingM();
				break;
			case Staters.BribeAppearing:
				BribeAppearingM();
				break;
			case Staters.BribeDialog:
				BribeTalkingM();
				break;
			case Staters.BribeInputting:
				BribeInputtingM();
				break;
			case Staters.Bribbing:
				BribbingM();
				break;
			case Staters.FinalDialog:
				FinalTalkingM();
				break;
		}
	}

	/// <summary>
	/// Once the last dialog closes, control goes back: the camera follows the player, the enemy
	/// turns Friendly, and the player returns to Selecting and Grounded. The pref is reset to 0,
	/// and deactivating the object stops further Update calls.
	/// </summary>
	private void FinalTalkingM()
	{
		if (Dialogger.enabled == false)
		{
			PlayerPrefs.SetInt(EnablingPref, 0);
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;
			EnemScr.MakeAminoPrepM();
			Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;
			Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Waits for the enemy's BribeSoFar to rise above 0. The completion callback is reassigned
	/// every frame, including the frame that switches to FinalDialog.
	/// </summary>
	private void BribbingM()
	{
		if (TutorialEnemy.GetComponent<EnemyBribeScr>().BribeSoFar > 0)
		{
			Dialogger.Dialogs = Dialogs[4].Dialogs;
            Dialogger.enabled = true;
			CurrState = Staters.FinalDialog;
		}

		PlayerMinator.AnimationCompleted = BribbingDelgator;
	}

	/// <summary>
	/// Clears its own subscription first so it runs only once, then returns the player to manual
	/// control and plays index-1 animations on both fighters.
	/// </summary>
	private void BribbingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		PlayerMinator.AnimationCompleted = null;
		KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
		PlayerMinator.Play(Explorer.Anims[1].Text);
		EnemMinator.Play(EnemScr.Anims[1].Text);
	}

	/// <summary>
	/// B or Escape on keyboard, or joystick button 6 on a controller, counts as a press; any other
	/// input type never presses.
	/// </summary>
	private void BribeInputtingM()
	{
		Limiter = false;
		bool Pressing = false; 
		switch(Explorer.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
				if (Input.GetKeyDown(KeyCode.B) || Input.GetKeyDown(KeyCode.Escape)) Pressing = true;
				break;
			case Explore_Movement.InputType.PcController:
				if (Input.GetButtonDown ("joystick button 6")) Pressing = true;
				break;
		}		

		if (Pressing)
		{
			Explorer.PublicCombatBribeInputPressM();
			CurrState = Staters.Bribbing;
		}
	}

	private void	BribeTalkingM()
	{
		if (Dialogger.enabled == false)
		{
			CurrState = Staters.BribeInputting;
		}
	}

	/// <summary>
	/// Holds both fighters in manual control until the bribe GUI, faded in by BribeIntroTalkingM,
	/// reports StandBy, then opens dialog 7.
	/// </summary>
	private void BribeAppearingM()
	{
		KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
		KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
		if (PlayerS.GetComponent<BribeGuiManagerScr>().CurrState == BribeGuiManagerScr.Staters.StandBy)
		{
			Dialogger.Dialogs = Dialogs[7].Dialogs;
            Dialogger.enabled = true;
			CurrState = Staters.BribeDialog;
		}
	}

	/// <summary>
	/// When the intro dialog closes, sets the CanUseBribe pref to 1, starts the bribe GUI fade-in
	/// and calls CombatUseRefreshM before waiting on the GUI.
	/// </summary>
	private void BribeIntroTalkingM()
	{
		KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
		KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);

		if (Dialogger.enabled == false)
		{
			PlayerPrefs.SetInt("CanUseBribe", 1);
			PlayerS.GetComponent<BribeGuiManagerScr>().CurrState = BribeGuiManagerScr.Staters.StandByFadeIn;
			Explorer.CombatUseRefreshM();
			CurrState = Staters.BribeAppearing;
		}
	}

	/// <summary>
	/// Registers the heal callback every frame. It fires when the player animation in progress
	/// after CombatPotionMethod2 completes.
	/// </summary>
	private void HealingM()
	{
		PlayerMinator.AnimationCompleted = HealingDelgator;
	}

	/// <summary>
	/// Resets both fighters' animations, moves the dialog box to the player and opens dialog 6 to
	/// begin the bribe lesson.
	/// </summary>
	private void HealingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
		PlayerMinator.Play(Explorer.Anims[1].Text);
		EnemMinator.Play(EnemScr.Anims[1].Text);

		DialogObjt.transform.position = PlayerS.transform.position;
		Dialogger.Dialogs = Dialogs[6].Dialogs;
        Dialogger.enabled = true;
		CurrState = Staters.BribeIntroDialog;
	}

	/// <summary>
	/// Left arrow, or the Combat X axis below -0.5 on a controller, uses the potion. Other input
	/// types never press.
	/// </summary>
	private void PotionPressM()
	{
		Limiter = false;
		bool Pressing = false; 
		switch(Explorer.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
				if (Input.GetKeyDown(KeyCode.LeftArrow)) Pressing = true;
				break;
			case Explore_Movement.InputType.PcController:
				if (Input.GetAxis("Combat X") < -0.5) Pressing = true;
				break;
		}		

		if (Pressing)
		{
			Trackingtong.TutArrowStopperAtM();
			Explorer.CombatPotionMethod2();
			CurrState = Staters.Healing;
		}
	}

	private void PotionTalkingM()
	{
		if (Dialogger.enabled == false)
		{
			CurrState = Staters.PotionInputting;
		}
	}

	/// <summary>
	/// Refreshes slot 4 each frame and compares it with the deadline in slot 3. With a deadline of
	/// 13.5, the first frame after t = 13.5 opens dialog 3.
	/// </summary>
	private void PlayerHurtingM()
	{
		Values[4].ParamValue = Time.time;
		if (Values[4].ParamValue > Values[3].ParamValue)			
		{
			PlayerMinator.Play(Explorer.Anims[1].Text);
			EnemMinator.Play(EnemScr.Anims[1].Text);
			Dialogger.Dialogs = Dialogs[3].Dialogs;
            Dialogger.enabled = true;
			CurrState = Staters.PotionDialog;
		}
	}

	/// <summary>
	/// Damage lands on the first frame the enemy animator reaches the attack's damage frame;
	/// Limiter keeps later frames from repeating it. Health is clamped at zero: 10 health and 4
	/// damage gives 6, while 3 health and 5 damage gives 0.
	/// </summary>
	private void AminoAttacking()
	{
		if (EnemMinator.CurrentFrame >= EnemScr.Attacks[0].AnimDamageFrame && !Limiter)
		{
			PlayerHeatlhScript HealthPointer = PlayerS.GetComponent<PlayerHeatlhScript>();
			int DamTaken = EnemScr.Attacks[0].Damage;
			if (HealthPointer.CurrentHealth > DamTaken)
			{
				HealthPointer.CurrentHealth -= DamTaken;
			}
			else if (HealthPointer.CurrentHealth <= DamTaken)
			{
				HealthPointer.CurrentHealth = 0;
			}
			Trackingtong.PlayOneShotOnSecondary(EnemScr.Attacks[0].AttackSound);
			PlayerMinator.Play(Explorer.Anims[39].Text);
			Explorer.PlayRandomDamageSound();
			Limiter = true;
		}

		// Re-registered every frame; AttackingDelgator fires when the attack animation completes.
		EnemMinator.AnimationCompleted = AttackingDelgator;
	}

	/// <summary>
	/// Records the end time and sets the deadline. With an end time of 12.0 and Values[5] of 1.5,
	/// Values[3] becomes 13.5.
	/// </summary>
	private void AttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		EnemMinator.Play(EnemScr.Anims[1].Text);
		Values[4].ParamValue = Time.time;
		Values[2].ParamValue = Values[4].ParamValue;
		Values[3].ParamValue = Values[2].ParamValue + Values[5].ParamValue;
		CurrState = Staters.PlayerHurting;
	}

	private void AttackHintingM()
	{
		EnemMinator.AnimationCompleted = AttackHintingDelgator;
	}

	/// <summary>
	/// Fires when the pre-attack animation completes, starts the left-facing attack and moves on to
	/// the damage check.
	/// </summary>
	private void AttackHintingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		EnemMinator.Play(EnemScr.Attacks[0].AttackAnimLeft);
		CurrState = Staters.AminowanaAttacking;
	}

	/// <summary>
	/// After the provocation dialog closes, plays the enemy's left-facing pre-attack animation and
	/// hint sound to warn of the attack.
	/// </summary>
	private void ProvocationTalkingM()
	{
		if (Dialogger.enabled == false)
		{
			EnemMinator.Play(EnemScr.Attacks[0].PreAttackAnimLeft);
			Trackingtong.PlayOneShotOnSecondary(EnemScr.Attacks[0].HintSound, 0.9f);
			CurrState = Staters.AminowanaHinting1;
		}
	}

	/// <summary>
	/// Waits for LimitersManager to report CurrState 0 after the ActivateOne call made by
	/// AfterEnemTalkM, then points the arrow at the potion target and opens dialog 2.
	/// </summary>
	private void PotionAppearingM()
	{
		if(LimitersManager.CurrState == 0)
		{
			Trackingtong.TutArrowPointAtM(LimitersManager.PotionAbler.TargetObjt, ArrowPosOffsets[1]);

			Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
			CurrState = Staters.ProvocationDialog;
		}
	}

	/// <summary>
	/// After the second dialog closes, calls InventoryAdderNoLetterMethod(0) on the player's
	/// inventory, then activates PotionAbler and waits for it in PotionAppearing.
	/// </summary>
	private void AfterEnemTalkM()
	{
		if (Dialogger.enabled == false)
		{
			PlayerS.GetComponent<PlayerInventory>().InventoryAdderNoLetterMethod(0);
			EnemMinator.Play(EnemScr.Anims[1].Text);
			LimitersManager.ActivateOne(LimitersManager.PotionAbler);
			CurrState = Staters.PotionAppearing;
		}
	}

	/// <summary>
	/// After the enemy's own lines close, the player's dialog 5 opens at the player's position.
	/// </summary>
	private void EnemyTalkingM()
	{
		if (Dialogger.enabled == false)
		{
			KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
			PlayerMinator.Play(Explorer.Anims[1].Text);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;
			CurrState = Staters.AfterEnemyDialog;
		}
	}

	/// <summary>
	/// Right arrow, or Combat X above 0.5, uses the talk command: the arrow hides, a character
	/// sound plays and the enemy's own DialogScript lines are loaded into the shared Dialogger.
	/// </summary>
	private void TalkInputtingM()
	{
		bool Pressing = false; 
		switch(Explorer.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
				if (Input.GetKeyDown(KeyCode.RightArrow)) Pressing = true;
				break;
			case Explore_Movement.InputType.PcController:
				if (Input.GetAxis("Combat X") > 0.5) Pressing = true;
				break;
		}		

		if (Pressing)
		{
			Trackingtong.TutArrowStopperAtM();
			Trackingtong.PlayOneShotOnSecondary(Explorer.CharacterSounds[43].Clip);

			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = TutorialEnemy.GetComponent<DialogScript>().Dialogs;
            Dialogger.enabled = true;
			CurrState = Staters.EnemyDialog;
		}
	}

	/// <summary>
	/// After dialog 1 closes, the player stands in manual control until the talk input arrives.
	/// </summary>
	private void MierdaTalkingM()
	{
		if (Dialogger.enabled == false)
		{
			KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
			PlayerMinator.Play(Explorer.Anims[1].Text);
			CurrState = Staters.TalkInputting;
		}
	}

	/// <summary>
	/// Same wait as PotionAppearingM, but for TalkAbler, whose activation FirstTalkingM started.
	/// </summary>
	private void TalkAppearingM()
	{
		if(LimitersManager.CurrState == 0)
		{
			Trackingtong.TutArrowPointAtM(LimitersManager.TalkAbler.TargetObjt, ArrowPosOffsets[0]);

			KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
			PlayerMinator.Play(Explorer.Anims[1].Text);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
			CurrState = Staters.DialogoDeMierda;
		}
	}

	/// <summary>
	/// The intro dialog from AwaitingInCombatM is showing; both fighters are held in manual control
	/// every frame until it closes.
	/// </summary>
	private void FirstTalkingM()
	{
		KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
		KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
		if (Dialogger.enabled == false)
		{
			LimitersManager.ActivateOne(LimitersManager.TalkAbler);
			CurrState = Staters.TalkAppearing;
		}
	}

	/// <summary>
	/// While combat starts, the camera stays on the midpoint anchor and the enemy is held idle.
	/// Once the player reaches Selecting, CastHitM(Vector3.right) is called and dialog 0 opens.
	/// </summary>
	private void AwaitingInCombatM()
	{
		KeepAnchorAtMidM();
		KeepEnemyStateM(EnemyHealthPointsScript.CombatStates.ManualCOntrol);
		EnemMinator.Play(EnemScr.Anims[1].Text);
		if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
		{
			Explorer.CastHitM(Vector3.right);
			KeepPlayerStateM(Explore_Movement.PlayerBattleStates.ManualControl);
			PlayerMinator.Play(Explorer.Anims[1].Text);

			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
			CurrState = Staters.IntroductionDialog;
		}
	}

	private void AwaitingCombatM()
	{
		if (EnemScr.InCombat)
		{
			CurrState = Staters.AwaitingInCombat;
		}
	}

	/// <summary>
	/// Needs at least three frames: one to find PlayerS, one to cache its components, and one to
	/// advance. If the player lacks Explore_Movement, it stays in this state.
	/// </summary>
	private void FindingPlayerM()
	{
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

	/// <summary>
	/// Midpoint of player and enemy, e.g. x 0 and x 4 gives x 2. The camera is switched to follow
	/// the anchor only when it isn't already following another object.
	/// </summary>
	private void KeepAnchorAtMidM()
	{
		AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, TutorialEnemy.transform.position, 0.5F);

		if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
		{
			CameraMan.OtherToFollow = AnchorObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		}
	}

	/// <summary>
	/// Writes only on change. Several states call this every frame, so it reasserts the state over
	/// any change made elsewhere.
	/// </summary>
	private void KeepEnemyStateM(EnemyHealthPointsScript.CombatStates ToKeep)
	{
		if (EnemScr.CurrCombatState != ToKeep)
		{
			EnemScr.CurrCombatState = ToKeep;
		}
	}

	private void KeepPlayerStateM(Explore_Movement.PlayerBattleStates ToKeep)
	{
		if (Explorer.CurrBattleState != ToKeep)
		{
			Explorer.CurrBattleState = ToKeep;
		}
	}

	/// <summary>
	/// The camera is looked up by the MainCamera tag and must carry Character_Follow.
	/// </summary>
	private void UnUsedBootM()
	{
		EnemScr = TutorialEnemy.GetComponent<EnemyHealthPointsScript>();
		EnemMinator = TutorialEnemy.GetComponent<tk2dSpriteAnimator>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		CameraMan =  GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		CurrState = Staters.FindingPlayer;
	}

	private void UsedBootM()
	{
		gameObject.SetActive(false);
	}
}
