/*
 * Handles part of the player's per-frame behaviour: losing ground contact, one-time setup,
 * combat-ability flags, physics-step movement, ending battles and stick dead-zone checks. Start
 * caches components, creates object pools and calls CombatUseRefreshM to load the ability flags
 * from PlayerPrefs. FixedUpdate reruns that refresh whenever ActivateAll is set, then writes
 * movement unless the overall state blocks it. The methods share state through Over_State,
 * Exp_State, Fight_States, CurrBattleState, TouchedEnemy, the input axes and the Values tuning
 * table.
 */
using UnityEngine;

public partial class Explore_Movement : MonoBehaviour
{
    void OnCollisionExit(Collision JumperDetector)
    {
        // Leaving any of the four surface tags while exploring and grounded switches to Airborne
        // at once; it does not check whether another surface is still touching.
        if (JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" ||
            JumperDetector.gameObject.tag == "BackPlane" || JumperDetector.gameObject.tag == "BackPlatform")
            if (Over_State == Player_States.Exploring && Exp_State == Exploring_States.Grounded)
            {
                Exp_State = Exploring_States.Airborne;

            }

		// While swimming, leaving one of the same surfaces keeps the swimming state and only
		// clears WaterBottom.
		if (JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" ||
			JumperDetector.gameObject.tag == "BackPlane" || JumperDetector.gameObject.tag == "BackPlatform")
			if (Over_State == Player_States.Exploring && Exp_State == Exploring_States.Swinming) {
				Exp_State = Exploring_States.Swinming;
				WaterBottom = false;
			}
    }


    void Start()
    {
        // Both factors scale the magnitude of world gravity by tuned values; with gravity.y of
        // -9.81 and a value of 2, the result is 19.62.
        JumpReductor = -Physics.gravity.y * Values[59].ParamValue;
        AvityMult = -Physics.gravity.y * Values[60].ParamValue;


        LeftDust.GetComponent<tk2dSpriteAnimator>().Play();
        RightDust.GetComponent<tk2dSpriteAnimator>().Play();

        // Each prefab field gets a pool only when it is assigned, so unset effect slots are
        // skipped and cause no error here.
        CreatePoolIfNoNullM(ref LeftDuster);
        CreatePoolIfNoNullM(ref RightDuster);
        CreatePoolIfNoNullM(ref LeftSnower);
        CreatePoolIfNoNullM(ref RightSnower);
        CreatePoolIfNoNullM(ref LeftSander);
        CreatePoolIfNoNullM(ref RightSander);
        CreatePoolIfNoNullM(ref MissObjt);
        CreatePoolIfNoNullM(ref HealingParticles);
        CreatePoolIfNoNullM(ref BurstStartFab);
        CreatePoolIfNoNullM(ref BurstParticlesFab);

        // Needs an object named "Main Camera" with a Character_Follow component in the scene;
        // otherwise GetComponent is called on null and Start throws.
        CameraMan = GameObject.Find("Main Camera").GetComponent<Character_Follow>();

        //Check Collider Position
        colliderpos = GetComponent<CapsuleCollider>().height;

        Spritter = GetComponent<tk2dSprite>();
        Animatrix = GetComponent<tk2dSpriteAnimator>();

        // Gamestarter is optional; the battle HUD reset below runs only when it is found.
        if (GameObject.Find("Gamestarter") != null)
            Starter = GameObject.Find("Gamestarter").GetComponent<GameStarterScript>();

        PInventory = GetComponent<PlayerInventory>();
        ElizabethTalks = GetComponent<PlayerDialogHolder>();
        Lifer = GetComponent<PlayerHeatlhScript>();

        DoGroundChecks = true;

        if (Starter != null)
        {
            Battle_HUD.SetActive(false);

            Fight_States = Fighting_States.Selecting;
            Battle_HUD_Select = Battle_HUD_Objects.Attack;

            Battle_Attack_HUD.SetActive(false);

            Attack_HUD_Select = Attack_HUD_Objects.Sword;

            EnemyLeft = false;
            EnemyRight = false;
            TouchedEnemy = null;
            Jump_Enabler = true;
        }


        // Rumble is stopped first, then enabled only when the stored preference is exactly 1; a
        // missing key reads as 0, so vibration is off by default.
        VibrationOn = false;
        RumbleController(false, 0f);

        if (PlayerPrefs.GetInt("ControllerVib") == 1)
            VibrationOn = true;



        OnRamp = false;

        Coll = GetComponent<CapsuleCollider>();

        Shielder = PlayerShield.GetComponent<PlayerShieldScr>();

        LightComp = LightObject.GetComponent<Light>();

        SparksParticles = SparksEffect.GetComponent<ParticleSystem>();

        SparkEffectLight = SparksEffect.GetComponent<Light>();



        WaterRestrict = true;

        CombatUseRefreshM();


        Notes1Particles = Notes1Objt.GetComponent<ParticleSystem>();
        Notes2Particles = Notes2Objt.GetComponent<ParticleSystem>();

        CreatePoolIfNoNullM(ref RushSlashFab);
        CreatePoolIfNoNullM(ref SlingStones);
        CreatePoolIfNoNullM(ref BribeCoins);

        MovementVector.y = 0f;
    }

