/*
 * Moves a pooled projectile from launch to impact and fade. Each OnEnable resets it, aims it
 * relative to the player either horizontally or straight at the player, and starts a LifeTime
 * timer. While Flying, Update keeps its velocity set. When the timer runs out or the projectile
 * hits something, KillTheFistM switches it to Fading, which dims and slows it until FadeTime
 * passes and it returns to ObjectPool. WhatHits chooses whether the player or enemies take damage,
 * and SolidProjectile chooses whether hits come through trigger or collision callbacks.
 */
using UnityEngine;


public class NewGhostFistFabScr : MonoBehaviour
{
    public GameObject Shooter;

    public string FlyingAnim;
    public string ImpactAnim;

	public bool SpriteLooksRight;

    public bool InFrontOfPlayer;
    public bool SolidProjectile;

    public bool Pushes;
    public float ImpactForce;

    public bool DiesOnImpact;

    public int Damage;
    public float LifeTime;
    public float FadeTime;

    private Vector3 DirectionVector;

    public float StartSpeed;

    private float StartTimeHolder;
    private float MaxTimeHolder;


    public AudioClip SpawnSound;
    public AudioClip TravelSound;
    public AudioClip ImpactSound;


    public enum Staters { Flying, Fading }
    public enum TargetStates { LinealGhostFist, RadialGhostFist }
    public enum SolidTypes { Bouncer, OnlyPlayer, Anything }
    public enum CollDetectors { HitsPlayer, HitsEnemy }
    public enum Directions { GoingLeft, GoingRight }

    public Staters CurrState;
    public TargetStates ProjectileTarget;
    public SolidTypes TypeOfSolid;

    public CollDetectors WhatHits;
    public Directions CurrDir;

    public PlayerHeatlhScript.Statuses TypeOfHit;
    /// <summary>
    /// Compared with Random.Range(0, 100) when a hit lands on the player; see PlayerDamageMethod.
    /// </summary>
    public int StatusChance;

    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;

    private GameObject PlayerS;
    private Explore_Movement Explorer;

    /// <summary>
    /// Set by a player hit, a shield hit or the stamina reward; once set, the stamina reward is not
    /// given.
    /// </summary>
    private bool Hitted;


    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// Battle states the player can be hit in; the starter methods rebuild it on each launch.
    /// </summary>
    public Explore_Movement.PlayerBattleStates[] AreasOfHit;
    private bool SettedHit;

    /// <summary>
    /// Height above the player's position that divides low lineal fists from high ones.
    /// </summary>
    public float GroundedDetectOffset;
    public float StaminaRegen;

    private void OnTriggerEnter(Collider Detektor)
    {
        switch (WhatHits)
        {
            case CollDetectors.HitsPlayer:
                if (Detektor.gameObject.tag == "Player")
                {
                    ImpactPlayerM(Detektor.gameObject, transform, DiesOnImpact);
                }
            break;

            case CollDetectors.HitsEnemy:
                if (Detektor.gameObject.tag == "Enemy")
                {
                    EnemyDamageMethod(Detektor.gameObject, transform, DiesOnImpact);
                }
            break;

            default:

            break;

        }
    }

    private void OnCollisionEnter(Collision Detektor)
    {
        switch (WhatHits)
        {
            case CollDetectors.HitsPlayer:
                if (Detektor.gameObject.tag == "Player")
                {
                    ImpactPlayerM(Detektor.gameObject, transform, DiesOnImpact);
                }
                else
                {
                    OtherImpact(DiesOnImpact);
                }
            break;

            case CollDetectors.HitsEnemy:
                if (Detektor.gameObject.tag == "Enemy")
                {
                    EnemyDamageMethod(Detektor.gameObject, transform, DiesOnImpact);
                }
                else
                {
                    OtherImpact(DiesOnImpact);
                }
            break;

            default:

            break;

        }
    }



    private void OnEnable()
    {
        // Components and the player are looked up on the first enable only; later reuses from the
        // pool keep them.
        if (Explorer == null)
        {
            Spritter = GetComponent<tk2dSprite>();
            Minator = GetComponent<tk2dSpriteAnimator>();

            Trackingtong.PlayerFindingMethod2(ref PlayerS);

            Explorer = PlayerS.GetComponent<Explore_Movement>();
        }
        InitializerM();
    }

