/*
 * Runs a two-phase boss as a state machine that advances every frame. Update calls UberM, which
 * first matches the colliders to the facing side and the current state, then runs the handler for
 * CurrState. The Attacking state runs a second machine keyed on CurrAttackState. Most transitions
 * happen in tk2d AnimationCompleted callbacks that the handlers register again each frame, so a
 * state usually ends when its clip ends. Ranged rounds hand over to melee when the player touches
 * the boss, and melee cycles through idle, random attack series, tackles and retaliation until
 * health runs out. Anims and Values are inspector lists of clip names and tuning numbers read by
 * index, and the Values[0] and Values[1] slots act as time deadlines shared by several states.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MrStitchesSackFigthScr : MonoBehaviour 
{
	/// <summary>
	/// Asked to open the first defeat dialog when health reaches zero during melee.
	/// </summary>
	public MrStitchesFightManagerScr Manager;
	/// <summary>
	/// Cached in Start from this object; CurrentHp is read and the Defending flag is switched on
	/// and off around the fallen window.
	/// </summary>
	private	BossHealthPointsScript	HealthScr;
	
	/// <summary>
	/// Dust prefabs pooled in Start; DustSpawningM spawns from these pools, so Start must run
	/// before any dust is spawned.
	/// </summary>
	public	Component				LeftDust;
	public	Component				RightDust;
	
	//Combat Stuff
	public	GameObject				ShotsAnchor;
	/// <summary>
	/// Cached from ShotsAnchor in Start; MakeShootingM sets its AttackMode, and setting its
	/// CurrState to Shrinking ends a shooting round.
	/// </summary>
	private	StitchesShootingSphereSCr	ShooterSphereScr;
	
	public	GameObject				RocketAnchor;
	
	/// <summary>
	/// Rotated and activated together by MakeZigZaggingM, and deactivated only when both report
	/// Done.
	/// </summary>
	public	GameObject				LeftZigZagAnchor;
	public	GameObject				RightZigZagAnchor;
	
	//misc Components
	private tk2dSprite 				Spritter ;
	/// <summary>
	/// Holds one AnimationCompleted slot, so each assignment replaces the pending transition
	/// callback; Spritter.FlipX serves as the facing flag throughout, with false meaning the boss
	/// moves right when tackling.
	/// </summary>
	private tk2dSpriteAnimator 		Minator ;
	private	GameObject	PlayerS;
	/// <summary>
	/// Read for Defending, IsAttacking and CurrBattleState; Over_State is written to freeze the
	/// player in grabs and tackles and to release them.
	/// </summary>
	private	Explore_Movement	Explorer;
	private	PlayerHeatlhScript	PlayerHealth;
	
	/// <summary>
	/// Switched to follow the boss while the player is hidden in a grab or tackle, then back to the
	/// player.
	/// </summary>
	private	Character_Follow	CameraMan;
	
	/// <summary>
	/// Clip names read by index, up to 17: 0 idle, 1 fallen, 2 stance, 3 shooting, 4 rocket, 5
	/// zigzag, 7 to 9 tackle run and contact, 10 retaliate, 11 step, 12 damaged, 13 stand up, 14
	/// defeat talk, 15 throw up, 16 and 17 push.
	/// </summary>
	public	List<StringsBuilder>	Anims					= new List<StringsBuilder>();
	/// <summary>
	/// Tuning values read by index, up to 24: 0 and 1 deadlines, 2 step speed, 3 and 4 left and
	/// right x limits, 5 to 10 random ranges for timers, 11 to 13 health snapshot, threshold and
	/// step, 14 to 18 series lengths, 19 and 20 the down time, 21 speed factor, 22 margin past the
	/// limits, 23 tackle speed, 24 dust interval.
	/// </summary>
	public	List<FloatsBuilder>		Values					= new List<FloatsBuilder>();
	
	//Attacks
	public	StitchesAttacksBuilder	LowKick;
	/// <summary>
	/// Series hold references to these seven shared definitions, so an attack repeated within a
	/// series shares one Hitted flag; MakeAttackingM clears all seven before each new series.
	/// </summary>
	public	StitchesAttacksBuilder	HighKick;
	public	StitchesAttacksBuilder	Hook;
	public	StitchesAttacksBuilder	HighPunch;
	public	StitchesAttacksBuilder	GrabHook;
	public	StitchesAttacksBuilder	LeftPunchCombo;
	public	StitchesAttacksBuilder	RightPunchCombo;
	
	/// <summary>
	/// Rebuilt by the three series makers; CurrAttackNumber indexes it and moves forward as attacks
	/// finish.
	/// </summary>
	private	List<StitchesAttacksBuilder>	AttackSeries			= new List<StitchesAttacksBuilder>();
	
	private	int						CurrAttackNumber;
	
	/// <summary>
	/// Selects the ranged choices, the attack pools and the success rules; nothing in this class
	/// changes it.
	/// </summary>
	public	Phases					Phase					= Phases.FirstPhase;
	public	Staters					CurrState				= Staters.Idle;
	public	AttackStaters			CurrAttackState			= AttackStaters.AttackPrepping;
	
	/// <summary>
	/// Makes FinalDefeatM start its clip only once.
	/// </summary>
	public	bool					MadeFinalDefeat;
	
	//Collider related
	private	CapsuleCollider			CapserColl;
	/// <summary>
	/// Fetched lazily by CollsManagerM; both colliders are mirrored together, and each is enabled
	/// or disabled per state.
	/// </summary>
	private	BoxCollider				BoxerColl;
	/// <summary>
	/// Set by the first player contact during Tackling, with DefendedTackle recording whether the
	/// player was defending at that moment; MakeTacklingM clears both before each tackle.
	/// </summary>
	private bool					TackleContacted;
	private bool					DefendedTackle;
	/// <summary>
	/// Lets the Holding clip start once; nothing here clears it.
	/// </summary>
	private	bool					MadeSceneGrab;
	/// <summary>
	/// Stays false until the third-phase hold plays; while it is false, third-phase attacks are
	/// grab-only and expulsions hold the player.
	/// </summary>
	public	bool					FirstFightGrab;
	
	/// <summary>
	/// Shared by the zigzag, rocket and shots branches of CombatPreppingM so that each recede call
	/// is made once; cleared when all anchors are inactive.
	/// </summary>
	private bool					StartedDisablingToCombat;
	/// <summary>
	/// Changes value at step frames 1 and 8 so that each step cycle spawns one trailing dust and
	/// one pair, not one per Update.
	/// </summary>
	private bool					RetreatDust;
	
	/// <summary>
	/// MakeShootingM tests (int)Phase == 0 for FirstPhase.
	/// </summary>
	public	enum Phases
	{
		FirstPhase,
		ThirdPhase
	}
	
	/// <summary>
	/// Top-level states dispatched by UberM; Idle and Expulsing have no per-frame work, and
	/// Retaliating only waits for its clip to end.
	/// </summary>
	public	enum Staters
	{
		Idle,
		Retreating,
		Stancing,
		Shooting,
		CombatIdle,
		Retaliating,
		Attacking,
		TacklePrepping,
		Tackling,
		ZigZagging,
		Rocketing,
		
		CombatPrepping,
		
		Expulsing,
		DefeatedTalk1,
		AwaitingCereza,
		DefeatedTalk2,
		ThrowingUp,
		BeingPushed,
		PushStanding,
		FinalDefeated
	}
	
	/// <summary>
	/// Sub-states of Attacking, advanced by OverAttacking and the clip-end callbacks.
	/// </summary>
	public	enum AttackStaters
	{
	 	AttackPrepping,
		Attacking,
		Succesfull,
		Failed,
		Recovering,
		
		Vulnerable,
		Falling,
		StandingUp,
		Damaged,
		
		Holding
	}
	
	/// <summary>
	/// Used here to play clips, make random selections and shake the camera.
	/// </summary>
	private	PlayerTrackingFunctions	Trackingtong		= new PlayerTrackingFunctions();

	
	/// <summary>
	/// Only player collisions matter: they end a ranged phase or record a tackle hit.
	/// </summary>
	void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Player")
		{
			if (CurrState == Staters.Stancing)
			{
				// Contact while standing starts melee at once and restarts the tackle timer and
				// the damage threshold.
				MakeCombatIdleM(true);
			}
			else if (CurrState == Staters.Rocketing || CurrState == Staters.Shooting || CurrState == Staters.ZigZagging)
			{
				// Contact during a ranged attack goes through CombatPrepping, which recedes the
				// active attack objects before melee begins.
				CurrState	= Staters.CombatPrepping;
			}
			
			// Only the first contact of a tackle counts, so the defend result is fixed at that
			// moment.
			if (CurrState == Staters.Tackling && TackleContacted == false)
			{
				if (Explorer.Defending == true)
				{
					DefendedTackle = true;
				}
				else
				{
					DefendedTackle = false;
				}
				
				TackleContacted = true;
			}
		}
	}
	
	
	// Use this for initialization
	void Start() 
	{
		// Needs objects tagged Player and MainCamera with the components read below, and an Anims
		// list with entries up to index 17.
		CurrState		= Staters.Idle;
		
		PlayerS			= GameObject.FindWithTag("Player");
		Explorer		= PlayerS.GetComponent<Explore_Movement>();
		PlayerHealth	= PlayerS.GetComponent<PlayerHeatlhScript>();
		
		CameraMan		= GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		
		Spritter		= GetComponent<tk2dSprite>();
		Minator			= GetComponent<tk2dSpriteAnimator>();
		HealthScr		= GetComponent<BossHealthPointsScript>();
		
		// Starts the idle clip directly; most later clip changes go through
		// Trackingtong.MakeAnimPlay.
		Minator.Play(Anims[0].Text);
		
		// The pools must exist before DustSpawningM spawns from them.
		ObjectPool.CreatePool<Component>(LeftDust);
		ObjectPool.CreatePool<Component>(RightDust);
		
		ShooterSphereScr	= ShotsAnchor.GetComponent<StitchesShootingSphereSCr>();
	}
	
	// Update is called once per frame
	void Update() 
	{
		// All behaviour runs from here once per frame.
		UberM();
	}
	
	void UberM()
	{
		// Colliders are synced before the handler runs, so they follow the state left by the
		// previous frame, by collisions and by clip-end callbacks.
		CollsManagerM();
		
		switch (CurrState)
		{
		case Staters.Idle:
			
			break;
		case Staters.Retreating:
			RetreatingM();
			break;
		case Staters.Stancing:
			StancePreppingM();
			break;
		case Staters.Shooting:
			ShootingM();
			break;
		case Staters.Rocketing:
			RocketingM();
			break;
		case Staters.ZigZagging:
			ZigZaggingM();
			break;
		case Staters.CombatPrepping:
			// Death is checked only in the four melee states; in the ranged and tackle states,
			// zero health takes effect only when melee resumes.
			DeathDetectM();
			CombatPreppingM();
			break;
		case Staters.CombatIdle:
			DeathDetectM();
			IdleCombatM();
			break;
		case Staters.Retaliating:
			DeathDetectM();
			RetaliatingM();
			break;
		case Staters.Attacking:
			DeathDetectM();
			OverAttacking();
			break;
		case Staters.Expulsing:
			
			break;
		case Staters.TacklePrepping:
			TacklePreppingM();
			break;
		case Staters.Tackling:
			TacklingM();
			break;
		// The three talk states loop the same clip, and nothing in this class moves between them.
		case Staters.DefeatedTalk1:
			DefeatedTalkAnimMakerM();
			break;
		case Staters.AwaitingCereza:
			DefeatedTalkAnimMakerM();
			break;
		case Staters.DefeatedTalk2:
			DefeatedTalkAnimMakerM();
			break;
		case Staters.ThrowingUp:
			DefeatedBarfAnimMakerM();
			break;
		case Staters.BeingPushed:
			BeingPushedM();
			break;
		case Staters.PushStanding:
			PushStandingM();
			break;
		case Staters.FinalDefeated:
			FinalDefeatM();
			break;
		}
		
	}
	
	/// <summary>
	/// Plays the defeat clip once; the state then stays until changed from outside.
	/// </summary>
	void FinalDefeatM()
	{
		if (MadeFinalDefeat == false)
		{
			Trackingtong.MakeAnimPlay(Minator, Anims[14].Text);
			MadeFinalDefeat	= true;
		}
	}
	
	/// <summary>
	/// When the clip started by MakePushEndM ends, the boss drops to Idle.
	/// </summary>
	void PushStandingM()
	{
		Minator.AnimationCompleted	= PushStandingDelgator;
	}
	
	void PushStandingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		CurrState	= Staters.Idle;
	}
	
	/// <summary>
	/// Plays the push-stand clip, turns the sprite around, and leaves PushStandingM to finish the
	/// push.
	/// </summary>
	public	void MakePushEndM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[17].Text);
		Spritter.FlipX	= !Spritter.FlipX;
		CurrState	= Staters.PushStanding;
	}
	
	/// <summary>
	/// Loops the pushed clip for as long as the state lasts.
	/// </summary>
	void BeingPushedM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[16].Text);
	}
	
	
	void DefeatedBarfAnimMakerM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[15].Text);
	}
	
	void DefeatedTalkAnimMakerM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[14].Text);
	}
	
	/// <summary>
	/// Enters defeat when health is zero or below.
	/// </summary>
	void DeathDetectM()
	{
		if (HealthScr.CurrentHp <= 0)
		{
			MakeDyingM();
		}
	}
	
	void MakeDyingM()
	{
		// Runs once: from the next frame the DefeatedTalk1 handler runs instead of the melee
		// states that call this.
		Manager.MakeFirstDefeatDialogM();
		CurrState	= Staters.DefeatedTalk1;
	}
	
	/// <summary>
	/// The first call only caches the colliders, so the collider rules first apply on the following
	/// frame.
	/// </summary>
	void CollsManagerM()
	{
		if (CapserColl == null)
		{
			BoxerColl		= GetComponent<BoxCollider>();
			CapserColl		= GetComponent<CapsuleCollider>();
		}
		else
		{
			// Unflipped keeps the box center at x <= 0 and flipped keeps it at x >= 0; the capsule
			// is negated with the box. Example: box x 0.1 with FlipX false makes both centers
			// flip, so the box x becomes -0.1.
			if (Spritter.FlipX == false)
			{
				if (BoxerColl.center.x > 0)
				{
					CapserColl.center		= new Vector3(-CapserColl.center.x, CapserColl.center.y, CapserColl.center.z);
					BoxerColl.center		= new Vector3(-BoxerColl.center.x, BoxerColl.center.y, BoxerColl.center.z);
				}
			}
			else
			{
				if (BoxerColl.center.x < 0)
				{
					CapserColl.center		= new Vector3(-CapserColl.center.x, CapserColl.center.y, CapserColl.center.z);
					BoxerColl.center		= new Vector3(-BoxerColl.center.x, BoxerColl.center.y, BoxerColl.center.z);
				}
			}
			
			// Retaliating and the defeat states are not listed, so they keep the last flags set;
			// Retaliating is only entered from CombatIdle and so keeps its capsule-only setup.
			switch (CurrState)
			{
			case Staters.Idle:
				CollsAblerM(false, false);
				break;
			case Staters.Retreating:
				CollsAblerM(false, false);
				break;
			case Staters.Stancing:
				CollsAblerM(true, true);
				break;
			case Staters.Shooting:
				CollsAblerM(true, true);
				break;
			case Staters.Rocketing:
				CollsAblerM(true, true);
				break;
			case Staters.ZigZagging:
				CollsAblerM(true, true);
				break;
			case Staters.CombatPrepping:
				CollsAblerM(true, false);
				break;
			case Staters.CombatIdle:
				CollsAblerM(true, false);
				break;
			case Staters.Attacking:
				CollsAblerM(true, false);
				break;
			case Staters.Expulsing:
				CollsAblerM(true, false);
				break;
			case Staters.TacklePrepping:
				CollsAblerM(true, false);
				break;
			case Staters.Tackling:
				CollsAblerM(true, false);
				break;
			case Staters.BeingPushed:
				CollsAblerM(false, false);
				break;
			case Staters.PushStanding:
				CollsAblerM(true, true);
				break;
			}
		}
	}
	
	/// <summary>
	/// Writes a flag only when it differs from the requested value.
	/// </summary>
	void CollsAblerM(bool Caps, bool Boxer)
	{
		if (CapserColl.enabled != Caps)
		{
			CapserColl.enabled			= Caps;
		}
		
		if (BoxerColl.enabled != Boxer)
		{
			BoxerColl.enabled			= Boxer;
		}
	}
	
	/// <summary>
	/// Each frame plays the contact or run clip, moves, then checks whether the boss has passed its
	/// far limit.
	/// </summary>
	void TacklingM()
	{
		if (TackleContacted == false)
		{
			NonContactedTackleM();
		}
		else
		{
			ContactedTackleM();
		}
		
		TackleMoveM();
		TackleEndDetectM();
	}
	
	void ContactedTackleM()
	{
		// On the first frame after contact, the camera follows the boss, the player is hidden and
		// the player's input state becomes Interacting.
		if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
		{
			CameraMan.OtherToFollow				= gameObject;
			CameraMan.CurrentStates				= Character_Follow.CameraStates.FollowingOther;
			PlayerS.renderer.enabled			= false;
			Explorer.Over_State					= Explore_Movement.Player_States.Interacting;
		}
		else
		{
			// On later frames the player is placed 0.025 past the collider edge on the leading
			// side, at the boss's y, keeping the player's z.
			Vector3	PosCheck					= PlayerS.transform.position;
			
			if (Spritter.FlipX == false)
			{
				PosCheck						= new Vector3(this.collider.bounds.max.x + 0.025f, transform.position.y, PosCheck.z);
			}
			else
			{
				PosCheck						= new Vector3(this.collider.bounds.min.x - 0.025f, transform.position.y, PosCheck.z);
			}
			
			PlayerS.transform.position			= PosCheck;
		}
		
		// The defended and undefended contacts use different clips.
		if (DefendedTackle == true)
		{
			Trackingtong.MakeAnimPlay(Minator, Anims[9].Text);
		}
		else
		{
			Trackingtong.MakeAnimPlay(Minator, Anims[8].Text);
		}
	}
	
	/// <summary>
	/// Example: with Values[4] at 2 and Values[22] at 0.5, an unflipped tackle ends once x exceeds
	/// 2.5.
	/// </summary>
	void TackleEndDetectM()
	{
		bool	Leavingtaker			= false;
		if (Spritter.FlipX == false)
		{
			if (transform.position.x > Values[4].ParamValue + Values[22].ParamValue)
			{
				Leavingtaker			= true;
			}
		}
		else
		{
			if (transform.position.x < Values[3].ParamValue - Values[22].ParamValue)
			{
				Leavingtaker			= true;
			}
		}
		
		if (Leavingtaker == true)
		{
			// Releases the player and the camera set up in ContactedTackleM.
			Trackingtong.ShakeTheCamM();
			CameraMan.OtherToFollow					= gameObject;
			CameraMan.CurrentStates					= Character_Follow.CameraStates.FollowingPlayer;
			PlayerS.renderer.enabled				= true;
			Explorer.Over_State						= Explore_Movement.Player_States.Exploring;
			
			// Retreating walks back to the lane limit and then stands again, which restarts the
			// ranged cycle.
			CurrState								= Staters.Retreating;
		}
		
	}
	
	/// <summary>
	/// Moves at Values[23] units per second in the facing direction.
	/// </summary>
	void TackleMoveM()
	{
		float	NowTime				= Time.time;
		
		if (Spritter.FlipX == false)
		{
			transform.Translate(Vector3.right * Values[23].ParamValue * Time.deltaTime);
			
			if (NowTime > Values[0].ParamValue)
			{
				DustSpawningM(Explore_Movement.Dusters.LeftDust);

				// Here Values[0] is the next dust time, reset to Values[24] seconds ahead; every
				// way into melee passes through MakeCombatIdleM, which rewrites it.
				Values[0].ParamValue	= NowTime + Values[24].ParamValue;
			}
		}
		else
		{
			transform.Translate(Vector3.left * Values[23].ParamValue * Time.deltaTime);
			
			if (NowTime > Values[0].ParamValue)
			{
				DustSpawningM(Explore_Movement.Dusters.RightDust);

				Values[0].ParamValue	= NowTime + Values[24].ParamValue;
			}
		}
	}
	
	/// <summary>
	/// Loops the tackle run clip until contact.
	/// </summary>
	void NonContactedTackleM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[7].Text);
	}
	
	/// <summary>
	/// Steps backward like RetreatingM, but at Values[2] * Values[21], and stops Values[22] past
	/// the lane limit on the side opposite the tackle.
	/// </summary>
	void TacklePreppingM()
	{
		// Restarting only when the clip is not playing keeps CurrentFrame moving forward across
		// Updates.
		if (Minator.IsPlaying(Anims[11].Text) == false)
		{
			Minator.Play(Anims[11].Text);
		}
		
		if (Spritter.FlipX == false)
		{
			if (Minator.CurrentFrame == 1)
			{
				if (RetreatDust == false)
				{
					DustSpawningM(Explore_Movement.Dusters.RightDust);
					RetreatDust		= true;
				}
			}
			else if (Minator.CurrentFrame > 1 && Minator.CurrentFrame <= 7)
			{
				if (transform.position.x > Values[3].ParamValue - Values[22].ParamValue)
				{
					transform.Translate(Vector3.left * (Values[2].ParamValue * Values[21].ParamValue) * Time.deltaTime);
				}
			}
			else if (Minator.CurrentFrame == 8)
			{
				if (RetreatDust == true)
				{
					DustSpawningM(Explore_Movement.Dusters.Both);
					RetreatDust							= false;
				}
			}
		}
		else
		{
			if (Minator.CurrentFrame == 1)
			{
				if (RetreatDust == false)
				{
					DustSpawningM(Explore_Movement.Dusters.LeftDust);
					RetreatDust		= true;
				}
			}
			else if (Minator.CurrentFrame > 1 && Minator.CurrentFrame <= 7)
			{
				if (transform.position.x < Values[4].ParamValue + Values[22].ParamValue)
				{
					transform.Translate(Vector3.right * (Values[2].ParamValue * Values[21].ParamValue) * Time.deltaTime);
				}
			}
			else if (Minator.CurrentFrame == 8)
			{
				if (RetreatDust == true)
				{
					DustSpawningM(Explore_Movement.Dusters.Both);
					RetreatDust							= false;
				}
			}
		}
		
		// A single run of the clip is enough: its end starts the tackle wherever the boss stands.
		Minator.AnimationCompleted							= TacklePrepDelgator;
	}
	
	/// <summary>
	/// Clears the contact flag so OnCollisionEnter can record the new tackle.
	/// </summary>
	void TacklePrepDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		TackleContacted		= false;
		CurrState			= Staters.Tackling;
	}
	
	/// <summary>
	/// Runs only while CurrState is Attacking.
	/// </summary>
	void OverAttacking()
	{
		switch (CurrAttackState)
		{
		case AttackStaters.AttackPrepping:
			AttackPreppingM();
			break;
		case AttackStaters.Attacking:
			MainAttackingM();
			break;
		case AttackStaters.Succesfull:
			SuccessfulAttackM();
			break;
		case AttackStaters.Failed:
			FailedAttackM();
			break;
		case AttackStaters.Recovering:
			AttackRecoveringM();
			break;
		case AttackStaters.Falling:
			AttackFallingM();
			break;
		case AttackStaters.Vulnerable:
			FallenVulnerabilityM();
			break;
		case AttackStaters.Damaged:
			FallenDamagedM();
			break;
		case AttackStaters.StandingUp:
			StandingUpM();
			break;
		case AttackStaters.Holding:
			HoldingAttackM();
			break;
		}
	}
	
	/// <summary>
	/// Plays the success clip of the current grab once and marks the third-phase grab as done.
	/// </summary>
	void HoldingAttackM()
	{
		if (MadeSceneGrab == false)
		{
			Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackSuccessAnim);
			FirstFightGrab		= true;
			MadeSceneGrab		= true;
		}
	}
	
	/// <summary>
	/// When the stand-up clip ends, melee idle resumes and the tackle timer and damage threshold
	/// are kept.
	/// </summary>
	void StandingUpM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[13].Text);
		Minator.AnimationCompleted	= StandingUpDelgator;
	}
	
	void StandingUpDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		MakeCombatIdleM(false);
	}

	/// <summary>
	/// Nothing in this class sets Damaged; when it is set, the clip plays and returns to Vulnerable
	/// with the Values[0] deadline unchanged.
	/// </summary>
	void FallenDamagedM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[12].Text);
		Minator.AnimationCompleted	= FallenDamageDelgator;
	}
	
	void FallenDamageDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		CurrAttackState	= AttackStaters.Vulnerable;
	}
	
	/// <summary>
	/// Stays down, playing the fallen clip, until the deadline set in AttackFallingDelgator passes.
	/// </summary>
	void FallenVulnerabilityM()
	{
		float				NowTime		= Time.time;
		
		if (NowTime > Values[0].ParamValue)
		{
			// Sets Defending again; AttackFallingDelgator cleared it for the fallen window.
			HealthScr.Defending			= true;
			CurrAttackState				= AttackStaters.StandingUp;
		}
		else
		{
			Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
		}
	}
	
	void AttackFallingM()
	{
		// Uses a literal clip name, not an Anims entry.
		Trackingtong.MakeAnimPlay(Minator, "High Kick Fall");
		Minator.AnimationCompleted	= AttackFallingDelgator;
	}
	
	void AttackFallingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		HealthScr.Defending			= false;
		
		// Example: at Time.time 10, with Values[19] at 2 and Values[20] at 4, the boss stays down
		// until some time between 12 and 14.
		Values[0].ParamValue		= Time.time + UnityEngine.Random.Range(Values[19].ParamValue, Values[20].ParamValue);
		
		CurrAttackState				= AttackStaters.Vulnerable;
	}
	
	/// <summary>
	/// Plays the recovery clip of the current attack.
	/// </summary>
	void AttackRecoveringM()
	{
		Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackRecoveryAnim);
		Minator.AnimationCompleted	= AttackRecoveryDelgator;
	}
	
	/// <summary>
	/// Recovering is entered only from a failed vulnerability attack, so only that case does
	/// anything.
	/// </summary>
	void AttackRecoveryDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
		{
		case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
			break;
		case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
			
			if (CurrAttackNumber >= AttackSeries.Count - 1)
			{
				MakeCombatIdleM(false);
			}
			else
			{
				CurrAttackNumber++;
				CurrAttackState				= AttackStaters.AttackPrepping;
			}
			break;
		case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
			
			break;
		case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
			
			break;
		}
	}
	
	/// <summary>
	/// If the player is attacking during a failed vulnerability attack, Falling starts at once;
	/// AttackFallingM then replaces the callback registered below on the next frame.
	/// </summary>
	void FailedAttackM()
	{
		Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackFailAnims);
		
		if (AttackSeries[CurrAttackNumber].TypeOfAttack == StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack)
		{
			if (Explorer.IsAttacking == true)
			{
				Debug.Log("Made Fall");
				CurrAttackState			= AttackStaters.Falling;
			}
		}
		
		Minator.AnimationCompleted	= FailedAttackDelgator;
	}
	
	/// <summary>
	/// A failed vulnerability attack recovers first; a failed expulsion moves on to the next
	/// attack.
	/// </summary>
	void FailedAttackDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
		{
		case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
			
			break;
		case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
			
			CurrAttackState				= AttackStaters.Recovering;
			
			break;
		case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
			
			break;
		case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
			CurrAttackNumber++;
			CurrAttackState				= AttackStaters.AttackPrepping;
			break;
		}
	}
	
	/// <summary>
	/// Plays the current attack's success clip and waits for it to end.
	/// </summary>
	void SuccessfulAttackM()
	{
		Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackSuccessAnim);
		Minator.AnimationCompleted	= SuccessfulAttackDelgator;
	}
	
	/// <summary>
	/// A vulnerability attack continues the series unless it was the last one; combos return to
	/// idle, and an expulsion enters Expulsing.
	/// </summary>
	void SuccessfulAttackDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
		{
		case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
			
			break;
		case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
			
			if (CurrAttackNumber >= AttackSeries.Count - 1)
			{
				MakeCombatIdleM(false);
			}
			else
			{
				CurrAttackNumber++;
				CurrAttackState				= AttackStaters.AttackPrepping;
			}
			break;
		case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
			MakeCombatIdleM(false);
			break;
		case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
			MakeExpulsionM();
			break;
		}
	}
	
	/// <summary>
	/// No case in UberM handles Expulsing, so nothing in this class leaves that state.
	/// </summary>
	void MakeExpulsionM()
	{
		CurrState									= Staters.Expulsing;
	}
	
	/// <summary>
	/// Plays the current attack clip and tests for a hit on its damage frame.
	/// </summary>
	void MainAttackingM()
	{
		Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackAnim);
		
		
		// The test runs on every Update that shows the damage frame; any match between the
		// player's battle state and AreasOfHit marks the attack as hit until the next series
		// resets it.
		if (Minator.CurrentFrame == AttackSeries[CurrAttackNumber].AnimDamageFrame)
		{
			for (int q = 0; q < AttackSeries[CurrAttackNumber].AreasOfHit.Length; q++)
			{
				if (Explorer.CurrBattleState == AttackSeries[CurrAttackNumber].AreasOfHit[q])
				{
					AttackSeries[CurrAttackNumber].Hitted	= true;
					break;
				}
			}
		}
		
		Minator.AnimationCompleted	= MainAttackingDelgator;
	}
	
	/// <summary>
	/// Decides on the outcome when the attack clip ends, by attack type and phase.
	/// </summary>
	void MainAttackingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
		{
		case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
			CurrAttackNumber++;
			CurrAttackState				= AttackStaters.AttackPrepping;
			break;
		case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
			// In the first phase the last vulnerability attack fails unless some attack in the
			// series hit; earlier attacks, and every attack in the third phase, count as
			// successful.
			if (CurrAttackNumber == AttackSeries.Count - 1)
			{
				switch (Phase)
				{
				case Phases.FirstPhase:
					bool	TakeSomeDamage	= false;
					
					for (int s = 0; s < AttackSeries.Count; s++)
					{
						if (AttackSeries[s].Hitted == true)
						{
							TakeSomeDamage			= true;
							break;
						}
					}
					
					if (TakeSomeDamage == false)
					{
						CurrAttackState			= AttackStaters.Failed;
						break;
					}
					else
					{
						CurrAttackState			= AttackStaters.Succesfull;
						break;
					}
				case Phases.ThirdPhase:
					CurrAttackState				= AttackStaters.Succesfull;
					break;
				}
			}
			else
			{
				CurrAttackState					= AttackStaters.Succesfull;
			}
			break;
		case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
			// Combo steps chain straight into Attacking without a prep clip; only the last step
			// reaches Succesfull.
			if (CurrAttackNumber == AttackSeries.Count - 1)
			{
				CurrAttackState					= AttackStaters.Succesfull;
			}
			else
			{
				CurrAttackNumber++;
				CurrAttackState					= AttackStaters.Attacking;
			}
			break;
		case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
			// A hit expulsion grabs the player by hiding them and switching the camera to the
			// boss.
			switch (Phase)
			{
			case Phases.FirstPhase:
				if (AttackSeries[CurrAttackNumber].Hitted == true)
				{
					CameraMan.OtherToFollow					= gameObject;
					CameraMan.CurrentStates					= Character_Follow.CameraStates.FollowingOther;
					
					PlayerS.renderer.enabled				= false;
					Explorer.Over_State						= Explore_Movement.Player_States.Interacting;
					CurrAttackState								= AttackStaters.Succesfull;
				}
				else
				{
					CurrAttackState								= AttackStaters.Failed;
				}
				break;
			case Phases.ThirdPhase:
				// Before the first grab, a third-phase expulsion holds the player whether or not
				// it hit.
				if (FirstFightGrab == false)
				{
					CameraMan.OtherToFollow					= gameObject;
					CameraMan.CurrentStates					= Character_Follow.CameraStates.FollowingOther;
					
					PlayerS.renderer.enabled				= false;
					Explorer.Over_State						= Explore_Movement.Player_States.Interacting;
					
					CurrAttackState								= AttackStaters.Holding;
				}
				else
				{
					if (AttackSeries[CurrAttackNumber].Hitted == true)
					{
						CameraMan.OtherToFollow					= gameObject;
						CameraMan.CurrentStates					= Character_Follow.CameraStates.FollowingOther;
						
						PlayerS.renderer.enabled				= false;
						Explorer.Over_State						= Explore_Movement.Player_States.Interacting;
						CurrAttackState								= AttackStaters.Succesfull;
					}
					else
					{
						CurrAttackState								= AttackStaters.Failed;
					}
				}
				break;
			}
			break;
		}
	}
	
	void AttackPreppingM()
	{
		Trackingtong.MakeAnimPlay(Minator, AttackSeries[CurrAttackNumber].AttackPrepAnim);
		Minator.AnimationCompleted	= AttackPreppingDelgator;
	}
	
	/// <summary>
	/// All four attack types go from prep to Attacking in the same way.
	/// </summary>
	void AttackPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		switch (AttackSeries[CurrAttackNumber].TypeOfAttack)
		{
		case StitchesAttacksBuilder.TypesOfAttack.PlainAttack:
			CurrAttackState				= AttackStaters.Attacking;
			break;
		case StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack:
			CurrAttackState				= AttackStaters.Attacking;
			break;
		case StitchesAttacksBuilder.TypesOfAttack.ComboAttack:
			CurrAttackState				= AttackStaters.Attacking;
			break;
		case StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack:
			CurrAttackState				= AttackStaters.Attacking;
			break;
		}
	}
	
	/// <summary>
	/// The retaliate clip was started by IdleCombatM; its end returns to melee idle without
	/// restarting the timers.
	/// </summary>
	void RetaliatingM()
	{
		Minator.AnimationCompleted	= RetaliatingDelgator;
	}
	
	void RetaliatingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		MakeCombatIdleM(false);
	}
	
	/// <summary>
	/// In the first phase the tackle deadline comes first, then the attack deadline, then
	/// retaliation against an attacking player, then idle; the third phase has no tackle timer and
	/// no damage check.
	/// </summary>
	void IdleCombatM()
	{
		float	NowTime		= Time.time;
		
		switch (Phase)
		{
		case Phases.FirstPhase:
			if (NowTime > Values[1].ParamValue)
			{
				MakeTacklingM();
			}
			else
			{
				if (NowTime > Values[0].ParamValue)
				{
					MakeAttackingM();
				}
				else if (Explorer.IsAttacking == true)
				{
					Trackingtong.MakeAnimPlay(Minator, Anims[10].Text);
					CurrState					= Staters.Retaliating;
				}
				else
				{
					Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
				}
		
				// Health dropping to the threshold set in MakeCombatIdleM also starts a tackle.
				CombatDamageDetectM();
			}
			break;
		case Phases.ThirdPhase:
			if (NowTime > Values[0].ParamValue)
			{
				MakeAttackingM();
			}
			else if (Explorer.IsAttacking == true)
			{
				Trackingtong.MakeAnimPlay(Minator, Anims[10].Text);
				CurrState					= Staters.Retaliating;
			}
			else
			{
				Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
			}
			break;
		}
	}
	
	/// <summary>
	/// Clears the shared Hitted flags and restarts the series at its first attack in its prep
	/// sub-state.
	/// </summary>
	void MakeAttackingM()
	{
		CurrAttackNumber				= 0;
		CurrAttackState					= AttackStaters.AttackPrepping;
		
		LowKick.Hitted					= false;
		HighKick.Hitted					= false;
		Hook.Hitted						= false;
		HighPunch.Hitted				= false;
		GrabHook.Hitted					= false;
		LeftPunchCombo.Hitted			= false;
		RightPunchCombo.Hitted			= false;
		
		// Only the results 0, 1 and 2 are handled: two build a mixed series and one builds a punch
		// combo.
		int		Selector				= Trackingtong.RandomizerMethod(3, 0, 9000);
		
		switch (Phase)
		{
		case Phases.FirstPhase:
			switch (Selector)
			{
			case 0:
				MultiAttacksMakerM();
				break;
			case 1:
				MultiAttacksMakerM();
				break;
			case 2:
				PunchComboMakerM();
				break;
			}
			break;
		case Phases.ThirdPhase:
			if (FirstFightGrab == false)
			{
				TheGrabsMakerM();
			}
			else
			{
				switch (Selector)
				{
				case 0:
					MultiAttacksMakerM();
					break;
				case 1:
					MultiAttacksMakerM();
					break;
				case 2:
					PunchComboMakerM();
					break;
				}
			}
			break;
		}
		
	}
	
	/// <summary>
	/// Example: with Values[14] at 2 and Values[15] at 4, a random float is rounded to a series of
	/// 2 to 4 GrabHook entries.
	/// </summary>
	void TheGrabsMakerM()
	{
		int		Steps			= Mathf.RoundToInt(UnityEngine.Random.Range(Values[14].ParamValue, Values[15].ParamValue));
		AttackSeries.Clear();
		
		for (int w = 0; w < Steps; w++)
		{
			AttackSeries.Add(GrabHook);
		}
		
		CurrState				= Staters.Attacking;
	}
	
	/// <summary>
	/// Left and right punches alternate with the starting side chosen at random. Example: with
	/// Steps at 3 and Selector at 0, r = 1, 2, 3 gives Right, Left, Right.
	/// </summary>
	void PunchComboMakerM()
	{
		int		Steps			= Mathf.RoundToInt(UnityEngine.Random.Range(Values[17].ParamValue, Values[18].ParamValue));
		AttackSeries.Clear();
		
		int		Selector		= Trackingtong.RandomizerMethod(2, 0, 4000);
		for (int r = 1; r < Steps + 1; r++)
		{
			switch (Selector)
			{
			case 0:
				if (r % 2 == 0)
				{
					AttackSeries.Add(LeftPunchCombo);
				}
				else
				{
					AttackSeries.Add(RightPunchCombo);
				}
				break;
			case 1:
				if (r % 2 == 0)
				{
					AttackSeries.Add(RightPunchCombo);
				}
				else
				{
					AttackSeries.Add(LeftPunchCombo);
				}
				break;
			}
		}
		
		CurrState				= Staters.Attacking;
	}
	
	/// <summary>
	/// The length comes from Values[14] to Values[15]; the first step is drawn from ids 0 to 2,
	/// middle steps from 0 to Max - 1, and the last step from the helper's two-way pick.
	/// </summary>
	void MultiAttacksMakerM()
	{
		int		Steps			= Mathf.RoundToInt(UnityEngine.Random.Range(Values[14].ParamValue, Values[15].ParamValue));
		AttackSeries.Clear();
		
		for (int s = 0; s < Steps; s++)
		{
			int		Max			= 0;
			switch (Phase)
			{
			case Phases.FirstPhase:
				Max				= 5;
				break;
			case Phases.ThirdPhase:
				Max				= 6;
				break;
			}
			
			// Max rises by one for each band the current health falls in. Example: snapshot 100,
			// step 10 and Accelerator 2 check d = 1 only, so Max rises when health is above 70 and
			// no more than 80.
			int 	Accelerator	= Mathf.RoundToInt(Values[16].ParamValue);
			float	Now			= HealthScr.CurrentHp;
			for (int d = 1; d < Accelerator; d++)
			{
				if (Now <= Values[11].ParamValue - (Values[13].ParamValue * (Accelerator * d)) && 
					Now > Values[11].ParamValue - (Values[13].ParamValue * (Accelerator * d + 1)))
				{
					Max++;
				}
			}
			
			if (s == 0)
			{
				// Accelerator is reused here as the attack id; the integer Random.Range excludes
				// its upper bound, so this gives 0, 1 or 2.
				Accelerator			= UnityEngine.Random.Range(0, 3);
			}
			else
			{
				Accelerator			= UnityEngine.Random.Range(0, Max);
			}
			
			if (s < Steps - 1)
			{
				AttackSeries.Add(AttackAdderM(Accelerator));
			}
			else
			{
				AttackSeries.Add(AttackAdderM(Trackingtong.RandomizerMethod(2, 0, 4000)));
			}
			
		}
		
		CurrState			= Staters.Attacking;
	}
	
	/// <summary>
	/// Ids 0 to 3 map to single attacks and 4 to 7 to GrabHook; any other id returns the fresh
	/// builder created first, which MakeAttackingM never resets.
	/// </summary>
	StitchesAttacksBuilder AttackAdderM(int Id)
	{
		StitchesAttacksBuilder	Maker	= new StitchesAttacksBuilder();
		
		switch (Id)
		{
		case 0:
			Maker	= HighPunch;
			break;
		case 1:
			Maker	= HighKick;
			break;
		case 2:
			Maker	= LowKick;
			break;
		case 3:
			Maker	= Hook;
			break;
		case 4:
			Maker	= GrabHook;
			break;
		case 5:
			Maker	= GrabHook;
			break;
		case 6:
			Maker	= GrabHook;
			break;
		case 7:
			Maker	= GrabHook;
			break;
		}
		
		return Maker;
	}
	
	/// <summary>
	/// Example: a health snapshot of 100 with Values[13] at 15 gives a threshold of 85, so a tackle
	/// starts once CurrentHp is 85 or below.
	/// </summary>
	void CombatDamageDetectM()
	{
		if (HealthScr.CurrentHp <= Mathf.RoundToInt(Values[12].ParamValue))
		{
			MakeTacklingM();
		}
	}
	
	void MakeTacklingM()
	{
		// Clears the tackle flags so the next contact is recorded as new.
		TackleContacted		= false;
		DefendedTackle		= false;
		CurrState			= Staters.TacklePrepping;
	}
	
	/// <summary>
	/// With RestartTimer true, the tackle deadline, the health snapshot and the damage threshold
	/// are reset, and Defending is set; every call sets a new attack deadline.
	/// </summary>
	void MakeCombatIdleM(bool RestartTimer)
	{
		if (RestartTimer == true)
		{
			HealthScr.Defending					= true;
			Values[1].ParamValue				= Time.time + UnityEngine.Random.Range(Values[9].ParamValue, Values[10].ParamValue);
	    	Values[11].ParamValue				= HealthScr.CurrentHp;
            Values[12].ParamValue				= Values[11].ParamValue - Values[13].ParamValue;
		}
		
		Values[0].ParamValue				= Time.time + UnityEngine.Random.Range(Values[7].ParamValue, Values[8].ParamValue);
		CurrAttackState						= AttackStaters.AttackPrepping;
		
		CurrState							= Staters.CombatIdle;
	}
	
	void CombatPreppingM()
	{
		// Melee starts only when all four anchors are inactive, and the shared flag is then
		// cleared for the next handover.
		if (ShotsAnchor.activeInHierarchy == false && 
			RocketAnchor.activeInHierarchy == false &&
			LeftZigZagAnchor.activeInHierarchy == false &&
			RightZigZagAnchor.activeInHierarchy == false)
		{
			StartedDisablingToCombat	= false;
			MakeCombatIdleM(true);
		}
		else
		{
			// Asks both zigzag anchors to recede once, then deactivates them when both report
			// Done.
			if (LeftZigZagAnchor.activeInHierarchy == true || RightZigZagAnchor.activeInHierarchy == true)
			{
				Trackingtong.MakeAnimPlay(Minator, Anims[5].Text);
				
				if (StartedDisablingToCombat == false)
				{
					LeftZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().MakeRecedeM();
					RightZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().MakeRecedeM();
					
					StartedDisablingToCombat	= true;
				}
				else 
				{
					if (LeftZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().CurrState == StitchesZigZagAnchorScr.Staters.Done &&
						RightZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().CurrState == StitchesZigZagAnchorScr.Staters.Done)
					{
						LeftZigZagAnchor.SetActive(false);
						RightZigZagAnchor.SetActive(false);
					}
				}
			}
			
			// The rocket anchor is handled the same way.
			if (RocketAnchor.activeInHierarchy == true)
			{
				Trackingtong.MakeAnimPlay(Minator, Anims[4].Text);
				
				if (StartedDisablingToCombat == false)
				{
					RocketAnchor.GetComponent<StitchesRocketAnchorScr>().MakeRecedeM();
					
					StartedDisablingToCombat	= true;
				}
				else 
				{
					if (RocketAnchor.GetComponent<StitchesRocketAnchorScr>().CurrState == StitchesRocketAnchorScr.Staters.Done)
					{
						RocketAnchor.SetActive(false);
					}
				}
				
			}
			
			// Shots are not deactivated here: the sphere is set to Shrinking each frame, and the
			// method waits for ShotsAnchor to become inactive.
			if (ShotsAnchor.activeInHierarchy == true)
			{
				Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
				
				ShotsAnchor.GetComponent<StitchesShootingSphereSCr>().CurrState	= StitchesShootingSphereSCr.Staters.Shrinking;
				StartedDisablingToCombat						= true;
			}
			
			
		}
	}
	
	/// <summary>
	/// Once both zigzag anchors report Done, they are deactivated and the boss stands again.
	/// </summary>
	void ZigZaggingM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[5].Text);
		
		if (LeftZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().CurrState == StitchesZigZagAnchorScr.Staters.Done &&
			RightZigZagAnchor.GetComponent<StitchesZigZagAnchorScr>().CurrState == StitchesZigZagAnchorScr.Staters.Done)
		{
			LeftZigZagAnchor.SetActive(false);
			RightZigZagAnchor.SetActive(false);
			CurrState			= Staters.Stancing;
		}
	}
	
	/// <summary>
	/// Once the rocket anchor reports Done, it is deactivated and the boss stands again.
	/// </summary>
	void RocketingM()
	{
		Trackingtong.MakeAnimPlay(Minator, Anims[4].Text);
		
		if (RocketAnchor.GetComponent<StitchesRocketAnchorScr>().CurrState == StitchesRocketAnchorScr.Staters.Done)
		{
			RocketAnchor.SetActive(false);
			CurrState			= Staters.Stancing;
		}
	}
	
	/// <summary>
	/// Once the Values[0] deadline set by MakeShootingM passes, the sphere starts shrinking; the
	/// boss stands again only after ShotsAnchor is inactive.
	/// </summary>
	void ShootingM()
	{
		float	NowTime				= Time.time;
		
		Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
		
		if (NowTime > Values[0].ParamValue)
		{
				if (ShotsAnchor.activeInHierarchy == true)
				{
					//Dims Ball
					if (ShooterSphereScr.CurrState != StitchesShootingSphereSCr.Staters.Shrinking)
					{
						ShooterSphereScr.CurrState	= StitchesShootingSphereSCr.Staters.Shrinking;
					}
				}
				else
				{
					CurrState					= Staters.Stancing;
				}
		}
	}
	
	/// <summary>
	/// Plays the stance clip; its end chooses the next ranged attack.
	/// </summary>
	void StancePreppingM()
	{
		
		Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
		Minator.AnimationCompleted				= StancingDelgator;
	}
	
	void StancingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		// In the first phase result 0 launches rockets and 1 or 2 shoot; the third phase always
		// shoots.
		int		Selector				= Trackingtong.RandomizerMethod(3, 0, 6000);
		
		switch (Phase)
		{
		case Phases.FirstPhase:
			switch (Selector)
			{
			case 0:
				MakeRockettingM();
				break;
			case 1:
				MakeShootingM();
				break;
			case 2:
				MakeShootingM();
				break;
			}
			break;
		case Phases.ThirdPhase:
			MakeShootingM();
			break;
		}
	}
	
	/// <summary>
	/// Each anchor is tilted about 45 degrees up or down from the facing direction, with up to 15
	/// degrees of jitter. Example: unflipped with Selector 0 puts the left anchor at 30 to 60
	/// degrees and the right one at -60 to -30.
	/// </summary>
	public	void MakeZigZaggingM()
	{
		int		Selector		= Trackingtong.RandomizerMethod(2, 0, 2000);
		
		if (Spritter.FlipX == false)
		{
			switch (Selector)
			{
			case 0:
				LeftZigZagAnchor.transform.rotation		= Quaternion.Euler(0, 0, 45 + UnityEngine.Random.Range(-15f, 15f));
				RightZigZagAnchor.transform.rotation	= Quaternion.Euler(0, 0, -45 + UnityEngine.Random.Range(-15f, 15f));
				break;
			case 1:
				LeftZigZagAnchor.transform.rotation		= Quaternion.Euler(0, 0, -45 + UnityEngine.Random.Range(-15f, 15f));
				RightZigZagAnchor.transform.rotation	= Quaternion.Euler(0, 0, 45 + UnityEngine.Random.Range(-15f, 15f));
				break;
			}
		}
		else
		{
			switch (Selector)
			{
			case 0:
				LeftZigZagAnchor.transform.rotation		= Quaternion.Euler(0, 0, 135 + UnityEngine.Random.Range(-15f, 15f));
				RightZigZagAnchor.transform.rotation	= Quaternion.Euler(0, 0, 225 + UnityEngine.Random.Range(-15f, 15f));
				break;
			case 1:
				LeftZigZagAnchor.transform.rotation		= Quaternion.Euler(0, 0, 225 + UnityEngine.Random.Range(-15f, 15f));
				RightZigZagAnchor.transform.rotation	= Quaternion.Euler(0, 0, 135 + UnityEngine.Random.Range(-15f, 15f));
				break;
			}
		}
		
		LeftZigZagAnchor.SetActive(true);
		RightZigZagAnchor.SetActive(true);
		CurrState				= Staters.ZigZagging;
	}
	
	/// <summary>
	/// Activates the rocket anchor; RocketingM waits for it to report Done.
	/// </summary>
	public	void MakeRockettingM()
	{
		RocketAnchor.SetActive(true);
		CurrState				= Staters.Rocketing;
	}
	
	/// <summary>
	/// Values[1] records the start time, and Values[0] is the shrink deadline Values[5] to
	/// Values[6] seconds later.
	/// </summary>
	public	void MakeShootingM()
	{
		float					Now	= Time.time;
		
		Values[1].ParamValue		= Now;
		Values[0].ParamValue        = Values[1].ParamValue + UnityEngine.Random.Range(Values[5].ParamValue, Values[6].ParamValue);
		
		int		Selector		= Trackingtong.RandomizerMethod(2, 0, 8000);
		// Only results 0 and 1 set a mode: the first phase uses Wallers or Rotters, the third
		// Movers or MoverRotters.
		switch (Selector)
		{
		case 0:
			if ((int)Phase == 0)
			{
				ShooterSphereScr.AttackMode		= StitchesShootingSphereSCr.AttackModes.Wallers;
			}
			else
			{
				ShooterSphereScr.AttackMode		= StitchesShootingSphereSCr.AttackModes.Movers;
			}
			
			break;
		case 1:
			if ((int)Phase == 0)
			{
				ShooterSphereScr.AttackMode		= StitchesShootingSphereSCr.AttackModes.Rotters;
			}
			else
			{
				ShooterSphereScr.AttackMode		= StitchesShootingSphereSCr.AttackModes.MoverRotters;
			}
			
			break;
		}
		ShotsAnchor.SetActive(true);	
		
		CurrState				= Staters.Shooting;
	}
	
	/// <summary>
	/// Steps toward the lane limit of the facing side at Values[2] units per second, moving only
	/// during frames 2 to 7 of the step clip.
	/// </summary>
	void RetreatingM()
	{
		if (Minator.IsPlaying(Anims[11].Text) == false)
		{
			Minator.Play(Anims[11].Text);
		}
		
		if (Spritter.FlipX == false)
		{
			if (Minator.CurrentFrame == 1)
			{
				if (RetreatDust == false)
				{
					DustSpawningM(Explore_Movement.Dusters.RightDust);
					RetreatDust		= true;
				}
			}
			else if (Minator.CurrentFrame > 1 && Minator.CurrentFrame <= 7)
			{
				if (transform.position.x > Values[3].ParamValue)
				{
					transform.Translate(Vector3.left * Values[2].ParamValue * Time.deltaTime);
				}
			}
			else if (Minator.CurrentFrame == 8)
			{
				if (RetreatDust == true)
				{
					DustSpawningM(Explore_Movement.Dusters.Both);
					RetreatDust							= false;
				}
			}
			
			
			// The facing when this callback is registered decides which limit is checked when the
			// clip ends.
			Minator.AnimationCompleted					= LeftRetreatDelgate;
		}
		else
		{
			if (Minator.CurrentFrame == 1)
			{
				if (RetreatDust == false)
				{
					DustSpawningM(Explore_Movement.Dusters.LeftDust);
					RetreatDust		= true;
				}
			}
			else if (Minator.CurrentFrame > 1 && Minator.CurrentFrame <= 7)
			{
				if (transform.position.x < Values[4].ParamValue)
				{
					transform.Translate(Vector3.right * Values[2].ParamValue * Time.deltaTime);
				}
			}
			else if (Minator.CurrentFrame == 8)
			{
				if (RetreatDust == true)
				{
					DustSpawningM(Explore_Movement.Dusters.Both);
					RetreatDust							= false;
				}
			}
			
			Minator.AnimationCompleted					= RightRetreatDelgate;
		}
	}
	
	/// <summary>
	/// Stands again once the right limit Values[4] is reached; otherwise the step clip restarts
	/// from frame 0 for another step.
	/// </summary>
	void RightRetreatDelgate(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		if (transform.position.x >= Values[4].ParamValue)
		{
			Minator.Play(Anims[0].Text);
			CurrState	= Staters.Stancing;
		}
		else
		{
			Minator.PlayFromFrame(0);
		}
	}
	
	/// <summary>
	/// Stands again once the left limit Values[3] is reached; otherwise another step cycle runs.
	/// </summary>
	void LeftRetreatDelgate(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		if (transform.position.x <= Values[3].ParamValue)
		{
			Minator.Play(Anims[0].Text);
			CurrState	= Staters.Stancing;
		}
		else
		{
			Minator.PlayFromFrame(0);
		}
	}
	
	/// <summary>
	/// Spawns pooled dust at offsets that are mirrored to the facing side.
	/// </summary>
	public	void DustSpawningM(Explore_Movement.Dusters Duster)
	{
		Vector3	Position1	= new Vector3();
		Vector3	Position2	= new Vector3();
		
		if (Spritter.FlipX == false)
		{
			Position1		= new	Vector3(-0.0923F,	-0.034F,	0);
			Position2		= new	Vector3(0.04F,		-0.034F,	0);
		}
		else
		{
			Position1		= new	Vector3(-0.04F,		-0.034F,	0);
			Position2		= new	Vector3(0.0923F,	-0.034F,	0);
		}
		
		switch (Duster)
		{
		case Explore_Movement.Dusters.LeftDust:
			ObjectPool.Spawn<Component>(LeftDust, transform.position + Position1);
			break;
			
		case Explore_Movement.Dusters.RightDust:
			ObjectPool.Spawn<Component>(RightDust, transform.position + Position2);
			break;
			
		case Explore_Movement.Dusters.Both:
			ObjectPool.Spawn<Component>(LeftDust, transform.position + Position1);
			ObjectPool.Spawn<Component>(RightDust, transform.position + Position2);
			break;
		}
	}

	
}