    /// <summary>
    /// The parameter is a ref Component, so every field passed here must be declared as Component.
    /// </summary>
    void CreatePoolIfNoNullM(ref Component ToCreate)
    {
        if (ToCreate != null)
            ObjectPool.CreatePool(ToCreate);
    }

    /// <summary>
    /// When ActivateAll is set, all ten abilities flip together based on the Burst preference: if
    /// it is 1 they all become 0, otherwise they all become 1. ActivateAll is then cleared so the
    /// flip runs only once. Afterwards each preference is copied into its bool, and any value other
    /// than 1, including a missing key, gives false.
    /// </summary>
    public void CombatUseRefreshM()
    {
        if (ActivateAll)
        {
            if (PlayerPrefs.GetInt("CanUseBurst") == 1)
            {
                PlayerPrefs.SetInt("CanUseSword", 0);
                PlayerPrefs.SetInt("CanUseJump", 0);
                PlayerPrefs.SetInt("CanUseDuck", 0);
                PlayerPrefs.SetInt("CanUseTalk", 0);
                PlayerPrefs.SetInt("CanUsePotion", 0);
                PlayerPrefs.SetInt("CanUseBribe", 0);
                PlayerPrefs.SetInt("CanUseSling", 0);
                PlayerPrefs.SetInt("CanUseShield", 0);
                PlayerPrefs.SetInt("CanUseHammer", 0);
                PlayerPrefs.SetInt("CanUseBurst", 0);
            }
            else
            {
                PlayerPrefs.SetInt("CanUseSword", 1);
                PlayerPrefs.SetInt("CanUseJump", 1);
                PlayerPrefs.SetInt("CanUseDuck", 1);
                PlayerPrefs.SetInt("CanUseTalk", 1);
                PlayerPrefs.SetInt("CanUsePotion", 1);
                PlayerPrefs.SetInt("CanUseBribe", 1);
                PlayerPrefs.SetInt("CanUseSling", 1);
                PlayerPrefs.SetInt("CanUseShield", 1);
                PlayerPrefs.SetInt("CanUseHammer", 1);
                PlayerPrefs.SetInt("CanUseBurst", 1);
            }

            ActivateAll = false;
        }

        if (PlayerPrefs.GetInt("CanUseSword") == 1)
            CanSwordUse = true;
        else
            CanSwordUse = false;

        if (PlayerPrefs.GetInt("CanUseJump") == 1)
            CanJumpUse = true;
        else
            CanJumpUse = false;

        if (PlayerPrefs.GetInt("CanUseDuck") == 1)
            CanDuckUse = true;
        else
            CanDuckUse = false;

        if (PlayerPrefs.GetInt("CanUseTalk") == 1)
            CanTalkUse = true;
        else
            CanTalkUse = false;

        if (PlayerPrefs.GetInt("CanUsePotion") == 1)
            CanPotionUse = true;
        else
            CanPotionUse = false;

        if (PlayerPrefs.GetInt("CanUseBribe") == 1)
            CanBribeUse = true;
        else
            CanBribeUse = false;

        if (PlayerPrefs.GetInt("CanUseSling") == 1)
            CanSlingUse = true;
        else
            CanSlingUse = false;

        if (PlayerPrefs.GetInt("CanUseShield") == 1)
            CanShieldUse = true;
        else
            CanShieldUse = false;

        if (PlayerPrefs.GetInt("CanUseHammer") == 1)
            CanHammerUse = true;
        else
            CanHammerUse = false;

        if (PlayerPrefs.GetInt("CanUseBurst") == 1)
            CanBurstUse = true;
        else
            CanBurstUse = false;
    }


