/*
 * Runs a one-time shield tutorial fight as a per-frame state machine. Update dispatches on
 * CurrState to one handler, and each handler either waits on a condition or does its step and
 * moves CurrState to the next stage. Control runs from finding the player, through waiting for the
 * tutorial enemy to enter combat, to a chain of dialogs, a block, and a slowed then frozen parry,
 * and ends with an enemy stun and a closing dialog. Dialog stages hand text to the shared
 * DialogScript and wait until it is disabled, while animation stages hook the enemy animator's
 * AnimationCompleted callback. Numbered slots of Values carry timings between stages.
 */
using UnityEngine;
using System.Collections.Generic;

public class FourthTutorialManagerScr : MonoBehaviour 
{
	/// <summary>
	/// LIST OF FUNCTIONS:
	/// 
	/// BOOT - Check whether it should be on
	/// INTRO - Get player and enemy, await combat beginning, calculate anchor to camera,
	/// lock player and enemy, start introduction dialog
	/// 
	/// SHIELD INTRO - Await the shield limiter, introduce shield, introduce 
	/// block dialog
	/// 
	/// BLOCK - After the dialog, the player raises the shield, the enemy makes a blocking
	/// hint and attacks, the shield takes the damage, then the parry dialog shows up
	/// 
	/// PARRY - The enemy makes a hint and attacks in slow motion, time stops right before
	/// the damage frame until the player hits the "shield" button, the counter then
	/// stuns the enemy for a while and the final dialog kicks in
	/// 
	/// OUTRO - Dialog end will end tutorial, turn back camera and make amino work
	/// 
	/// </summary>

	public enum Staters
	{
		FindingPlayer,

		AwaitingCombat,

		AwaitingInCombat,

		IntroductionDialog,

		ShieldAppearing,

		BlockTalking,    

		BlockInputting,

		BlockHinting,

		BlockAttacking,

		ParryTalking,

		ParryHinting,

		ParryInputting,

		ParryAttacking,

		StunnedEnemy,

		FinalDialog
	}

	//
	//EXTERNAL SHIT
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	/// <summary>
	/// Slot 0 keeps the time scale from before slow motion and slot 1 is the slow-motion scale.
	/// Slots 2 and 3 are the stun start and end times, slot 4 is the current time while stunned,
	/// and slot 5 is the stun length.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public string EnablingPref;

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

	public Vector2 ArrowPosOffset;


	//
	//VARIABLES
	//
	public Staters CurrState;

	//
	//FVZINOOO KJSFNOO
	//
	private bool Limiter = false;

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a missing key, so the tutorial runs only when EnablingPref
	/// is stored as 1; any other value deactivates this object at once. FinalTalkingM writes 0, so
	/// a finished tutorial stays off on later loads.
	/// </summary>
	void Start () 
	{
		if (PlayerPrefs.GetInt (EnablingPref) != 1)
			UsedBootM ();
		else
			UnUsedBootM ();
    }
	
	void Update () 
	{
		UberM ();
	}

	/// <summary>
	/// One handler runs per frame, and a handler that changes CurrState takes effect from the next
	/// frame.
	/// </summary>
	void UberM ()
	{
		switch (CurrState) 
		{
		case Staters.FindingPlayer:
			FindingPlayerM ();
			break;

		case Staters.AwaitingCombat:
			AwaitingCombatM ();
			break;

		case Staters.AwaitingInCombat:
			AwaitingInCombatM ();
			break;

		case Staters.IntroductionDialog:
			FirstTalkingM ();
			break;

		case Staters.ShieldAppearing:
			ShieldAppearingM ();
			break;

		case Staters.BlockTalking:
			BlockTalkingM ();
			break;

		case Staters.BlockInputting:
			BlockInputtingM ();
			break;

		case Staters.BlockHinting:
			BlockHintingM ();
			break;

		case Staters.BlockAttacking:
			BlockAttackingM ();
			break;

		case Staters.ParryTalking:
			ParryTalkingM ();
			break;

		case Staters.ParryHinting:
			ParryHintingM ();
			break;

		case Staters.ParryInputting:
			ParryInputtingM ();
			break;

		case Staters.ParryAttacking:
			ParryAttackingM ();
			break;

		case Staters.StunnedEnemy:
			StunnedEnemyM ();
			break;

		case Staters.FinalDialog:
			FinalTalkingM ();
			break;
	    }
    }

