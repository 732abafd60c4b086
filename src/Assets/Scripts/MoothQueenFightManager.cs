/*
 * Runs a multi-phase boss fight as a state machine over several queen GameObjects. Update
 * dispatches on CurrentState each frame. Coroutines add the delays that move the fight between
 * hovering at WaitPos, picking a random attack, running it, and returning to Flying. Each attack's
 * speed and timing come from a health tier read from the FlyingQueen's BossHealthPointsScript. The
 * same frame loop also fades the boss title, swaps battle and victory music on the tagged
 * MusicBox, and fades a full-screen overlay before loading the end scene once the boss drops below
 * half health. Defeat glides the queen to FinalVector and then replaces it with KillableQueen.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Lives on its own scene object apart from FlyingQueen. FlyingAtCenter and QueenToScreech decide
/// facing by comparing the player's x with this object's transform, not the queen's.
/// </summary>
public class MoothQueenFightManager:MonoBehaviour
{
#region Staaaaaaaters
	/// <summary>
	/// Chooses which per-frame routine Update runs. The Do*M starters set it, and coroutines,
	/// RifleEnding or the shoot failsafe return it to Flying.
	/// </summary>
	public MothQueenFightState CurrentState;
	public Vector3 FinalVector;
	/// <summary>
	/// Activated once in the Enough defeat step. DefeatTimeAtCenter later doubles its
	/// ExplosionAtOnce and halves its WaitTimer.
	/// </summary>
	public GameObject ExplosionsManager;
	public GameObject FlyingQueen;
	/// <summary>
	/// FlyingQueen's health component, cached in OnEnable. Comparing its CurrentHp with MaxHp
	/// selects the difficulty tier for every attack.
	/// </summary>
	private BossHealthPointsScript AlexaLife;
	public GameObject FlyingQueenShadow;
	public GameObject SlidingQueen;
	public GameObject ShootingQueen;
	public GameObject StompingQueen;
	public GameObject KillableQueen;
	public GameObject ScreechingQueen;
	public GameObject FloorShadow;
	/// <summary>
	/// Toggled by GoMarkerClearer and PlatsKillerM. Null entries are skipped.
	/// </summary>
	public GameObject[] Platforms;
	public AlexaFuzzyLarviesManagerScr FuzzyManager;
	/// <summary>
	/// Divisor for the fuzzy-larvae threshold in CheckIfHpLessThanFuzzy.
	/// </summary>
	public int FuzzyFraction;
			
		/// <summary>
		/// None is only the starting value from OnEnable, so the first pick can never be rejected
		/// as a repeat.
		/// </summary>
		public enum AttackModes
		{
			Tackling, Screeching, Shooting, Stomping, None
		}
			
		/// <summary>
		/// Landing has no case in Update, so nothing runs per frame while ScreechWaitTime counts
		/// down.
		/// </summary>
		public enum MothQueenFightState
		{
			Flying, Sliding, Shooting, Stomping, Landing, Grounded, Screeching, Defeated
		}
			
		/// <summary>
		/// Only RiffleShooting has behaviour in ProjectileShootingMethod. NoShooting does nothing
		/// there.
		/// </summary>
		public enum ShootingStates
		{
			NoShooting, RandomShooting, RiffleShooting
		}
		
		/// <summary>
		/// Advanced only by StompingQueenTimer: Ascending for 1 s, Tracking for a tier-based time,
		/// then Stomping.
		/// </summary>
		public enum StompingStates
		{
			Ascending, Tracking, Stomping
		}
		
		public enum ScreechStates
		{
			Moving, Screeching
		}
		
		/// <summary>
		/// Enough runs one frame of one-time defeat setup, and BackToPlace runs every frame
		/// afterwards.
		/// </summary>
		public enum DefeatedStates
		{
			Enough, BackToPlace
		}
		/// <summary>
		/// TitleColorerM walks Unfading, Waiting, Fading, Done. OnGUI draws the title in every
		/// state except Done.
		/// </summary>
		public enum NamerStates
		{
			Unfading,Waiting,Fading,Done
		}
#endregion

#region FuckingOneWall
	/// <summary>
	/// GoMarker sets these four flags in order, one per attack started. Once SecondGo is set,
	/// AttackSelectionerM only starts stomps until GoMarkerClearer clears them.
	/// </summary>
	public bool FirstGo;
	public bool SecondGo;
	public bool ThirdGo;
	public bool FourthGo;
	private GameObject Player;
	/// <summary>
	/// Hover point the queen returns to between attacks. VectorDiff is the tolerance allowed on
	/// each axis around it.
	/// </summary>
	public Vector3 WaitPos;
	public float VectorDiff;
	/// <summary>
	/// Base movement speed, scaled differently for the return flight, the drifts, the stomp ascent
	/// and the defeat glide.
	/// </summary>
	public float SpeedToCenter;
	/// <summary>
	/// AtY and AtX latch true once the queen is inside the WaitPos band on that axis.
	/// FlyingResetter clears them.
	/// </summary>
	private bool AtY;
	private bool AtX;
	/// <summary>
	/// Ensures FlyingAtCenter starts only one NextSelectRoutine per hover.
	/// </summary>
	private bool StartedCountDown;
	/// <summary>
	/// Title alpha. OnEnable zeroes both colours' alpha so the title and overlay fade in from
	/// transparent.
	/// </summary>
	private Color GuiColorer = Color.white;
	private Color DemoColor = Color.white;
	/// <summary>
	/// AttackSpeed1, 2 and 3 match the high, middle and low health tiers.
	/// </summary>
	public float AttackSpeed1;
	public float AttackSpeed2;
	public float AttackSpeed3;
	/// <summary>
	/// Shots allowed in the current rifle burst, counted by CurrentRfileProjectiles.
	/// </summary>
	private int MaxRifleProjectiles;
	private int CurrentRfileProjectiles;
	/// <summary>
	/// ScreechRadius sets both the OverlapSphere search and the explosion-force falloff.
	/// </summary>
	public float ScreechRadius;
	public float ScreechForce;
	public int ScreechDamage;
	/// <summary>
	/// Makes Grounded play its landing effects once. Stomp tracking clears it so the next landing
	/// plays them again.
	/// </summary>
	private bool Dusted;
		public tk2dSpriteAnimator LeftDust;
		public tk2dSpriteAnimator RightDust;
	/// <summary>
	/// Random drift direction for the current attack. The coroutines set it to 0, which stops the
	/// drift.
	/// </summary>
	private int LefterRighter;
	/// <summary>
	/// Limits the screech hit to one frame. ScreechWaitTime clears it.
	/// </summary>
	private bool Screached;
	public ShootingStates CurrentShootingState;
		/// <summary>
		/// Pooled in OnEnable. Its ProjectileLarvieScript Speed and ProjectileType are set before
		/// each rifle shot.
		/// </summary>
		public Component MissileLarvies;
		public StompingStates CurrStomper;
		public ScreechStates CurrScreech;
		public DefeatedStates CurrDefeat;
		public AttackModes PrevAttack;
			
		public AudioClip LandingSound;
		public AudioClip ScreechSound;
		public AudioClip ShootingSound;
		public AudioClip DyingScreechSound;
		
		private MusicBoxScript MusicBoxer;
		public AudioClip BattleTrack;
		public AudioClip BattleMetron;
		
		/// <summary>
		/// Helper instance used for the GUI matrix, camera shake, scene muting and music-box
		/// playback.
		/// </summary>
		private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
		
		public string MainLine;
		public string SubTitle;
		public GUIStyle MainStyle;
		public GUIStyle SubStyle;
		public Rect MainRect;
		public Rect SubRect;
		/// <summary>
		/// Shared by the title label and the overlay so both draw at the same GUI depth.
		/// </summary>
		private int GuiDephter;
		public Texture2D Filterer;
		private bool DrawDemo;
		public float DemoTime;
		public AudioClip DemoSwoosh;
		public NamerStates TitleState;
		
		/// <summary>
		/// Turns on the overlay drawing in OnGUI. DrawDemo separately starts the alpha ramp in
		/// FillDemoScreenM.
		/// </summary>
		private bool IsDemo;
		/// <summary>
		/// Seconds after the last refresh before ShootFailsafeM may end a shooting attack.
		/// </summary>
		private float failsafeVal = 0.6f;
		
		/// <summary>
		/// Set true when a random pick runs. The select coroutines clear it, which lets the
		/// forced-stomp branch run when SecondGo is set.
		/// </summary>
		private bool AttackControl;
		/// <summary>
		/// Camera height and distance saved in OnEnable and restored in the Enough defeat step.
		/// </summary>
		private float NorHeigh;
		private float NorSize;
		public float FightHeigh;
		public float FightSize;
		/// <summary>
		/// ShootFailsafeM keeps pushing this ahead while no Shoot clip has played. It freezes once
		/// PlayerIt goes true.
		/// </summary>
		private float FailsafeTimer;
		/// <summary>
		/// True after a Shoot clip has been seen playing during the current shooting attack.
		/// DoShootM clears it.
		/// </summary>
		private bool PlayerIt;
		
		private Matrix4x4 Maxt;
		private bool LoopStarted;
		private bool VictoryLooped;
		public AudioClip StartVictoryLoop;
		public AudioClip VictoryLoop;
		/// <summary>
		/// Set once StartVictoryLoop begins. This switches VictoryMusicMakerM to its second phase
		/// and stops MusicManagerM from restarting the battle track.
		/// </summary>
		private bool WoonMusic;
		/// <summary>
		/// Ensures DefeatTimeAtCenter starts only once.
		/// </summary>
		private bool DefeatTimerStarted;
		
		public GameObject Shadow;
		
		//ShootingStuff
		private float tracktime;
		/// <summary>
		/// Horizontal tracking speed during a stomp, which is half the tier speed. The fall then
		/// uses twice this value.
		/// </summary>
		private float TrackSpeed;
		/// <summary>
		/// Delay after a shot's animation before the next rifle shot may start, one value per tier.
		/// </summary>
		public float RiffleTime1;
		public float RiffleTime2;
		public float RiffleTime3;
		/// <summary>
		/// True from the start of a rifle shot until RiffleWaitTime's delay ends, which blocks the
		/// next shot.
		/// </summary>
		private bool RiffleShoot;
		/// <summary>
		/// Spawn offset from the queen. x is subtracted when facing left.
		/// </summary>
		public Vector2 LarviesOffset;
		/// <summary>
		/// Seconds after spawning before Amidt is set and the Shotting clip is forced back.
		/// </summary>
		public float ShootAnimTime;
		/// <summary>
		/// Set once the shot animation time has passed, letting ProjectileShootingMethod restore
		/// the Shotting clip.
		/// </summary>
		private bool Amidt;
		/// <summary>
		/// True when the current shot faces right.
		/// </summary>
		private bool Ridt;
		/// <summary>
		/// Limits each rifle shot to a single spawn.
		/// </summary>
		private bool Spunned;
		/// <summary>
		/// Enabled only when a slide starts in the lowest health tier.
		/// </summary>
		public GameObject Slider;
#endregion
	
	/// <summary>
	/// Skips null clips. Plays on FlyingQueen's AudioSource as a one-shot, layered over whatever
	/// clip that source is playing.
	/// </summary>
	void OneShotSoundPlayer(AudioClip Sounder)
	{
		if(Sounder != null)
		{
			FlyingQueen.audio.PlayOneShot(Sounder);
		}
	}
	
	/// <summary>
	/// Used after the screech tosses the player. It returns them to Exploring 0.3 s later.
	/// </summary>
	public IEnumerator PlayerRestore(GameObject Player)
	{
		yield return new WaitForSeconds(0.3f);
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
	}
	
	/// <summary>
	/// Delay between reaching the hover point and picking the next attack.
	/// </summary>
	private IEnumerator NextSelectRoutine()
	{
		AttackControl = false;
		yield return new WaitForSeconds(2.2f);
		AttackSelectionerM();
	}
	
	/// <summary>
	/// Short retry used when a pick was rejected as a repeat.
	/// </summary>
	private IEnumerator RetrySelectRoutine()
	{
		AttackControl = false;
		yield return new WaitForSeconds(0.1f);
		AttackSelectionerM();
	}
	
	/// <summary>
	/// Returns true, sets Doer and records Compare only when it differs from the last attack. Doer
	/// is left untouched otherwise, so it works as the caller's "something started" flag.
	/// </summary>
	private bool CheckIfPrevAttackM(AttackModes Compare, ref bool Doer)
	{
		bool RetVal = false;
		if(PrevAttack != Compare)
		{
			RetVal = true;
			Doer = true;
			PrevAttack = Compare;
		}
		return RetVal;
	}
	
	/// <summary>
	/// The four Do*M starters share one pattern: set the state, reset the hover latches, advance
	/// the Go flags, roll a drift direction and start the timing coroutine. Clearing Checkr only
	/// affects the caller's own variable.
	/// </summary>
	private void DoScreechM(ref bool Checkr)
	{
		CurrentState = MothQueenFightState.Screeching;
		FlyingResetter();
		GoMarker(Checkr);
		// The integer Random.Range excludes its upper bound, so this gives 1 to 5. Case 5 in
		// QueenToScreech only rises.
		LefterRighter = UnityEngine.Random.Range(1, 6);
		CurrScreech = ScreechStates.Moving;
		Checkr = false;
		StartCoroutine(TimeToScreech());
	}
	
	private void DoShootM(ref bool Checkr)
	{
		PlayerIt = false;
		CurrentState = MothQueenFightState.Shooting;
		FlyingResetter();
		GoMarker(Checkr);
		// Gives 1 to 3. Odd values drift right and 2 drifts left in QueenToShoot.
		LefterRighter = UnityEngine.Random.Range(1, 4);
		Checkr = false;
		// A burst of 5 to 7 shots.
		MaxRifleProjectiles = UnityEngine.Random.Range(5, 8);
		CurrentRfileProjectiles = 0;
		StartCoroutine(TimeToShoot());
	}
	
	private void DoSlideM(ref bool Checkr)
	{
		CurrentState = MothQueenFightState.Sliding;
		FlyingResetter();
		GoMarker(Checkr);
		LefterRighter = UnityEngine.Random.Range(1, 4);
		Checkr = false;
		StartCoroutine(TimeToSlide());
	}
	
	private void DoStompM(ref bool Checkr)
	{
		CurrentState = MothQueenFightState.Stomping;
		CurrStomper = StompingStates.Ascending;
		FlyingResetter();
		GoMarker(Checkr);
		StartCoroutine(StompingQueenTimer());
		// The queen's collider is switched on for the stomp and switched off again only in the
		// defeat sequence.
		FlyingQueen.collider.enabled = true;
		Checkr = false;
	}
	
	/// <summary>
	/// Picks and starts the next attack. A repeat of PrevAttack is rejected and retried after 0.1
	/// s. From SecondGo onward, calls made after a select coroutine always start a stomp.
	/// </summary>
	void AttackSelectionerM()
	{
		int Selecter;
		bool Checker = false, DummyBool = true;
		if(SecondGo == false)
		{
			AttackControl = true;
			
			// The integer range gives 1 to 11. Cases 1–3 screech, 4–7 shoot, 8–10 slide and 11
			// stomps, so a stomp comes up 1 time in 11 before the repeat check.
			Selecter = UnityEngine.Random.Range(1, 12);
			switch(Selecter)
			{
			case 1:
				{
					if(CheckIfPrevAttackM(AttackModes.Screeching, ref Checker))
					{
						DoScreechM(ref DummyBool);
					}
					break;
				}
			case 2:
				{
					if(CheckIfPrevAttackM(AttackModes.Screeching, ref Checker))
					{
						DoScreechM(ref DummyBool);
					}
					break;
				}
			case 3:
				{
					if(CheckIfPrevAttackM(AttackModes.Screeching, ref Checker))
					{
						DoScreechM(ref DummyBool);
					}
					break;
				}
			case 4:
				{
					if(CheckIfPrevAttackM(AttackModes.Shooting, ref Checker))
					{
						DoShootM(ref DummyBool);
					}
					break;
				}
			case 5:
				{
					if(CheckIfPrevAttackM(AttackModes.Shooting, ref Checker))
					{
						DoShootM(ref DummyBool);
					}
					break;
				}
			case 6:
				{
					if(CheckIfPrevAttackM(AttackModes.Shooting, ref Checker))
					{
						DoShootM(ref DummyBool);
					}
					break;
				}
			case 7:
				{
					if(CheckIfPrevAttackM(AttackModes.Shooting, ref Checker))
					{
						DoShootM(ref DummyBool);
					}
					break;
				}
			case 8:
				{
					if(CheckIfPrevAttackM(AttackModes.Tackling, ref Checker))
					{
						DoSlideM(ref DummyBool);
					}
					break;
				}
			case 9:
				{
					if(CheckIfPrevAttackM(AttackModes.Tackling, ref Checker))
					{
						DoSlideM(ref DummyBool);
					}
					break;
				}
			case 10:
				{
					if(CheckIfPrevAttackM(AttackModes.Tackling, ref Checker))
					{
						DoSlideM(ref DummyBool);
					}
					break;
				}
			case 11:
				{
					if(CheckIfPrevAttackM(AttackModes.Stomping, ref Checker))
					{
						DoStompM(ref DummyBool);
					}
					break;
				}
			case 12:
				{
					if(CheckIfPrevAttackM(AttackModes.Stomping, ref Checker))
					{
						DoStompM(ref DummyBool);
					}
					break;
				}
			}
		}
		// Setting PrevAttack to Shooting means that after the Go flags are cleared, a shooting
		// pick is rejected once as a repeat.
		if(SecondGo == true && AttackControl == false)
		{
			Checker = true;
			PrevAttack = AttackModes.Shooting;
			DoStompM(ref DummyBool);
		}
		// Checker stays false when the pick matched the previous attack, so selection runs again
		// shortly.
		if(Checker == false)
		{
			StartCoroutine(RetrySelectRoutine());
		}
	}
	
	/// <summary>
	/// Resets the fight each time the component is enabled, grabs scene references by name and tag,
	/// and switches the camera to its fight framing after saving the explore values.
	/// </summary>
	void OnEnable()
	{
		PrevAttack = AttackModes.None;
		AlexaLife = FlyingQueen.GetComponent<BossHealthPointsScript>();
		GuiColorer.a = 0.0f;
		DemoColor.a = 0.0f;
		// Pooling must happen before any rifle shot calls ObjectPool.Spawn on this component.
		ObjectPool.CreatePool<Component>(MissileLarvies);
		// FourthGo is not reset here, only in GoMarkerClearer.
		FirstGo = false;
		SecondGo = false;
		ThirdGo = false;
		Player = GameObject.Find("Main Character(Clone)");
		FloorShadow.SetActive(false);
		FlyingQueenShadow.SetActive(true);
		FlyingQueen.SetActive(true);
		Character_Follow CamerFolod = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
		NorHeigh = CamerFolod.Heigh_for_Explore;
		NorSize =  CamerFolod.Explore_Distance;
		CamerFolod.Explore_Distance = FightSize;
		CamerFolod.MakeHeighHolder1(FightHeigh);
		Dusted = false;
		MusicBoxer = GameObject.FindGameObjectWithTag("MusicBox").GetComponent<MusicBoxScript>();
	}
	
	/// <summary>
	/// Re-finds the player if the reference is lost. It freezes attacks while the player is dead,
	/// otherwise dispatches on CurrentState. The music, title and overlay updates run every frame
	/// regardless.
	/// </summary>
	void Update()
	{
		if(Player == null)
		{
			Player = GameObject.Find("Main Character(Clone)");
		}
		else if(Player.GetComponent<PlayerHeatlhScript>().CurrentHealth <= 0)
		{
			// With the player dead, any state other than Sliding or Flying is cut off.
			// StopAllCoroutines also ends the title, demo and other pending timers on this
			// component.
			if(CurrentState != MothQueenFightState.Sliding && CurrentState != MothQueenFightState.Flying)
			{
				StopAllCoroutines();
				CurrentState = MothQueenFightState.Flying;
			}
			else
			{
				if(FloorShadow.activeInHierarchy == true)
				{
					FloorShadow.SetActive(false);
				}
				// Flying and Sliding both fall through to the hover routines while the player is
				// dead.
				FlyingToCenter();
				FlyingAtCenter();
			}
		}
		else
		{
			switch(CurrentState)
			{
			case MothQueenFightState.Flying:
				{
					if(FlyingQueen.audio.isPlaying == false)
					{
						FlyingQueen.audio.Play();
					}
					if(FloorShadow.activeInHierarchy == true)
					{
						FloorShadow.SetActive(false);
					}
					FlyingToCenter();
					FlyingAtCenter();
					// The fuzzy-larvae check runs only while hovering.
					CheckIfHpLessThanFuzzy();
					break;
				}
			case MothQueenFightState.Sliding:
				{
					QueenToSlide();
					break;
				}
			case MothQueenFightState.Shooting:
				{
					QueenToShoot();
					ProjectileShootingMethod();
					ShootFailsafeM();
					break;
				}
			case MothQueenFightState.Stomping:
				{
					StompingQueenSequence();
					break;
				}
			case MothQueenFightState.Screeching:
				{
					QueenToScreech();
					break;
				}
			case MothQueenFightState.Defeated:
				{
					DefeatedQueen();
					break;
				}
			case MothQueenFightState.Grounded:
				{
					// Holds the queen still on the ground. Landing dust, shadow and sound are
					// gated by Dusted so they play once per landing.
					FlyingQueen.rigidbody.velocity = Vector3.zero;
					if(Dusted == false)
					{
						FloorShadow.SetActive(true);
						OneShotSoundPlayer(LandingSound);
						LeftDust.Play("Door Dust R");
						RightDust.Play("Door Dust L");
						Dusted = true;
					}
					break;
				}
			}
		}
		MusicManagerM();
		TitleColorerM();
		FillDemoScreenM();
	}
	
	/// <summary>
	/// Activates the larvae manager once HP falls to MaxHp minus MaxHp/FuzzyFraction, unless the
	/// manager is Inactive. For example, MaxHp 90 and FuzzyFraction 3 activate it at 60 HP or less.
	/// </summary>
	void CheckIfHpLessThanFuzzy()
	{
		if(FuzzyManager.CurrState != AlexaFuzzyLarviesManagerScr.Staters.Inactive)
		{
			if(AlexaLife.CurrentHp <= AlexaLife.MaxHp - (AlexaLife.MaxHp / FuzzyFraction) )
			{
				FuzzyManager.CurrState = AlexaFuzzyLarviesManagerScr.Staters.Active;
			}
		}
	}
	
	/// <summary>
	/// Ends a shooting attack if it stalls. After a Shoot clip has played, if neither Shoot nor
	/// Shotting clip is playing once FailsafeTimer has passed, the queen returns to Flying. A
	/// Shotting clip instead clears PlayerIt, so the timer is refreshed and waiting starts over.
	/// </summary>
	void ShootFailsafeM()
	{
		tk2dSpriteAnimator Anim = FlyingQueen.GetComponent<tk2dSpriteAnimator>();
		if(Anim.IsPlaying("Moth Queen R Shoot") || Anim.IsPlaying("Moth Queen L Shoot"))
		{
			PlayerIt  = true;
		}
		else if(PlayerIt == true)
		{
			if(Time.time > FailsafeTimer)
			{
				if(!Anim.IsPlaying("Moth Queen L Shotting") && !Anim.IsPlaying("Moth Queen R Shotting"))
				{
					CurrentState = MothQueenFightState.Flying;
				}
				else
				{
					PlayerIt = false;
				}
			}
		}
		else
		{
			FailsafeTimer = Time.time + failsafeVal;
		}
	}
	
	/// <summary>
	/// Draws the boss title until its fade finishes, then the full-screen overlay texture with the
	/// demo alpha. The overlay uses the identity matrix so it covers the raw screen.
	/// </summary>
	void OnGUI()
	{
		if(TitleState != NamerStates.Done)
		{
			GUI.color = GuiColorer;
			GUI.depth = GuiDephter;
			GUI.matrix = Trackingtong.ScreenMatrixAdjuster(Maxt);
			GUI.Label(MainRect, MainLine, MainStyle);
			GUI.Label(SubRect, SubTitle, SubStyle);
		}
		if(IsDemo == true)
		{
			GUI.color = DemoColor;
			GUI.depth = GuiDephter;
			GUI.matrix = Matrix4x4.identity;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filterer);
		}
	}
	
	/// <summary>
	/// Waits DemoTime, mutes the scene and starts the overlay ramp with a swoosh on the secondary
	/// source.
	/// </summary>
	IEnumerator WaitToFadeDemo()
	{
		yield return new WaitForSeconds(DemoTime);
		Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
		DrawDemo = true;
		Trackingtong.PlayOneShotOnSecondary(DemoSwoosh);
	}
	
	/// <summary>
	/// Raises the overlay alpha by 0.075 per frame. From 0 it reaches 1.05 on the 14th frame, and
	/// the following frame loads the end scene.
	/// </summary>
	void FillDemoScreenM()
	{
		if(DrawDemo == true)
		{
			if(DemoColor.a < 1.0f)
			{
				DemoColor.a += 0.075f;
			}
			else
			{
				Application.LoadLevel("End Demo Scene");
			}
		}
	}
	
	/// <summary>
	/// Fades the title in at 0.01 alpha per frame, which is about 100 frames. WaitOnTitle holds it
	/// for 2 s, then it fades out to Done.
	/// </summary>
	void TitleColorerM()
	{
		switch(TitleState)
		{
		case NamerStates.Unfading:
			{
				if(GuiColorer.a < 1.0f)
				{
					GuiColorer.a += 0.01f;
				}
				else
				{
					// Changing the state in the same step keeps this coroutine from starting more
					// than once.
					StartCoroutine(WaitOnTitle());
					TitleState = NamerStates.Waiting;
				}
				break;
			}
		case NamerStates.Waiting:
			{
				break;
			}
		case NamerStates.Fading:
			{
				if(GuiColorer.a > 0.0f)
				{
					GuiColorer.a -= 0.01f;
				}
				else
				{
					TitleState = NamerStates.Done;
				}
				break;
			}
		}
	}
	
	IEnumerator WaitOnTitle()
	{
		yield return new WaitForSeconds(2.0f);
		TitleState = NamerStates.Fading;
	}
	
	/// <summary>
	/// While the fight is live and victory music hasn't started, restarts the battle track and its
	/// metronome together from sample 0 whenever the music box's main source stops.
	/// </summary>
	void MusicManagerM()
	{
		if(!KillableQueen.activeInHierarchy && CurrentState != MothQueenFightState.Defeated && WoonMusic == false)
		{
			if(MusicBoxer.audio.isPlaying == false)
			{
				MusicBoxer.audio.clip = BattleTrack;
				MusicBoxer.BattleSoul.Stop();
				MusicBoxer.BeatSoul.clip = BattleMetron;
				MusicBoxer.audio.loop = true;
				MusicBoxer.audio.timeSamples = 0;
				MusicBoxer.BeatSoul.timeSamples = 0;
				MusicBoxer.audio.Play();
				MusicBoxer.BeatSoul.Play();
			}
		}
	}
	
	/// <summary>
	/// Runs every frame while Defeated. It advances the victory music, shakes the camera, swaps to
	/// the floor shadow once, then does one-time setup before gliding the queen to FinalVector.
	/// </summary>
	void DefeatedQueen()
	{
		VictoryMusicMakerM();
		Trackingtong.ShakeTheCamM2();
		if(FlyingQueenShadow.activeInHierarchy == true)
		{
			FloorShadow.SetActive(true);
			FlyingQueenShadow.SetActive(false);
		}
		switch(CurrDefeat)
		{
		// One frame of setup: dying screech, camera back to explore framing, collider off, player
		// freed, explosions started.
		case DefeatedStates.Enough:
			{
				OneShotSoundPlayer(DyingScreechSound);
				Character_Follow CamerFolod = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
				CamerFolod.Explore_Distance = NorSize;
				CamerFolod.MakeHeighHolder1(NorHeigh);
				FlyingQueen.collider.enabled = false;
				Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
				ExplosionsManager.SetActive(true);
				CurrDefeat = DefeatedStates.BackToPlace;
				break;
			}
		case DefeatedStates.BackToPlace:
			{
				Vector3 OtherDist = FinalVector - FlyingQueen.transform.position;
				if(FinalVector.x > FlyingQueen.transform.position.x)
				{
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly Damage");
					KillableQueen.GetComponent<tk2dSprite>().SetSprite("R moth queen defeated");
				}
				if(FinalVector.x < FlyingQueen.transform.position.x)
				{
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly Damage");
					KillableQueen.GetComponent<tk2dSprite>().SetSprite("L moth queen defeated");
				}
				// Only x is tested against FinalVector within ±0.05. The glide moves on all axes,
				// with speed proportional to the remaining distance, so it slows as it closes in.
				if(FlyingQueen.transform.position.x >= FinalVector.x - 0.05f && FlyingQueen.transform.position.x <= FinalVector.x + 0.05f)
				{
					if(DefeatTimerStarted == false)
					{
						DefeatTimerStarted = true;
						StartCoroutine(DefeatTimeAtCenter());
					}
				}
				else
				{
					// The step is the remaining vector times SpeedToCenter/3.5 per second, a
					// third-and-a-half of the hover return rate.
					FlyingQueen.transform.Translate(OtherDist * SpeedToCenter / 3.5f * Time.deltaTime,Space.World);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Sets the music box to Muted and waits until its volume falls below 0.005. It then plays the
	/// victory intro and sets WoonMusic. After that, once the intro stops while KillableQueen is
	/// active, it starts the looping victory track.
	/// </summary>
	void VictoryMusicMakerM()
	{
		if(WoonMusic == false)
		{
			if(MusicBoxer.SceneType != MusicBoxScript.SceneTypes.Muted)
			{
				MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
			}
			else
			{
				if(MusicBoxer.audio.volume < 0.005f)
				{
					MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Normal;
					Trackingtong.MakeTotalMusicBoxPlay(StartVictoryLoop, true, true, false);
					WoonMusic = true;
				}
			}
		}
		else
		{
			// `&` here evaluates both operands. Both are plain booleans, so the result matches
			// `&&`.
			if(!MusicBoxer.audio.isPlaying & KillableQueen.activeInHierarchy == true)
			{
				Trackingtong.MakeTotalMusicBoxPlay(VictoryLoop, true, true, true);
				PlayerPrefs.SetInt("NextSceneSpecialSong", 1);
				Player.GetComponent<PlayerExperienceTracker>().Retained = false;
				// Disabling the component stops Update, which ends this whole fight loop.
				this.enabled = false;
			}
		}
	}
	
	/// <summary>
	/// Frees the player, doubles explosion count and halves their interval. After 2.5 s it replaces
	/// the flying queen with KillableQueen and points the shadow follower at it.
	/// </summary>
	IEnumerator DefeatTimeAtCenter()
	{
		Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;
		ExplosionsManager.GetComponent<BossExplosionsManager>().ExplosionAtOnce *= 2;
		ExplosionsManager.GetComponent<BossExplosionsManager>().WaitTimer /= 2.0f;
		yield return new WaitForSeconds(2.5f);
		FlyingQueen.SetActive(false);
		KillableQueen.SetActive(true);
		Shadow.GetComponent<MothQueenShadowFollow>().Queen = KillableQueen;
	}
	
	/// <summary>
	/// Moves the queen toward WaitPos by a fraction of the remaining distance each frame, so it
	/// eases in. Each axis latches AtX or AtY once inside VectorDiff, and only FlyingResetter
	/// clears them. When both axes are outside the band, the translate runs twice in one frame.
	/// </summary>
	void FlyingToCenter()
	{
		if(FlyingQueen.transform.position.x < WaitPos.x - VectorDiff || FlyingQueen.transform.position.x > WaitPos.x + VectorDiff)
		{
			if(AtX == false)
			{
				FlyingQueen.transform.Translate((WaitPos - FlyingQueen.transform.position) * SpeedToCenter * Time.deltaTime,Space.World);
				// Outside the band only one of these two tests holds, so the queen faces the
				// direction it is moving. Below WaitPos.x it plays the R clip, above it the L
				// clip.
				if(WaitPos.x + VectorDiff > FlyingQueen.transform.position.x)
				{
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
				}
				if(WaitPos.x - VectorDiff < FlyingQueen.transform.position.x)
				{
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
				}
			}
			else
			{
				AtX = true;
			}
		}
		else
		{
			AtX = true;
		}
		if(FlyingQueen.transform.position.y < WaitPos.y - VectorDiff || FlyingQueen.transform.position.y > WaitPos.y + VectorDiff)
		{
			if(AtY == false)
			{
				FlyingQueen.transform.Translate((WaitPos - FlyingQueen.transform.position) * SpeedToCenter * Time.deltaTime,Space.World);
			}
			else
			{
				AtY = true;
			}
		}
		else
		{
			AtY = true;
		}
	}
	
	/// <summary>
	/// Once both axes are latched, starts the 2.2 s select delay a single time. Below half HP it
	/// also starts the demo overlay timer, for example at under 45 HP with MaxHp 90. It then faces
	/// the player every frame.
	/// </summary>
	void FlyingAtCenter()
	{
		if(AtY == true && AtX == true && StartedCountDown == false)
		{
			if(FlyingQueen.GetComponent<BossHealthPointsScript>().CurrentHp < (FlyingQueen.GetComponent<BossHealthPointsScript>().MaxHp / 2))
			{
				IsDemo = true;
				StartCoroutine(WaitToFadeDemo());
			}
			StartCoroutine(NextSelectRoutine());
			StartedCountDown = true;
		}
		if(AtX == true)
		{
			if(Player.transform.position.x < transform.position.x)
			{
				FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
			}
			if(Player.transform.position.x > transform.position.x)
			{
				FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
			}
		}
	}
	
	/// <summary>
	/// Advances at most one flag per call, because the checks run from FourthGo down to FirstGo.
	/// For example, with only FirstGo set, SecondGo becomes true. ThirdGo stays false, since its
	/// check ran before SecondGo changed.
	/// </summary>
	void GoMarker(bool CanCheck)
	{
		if(CanCheck == true)
		{
			if(ThirdGo == true && FourthGo == false)
			{
				FourthGo = true;
			}
			if(SecondGo == true && ThirdGo == false)
			{
				ThirdGo = true;
			}
			if(FirstGo == true && SecondGo == false)
			{
				SecondGo = true;
			}
			if(FirstGo == false)
			{
				FirstGo = true;
			}
		}
	}
	
	/// <summary>
	/// Re-enables each platform's PlatformScript with its collider off and resets all four Go
	/// flags, which re-opens random attack selection.
	/// </summary>
	public void GoMarkerClearer()
	{
		if(Platforms.Length > 0)
		{
			for(int IndexFrusterated = 0; IndexFrusterated < Platforms.Length; IndexFrusterated++)
			{
				if(Platforms[IndexFrusterated] != null)
				{
					Platforms[IndexFrusterated].GetComponent<PlatformScript>().enabled = true;
					Platforms[IndexFrusterated].collider.enabled = false;
				}
			}
		}
		FirstGo = false;
		SecondGo = false;
		ThirdGo = false;
		FourthGo = false;
	}
	
	/// <summary>
	/// Disables both the PlatformScript and the collider on every platform.
	/// </summary>
	public void PlatsKillerM()
	{
		if(Platforms.Length > 0)
		{
			for(int IndexFrusterated = 0; IndexFrusterated < Platforms.Length; IndexFrusterated++)
			{
				if(Platforms[IndexFrusterated] != null)
				{
					Platforms[IndexFrusterated].GetComponent<PlatformScript>().enabled = false;
					Platforms[IndexFrusterated].collider.enabled = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Clearing these makes the next Flying phase fly back to WaitPos and schedule a new selection.
	/// </summary>
	void FlyingResetter()
	{
		AtX = false;
		AtY = false;
		StartedCountDown = false;
	}
	
	/// <summary>
	/// Ascends for 1 s, then tracks for a time set by health, then drops. The first test covers any
	/// HP up to MaxHp as a default that the later tiers overwrite. With MaxHp 90 the third is 30:
	/// HP 60+ tracks 3.0 s, 30–59 tracks 2.0 s, and below 30 tracks 1.6 s.
	/// </summary>
	IEnumerator StompingQueenTimer()
	{
		yield return new WaitForSeconds(1.0f);
		CurrStomper = StompingStates.Tracking;
		if(AlexaLife.CurrentHp <= AlexaLife.MaxHp)
		{
			tracktime = 3.0f;
		}
		if(AlexaLife.CurrentHp >= Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 1 && AlexaLife.CurrentHp < Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 2)
		{
			tracktime = 2.0f;
		}
		if(AlexaLife.CurrentHp < Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 1)
		{
			tracktime = 1.6f;
		}
		yield return new WaitForSeconds(tracktime);
		CurrStomper = StompingStates.Stomping;
	}
	
	/// <summary>
	/// Keeps Defending set through the whole stomp. The rise is at four times SpeedToCenter.
	/// </summary>
	void StompingQueenSequence()
	{
		if(AlexaLife.Defending == false)
		{
			AlexaLife.Defending = true;
		}
		switch(CurrStomper)
		{
		case StompingStates.Ascending:
			{
				FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter * 4.0f) * Time.deltaTime, Space.World);
				break;
			}
		case StompingStates.Tracking:
			{
				if(Player.transform.position.x <= FlyingQueen.transform.position.x)
				{
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
				}
				if(Player.transform.position.x > FlyingQueen.transform.position.x)
				{
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
				}
				// Same tier layout as StompingQueenTimer. The last matching tier's halved attack
				// speed wins.
				if(AlexaLife.CurrentHp <= AlexaLife.MaxHp)
				{
					TrackSpeed = AttackSpeed1 / 2.0f;
				}
				if(AlexaLife.CurrentHp >= Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 1 && AlexaLife.CurrentHp < Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 2)
				{
					TrackSpeed = AttackSpeed2 / 2.0f;
				}
				if(AlexaLife.CurrentHp < Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 1)
				{
					TrackSpeed = AttackSpeed3 / 2.0f;
				}
				if(Player.transform.position.x <= FlyingQueen.transform.position.x)
				{
					FlyingQueen.transform.Translate(Vector3.left * TrackSpeed * Time.deltaTime, Space.World);
				}
				if(Player.transform.position.x > FlyingQueen.transform.position.x)
				{
					FlyingQueen.transform.Translate(Vector3.right * TrackSpeed * Time.deltaTime, Space.World);
				}
				// Re-arms the landing dust so Grounded plays it for this stomp.
				if(Dusted)
				{
					Dusted = false;
				}
				break;
			}
		case StompingStates.Stomping:
			{
				if(Player.transform.position.x <= FlyingQueen.transform.position.x)
				{
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Falling");
				}
				if(Player.transform.position.x > FlyingQueen.transform.position.x)
				{
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Falling");
				}
				// Falls straight down at twice TrackSpeed, which is the full tier attack speed,
				// through the rigidbody rather than the transform.
				FlyingQueen.rigidbody.velocity = new Vector3(0,-(TrackSpeed * 2.0f),0);
				break;
			}
		}
	}
	
	/// <summary>
	/// Drift before a rifle burst: odd values move right, even values move left, both at twice
	/// SpeedToCenter with a slight rise. At 0 nothing moves.
	/// </summary>
	void QueenToShoot()
	{
		switch(LefterRighter)
		{
		case 1:
			FlyingQueen.transform.Translate(Vector3.right * (SpeedToCenter * 2.0f) * Time.deltaTime, Space.World);
			FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20.0f) * Time.deltaTime, Space.World);
			FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
			break;
		case 2:
			FlyingQueen.transform.Translate(Vector3.left * (SpeedToCenter * 2.0f) * Time.deltaTime, Space.World);
			FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20.0f) * Time.deltaTime, Space.World);
			FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
			break;
		case 3:
			FlyingQueen.transform.Translate(Vector3.right * (SpeedToCenter * 2.0f) * Time.deltaTime, Space.World);
			FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20.0f) * Time.deltaTime, Space.World);
			FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
			break;
		case 4:
			FlyingQueen.transform.Translate(Vector3.left * (SpeedToCenter * 2.0f) * Time.deltaTime, Space.World);
			FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20.0f) * Time.deltaTime, Space.World);
			FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
			break;
		}
	}
	
	/// <summary>
	/// Drifts for 1.25 s, then screeches once. The blast hits every collider in ScreechRadius
	/// tagged Player, and after the blast the state moves to Landing.
	/// </summary>
	void QueenToScreech()
	{
		switch(CurrScreech)
		{
		case ScreechStates.Moving:
			{
				switch(LefterRighter)
				{
				case 1:
					FlyingQueen.transform.Translate(Vector3.right * (SpeedToCenter * 2.0f) * Time.deltaTime, Space.World);
					FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20.0f) * Time.deltaTime, Space.World);
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
					break;
				case 2:
					FlyingQueen.transform.Translate(Vector3.left * (SpeedToCenter * 2.0f) * Time.deltaTime, Space.World);
					FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20.0f) * Time.deltaTime, Space.World);
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
					break;
				case 3:
					FlyingQueen.transform.Translate(Vector3.right * (SpeedToCenter * 2.0f) * Time.deltaTime, Space.World);
					FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20.0f) * Time.deltaTime, Space.World);
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
					break;
				case 4:
					FlyingQueen.transform.Translate(Vector3.left * (SpeedToCenter * 2.0f) * Time.deltaTime, Space.World);
					FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20.0f) * Time.deltaTime, Space.World);
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
					break;
				case 5:
					FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20.0f) * Time.deltaTime, Space.World);
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
					break;
				case 6:
					FlyingQueen.transform.Translate(Vector3.up * (SpeedToCenter / 20.0f) * Time.deltaTime, Space.World);
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
					break;
				}
				break;
			}
		case ScreechStates.Screeching:
			{
				if(Player.transform.position.x <= transform.position.x)
				{
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Shotting");
				}
				if(Player.transform.position.x > transform.position.x)
				{
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Shotting");
				}
				if(Screached == false)
				{
					Collider[] Colliders = Physics.OverlapSphere(FlyingQueen.transform.position,ScreechRadius);
					for(int Index2 = 0; Index2 < Colliders.Length; Index2++)
					{
						// The sound, screech effect, camera shake and rumble fire on the first
						// overlapping collider, so they need at least one collider in range.
						if(Index2 == 0)
						{
							OneShotSoundPlayer(ScreechSound);
							GameObject.Find("Screech").GetComponent<ScreechPlayerScript>().enabled = true;
							StartCoroutine(CameraShakeGroundingb());
							bool In = false;
							if(PlayerPrefs.GetInt("ControllerVib") == 1)
							{
								In = true;
							}
							Player.GetComponent<Explore_Movement>().RumbleController(In, 0.2f);
						}
						GameObject Otherguy = Colliders[Index2].gameObject;
						// Besides damage, the hit closes any open dialogue scripts. It then sets
						// the player to Tossed before the impulse so the push isn't overridden,
						// and PlayerRestore undoes Tossed.
						if (Otherguy.tag == "Player")
						{
							Otherguy.gameObject.GetComponent<PlayerHeatlhScript>().CurrentHealth -= ScreechDamage;
							if(Otherguy.GetComponent<DialogScript>().enabled == true)
							{
								Otherguy.GetComponent<DialogIconScript>().enabled = false;
								Otherguy.GetComponent<DialogBoxScript>().enabled = false;
								Otherguy.GetComponent<DialogScript>().enabled = false;
							}
							Otherguy.gameObject.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Tossed;
							Otherguy.rigidbody.AddExplosionForce(ScreechForce, FlyingQueen.transform.position, ScreechRadius, 0.0f, ForceMode.Impulse);
							StartCoroutine(PlayerRestore(Otherguy.gameObject));
						}
					}
					// Landing leaves Update idle until ScreechWaitTime returns to Flying after 1
					// s.
					CurrentState = MothQueenFightState.Landing;
					StartCoroutine(ScreechWaitTime());
					Screached = true;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Bobs the camera height up 0.5 and back five times at 0.1 s steps, ending at the height read
	/// when it started. This local NorHeigh hides the field of the same name.
	/// </summary>
	IEnumerator CameraShakeGroundingb()
	{
		Character_Follow CameraMan = GameObject.Find("Main Camera").GetComponent<Character_Follow>();
		float NorHeigh = CameraMan.Heigh_for_Explore;
		float UpHeigh = NorHeigh + 0.5f;
		CameraMan.Heigh_for_Explore =  UpHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = UpHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = UpHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = UpHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = UpHeigh;
		yield return new WaitForSeconds(0.1f);
		CameraMan.Heigh_for_Explore = NorHeigh;
	}
	
	IEnumerator ScreechWaitTime()
	{
		yield return new WaitForSeconds(1.0f);
		Screached = false;
		CurrentState = MothQueenFightState.Flying;
	}
	
	/// <summary>
	/// LefterRighter 0 stops QueenToScreech's drift when the screech begins.
	/// </summary>
	IEnumerator TimeToScreech()
	{
		yield return new WaitForSeconds(1.25f);
		CurrScreech = ScreechStates.Screeching;
		LefterRighter = 0;
	}
	
	/// <summary>
	/// After 1.2 s of drift, stops moving and plays the idle shooting clip facing back the way it
	/// came. Values 1 and 3 drifted right and get the left clip, 2 the reverse. Setting
	/// RiffleShooting lets the burst begin.
	/// </summary>
	IEnumerator TimeToShoot()
	{
		yield return new WaitForSeconds(1.2f);
		switch(LefterRighter)
		{
		case 1:
			FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Shotting");
			break;
		case 2:
			FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Shotting");
			break;
		case 3:
			FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Shotting");
			break;
		case 4:
			FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Shotting");
			break;
		}
		LefterRighter = 0;
		CurrentShootingState = ShootingStates.RiffleShooting;
	}
	
	/// <summary>
	/// Ends the burst, sending the queen back to hover.
	/// </summary>
	void RifleEnding()
	{
		CurrentState = MothQueenFightState.Flying;
		CurrentRfileProjectiles = 0;
	}
	
	/// <summary>
	/// Drives the rifle burst from the animator. A new shot starts only while a Shotting clip is
	/// current, no shot is in progress and the count is below the maximum. During a shot it forces
	/// the Shotting clip back after ShootAnimTime. Otherwise it turns any stray Shoot clip back
	/// into Shotting.
	/// </summary>
	void ProjectileShootingMethod()
	{
		if(AlexaLife.Defending == true)
		{
			AlexaLife.Defending = false;
		}
		// Read before this frame's Play calls, so the switch below sees last frame's clip.
		string QueenClipName = FlyingQueen.GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
		bool Rer  = Player.transform.position.x >= FlyingQueen.transform.position.x ? true : false;
		if(RiffleShoot == true)
		{
			if(Amidt == false)
			{
				
			}
			else
			{
				if(Ridt == true)
				{
					if(!FlyingQueen.GetComponent<tk2dSpriteAnimator>().IsPlaying("Moth Queen R Shotting"))
					{
						FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Shotting");
					}
				}
				else
				{
					if(!FlyingQueen.GetComponent<tk2dSpriteAnimator>().IsPlaying("Moth Queen L Shotting"))
					{
						FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Shotting");
					}
				}
			}
		}
		else
		{
			// Between shots, a Shoot clip still playing is replaced by the matching Shotting clip.
			if(Ridt == true)
			{
				if(FlyingQueen.GetComponent<tk2dSpriteAnimator>().IsPlaying("Moth Queen R Shoot"))
				{
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Shotting");
				}
			}
			else
			{
				if(FlyingQueen.GetComponent<tk2dSpriteAnimator>().IsPlaying("Moth Queen L Shoot"))
				{
					FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Shotting");
				}
			}
		}
		switch(CurrentShootingState)
		{
		case ShootingStates.NoShooting:
			{
				break;
			}
		case ShootingStates.RiffleShooting:
			{
				switch(QueenClipName)
				{
				case "Moth Queen R Shotting":
					if(CurrentRfileProjectiles < MaxRifleProjectiles && RiffleShoot == false)
					{
						Amidt = false;
						Ridt = true;
						Spunned = false;
						RiffleShoot = true;
						FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Shoot");
						// The right-facing shot uses AttackSpeed3 and RiffleTime3 in every tier.
						if(AlexaLife.CurrentHp <= AlexaLife.MaxHp)
						{
							MissileLarvies.GetComponent<ProjectileLarvieScript>().Speed = AttackSpeed3;
							// StartCoroutine runs RiffleWaitTime up to its first yield at once, so
							// the larva spawns inside this call.
							StartCoroutine(RiffleWaitTime(RiffleTime3));
						}
						if(AlexaLife.CurrentHp >= Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 1 && AlexaLife.CurrentHp < Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 2)
						{
							MissileLarvies.GetComponent<ProjectileLarvieScript>().Speed = AttackSpeed3;
							StartCoroutine(RiffleWaitTime(RiffleTime3));
						}
						if(AlexaLife.CurrentHp < Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 1)
						{
							MissileLarvies.GetComponent<ProjectileLarvieScript>().Speed = AttackSpeed3;
							StartCoroutine(RiffleWaitTime(RiffleTime3));
						}
						MissileLarvies.GetComponent<ProjectileLarvieScript>().ProjectileType = ProjectileLarvieScript.MissileType.Directed;
						CurrentRfileProjectiles += 1;
					}
					if(CurrentRfileProjectiles >= MaxRifleProjectiles)
					{
						RifleEnding();
					}
					break;
				case "Moth Queen L Shotting":
					if(CurrentRfileProjectiles < MaxRifleProjectiles && RiffleShoot == false)
					{
						Amidt = false;
						Ridt = false;
						Spunned = false;
						RiffleShoot = true;
						FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Shoot");
						// Left-facing shots use the tier layout: the default first, then whichever
						// later tier matches overwrites Speed.
						if(AlexaLife.CurrentHp <= AlexaLife.MaxHp)
						{
							MissileLarvies.GetComponent<ProjectileLarvieScript>().Speed = AttackSpeed1;
							StartCoroutine(RiffleWaitTime(RiffleTime1));
						}
						if(AlexaLife.CurrentHp >= Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 1 && AlexaLife.CurrentHp < Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 2)
						{
							MissileLarvies.GetComponent<ProjectileLarvieScript>().Speed = AttackSpeed2;
							StartCoroutine(RiffleWaitTime(RiffleTime2));
						}
						if(AlexaLife.CurrentHp < Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 1)
						{
							MissileLarvies.GetComponent<ProjectileLarvieScript>().Speed = AttackSpeed3;
							StartCoroutine(RiffleWaitTime(RiffleTime3));
						}
						MissileLarvies.GetComponent<ProjectileLarvieScript>().ProjectileType = ProjectileLarvieScript.MissileType.Directed;
						CurrentRfileProjectiles += 1;
					}
					if(CurrentRfileProjectiles >= MaxRifleProjectiles)
					{
						RifleEnding();
					}
					break;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Spawns one larva at the queen plus LarviesOffset, mirrored for the left clip and at the
	/// player's z, guarded by Spunned. Then it waits ShootAnimTime to set Amidt and Timerter more
	/// to release RiffleShoot.
	/// </summary>
	IEnumerator RiffleWaitTime(float Timerter)
	{
		string ClipName = FlyingQueen.GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
		bool Rer  = Player.transform.position.x >= FlyingQueen.transform.position.x ? true : false;
		switch(ClipName)
		{
		case "Moth Queen R Shoot":
			if(Spunned == false)
			{
				ObjectPool.Spawn(MissileLarvies, new Vector3(FlyingQueen.transform.position.x + LarviesOffset.x, FlyingQueen.transform.position.y + LarviesOffset.y, Player.transform.position.z));
				OneShotSoundPlayer(ShootingSound);
				Spunned = true;
			}
			break;
		case "Moth Queen L Shoot":
			if(Spunned == false)
			{
				ObjectPool.Spawn(MissileLarvies, new Vector3(FlyingQueen.transform.position.x - LarviesOffset.x, FlyingQueen.transform.position.y + LarviesOffset.y, Player.transform.position.z));
				OneShotSoundPlayer(ShootingSound);
				Spunned = true;
			}
			break;
		}
		yield return new WaitForSeconds(ShootAnimTime);
		Amidt = true;
		yield return new WaitForSeconds(Timerter);
		RiffleShoot = false;
	}
	
	/// <summary>
	/// Pre-slide drift: odd values move right, even values move left, descending at a quarter of
	/// SpeedToCenter. At 0 nothing moves.
	/// </summary>
	void QueenToSlide()
	{
		switch(LefterRighter)
		{
		case 1:
			FlyingQueen.transform.Translate(Vector3.right * (SpeedToCenter * 2.0f) * Time.deltaTime, Space.World);
			FlyingQueen.transform.Translate(Vector3.down * (SpeedToCenter / 4.0f) * Time.deltaTime, Space.World);
			FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
			break;
		case 2:
			FlyingQueen.transform.Translate(Vector3.left * (SpeedToCenter * 2.0f) * Time.deltaTime, Space.World);
			FlyingQueen.transform.Translate(Vector3.down * (SpeedToCenter / 4.0f) * Time.deltaTime, Space.World);
			FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
			break;
		case 3:
			FlyingQueen.transform.Translate(Vector3.right * (SpeedToCenter * 2.0f) * Time.deltaTime, Space.World);
			FlyingQueen.transform.Translate(Vector3.down * (SpeedToCenter / 4.0f) * Time.deltaTime, Space.World);
			FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen R Fly");
			break;
		case 4:
			FlyingQueen.transform.Translate(Vector3.left * (SpeedToCenter * 2.0f) * Time.deltaTime, Space.World);
			FlyingQueen.transform.Translate(Vector3.down * (SpeedToCenter / 4.0f) * Time.deltaTime, Space.World);
			FlyingQueen.GetComponent<tk2dSpriteAnimator>().Play("Moth Queen L Fly");
			break;
		}
	}
	
	/// <summary>
	/// After 3.6 s, arms the charging queen with 2 to 4 charges and a tier speed, adding Slider in
	/// the lowest tier. It stops the wing sound and places the charger 0.1 inside the far edge of
	/// its range.
	/// </summary>
	IEnumerator TimeToSlide()
	{
		yield return new WaitForSeconds(3.6f);
		SlidingQueen.GetComponent<ChargingMothQueenScript>().Active = true;
		SlidingQueen.GetComponent<ChargingMothQueenScript>().NumberOfCharges = UnityEngine.Random.Range(2, 5);
		if(AlexaLife.CurrentHp <= AlexaLife.MaxHp)
		{
			SlidingQueen.GetComponent<ChargingMothQueenScript>().Speed = AttackSpeed1;
		}
		if(AlexaLife.CurrentHp >= Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 1 && AlexaLife.CurrentHp < Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 2)
		{
			SlidingQueen.GetComponent<ChargingMothQueenScript>().Speed = AttackSpeed2;
		}
		if(AlexaLife.CurrentHp < Mathf.RoundToInt((float)(AlexaLife.MaxHp / 3)) * 1)
		{
			SlidingQueen.GetComponent<ChargingMothQueenScript>().Speed = AttackSpeed3;
			Slider.SetActive(true);
		}
		FlyingQueen.audio.Stop();
		// Values 1 and 3 drifted right, so the charger starts at MaxX and charges left. Values 2
		// and 4 start at MinX and charge right.
		switch(LefterRighter)
		{
		case 1:
			SlidingQueen.transform.position = new Vector3(SlidingQueen.GetComponent<ChargingMothQueenScript>().MaxX - 0.1f, SlidingQueen.transform.position.y, SlidingQueen.transform.position.z);
			SlidingQueen.GetComponent<ChargingMothQueenScript>().LeftCharge = true;
			break;
		case 2:
			SlidingQueen.transform.position = new Vector3(SlidingQueen.GetComponent<ChargingMothQueenScript>().MinX + 0.1f, SlidingQueen.transform.position.y, SlidingQueen.transform.position.z);
			SlidingQueen.GetComponent<ChargingMothQueenScript>().RightCharge = true;
			break;
		case 3:
			SlidingQueen.transform.position = new Vector3(SlidingQueen.GetComponent<ChargingMothQueenScript>().MaxX - 0.1f, SlidingQueen.transform.position.y, SlidingQueen.transform.position.z);
			SlidingQueen.GetComponent<ChargingMothQueenScript>().LeftCharge = true;
			break;
		case 4:
			SlidingQueen.transform.position = new Vector3(SlidingQueen.GetComponent<ChargingMothQueenScript>().MinX + 0.1f, SlidingQueen.transform.position.y, SlidingQueen.transform.position.z);
			SlidingQueen.GetComponent<ChargingMothQueenScript>().RightCharge = true;
			break;
		}
		LefterRighter = 0;
	}
}
