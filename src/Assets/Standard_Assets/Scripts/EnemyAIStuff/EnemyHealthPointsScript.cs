/*
 * Runs one enemy's combat: contact with the player through trigger and collision callbacks either
 * starts combat or resolves a tackle for the enemy's TypeOfEnemy, and coroutines time charges,
 * kamikaze deaths and the pauses between attacks. The code reads mostly as a state machine over
 * CurrCombatState, with tk2d animation-complete delegates and timers moving it between Prepping,
 * Hinting, Attacking, Stunned, Tired and Responding. Several methods share AttackLimiter as a
 * once-per-attack damage latch, the PlayerLeft/PlayerRight pair to pick which way to face, and the
 * Values list as numbered float slots whose meaning changes per enemy type. The BattleSetter
 * methods capture start positions only once per encounter, guarded by SettedPlayerStartPos.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
    //Don't get this two mixed up, there is also an HP in the Info hub
    public int				HP;
    /// <summary>
    /// Threshold source for WhenCriticalShieldM, which spawns the shield while HP is above 0 and at
    /// most MaxHp/2 with integer division; MaxHp 7 gives 7/2 = 3, so HP 1 to 3 qualifies.
    /// </summary>
    private int             MaxHp;
	private int				CompareHP;
	public int				AccesHp;
	private int				BurstHp;
	public int				AttackPower;
	/// <summary>
	/// Index into Attacks, drawn in AttackWaitingTimer from 0 to Attacks.Count - 1; the tackle
	/// detectors read damage, hit areas and stamina values from Attacks[AttackNumber].
	/// </summary>
	public int				AttackNumber;//If you put the same encounter, the same number happens
	public List<EnemyAttacksBuilder> Attacks = new List<EnemyAttacksBuilder>();
	private List<EnemyAttacksBuilder> AttacksArray = new List<EnemyAttacksBuilder>(); //to work with the Attacks without their reset each encounter
	/// <summary>
	/// AttackInKindDelegate sends the enemy to Tired once CurrStamina is 0 or below, but only when
	/// Attacks has entries.
	/// </summary>
	public int				MaxStamina;
	public int				CurrStamina;
    public int              ShieldChance;
    public int              MoneyChance;
    public Component        ShieldPrefab;
    private bool            SpawnedShield;

	/// <summary>
	/// Element 0 and element 1 are the lower and upper bounds of the random pause in
	/// AttackWaitingTimer before the next hint.
	/// </summary>
	public float[]			AttackTimes;//for general
	/// <summary>
	/// Bounds of the random stun length; a successful counter sets Values[0] to the current time
	/// plus a value in this range, and Values[1] to the current time.
	/// </summary>
	public float[]			StunTimes;
	public float[]			TiredTimes;
    public float[]          HurtingTimes;
	/// <summary>
	/// Kept so the pending attack or charge timer can be stopped before a new one is assigned, so
	/// only one such timer runs at a time.
	/// </summary>
	private IEnumerator		AttackerRutine;//The general one that attacks
	/// <summary>
	/// Holds the running StunnerWaiter so it can be stopped before AttackInKindDelegate starts a
	/// fresh one.
	/// </summary>
	private IEnumerator		StunnerRutine;

	public float			   RowDistance;
	public bool				   CanChase;
	public bool				   Patrols;
	public bool				   GoingRight;
	/// <summary>
	/// Animation names picked by index; even indices are used when the player is to the right (0
	/// idle, 2 attack, 6 charge, 8 hint, 12 tired) and the next odd index for the left.
	/// </summary>
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	/// <summary>
	/// Numbered float slots whose meaning depends on enemy type: Values[0] and Values[1] hold stun
	/// end and start times after a counter, Values[16] is the contact distance for ElDuro and the
	/// counter stamina regen for PvtSalty, Values[12] is PvtSalty damage, Values[11] is the Zompo
	/// start offset, and Values[2] is the Salty start distance or the Larvies lower delay bound.
	/// </summary>
	public List<FloatsBuilder>	Values = new List<FloatsBuilder>();
	private bool		   WaiterTer;

	public float			DistanceDiff;
	public float			HeighDiff;
	private float			MinXChase;
	private float			MaxXChase;
	public bool				PlayerInBounds;

	private float			InitialX;
	public float			InitialOffset;
	public float			ChaseSpeed;
    private bool            AtStart = true;
    private float           ReturnSpeed = 0.4f;
    private Vector3         MovementVector;
	private bool		    EnemyAhead;

	public bool				CanTalk;
	public bool				FirstAttack;
	public bool				Charging;
	public float			ChargeTime;
	/// <summary>
	/// Divisor in ChargeTimer; the charge hit deals the player's MaxHealth / DamageFraction, so
	/// MaxHealth 100 with DamageFraction 4 gives 25.
	/// </summary>
	public int				DamageFraction;
	/// <summary>
	/// Delay in seconds before KamikazeTimer hands the enemy over to KamikaseDeathScript.
	/// </summary>
	public float			KamikazeTime;
	private bool 			Kamikazeing;
	public bool				BeatableGhost;
	public bool				InCombat;
	public bool				Shielded;
	public bool YieldsCash;
	/// <summary>
	/// Central combat state read by the contact handlers to decide whether a touch is a tackle, a
	/// counter target or a combat start.
	/// </summary>
	public EnemyStates		CurrEnemyState;
	public CombatStates 	CurrCombatState;
	private CombatStates    PreCombatState;
    public bool             CantRun;
    public GameObject		Player;
	public bool 			Masochist;
	public GameObject 		LeftBalloon;
	public GameObject 		RightBalloon;
	/// <summary>
	/// PlayerLeft and PlayerRight are handled as a pair; the tackle code flips both together, which
	/// keeps exactly one of them true as long as exactly one was true before.
	/// </summary>
	public bool 			PlayerLeft;
	public bool 			PlayerRight;

	public float			ExpBonusTime;
	public float			ItemBonusTime;
	public float			TimeForCash;
	/// <summary>
	/// ExpTimer, ItemTimer and CashTimer are each reduced by one frame's deltaTime whenever
	/// GeneralCombatStarter runs.
	/// </summary>
	private float			ExpTimer;
	private float			ItemTimer;
	private float			CashTimer;

	private RaycastHit				hit;//Generic
	private BonusValues				Bonuser;
	private tk2dSpriteAnimator		EnemyAnimator;

	public AudioClip AttackSound;
	public AudioClip IdleSound;
	public AudioClip ChaseSound;
	public AudioClip ChargeSound;
	public AudioClip ExtraSound;
	public AudioClip TiredSound;
    public AudioClip StunnedSound;
	/// <summary>
	/// Once-per-attack damage latch: 0 means the current attack may still land, 1 means its damage
	/// has been applied; AttackInKindDelegate resets it to 0, and ChargeInKindDelegate sets it to 1
	/// so that ChargeTimer deals its hit.
	/// </summary>
	public int AttackLimiter;
	public Component ProjectilePrefab;
	public Component SecondaryProjectileFab;
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	public PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();

    public GameObject       BlowParticles;
	public Light[]			EnemLights;

	public TypesOfEnemies TypeOfEnemy;
	private bool Blowing;
	private float DetectFrac = 4;
	private float DetectMult = 3;

    public ShieldSpawnModes ShieldMode;
	//Variables types, not that important
	public TypeOfEnemyInteraction InteractionType;
    public Vector3            CombatStartPos;
    /// <summary>
    /// Latch that makes each BattleSetter method capture the start positions only once per
    /// encounter.
    /// </summary>
    public bool                 SettedPlayerStartPos;

    private tk2dSprite              Spritter;
    private RaycastHit             hits;
    public string                ChargeSpriteL;
    public string                ChargeSpriteR;
    public bool                   Chibi;//Only larvies use it afaik
    public LayerMask          CastingMask;
    //For mothy
    private Vector3 StartAttackPos;
    private bool AttackHelper;
    public Vector3 MothLaunchVect;
    public Vector3       PlayerStartCombatPos;
    private  int                MothChooser;
    public float                MinPatrolTurnTime;
    public float MaxPatrolTurnTime;
    public string               PartyGhostTargetScene;//For the party ghost
    /// <summary>
    /// Chosen 50/50 between Bottom and Top each time a Mothys enemy touches the player, and once
    /// per encounter for the party ghost.
    /// </summary>
    private UpperDownerPos      CurrUpDowPos;
    private float BottomPos;
    private float           TopPos;
    private float               HeightUpperDiffer;

    private BoxCollider BoxerBox;
    private CapsuleCollider    CapsCap;
    private SphereCollider EsperSpher;

    private float           IniBoxer;
    private float           IniCaps;

    private bool               ReadyToTackle;
    public bool AttackingAll;

    private Vector3        InitialPos;
    private Vector3        SecondaryPos;
    //To attack with movement
    private Vector3         TargetVector;
    private Vector3         TargetVector2;
    private Vector3         LaunchPos;
    private float BendY;
    private float TackleOffset;
    public float BattiesSafeOffset;//Not that safe, fuck you batties
    public TacklingStates CurrTackle;
    private TacklingPos RestPos;
    //For what is on Obscurity with the states
    public HideStates       CurrHideState;
    public string[]         HideAndSeekAnims;
    private bool HideTrans;
    public GameObject       DecoyExplosion;
    //Type of variables I didn't know where to put
    public float            CollsDiffer;
    public float            AttackTime;
    public float            UppingTime;//How much time the bed must be up
    public bool             LampBounds;//For lady lampy
    public GameObject BlowieNpcObject;
    public Vector3 ExclamationOffset;

    /// <summary>
    /// Fires the end of a charge: after Timer seconds it switches to Attacking, plays the attack
    /// animation facing the player, plays the attack sound, and deals one charge hit if
    /// AttackLimiter is still set.
    /// </summary>
    private IEnumerator ChargeTimer(float Timer)
    {
        yield return new WaitForSeconds(Timer);
        CurrCombatState = CombatStates.Attacking;
        if(PlayerLeft) { EnemyAnimator.Play(Anims[3].Text); }
        if(PlayerRight) { EnemyAnimator.Play(Anims[2].Text); }

        if(AttackSound != null)
        {
			// Stops the source's own clip, overlays the attack sound as a one-shot, then restarts
			// the source's clip.
			audio.Stop();
            GetComponent<AudioSource>().PlayOneShot(AttackSound);
            audio.Play();
        }
        // ChargeInKindDelegate sets AttackLimiter to 1 before starting this timer, so each charge
        // deals exactly one hit; clearing it afterwards stops a second hit from the same charge.
        if (AttackLimiter != 0)
        {
            PlayerDamagingM(Player.GetComponent<PlayerHeatlhScript>().MaxHealth / DamageFraction, true);
            AttackLimiter = 0;
        }
    }

	/// <summary>
	/// After KamikazeTime seconds, turns control over to KamikaseDeathScript with Defeated cleared,
	/// then removes this enemy from physics and tagging and disables this component.
	/// </summary>
	private IEnumerator KamikazeTimer()
	{
		yield return new WaitForSeconds(KamikazeTime);
		((KamikaseDeathScript)GetComponent ("KamikaseDeathScript")).Defeated = false;
		((KamikaseDeathScript)GetComponent ("KamikaseDeathScript")).enabled = true;


		// With gravity and the collider off and the tag cleared, the body no longer falls or
		// collides, and no longer matches checks against its old tag.
		rigidbody.useGravity = false;
		collider.enabled = false;
		gameObject.tag = "Untagged";

		// The explosion only hurts the player if combat was entered; it subtracts AttackPower
		// directly and puts the player back into Exploring.
		if (InCombat)
		{
			Player.GetComponent<PlayerHeatlhScript>().CurrentHealth = Player.GetComponent<PlayerHeatlhScript>().CurrentHealth - AttackPower;
			Player.GetComponent<Explore_Movement> ().Over_State = Explore_Movement.Player_States.Exploring;
		}

		enabled = false;

	}

    /// <summary>
    /// Waits 0.3 seconds, then puts the given player movement script back into the state it was in
    /// before.
    /// </summary>
    private IEnumerator ExploreRestorer(Explore_Movement Restorer, Explore_Movement.Player_States PreState)
    {
        yield return new WaitForSeconds(0.3f);
        Restorer.Over_State = PreState;
    }

    /// <summary>
    /// Ignores every object but the assigned Player. In combat, routes the touch to a tackle check
    /// based on enemy type and current combat state; out of combat, only a Friendly ItzySpider
    /// starts combat here.
    /// </summary>
    void OnTriggerEnter(Collider Detektor)
    {
        if(Detektor.gameObject == Player)
        {
            if(InCombat)
            {
                if(TypeOfEnemy == TypesOfEnemies.Mothys)
                {
                    // Random.Range with integers excludes the upper bound, so values 0 to 1999 are
                    // drawn and 1000 of the 2000 choose Bottom, which gives 50%.
                    if (UnityEngine.Random.Range(0, 2000) < 1000)
                    {
                        CurrUpDowPos = UpperDownerPos.Bottom;
                    }
                    else
                    {
                        CurrUpDowPos = UpperDownerPos.Top;
                    }
                    if(CurrCombatState == CombatStates.Attacking)
                    {
                        MothyTackleDetectM();
                    }
                } else if(TypeOfEnemy == TypesOfEnemies.Battys)
                {
                    if(CurrCombatState == CombatStates.Attacking)
                    {
                        BattyTackleDetectM();
                    } else if(CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut)
                    {
                        BattyOtherTackleDetectM();
                    }
                }
                else if(TypeOfEnemy == TypesOfEnemies.PvtSalty)
                {
                    if(CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut)
                    {
                        PvtSaltyTackleAttackDetectM();
                    }
                } else if(TypeOfEnemy == TypesOfEnemies.ElDuro)
                {
                    if(CurrCombatState == CombatStates.MovingIn || CurrCombatState == CombatStates.MovingOut)
                    {
                        ElDuroRollAttackDetectM();
                    }
                }
            } else
            {
                if(TypeOfEnemy == TypesOfEnemies.ItzySpider)
                {
                    if (CurrCombatState == CombatStates.Friendly)
                    {
                        AttackingAll = false;
                        GeneralCombatStarter();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resolves ElDuro's rolling contact. A counter stuns the enemy and places it beside the
    /// player; otherwise damage lands only on a player who is ducking or grounded and not
    /// defending, and a defending player takes it on the shield.
    /// </summary>
    private void ElDuroRollAttackDetectM()
    {
        Explore_Movement MoveScripter = Player.GetComponent<Explore_Movement>();
        PlayerHeatlhScript HealthScripter = Player.GetComponent<PlayerHeatlhScript>();
        if(MoveScripter.Countering) 
        {
            BlowParticles.SetActive(false);
            Values[1].ParamValue = Time.time;
            // Stun window: Values[1] is now and Values[0] is the time the stun ends, for example
            // now 10 plus a random 1.5 gives 11.5.
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(StunTimes[0], StunTimes[1]);
            ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);
            // Places the enemy at the horizontal distance captured in Values[16] at first contact,
            // on the side it came from; with PlayerLeft, player x 2 and Values[16] 3, the enemy
            // goes to x 5.
            if(PlayerLeft)
            {
                transform.position = new Vector3(Player.transform.position.x + Values[16].ParamValue, transform.position.y, transform.position.z);
            } else
            {
                transform.position = new Vector3(Player.transform.position.x - Values[16].ParamValue, transform.position.y, transform.position.z);
            }
            Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
            CurrCombatState = CombatStates.Stunned;
        } else
        {
            int DamageTaken = Attacks[AttackNumber].Damage;
            if (!MoveScripter.Defending)
            {
                // AttackLimiter 0 means this roll has not hit yet; it is set to 1 after the hit so
                // further touches from the same roll do no damage.
                if (AttackLimiter == 0)
                {
                    if (MoveScripter.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking || MoveScripter.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded)
                    {
                        HealthScripter.CurrentHealth -= DamageTaken;
                        if(MoveScripter.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                        {
                            MoveScripter.Fight_States = Explore_Movement.Fighting_States.Hurting;
                            MoveScripter.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                        }
                        AttackLimiter = 1;
                    }
                    else
                    {
                        //None, for now
                    }
                }
            }
            else
            {
                // On the shield branch AttackLimiter stays as it is.
                ShieldDamagingM(DamageTaken);
            }
        }
    }

    /// <summary>
    /// Resolves a Batty bump while it moves in or out: a counter stuns it, otherwise a player who
    /// is not defending takes the attack's damage unless already in the Damaged state, and a
    /// defending player takes it on the shield.
    /// </summary>
    private void BattyOtherTackleDetectM()
    {
        bool EndTimer = false;
        Explore_Movement MoveScripter = Player.GetComponent<Explore_Movement>();
        PlayerHeatlhScript HealthScripter = Player.GetComponent<PlayerHeatlhScript>();
        if (MoveScripter.Countering)
        {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(StunTimes[0], StunTimes[1]);
            ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);
            Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
            CurrCombatState = CombatStates.Stunned;
        }
        else
        {
            if (!MoveScripter.Defending)
            {
                // This method does not read AttackLimiter; repeated contacts are kept from
                // stacking only by the player's Damaged state.
                if (MoveScripter.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                {
                    HealthScripter.CurrentHealth -= Attacks[AttackNumber].Damage;
                    if (MoveScripter.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                    {
                        MoveScripter.Fight_States = Explore_Movement.Fighting_States.Hurting;
                        MoveScripter.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                    }
                    AttackLimiter = 1;
                }
            }
            else
            {
                ShieldDamagingM(Attacks[AttackNumber].Damage);
                AttackLimiter = 1;
            }
        }
    }

    /// <summary>
    /// PvtSalty's version of the roll check, using slots from Values instead of the Attacks entry:
    /// Values[16] is the stamina regen passed on a counter and Values[12] is the damage.
    /// </summary>
    private void PvtSaltyTackleAttackDetectM()
    {
        Explore_Movement MoveScripter = Player.GetComponent<Explore_Movement>();
        PlayerHeatlhScript HealthScripter = Player.GetComponent<PlayerHeatlhScript>();
        if(MoveScripter.Countering)
        {
            BlowParticles.SetActive(false);
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(StunTimes[0], StunTimes[1]);
            ShieldCounterPartsM(Values[16].ParamValue);
            Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
            CurrCombatState = CombatStates.Stunned;
        } else
        {
            // Mathf.RoundToInt rounds to the nearest integer with halves going to the even number,
            // so 7.6 becomes 8 and 2.5 becomes 2.
            int DamageTaken = Mathf.RoundToInt(Values[12].ParamValue);
            if (!MoveScripter.Defending)
            {
                // Damage lands once per pass, and only on a player who is ducking or grounded.
                if (AttackLimiter == 0)
                {
                    if (MoveScripter.CurrBattleState == Explore_Movement.PlayerBattleStates.Ducking || MoveScripter.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded)
                    {
                        HealthScripter.CurrentHealth -= DamageTaken;
                        if(MoveScripter.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                        {
                            MoveScripter.Fight_States = Explore_Movement.Fighting_States.Hurting;
                            MoveScripter.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                        }
                        AttackLimiter = 1;
                    }
                    else
                    {
                        //None, for now
                    }
                }
            }
            else
            {
                ShieldDamagingM(DamageTaken);
            }
        }
    }

    /// <summary>
    /// Captures the party ghost's start positions once, after the player has left both the
    /// Selecting and Starting fight states, and picks Top or Bottom 50/50 (0 to 999 drawn, below
    /// 500 means Bottom).
    /// </summary>
    private void PartyGhostBattleSettingM()
    {
        if (!SettedPlayerStartPos)
        {
            Explore_Movement MoveScripter = Player.GetComponent<Explore_Movement>();
            if (MoveScripter.Fight_States != Explore_Movement.Fighting_States.Selecting && MoveScripter.Fight_States != Explore_Movement.Fighting_States.Starting)
            {
                PlayerStartCombatPos = Player.transform.position;
                CombatStartPos = transform.position;
                if (UnityEngine.Random.Range(0, 1000) < 500)
                {
                    CurrUpDowPos = UpperDownerPos.Bottom;
                }
                else
                {
                    CurrUpDowPos = UpperDownerPos.Top;
                }
                SettedPlayerStartPos = true;
            }
        }
    }

    /// <summary>
    /// Captures the Mothy's and the player's start positions once, as soon as the player is out of
    /// the Starting fight state.
    /// </summary>
    private void MothyBattleSettingM()
    {
        if (!SettedPlayerStartPos)
        {
            Explore_Movement MoveScripter = Player.GetComponent<Explore_Movement>();
            if (MoveScripter.Fight_States != Explore_Movement.Fighting_States.Starting)
            {
                PlayerStartCombatPos = Player.transform.position;
                CombatStartPos = transform.position;
                SettedPlayerStartPos = true;
            }
        }
    }
    /// <summary>
    /// Captures both positions at once with no state check, overwriting any earlier capture, and
    /// also turns off CanTalk.
    /// </summary>
    public void MothyBattleSetting2M()
    {
        Explore_Movement MoveScripter = Player.GetComponent<Explore_Movement>();
        {
            PlayerStartCombatPos = Player.transform.position;
            CombatStartPos = transform.position;
            CanTalk = false;
            SettedPlayerStartPos = true;
        }
    }

    /// <summary>
    /// Stores the straight-line distance between the enemy and the player at combat start in
    /// Values[2]; enemy at (0,0,0) and player at (3,4,0) give 5.
    /// </summary>
    private void SaltyBattleSetterM()
    {
        if(!SettedPlayerStartPos)
        {
            Explore_Movement MoveScripter = Player.GetComponent<Explore_Movement>();
            if(MoveScripter.Fight_States != Explore_Movement.Fighting_States.Starting)
            {
                PlayerStartCombatPos = Player.transform.position;
                Values[2].ParamValue = Vector3.Distance(transform.position, PlayerStartCombatPos);
                SettedPlayerStartPos = true;
            }
        }
    }

    /// <summary>
    /// Captures both start positions once and shifts them by Values[11] along the enemy's right
    /// axis, toward the enemy's side of the player when the player is on the left, otherwise the
    /// other way, so both move by the same amount and their gap is kept.
    /// </summary>
    private void ZompoBattleSetterM()
    {
        if (!SettedPlayerStartPos)
        {
            Explore_Movement MoveScripter = Player.GetComponent<Explore_Movement>();
            if (MoveScripter.Fight_States != Explore_Movement.Fighting_States.Starting)
            {
                PlayerStartCombatPos = Player.transform.position;
                CombatStartPos = transform.position;
                // Example with the right axis along world +x: enemy x 10, player x 6, Values[11] 2
                // gives enemy start 12 and player start 8.
                if(PlayerStartCombatPos.x < CombatStartPos.x)
                {
                    CombatStartPos += transform.right * Values[11].ParamValue;//The next values are the distances from it
                    PlayerStartCombatPos += transform.right * Values[11].ParamValue;
                } else
                {
                    CombatStartPos += -transform.right * Values[11].ParamValue;
                    PlayerStartCombatPos += -transform.right * Values[11].ParamValue;
                }
                SettedPlayerStartPos = true;
            }
        }
    }

    /// <summary>
    /// Captures the enemy's and the player's start positions once, after the player leaves the
    /// Starting fight state.
    /// </summary>
    private void BlowieBattleSetterM()
    {
        if(!SettedPlayerStartPos)
        {
            Explore_Movement MoveScripter = Player.GetComponent<Explore_Movement>();
            if(MoveScripter.Fight_States != Explore_Movement.Fighting_States.Starting)
            {
                PlayerStartCombatPos = Player.transform.position;
                CombatStartPos = transform.position;
                SettedPlayerStartPos = true;
            }
        }
    }

    /// <summary>
    /// Any non-Interacting enemy that collides with a Player-tagged object first does its type's
    /// setup, then always enters combat through GeneralCombatStarter; colliding with a Potion plays
    /// the pickup sound when Player is set and hides the potion.
    /// </summary>
    void OnCollisionEnter(Collision Enabler)
    {
        if (Enabler.gameObject.tag == "Player" && TypeOfEnemy != TypesOfEnemies.Interacting)
		{
            if(TypeOfEnemy == TypesOfEnemies.PartyGhost)
            {
                GhostCheckForHandyInCombat();
            }
            if(TypeOfEnemy == TypesOfEnemies.DavidBlowie)
            {
                // Stops every coroutine on this behaviour, including pending attack and charge
                // timers, before going Friendly.
                StopAllCoroutines();
                CurrCombatState = CombatStates.Friendly;
            }
            if(TypeOfEnemy == TypesOfEnemies.ItzySpider)
            {
                AttackingAll = false;
            }
            if(TypeOfEnemy == TypesOfEnemies.Mothys)
            {
                if (UnityEngine.Random.Range(0, 2000) < 1000)
                {
                    CurrUpDowPos = UpperDownerPos.Bottom;
                }
                else
                {
                    CurrUpDowPos = UpperDownerPos.Top;
                }
                if(CurrCombatState == CombatStates.Attacking)//If it's just attacking, it's a tackle
                {
                    MothyTackleDetectM();
                } else if(CurrCombatState == CombatStates.Friendly)//If it is friendly, it enters combat
                {
                    //Nothing, I can't enter twice
                }
            }
            if(TypeOfEnemy == TypesOfEnemies.AntRovers)
            {
                if (CurrCombatState == CombatStates.Friendly)
                {
                    CombatStartPos = transform.position;
                }
            }
            // Runs only once per enemy, because of the Kamikazeing latch, and only after the larva
            // has landed; Values[0] becomes the current time plus a random delay between Values[2]
            // and Values[3].
            if(TypeOfEnemy == TypesOfEnemies.Larvies && !Kamikazeing && GetComponent<LarviesFallingScript>().TouchDown)
            {
                Values[1].ParamValue = Time.time;//BigCurrTime
                Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[2].ParamValue, Values[3].ParamValue);//BigEndTime
                Values[6].ParamValue = 0;//KamikazeAnimLerp              
                CurrCombatState = CombatStates.Prepping;
                Kamikazeing = true;
            }
            if(TypeOfEnemy == TypesOfEnemies.PvtSalty)
            {
                if(CurrCombatState == CombatStates.Friendly)
                {
                    // Nothing because it is movement
                }
            }
            if(TypeOfEnemy == TypesOfEnemies.ElDuro)
            {
                // Only the horizontal gap counts, since y and z come from the enemy; enemy x 4 and
                // player x 1 store 3 in Values[16], which ElDuroRollAttackDetectM later uses to
                // place the enemy.
                Vector3 ComparerVec = new Vector3(Player.transform.position.x, transform.position.y, transform.position.z);
                Values[16].ParamValue = Vector3.Distance(transform.position, ComparerVec);
            }
            GeneralCombatStarter();
		}
        if(Enabler.gameObject.tag == "Potion")
        {
            if(Player != null)
                audio.PlayOneShot(Player.GetComponent<PotionHandlerScript>().PickUpSound);
            Enabler.gameObject.SetActive (false);
        }
	}
   
    /// <summary>
    /// Enters combat: sets InCombat, turns off the first BoxCollider, turns toward the player,
    /// lands any opening strike and ticks the drop timers once. If the player's x equals the
    /// enemy's, no facing animation plays.
    /// </summary>
    public void GeneralCombatStarter()
    {
		InCombat = true;

		((BoxCollider)GetComponent ("BoxCollider")).enabled = false;
		//Sprite stuff
		//Sprites are on the right
        if (CanChase)
        {
            //Chasing
            if (Player.transform.position.x < transform.position.x)
            {
                EnemyAnimator.Play(Anims[1].Text);
            }
            if (Player.transform.position.x > transform.position.x)
            {
                EnemyAnimator.Play(Anims[0].Text);
            }
        }
        if (Patrols)
        {
            MovementVector = Vector3.zero;
            if (Player.transform.position.x < transform.position.x)
            {
                EnemyAnimator.Play(Anims[1].Text);
            }
            if (Player.transform.position.x > transform.position.x)
            {
                EnemyAnimator.Play(Anims[0].Text);
            }
        }
        // An opening strike plays the attack animation and subtracts AttackPower from the player
        // right away, then AttackCompleteDelegate returns the enemy to its idle facing when the
        // clip ends.
        if (FirstAttack)
        {
            if (Player.transform.position.x < transform.position.x)
            {
                EnemyAnimator.Play(Anims[3].Text);
            }
            if (Player.transform.position.x > transform.position.x)
            {
                EnemyAnimator.Play(Anims[2].Text);
            }
            //Damage
			Player.GetComponent<PlayerHeatlhScript>().CurrentHealth = Player.GetComponent<PlayerHeatlhScript>().CurrentHealth - AttackPower;

            EnemyAnimator.AnimationCompleted = AttackCompleteDelegate;
        }
        //Timers for the potion, exp and item drop
        ExpTimer = ExpTimer - Time.deltaTime;
        ItemTimer = ItemTimer - Time.deltaTime;
        CashTimer = CashTimer - Time.deltaTime;
    }

    /// <summary>
    /// Spawns at most one shield per enemy: it runs only while Shielded and before SpawnedShield is
    /// set, and passes control to the method for the chosen ShieldMode.
    /// </summary>
    private void ShieldSpawnModesChecker()
    {
        if(Shielded && !SpawnedShield)
        {
            switch(ShieldMode)
            {
                case ShieldSpawnModes.AtStart:
                    AtStartShieldM();
                    break;
                case ShieldSpawnModes.OnAgro:
                    OnAgroShieldM();
                    break;
                case ShieldSpawnModes.WhenCritical:
                    WhenCriticalShieldM();
                    break;
            }
        }
    }

    /// <summary>
    /// Spawns the shield in combat once HP is above 0 and at most half of MaxHp.
    /// </summary>
    private void WhenCriticalShieldM()
    {
        if(InCombat)
        {
            if(HP > 0 && HP <= MaxHp/2)
            {
                SpawnTheShieldM();
            }
        }
    }

    /// <summary>
    /// Spawns the shield as soon as combat has started and the enemy is no longer Friendly.
    /// </summary>
    private void OnAgroShieldM()
    {
        if(InCombat)
        {
            if(CurrCombatState != CombatStates.Friendly)
            {
                SpawnTheShieldM();
            }
        }
    }

    /// <summary>
    /// Spawns the shield as soon as InCombat is set.
    /// </summary>
    private void AtStartShieldM()
    {
        if(InCombat)
        {
            SpawnTheShieldM();
        }
    }

    /// <summary>
    /// Places the shield 40% of the way from the enemy to the player, so enemy x 0 and player x 10
    /// put it at x 4, and links it back to this enemy before and after spawning.
    /// </summary>
    private void SpawnTheShieldM()
    {
        ShieldPrefab.GetComponent<ShieldScript>().Enemy = gameObject;
        ObjectPool.Spawn(ShieldPrefab, Vector3.Lerp(transform.position, Player.transform.position, 0.4f));
        // Looks up the spawned copy by its "(Clone)" name and sets its Enemy as well;
        // GameObject.Find returns a single active match.
        GameObject.Find(ShieldPrefab.name + "(Clone)").GetComponent<ShieldScript>().Enemy = gameObject;
        SpawnedShield = true;
    }

    /// <summary>
    /// After 3.8 seconds clears Blowing and, if the player is out of bounds, nudges the body 0.01
    /// units along its own right axis in the GoingRight direction.
    /// </summary>
    private IEnumerator WaitToBlowAgain()
    {
        yield return new WaitForSeconds(3.8f);
        Blowing = false;
        if(!PlayerInBounds)
        {
            if (GoingRight)
            {
                ((Transform)rigidbody.transform).Translate(Vector3.right * 0.01f);
            }
            else if (!GoingRight)
            {
                ((Transform)rigidbody.transform).Translate(Vector3.right * -0.01f);
            }
        }
    }
    /// <summary>
    /// Runs when an attack clip ends: returns to the idle animation facing the player, checking the
    /// left side first, and starts WaitToBlowAgain if a blow is in progress.
    /// </summary>
    private void AttackCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[1].Text);
        }
		else if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[0].Text);
        }

        if(Blowing)
        {
            StartCoroutine(WaitToBlowAgain());
        }
    }
    /// <summary>
    /// Runs when the charge wind-up clip ends: the charge animation (7 left, 6 right) replaces the
    /// idle one, the damage latch is armed, and ChargeTimer replaces any pending attack timer.
    /// </summary>
    private void ChargeInKindDelegate(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (PlayerLeft){EnemyAnimator.Play(Anims[1].Text);}
        else if (PlayerRight){EnemyAnimator.Play(Anims[0].Text);}
        
        AttackLimiter = 1;
        Charging = true;
        if(PlayerLeft) { EnemyAnimator.Play(Anims[7].Text); }
        if(PlayerRight) { EnemyAnimator.Play(Anims[6].Text); }
        StopCoroutine(AttackerRutine);
        AttackerRutine = ChargeTimer(ChargeTime);
        StartCoroutine(AttackerRutine);
        // Stays Prepping until ChargeTimer switches the state to Attacking.
        CurrCombatState = CombatStates.Prepping;
    }

    /// <summary>
    /// Resolves a Batty strike. A counter stuns it; otherwise the strike hits only if the player's
    /// battle state is one of the attack's AreasOfHit, which starts the blood-suck sequence, while
    /// a miss gives the player stamina, may swap sides and runs the end-of-attack check with the
    /// attack's stamina cost.
    /// </summary>
    private void BattyTackleDetectM()
    {
        bool EndTimer = false;
        Explore_Movement MoveScripter = Player.GetComponent<Explore_Movement>();
        if (MoveScripter.Countering)
        {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(StunTimes[0], StunTimes[1]);
            ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);
            Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
            CurrCombatState = CombatStates.Stunned;
        }
        else
        {
            // Stops at the first hit area that matches the player's current battle state; an empty
            // AreasOfHit always counts as a miss.
            for (int i = 0; i < Attacks[AttackNumber].AreasOfHit.Length; i++)
            {
                if (MoveScripter.CurrBattleState == Attacks[AttackNumber].AreasOfHit[i])
                {
                    EndTimer = true;
                    break;
                }
            }
            if (!EndTimer)
            {
                AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                if (UnityEngine.Random.Range(0, 3000) < 1500)
                {
                    PlayerLeft = !PlayerLeft;
                    PlayerRight = !PlayerRight;
                }
                BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);

            }
            else
            {
                
                //Sierpe effects
                MoveScripter.MakeBloodSuckM();
                CurrCombatState = CombatStates.OtherAttacking;
            }
        }
    }

    /// <summary>
    /// Resolves a Mothy tackle. A counter stuns it; otherwise a player who is not defending is hit
    /// if the battle state matches a hit area, a defending player takes the damage on the shield,
    /// and every non-counter path ends in Responding.
    /// </summary>
    private void MothyTackleDetectM()
    {
        bool EndTimer = false;
        Explore_Movement MoveScripter = Player.GetComponent<Explore_Movement>();
        if (Player.GetComponent<Explore_Movement>().Countering)
        {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(StunTimes[0], StunTimes[1]);
            // The counter and miss paths read StaminaRegenOnMiss from Attacks[0], not from
            // Attacks[AttackNumber].
            ShieldCounterPartsM(Attacks[0].StaminaRegenOnMiss);
            Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
            CurrCombatState = CombatStates.Stunned;
        }
        else
        {
            if (!Player.GetComponent<Explore_Movement>().Defending)
            {
                for (int i = 0; i < Attacks[AttackNumber].AreasOfHit.Length; i++)
                {
                    if (MoveScripter.CurrBattleState == Attacks[AttackNumber].AreasOfHit[i] && !EndTimer && AttackLimiter == 0)
                    {
                        AttackLimiter = 1;
                        PlayerHeatlhScript HealthScripter = Player.GetComponent<PlayerHeatlhScript>();
                        HealthScripter.CurrentHealth -= Attacks[AttackNumber].Damage;
                        // Status effects apply only when the attack's AttackType has a non-zero
                        // value; Random.Range(0, 100) gives 0 to 99, and with StatusChance 30 the
                        // values 0 to 30 pass, which is 31 of 100.
                        if((int)Attacks[AttackNumber].AttackType != 0)
                        {
                            if(UnityEngine.Random.Range(0, 100) <= Attacks[AttackNumber].StatusChance)
                            {
                                HealthScripter.CurrStatus = Attacks[AttackNumber].AttackType;
                            }
                        }
                        if(MoveScripter.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                        {
                            MoveScripter.Fight_States = Explore_Movement.Fighting_States.Hurting;
                            MoveScripter.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                        }
                        EndTimer = true;
                        break;
                    }
                }
                // A miss swaps sides with a 50% chance; a hit always swaps sides.
                if (!EndTimer)
                {
                    AttackMissPlayerStaminaRegenM(Attacks[0].StaminaRegenOnMiss);
                    if (UnityEngine.Random.Range(0, 3000) < 1500)
                    {
                        PlayerLeft = !PlayerLeft;
                        PlayerRight = !PlayerRight;
                    }
                }
                else
                {
                    PlayerLeft = !PlayerLeft;
                    PlayerRight = !PlayerRight;
                }
            }
            else
            {
                ShieldDamagingM(Attacks[AttackNumber].Damage);
                if (UnityEngine.Random.Range(0, 3000) < 1500)
                {
                    PlayerLeft = !PlayerLeft;
                    PlayerRight = !PlayerRight;
                }
            }
            CurrCombatState = CombatStates.Responding;
        }
    }
    /// <summary>
    /// Runs when an attack clip ends. With attacks defined and stamina used up, it cancels both
    /// timers and starts StunnerWaiter in the Tired state; otherwise, including when Attacks is
    /// empty, it returns to idle, resets the damage latch and restarts AttackWaitingTimer.
    /// </summary>
    private void AttackInKindDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
    {
        if (Attacks.Count > 0)
        {
            if (CurrStamina <= 0)
            {
                if (PlayerLeft) { EnemyAnimator.Play(Anims[13].Text); }
                else if (PlayerRight) { EnemyAnimator.Play(Anims[12].Text); }                
                AttackLimiter = 0;
                CurrCombatState = CombatStates.Tired;
                // Stopping the old stun and attack routines first keeps only the new tired timer
                // in control of the state.
                StopCoroutine(StunnerRutine);
                StunnerRutine = StunnerWaiter();
                StopCoroutine(AttackerRutine);
                CurrCombatState = CombatStates.Tired;
                StartCoroutine(StunnerRutine);
            }
            else
            {
                if (PlayerLeft) { EnemyAnimator.Play(Anims[1].Text); }
                else if (PlayerRight) { EnemyAnimator.Play(Anims[0].Text); }
                AttackLimiter = 0;
                StopCoroutine(AttackerRutine);
                //so it isn't too abrupt
                AttackerRutine = AttackWaitingTimer();
                StartCoroutine(AttackerRutine);
                CurrCombatState = CombatStates.Prepping;
            }

        }
        else
        {
            if (PlayerLeft) { EnemyAnimator.Play(Anims[1].Text); }
            else if (PlayerRight) { EnemyAnimator.Play(Anims[0].Text); }
            AttackLimiter = 0;
            StopCoroutine(AttackerRutine);
            //so it isn't too abrupt
            AttackerRutine = AttackWaitingTimer();
            StartCoroutine(AttackerRutine);
            CurrCombatState = CombatStates.Prepping;
        }
    }

    /// <summary>
    /// Waits a random time between AttackTimes[0] and AttackTimes[1], switches to Hinting, and
    /// picks the next attack.
    /// </summary>
    private IEnumerator AttackWaitingTimer()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(AttackTimes[0],AttackTimes[1]));
		CurrCombatState = CombatStates.Hinting;

        if (Attacks.Count > 0)
        {
            // Integer Random.Range excludes the upper bound, so with 3 attacks AttackNumber is 0,
            // 1 or 2.
            AttackNumber = UnityEngine.Random.Range(0, Attacks.Count);

            if (PlayerLeft)
            {
                EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
            }
            else if (PlayerRight)
            {
                EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimRight);
            }
            // Plays the chosen attack's hint sound; the player can read which attack is coming
            // from it and from the pre-attack animation.
            Trackington.PlayOneShotOnSecondary(Attacks[AttackNumber].HintSound, 0.9f);
        }
        else
        {
            // With no Attacks defined, the generic hint animations are used instead (9 left, 8
            // right), and no AttackNumber is drawn.
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[9].Text);
            }
            else if (PlayerRight)
            {
                EnemyAnimator.Play(Anims[8].Text);
            }
        }
    }
}