	/// <summary>
	/// Runs once the closing dialog has disabled itself. It clears the pref so Start skips the
	/// tutorial next time, hands the camera back to the player, makes the enemy friendly, returns
	/// the player to normal grounded control, and deactivates this object so Update stops.
	/// </summary>
	void FinalTalkingM ()
	{
		if (Dialogger.enabled == false)
		{
			PlayerPrefs.SetInt (EnablingPref, 0);

			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

			EnemScr.CurrCombatState = EnemyHealthPointsScript.CombatStates.Friendly;

			EnemScr.MakeAminoPrepM ();

			Explorer.Fight_States = Explore_Movement.Fighting_States.Selecting;  
			Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Grounded;

			gameObject.SetActive (false);
		}
	}

	/// <summary>
	/// Keeps the player's shield up until Time.time passes the end time set at the parry. For
	/// example, a parry at 10 s with Values[5] at 2 sets Values[3] to 12, so the shield release and
	/// the final dialog come on the first frame after 12 s.
	/// </summary>
	void StunnedEnemyM ()
	{
		Values [4].ParamValue = Time.time;

		if (Values [4].ParamValue > Values [3].ParamValue)
		{
			Explorer.ShieldReleaseM ();
			EnemMinator.Play (EnemScr.Anims [1].Text);

			Dialogger.Dialogs = Dialogs [3].Dialogs;
			Dialogger.enabled = true;

			CurrState = Staters.FinalDialog;
		}
		else
			Explorer.ShieldHoldingM ();
	}

	/// <summary>
	/// Limiter was cleared when the shield input arrived, so the counter effects, the halved
	/// stamina regen, the sound and the stun animation fire only once, on the first frame the
	/// player's animation reaches frame 2.
	/// </summary>
	void ParryAttackingM ()
	{
		Explorer.ShieldHoldingM ();

		if (PlayerMinator.CurrentFrame >= 2 && Limiter == false)
		{
			PlayerShieldScr ParryScr = Explorer.PlayerShield.GetComponent<PlayerShieldScr> ();
			ParryScr.MakeCounterEffects ();
      
			EnemScr.PublicAttackMissPlayerStaminaRegenM (EnemScr.Attacks [0].StaminaRegenOnMiss / 2);

			Trackingtong.PlayOneShotOnSecondary (Explorer.CharacterSounds [11].Clip);

			EnemMinator.Play (EnemScr.Anims [11].Text);

			// Stamps the stun start and derives its end by adding the stun length in Values[5].
			Values [2].ParamValue = Time.time;
			Values [3].ParamValue = Values [2].ParamValue + Values [5].ParamValue;

			CurrState = Staters.StunnedEnemy;

			Limiter = true;
		}
	}

	/// <summary>
	/// Once the enemy attack reaches the frame before its damage frame, the time scale drops to 0
	/// and the game freezes until the shield input comes. Update and GetKeyDown keep working while
	/// frozen. With AnimDamageFrame 5, the freeze starts at frame 4.
	/// </summary>
	void ParryInputtingM ()
	{
		bool Shieldded = false;

		if (EnemMinator.CurrentFrame >= EnemScr.Attacks[0].AnimDamageFrame - 1)
		{
			if (Time.timeScale != 0)
				Time.timeScale = 0;
		}

		switch (Explorer.CurrentInput) 
		{
		case Explore_Movement.InputType.MouseAndKey:
			if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
				Shieldded = true;
			break;

		case Explore_Movement.InputType.PcController:
			// A controller counts as pressed once the right-trigger axis exceeds 0.3, which reads
			// a held level rather than a press edge like the keys.
			if (Input.GetAxis ("RT axis") > 0.3f)  
				Shieldded = true;
			break;
		}

		if (Shieldded == true)
		{
			Trackingtong.TutArrowStopperAtM ();
			Explorer.ShieldInvokingM ();
			Limiter = false;

			Explorer.ShieldInvokingM ();

			// Restores the time scale saved before the slow motion, which also ends the freeze.
			Time.timeScale = Values [0].ParamValue;

			CurrState = Staters.ParryAttacking;
		}
	}

	/// <summary>
	/// Assigns the completion callback every frame while the hint clip plays, so the parry attack
	/// starts when that clip ends.
	/// </summary>
	void ParryHintingM ()
	{
		EnemMinator.AnimationCompleted = ParryHintingDelgator;
	}

	void ParryHintingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// Clears the callback first so that the attack clip's own completion does not run this
		// handler again.
		EnemMinator.AnimationCompleted = null;
		EnemMinator.Play (EnemScr.Attacks [0].AttackAnimLeft);

