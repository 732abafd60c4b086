/*
 * Runs a two-phase boss fight from Update. Each frame the candle holder found by the name "Mr
 * Handy" sets BossHealth.Defending, and that flag chooses ghost mode or zombie mode; the state
 * machine for that mode then runs. In ghost mode the boss dims the lamps, fades out, picks an
 * attack, reappears where that attack needs it and then slashes, summons ghosts or summons fire
 * rain. In zombie mode it walks at the player, stops and gets angry when the player stands on the
 * lance platform, and on contact enters combat, where delayed coroutines turn into a slash. Anims,
 * Values and AuClips are inspector lists read by fixed index, and StopAllCoroutines on contact and
 * on every mode change cancels pending waits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GhostGregFightScript : MonoBehaviour
{
	/// <summary>
	/// Sprite frame names during which WalkExceptFor zeroes horizontal speed; WalkingMethod also
	/// reads entries 0 and 2 as its dust frames.
	/// </summary>
	public string[] StopingPrits;			//	<--- Used for walking
	/// <summary>
	/// Clip that DamageAnimDeleg returns to after a hit reaction: Anims[0] when the player touched
	/// the front, Anims[6] when behind. CombatMethod plays the damage reaction only while it equals
	/// Anims[6].
	/// </summary>
	string TempCAnim;

	public GameObject PlatformObject;		//	<--- The fight platform

	/// <summary>
	/// OnThis on this setter marks the player standing on the platform and drives the angry
	/// reactions; OffsetZ is zeroed during ghost summons.
	/// </summary>
	GregBladePlatSetter LancePlat;
	/// <summary>
	/// OffsetZ as read in Start, restored whenever the boss is outside the summon states or enters
	/// zombie mode.
	/// </summary>
	float LancePlatOffZ;
	/// <summary>
	/// Read by fixed index 0 through 8, so the list needs at least nine entries.
	/// </summary>
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	/// <summary>
	/// Read by fixed index 0 through 18, so it needs at least nineteen entries. Entry 18 is
	/// overwritten at run time with a deadline by NewAngryLanceMethod.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Helper used for finding the player, random integers and one-shot audio.
	/// </summary>
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	public GameObject ExclamationSign;		//	<--- The "!" sign that appears above Greg when he's angry

	/// <summary>
	/// Kind of the last ghost attack, kept in PrevAttack so the ghost and fire summons are never
	/// chosen twice in a row; cutting may repeat.
	/// </summary>
	public enum AttackModes : int
	{
		None,
		Cutting,
		Ghosting,
		Firing
	}

	public Component SwooshFab;				//	<--- The fab makes the swoosh that ghost greg makes
	public Vector2 SwooshOffset;			//	<--- This is used to offset spawning the swoosh

	/// <summary>
	/// Read by index 0 through 5: step dust, swing, teleport, ghost summon, fire summon and the
	/// secondary clip after a held slash.
	/// </summary>
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();		//	<--- Ghost Greg's Audio Clips

	public GameObject[] DustObjects;		//	<--- Used for spawning the dust that comes up (ZombieGregState, Walking)
	/// <summary>
	/// Filled in Start with one animator per DustObjects entry; DustPlayerMethod uses entries 0 and
	/// 1, so at least two dust objects are needed.
	/// </summary>
	tk2dSpriteAnimator[] DustAmminators;	//	<--- Updates Dust objects	

	public LightStarterScript[] LampStarters;	//	<--- Gets the lights for the starter script
	public GameObject ShootingFire;			//	<--- Enables when in the Summon Rain state

	public GameObject GhostManager;			//	<--- This is the main Ghost Man Manager, in summon Party state this is what happens

	IEnumerator Summoner;					//	<--- Waiter

	BossHealthPointsScript BossHealth;

	tk2dSprite Spritter;
	tk2dSpriteAnimator Amminator;
	GameObject PlayerS;						//	<--- Player
	Explore_Movement Explorer;

	GameObject HandyHandy;					//	<--- Mr Handy is what summons the candle
	MrHandyCharacterScript HandyMan;

	CapsuleCollider CapCaps;
	BoxCollider BoxerBox;

	/// <summary>
	/// Chosen each frame by ModeSelektorMethod from BossHealth.Defending: defending gives ghost
	/// mode, otherwise zombie mode.
	/// </summary>
	public enum OverStates : int
	{
		GhostMode,
		ZombieMode
	}

	/// <summary>
	/// Phase last applied by StateSwitchingMethod, so collider trigger flags and coroutine
	/// cancelling happen once per change and not every frame.
	/// </summary>
	GhostGregFightScript.OverStates PreOverState;

	public OverStates OverGregState;

	public enum GhostGregStates : int
	{
		Waiting,
		Moving,
		Cutting,
		SummoningParty,
		SummoningRain
	}

	public GhostGregStates CurrGhostState;
	/// <summary>
	/// Chosen by StandBySelector while invisible and copied into CurrGhostState once the lamps are
	/// fully lit again.
	/// </summary>
	GhostGregStates StandByGhost;			//	<--- Used as a standby state to slowly transition from one state to another

	public enum GhostMovingStates : int
	{
		Fading,
		Unfading
	}

	public GhostMovingStates CurrFade;
	public AttackModes PrevAttack;

	/// <summary>
	/// Alpha change per Update. From alpha 1 a full fade takes 1 / 0.05 = 20 frames, so the fade
	/// length follows the frame rate.
	/// </summary>
	float FaderSpeeds = 0.05f;

	public enum ZombieGregStates : int
	{
		Waiting,
		Walking,
		Slashing,
		InCombat,
		Idle,
		Tired,
		HoldingSlash
	}
	
	public ZombieGregStates CurrGregState;
	
	public enum WalkStates : int						//	<--- Information about how Ghost Greg is walking
	{
		Walking,
		Stopped,
		Angry
	}
	
	public WalkStates CurrWalkState;
	
	Vector3 MovingVector;
	
	/// <summary>
	/// One-shot guard: the swing frame can stay on screen across several Updates, so the hit or
	/// summon fires only while this is false. Each new attack or combat resets it.
	/// </summary>
	bool Attacked;

	/// <summary>
	/// Also set on the first switch into zombie mode; only after that does reaching MaxAttacks
	/// reset AttacksCounter.
	/// </summary>
	bool FirstLit;							//	<--- If has lit the candles(so that attack count is reset)
	/// <summary>
	/// Raised by StandBySelector once per attack it actually picks.
	/// </summary>
	int AttacksCounter;
	/// <summary>
	/// When AttacksCounter reaches this, StandBySelector skips the roll and forces the fire rain
	/// summon.
	/// </summary>
	public int MaxAttacks;					//	<--- Used to select attacks
	/// <summary>
	/// Stays false when the roll picks a summon equal to PrevAttack; GhostMovingMethod then stays
	/// invisible and rolls again next frame.
	/// </summary>
	bool DiffAttacked;						//	<--- Used to check if it got a new attack

	/// <summary>
	/// Blocks a second delayed turn while one is pending, in both WaitToTurn and
	/// SlowSpriteFlipMethod2.
	/// </summary>
	bool StartedFlip;

	/// <summary>
	/// Time.time after which SlowSpriteFlipMethod2 turns the sprite.
	/// </summary>
	float MaxTimer;							//	<--- Used in delayed flipping
	/// <summary>
	/// Holds the FrontCombatWait started by AngryLanceMethod so only that coroutine can be stopped
	/// when the player leaves the platform.
	/// </summary>
	IEnumerator Temper;						//	<--- Used to guarentee that angry ghost can be cancelled
	/// <summary>
	/// True while the boss is already reacting to the player on the lance platform, so the reaction
	/// is not restarted every frame.
	/// </summary>
	bool AngryLance;

	/// <summary>
	/// Remembers that a burning candle made the boss vulnerable, so the candle going out restores
	/// Defending only once.
	/// </summary>
	bool CandleOffer;
	
	
	/// <summary>
	/// Player contact cancels every pending coroutine and starts combat. "Front" means the side the
	/// sprite faces: unflipped faces left (player x below boss x), flipped faces right. A front
	/// touch waits Values[2] seconds, then slashes; a back touch waits Values[6], turns and holds a
	/// slash. A ForestLeaves wall turns the sprite away from the first contact point.
	/// </summary>
	void OnCollisionEnter (Collision Detektor)
	{
		if (Detektor.gameObject == PlayerS)
		{
			StopAllCoroutines ();

			if (!Spritter.FlipX)
			{
				if (PlayerS.transform.position.x < transform.position.x)
				{
					StartCoroutine (FrontCombatWait (Values [2].ParamValue));
					CurrGregState = ZombieGregStates.InCombat;
					Attacked = false;

					MakeAnimPlay (Anims [0].Text);
					TempCAnim = Anims [0].Text;
				}

				else
				{
					StartCoroutine (BackCombatWait (Values [6].ParamValue));
					CurrGregState = ZombieGregStates.InCombat;
					Attacked = false;

					MakeAnimPlay (Anims [0].Text);
					TempCAnim = Anims [6].Text;
				}
			}

			else if (Spritter.FlipX == true)
			{
				if (PlayerS.transform.position.x > transform.position.x)
				{
					StartCoroutine (FrontCombatWait (Values [2].ParamValue));
					CurrGregState = ZombieGregStates.InCombat;
					Attacked = false;

					MakeAnimPlay (Anims [0].Text);
					TempCAnim = Anims [0].Text;
				}

				else
				{
					StartCoroutine (BackCombatWait (Values [6].ParamValue));
					CurrGregState = ZombieGregStates.InCombat;
					Attacked = false;

					MakeAnimPlay (Anims [0].Text);
					TempCAnim = Anims [6].Text;
				}
			}
		}
		
		else if (Detektor.gameObject.tag == "ForestLeaves")
		{
			StopAllCoroutines ();

			if (!Spritter.FlipX)
			{
				if (Detektor.contacts [0].point.x < transform.position.x)
				{
					Spritter.FlipX = true;
				}
			}

			else if (Spritter.FlipX == true)
			{
				if (Detektor.contacts [0].point.x > transform.position.x)
				{
					Spritter.FlipX = false;
				}
			}
		}
	}

	/// <summary>
	/// Repeats the contact check only while walking. A player still pressed against the boss after
	/// a slash returns it to walking is engaged again without a new collision; in combat states the
	/// steady contact is ignored, so the running wait coroutine is not restarted every physics
	/// step.
	/// </summary>
	void OnCollisionStay (Collision Detektor)
	{
		if (Detektor.gameObject == PlayerS)
		{
			if (CurrGregState == ZombieGregStates.Walking)
			{
				StopAllCoroutines ();

				if (!Spritter.FlipX)
				{
					if (PlayerS.transform.position.x < transform.position.x)
					{
						StartCoroutine (FrontCombatWait (Values [2].ParamValue));
						CurrGregState = ZombieGregStates.InCombat;
						Attacked = false;

						MakeAnimPlay (Anims [0].Text);
						TempCAnim = Anims [0].Text;
					}

					else
					{
						StartCoroutine (BackCombatWait (Values [6].ParamValue));
						CurrGregState = ZombieGregStates.InCombat;
						Attacked = false;

						MakeAnimPlay (Anims [0].Text);
						TempCAnim = Anims [6].Text;
					}
				}

				else if (Spritter.FlipX == true)
				{
					if (PlayerS.transform.position.x > transform.position.x)
					{
						StartCoroutine (FrontCombatWait (Values [2].ParamValue));
						CurrGregState = ZombieGregStates.InCombat;
						Attacked = false;

						MakeAnimPlay (Anims [0].Text);
						TempCAnim = Anims [0].Text;
					}

					else
					{
						StartCoroutine (BackCombatWait (Values [6].ParamValue));
						CurrGregState = ZombieGregStates.InCombat;
						Attacked = false;

						MakeAnimPlay (Anims [0].Text);
						TempCAnim = Anims [6].Text;
					}
				}
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		PrevAttack = AttackModes.None;

		BossHealth = GetComponent <BossHealthPointsScript> ();
		// Starting as defending makes ModeSelektorMethod keep the boss in ghost mode until
		// HandyManMethod sees a burning candle.
		BossHealth.Defending = true;

		Spritter = GetComponent <tk2dSprite> ();
		Amminator = GetComponent <tk2dSpriteAnimator> ();

		// SpawnSwooshM takes its swoosh from this pool.
		ObjectPool.CreatePool <Component> (SwooshFab);

		OverGregState = OverStates.GhostMode;
		// Starts different from OverGregState so the first StateSwitchingMethod call applies the
		// trigger flags for the starting mode.
		PreOverState = OverStates.ZombieMode;

		CurrGhostState = GhostGregStates.Waiting;
		CurrFade = GhostMovingStates.Fading;

		CurrGregState = ZombieGregStates.Walking;
		MovingVector.x = 0;

		StartedFlip = false;

		AngryLance = false;

		FirstLit = false;

		LancePlat = PlatformObject.GetComponent <GregBladePlatSetter> ();
		// Original offset saved so LancePlatOffsetterMethod and ModeSelektorMethod can restore it
		// after summons zero it.
		LancePlatOffZ = LancePlat.OffsetZ;

		CapCaps = GetComponent <CapsuleCollider> ();
		BoxerBox = GetComponent <BoxCollider> ();

		// One animator slot per dust object, matched by index.
		DustAmminators = new tk2dSpriteAnimator [DustObjects.Length];

		for (int i = 0; i < DustObjects.Length; i++)
		{
			DustAmminators [i] = DustObjects [i].GetComponent <tk2dSpriteAnimator> ();
		}

		CurrFade = GhostMovingStates.Fading;
	}

	void FixedUpdate ()
	{
		// Only the horizontal speed comes from the state methods; vertical velocity is left to
		// physics and z is forced to zero.
		rigidbody.velocity = new Vector3 (MovingVector.x, rigidbody.velocity.y, 0);
	}

	// Update is called once per frame
	void Update ()
	{
		// All per-frame boss logic runs from this single call.
		OverControlMethod ();
	}

	void OverControlMethod ()
	{
		// Order matters: HandyManMethod updates Defending first, ModeSelektorMethod reads it, then
		// the current mode runs, so a candle change takes effect in the same frame.
		HandyManMethod ();

		ModeSelektorMethod ();

		switch (OverGregState)
		{
		case (OverStates.ZombieMode):
		{
			ZombieControlMethod ();
			break;
		}

		case (OverStates.GhostMode):
		{
			GhostControlMethod ();
			break;
		}
		}
	}

	void OverWalkerM ()
	{
		// Walking sub-states are dispatched only while CurrGregState is Walking.
		switch (CurrWalkState)
		{
		case (WalkStates.Walking):
		{
			NewWalkingMethod ();
			break;
		}

		case (WalkStates.Stopped):
		{
			WalkStopM ();
			break;
		}

		case (WalkStates.Angry):
		{
			AngrySlashingM ();
			break;
		}
		}
	}

	void AngrySlashingM ()
	{
		// Angry slash, entered from WalkStopM while the player stays on the platform. OnThis is
		// cleared at once, so WalkStopM will not choose this state again until the platform sets
		// it.
		MakeAnimPlay (Anims [5].Text);

		if (LancePlat.OnThis)
		{
			LancePlat.OnThis = false;
		}

		// The hit is timed to the swing frame name; Attacked keeps it to one hit per swing.
		if (Spritter.CurrentSprite.name == "Ghost Von Gregory Swing 2" && Attacked == false)
		{
			Trackingtong.PlayOneShotOnSpecific (audio, AuClips [1].Clip);
			Attacked = true;

			if (!Spritter.FlipX)
			{
				// Reach is measured only from the facing side, so any player beyond that line is
				// hit, behind the boss too. Example: boss at x 10 facing left with Values[7] 2
				// hits any player whose x is above 8.
				if (PlayerS.transform.position.x > transform.position.x - Values [7].ParamValue)
				{
					bool WithinBounds = CheckPlayerWalls ();

					if (WithinBounds == false)
					{
						// Free player: pushed away along the facing direction with force
						// Values[4]. Against a wall the player is popped up and slightly back
						// toward the boss with force Values[5].
						PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (-1f, 0.5f, 0), Values [4].ParamValue);
					}

					else if (WithinBounds == true)
					{
						PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (0.2f, 2, 0), Values [5].ParamValue);
					}
				}
			}

			else if (Spritter.FlipX == true)
			{
				if (PlayerS.transform.position.x < transform.position.x + Values [7].ParamValue)
				{
					bool WithinBounds = CheckPlayerWalls ();
					
					if (WithinBounds == false)
					{
						PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (1f, 0.5f, 0), Values [4].ParamValue);
					}
					
					else if (WithinBounds == true)
					{
						PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (-0.2f, 2, 0), Values [5].ParamValue);
					}
				}
			}
		}
		
		// Assigned every frame; when the clip ends, SlashDelegator returns the boss to walking.
		Amminator.AnimationCompleted = SlashDelegator;
	}

	void ExclamateM ()
	{
		ExclamationSign.SetActive (true);
	}

	void WalkStopM ()
	{
		// Stands still until the deadline in Values[18] passes.
		MakeAnimPlay (Anims [0].Text);

		if (MovingVector.x != 0)
		{
			MovingVector.x = 0;
		}

		bool Okay;

		// Player off the platform: walking resumes only once the player is past the platform edge
		// the boss faces (above bounds.max.x when flipped, below bounds.min.x otherwise).
		if (!LancePlat.OnThis)
		{
			if (Time.time > Values [18].ParamValue)
			{
				Okay = false;

				if (Spritter.FlipX)
				{
					if (PlayerS.transform.position.x > PlatformObject.collider.bounds.max.x)
					{
						Okay = true;
					}
				}

				else
				{
					if (PlayerS.transform.position.x < PlatformObject.collider.bounds.min.x)
					{
						Okay = true;
					}
				}

				if (Okay)
				{
					CurrWalkState = WalkStates.Walking;
					AngryLance = false;
				}
			}
		}

		else if (LancePlat.OnThis)
		{
			// Player still on the platform at the deadline: the boss switches to the angry slash
			// with a fresh hit.
			if (Time.time > Values [18].ParamValue)
			{
				Attacked = false;
				CurrWalkState = WalkStates.Angry;
			}

			// Clearing the flag lets NewAngryLanceMethod start another stop-and-exclaim cycle the
			// next time walking sees the player on the platform.
			AngryLance = false;
		}
	}

	void NewWalkingMethod ()
	{
		// Walk: dust on two walk frames, the platform check, then speed Values[0] toward the
		// facing side (negative x when unflipped).
		MakeAnimPlay (Anims [1].Text);

		DustPlayerMethod ("Varon Von Gregory Walk 3", "Varon Von Gregory Walk 7");
		NewAngryLanceMethod ();

		if (!Spritter.FlipX)
		{
			WalkExceptFor (-Values [0].ParamValue, StopingPrits);
		}

		else
		{
			WalkExceptFor (Values [0].ParamValue, StopingPrits);
		}
	}

	void NewAngryLanceMethod ()
	{
		// Reacts once per platform visit: while the player stays on it AngryLance blocks a repeat,
		// and leaving clears the flag.
		if (!LancePlat.OnThis)
		{
			if (AngryLance)
			{
				AngryLance = false;
			}
		}

		else if (LancePlat.OnThis)
		{
			if (!AngryLance)
			{
				// Stop deadline = now + Values[17]. Example: Time.time 12.0 and Values[17] 1.5
				// store 13.5, which WalkStopM waits for.
				Values [18].ParamValue = Time.time + Values [17].ParamValue;
				ExclamateM ();
				CurrWalkState = WalkStates.Stopped;
				AngryLance = true;
			}
		}
	}

	void LancePlatOffsetterMethod ()
	{
		// During ghost summons the platform is shown with a zero z offset; in every other ghost
		// state it is hidden and the saved offset is put back.
		if ((CurrGhostState == GhostGregStates.SummoningParty || CurrGhostState == GhostGregStates.SummoningRain) && OverGregState == OverStates.GhostMode)
		{
			PlatformObjectAblerMethod (true);

			if (LancePlat.OffsetZ != 0)
			{
				LancePlat.OffsetZ = 0; 
			}
		}

		else
		{
			PlatformObjectAblerMethod (false);

			if (LancePlat.OffsetZ != LancePlatOffZ)
			{
				LancePlat.OffsetZ = LancePlatOffZ; 
			}
		}
	}

	//	Shape Shifting begins

	void GhostControlMethod ()
	{
		// Ghost mode never walks; it moves only by teleport in InvisiblePositionerMethod.
		MovingVector.x = 0;

		// Player and its movement script are fetched one per frame, and the ghost state machine
		// runs only once both are found.
		if (PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
		}

		else if (Explorer == null)
		{
			Explorer = PlayerS.GetComponent <Explore_Movement> ();
		}

		else
		{
			LancePlatOffsetterMethod ();

			switch (CurrGhostState)
			{
			case (GhostGregStates.Waiting):
			{
				MakeAnimPlay (Anims [0].Text);
				break;
			}
				
			case (GhostGregStates.Moving):
			{
				// Faces the player at once while fading in and out.
				InstantSpriteFlip ();
				MakeAnimPlay (Anims [0].Text);
				GhostMovingMethod ();
				break;
			}

			case (GhostGregStates.Cutting):
			{
				// Turns toward the player only after the delay in Values[15], so the player can
				// get behind the slash.
				SlowSpriteFlipMethod2 ();
				SlashingMethod3 ();
				break;
			}

			case (GhostGregStates.SummoningRain):
			{
				FireSummoningMethod ();
				break;
			}

			case (GhostGregStates.SummoningParty):
			{
				MakeAnimPlay (Anims [7].Text);
				PartySummonMethod ();
				break;
			}
			}
		}
	}

	void PartySummonMethod ()
	{
		// Sound and ghost manager are started once per selection of this attack;
		// ModeSelektorMethod shuts the manager off again on the switch to zombie mode.
		if (!Attacked)
		{
			Trackingtong.PlayOneShotOnSpecific (audio, AuClips [3].Clip);
			Attacked = true;
			
			if (!GhostManager.activeInHierarchy)
			{
				GhostManager.SetActive (true);
			}
		}
	}

	void FireSummoningMethod ()
	{
		// Starts the rain delay once; Attacked stops a new coroutine every frame.
		if (!Attacked)
		{
			StartCoroutine (WaitToRain ());
			Attacked = true;
		}
	}

	IEnumerator WaitToRain ()
	{
		// Waits Values[16] seconds first. A mode switch in the meantime runs StopAllCoroutines,
		// and then no rain is started.
		yield return new WaitForSeconds (Values [16].ParamValue);
		MakeAnimPlay (Anims [7].Text);

		ShootingFire.SetActive (true);
		Trackingtong.PlayOneShotOnSpecific (audio, AuClips [4].Clip);
	}

	//	The Fading and Unfading

	void GhostMovingMethod ()
	{
		// Fading: first turn the lamps off, then lower alpha each frame, then roll an attack every
		// frame until one is accepted, teleport and start fading in. Unfading: raise alpha, then
		// relight the lamps. The last LampStarters entry stands for all lamps, so the array must
		// not be empty.
		switch (CurrFade)
		{
		case (GhostMovingStates.Fading):
		{
			//	Close lamps

			if (LampStarters [LampStarters.Length - 1].LightBulb.intensity > 0)
			{
				LampsLitter (false);
			}

			//	Then fade out

			else if (Spritter.color.a > 0)
			{
				Spritter.color = new Color (255, 255, 255, Spritter.color.a - FaderSpeeds);
			}

			else
			{
				// The roll happens only while fully invisible; a rejected summon roll keeps the
				// boss invisible for another frame.
				StandByGhost = StandBySelector (StandByGhost);

				if (DiffAttacked)
				{
					InvisiblePositionerMethod (StandByGhost);
					CurrFade = GhostMovingStates.Unfading;
				}
			}

			break;
		}

		case (GhostMovingStates.Unfading):
		{
			//	Unfade ghost greg visibility

			if (Spritter.color.a < 1)
			{
				Spritter.color = new Color (255, 255, 255, Spritter.color.a + FaderSpeeds);
			}

			//	Then open lamps, but not closed since there's no use at the moment

			else 
			{
				LampsLitter (true);
			}

			//	and if lamps are at max when pref attack is satsified, then attack

			if (LampStarters [LampStarters.Length - 1].LightBulb.intensity >= LampStarters [LampStarters.Length - 1].TargetIntent)
			{
				// The chosen attack starts when the last lamp's intensity reaches TargetIntent,
				// not when alpha reaches 1.
				CurrGhostState = StandByGhost;
			}

			break;
		}
		}
	}

	void InvisiblePositionerMethod (GhostGregStates Stater)
	{
		switch (Stater)
		{
		case (GhostGregStates.Cutting):
		{
			// Values[12] and Values[13] bound the arena in x. With the player strictly inside them
			// the boss appears Values[14] to a random side of the player; near an edge it appears
			// on the inner side. Example: bounds 0 and 20, offset 3, player at 1 gives boss x 4. A
			// player exactly on a bound leaves the boss where it was.
			if (PlayerS.transform.position.x > Values [12].ParamValue && PlayerS.transform.position.x < Values [13].ParamValue)
			{
				// Only results 0 and 1 move the boss; any other result leaves it in place.
				int Lister = Trackingtong.RandomizerMethod (2, 0, 2000, 0);

				switch (Lister)
				{
				case (0):
				{
					transform.position = new Vector3 (PlayerS.transform.position.x - Values [14].ParamValue, transform.position.y, transform.position.z);
					Trackingtong.PlayOneShotOnSpecific (audio, AuClips [2].Clip);
					break;
				}
	
				case (1):
				{
					transform.position = new Vector3 (PlayerS.transform.position.x + Values [14].ParamValue, transform.position.y, transform.position.z);
					Trackingtong.PlayOneShotOnSpecific (audio, AuClips [2].Clip);
					break;
				}
				}
			}

			else if (PlayerS.transform.position.x < Values [12].ParamValue)
			{
				transform.position = new Vector3 (PlayerS.transform.position.x + Values [14].ParamValue, transform.position.y, transform.position.z);
				Trackingtong.PlayOneShotOnSpecific (audio, AuClips [2].Clip);
			}

			else if (PlayerS.transform.position.x > Values [13].ParamValue)
			{
				transform.position = new Vector3 (PlayerS.transform.position.x - Values [14].ParamValue, transform.position.y, transform.position.z);
				Trackingtong.PlayOneShotOnSpecific (audio, AuClips [2].Clip);
			}

			break;
		}

		case (GhostGregStates.SummoningParty):
		{
			// Summons need no aim, so any x between the arena bounds is picked.
			transform.position = new Vector3 (UnityEngine.Random.Range (Values [12].ParamValue, Values [13].ParamValue), transform.position.y, transform.position.z);
			break;
		}

		case (GhostGregStates.SummoningRain):
		{
			transform.position = new Vector3 (UnityEngine.Random.Range (Values [12].ParamValue, Values [13].ParamValue), transform.position.y, transform.position.z);
			break;
		}
		}
	}

	GhostGregStates StandBySelector (GhostGregStates Temper)
	{
		// Cutting is the fallback result, and DiffAttacked starts false so a rejected roll is
		// reported to the caller.
		DiffAttacked = false;
		Temper = GhostGregStates.Cutting;

		//	Attack Selecter

		if (AttacksCounter < MaxAttacks)
		{
			int Lister = Trackingtong.RandomizerMethod (8, 0, 6000, 0);

			switch (Lister)
			{
			case (0):
			{
				DiffAttacked = true;
				PrevAttack = AttackModes.Cutting;
				Attacked = false;
				Temper = GhostGregStates.Cutting; 
				break;
			}
				
			case (1):
			{
				DiffAttacked = true;
				PrevAttack = AttackModes.Cutting;
				Attacked = false;
				Temper = GhostGregStates.Cutting; 
				break;
			}
				
			case (2):
			{
				DiffAttacked = true;
				PrevAttack = AttackModes.Cutting;
				Attacked = false;
				Temper = GhostGregStates.Cutting; 
				break;
			}

			case (3):
			{
				if (CheckIfNotPrevAttack (AttackModes.Ghosting, ref DiffAttacked))
				{
					Attacked = false;
					Temper = GhostGregStates.SummoningParty; 
				}
				
				break;
			}

			case (4):
			{
				if (CheckIfNotPrevAttack (AttackModes.Ghosting, ref DiffAttacked))
				{
					Attacked = false;
					Temper = GhostGregStates.SummoningParty; 
				}
				
				break;
			}

			case (5):
			{
				if (CheckIfNotPrevAttack (AttackModes.Firing, ref DiffAttacked))
				{
					Attacked = false;
					Temper = GhostGregStates.SummoningRain; 
				}
				
				break;
			}
			
			case (6):
			{
				DiffAttacked = true;
				PrevAttack = AttackModes.Cutting;
				Attacked = false;
				Temper = GhostGregStates.Cutting; 
				break;
			}

			case (7):
			{
				DiffAttacked = true;
				PrevAttack = AttackModes.Cutting;
				Attacked = false;
				Temper = GhostGregStates.Cutting; 
				break;
			}
			}
		}

		else 
		{
			// Attack budget used up: fire rain is forced without a roll. Example with MaxAttacks 3
			// after FirstLit: counter 3 is reset to 0 here and raised to 1 below. Before FirstLit
			// the counter is not reset, so every later pick is rain.
			DiffAttacked = true;
			Attacked = false;
			Temper = GhostGregStates.SummoningRain;

			if (FirstLit)
			{
				AttacksCounter = 0;
			}
		}

		//	Gets counter up for max attacks or not

		if (DiffAttacked)
		{
			AttacksCounter++;
		}

		return Temper;
	}

	bool CheckIfNotPrevAttack (AttackModes Comparert, ref bool Modder)
	{
		// Records the mode and sets the caller's flag only when it differs; the flag is never
		// cleared here, which is why StandBySelector clears it first.
		bool DiffIfs = false;
		
		if (PrevAttack != Comparert)
		{
			Modder = true;
			DiffIfs = true;
			PrevAttack = Comparert;
		}

		return DiffIfs;	
	}

	void ZombieControlMethod ()
	{
		if (PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod (PlayerS);
		}

		else if (Explorer == null)
		{
			Explorer = PlayerS.GetComponent <Explore_Movement> ();
		}

		else
		{
			// MakeEnder runs first so low health overrides whatever state was running; platform
			// and colliders are updated before the dispatch.
			MakeEnder ();
			PlatformObjectAblerMethod (true);
			CollsManagerMethod ();

			switch (CurrGregState)
			{
			case (ZombieGregStates.Waiting):
			{
				InstantSpriteFlip ();
				MakeAnimPlay (Anims [0].Text);
				break;
			}

			case (ZombieGregStates.Walking):
			{
				SlowSpriteFlipMethod ();
				OverWalkerM ();
				break;
			}

			case (ZombieGregStates.InCombat):
			{
				CombatMethod ();
				break;
			}

			case (ZombieGregStates.Slashing):
			{
				SlashingMethod ();
				break;
			}

			case (ZombieGregStates.HoldingSlash):
			{
				SlashingMethod2 ();
				break;
			}

			case (ZombieGregStates.Tired):
			{
				TiredMethod ();
				break;
			}
			}
		}
	}

	void TiredMethod ()
	{
		// In the tired state the boss only plays a hit reaction when the player attacks.
		if (Explorer.IsAttacking)
		{
			MakeAnimPlay (Anims [4].Text);
		}
	}

	void CombatMethod ()
	{
		// Combat holds still while FrontCombatWait or BackCombatWait counts down.
		MovingVector.x = 0;

		if (Explorer.IsAttacking)
		{
			// Damage reaction only when the player came from behind (TempCAnim is Anims[6]), is in
			// the attacking state and is not using the slingshot.
			if (TempCAnim == Anims [6].Text && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot)
			{
				DamageMaker ();
			}
		}

		// When the damage clip ends, DamageAnimDeleg returns to the stored combat clip.
		Amminator.AnimationCompleted = DamageAnimDeleg;
	}

	public void DamageMaker ()
	{
		MakeAnimPlay (Anims [3].Text);
	}

	void DamageAnimDeleg (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		MakeAnimPlay (TempCAnim);
	}

	void SlashingMethod3 ()
	{
		// Ghost slash. Unlike the zombie slashes, the hit needs the player on the facing side and
		// within Values[7].
		MakeAnimPlay (Anims [8].Text);

		if (Spritter.CurrentSprite.name == "Ghost Von Gregory Swing 2" && Attacked == false)
		{
			Trackingtong.PlayOneShotOnSpecific (audio, AuClips [1].Clip);
			Attacked = true;
			
			if (!Spritter.FlipX)
			{
				if (PlayerS.transform.position.x > transform.position.x - Values [7].ParamValue)
				{
					if (PlayerS.transform.position.x < transform.position.x)
					{
						bool WithinBounds = CheckPlayerWalls ();
						
						if (WithinBounds == false)
						{
							PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (-1f, 0.5f, 0), Values [4].ParamValue);
						}
						
						else if (WithinBounds == true)
						{
							PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (0.2f, 2, 0), Values [5].ParamValue);
						}
					}
				}
			}
			
			else if (Spritter.FlipX == true)
			{
				if (PlayerS.transform.position.x < transform.position.x + Values [7].ParamValue)
				{
					if (PlayerS.transform.position.x > transform.position.x)
					{
						bool WithinBounds = CheckPlayerWalls ();
						
						if (WithinBounds == false)
						{
							PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (1f, 0.5f, 0), Values [4].ParamValue);
						}
						
						else if (WithinBounds == true)
						{
							PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (-0.2f, 2, 0), Values [5].ParamValue);
						}
					}
				}
			}
		}

		// When the swing clip ends, SlashDelegator2 sends the boss back into the fade cycle.
		Amminator.AnimationCompleted = SlashDelegator2;
	}

	void SlashingMethod2 ()
	{
		// Held slash after the back turn in BackCombatWait; on its swing frame it hits once and
		// then prepares the next ghost phase.
		MakeAnimPlay (Anims [8].Text);
		
		if (Spritter.CurrentSprite.name == "Ghost Von Gregory Swing 2" && Attacked == false)
		{
			Trackingtong.PlayOneShotOnSpecific (audio, AuClips [1].Clip);
			Attacked = true;

			if (!Spritter.FlipX)
			{
				if (PlayerS.transform.position.x > transform.position.x - Values [7].ParamValue)
				{
					bool WithinBounds = CheckPlayerWalls ();
					
					if (WithinBounds == false)
					{
						PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (-1f, 0.5f, 0), Values [4].ParamValue);
					}
					
					else if (WithinBounds == true)
					{
						PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (0.2f, 2, 0), Values [5].ParamValue);
					}
				}
			}
			
			else if (Spritter.FlipX == true)
			{
				if (PlayerS.transform.position.x < transform.position.x + Values [7].ParamValue)
				{
					bool WithinBounds = CheckPlayerWalls ();
					
					if (WithinBounds == false)
					{
						PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (1f, 0.5f, 0), Values [4].ParamValue);
					}
					
					else if (WithinBounds == true)
					{
						PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (-0.2f, 2, 0), Values [5].ParamValue);
					}
				}
			}

			SpawnSwooshM ();
			// Clearing PrevAttack lets either summon be picked first in the next ghost phase, and
			// CurrFade is set here because ModeSelektorMethod does not reset it on entering ghost
			// mode.
			PrevAttack = AttackModes.None;
			CurrFade = GhostMovingStates.Fading;
			CurrGhostState = GhostGregStates.Moving;
			// Calls KillTheFireMethod on the candle holder, whose CandleLifeTime HandyManMethod
			// watches to switch modes.
			HandyMan.KillTheFireMethod ();

			Trackingtong.PlayOneShotOnSecondary (AuClips [5].Clip);
		}
		
		Amminator.AnimationCompleted = SlashDelegator;
	}

	void SlashingMethod ()
	{
		// Front slash; on its swing frame it also stops the moving-platform script before the hit.
		MakeAnimPlay (Anims [2].Text);
		
		if (Spritter.CurrentSprite.name == "Ghost Von Gregory Swing 2" && Attacked == false)
		{
			Trackingtong.PlayOneShotOnSpecific (audio, AuClips [1].Clip);
			DeactivateMoverScriptOnPlat ();
			Attacked = true;
			
			if (!Spritter.FlipX)
			{
				if (PlayerS.transform.position.x > transform.position.x - Values [7].ParamValue)
				{
					bool WithinBounds = CheckPlayerWalls ();
					
					if (WithinBounds == false)
					{
						PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (-1f, 0.5f, 0), Values [4].ParamValue);
					}
					
					else if (WithinBounds == true)
					{
						PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (0.2f, 2, 0), Values [5].ParamValue);
					}
				}
			}
			
			else if (Spritter.FlipX == true)
			{
				if (PlayerS.transform.position.x < transform.position.x + Values [7].ParamValue)
				{
					bool WithinBounds = CheckPlayerWalls ();
					
					if (WithinBounds == false)
					{
						PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (1f, 0.5f, 0), Values [4].ParamValue);
					}
					
					else if (WithinBounds == true)
					{
						PlayerDamageAndToss (PlayerS, Explorer, PlayerS.GetComponent <PlayerHeatlhScript> (), Mathf.RoundToInt (Values [3].ParamValue), new Vector3 (-0.2f, 2, 0), Values [5].ParamValue);
					}
				}
			}
		}

		Amminator.AnimationCompleted = SlashDelegator;
	}

	void SlashDelegator (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		CurrWalkState = WalkStates.Walking;
		CurrGregState = ZombieGregStates.Walking;
		// Restores x movement after BackCombatWait froze every position axis; y, z and rotation
		// stay frozen.
		rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
	}

	void SlashDelegator2 (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		// Ends a ghost slash; GhostMovingMethod starts the next fade-out.
		CurrFade = GhostMovingStates.Fading;
		CurrGhostState = GhostGregStates.Moving;
	}

	bool CheckPlayerWalls ()
	{
		// True when a ForestLeaves collider lies within 0.3 units of the player on the side the
		// boss would push them toward; the slashes then pop the player up instead of into the
		// wall.
		bool WithinBounds = false;

		RaycastHit Hitter;
		
		if (Spritter.FlipX == false)
		{
			if (Physics.Raycast (PlayerS.transform.position, Vector3.left, out Hitter, 0.3f))
			{
				if (Hitter.collider.tag == "ForestLeaves")
				{
					WithinBounds = true; 
				}
			}
		}
		
		else if (Spritter.FlipX == true)
		{
			if (Physics.Raycast (PlayerS.transform.position, Vector3.right, out Hitter, 0.3f))
			{
				if (Hitter.collider.tag == "ForestLeaves")
				{
					WithinBounds = true; 
				}
			}
		}

		return WithinBounds;
	}

	void WalkingMethod ()
	{
		// Walk variant: dust on StopingPrits entries 0 and 2, so that array needs at least three
		// entries, and the platform reaction goes through AngryLanceMethod's timed slash instead
		// of the stop state.
		DustPlayerMethod (StopingPrits [0], StopingPrits [2]);
		AngryLanceMethod ();

		if (!Spritter.FlipX)
		{
			WalkExceptFor (-Values [0].ParamValue, StopingPrits);
		}

		else
		{
			WalkExceptFor (Values [0].ParamValue, StopingPrits);
		}
	}

	void WalkExceptFor (float Xpeed, string[] StopSprites)
	{
		// Speed is set inside the loop and zeroed on a match, so only the final value counts.
		// Example: stop list {"A","B"} on frame "B" sets Xpeed at entry 0, then zero at entry 1.
		// With an empty list the speed is left unchanged.
		for (int i = 0; i < StopSprites.Length; i++)
		{
			if (Spritter.CurrentSprite.name == StopSprites [i])
			{
				if (MovingVector.x != 0)
				{
					MovingVector.x = 0;
				}

				break;
			}
			
			else if (MovingVector.x != Xpeed)
			{
				MovingVector.x = Xpeed;
			}
		}
	}

	void MakeAnimPlay (string Anim)
	{
		// Playing only when the clip is not already running lets callers request it every frame
		// without restarting it.
		if (Amminator.IsPlaying (Anim) == false)
		{
			Amminator.Play (Anim);
		}
	}

	void InstantSpriteFlip ()
	{
		// FlipX true means facing right, toward a player with larger x.
		if (PlayerS.transform.position.x > transform.position.x)
		{
			if (Spritter.FlipX == false)
			{
				Spritter.FlipX = true;
			}
		}
		
		else
		{
			if (Spritter.FlipX == true)
			{
				Spritter.FlipX = false;
			}
		}
	}

	void SlowSpriteFlipMethod ()
	{
		// The turn fires Values[1] seconds later and toggles the facing without checking the
		// player again, so a player who crosses back during the wait still ends up behind.
		if (!Spritter.FlipX)
		{
			if (PlayerS.transform.position.x > transform.position.x && StartedFlip == false)
			{
				StartCoroutine (WaitToTurn (Values [1].ParamValue));
				StartedFlip = true;
			}
		}

		else if (Spritter.FlipX == true)
		{
			if (PlayerS.transform.position.x < transform.position.x && StartedFlip == false)
			{
				StartCoroutine (WaitToTurn (Values [1].ParamValue));
				StartedFlip = true;
			}
		}
	}

	void SlowSpriteFlipMethod2 ()
	{
		// Timer-based turn for ghost slashes. Once started, the deadline is kept even if the
		// player steps back in front, so a later crossing after the deadline turns the boss at
		// once.
		if (!Spritter.FlipX)
		{
			if (PlayerS.transform.position.x > transform.position.x)
			{
				if (!StartedFlip)
				{
					MaxTimer = Time.time + Values [15].ParamValue;
					StartedFlip = true;
				}

				else if (Time.time > MaxTimer)
				{
					Spritter.FlipX = !Spritter.FlipX;

					if (StartedFlip)
					{
						StartedFlip = false;
					}
				}
			}
		}
		
		else if (Spritter.FlipX == true)
		{
			if (PlayerS.transform.position.x < transform.position.x)
			{
				if (!StartedFlip)
				{
					MaxTimer = Time.time + Values [15].ParamValue;
					StartedFlip = true;
				}

				else if (Time.time > MaxTimer)
				{
					Spritter.FlipX = !Spritter.FlipX;

					if (StartedFlip)
					{
						StartedFlip = false;
					}
				}
			}
		}
	}

	IEnumerator WaitToTurn (float WaitTime)
	{
		// Cancelled by StopAllCoroutines, which leaves StartedFlip as it was.
		yield return new WaitForSeconds (WaitTime);
		Spritter.FlipX = !Spritter.FlipX;

		if (StartedFlip)
		{
			StartedFlip = false;
		}
	}

	void PlatformObjectAblerMethod (bool Active)
	{
		// Hiding runs only when the platform is active, so calling it every frame is cheap.
		if (!Active)
		{
			if (PlatformObject.activeInHierarchy)
			{
				ThePlatABlingM (false);
			}
		}

		else if (Active)
		{
			switch (OverGregState)
			{
			case (OverStates.ZombieMode):
			{
				// Zombie mode shows the platform while idle or waiting with the player exploring,
				// and while walking but not angry; every other zombie state hides it.
				if ((CurrGregState == ZombieGregStates.Idle || CurrGregState == ZombieGregStates.Waiting) && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
				{
					if (!PlatformObject.activeInHierarchy)
					{
						ThePlatABlingM (true);
					}
				}

				else if (CurrGregState == ZombieGregStates.Walking)
				{
					if (CurrWalkState != WalkStates.Angry)
					{
						if (!PlatformObject.activeInHierarchy)
						{
							ThePlatABlingM (true);
						}
					}

					else
					{
						if (PlatformObject.activeInHierarchy)
						{
							ThePlatABlingM (false);
						}
					}
				}

				else
				{
					if (PlatformObject.activeInHierarchy)
					{
						ThePlatABlingM (false);
					}
				}
		
				break;
			}

			case (OverStates.GhostMode):
			{
				// During ghost summons the platform stays active while the collider and
				// PlatformScript are switched by the player's height.
				if (CurrGhostState == GhostGregStates.SummoningRain || CurrGhostState == GhostGregStates.SummoningParty)
				{
					if (!PlatformObject.activeInHierarchy)
					{
						ThePlatABlingM (true);
					}

					else
					{
						// Below the platform: grounded gives a solid collider with the script off;
						// airborne gives no collider with the script on.
						if (PlayerS.transform.position.y < PlatformObject.collider.bounds.min.y)
						{
							if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
							{
								PlatformObject.collider.enabled = true;

								if (PlatformObject.GetComponent <PlatformScript> ().enabled == true)
								{
									PlatformObject.GetComponent <PlatformScript> ().PlayerOnThis = false;
									PlatformObject.GetComponent <PlatformScript> ().enabled = false;
								}
							}

							else
							{
								PlatformObject.collider.enabled = false;

								if (PlatformObject.GetComponent <PlatformScript> ().enabled == false)
								{
									PlatformObject.GetComponent <PlatformScript> ().PlayerOnThis = false;
									PlatformObject.GetComponent <PlatformScript> ().enabled = true;
								}
							}
						}

						else if (PlayerS.transform.position.y > PlatformObject.collider.bounds.max.y + 0.05f)
						{
							if (PlatformObject.GetComponent <PlatformScript> ().enabled == false)
							{
								PlatformObject.GetComponent <PlatformScript> ().PlayerOnThis = false;
								PlatformObject.GetComponent <PlatformScript> ().enabled = true;
							}
						}

						else
						{
							// Inside the platform's height band, both collider and script are off.
							PlatformObject.collider.enabled = false;

							if (PlatformObject.GetComponent <PlatformScript> ().enabled == true)
							{
								PlatformObject.GetComponent <PlatformScript> ().PlayerOnThis = false;
								PlatformObject.GetComponent <PlatformScript> ().enabled = false;
							}
						}
					}
				}

				else
				{
					if (PlatformObject.activeInHierarchy)
					{
						ThePlatABlingM (false);
					}
				}

				break;
			}
			}
		}
	}

	void ThePlatABlingM (bool ToMake)
	{
		// PlayerOnThis is cleared before the object goes inactive so the player is not left marked
		// as standing on a hidden platform.
		PlatformObject.GetComponent <PlatformScript> ().enabled = ToMake;

		if (ToMake == false)
		{
			PlatformObject.GetComponent <PlatformScript> ().PlayerOnThis = false;
		}

		PlatformObject.SetActive (ToMake);
	}

	void CollsManagerMethod ()
	{
		// The box collider is off during combat and slashes; both colliders go off when tired.
		// Only the box collider is turned back on here.
		if (CurrGregState == ZombieGregStates.InCombat || CurrGregState == ZombieGregStates.HoldingSlash || CurrGregState == ZombieGregStates.Slashing)
		{
			if (BoxerBox.enabled)
			{
				BoxerBox.enabled = false;
			}
		}

		else if (CurrGregState == ZombieGregStates.Tired)
		{
			BoxerBox.enabled = false;
			CapCaps.enabled = false;
		}

		else
		{
			if (!BoxerBox.enabled)
			{
				BoxerBox.enabled = true;
			}
		}
	}

	IEnumerator FrontCombatWait (float Timer)
	{
		// Shared by the front contact and by AngryLanceMethod; it only switches to the slash
		// state.
		yield return new WaitForSeconds (Timer);
		CurrGregState = ZombieGregStates.Slashing;
	}

	IEnumerator BackCombatWait (float Timer)
	{
		yield return new WaitForSeconds (Timer);
		// Turns to face the player, freezes all position axes for the held slash and hands control
		// back to the player.
		Spritter.FlipX = !Spritter.FlipX;

		rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;

		Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		CurrGregState = ZombieGregStates.HoldingSlash;
	}

	void PlayerDamageAndToss (GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce)
	{
		// Unfreezing x and y and zeroing velocity means the impulse alone sets the toss. Example:
		// push (-1, 0.5, 0) with force 10 gives an impulse of (-10, 5, 0).
		Player.rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;
		Player.rigidbody.velocity = Vector3.zero;

		// Damage is Values[3] rounded to an int, so 2.6 takes 3 health.
		Health.CurrentHealth = Health.CurrentHealth - Damage;
		Explorer.Over_State = Explore_Movement.Player_States.Tossed;

		Player.rigidbody.AddForce (PushVector * PushForce, ForceMode.Impulse);
		// Runs on the player's script, so the boss's StopAllCoroutines cannot cancel the reset.
		Explorer.StartCoroutine (PlayerResetter (Explorer));
	}

	IEnumerator PlayerResetter (Explore_Movement PlayerStater)
	{
		yield return new WaitForSeconds (0.35f);

		// Restores exploring only if nothing else changed the state during the 0.35 second toss.
		if (PlayerStater.Over_State == Explore_Movement.Player_States.Tossed)
			PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
	}

	void MakeEnder ()
	{
		// Health must be below zero (exactly 0 does not end the fight), and the Tired check makes
		// this run once.
		if (BossHealth.CurrentHp < 0 && CurrGregState != ZombieGregStates.Tired)
		{
			StopAllCoroutines ();
			MovingVector.x = 0;

			if (Explorer.IsAttacking)
			{
				MakeAnimPlay (Anims [3].Text);
			}

			// Moves the player into the interacting state while the boss goes tired.
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CurrGregState = ZombieGregStates.Tired;
		}
	}

	void DustPlayerMethod (string Sprite1, string Sprite2)
	{
		// Dust pair centred Values[9] (first frame) or Values[10] (second frame) behind the facing
		// side, spread Values[8] either way. Example: boss x 10 unflipped, Values[9] 1, Values[8]
		// 0.5 places the dust at 8.5 and 9.5.
		if (Spritter.CurrentSprite.name == Sprite1)
		{
			if (!Spritter.FlipX)
			{
				DustObjects [0].transform.position = new Vector3 (transform.position.x - Values [9].ParamValue - Values [8].ParamValue, DustObjects [0].transform.position.y, DustObjects [0].transform.position.z);
				DustObjects [1].transform.position = new Vector3 (transform.position.x - Values [9].ParamValue + Values [8].ParamValue, DustObjects [1].transform.position.y, DustObjects [1].transform.position.z);
			}

			else if (Spritter.FlipX == true)
			{
				DustObjects [0].transform.position = new Vector3 (transform.position.x + Values [9].ParamValue - Values [8].ParamValue, DustObjects [0].transform.position.y, DustObjects [0].transform.position.z);
				DustObjects [1].transform.position = new Vector3 (transform.position.x + Values [9].ParamValue + Values [8].ParamValue, DustObjects [1].transform.position.y, DustObjects [1].transform.position.z);
			}

			DustAmminators [0].Play ();
			DustAmminators [1].Play ();

			Trackingtong.PlayOneShotOnSpecific (audio, AuClips [0].Clip);
		}

		else if (Spritter.CurrentSprite.name == Sprite2)
		{
			if (!Spritter.FlipX)
			{
				DustObjects [0].transform.position = new Vector3 (transform.position.x - Values [10].ParamValue - Values [8].ParamValue, DustObjects [0].transform.position.y, DustObjects [0].transform.position.z);
				DustObjects [1].transform.position = new Vector3 (transform.position.x - Values [10].ParamValue + Values [8].ParamValue, DustObjects [1].transform.position.y, DustObjects [1].transform.position.z);
			}

			else if (Spritter.FlipX == true)
			{
				DustObjects [0].transform.position = new Vector3 (transform.position.x + Values [10].ParamValue - Values [8].ParamValue, DustObjects [0].transform.position.y, DustObjects [0].transform.position.z);
				DustObjects [1].transform.position = new Vector3 (transform.position.x + Values [10].ParamValue + Values [8].ParamValue, DustObjects [1].transform.position.y, DustObjects [1].transform.position.z);
			}

			DustAmminators [0].Play ();
			DustAmminators [1].Play ();
			
			Trackingtong.PlayOneShotOnSpecific (audio, AuClips [0].Clip);
		}
	}

	void AngryLanceMethod ()
	{
		// Leaving the platform stops only the stored slash wait, not the other coroutines.
		if (!LancePlat.OnThis)
		{
			if (AngryLance)
			{
				StopCoroutine (Temper);
				AngryLance = false;
			}
		}

		else if (LancePlat.OnThis)
		{
			if (!AngryLance)
			{
				// On the platform a slash starts after Values[11] seconds, with the hit guard
				// reset.
				Temper = FrontCombatWait (Values [11].ParamValue);
				Attacked = false;
				StartCoroutine (Temper);
				AngryLance = true;
			}
		}
	}

	void DeactivateMoverScriptOnPlat ()
	{
		// Acts only while the moving-platform script is enabled, clearing OnThis before turning it
		// off.
		if (PlatformObject.GetComponent <MovingPlatformScript> ().enabled == true)
		{
			LancePlat.OnThis = false;
			PlatformObject.GetComponent <MovingPlatformScript> ().enabled = false;
		}
	}

	void ModeSelektorMethod ()
	{
		// Entering zombie mode resets the boss to visible, lamps on, summons off and walking;
		// FirstLit starts the attack count once.
		if (!BossHealth.Defending)
		{
			if (OverGregState != OverStates.ZombieMode)
			{
				Spritter.color = new Color (255, 255, 255, 1);

				LampsLitter (true);

				if (LancePlat.OffsetZ != LancePlatOffZ)
				{
					LancePlat.OffsetZ = LancePlatOffZ; 
				}

				if (!FirstLit)
				{
					AttacksCounter = 0;
					FirstLit = true;
				}

				ShootingFire.SetActive (false);
				GhostManager.SetActive (false);

				rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ;

				StartedFlip = false;

				// Turning the sign off before on makes its OnEnable run again even if it was still
				// showing.
				ExclamationSign.SetActive (false);
				ExclamationSign.SetActive (true);

				CurrGregState = ZombieGregStates.Walking;

				OverGregState = OverStates.ZombieMode;
			}

			// Runs every frame, but StateSwitchingMethod acts only on a change.
			StateSwitchingMethod (OverStates.ZombieMode, false);
		}

		else if (BossHealth.Defending)
		{
			if (OverGregState != OverStates.GhostMode)
			{
				// Each entry into ghost mode starts with the fade cycle.
				CurrGhostState = GhostGregStates.Moving;
				OverGregState = OverStates.GhostMode;
			}

			StateSwitchingMethod (OverStates.GhostMode, true);
		}
	}

	void StateSwitchingMethod (OverStates UberState, bool MakesTrigger)
	{
		// On a phase change: pending coroutines are cancelled, and ghost mode makes both colliders
		// triggers while zombie mode makes them solid.
		if (PreOverState != UberState)
		{
			StopAllCoroutines ();
			CapCaps.isTrigger = MakesTrigger;
			BoxerBox.isTrigger = MakesTrigger;
			PreOverState = UberState;
		}
	}

	void HandyManMethod ()
	{
		// GameObject.Find skips inactive objects, so the search repeats each frame until the
		// holder is active once.
		if (HandyHandy == null)
		{
			if (GameObject.Find ("Mr Handy"))
			{
				HandyHandy = GameObject.Find ("Mr Handy");
			}
		}

		else
		{
			if (HandyMan == null)
			{
				HandyMan = HandyHandy.GetComponent <MrHandyCharacterScript> ();
			}

			// Holder hidden: the boss defends.
			if (!HandyHandy.activeInHierarchy)
			{
				BossHealth.Defending = true;
				CandleOffer = true;
			}
			
			else if (HandyHandy.activeInHierarchy)
			{
				// A burning candle makes the boss vulnerable only outside the Moving state, so it
				// is never opened mid-fade.
				if (HandyMan.CandleLifeTime > 0 && CurrGhostState != GhostGregStates.Moving)
				{
					BossHealth.Defending = false;
					CandleOffer = true;
				}
				
				else if (HandyMan.CandleLifeTime <= 0 && CandleOffer == true)
				{
					BossHealth.Defending = true;
					CandleOffer = false;
				}
			}
		}
	}

	void LampsLitter (bool Lits)
	{
		// The last lamp's Litting flag decides for all lamps, so calling this every frame acts
		// only on a change.
		if (LampStarters [LampStarters.Length - 1].Litting != Lits)
		{
			for (int i = 0; i < LampStarters.Length; i++)
			{
				if (Lits == false)
				{
					LampStarters [i].LampKiller ();
				}

				else if (Lits == true)
				{
					LampStarters [i].LampLitter ();
				}
			}
		}
	}

	void SpawnSwooshM ()
	{
		// Pooled swoosh at the offset position, rotated -90 or 90 degrees about y depending on
		// facing.
		if (!Spritter.FlipX)
		{
			ObjectPool.Spawn <Component> (SwooshFab, new Vector3 (transform.position.x - SwooshOffset.x, transform.position.y + SwooshOffset.y, transform.position.z), Quaternion.Euler (new Vector3 (-20, -90, 0)));
		}

		else
		{
			ObjectPool.Spawn <Component> (SwooshFab, new Vector3 (transform.position.x - SwooshOffset.x, transform.position.y + SwooshOffset.y, transform.position.z), Quaternion.Euler (new Vector3 (-20, 90, 0)));
		}
	}

	void SummoningDustMethod ()
	{
	}
}