    private void InitializerM()
    {
        Hitted = false;
        SettedHit = false;
        // Re-enabled because KillTheFistM turns the collider off before the object goes back to
        // the pool.
        this.collider.enabled = true;
        CurrState = Staters.Flying;
        Spritter.color = new Color(Color.white.r, Color.white.g, Color.white.b, 1);

        // Solid projectiles report through OnCollisionEnter, the others through OnTriggerEnter.
        if (SolidProjectile)
        {
            if (this.collider.isTrigger)
            {
                this.collider.isTrigger = false;
            }
        }
        else
        {
            if (!this.collider.isTrigger)
            {
                this.collider.isTrigger = true;
            }
        }
		
        // Shooter is always the player here, so both the direction below and the aim use the
        // player's position.
        Shooter = PlayerS;

        if (transform.position.x >= Shooter.transform.position.x)
        {
            CurrDir = Directions.GoingLeft;
        }
        else
        {
            CurrDir = Directions.GoingRight;
        }

        DirectionSetterM(Shooter);
    }

    private void Update()
    {
        switch (CurrState)
        {
            case Staters.Flying:
                FlyingM();
            break;

            case Staters.Fading:
                FadingM();
            break;

            default:

            break;
        }
    }

    private void FadingM()
    {
        // Fade progress over FadeTime: with FadeTime 0.5, at 0.25 s the alpha is 0.5 and the speed
        // is half of StartSpeed.
        float LerpVal = Mathf.InverseLerp(StartTimeHolder, MaxTimeHolder, Time.time);
        Spritter.color = new Color(Color.white.r, Color.white.g, Color.white.b, Mathf.Lerp(1, 0, LerpVal));
        rigidbody.velocity = DirectionVector * (Mathf.Lerp(StartSpeed, 0, LerpVal));

        if (Time.time > MaxTimeHolder)
        {
            // Goes back to the pool; the next spawn runs OnEnable again.
            ObjectPool.Recycle<Transform>(transform);
        }
    }

    private void AttackMissPlayerStaminaRegenM()
    {
        if(!Hitted)
        {
            PlayerS.GetComponent<PlayerStaminaManagerScr>().MakeChunkAddingM(StaminaRegen);

            Hitted = true;
        }
    }

    private void FlyingM()
    {
        AreaDetectM();

        StaminaYieldM();

        // Rewritten each frame so the fist keeps a constant speed along DirectionVector.
        rigidbody.velocity = DirectionVector * StartSpeed;

        if (Time.time > MaxTimeHolder)
        {
            KillTheFistM();
        }
    }

    private void StaminaYieldM()
    {
        if (!Hitted)
        {
            switch (CurrDir)
            {
                case Directions.GoingLeft:
                    // Counts as a miss only once the fist lies fully past the player: going left,
                    // its right edge must be left of the player's left edge.
                    if (this.collider.bounds.max.x < PlayerS.collider.bounds.min.x)
                    {
                        AttackMissPlayerStaminaRegenM();
                    }
                break;

                case Directions.GoingRight:
                    if (this.collider.bounds.min.x > PlayerS.collider.bounds.max.x)
                    {
                        AttackMissPlayerStaminaRegenM();
                    }
                break;

                default:

                break;

            }
        }
    }