		// Saves the current scale in Values[0] before switching to the slow-motion scale in
		// Values[1], so ParryInputtingM can put it back.
		Values [0].ParamValue = Time.timeScale;
		Time.timeScale = Values [1].ParamValue;

		CurrState = Staters.ParryInputting;
	}

	/// <summary>
	/// After the parry dialog closes, starts the enemy's pre-attack hint clip with its hint sound.
	/// </summary>
	void ParryTalkingM ()
	{
		if (Dialogger.enabled == false)
		{
			EnemMinator.Play (EnemScr.Attacks [0].PreAttackAnimLeft);
			Trackingtong.PlayOneShotOnSecondary (EnemScr.Attacks [0].HintSound, 0.7f);
			
			CurrState = Staters.ParryHinting;
		}
	}

	/// <summary>
	/// Subtracts the attack's Damage from the shield's durability only once, on the first frame the
	/// enemy animation reaches the damage frame. Limiter, which BlockInputtingM cleared, guards
	/// this. The callback assigned below moves on when the attack clip finishes.
	/// </summary>
	void BlockAttackingM ()
	{   
		if (EnemMinator.CurrentFrame >= EnemScr.Attacks[0].AnimDamageFrame && Limiter == false)
		{
			PlayerShieldScr ShieldScr = Explorer.PlayerShield.GetComponent<PlayerShieldScr> ();

			ShieldScr.ShieldDuability -= EnemScr.Attacks [0].Damage;
			                                                                   
			Trackingtong.PlayOneShotOnSecondary (Explorer.CharacterSounds [8].Clip);

			Limiter = true;
		}

		EnemMinator.AnimationCompleted = BlockAttackingDelgator;
	}

	/// <summary>
	/// Ends the block stage when the enemy attack clip completes: the enemy returns to its Anims[1]
	/// clip, the parry dialog from Dialogs[2] opens, and the shield is lowered.
	/// </summary>
	void BlockAttackingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		EnemMinator.Play (EnemScr.Anims [1].Text);

		Dialogger.Dialogs = Dialogs [2].Dialogs;
		Dialogger.enabled = true;

		Explorer.ShieldReleaseM ();

		CurrState = Staters.ParryTalking;
	}

	/// <summary>
	/// Holds the player's shield every frame while the enemy's hint clip plays; the clip's
	/// completion starts the real attack.
	/// </summary>
	void BlockHintingM () 
	{
		Explorer.ShieldHoldingM ();

		EnemMinator.AnimationCompleted = BlockHintingDelgator;
	}

	void BlockHintingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		EnemMinator.Play (EnemScr.Attacks [0].AttackAnimLeft);

		Trackingtong.PlayOneShotOnSecondary (EnemScr.Attacks [0].HintSound);
		                        
		CurrState = Staters.BlockAttacking;
	}

	/// <summary>
	/// Waits for the shield input, which is Shift or the trigger depending on the player's current
	/// input type. On that input it raises the shield, resets Limiter for the coming hit and starts
	/// the enemy's hint clip.
	/// </summary>
	void BlockInputtingM ()
	{
		bool Blocked = false;

		switch (Explorer.CurrentInput) 
		{
		case Explore_Movement.InputType.MouseAndKey:
			if (Input.GetKeyDown(KeyCode.LeftShift) || Input.GetKeyDown(KeyCode.RightShift))
				Blocked = true;
			break;
			
		case Explore_Movement.InputType.PcController:
			if (Input.GetAxis ("RT axis") > 0.3f)  
				Blocked = true;
			break;
		}

		if (Blocked == true)
		{
			Limiter = false;
			Explorer.ShieldInvokingM ();

			EnemMinator.Play (EnemScr.Attacks [0].PreAttackAnimLeft);

			CurrState = Staters.BlockHinting;
		}
	}

	void BlockTalkingM ()
	{
		if (Dialogger.enabled == false)
			CurrState = Staters.BlockInputting;
	}

	/// <summary>
	/// Waits until the limiters manager returns to Idle after FirstTalkingM activated its shield
	/// limiter. Then it plays a sound, gives the player item 43 and shows it overhead, points the
	/// tutorial arrow at the limiter target using ArrowPosOffset, and opens the block dialog.
	/// </summary>
	void ShieldAppearingM ()
	{
		if(LimitersManager.CurrState == CombatLimitersManagerScr.Staters.Idle)
		{
			Trackingtong.PlayOneShotOnSecondary (Explorer.CharacterSounds [4].Clip);

			PlayerS.GetComponent<PlayerInventory> ().InventoryAdderMethod (43);
			PlayerS.GetComponent<PotionHandlerScript> ().SetOverheadSprite (43);

			Trackingtong.TutArrowPointAtM(LimitersManager.ShieldAbler.TargetObjt, ArrowPosOffset);

			Dialogger.Dialogs = Dialogs [1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.BlockTalking;
		}
	}

	/// <summary>
	/// Reasserts manual control on both fighters every frame of the intro dialog so that neither
	/// acts on its own. When the dialog closes, the shield limiter is activated.
	/// </summary>
	void FirstTalkingM ()
	{
		KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);
		KeepEnemyStateM (EnemyHealthPointsScript.CombatStates.ManualCOntrol);

		if (Dialogger.enabled == false)
		{
			LimitersManager.ActivateOne (LimitersManager.ShieldAbler);
			CurrState = Staters.ShieldAppearing;
		}
    }

	/// <summary>
	/// While combat starts, keeps the camera on the midpoint and pins the enemy in manual control
	/// on its Anims[1] clip. Once the player reaches the Selecting fight state, the player is
	/// locked in manual control facing an enemy on the left with Hammer selected. The dialog object
	/// then moves to the player and the intro dialog starts.
	/// </summary>
	void AwaitingInCombatM ()
	{
		KeepAnchorAtMidM ();

		KeepEnemyStateM (EnemyHealthPointsScript.CombatStates.ManualCOntrol);
		EnemMinator.Play(EnemScr.Anims[1].Text);  

		if (Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting)
		{
			Explorer.CastHitM (Vector3.left);

			KeepPlayerStateM (Explore_Movement.PlayerBattleStates.ManualControl);
			Explorer.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
			Explorer.EnemyLeft = true;
			Explorer.EnemyRight = false;
			PlayerMinator.Play(Explorer.Anims [1].Text);

			DialogObjt.transform.position = PlayerS.transform.position;

			Dialogger.Dialogs = Dialogs [0].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.IntroductionDialog;
		}
	}

	void AwaitingCombatM ()
	{
		if (EnemScr.InCombat == true)
			CurrState = Staters.AwaitingInCombat;
    }

	/// <summary>
	/// Spreads setup over frames. One frame searches for the player, a later frame caches its
	/// animator and Explore_Movement, and the next frame sees Explorer set and moves on. A player
	/// object without Explore_Movement keeps this stage fetching every frame.
	/// </summary>
	void FindingPlayerM ()
	{
		if (Explorer == null)
		{
			if (PlayerS == null)
				Trackingtong.PlayerFindingMethod2 (ref PlayerS);
			else
			{
				PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator> ();
				Explorer = PlayerS.GetComponent<Explore_Movement> ();
			}
		}
		else
			CurrState = Staters.AwaitingCombat;
	}

	/// <summary>
	/// Places the anchor halfway between player and enemy, so a player at x 0 and an enemy at x 4
	/// give x 2. It points the camera at the anchor only when the camera is not already following
	/// another object.
	/// </summary>
	void KeepAnchorAtMidM ()
	{
		AnchorObjt.transform.position = 
			Vector3.Lerp(PlayerS.transform.position, TutorialEnemy.transform.position, 0.5f);

		if (CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther)
		{
			CameraMan.OtherToFollow = AnchorObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		}
	}

	void KeepEnemyStateM (EnemyHealthPointsScript.CombatStates ToKeep)
	{
		if (EnemScr.CurrCombatState != ToKeep)
			EnemScr.CurrCombatState = ToKeep;
	}

	void KeepPlayerStateM (Explore_Movement.PlayerBattleStates ToKeep)
	{
		if (Explorer.CurrBattleState != ToKeep)
			Explorer.CurrBattleState = ToKeep;
    }

	/// <summary>
	/// Caches the enemy, dialog and camera components that every later stage uses. The camera is
	/// found by the MainCamera tag and must carry Character_Follow.
	/// </summary>
	void UnUsedBootM ()
	{
		EnemScr = TutorialEnemy.GetComponent<EnemyHealthPointsScript> ();
		EnemMinator = TutorialEnemy.GetComponent<tk2dSpriteAnimator> ();

		Dialogger = DialogObjt.GetComponent<DialogScript> ();

		CameraMan = GameObject.FindWithTag ("MainCamera").GetComponent<Character_Follow> ();   

		CurrState = Staters.FindingPlayer;
	}

	private void UsedBootM () 
	{
		gameObject.SetActive (false);
	}
}
