/*
 * Handles the player's physical contact with the world and the switch from exploring into combat.
 * Trigger callbacks for Water-tagged objects put the player into the swimming state and track the
 * water's top, and the exit callback lets the player out only above that top. Collision callbacks
 * land an airborne player on floor or platform objects, and touching an Enemy-tagged object calls
 * StartFightM, or switches to interacting when IsHero is set. GroundCastingM casts a ray and uses
 * the hit's tag, the touched platform and the playing animation to decide whether the player
 * counts as grounded. StartFightM resets movement and audio, then BattleHudPositionerM works out
 * which side the enemy is on, which picks the HUD position and the facing clip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class Explore_Movement : MonoBehaviour
{
public bool IsHero = false;
private float StartingWater;
/// <summary>
/// Set to the player's height when a fight starts while swimming, from both the trigger and the
/// collision path.
/// </summary>
private float MaximunWater;
public float WaterDiff;
public bool InWater;
public bool OnIce;
public bool OnRamp;
public bool OnBelt;
public bool CantSwitchVine;
public bool Defending;
public bool Countering;
public bool DoGroundChecks;
public int PlayerPower;
public float MaxStamina;
public float CurrStamina;
public float StaminaRegenSpeed;
public float MaxBurstEnergy;
public float CurrBurstEnergy;
public float BurstStaminaConsumeSpeed;
public float CombatJumpTime;
public float JumpDragger;
private float Max_Jump_Time;
public float Water_Timer;
/// <summary>
/// Reset to 0 whenever OnCollisionEnter counts a landing.
/// </summary>
private int JumpHelper;
public float CurAir;
/// <summary>
/// Set to the player's height at each landing that OnCollisionEnter counts.
/// </summary>
public float PreAir;
public float CurWater;
public float PreWater;
/// <summary>
/// First set to the player's height on entering water, then replaced on every OnTriggerStay by the
/// top of the water's box collider; OnTriggerExit and swim landings compare against it.
/// </summary>
public float WaterTop;
public float WaterDrag;
public float OutWaterForce;
/// <summary>
/// Clip names are looked up by fixed index, e.g. 0 and 1 are the facing clips played with an enemy
/// on the left and on the right, and 84 and 85 are their bursting versions.
/// </summary>
public List<StringsBuilder> Anims = new List<StringsBuilder>();
public Vector3 BattleHuDOffset;
public Joystick_Restrict Scripter;
public Jump_Button Jumper;
public float Movement_Speed = 8f;
public float Jump_Speed = 1.5f;
public float Jump_Time = 1f;
public float FuerzaSuspension = (0.05f);
/// <summary>
/// Entries 17 and 18 hold the start and end time of lava boarding damage, written by
/// LavaBoardingDamageM.
/// </summary>
public List<FloatsBuilder> Values = new List<FloatsBuilder>();
public bool Jump_Enabler = true;
public bool right = true;
public bool Jumped;
public bool Falling;
public bool NoJump;
public float colliderpos;
public bool left;
/// <summary>
/// Index 0, 1 and 2 hold the walking, jumping and landing clips that SoundsChangerM swaps by soil
/// type; 27 and 28 are extra jump clips and 10 and 29 are damage clips.
/// </summary>
public List<MainCharacterSounds> CharacterSounds = new List<MainCharacterSounds>();
public bool Righty;
public bool Lefty;
public bool EnemyRight;
public bool EnemyLeft;
public bool CombatSwitcher;
public bool IsAttacking;
public bool OnPlatform;
public bool DroppedPlatform;
public Battle_HUD_Objects Battle_HUD_Select = Battle_HUD_Objects.Attack;
public Attack_HUD_Objects Attack_HUD_Select = Attack_HUD_Objects.Sword;
public GameStarterScript Starter;
public bool WaterDescend;
public bool WaterAscend;
public bool WaterBottom;
public bool WaterRestrict;
public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
public List<SoilSoundsBuilder> SoilsSounds = new List<SoilSoundsBuilder>();
public float AvityMult = 1.5f;
public float JumpReductor = 0.15f;
private PlayerInventory PInventory;
private PlayerDialogHolder ElizabethTalks;
private int PotionCounter;
private int RunnersCounter;
private bool Spent;
public bool CanBribe;
public bool Incorruptible;
private bool UseBeat = true;
private float recoverDiff = 0.005f;
public RaycastHit hit;
/// <summary>
/// Set by StartFightM and cleared by PlayerQuitCombatM; BattleHudPositionerM treats null as having
/// no enemy.
/// </summary>
public GameObject TouchedEnemy;
/// <summary>
/// Written by GroundCastingM and by OnCollisionEnter, which sets it for Platform and BackPlatform
/// contacts and clears it for Floor and BackPlane.
/// </summary>
public GameObject TouchedPlatform;
public GameObject Battle_HUD;
public GameObject Battle_Attack_HUD;
public GameObject Dialog;
public GameObject SlingObjts;
public GameObject StickedTapPresser;
public GameObject BurstInputObjt;
bool CanDialog = false;
public GameObject Poisontier;
public TextMesh RunnersText;
private int RunCunt = 0;
float HammerRays = 6;
public Component MissObjt;
public Component RushSlashFab;
public GameObject PlayerShield;
public PlayerShieldScr Shielder;
public Vector3 ShieldOffset;
public float CounterTimeWindow;
private float StartCounterTime;
private float EndCounterTime;
public Component SlingStones;
public Component BribeCoins;
public float StartMoveMult = 0.5f;
public float MoveFracAddMult = 35f;
public Vector3 MovementVector = new Vector3();
public bool GroundBelow = false;
public GameObject LeftDust;
public GameObject RightDust;
public Component LeftDuster;
public Component RightDuster;
public Component LeftSnower;
public Component RightSnower;
public Component LeftSander;
public Component RightSander;
private float MaxDustRunTimer = 0;
public Component BurstStartFab;
public Component BurstParticlesFab;
public Component HealingParticles;
public AudioSource AuSource1;
public AudioSource AuSource2;
private bool TossedSounder;
/// <summary>
/// Its height sets how far below the centre a floor contact must be to count as a swim landing.
/// </summary>
private CapsuleCollider Coll;
private float IceBraker = 0.015f;
private float IceOffset = 0.08f;
public tk2dSprite Spritter;
public tk2dSpriteAnimator Animatrix;
public GameObject Exploring_HUD;
Character_Follow CameraMan;
public Player_States Over_State;
public Exploring_States PreExpState;
public Exploring_States Exp_State;
public ClimbingSides ClimbSide;
public ClimbingStates ClimbState;
public InteractingStates InteractState;
private InteractingStates PreInterState;
public Fighting_States Fight_States;
public PlayerBattleStates CurrBattleState;
private PlayerBattleStates PreBatttleState;
public OtherCombatStates CurrOtherCombatState;
public SkatingDirections SkateDirection;
public InputType CurrentInput;
/// <summary>
/// Every rumble call in this code runs only when this is set.
/// </summary>
private bool XinputIndexSet;
public bool VibrationOn;
	/// <summary>
	/// Matches the tk2d AnimationCompleted signature and sends the player back to the idle
	/// animations when a clip ends.
	/// </summary>
	private void OtherCompleteDelegate ( tk2dSpriteAnimator sprite , tk2dSpriteAnimationClip clip )
	{
		IdleAnimsMethod();
	}
	/// <summary>
	/// Runs when an attack clip ends: it plays the facing clip for the enemy's side, using the
	/// bursting versions while bursting, then returns the fight to selection. If neither enemy flag
	/// is set, no clip is played.
	/// </summary>
	private void AttackCompleteDelgate( tk2dSpriteAnimator sprite , tk2dSpriteAnimationClip clip)
	{
		if(CurrBattleState == PlayerBattleStates.Bursting)
		{
			if(EnemyLeft)
			{
				Animatrix.Play(Anims[84].Text);
			}
			if(EnemyRight)
			{
				Animatrix.Play(Anims [85].Text);
			}
			
		}
		else
		{
			if(EnemyLeft)
			{
				Animatrix.Play(Anims[0].Text);
			}
			if(EnemyRight)
			{
				Animatrix.Play(Anims[1].Text);
			}
		}
		// A fight still in Starting keeps that state; every other fight state goes back to
		// Selecting.
		if(Fight_States != Fighting_States.Starting)
		{
			Fight_States = Fighting_States.Selecting;
		}
	}
	/// <summary>
	/// Turns the platform's PlatformScript back on after PlatformWait seconds; the platform must
	/// have that component.
	/// </summary>
	IEnumerator PlatformRestore(GameObject Platform)
	{
		yield return new WaitForSeconds(PlatformWait);
			Platform.GetComponent<PlatformScript>().enabled = true;
	}
	/// <summary>
	/// Waits 0.1 seconds before marking the player airborne.
	/// </summary>
	IEnumerator Take_Off_Time()
	{
		yield return new WaitForSeconds(0.1f);
		Exp_State = Exploring_States.Airborne;
	}
	IEnumerator SwitchToAttack()
	{
		yield return new WaitForSeconds(1.0f);
	}
	/// <summary>
	/// Disables the enemy's collider before the reference is dropped, then returns the player to
	/// grounded exploring. TouchedEnemy must be non-null.
	/// </summary>
	public void PlayerQuitCombatM()
	{
		TouchedEnemy.collider.enabled = false;
		TouchedEnemy = null;
		Over_State = Player_States.Exploring;
		Exp_State = Exploring_States.Grounded;
	}
	private bool LimitedPadD;
	private bool StartLanded = false;
	bool PressedPause;
	public float PlatformWait;
	public AudioClip Pause;
	private float VibTimer;
	GameObject Enemyst;
	bool XButtonLimitter;
	bool PressedInventory;
	public SpectrumDetektor BeatBox;
	/// <summary>
	/// Leaves combat: the enemy is marked out of combat and unshielded, its collider is turned off
	/// and the player goes back to grounded exploring. The enemy's mesh then blinks off and on
	/// three times with 0.35 second steps, about 1.75 seconds in all, and only then are its
	/// colliders turned back on, so it cannot be touched again while blinking.
	/// </summary>
	private IEnumerator RunAwayTime()
	{
		// The enemy is kept in Enemyst so the coroutine can reach it across the waits.
		Enemyst = TouchedEnemy;
		TouchedEnemy.GetComponent<EnemyHealthPointsScript>().InCombat = false;
		TouchedEnemy.GetComponent<EnemyHealthPointsScript>().Shielded = false;
		Enemyst.collider.enabled = false;
		Over_State = Player_States.Exploring;
		Exp_State = Exploring_States.Grounded;
		Enemyst.GetComponent<MeshRenderer>().enabled = false;
		yield return new WaitForSeconds(0.35f);
		Enemyst.GetComponent<MeshRenderer>().enabled = true;
		yield return new WaitForSeconds(0.35f);
		Enemyst.GetComponent<MeshRenderer>().enabled = false;
		yield return new WaitForSeconds(0.35f);
		Enemyst.GetComponent<MeshRenderer>().enabled = true;
		yield return new WaitForSeconds(0.35f);
		Enemyst.GetComponent<MeshRenderer>().enabled = false;
		yield return new WaitForSeconds(0.35f);
		Enemyst.GetComponent<MeshRenderer>().enabled = true;
		Enemyst.GetComponent<BoxCollider>().enabled = true;
		Enemyst.collider.enabled = true;
		Enemyst = null;
	}
	public GameObject[] CombatObjtst;
	/// <summary>
	/// Water and Enemy tags are handled; other tags do nothing.
	/// </summary>
	void OnTriggerEnter(Collider Swinmer)
	{
		// Entering water starts swimming, stores the entry height and turns ground checks off,
		// with a short 0.1 rumble.
		if (Swinmer.gameObject.tag == "Water")
		{
			Exp_State = Exploring_States.Swinming;
			PreWater = transform.position.y;
			WaterTop = transform.position.y;
			WaterRestrict = true;
			DoGroundChecks = false;
			InWater = true;

			if(XinputIndexSet)
			{
				RumbleController(VibrationOn , 0.1f);
			}
		}
		if (Swinmer.gameObject.tag == "Enemy") 
		{
			if(!IsHero)
			{
				// Note sounds are reset for every enemy except bosses.
				if(!Swinmer.gameObject.GetComponent<BossHealthPointsScript>())
				{
					NoteSoundsResetter();
				}
				if(Swinmer.gameObject.GetComponent<EnemyHealthPointsScript>())
				{
					bool Startable = false;
					EnemyHealthPointsScript Enemier = Swinmer.gameObject.GetComponent<EnemyHealthPointsScript>();
					// Through this trigger path only ItzySpider enemies start a fight, and only
					// when the player is not already fighting.
					if(Enemier.TypeOfEnemy == EnemyHealthPointsScript.TypesOfEnemies.ItzySpider)
					{
						if(Over_State != Player_States.Fighting)
						{
							Startable = true;
						}
					}
					if(Startable)
					{
						// A fight starts only from the grounded, airborne and swimming states; any
						// other explore state starts none.
						switch(Exp_State)
						{
							case Exploring_States.Grounded:
StartFightM(Swinmer.gameObject);
							break;
							case Exploring_States.Airborne:
StartFightM(Swinmer.gameObject);
							break;
							case Exploring_States.Swinming:
StartFightM(Swinmer.gameObject);
								MaximunWater = transform.position.y;
							break;
						}
					}
				}
			}
			else
			{
				// With IsHero set, touching an enemy switches to interacting instead of fighting.
				Over_State = Player_States.Interacting;
			}
		}
	}
	private Vector3 GroundParticlersOffsit = new Vector3(0.025f , -0.055f , 0.0f);
	/// <summary>
	/// Stores in GroundBelow whether ground lies within GroundDiff. While lava boarding with a
	/// nonzero rotation quaternion z component, the ray follows the board's own down axis instead
	/// of world down.
	/// </summary>
	private void GroundChecker()
	{
		if(Over_State != Player_States.LavaBoarding)
		{
			GroundBelow = GroundCastingM (GroundDiff , Vector3.down );
		}
		else
		{
			if(transform.rotation.z == 0)
			{
				GroundBelow = GroundCastingM (GroundDiff , Vector3.down );
			}
			else
			{
				GroundBelow = GroundCastingM (GroundDiff , -transform.up);
			}
		}
	}
	/// <summary>
	/// Casts a ray of length Distance against GroundMask and stores the hit in Hitter. Only Floor,
	/// Platform, BackPlane and BackPlatform tags can count, and a hit with a RampTriggerScript
	/// never counts. A miss returns false.
	/// </summary>
	private bool GroundCastingM(float Distance , Vector3 Direction)
	{
		bool GroundTouched = false;
		if (Physics.Raycast (transform.position, Direction , out Hitter, Distance, GroundMask.value)) 
		{
			if (Hitter.collider.tag == "Floor" || Hitter.collider.tag == "Platform" || Hitter.collider.tag == "BackPlane" || Hitter.collider.tag == "BackPlatform") 
			{
				// TouchedPlatform follows the hit: it becomes the hit object when that has a
				// PlatformScript and is cleared otherwise.
				if(Hitter.collider.GetComponent<PlatformScript>())
				{
					if(TouchedPlatform != Hitter.collider.gameObject)
					{
						TouchedPlatform = Hitter.collider.gameObject;
					}
				}
				else
				{
					if(TouchedPlatform != null)
					{
						TouchedPlatform = null;
					}
				}
				if(!Hitter.collider.GetComponent<RampTriggerScript>())
				{
					if(TouchedPlatform != null)
					{
						if(Hitter.collider.gameObject == TouchedPlatform)
						{
							// On a platform the player is grounded if Jumped is set, if clip 22,
							// 23, 26 or 27 is past frame 1, or if clip 0 or 1 plays. Clip 24 or 25
							// counts only off a MovingPlatformScript. Otherwise it counts only
							// while MovementVector.y is zero or below, so a rising player passing
							// up through the platform is not grounded.
							if(Jumped)
							{
								GroundTouched = true;
							}
							else
							{
								if((Animatrix.IsPlaying(Anims[26].Text) || Animatrix.IsPlaying(Anims[27].Text) || Animatrix.IsPlaying(Anims[22].Text) || Animatrix.IsPlaying(Anims[23].Text)) && Animatrix.CurrentFrame > 1)
								{
									GroundTouched = true;
								}
								else
								{
									if(Animatrix.IsPlaying(Anims[0].Text) || Animatrix.IsPlaying(Anims[1].Text))
									{
										GroundTouched = true;
									}
									else
									{
										if(Animatrix.IsPlaying(Anims[24].Text) || Animatrix.IsPlaying(Anims[25].Text))
										{
											if(Hitter.collider.gameObject.GetComponent<MovingPlatformScript>())
											{
												GroundTouched = false;
											}
											else
											{
												GroundTouched = true;
											}
										}
										else
										{
											if(MovementVector.y <= 0)
											{
												GroundTouched = true;
											}
										}
									}
								}
							}
						}
					}
					else
					{
						// Off platforms, any clip other than 20, 21, 24 and 25 means grounded;
						// both inner branches give true.
						if(!Animatrix.IsPlaying(Anims[24].Text) && !Animatrix.IsPlaying(Anims[25].Text) && !Animatrix.IsPlaying(Anims[20].Text) && !Animatrix.IsPlaying(Anims[21].Text))
						{
							if((Animatrix.IsPlaying(Anims[26].Text) || Animatrix.IsPlaying(Anims[27].Text)) && Animatrix.CurrentFrame > 1)
							{
								GroundTouched = true;
							}
							else
							{
								GroundTouched = true;
							}
						}
						else
						{
							// While clip 20, 21, 24 or 25 plays, the player is grounded when the
							// jump input (joystick button 0 or Space) is not held, or on the frame
							// it is first pressed; holding it after that frame gives false.
							if(!Input.GetButton("joystick button 0") && !Input.GetKey (KeyCode.Space))
							{
								GroundTouched = true;
							}
							if(Animatrix.IsPlaying(Anims[24].Text) || Animatrix.IsPlaying(Anims[25].Text) || Animatrix.IsPlaying(Anims[20].Text) || Animatrix.IsPlaying(Anims[21].Text))
							{
								if(Input.GetButtonDown("joystick button 0") || Input.GetKeyDown (KeyCode.Space))
								{
									GroundTouched = true;
								}
							}
						}

					}
		
					
				}
			}
		}
		else
		{
			GroundTouched = false;
		}
		return GroundTouched;
	}
	/// <summary>
	/// Finds a SoilsSounds entry whose soil matches the floor's SoilTypeHolder and loads its
	/// walking, jumping and landing clips, also putting the walking clip into AuSource1. A matching
	/// entry whose walking clip is already loaded is skipped, so repeated calls on the same soil
	/// change nothing. Floors without a SoilTypeHolder are ignored.
	/// </summary>
	private void SoundsChangerM(GameObject Floor)
	{
		if(Floor.GetComponent<SoilTypeHolder>())
		{
			foreach(SoilSoundsBuilder LooperVar in SoilsSounds)
			{
				if(LooperVar.TypeOfSoil == Floor.GetComponent<SoilTypeHolder>().TypeOfSoil && CharacterSounds[0].Clip != LooperVar.WalkingSound)
				{
					CharacterSounds[1].Clip = LooperVar.JumpingSound;
					CharacterSounds[2].Clip = LooperVar.LandingSound;
					CharacterSounds[0].Clip = LooperVar.WalkingSound;
					AuSource1.clip = CharacterSounds[0].Clip;
					break;
				}
			}
		}
	}
	public Vector3 StoneLaunchVect;
	private int AttackStaminaConsume;
	public PlayerRotts CurrRott;
	public Player_States PrevState;
	private void PlayRandomJumpSound()
	{
		// Results 0, 1 and 2 pick one of three jump clips; any other result plays nothing.
		int SoundSelect = Trackingtong.RandomizerMethod (3 , 0 , 12000 , 0);
		switch(SoundSelect)
		{
			case 0:
				AuSource2.PlayOneShot (CharacterSounds[1].Clip);
			break;
			case 1:
				AuSource2.PlayOneShot (CharacterSounds[27].Clip);
			break;
			case 2:
				AuSource2.PlayOneShot (CharacterSounds[28].Clip);
			break;
		}
	}
	public void PlayRandomDamageSound()
	{
		// Results 0 and 1 pick one of two damage clips, played on this object's audio component;
		// any other result plays nothing.
		int SoundSelect = Trackingtong.RandomizerMethod (2 , 0 , 12000 , 0);
		switch(SoundSelect)
		{
		case 0:
			Trackingtong.PlayOneShotOnSpecific(audio , CharacterSounds[10].Clip);
			break;
		case 1:
			Trackingtong.PlayOneShotOnSpecific(audio , CharacterSounds [29].Clip);
			break;
		}
	}
	/// <summary>
	/// Records when lava damage starts and ends, e.g. at Time.time 12 with DamageTime 0.5 the
	/// entries hold 12 and 12.5, then takes the damage from health and switches to the lava
	/// boarding damage state.
	/// </summary>
	public void LavaBoardingDamageM(int Damage , float DamageTime)
	{
		Values[17].ParamValue = Time.time;
		Values[18].ParamValue = Values[17].ParamValue  + DamageTime;
		Lifer.CurrentHealth -= Damage;
		Over_State = Explore_Movement.Player_States.LavaBoardingDamage;
	}
	/// <summary>
	/// Only the exploring and fighting states react; an interacting collision does nothing.
	/// </summary>
	void OnCollisionEnter(Collision JumperDetector) 
	{
		switch(Over_State)
		{
			case Player_States.Interacting:

			break;
			case Player_States.Exploring:
				if(JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" || JumperDetector.gameObject.tag == "BackPlane" || JumperDetector.gameObject.tag == "BackPlatform")
				{
					// Landing handling runs only for an airborne player; the tag decides whether a
					// platform is recorded or cleared.
					if(Exp_State == Exploring_States.Airborne && Over_State != Player_States.LooseLess )
					{
						DroppedPlatform = false;

						if(JumperDetector.gameObject.tag == "Floor")
						{
							TouchedPlatform = null;
							OnPlatform = false;
						}
						if(JumperDetector.gameObject.tag == "BackPlane")
						{
							TouchedPlatform = null;
							OnPlatform = false;
						}
						if(JumperDetector.gameObject.tag == "BackPlatform")
						{
							TouchedPlatform = JumperDetector.gameObject;
							OnPlatform = true;
						}
						if(JumperDetector.gameObject.tag == "Platform")
						{
							TouchedPlatform = JumperDetector.gameObject;
							OnPlatform = true;
						}
						// A contact counts as a landing only when its first contact point is below
						// the player's centre, so side and ceiling hits do not end a jump; on a
						// ramp any contact counts.
						if(JumperDetector.contacts[0].point.y < transform.position.y && !OnRamp)
						{
							Jumped = false;
	                        JumpHelper = 0;
	                        Falling = false;
	                        PreAir = transform.position.y;
							Trackingtong.PlayOneShotOnSecondary(CharacterSounds[2].Clip);
							SpawnDustersM(Dusters.Both , false);
						}
						else if(OnRamp)
						{
							Jumped = false;
	                        JumpHelper = 0;
	                        Falling = false;
	                        PreAir = transform.position.y;
							Trackingtong.PlayOneShotOnSecondary(CharacterSounds[2].Clip);
							SpawnDustersM(Dusters.Both , false);

						}
						// Rumble fires for any floor-type contact while airborne, even when no
						// landing was counted.
						if(XinputIndexSet)
						{
							RumbleController(VibrationOn , 0.2f);
						}
					}
				}
				if(JumperDetector.gameObject.tag == "Floor" && Exp_State == Exploring_States.Swinming && Over_State != Player_States.LooseLess)
				{
					DroppedPlatform = false;
					// A swim floor contact counts only below the centre minus 40 percent of the
					// collider height, e.g. height 2 needs a contact 0.8 below. WaterBottom is set
					// below WaterTop and cleared above it, and is left as it was at exactly
					// WaterTop.
					if(JumperDetector.contacts[0].point.y < transform.position.y - ((Coll.height / 10) * 4))
					{
						if(transform.position.y > WaterTop)
						{
							WaterBottom = false;
						}
						if(transform.position.y < WaterTop )
						{
							WaterBottom = true;
						}
						Trackingtong.PlayOneShotOnSecondary(CharacterSounds[2].Clip);
						SpawnDustersM(Dusters.Both , false);
						if(XinputIndexSet)
						{
							RumbleController(VibrationOn , 0.2f);
						}
					}
				}
				// Unlike the trigger path, any enemy type starts a fight here.
				if(JumperDetector.gameObject.tag == "Enemy")
				{
					if(!IsHero)
					{
						if(!JumperDetector.gameObject.GetComponent<BossHealthPointsScript>())
						{
							NoteSoundsResetter();
						}
						switch(Exp_State)
						{
							case Exploring_States.Grounded:
	StartFightM(JumperDetector.gameObject);
							break;
							case Exploring_States.Airborne:
	StartFightM(JumperDetector.gameObject);
							break;
							case Exploring_States.Swinming:
	StartFightM(JumperDetector.gameObject);
							MaximunWater = transform.position.y;
							break;
						}
					}
					else
					{
						Over_State = Player_States.Interacting;
					}
				}
			
			break;
			case Player_States.Fighting:

				// Any collision during a fight marks the player grounded.
				Exp_State = Exploring_States.Grounded;

			break;
		}

	}
	private bool TopRight;
	private bool TopLeft;
	private RaycastHit Hitter;
	public float GroundDiff;
	public bool ActivateAll;
	public bool Moving3D;
	private float XInputter;
	private float YInputter;
	public bool CanStunner;
	public bool CanSwordUse;
	public bool CanJumpUse;
	public bool CanDuckUse;
	public bool CanTalkUse;
	public bool CanPotionUse;
	public bool CanBribeUse;
	public bool CanBurstUse;
	public bool CanSlingUse;
	public bool CanShieldUse;
	public bool CanHammerUse;
	private bool LimitedPress;
	public GameObject LightObject;
	private Light LightComp;
	public GameObject SlingParticleObjt;
	public GameObject SwordParticleObjt;
	public GameObject HammerParticleObjt;
	public GameObject SparksEffect;
	private Light SparkEffectLight;
	public float SparksLightIntent;
	private ParticleSystem SparksParticles;
	public Color SparksColor1;
	public Color SparksColor2;
	public GameObject Notes1Objt;
	private ParticleSystem Notes1Particles;
	public GameObject Notes2Objt;
	private ParticleSystem Notes2Particles;
	public AudioClip[] NoteSounds;
	public Color[] NoteColors;
	public GameObject[] BeatMultNumbers;
	public Vector3 NotesImpactOffset;
	public int NotesCounter;
	public float BeatMult;
	public LayerMask EnemMask;
	public LayerMask GroundMask;
	private int ButtonPresses;
	private bool Faceplanted;
	private bool recovering;
	private float SparksXoff;
	private GameObject FoundOther;
	private int HammerFramer;
	private bool HammerSound;
	private bool ThrewSlingStone;
	public float RepiqueBooster;
	public float AirPiqueBooster;
	public float GroundBrakes;
	public float GroundZeroBrakeOffset;
	public float AirBrakes;
	private PlayerHeatlhScript Lifer;
	private float JumpForce;
	public bool ChuteRelease;
	private bool ChuteSounded;
	private Player_States FailSafeState;
	private FailsafeStates FailSafeStateMode;
	public float FailSafeTime;
	private float FailSafeRestoreTime;
	private bool CombatAxisLimiter;
	private bool CombatJumped;
	private bool CombatLocked;
	public AnimationCurve CombatDamageCurve;
	public AnimationCurve HammerImpact;
	private bool Seiked;
	public GameObject[] LightObjts;
	/// <summary>
	/// Clears horizontal movement unless on a belt, so belt motion keeps its x.
	/// </summary>
	void MakeZeroXifNotOnBeltM()
	{
		if(!OnBelt)
		{
			MovementVector.x = 0;
		}
	}
	/// <summary>
	/// With an enemy, its side is worked out by WithEnemyNormalLefterRighterM, except the
	/// TheEndsMan boss in 3D, which goes by the player's rotation. Without an enemy the current
	/// facing decides. The HUD goes on the side away from the enemy: an enemy on the right puts it
	/// at x minus BattleHuDOffset.x.
	/// </summary>
	public void BattleHudPositionerM()
	{
		if(TouchedEnemy != null)
		{
			if(Moving3D)
			{
				if(TouchedEnemy.GetComponent<BossHealthPointsScript>())
				{
					if(TouchedEnemy.GetComponent<BossHealthPointsScript>().Boss == BossHealthPointsScript.TypesOfBosses.TheEndsMan)
					{
						FinalLefterRighterM();
					}
					else
					{
						WithEnemyNormalLefterRighterM();
					}
				}
				else
				{
					WithEnemyNormalLefterRighterM();
				}
			}
			else
			{
				WithEnemyNormalLefterRighterM();
			}
			
			Battle_HUD.SetActive (true);
		}
		else
		{
			if(right)
			{
				EnemyRight = true;
				Battle_HUD.transform.position = new Vector3 (transform.position.x - BattleHuDOffset.x , transform.position.y + BattleHuDOffset.y , transform.position.z + BattleHuDOffset.z);
				EnemyLeft = false;
			}
			else
			{
				EnemyLeft = true;
				Battle_HUD.transform.position = new Vector3 (transform.position.x + BattleHuDOffset.x , transform.position.y + BattleHuDOffset.y , transform.position.z + BattleHuDOffset.z);
				EnemyRight = false;
			}
			
			Battle_HUD.SetActive (true);
		}
	}
	/// <summary>
	/// Only Left90 and Right270 keep the battle going; these place the HUD with the x and z offsets
	/// swapped. Any other rotation ends the battle through BattleEnderM.
	/// </summary>
	private void FinalLefterRighterM()
	{
		if(CurrRott == PlayerRotts.Left90 || CurrRott == PlayerRotts.Right270)
		{
			switch (CurrRott)
			{
				case PlayerRotts.Right270:
					EnemyRight = true;
					Battle_HUD.transform.position = new Vector3 (transform.position.x + BattleHuDOffset.z , transform.position.y + BattleHuDOffset.y , transform.position.z + BattleHuDOffset.x);
					EnemyLeft = false;
					right = true;
					left = false;
				break;
				case PlayerRotts.Left90:
					EnemyLeft = true;
					Battle_HUD.transform.position = new Vector3 (transform.position.x + BattleHuDOffset.z , transform.position.y + BattleHuDOffset.y , transform.position.z - BattleHuDOffset.x);
					EnemyRight = false;
					left = true;
					right = false;
				break;
			}

		}
		else
		{
			BattleEnderM();
		}
	}
	/// <summary>
	/// Compares x positions; when they are equal neither branch runs, so the side flags stay as
	/// they were, and after StartFightM clears them no facing clip is played.
	/// </summary>
	private void WithEnemyNormalLefterRighterM()
	{
		if(TouchedEnemy.transform.position.x > transform.position.x)
		{
			EnemyRight = true;
			Battle_HUD.transform.position = new Vector3 (transform.position.x - BattleHuDOffset.x , transform.position.y + BattleHuDOffset.y , transform.position.z + BattleHuDOffset.z);
			EnemyLeft = false;
			right = true;
			left = false;
		}
		if(TouchedEnemy.transform.position.x < transform.position.x)
		{
			EnemyLeft = true;
			Battle_HUD.transform.position = new Vector3 (transform.position.x + BattleHuDOffset.x , transform.position.y + BattleHuDOffset.y , transform.position.z + BattleHuDOffset.z);
			EnemyRight = false;
			left = true;
			right = false;
		}	
	}
	/// <summary>
	/// The steps run in this order: the walking sound and movement are stopped, the enemy is
	/// stored, bribe flags are set, the fight state is set to Starting and the side flags are
	/// cleared. Only then is the HUD placed, so the facing clip matches the freshly found side.
	/// </summary>
	private void StartFightM(GameObject Touched)
	{
		Dialog.GetComponent<CombatTalkIconScr>().Pressed = false;
		AuSource1.loop = false;
		AuSource1.clip = CharacterSounds[0].Clip;
		AuSource1.Stop();

		MovementVector = Vector3.zero;
		MovementVector.x = 0;
		TouchedEnemy = Touched;
		// Enemies without an EnemyBribeScr cannot be bribed; with one, Incorruptible copies its
		// UnBribeable flag.
		if(TouchedEnemy.GetComponent<EnemyBribeScr>())
		{
			Incorruptible = TouchedEnemy.GetComponent<EnemyBribeScr>().UnBribeable;
			CanBribe = true;
		}
		else
		{
			CanBribe = false;
		}
		LimitedPadD = true;
		StartLanded = false;
		Fight_States = Fighting_States.Starting;
		Over_State = Player_States.Fighting;
		CombatJumped = false;
		EnemyRight = false;
		EnemyLeft = false;

		BattleHudPositionerM();
		
		if(EnemyRight)
		{
			Animatrix.Play(Anims[1].Text);
			// Clearing AnimationCompleted stops any earlier completion handler from running when
			// the facing clip ends.
			Animatrix.AnimationCompleted = null;
		}
		if(EnemyLeft)
		{
			Animatrix.Play(Anims[0].Text);
			Animatrix.AnimationCompleted = null;
		}
		Poisontier.GetComponent<AmountOfPotionsGetter>().enabled  = true;
		BurstInputObjt.SetActive(false);
	}
	/// <summary>
	/// Moves every combat object to the HUD's x plus Offset, keeping its own y and z.
	/// </summary>
	private void RearrangeCombats(float Offset)
	{
		
		for(int i = 0;i < CombatObjtst.Length; i++)
		{
			CombatObjtst[i].transform.position = new Vector3(Battle_HUD.transform.position.x + Offset , CombatObjtst[i].transform.position.y , CombatObjtst[i].transform.position.z);
		}
	}
	/// <summary>
	/// Refreshes WaterTop to the water box's top on every physics step and keeps the swim flags on;
	/// the water object needs a BoxCollider.
	/// </summary>
	void OnTriggerStay(Collider Swinmer)
	{
		if (Swinmer.gameObject.tag == "Water")
		{
			WaterTop = Swinmer.gameObject.GetComponent<BoxCollider>().bounds.max.y;
			Exp_State = Exploring_States.Swinming;
			DoGroundChecks = false;
			InWater = true;
		}
	}
	void OnCollisionStay(Collision JumperDetector) 
	{
		if (JumperDetector.gameObject.tag == "Floor" && Exp_State != Exploring_States.Swinming && WaterBottom)
		{
			WaterBottom = true;
		}
	}
	/// <summary>
	/// Turns ground checks back on after 0.38 seconds.
	/// </summary>
	IEnumerator WaitForChecks()
	{
		yield return new WaitForSeconds(0.38f);
		DoGroundChecks = true;
	}
	/// <summary>
	/// The player leaves water only when above WaterTop; leaving below it keeps the swim flags set.
	/// Exp_State is not changed here.
	/// </summary>
	void OnTriggerExit(Collider Swinmer)
	{
		if (Swinmer.gameObject.tag == "Water")
		{
			if(transform.position.y > WaterTop)
			{
				
				WaterBottom = false;
				ChuteRelease = false;
				DoGroundChecks = true;
				InWater = false;
			}
		}
	}
}