    private void AreaDetectM()
    {
        if (ProjectileTarget == TargetStates.LinealGhostFist)
        {
            // Lineal fists re-pick the hit areas each frame while the player is Grounded; radial
            // fists set SettedHit and keep their fixed areas.
            if (!SettedHit)
            {
                if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Grounded)
                {
                    // A fist at or below the player's y plus the offset hits Ducking and Grounded,
                    // so only Airborne avoids it; a higher fist hits Airborne and Grounded, so
                    // Ducking avoids it.
                    if (transform.position.y <= PlayerS.transform.position.y + GroundedDetectOffset)
                    {
                        AreasOfHit[0] = Explore_Movement.PlayerBattleStates.Ducking;
                        AreasOfHit[1] = Explore_Movement.PlayerBattleStates.Grounded;
                    }
                    else
                    {
                        AreasOfHit[0] = Explore_Movement.PlayerBattleStates.Airborne;
                        AreasOfHit[1] = Explore_Movement.PlayerBattleStates.Grounded;
                    }
                }
            }
        }
    }

    private void ImpactPlayerM(GameObject PlayerObjt, Transform ObjtTrans, bool Dies)
    {
        Explore_Movement PlayerExplorer = PlayerObjt.GetComponent<Explore_Movement>();

        // Player contact counts only while the player is Fighting; otherwise nothing happens and
        // the fist keeps flying.
        if (PlayerExplorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            // A defending player takes the hit on the shield, whose durability drops by Damage,
            // and the fist ends.
            if (PlayerExplorer.Defending)
            {
                if (PlayerExplorer.Countering)
                {
                    ShieldDamageM(PlayerObjt, ObjtTrans, Dies);
                }
                else
                {
                    ShieldDamageM(PlayerObjt, ObjtTrans, Dies);
                }
            }
            else
            {
                PlayerDamageMethod(PlayerObjt, ObjtTrans, Dies);
            }
        }
    }

    private void ShieldDamageM(GameObject PlayerS, Transform ObjectTransform, bool ProjectileDies)
    {
        Hitted = true;

        PlayerShieldScr PlayerShieldScript = Explorer.PlayerShield.GetComponent<PlayerShieldScr>();

        PlayerShieldScript.ShieldDuability -= Damage;

        KillTheFistM();
    }

    private void PlayerDamageMethod(GameObject PlayerS, Transform ObjectTransform, bool ProjectileDies)
    {
        for (int i = 0; i < AreasOfHit.Length; i++)
        {
            // Damage applies only when the player's current battle state is listed; otherwise the
            // fist keeps flying.
            if (Explorer.CurrBattleState == AreasOfHit[i])
            {
                Hitted = true;
                PlayerHeatlhScript HealthScript = PlayerS.GetComponent<PlayerHeatlhScript>();

                int RandTranser;
                RandTranser = Random.Range(0, 100);

                // Random.Range(0, 100) yields 0 to 99, so StatusChance 25 matches 26 values, a 26%
                // chance, and 0 still gives 1%.
                if (RandTranser <= StatusChance)
                {
                    Trackingtong.GivePlayerStatus(TypeOfHit);
                }

                HealthScript.CurrentHealth -= Damage;

                if (Pushes)
                {
                    // XOR clears the X and Y position bits from FreezeAll, leaving the player free
                    // in X and Y while Z and all rotation stay frozen.
                    PlayerS.rigidbody.constraints = RigidbodyConstraints.FreezeAll ^ RigidbodyConstraints.FreezePositionX ^ RigidbodyConstraints.FreezePositionY;

                    PlayerS.rigidbody.velocity = Vector3.zero;

                    Explore_Movement.Player_States GoneWrong = Explorer.Over_State;

                    Explorer.Over_State = Explore_Movement.Player_States.Tossed;

                    // The push points from the fist to the player and is not normalized, so it
                    // grows with their distance.
                    PlayerS.rigidbody.AddForce((PlayerS.transform.position - ObjectTransform.position) * ImpactForce, ForceMode.Impulse);
                }
                else
                {
                    // Skips the hurt transition if the player is already Damaged.
                    if(Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                    {
                        Explorer.Fight_States = Explore_Movement.Fighting_States.Hurting;
                        Explorer.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                    }
                }

                KillTheFistM();
                // Stops after the first matching state so one contact deals damage only once.
                break;
            }

        }

    }

    private void EnemyDamageMethod(GameObject EnemyInside, Transform ObjectTransform, bool ProjectileDies)
    {

        EnemyHealthPointsScript EnemyHPScript = EnemyInside.GetComponent<EnemyHealthPointsScript>();
        int RandTranser = Random.Range(0, 100);
        // Enemies lose Damage HP with no hit-area check.
        EnemyHPScript.HP -= Damage;

		Trackingtong.PlayOneShotOnSpecific(this.audio, ImpactSound);

        KillTheFistM();

    }


    private void KillTheFistM()
    {
        Trackingtong.PlayOneShotOnSpecific(this.audio, ImpactSound);

        // The collider goes off so the fist cannot register more impacts while fading.
        this.collider.enabled = false;

        // An empty clip name skips the animation.
        if (ImpactAnim != string.Empty)
        {
            Minator.Play(ImpactAnim);
        }

        StartTimeHolder = Time.time;
        MaxTimeHolder = StartTimeHolder + FadeTime;

        CurrState = Staters.Fading;
    }

    private void OtherImpact(bool ProjectileDies)
    {
        KillTheFistM();
    }

    private void DirectionSetterM(GameObject TargetObjt)
    {
        Vector3 PlayerTransform = TargetObjt.transform.position;

        if (FlyingAnim != string.Empty)
        {
            Minator.Play(FlyingAnim);
        }

        if (!InFrontOfPlayer)
        {
            // The 0.001 z offset places the fist just behind the player (larger z) or, with
            // InFrontOfPlayer, just in front (smaller z).
            transform.position = new Vector3(transform.position.x, transform.position.y, PlayerTransform.z + 0.0010f);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, PlayerTransform.z - 0.0010f);
        }


        switch (ProjectileTarget)
        {
            case TargetStates.LinealGhostFist:
                LinealFistStarter(TargetObjt);
            break;

            case TargetStates.RadialGhostFist:
                RadialFistStarter(TargetObjt);
            break;

            default:

            break;


        }

        // The LifeTime timer starts here, so re-aiming also restarts it.
        StartTimeHolder = Time.time;
        MaxTimeHolder = StartTimeHolder + LifeTime;
    }

    private void LinealFistStarter(GameObject TargetObjt)
    {
        transform.rotation = Quaternion.Euler(Vector3.zero);

		// Two entries, filled in each frame by AreaDetectM.
		AreasOfHit = new Explore_Movement.PlayerBattleStates[2];

        // A target to the left sends the fist along −right unflipped; otherwise it moves right
        // with FlipX set, and at equal x it also moves right.
        if (transform.position.x > TargetObjt.transform.position.x)
        {
            Spritter.FlipX = false;
            Spritter.FlipY = false;

            DirectionVector = -transform.right;
        }
        else
        {
            Spritter.FlipX = true;
            Spritter.FlipY = false;

            DirectionVector = transform.right;
        }
    }

    private void DeflectingM()
    {
        // Switches the fist to damaging enemies and re-aims it at Shooter with a fresh lifetime.
        WhatHits = CollDetectors.HitsEnemy;

        DirectionSetterM(Shooter);
    }

    private void RadialFistStarter(GameObject TargetObjt)
    {
        bool StaticCheckerSpriteLooksRight = true;

        AreasOfHit = new Explore_Movement.PlayerBattleStates[3];

        AreasOfHit[0] = Explore_Movement.PlayerBattleStates.Airborne;
        AreasOfHit[1] = Explore_Movement.PlayerBattleStates.Grounded;
        AreasOfHit[2] = Explore_Movement.PlayerBattleStates.Ducking;

        Vector3 PlayerTransform = TargetObjt.transform.position;

        float deltaX, deltaY, angle;

        deltaX = TargetObjt.transform.position.x - transform.position.x;
        deltaY = TargetObjt.transform.position.y - transform.position.y;

        // Angle mapped into [0, 360): a target up-left (dx −1, dy 1) gives 135°, and one straight
        // below gives −90°, stored as 270°.
        angle = Mathf.Atan2(deltaY, deltaX) * Mathf.Rad2Deg;
        if (angle < 0f)
        {
            angle += 360f;
        }
        transform.rotation = Quaternion.Euler(0, 0, angle);

        bool SpriteLooksRightIsIt;

        SpriteLooksRightIsIt = SpriteLooksRight;

        Spritter.FlipX = false;
        Spritter.FlipY = false;

        // For art facing left, FlipX is always set, plus FlipY between 90° and 270°; for art
        // facing right, only FlipY in that range, so the rotated sprite is never drawn upside
        // down.
        if (SpriteLooksRightIsIt == false)
        {
            if (angle >= 0f && angle < 90f)
            {
                Spritter.FlipX = true;
            }
            else if (angle >= 90f && angle < 180f)
            {
                Spritter.FlipX = true;
                Spritter.FlipY = true;
            }
            else if (angle >= 180f && angle < 270f)
            {
                Spritter.FlipX = true;
                Spritter.FlipY = true;
            }
            else if (angle >= 270f && angle < 360f)
            {
                Spritter.FlipX = true;
            }
        }
        else if (SpriteLooksRightIsIt == StaticCheckerSpriteLooksRight)
        {
            if (angle >= 0f && angle < 90f)
            {
   
            }
            else if (angle >= 90f && angle < 180f)
            {
                Spritter.FlipY = true;
            }
            else if (angle >= 180f && angle < 270f)
            {
                Spritter.FlipY = true;
            }
            else if (angle >= 270f && angle < 360f)
            {

            }

        }


        // Points from the fist to the target in the XY plane, since the fist's own z replaces the
        // target's; normalized so StartSpeed is the speed in units per second.
        DirectionVector = new Vector3(PlayerTransform.x, PlayerTransform.y, transform.position.z) - transform.position;

        DirectionVector = DirectionVector.normalized;

        SettedHit = true;
    }

}
