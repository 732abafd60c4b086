/*
 * Drives the player's combat and movement behaviour: shield placement and counter timing, sinking
 * in water, stamina regeneration, a battle state machine for grounded, ducking, airborne and
 * damaged states with its animations, stagger timing, ground particle spawning and lane-based
 * velocity. Nearly every left/right choice is mirrored on the EnemyLeft and EnemyRight flags; when
 * neither is set, most branches do nothing. Tuning numbers, sound clips and animation names come
 * from the indexed lists Values, CharacterSounds and Anims. PlayerBattleStatesSetter reads input
 * and ground contact each call and routes into the animation, gravity and stagger helpers.
 * Values[10] doubles as the stagger deadline that StaggerMethod and NewStaggerMethod share.
 */
using System.Collections.Generic;
using System.Collections;
using System.Security.Cryptography;

using UnityEngine;
using UnityEngine.UI;


public partial class Explore_Movement : MonoBehaviour
{
    #region Attack_Shield Method
    /// <summary>
    /// Sets only the shield's target (no snap), then faces the sprite by where the shield currently
    /// is relative to the player, so the facing follows the shield while it travels. With
    /// ShieldOffset (0.2, 0.1, 0) and the player at (5, 0, 0), the target is (5.2, 0.1, 0) with the
    /// enemy on the right and (4.8, 0.1, 0) on the left; with neither flag set it stays at the
    /// world origin.
    /// </summary>
    void ShieldHoldPosSettingM()
    {
        Vector3 NewpPos = new Vector3();

        if (EnemyRight)
        {
            NewpPos = new Vector3(transform.position.x + ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
        }
        else if (EnemyLeft)
        {
            NewpPos = new Vector3(transform.position.x - ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
        }

        Shielder.TargetPos = NewpPos;

        // FlipX is only written when it differs, so the sprite is not touched on frames where the
        // facing is already right.
        if (PlayerShield.transform.position.x > transform.position.x)
        {
            if (PlayerShield.GetComponent<tk2dSprite>().FlipX)
            {
                PlayerShield.GetComponent<tk2dSprite>().FlipX = false;
            }
        }
        else
        {
            if (!PlayerShield.GetComponent<tk2dSprite>().FlipX)
            {
                PlayerShield.GetComponent<tk2dSprite>().FlipX = true;
            }
        }
    }

    /// <summary>
    /// Unlike the hold variant, facing is chosen from the enemy side, and the shield is snapped
    /// straight to the new spot as well as given it as its target, so it appears in place at once.
    /// </summary>
    void ShieldPosSettingM()
    {
        Vector3 NewpPos = new Vector3();

        if (EnemyRight)
        {
            if (PlayerShield.GetComponent<tk2dSprite>().FlipX)
            {
                PlayerShield.GetComponent<tk2dSprite>().FlipX = false;
            }
            NewpPos = new Vector3(transform.position.x + ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
        }
        else if (EnemyLeft)
        {
            if (!PlayerShield.GetComponent<tk2dSprite>().FlipX)
            {
                PlayerShield.GetComponent<tk2dSprite>().FlipX = true;
            }
            NewpPos = new Vector3(transform.position.x - ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
        }

        Shielder.TargetPos = NewpPos;
        // Writing the transform directly skips whatever travel Shielder does toward TargetPos;
        // ShieldPosHoldSettingM is the same method without this line.
        PlayerShield.transform.position = NewpPos;
    }

    /// <summary>
    /// Same facing and offset as ShieldPosSettingM, but only TargetPos is updated, leaving the
    /// shield to move there itself.
    /// </summary>
    void ShieldPosHoldSettingM()
    {
        Vector3 NewpPos = new Vector3();

        if (EnemyRight)
        {
            if (PlayerShield.GetComponent<tk2dSprite>().FlipX)
            {
                PlayerShield.GetComponent<tk2dSprite>().FlipX = false;
            }
            NewpPos = new Vector3(transform.position.x + ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
        }
        else if (EnemyLeft)
        {
            if (!PlayerShield.GetComponent<tk2dSprite>().FlipX)
            {
                PlayerShield.GetComponent<tk2dSprite>().FlipX = true;
            }
            NewpPos = new Vector3(transform.position.x - ShieldOffset.x, transform.position.y + ShieldOffset.y, transform.position.z + ShieldOffset.z);
        }

        Shielder.TargetPos = NewpPos;
    }

    /// <summary>
    /// Recomputes both flags from scratch on each call. Countering holds only while the shield is
    /// active and the current time is at or before EndCounterTime: with a window of 0.2 s raised at
    /// 10.0, Countering is true through 10.2 and afterwards only Defending stays true.
    /// </summary>
    void CounterAndDefenseM()
    {
        if (PlayerShield.activeInHierarchy)
        {
            if (Time.time <= EndCounterTime)
            {
                Countering = true;
            }
            else
            {
                Countering = false;
            }
            Defending = true;
        }
        else
        {
            Countering = false;
            Defending = false;
        }
    }

    /// <summary>
    /// Only checks that stamina covers the rounded cost in Values[23] (a cost of 4.6 needs 5); it
    /// places the shield but deducts nothing, as ShieldHoldingM does the charging.
    /// </summary>
    public void ShieldInvokingM()
    {
        if (CurrStamina >= Mathf.RoundToInt(Values[23].ParamValue))
        {
            ShieldPosSettingM();
        }
    }

    public void ShieldHoldingM()
    {
        // A Broken shield cannot be raised again here; in that case, and when the shield is
        // already up, the else branch only keeps repositioning it.
        if (!PlayerShield.activeInHierarchy && Shielder.OverState != PlayerShieldScr.OverStates.Broken)
        {
            if (CurrStamina >= Mathf.RoundToInt(Values[23].ParamValue))
            {
                PlayerShield.SetActive(true);
                // Raising the shield opens the counter window that CounterAndDefenseM checks,
                // measured from this moment.
                StartCounterTime = Time.time;
                EndCounterTime = StartCounterTime + CounterTimeWindow;
                Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[17].Clip);
                // The stamina is charged once per raise, not per frame held, because this branch
                // only runs while the shield is inactive.
                CurrStamina -= Mathf.RoundToInt(Values[23].ParamValue);
            }
        }
        else
        {
            ShieldHoldPosSettingM();
        }
    }

    public void ShieldReleaseM()
    {
        // Guards keep an already hiding or broken shield in its state; this only requests the
        // Hidding state and leaves the GameObject active.
        if (Shielder.ShieldState != PlayerShieldScr.ShieldStates.Hidding && Shielder.ShieldState != PlayerShieldScr.ShieldStates.Breaked && PlayerShield.activeInHierarchy)
        {
            Shielder.ShieldState = PlayerShieldScr.ShieldStates.Hidding;
        }
    }
    #endregion

    #region Exploring Method

    /// <summary>
    /// Pulls vertical speed toward a sinking limit: half of gravity at Multper 1, or 0.9 of gravity
    /// otherwise. Both checks run in the same call, so speed hovers around the limit. With gravity
    /// -9.81 (limit -4.905), JumpReductor 0.3 and y = -4.8, the first step subtracts 0.2 to -5.0,
    /// then the second adds 0.3 back to -4.7.
    /// </summary>
    void WaterDrowningM(float Multper)
    {
        if (Multper == 1)
        {
            if (MovementVector.y > Physics.gravity.y / 2)
            {
                MovementVector.y -= (JumpReductor / 3 * 2) * Multper;
            }
            if (MovementVector.y < Physics.gravity.y / 2)
            {
                MovementVector.y += JumpReductor;
            }
        }
        else
        {
            if (MovementVector.y > Physics.gravity.y * 0.9f)
            {
                MovementVector.y -= (JumpReductor / 3 * 2) * Multper;
            }
            if (MovementVector.y < Physics.gravity.y * 0.9f)
            {
                MovementVector.y += JumpReductor;
            }
        }
    }

    /// <summary>
    /// Holding down (arrow key, or the controller's below-Y check) sinks faster by passing 2.8,
    /// which both raises the per-step pull and deepens the limit; input types other than the two
    /// listed leave speed unchanged.
    /// </summary>
    void WaterFallerM()
    {
        switch (CurrentInput)
        {
            case InputType.MouseAndKey:
                if (Input.GetKey(KeyCode.DownArrow))
                {
                    WaterDrowningM(2.8f);
                }
                else
                {
                    WaterDrowningM(1);
                }
                break;

            case InputType.PcController:
                if (CheckCompareForBelowY())
                {
                    WaterDrowningM(2.8f);
                }
                else
                {
                    WaterDrowningM(1);
                }
                break;
        }
    }
    #endregion

    #region Battle method   
    /// <summary>
    /// Stamina refills outside fights, and inside fights only while Bursting or in the Starting,
    /// Selecting, Hurting or Healing fight states. The cap check comes before the add, so it can
    /// overshoot by one step and is clamped on the next call: max 100, current 98, speed 5 gives
    /// 103, then 100.
    /// </summary>
    void StaminaChargeM()
    {
        if (Over_State == Player_States.Fighting)
        {
            if (CurrBattleState == PlayerBattleStates.Bursting)
            {
                if (CurrStamina < MaxStamina)
                {
                    CurrStamina += StaminaRegenSpeed;
                }
                else { CurrStamina = MaxStamina; }
            }
            else if (Fight_States == Fighting_States.Starting || Fight_States == Fighting_States.Selecting || Fight_States == Fighting_States.Hurting || Fight_States == Fighting_States.Healing)
            {
                if (CurrStamina < MaxStamina)
                {
                    CurrStamina += StaminaRegenSpeed;
                }
                else { CurrStamina = MaxStamina; }
            }
        }
        else
        {
            if (CurrStamina < MaxStamina)
            {
                CurrStamina += StaminaRegenSpeed;
            }
            else { CurrStamina = MaxStamina; }
        }
    }

    /// <summary>
    /// Returns false while any of the listed action buttons or keys is held, and true otherwise or
    /// for any other input type. The ducking and combat-jump paths below use it so they are not
    /// taken while those are pressed.
    /// </summary>
    bool CheckCombatJumpingInputsM()
    {
        bool Reval = true;
        switch (CurrentInput)
        {
            case InputType.PcController:
                if (Input.GetAxis("RT axis") > 0.3f || Input.GetButton("joystick button 1") || Input.GetButton("joystick button 2") || Input.GetButton("joystick button 3"))
                {
                    Reval = false;
                }
                break;

            case InputType.MouseAndKey:
                if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                {
                    Reval = false;
                }
                break;
        }
        return Reval;
    }

    void PlayerBattleStatesSetter()
    {
        // PreBatttleState is set to Ducking before the input is read and overwritten again further
        // down, so StaggerMethod sees a non-Damaged previous state on the next damage.
        if (GroundBelow)
        {
            CombattingPreStateMaker(PlayerBattleStates.Ducking);

            bool CheckingCrouching = false;
            bool CheckingJumping = false;

            switch (CurrentInput)
            {
                case InputType.PcController:


                    if (Input.GetAxis("Combat Y") < -0.5f || CheckCompareForBelowY())
                    {
                        // Ducking and jumping both need at least 3 stamina, but neither path
                        // deducts it here.
                        if (CanDuckUse && CurrStamina >= 3)
                        {
                            CheckingCrouching = true;
                            // Leaves the switch early, so a crouch that qualifies keeps the
                            // controller's jump check from running in the same call.
                            break;
                        }
                    }

                    if (Input.GetButtonDown("joystick button 0") || CheckCompareForAboveY())
                    {
                        if (CanJumpUse && CurrStamina >= 3)
                        {
                            CheckingJumping = true;
                        }
                    }
                    break;

                case InputType.MouseAndKey:
                    // On keyboard, down takes priority: up or space is only considered when the
                    // crouch test as a whole fails.
                    if (Input.GetKey(KeyCode.DownArrow) && CanDuckUse && CurrStamina >= 3)
                    {
                        CheckingCrouching = true;
                    }
                    else if (Input.GetKey(KeyCode.UpArrow) || Input.GetKey(KeyCode.Space))
                    {
                        if (CanJumpUse && CurrStamina >= 3)
                        {
                            CheckingJumping = true;
                        }
                    }
                    break;
            }

            if (CheckingCrouching && !CheckingJumping && CheckCombatJumpingInputsM())
            {
                // The duck sound plays only on the transition into Ducking, not on every frame the
                // crouch is held.
                if (CurrBattleState != PlayerBattleStates.Ducking)
                {
                    Trackingtong.PlayOneShotOnSecondary(CharacterSounds[31].Clip);
                    CurrBattleState = PlayerBattleStates.Ducking;
                }

                CombattingPreStateMaker(PlayerBattleStates.Ducking);
                CombatJumped = false;
            }
            else if (!CheckingCrouching && CheckingJumping && !CombatJumped && CheckCombatJumpingInputsM())
            {
                if (!InWater)
                {
                    // Launch speed comes straight from the tuning list, with a separate value
                    // while InWater; the state is left as it is here, and the airborne branch
                    // takes over once GroundBelow turns false.
                    MovementVector.y = Values[68].ParamValue;
                }
                else
                {
                    MovementVector.y = Values[69].ParamValue;
                }
                SpawnDustersM(Dusters.Both, false);
                Trackingtong.PlayOneShotOnSecondary(CharacterSounds[31].Clip);
                CombatJumped = true;
            }
            else
            {
                // Landing feedback: coming from Airborne plays clip 2 and spawns dust on both
                // sides once, before the state is forced to Grounded whatever it was.
                switch (CurrBattleState)
                {
                    case PlayerBattleStates.Grounded:
                        break;

                    case PlayerBattleStates.Airborne:
                        {
                            Trackingtong.PlayOneShotOnSecondary(CharacterSounds[2].Clip);
                            SpawnDustersM(Dusters.Both, false);
                        }
                        break;
                }

                if (CurrBattleState != PlayerBattleStates.Grounded)
                {
                    CurrBattleState = PlayerBattleStates.Grounded;
                }

                CombattingPreStateMaker(PlayerBattleStates.Grounded);

                // CombatJumped is cleared only when every up input on the stick, pad and keyboard
                // is at or below half, so holding jump does not relaunch on landing.
                if (Input.GetAxis("Combat Y") <= 0.5f && Input.GetAxis("Y axis") <= 0.5f && !Input.GetKey(KeyCode.UpArrow) && !Input.GetKey(KeyCode.Space))
                {
                    CombatJumped = false;
                }
            }
        }
        else
        {
            if (CurrBattleState != PlayerBattleStates.Airborne)
            {
                CurrBattleState = PlayerBattleStates.Airborne;
            }

            CombattingPreStateMaker(PlayerBattleStates.Airborne);
        }

        switch (CurrBattleState)
        {
            case PlayerBattleStates.Damaged:
                if (GroundBelow)
                {
                    CombatLeftRightAnimer(Anims[38].Text, Anims[39].Text);
                }
                else
                {
                    CombatLeftRightAnimer(Anims[3].Text, Anims[4].Text);
                    if (!InWater)
                    {
                        // Damaged while airborne still applies gravity, capped at gravity times
                        // AvityMult, with water scaling both the cap (Values[66]) and the pull
                        // (Values[64]).
                        if (MovementVector.y > Physics.gravity.y * AvityMult)
                        {
                            MovementVector.y -= JumpReductor;
                        }
                    }
                    else
                    {
                        if (MovementVector.y > (Physics.gravity.y * AvityMult) * Values[66].ParamValue)
                        {
                            MovementVector.y -= JumpReductor * Values[64].ParamValue;
                        }
                    }
                }
                StaggerMethod();
                break;

            case PlayerBattleStates.Grounded:
                if (Animatrix.IsPlaying("R Cure") || Animatrix.IsPlaying("L Cure"))
                {
                    // While a cure animation plays, its completion is routed to
                    // CombatHealDelgator, which returns to the idle animation instead of IdleAnimM
                    // switching it early.
                    Animatrix.AnimationCompleted = CombatHealDelgator;
                }
                else if (!IsAttacking)
                {
                    IdleAnimM();
                }
                break;

            case PlayerBattleStates.Ducking:

                if (!IsAttacking && !Defending)
                {
                    if (EnemyLeft)
                    {
                        if (!Animatrix.IsPlaying(Anims[36].Text))
                        {
                            Animatrix.Play(Anims[36].Text);
                        }
                        else if (CurrBattleState != PlayerBattleStates.Ducking)
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                    }

                    else if (EnemyRight)
                    {
                        if (!Animatrix.IsPlaying(Anims[37].Text))
                        {
                            Animatrix.Play(Anims[37].Text);
                        }
                        else if (CurrBattleState != PlayerBattleStates.Ducking)
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                    }
                }
                break;

            case PlayerBattleStates.Airborne:
                // Holding down while airborne falls faster: out of water the pull becomes
                // JumpReductor times (Values[64] + 1). Each pull applies only while y is above
                // gravity times AvityMult; with gravity -9.81 and AvityMult 1 speed stops growing
                // at -9.81.
                if (Input.GetAxis("Combat Y") < -0.5f || CheckCompareForBelowY() || Input.GetKey(KeyCode.DownArrow))
                {
                    if (!InWater)
                    {
                        if (MovementVector.y > Physics.gravity.y * AvityMult)
                        {
                            MovementVector.y -= JumpReductor * (Values[64].ParamValue + 1);
                        }
                    }
                    else
                    {
                        if (MovementVector.y > (Physics.gravity.y * AvityMult) * Values[66].ParamValue)
                        {
                            MovementVector.y -= JumpReductor * Values[65].ParamValue;
                        }
                    }
                }
                else
                {
                    if (!InWater)
                    {
                        if (MovementVector.y > Physics.gravity.y * AvityMult)
                        {
                            MovementVector.y -= JumpReductor;
                        }
                    }
                    else
                    {
                        if (MovementVector.y > (Physics.gravity.y * AvityMult) * Values[66].ParamValue)
                        {
                            MovementVector.y -= JumpReductor * Values[64].ParamValue;
                        }
                    }
                }

                // The small negative threshold keeps the rising animation at the apex, where y is
                // about zero, and only switches to falling once y drops below -0.005.
                if (MovementVector.y > -0.005f)
                {
                    if (!InWater)
                    {
                        CombatLeftRightAnimer(Anims[24].Text, Anims[25].Text);

                    }
                    else
                    {
                        CombatLeftRightAnimer(Anims[24].Text, Anims[25].Text);
                    }
                }
                else
                {
                    if (!InWater)
                    {
                        CombatLeftRightAnimer(Anims[26].Text, Anims[27].Text);
                    }
                    else
                    {
                        CombatLeftRightAnimer(Anims[26].Text, Anims[27].Text);
                    }
                }
                break;
        }
    }

    #endregion

    #region Fighting Method

    void FightStaterHurtingM()
    {
        // Hurt on the ground uses the 38/39 animation pair; in the air it uses 3/4 and keeps
        // falling, and both routes end in NewStaggerMethod.
        if (GroundBelow)
        {
            CombatLeftRightAnimer(Anims[38].Text, Anims[39].Text);
            NewStaggerMethod();
        }
        else
        {
            CombatLeftRightAnimer(Anims[3].Text, Anims[4].Text);   

            if (!InWater)
            {
                if (MovementVector.y > Physics.gravity.y * AvityMult)
                {
                    MovementVector.y -= JumpReductor * 1;
                }
            }
            else
            {
                // In water the fall speed is set outright rather than accumulated: with gravity
                // -9.81 it becomes -8.175 on every call.
                MovementVector.y = Physics.gravity.y / 1.2f;
            }
            NewStaggerMethod();
        }
    }

    void IdleAnimM()
    {
        // Low health (below a quarter of max, 25 for a max of 100) or stamina below Values[20]
        // picks the 96/97 idle pair instead of the normal 0/1 pair.
        if (Lifer.CurrentHealth < (Lifer.MaxHealth / 4) * 1 || CurrStamina < Values[20].ParamValue)
        {
            if (EnemyLeft)
            {
                if (!Animatrix.IsPlaying(Anims[96].Text))
                {
                    Animatrix.Play(Anims[96].Text);
                }
            }
            else if (EnemyRight)
            {
                if (!Animatrix.IsPlaying(Anims[97].Text))
                {
                    Animatrix.Play(Anims[97].Text);

                }
            }
        }
        else
        {
            if (EnemyLeft)
            {
                if (!Animatrix.IsPlaying(Anims[0].Text))
                {
                    Animatrix.Play(Anims[0].Text);
                }
            }
            else if (EnemyRight)
            {
                if (!Animatrix.IsPlaying(Anims[1].Text))
                {
                    Animatrix.Play(Anims[1].Text);
                }
            }
        }

    }

    void HurtingStateDelgatorM()
    {

    }

    void PlayerUberFightingM()
    {

    }

    /// <summary>
    /// Its parameters match the AnimationCompleted callback of tk2dSpriteAnimator, so it can be
    /// assigned there; it stops the finished clip and restarts the normal idle for the current
    /// enemy side.
    /// </summary>
    void CombatHealDelgator(tk2dSpriteAnimator Mination, tk2dSpriteAnimationClip Clipper)
    {
        Animatrix.Stop();
        if (EnemyLeft)
        {
            Animatrix.Play(Anims[0].Text);
        }
        else if (EnemyRight)
        {
            Animatrix.Play(Anims[1].Text);
        }
    }
    #endregion

    #region Movement Methods
    /// <summary>
    /// When a combat jump is active, the vertical speed is pinned each call. Otherwise crouch input
    /// plays the duck animation and jump input sets the jump deadline, with the idle animations
    /// chosen by enemy side.
    /// </summary>
    void GroundCombattingM(bool CrouchInput, bool JumpInput)
    {
        if (!CombatJumped)
        {
            if (CrouchInput)
            {
                if (!IsAttacking && !Defending)
                {
                    if (EnemyLeft)
                    {
                        if (!Animatrix.IsPlaying(Anims[36].Text))
                        {
                            Animatrix.Play(Anims[36].Text);
                        }
                        else if (CurrBattleState != PlayerBattleStates.Ducking)
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                    }

                    else if (EnemyRight)
                    {
                        if (!Animatrix.IsPlaying(Anims[37].Text))
                        {
                            Animatrix.Play(Anims[37].Text);
                        }
                        else if (CurrBattleState != PlayerBattleStates.Ducking)
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                    }
                }
            }
            else
            {
                if (!IsAttacking)
                {
                    if (EnemyLeft)
                    {
                        if (!Animatrix.IsPlaying(Anims[0].Text))
                        {
                            Animatrix.Play();
                        }
                        else if (CurrBattleState != PlayerBattleStates.Grounded)
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                    }

                    else if (EnemyRight)
                    {
                        if (!Animatrix.IsPlaying(Anims[1].Text))
                        {
                            Animatrix.Play();
                        }
                        else if (CurrBattleState != PlayerBattleStates.Grounded)
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                    }

                    if (JumpInput)
                    {
                        if (!InWater)
                        {
                            // Max_Jump_Time becomes an absolute deadline: with CombatJumpTime 0.5
                            // at time 20.0 it is 20.5, and in water 0.5 × 1.4 gives 20.7.
                            Max_Jump_Time = Time.time + CombatJumpTime;
                        }
                        else
                        {
                            Max_Jump_Time = Time.time + (CombatJumpTime * 1.4f);
                        }
                    }
                }
            }
        }
        else
        {
            if (!InWater)
            {
                if (MovementVector.y != Jump_Speed)
                {
                    MovementVector = new Vector3(MovementVector.x, Jump_Speed, MovementVector.z);
                }
            }
            else
            {
                // The water jump speed is Movement_Speed / 4 × 4.2, which is 1.05 ×
                // Movement_Speed: a speed of 2 gives 2.1.
                if (MovementVector.y != (Movement_Speed / 4) * 4.2f)
                {
                    MovementVector = new Vector3(MovementVector.x, (Movement_Speed / 4) * 4.2f, MovementVector.z);
                }
                
            }
        }
    }

    /// <summary>
    /// Restarts an animation only when it is not already playing, so looping clips are not reset
    /// every frame; with neither side flag set, nothing plays.
    /// </summary>
    void CombatLeftRightAnimer(string LeftAnim, string RightAnim)
    {
        if (EnemyLeft)
        {
            if (!Animatrix.IsPlaying(LeftAnim))
            {
                Animatrix.Play(LeftAnim);
            }
        }

        else if (EnemyRight)
        {
            if (!Animatrix.IsPlaying(RightAnim))
            {
                Animatrix.Play(RightAnim);
            }
        }
    }

    /// <summary>
    /// CombatLocked makes both directions act only on a change. When locking, the HUD's fixed
    /// height is captured once, 0.168 above the player's current y, and is not updated while the
    /// lock lasts.
    /// </summary>
    void CombatHudLockerUnlocker(bool WannaLock)
    {
        if (WannaLock)
        {
            if (!CombatLocked)
            {
                FixInY CaM = Battle_HUD.GetComponent<FixInY>();
                CaM.Posy = transform.position.y + 0.168f;
                CaM.Fixeed = true;
                CombatLocked = true;
            }
        }
        else
        {
            if (CombatLocked)
            {
                FixInY CaM = Battle_HUD.GetComponent<FixInY>();
                CaM.Fixeed = false;
                CombatLocked = false;
            }
        }
    }

    void CombattingPreStateMaker(PlayerBattleStates StateToMake)
    {
        if (PreBatttleState != StateToMake)
        {
            PreBatttleState = StateToMake;
        }
    }

    /// <summary>
    /// Works over successive calls. The first call while PreBatttleState is not Damaged arms the
    /// deadline Values[10] = now + Values[9] (0.5 at 12.0 gives 12.5), plays clip 10 and marks
    /// Damaged so none of this repeats. Calls after the deadline choose Ducking, Grounded or
    /// Airborne from ground contact and the held down input.
    /// </summary>
    void StaggerMethod()
    {
        if (PreBatttleState != PlayerBattleStates.Damaged)
        {
            Values[10].ParamValue = Time.time + Values[9].ParamValue;

            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[10].Clip);

            PreBatttleState = PlayerBattleStates.Damaged;
        }
        if (Time.time > Values[10].ParamValue)
        {
            if (GroundBelow)
            {
                switch (CurrentInput)
                {
                    case InputType.PcController:
                        if (Input.GetAxis("Combat Y") < -0.5f || CheckCompareForBelowY())
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                        else
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                        break;

                    case InputType.MouseAndKey:
                        if (Input.GetKey(KeyCode.DownArrow))
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                        else
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                        break;
                }
            }
            else
            {
                CurrBattleState = PlayerBattleStates.Airborne;
            }
        }
    }

    /// <summary>
    /// Extends StaggerMethod's timing: on the first call it also runs
    /// Trackingtong.MakeCombatSpasmM, hides SlingObjts and requests the shield to hide. After the
    /// deadline it also returns the fight to Selecting.
    /// </summary>
    void NewStaggerMethod()
    {
        if (PreBatttleState != PlayerBattleStates.Damaged)
        {
            Trackingtong.MakeCombatSpasmM();
            // Seiked is cleared here so the camera shake further down fires once per stagger.
            Seiked = false;

            Values[10].ParamValue = Time.time + Values[9].ParamValue;

            if (SlingObjts.activeInHierarchy)
            {
                SlingObjts.SetActive(false);
            }

            if (PlayerShield.activeInHierarchy)
            {
                ShieldReleaseM();
            }


            Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CharacterSounds[10].Clip);

            PreBatttleState = PlayerBattleStates.Damaged;
        }
        if (Time.time > Values[10].ParamValue)
        {
            if (GroundBelow)
            {
                switch (CurrentInput)
                {
                    case InputType.PcController:
                        if (Input.GetAxis("Combat Y") < -0.5f || CheckCompareForBelowY())
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                        else
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                        break;

                    case InputType.MouseAndKey:
                        if (Input.GetKey(KeyCode.DownArrow))
                        {
                            CurrBattleState = PlayerBattleStates.Ducking;
                        }
                        else
                        {
                            CurrBattleState = PlayerBattleStates.Grounded;
                        }
                        break;
                }
            }
            else
            {
                CurrBattleState = PlayerBattleStates.Airborne;
            }

            Fight_States = Fighting_States.Selecting;
        }
        else
        {
            if (!Seiked)
            {
                // The shake is retried on each call until MakeCombatSpasmPlayerM returns true,
                // then Seiked stops further shakes until the next stagger is armed.
                if (Trackingtong.MakeCombatSpasmPlayerM())
                {
                    Trackingtong.ShakeTheCamM(Values[42].ParamValue, Values[43].ParamValue, CombatDamageCurve);
                    Seiked = true;
                }
            }
        }
    }

    /// <summary>
    /// Must be run as a coroutine (StartCoroutine); after 0.35 s of game time it puts the player
    /// back into Exploring.
    /// </summary>
    public IEnumerator PlayerResetter()
    {
        yield return new WaitForSeconds(0.35f);
        Over_State = Player_States.Exploring;
    }
    #endregion

    #region Animation Method

    /// <summary>
    /// With CheckTime, spawns are throttled to one per Values[19] seconds: at 0.2, a spawn at 3.0
    /// blocks the next until 3.2. Without it the spawn always happens and the timer is left
    /// untouched.
    /// </summary>
    public void SpawnDustersM(Dusters ToSpawn, bool CheckTime)
    {
        if (CheckTime)
        {
            if (Time.time >= MaxDustRunTimer)
            {
                SpawnGroundEffectFab(ToSpawn);
                MaxDustRunTimer = Time.time + Values[19].ParamValue;
            }
        }
        else
        {
                SpawnGroundEffectFab(ToSpawn);
        }

    }

    /// <summary>
    /// Casts straight down up to GroundDiff against GroundMask and picks the particle set from the
    /// floor's FloorTypeScr. A miss, or a floor without that script, falls back to plain dust; a
    /// soil type not listed in the switch spawns nothing, since it has no default.
    /// </summary>
    void SpawnGroundEffectFab(Dusters ToSpawnist)
    {
        if (Physics.Raycast(transform.position, -transform.up, out Hitter, GroundDiff, GroundMask.value))
        {
            if (Hitter.collider.gameObject.GetComponent<FloorTypeScr>())
            {
                switch (Hitter.collider.gameObject.GetComponent<FloorTypeScr>().SoilType)
                {
                    case FloorTypeScr.SoilTypes.Normal:
                        FinalGroundEffectM(ToSpawnist, LeftDuster, RightDuster);
                        break;

                    case FloorTypeScr.SoilTypes.Snow:
                        FinalGroundEffect2M(ToSpawnist,LeftSnower, RightSnower);
                        break;

                    case FloorTypeScr.SoilTypes.Sand:
                        FinalGroundEffect2M(ToSpawnist, LeftSander, RightSander);
                        break;
                }
            }
            else
            {
                FinalGroundEffectM(ToSpawnist, LeftDuster, RightDuster);
            }
        }
        else
        {
                FinalGroundEffectM(ToSpawnist, LeftDuster, RightDuster);
        }
    }

    void FinalGroundEffectM(Dusters Spawnist, Component Lefter, Component Righter)
    {
        switch (Spawnist)
        {
            case Dusters.LeftDust:
                SpawnCOmpAtObtPosM(Lefter, LeftDust.transform.position);
                break;

            case Dusters.RightDust:
                SpawnCOmpAtObtPosM(Righter, RightDust.transform.position);
                break;

            case Dusters.Both:
                SpawnCOmpAtObtPosM(Lefter, LeftDust.transform.position);
                SpawnCOmpAtObtPosM(Righter, RightDust.transform.position);
                break;
        }
    }

    /// <summary>
    /// Same as FinalGroundEffectM but shifts each spawn by GroundParticlersOffsit, mirrored in x:
    /// with (0.05, 0.02) the left effect moves by (+0.05, 0.02) and the right by (-0.05, 0.02).
    /// </summary>
    void FinalGroundEffect2M(Dusters Spawnist, Component Lefter, Component Righter)
    {
        switch (Spawnist)
        {
            case Dusters.LeftDust:
                SpawnCOmpAtObtPosM(Lefter, LeftDust.transform.position + new Vector3(GroundParticlersOffsit.x, GroundParticlersOffsit.y, 0));
                break;

            case Dusters.RightDust:
                SpawnCOmpAtObtPosM(Righter, RightDust.transform.position + new Vector3(-GroundParticlersOffsit.x, GroundParticlersOffsit.y, 0));
                break;

            case Dusters.Both:
                SpawnCOmpAtObtPosM(Lefter, LeftDust.transform.position + new Vector3(GroundParticlersOffsit.x, GroundParticlersOffsit.y, 0));
                SpawnCOmpAtObtPosM(Righter, RightDust.transform.position + new Vector3(-GroundParticlersOffsit.x, GroundParticlersOffsit.y, 0));
                break;
        }
    }

    void SpawnCOmpAtObtPosM(Component ToSpawn, Vector3 Poster)
    {
        ObjectPool.Spawn(ToSpawn, Poster, transform.rotation);
    }

    /// <summary>
    /// The base point is mirrored toward the enemy by Values[27] to Values[29], then one dust of
    /// each side is spread Values[30] to either side of it; with neither flag set the base stays at
    /// the world origin.
    /// </summary>
    void SpawnHammerDustM()
    {
        Vector3 NewpPos = new Vector3();

        if (EnemyRight)
        {
            NewpPos = new Vector3(transform.position.x + Values[27].ParamValue, transform.position.y + Values[28].ParamValue, transform.position.z + Values[29].ParamValue);
        }
        if (EnemyLeft)
        {
            NewpPos = new Vector3(transform.position.x - Values[27].ParamValue, transform.position.y + Values[28].ParamValue, transform.position.z + Values[29].ParamValue);
        }

        ObjectPool.Spawn(LeftDuster, new Vector3(NewpPos.x - Values[30].ParamValue, NewpPos.y, NewpPos.z), transform.rotation);
        ObjectPool.Spawn(RightDuster, new Vector3(NewpPos.x + Values[30].ParamValue, NewpPos.y, NewpPos.z), transform.rotation);
    }

    /// <summary>
    /// MovementVector is treated as lane-local (x along the lane). Each facing maps it to world
    /// velocity and freezes the world axis that lane does not use. At Left90, (2, 0, 0) becomes
    /// world velocity (0, 0, -2) with X frozen; at Back180 x is negated.
    /// </summary>
    void TestMove3D()
    {
        float CurrRotY = transform.rotation.eulerAngles.y;

        switch (CurrRott)
        {
            case PlayerRotts.Normal0:
                KeepPlayerRottAt(0);

                rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                rigidbody.velocity = MovementVector;
                break;

            case PlayerRotts.Left90:
                KeepPlayerRottAt(90);

                rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
                rigidbody.velocity = new Vector3(MovementVector.z, MovementVector.y, -MovementVector.x);
                break;

            case PlayerRotts.Back180:
                KeepPlayerRottAt(180);

                rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
                rigidbody.velocity = new Vector3(-MovementVector.x, MovementVector.y, MovementVector.z);
                break;

            case PlayerRotts.Right270:
                KeepPlayerRottAt(270);

                rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
                rigidbody.velocity = new Vector3(MovementVector.z, MovementVector.y, MovementVector.x);
                break;
        }
    }

    void KeepPlayerRottAt(float KeepAt)
    {
        // The exact float compare relies on eulerAngles returning 0–360 degrees, so 270 matches
        // directly; the rewrite zeroes x rotation and keeps z.
        if (transform.rotation.eulerAngles.y != KeepAt)
        {
            transform.rotation = Quaternion.Euler(0, KeepAt, transform.rotation.eulerAngles.z);
        }
    }

    #endregion

    #region Reference Methods

    public void TurnLightsM(bool ToMake)
    {
        for (int I = 0; I < LightObjts.Length; I++)
        {
            LightObjts[I].gameObject.SetActive(ToMake);
        }
    }

    /// <summary>
    /// The miss sound plays even without a touched enemy, whereas the marker and the dodge call
    /// need one. The dodge is only triggered for the single enemy type listed in the switch.
    /// </summary>
    public void MissShowingM()
    {
        if (TouchedEnemy != null)
        {
            ObjectPool.Spawn(MissObjt, TouchedEnemy.transform.position);
        }
        Trackingtong.PlayOneShotOnSecondary(CharacterSounds[30].Clip);
        if (TouchedEnemy != null && TouchedEnemy.GetComponent<EnemyHealthPointsScript>())
        {
            EnemyHealthPointsScript ToType = TouchedEnemy.GetComponent<EnemyHealthPointsScript>();
            switch (ToType.TypeOfEnemy)
            {
                case EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie:
                    ToType.MakeBlowieDodgeM();
                    break;
            }
        }
    }

    public void SpawnHealingPaticlesM()
    {
        // Spawned 0.11 below the player and rotated 270 degrees about X.
        ObjectPool.Spawn(HealingParticles, transform.position + new Vector3(0, -0.11f, 0), Quaternion.Euler(270, 0, 0));
    }

    /// <summary>
    /// Only for non-hero players mid-jump: a fresh press of Space or pad button 0 sets
    /// ChuteRelease, and it stays set until both are released, so one hold counts as one release.
    /// </summary>
    void JumpingChuteAblingM()
    {
        if (!IsHero)
        {
            if (Jumped)
            {
                if (!ChuteRelease)
                {
                    if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("joystick button 0"))
                    {
                        ChuteRelease = true;
                    }
                }
                else
                {
                    if (!Input.GetKey(KeyCode.Space) && !Input.GetButton("joystick button 0"))
                    {
                        ChuteRelease = false;
                    } 
                }
            }
        }
    }
    #endregion

    #region Enums

    /// <summary>
    /// The numbers equal indices used with Anims above, e.g. Player_Idle_Right = 1 matches
    /// Anims[1], played when the enemy is on the right.
    /// </summary>
    public enum Animations
    {
        Player_Idle_Right = 1,
        Player_FallDown_Ground_Right = 37,
        Player_Attack_Sword_Prep_Right = 53,
        Player_Attack_Sword_Prep_Loop_Right = 54,
        Player_Attack_Sword_Right = 55,
    }

    public enum Attack_HUD_Objects
    {
        Slingshot = 0,
        Sword = 1,
        Hammer = 2,
    }

    public enum Battle_HUD_Objects
    {
        Run = 0,
        Attack = 1,
        Potion = 2,
    }

    public enum ClimbingSides
    {
        Left = 0,
        Right = 1,
    }

    /// <summary>
    /// Left and right variants pair up at an offset of 3 (UppingL 0 and UppingR 3), with Switching
    /// after both sets.
    /// </summary>
    public enum ClimbingStates
    {
        UppingL = 0,
        DowningL = 1,
        IdlingL = 2,
        UppingR = 3,
        DowningR = 4,
        IdlingR = 5,
        Switching = 6,
    }

    public enum CombatRayFoundType
    {
        Enemy = 0,
        Shield = 1,
        Boss = 2,
        NonCombatant = 3,
        None = 4,
        Other = 5,
    }

    /// <summary>
    /// Selects which side's particle FinalGroundEffectM and FinalGroundEffect2M spawn; Both spawns
    /// the two in one call.
    /// </summary>
    public enum Dusters
    {
        LeftDust = 0,
        RightDust = 1,
        Both = 2,
    }

    public enum Exploring_States
    {
        Grounded = 0,
        Airborne = 1,
        Swinming = 2,
    }

    public enum FailsafeStates
    {
        TakingFailsafe = 0,
        StartedFailSafe = 1,
        StoppedFailSafe = 2,
    }

    /// <summary>
    /// The values equal Values indices used above: 20 is the stamina threshold in IdleAnimM and 68
    /// the out-of-water combat jump speed.
    /// </summary>
    public enum Floats
    {
        SwordPowerStaminaDrain = 20,
        JumpPower = 68,
    }

    /// <summary>
    /// The values equal CharacterSounds indices; 31 is the clip played for ducking and for combat
    /// jumps.
    /// </summary>
    public enum Sounds
    {
        SwordSlash = 16,
        JumpRegular = 31,
    }

    #endregion
}