    void FixedUpdate()
    {
       


        // Lets other code request an ability flip by setting ActivateAll; it is handled on the
        // next physics step.
        if (ActivateAll)
            CombatUseRefreshM();
                

        // In these six states movement is skipped, so this script does not overwrite the rigidbody
        // velocity and whatever else sets it stays in effect.
        if (Over_State != Player_States.Tossed &&
            Over_State != Player_States.Spawning&&
            Over_State != Player_States.Other&&
            Over_State != Player_States.FacePlanting&&
            Over_State !=Player_States.Teleporting&&
            Over_State !=Player_States.LavaBoardingDamage)
        {
            MoveMentVectModderM();
        }
        else
        {
            
        }
    }

    /// <summary>
    /// Hides the beat multiplier numbers, and only while the battle HUD is active.
    /// </summary>
    void DeactivateNumbers()
    {
        if (Battle_HUD.activeInHierarchy)
        {
            foreach (GameObject NumBeats in BeatMultNumbers)
                if (NumBeats.activeInHierarchy)
                    NumBeats.SetActive(false);
        }
    }


    void MoveMentVectModderM()
    {
        // In 2D mode the full velocity, vertical part included, is replaced every physics step, so
        // falling and jumping must be carried in MovementVector.y.
        if (Moving3D)
            TestMove3D();
        else
            rigidbody.velocity = MovementVector;
    }

    /// <summary>
    /// Ends an attack when there is no enemy, the enemy is farther than 5 units away (6 units ends
    /// it, 5 does not), or its HP is 0 or below. During burst mode only EndBurstModeM is called,
    /// and the other battle states are left as they are.
    /// </summary>
    void BattleEndCheckM()
    {
        if (Fight_States == Fighting_States.Attacking)
        {
            if (TouchedEnemy != null)
            {
                if (Vector3.Distance(transform.position, TouchedEnemy.transform.position) > 5f)
                {
                    if (CurrBattleState == PlayerBattleStates.Bursting)
                        EndBurstModeM();
                    else
                        BattleEnderM();
                }
                else
                {
                    // An enemy without EnemyHealthPointsScript can only end the battle by
                    // distance.
                    if (TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
                    {
                        EnemyHealthPointsScript ReferredEHPS = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();




                        if (ReferredEHPS.HP <= 0)
                        {
                            if (CurrBattleState == PlayerBattleStates.Bursting)
                                EndBurstModeM();
                            else
                                BattleEnderM();
                        }
                    }

                }

            }
            else
            {


                if (CurrBattleState == PlayerBattleStates.Bursting)
                    EndBurstModeM();
                else
                    BattleEnderM();
            }


        }
    }

    /// <summary>
    /// Ends burst mode first, then returns the player to grounded exploring with the selection menu
    /// and no target enemy.
    /// </summary>
    public void BattleEnderM()
    {
        EndBurstModeM();

        CurrBattleState = PlayerBattleStates.Grounded;
        Fight_States = Fighting_States.Selecting;
        Exp_State = Exploring_States.Grounded;
        Over_State = Player_States.Exploring;
        TouchedEnemy = null;
    }

    void MakeExpStateM(Exploring_States ToMake)
    {
        if (Exp_State != ToMake)
            Exp_State = ToMake;
    }


    /// <summary>
    /// Values[74] acts as the dead zone. "Below" uses &lt;= against the negative threshold, while
    /// "above" uses a strict &gt;; with 0.5, Y = -0.5 counts as below but Y = 0.5 does not count as
    /// above.
    /// </summary>
    public bool CheckSimpleForBelowY()
    {
        bool Ret = false;

        if (YInputter <= -Values[74].ParamValue)
            Ret = true;

        return Ret;
    }

    public bool CheckSimpleForAboveY()
    {
        bool Ret = false;

        if (YInputter > Values[74].ParamValue)
            Ret = true;

        return Ret;
    }

    /// <summary>
    /// These variants also require X to lie strictly inside the dead zone. With a threshold of 0.5,
    /// Y = -0.8 with X = 0.5 fails, so diagonals are rejected.
    /// </summary>
    public bool CheckCompareForBelowY()
    {
        bool Ret = false;

        if (YInputter <= -Values[74].ParamValue && XInputter > -Values[74].ParamValue && XInputter < Values[74].ParamValue)
            Ret = true;

        return Ret;
    }

    public bool CheckCompareForAboveY()
    {
        bool Ret = false;

        if (YInputter > Values[74].ParamValue && XInputter > -Values[74].ParamValue && XInputter < Values[74].ParamValue)
            Ret = true;

        return Ret;
    }



}
