/*
 * Runs the combat behaviour of several enemy kinds (Poladroid, Itormon, Volcarilla and Monkan) as
 * small handler methods that read and advance the shared CurrCombatState. Timing lives in the
 * shared Values array. Most handlers record a phase start in Values[1] and a deadline in Values[0]
 * as that start plus a random span, then move on once Values[2], annotated as Time.time, passes
 * Values[0]. Effects on the player go through the Player object's Explore_Movement,
 * PlayerHeatlhScript and PlayerPurseScript components. Several steps assign an
 * EnemyAnimator.AnimationCompleted handler, so the next step runs when the current clip ends. A
 * Values index can mean different things per enemy kind: Values[14] is a timestamp for the
 * Poladroid but a range bound for the Itormon.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public partial class EnemyHealthPointsScript : MonoBehaviour
{
    private void PoladroidPreppingM()
    {
        // Waits until the prepping deadline in Values[0] has passed, then picks the next action
        // once.
        if(Values[2].ParamValue > Values[0].ParamValue)    // Time.time
        {
            MakePoladroidChooseM();
        }
    }

    private void MakePoladroidChooseM()
    {
        // Only results 0 and 1 are handled. Any other result leaves the state at Prepping, so the
        // roll repeats on the next call, because the deadline has already passed.
        int RollOutcome = Trackington.RandomizerMethod(2, 0, 20000);
        switch (RollOutcome)
        {
            case 0:         //0 Plain warning
                // The warning starts the laser-point effect on the BlowParticles object and hands
                // control to the Hinting state.
                BlowParticles.GetComponent<PoladroidLaserPointScr>().StartItM();
                CurrCombatState = CombatStates.Hinting;
                break;
            case 1:         //1 Bomb
                // The bomb branch clears Charging and spawns ProjectilePrefab at the BlowParticles
                // position rather than at the enemy's own transform.
                Charging = false;
                ObjectPool.Spawn(ProjectilePrefab, BlowParticles.transform.position);       //We don't keep track of the spawned prefab because we don't need to at the moment
                CurrCombatState = CombatStates.OtherAttacking;
                break;
        }
    }

    public void MakePoladroidAwaitBombM()
    {
        // Stores a future timestamp in Values[14]: the current time plus a random span between
        // Values[15] and Values[16]. For example, a time of 10 with a range of 2 to 4 gives a
        // value between 12 and 14.
        Values[14].ParamValue = Values[2].ParamValue + UnityEngine.Random.Range(Values[15].ParamValue, Values[16].ParamValue);
        CurrCombatState = CombatStates.MovingIn;
    }

    private void PoladroidAnimsManagerM()
    {

        // Faces the sprite toward the player. FlipX is written only when it differs from the
        // wanted value, so repeated calls leave it untouched.
        if (PlayerLeft)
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

        // Picks the looping clip for the current state. MovingOut plays nothing new, so whatever
        // clip is already running keeps going. States not listed here, such as Tired or
        // Responding, also leave the animator unchanged.
        switch (CurrCombatState)
        {
            case CombatStates.Friendly:
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);

                break;
            case CombatStates.Prepping:
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);

                break;
            case CombatStates.Hinting:
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
                break;
            case CombatStates.Attacking:
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
                break;
            case CombatStates.OtherAttacking:
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
                break;
            case CombatStates.MovingIn:
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
                break;
            case CombatStates.MovingOut:
                break;
            case CombatStates.Hurting:
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[3].Text);
                break;
            case CombatStates.Stunned:
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[4].Text);
                break;
        }
    }

    private void PoladroidFriendlyM()
    {
        Explore_Movement Expo_Move = Player.GetComponent<Explore_Movement>();
        // Combat begins once the player's fight state is anything other than Starting, Selecting
        // or Healing. Until then the enemy only records which side the player is on.
        if (Expo_Move.Fight_States != Explore_Movement.Fighting_States.Starting && Expo_Move.Fight_States != Explore_Movement.Fighting_States.Selecting &&
            Expo_Move.Fight_States != Explore_Movement.Fighting_States.Healing)
        {
            CanTalk = false;

            MakeCombatPoladroidPrepM(true);
        }
        else
        {
            if (PlayerLeft)
            {
                // Values[7] becomes 1 when the player is left and -1 when right. If both flags are
                // set, the right-hand assignment runs last and wins. PoladroidFlyingM later flips
                // the sign of this value.
                Values[7].ParamValue = 1;
            }

            if (PlayerRight)
            {
                Values[7].ParamValue = -1;
            }
        }
    }

    public void MakeCombatPoladroidPrepM(bool Reset)
    {
        //Has the Poladroid get ready
        if (PlayerLeft)
        {
            // The idle clip is chosen by side: Anims[1] when the player is left and Anims[0] when
            // right. This is the reverse of the indices used by the animation manager.
            EnemyAnimator.Play(Anims[1].Text);
        }
        if (PlayerRight)
        {
            EnemyAnimator.Play(Anims[0].Text);
        }

        // With Reset false, the earlier deadline in Values[0] is kept and only the state changes.
        // This deadline reads Time.time directly instead of Values[2].
        if (Reset)
        {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(AttackTimes[0], AttackTimes[1]);

        }

        CurrCombatState = CombatStates.Prepping;
    }

    public void PoladroidLaserDetectedM()
    {

    }

    private void PoladroidFlyingM()
    {
        // Each time the switch timer in Values[17] expires, the method picks a new hover point and
        // swing direction. Between expiries it flies to that point and then swings around it.
        if (Values[2].ParamValue > Values[17].ParamValue)     //Time.time > AttackSwitchTimer
        {
            // Resetting AttackLimiter to 0 sends the next calls back to the approach phase.
            AttackLimiter = 0;

            // Values[11] is the Lerp fraction used for movement until the next switch.
            Values[11].ParamValue = UnityEngine.Random.Range(Values[12].ParamValue, Values[13].ParamValue);

            TargetVector = Vector3.zero;
            // The hover point is the player's position plus a side-dependent offset. For example,
            // with Values[5] = 2 and the player on the left (A = 1), x becomes player.x + 2 plus
            // jitter within ±Values[8]. y gets Values[6] plus jitter within ±Values[9], and z is
            // nudged by 0.0002.
            TargetVector = Player.transform.position;
            float A;
            if (PlayerLeft)
            {
                A = 1.0f;
            }
            else
            {
                A = -1.0f;
            }
            TargetVector += new Vector3(Values[5].ParamValue * A + UnityEngine.Random.Range(-Values[8].ParamValue, Values[8].ParamValue), Values[6].ParamValue + UnityEngine.Random.Range(-Values[9].ParamValue, Values[9].ParamValue), 0.0002f);

            // The integer overload of Random.Range excludes its maximum, so the roll is 0 to 99.
            // Values[10] therefore works as a percentage: 0 still gives a 1-in-100 chance, 50
            // gives 51 in 100, and 99 or more always flips. The first switch never flips, because
            // SettedPlayerStartPos is still false.
            if (SettedPlayerStartPos && UnityEngine.Random.Range(0, 100) <= Mathf.RoundToInt(Values[10].ParamValue))
            {
                Values[7].ParamValue *= -1;
            }

            // Sets the swing direction in Values[22] to +1 or -1. Any other result keeps the
            // previous direction.
            int ArcTreasure = Trackington.RandomizerMethod(2, 0, 40000);
            switch (ArcTreasure)
            {
                case 0:
                    Values[22].ParamValue = 1;
                    break;
                case 1:
                    Values[22].ParamValue = -1;
                    break;
            }
            SettedPlayerStartPos = true;

            // The next switch happens at the current time plus a random span between Values[3] and
            // Values[4].
            Values[17].ParamValue = Values[2].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);     //AttackSwitchTimer
        }
        else
        {
            Vector3 CurrPos = transform.position;

            switch (AttackLimiter)
            {
                case 0:
                    // The enemy counts as arrived when x and y are both within 0.005 of the
                    // target. z is ignored. On arrival, the target is copied to TargetVector2 as
                    // the swing centre.
                    if (CurrPos.x >= TargetVector.x - 0.005f && CurrPos.x <= TargetVector.x + 0.005f &&
                        CurrPos.y >= TargetVector.y - 0.005f && CurrPos.y <= TargetVector.y + 0.005f)
                    {
                        TargetVector2 = TargetVector;
                        

                        AttackLimiter = 1;
                    }
                    else
                    {
                        // Each call closes the fraction Values[11] of the remaining gap. For
                        // example, with 0.1 a gap of 1 becomes 0.9, then 0.81, so the gap shrinks
                        // but only reaches the tolerance box after several calls.
                        CurrPos = Vector3.Lerp(CurrPos, TargetVector, Values[11].ParamValue);      //MovementRate

                        transform.position = CurrPos;
                    }
                    break;
                default:
                    // Once the swing window in Values[20] to Values[21] has passed, a new window
                    // starts now and lasts a random span between Values[18] and Values[19]. No
                    // movement happens on that call.
                    if (Values[2].ParamValue > Values[21].ParamValue)    //Timerino
                    {
                        Values[20].ParamValue = Values[2].ParamValue;     //Time.time
                        Values[21].ParamValue = Values[20].ParamValue + UnityEngine.Random.Range(Values[18].ParamValue, Values[19].ParamValue);
                    }
                    else
                    {
                        // The y offset is Values[23] times the direction in Values[22] times the
                        // curve value at the window progress. InverseLerp clamps that progress to
                        // 0 to 1. For example, with Values[23] = 0.5, direction -1 and a curve
                        // value of 0.8 halfway through, the target sits 0.4 below the centre.
                        TargetVector = new Vector3(TargetVector2.x, TargetVector2.y + Values[23].ParamValue * Values[22].ParamValue * GetComponent<CurveHolderScr>().Curver.Evaluate(                                              //Swingo, AttackDirection
                                                        Mathf.InverseLerp(Values[20].ParamValue, Values[21].ParamValue, Values[2].ParamValue)),       //Timerino, //Time.time
                                                        TargetVector2.z);

                        CurrPos = Vector3.Lerp(CurrPos, TargetVector, Values[11].ParamValue);      //MovementRate

                        transform.position = CurrPos;
                    }
                    break;

            }
        }
    }

    private void UnmakePlayerOtherCombatM()
    {
        Explore_Movement Expo_Move = Player.GetComponent<Explore_Movement>();
        // Returns the player from the OtherFigthing state to Selecting. Any other fight state is
        // left as it is.
        if (Expo_Move.Fight_States == Explore_Movement.Fighting_States.OtherFigthing)
        {
            Expo_Move.Fight_States = Explore_Movement.Fighting_States.Selecting;
        }
    }

    private void ItormonHurtingM()
    {
        HurtingRecoveryM();
    }

    private void ItormonRecoveringM()
    {
        MakeItormonCombatPrepM();
    }

    private void ItormonFlashingM()
    {
        // Until the flash deadline in Values[0] passes, the player is hurt repeatedly. Values[1]
        // serves here as the time of the next allowed hit, not as the phase start.
        if (Values[2].ParamValue > Values[0].ParamValue)    //Time.time
        {
            MakeItormonCombatPrepM();
        }
        else
        {
            
            Explore_Movement Expo_Move = Player.GetComponent<Explore_Movement>();
            // Ducking avoids the damage completely. Each hit costs Attacks[0].Damage.
            if (Expo_Move.CurrBattleState != Explore_Movement.PlayerBattleStates.Ducking && (Values[2].ParamValue > Values[1].ParamValue))
            {

                Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Attacks[0].Damage;

                // The player's state is switched to Hurting/Damaged only if not already Damaged.
                // Health still drops on every tick regardless.
                if (Expo_Move.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                {
                    Expo_Move.Fight_States = Explore_Movement.Fighting_States.Hurting;
                    Expo_Move.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
                }

                // The next hit becomes possible after a random gap between Values[17] and
                // Values[18]. For example, a hit at time 5 with a range of 0.5 to 1 allows the
                // next one between 5.5 and 6.
                Values[1].ParamValue = Values[2].ParamValue + UnityEngine.Random.Range(Values[17].ParamValue, Values[18].ParamValue);
            }
        }
    }

    private void ItormonFlashesPreppingM()
    {
        // Every call, before the deadline check, the player is pulled out of OtherFigthing.
        UnmakePlayerOtherCombatM();

        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            Values[1].ParamValue = Values[2].ParamValue;
            // Starts the OtherAttacking phase, with a length drawn from Values[15] to Values[16].
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[15].ParamValue, Values[16].ParamValue);

            CurrCombatState = CombatStates.OtherAttacking;
        }
    }

    private void ItormonAwaitingAttackM()
    {
        if(Values[2].ParamValue > Values[0].ParamValue)    //Time.time
        {
            MakeItormonCombatPrepM();
        }
    }

    private void ItormonCorrectM()
    {
        if(Values[2].ParamValue > Values[0].ParamValue)    //Time.time
        {
            Values[1].ParamValue = Values[2].ParamValue;
            // After a correct response, the enemy goes to Tired for a span drawn from Values[13]
            // to Values[14].
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[13].ParamValue, Values[14].ParamValue);
            CurrCombatState = CombatStates.Tired;
        }
    }

    private void ItormonErrorM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)    //Time.time
        {
            MakeItormonCombatPrepM();
        }
        else
        {
            //Check to see if the Player's character tries to steal it's energy.
            Explore_Movement Expo_Move = Player.GetComponent<Explore_Movement>();
            // While the error window is open, a player in OtherFigthing and HoldHurting loses
            // Values[19] health, rounded to an integer, each time the tick timer in Values[1]
            // expires. The next tick comes a random span between Values[20] and Values[21] later.
            if (Expo_Move.Fight_States == Explore_Movement.Fighting_States.OtherFigthing &&
                Expo_Move.CurrOtherCombatState == Explore_Movement.OtherCombatStates.HoldHurting &&
                Values[2].ParamValue > Values[1].ParamValue)      //Time.time
            {
                Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Mathf.RoundToInt(Values[19].ParamValue);
                Values[1].ParamValue = Values[2].ParamValue + UnityEngine.Random.Range(Values[20].ParamValue, Values[21].ParamValue);
            }
        }
    }

    public void ItormonMakeErrorM()
    {
        //Set it into a "Moving Out" phase, so the Player gets a slight opening.
        Values[1].ParamValue = Values[2].ParamValue;
        // Opens the MovingOut window. Its length is drawn from Values[11] to Values[12], and
        // ItormonErrorM uses it as its deadline.
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[11].ParamValue , Values[12].ParamValue);     //ReturnThreshholdMin and ReturnThreshholdMax

        CurrCombatState = CombatStates.MovingOut;
    }

    public void ItormonMakeCorrectM()
    {
        Values[1].ParamValue = Values[2].ParamValue;
        // Both outcomes of the player's response restart the timer. A correct answer leads to
        // MovingIn with a span from Values[9] to Values[10].
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[9].ParamValue, Values[10].ParamValue);     //ResponseMin and ResponseMax

        CurrCombatState = CombatStates.MovingIn;
    }

    private void ItormonAwaitingResponseM()
    {
        UnmakePlayerOtherCombatM();
    }

    private void ItormonCountingDownM()
    {
        if(Values[2].ParamValue > Values[0].ParamValue)    //Time.time
        {
            Values[1].ParamValue = Values[2].ParamValue;
            // After the countdown, the attack phase lasts a random span between Values[7] and
            // Values[8].
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[7].ParamValue, Values[8].ParamValue);   //AttackMin and AttackMax

            CurrCombatState = CombatStates.Attacking;
        }
    }

    private void ItormonShowingIconsM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)    //Time.time
        {
            Values[1].ParamValue = Values[2].ParamValue;
            // The Responding phase gets a fixed three-second window instead of a random one.
            Values[0].ParamValue = Values[1].ParamValue + 3;   //+3 sec

            CurrCombatState = CombatStates.Responding;
        }
    }

    private void ItormonPreppingM()
    {
        if(Values[2].ParamValue > Values[0].ParamValue)    //Time.time
        {
            // Results of 2 or below go to the selective route (Hinting). Anything higher goes to
            // the flasher route (SecondMoveIn).
            int BlubCheck = Trackington.RandomizerMethod(5, 0, 50000);
            if (BlubCheck <= 2)
            {
                MakeItormonSelectiveM();
            }
            else
            {
                MakeItormonFlasherM();
            }
        }
    }

    private void MakeItormonFlasherM()
    {
        Values[1].ParamValue = Values[2].ParamValue;
        // The flasher route waits a span drawn from Values[5] to Values[6]. The selective route
        // below uses Values[3] to Values[4].
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[5].ParamValue, Values[6].ParamValue);

        CurrCombatState = CombatStates.SecondMoveIn;
    }

    private void MakeItormonSelectiveM()
    {
        Values[1].ParamValue = Values[2].ParamValue;
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue);

        CurrCombatState = CombatStates.Hinting;
    }

    /// <summary>
    /// Only used if the Player strikes the Itormon when it's not in active combat.
    /// </summary>
    private void FriendlyMonitorM()
    {
        Explore_Movement Expo_Move = Player.GetComponent<Explore_Movement>();
        if(Expo_Move.Fight_States == Explore_Movement.Fighting_States.OtherFigthing)     //If the Player is meant to be OTHER attacking
        {
            // Only a blocked hold moves the idle Itormon into combat. Other hold results keep it
            // friendly.
            if(Expo_Move.CurrOtherCombatState == Explore_Movement.OtherCombatStates.HoldBlocked)
            {
                MakeItormonCombatPrepM();
            }
        }
    }

    private void MakeItormonCombatPrepM()
    {
        Values[1].ParamValue = Values[2].ParamValue;
        // The prep length is drawn from the AttackTimes pair, not from Values.
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(AttackTimes[0], AttackTimes[1]);

        CurrCombatState = CombatStates.Prepping;
    }

    private void ItormonSpritterAndMinatorManagerM()
    {
        // While hurting, the sprite is never flipped. The direction comes from picking Anims[1] or
        // Anims[2] instead. In every other state, Anims[0] plays and the flip faces the player.
        if (CurrCombatState == CombatStates.Hurting)
        {
            Spritter.FlipX = false;

            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[1].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text);
            }
        }
        else if(PlayerLeft)
        {
            Spritter.FlipX = true;

            Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
        }
        else
        {
            Spritter.FlipX = false;

            Trackington.MakeAnimPlay(EnemyAnimator, Anims[0].Text);
        }
    }

    private void VolcarillaRecoveringM()
    {
        // If the rage counter in Values[4] has reached the threshold in Values[3], recovery leads
        // straight into a rage. Otherwise the enemy goes to Tired with a rage feed amount that
        // depends on whether it is currently in SecondaryIdle.
        if (Values[4].ParamValue >= Values[3].ParamValue)      //AmountOfTimesToRage
        {
            MakeVolcarillaRageM();
        }
        else
        {
            if (CurrCombatState != CombatStates.SecondaryIdle)
            {
                MakeVolcarillaPissedM(Values[5].ParamValue);        //ProvocationLightRageDepleteRate
            }
            else
            {
                MakeVolcarillaPissedM(Values[8].ParamValue);
            }
        }
    }

    private void VolcarillaHurtingM()
    {
        // The hurt clip depends on the state recorded before the hurt, with separate left and
        // right clips. The recovery step then runs on every call.
        if (PreCombatState == CombatStates.SecondaryIdle)
        {
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[18].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[19].Text);
            }
        }
        else
        {
            //Mz01
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[16].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[17].Text);
            }
        }
        HurtingRecoveryM();
    }

    private void VolcarillaCoolingDownM()
    {
        // Assigning with = replaces any earlier completion handler, so only the cooldown delegator
        // runs when the current clip ends.
        EnemyAnimator.AnimationCompleted = VolcarillaCoolingDownDelgator;
    }

    private void VolcarillaCoolingDownDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // Lowers the rage counter in proportion to how far the current time is through the span
        // from Values[1] to Values[1] plus ClipTimeSeconds. For example, with Values[3] = 4, a
        // start at 10, a span of 2 and a current time of 11, progress is 0.5 and the counter
        // becomes 2. At or past the end of the span it becomes 0.
        Values[4].ParamValue = Mathf.Lerp(Values[3].ParamValue, 0, Mathf.InverseLerp(Values[1].ParamValue, Values[1].ParamValue + EnemyAnimator.ClipTimeSeconds, Values[2].ParamValue));
        MakeCombatVolcarillaPrepM(true);
    }

    private void VolcarillaAfterRagingM()
    {
        // After the rage window, the enemy plays a side-specific clip, records the current time in
        // Values[1] and moves to MovingOut.
        if (Values[2].ParamValue > Values[0].ParamValue)        //Time.time
        {
            //Mz02
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[12].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[13].Text);
            }
            Values[1].ParamValue = Values[2].ParamValue;       //CurrScriptTimer equ Time.time
            CurrCombatState = CombatStates.MovingOut;
        }
    }

    private void VolcarillaRagingM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            // Recording the current state lets VolcarillaNormalAttackDelgator tell a rage attack
            // apart from a normal one when the attack clip finishes.
            PreCombatState = CurrCombatState;
            AttackLimiter = 0;
            BeatableGhost = false;

            // A rage always uses the last entry in Attacks. The wind-up lasts a span between
            // Values[21] and Values[22] before Hinting turns it into the strike.
            AttackNumber = Attacks.Count - 1;

            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Attacks[AttackNumber].PreAttackAnimLeft);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Attacks[AttackNumber].PreAttackAnimRight);
            }

            Values[1].ParamValue = Values[2].ParamValue;       //CurrScriptTimer equ Time.time
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[21].ParamValue, Values[22].ParamValue);


            CurrCombatState = CombatStates.Hinting;
        }
    }

    private void MakeVolcarillaRageM()
    {
        //Mz00
        if (PlayerLeft)
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text);
        }
        else
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
        }

        Values[1].ParamValue = Values[2].ParamValue;       //CurrScriptTimer equ Time.time

        // The rage build-up lasts a span drawn from Values[19] to Values[20] in the MovingIn
        // state.
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[19].ParamValue, Values[20].ParamValue);

        CurrCombatState = CombatStates.MovingIn;
    }

    private void VolcarillaTurnedM()
    {
        // The turned phase ends at its deadline with a full prep reset.
        if (Values[2].ParamValue > Values[0].ParamValue)
        {
            MakeCombatVolcarillaPrepM(true);
        }
    }

    private void VolcarillaAssHurtingM()
    {
        // Waits for the current hurt clip to finish before moving to SecondaryIdle.
        EnemyAnimator.AnimationCompleted = AssHurtingDelgator;
    }

    private void AssHurtingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        //Vico06
        if (PlayerLeft)
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[4].Text);
        }
        else
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[5].Text);
        }

        Values[1].ParamValue = Values[2].ParamValue;       //CurrScriptTimer equ Time.time

        // SecondaryIdle lasts a span drawn from Values[17] to Values[18].
        Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[17].ParamValue, Values[18].ParamValue);

        CurrCombatState = CombatStates.SecondaryIdle;
    }

    public void MakeVolcarillaAssHurtM()
    {
        //Vico05
        if (PlayerLeft)
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[2].Text);
        }
        else
        {
            Trackington.MakeAnimPlay(EnemyAnimator, Anims[3].Text);
        }

        // Plays the hurt clip and moves to SecondMoveIn. The completion handler is only assigned
        // later, by VolcarillaAssHurtingM.
        CurrCombatState = CombatStates.SecondMoveIn;
    }

    private void VolcarillaColliderCorrecterScr()
    {
        CapsuleCollider Caply = GetComponent<CapsuleCollider>();
        if(PlayerLeft)
        {
            // Shifts the capsule 0.04 toward the player's side along x and keeps its y and z. This
            // runs from the friendly idle path.
            Caply.center = new Vector3(-0.04f, Caply.center.y, Caply.center.z);
        }
        else
        {
            Caply.center = new Vector3(0.04f, Caply.center.y, Caply.center.z);
        }
    }

    private void VolcarillaAttackingM()
    {
        // AttackLimiter makes the hit check run only once per attack. It stays 0 until the
        // animator reaches the attack's damage frame, and is then set to 1 whatever the outcome.
        switch (AttackLimiter)
        {
            case 0:
                if (EnemyAnimator.CurrentFrame >= Attacks[AttackNumber].AnimDamageFrame)
                {
                    bool HasTheyHit = false;
                    Explore_Movement Expo_Move = Player.GetComponent<Explore_Movement>();
                    for(int i = 0; i < Attacks[AttackNumber].AreasOfHit.Length; i++)
                    {
                        // The player is hit if their current battle state matches any entry in the
                        // attack's AreasOfHit. An empty array means the attack always misses.
                        if(Expo_Move.CurrBattleState == Attacks[AttackNumber].AreasOfHit[i])
                        {
                            HasTheyHit = true;
                            break;
                        }

                    }

                    if (HasTheyHit)
                    {
                        // A counter takes priority over defending. It stuns the enemy for a span
                        // drawn from StunTimes, timed from Time.time, and plays the player's
                        // counter sound.
                        if (Expo_Move.Countering)
                        {
                            Values[1].ParamValue = Time.time;
                            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(StunTimes[0], StunTimes[1]);

                            ShieldCounterPartsM(Attacks[AttackNumber].StaminaRegenOnMiss);



                            Trackington.PlayOneShotOnSecondary(Player.GetComponent<Explore_Movement>().CharacterSounds[11].Clip);
                            CurrCombatState = CombatStates.Stunned;
                        }
                        else if (!Expo_Move.Defending)
                        {
                            // An undefended player already in the Damaged state takes no further
                            // damage from this attack.
                            if (Expo_Move.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                            {
                                Player.GetComponent<PlayerHeatlhScript>().CurrentHealth -= Attacks[AttackNumber].Damage;

                                if (Expo_Move.CurrBattleState != Explore_Movement.PlayerBattleStates.Damaged)
                                {
                                    Expo_Move.Fight_States = Explore_Movement.Fighting_States.Hurting;
                                    Expo_Move.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;

                                    // BeatableGhost is set only when damage or shield damage is
                                    // dealt. It decides which branch the completion delegator
                                    // takes.
                                    BeatableGhost = true;
                                }
                            }
                        }
                        else
                        {
                            ShieldDamagingM(Attacks[AttackNumber].Damage);

                            BeatableGhost = true;
                        }
                    }
                    else
                    {
                        // On a miss, the attack's StaminaRegenOnMiss value is passed to the player
                        // stamina method.
                        AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                    }

                    AttackLimiter = 1;
                }

                break;
            default:
                // After the hit check, every later call reassigns the completion handler until the
                // clip ends.
                EnemyAnimator.AnimationCompleted = VolcarillaNormalAttackDelgator;
                break;
        }
    }

    private void VolcarillaLaughingM()
    {
        // The laugh holds until its deadline, replaying the side-specific laugh clip each call,
        // then returns to a full prep.
        if (Values[2].ParamValue > Values[0].ParamValue)        //Time.time
        {
            MakeCombatVolcarillaPrepM(true);
        }
        else
        {
            //Mz05
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[6].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[7].Text);
            }
        }
    }

    private void VolcarillaNormalAttackDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // An attack that began from MovingIn, meaning a rage attack, leads to SecondResponding
        // with a span drawn from Values[23] to Values[24].
        if (PreCombatState == CombatStates.MovingIn)
        {
            //Mz03
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[14].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[15].Text);
            }

            Values[1].ParamValue = Values[2].ParamValue;       //CurrScriptTimer equ Time.time

            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[23].ParamValue, Values[24].ParamValue);


            CurrCombatState = CombatStates.SecondResponding;
        }
        else if (BeatableGhost)
        {
            //Mz05
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[6].Text);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Anims[7].Text);
            }

            // Attacks 0 and 1 feed a negative Values[25] to the rage helper. Higher attacks feed a
            // negative Values[26]. After that comes a Responding window drawn from Values[15] to
            // Values[16].
            if (AttackNumber <= 1)
            {
                VolcarillaRageFeedingM(-Values[25].ParamValue);
            }
            else
            {
                VolcarillaRageFeedingM(-Values[26].ParamValue);
            }

            Values[1].ParamValue = Values[2].ParamValue;       //CurrScriptTimer equ Time.time
            Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[15].ParamValue, Values[16].ParamValue);
            CurrCombatState = CombatStates.Responding;
        }
        else
        {
            // An attack that did no damage makes the enemy Tired. The rage feed is Values[6] for
            // attacks 0 and 1 and Values[7] otherwise.
            if(AttackNumber <= 1)
            {
                MakeVolcarillaPissedM(Values[6].ParamValue);
            }
            else
            {
                MakeVolcarillaPissedM(Values[7].ParamValue);
            }
        }
    }

    private void VolcarillaHintingM()
    {

        // This check uses >= while most deadlines here use >. At the deadline the strike clip
        // starts and the attack check in VolcarillaAttackingM takes over.
        if (Values[2].ParamValue >= Values[0].ParamValue)        //Time.time
        {
            //They've tried to attack the player, so the Volcarilla can now punish them for it.
            //This is Combat Alphabet's version of a Hit Reaction animation, so an un-attacking Player won't get hit or whatever.
            if (PlayerLeft)
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Attacks[AttackNumber].AttackAnimLeft);
            }
            else
            {
                Trackington.MakeAnimPlay(EnemyAnimator, Attacks[AttackNumber].AttackAnimRight);
            }

            CurrCombatState = CombatStates.Attacking;
        }
        else
        {
            if (AttackNumber <= 1)
            {
                // For attacks 0 and 1, the tracker may re-roll AttackNumber during the wind-up.
                // PlayFromFrame then switches to the new wind-up clip at the current frame, so the
                // pose continues without restarting.
                VolcarillaBoopTrackerM();

                if (PlayerLeft)
                {
                    if (EnemyAnimator.IsPlaying(Attacks[AttackNumber].PreAttackAnimLeft) == false)
                    {
                        EnemyAnimator.PlayFromFrame(Attacks[AttackNumber].PreAttackAnimLeft, EnemyAnimator.CurrentFrame);
                    }
                }
                else
                {
                    if (EnemyAnimator.IsPlaying(Attacks[AttackNumber].PreAttackAnimRight) == false)
                    {
                        EnemyAnimator.PlayFromFrame(Attacks[AttackNumber].PreAttackAnimRight, EnemyAnimator.CurrentFrame);
                    }
                }
            }
            else
            {
                //Maintain it's position in the "Stance" animation, since she will be looking at the player anyway.
                if (PlayerLeft)
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Attacks[AttackNumber].PreAttackAnimLeft);
                }
                else
                {
                    Trackington.MakeAnimPlay(EnemyAnimator, Attacks[AttackNumber].PreAttackAnimRight);
                }
            }
        }
    }

    private void VolcarillaBoopTrackerM()
    {
        Explore_Movement Expo_Move = Player.GetComponent<Explore_Movement>();
        if (Values[2].ParamValue > Values[1].ParamValue)        //Time.time
        {
            // Re-rolls which of the two light attacks is prepared. The next re-roll waits a span
            // drawn from Values[13] to Values[14].
            AttackNumber = Trackington.RandomizerMethod(2, 0, 20000);

            Values[1].ParamValue = Values[2].ParamValue + UnityEngine.Random.Range(Values[13].ParamValue, Values[14].ParamValue);
        }
    }

    private void VolcarillaPreppingM()
    {
        // The rage threshold is checked before the attack deadline, so a full rage counter always
        // wins over a normal attack.
        if(Values[4].ParamValue >= Values[3].ParamValue)      //AmountOfTimesToRage
        {
            MakeVolcarillaRageM();
        }
        else if (Values[2].ParamValue > Values[0].ParamValue)        //Time.time
        {
            PreCombatState = CurrCombatState;
            AttackLimiter = 0;
            BeatableGhost = false;

            // Choosing the attack also clears the per-attack flags. Wind-up length comes from
            // Values[9] to Values[10] for attacks 0 and 1, and from Values[11] to Values[12] for
            // the rest.
            AttackNumber = Trackington.RandomizerMethod(4, 0, 40000);
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
            }
            else
            {
                EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimRight);
            }

            Values[1].ParamValue = Values[2].ParamValue;       //CurrScriptTimer equ Time.time
            if (AttackNumber <= 1)
            {
                Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[9].ParamValue, Values[10].ParamValue);
            }
            else
            {
                Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(Values[11].ParamValue, Values[12].ParamValue);
            }

            CurrCombatState = CombatStates.Hinting;
        }
        else
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[1].Text);
            }
            else
            {
                EnemyAnimator.Play(Anims[0].Text);
            }
        }
    }

    private void VolcarillaPissedM()
    {
        EnemyAnimator.AnimationCompleted = VolcarillaPissedDelgator;
    }

    private void VolcarillaPissedDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        // PreCombatState becomes the current state, which is Tired after MakeVolcarillaPissedM.
        // This keeps the prep below from routing back into the pissed branch.
        PreCombatState = CurrCombatState;

        MakeCombatVolcarillaPrepM(true);
    }

    private void VolcarillaFriendlyM()
    {
        AttackLimiter = 0;
        Explore_Movement Expo_Move = Player.GetComponent<Explore_Movement>();

        // Any player attack starts combat. Otherwise the enemy idles facing the player, with its
        // collider shifted to match.
        if (Expo_Move.IsAttacking == true)
        {
            MakeCombatVolcarillaPrepM(true);
        }
        else
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[1].Text);
            }
            else
            {
                EnemyAnimator.Play(Anims[0].Text);
            }

            VolcarillaColliderCorrecterScr();
        }
    }

    private void MakeCombatVolcarillaPrepM(bool Resetter)
    {
        CurrCombatState = CombatStates.Prepping;
        // The first prep enables the rage helper and the particle object. They are not switched
        // off again here.
        if (BlowParticles.activeInHierarchy == false)
        {
            GetComponent<VolcarillaRageHelperScr>().enabled = true;
            BlowParticles.SetActive(true);
        }

        // Coming from Friendly, the prep ends in Tired via the pissed path instead of Prepping,
        // and feeds Values[5].
        if (PreCombatState == CombatStates.Friendly)
        {
            MakeVolcarillaPissedM(Values[5].ParamValue);
        }
        else
        {
            if (Resetter)
            {
                Values[1].ParamValue = Values[2].ParamValue;
                Values[0].ParamValue = Values[1].ParamValue + UnityEngine.Random.Range(AttackTimes[0], AttackTimes[1]);
            }

            CurrCombatState = CombatStates.Prepping;
        }
    }

    private void MakeVolcarillaPissedM(float Val)
    {
        if (PlayerLeft)
        {
            EnemyAnimator.Play(Anims[8].Text);
        }
        else
        {
            EnemyAnimator.Play(Anims[9].Text);
        }

        // Passes the feed amount to the helper's SpawnChunkM. Negative amounts are passed after
        // damaging attacks.
        VolcarillaRageFeedingM(Val);

        CurrCombatState = CombatStates.Tired;
    }

    private void VolcarillaRageFeedingM(float FeedVal)
    {
        GetComponent<VolcarillaRageHelperScr>().SpawnChunkM(FeedVal);
    }

    private void MonkanLeavingM()
    {
        if (PlayerLeft)
        {
            // Translate works in local space by default. The enemy drifts up and away from the
            // player at Values[28] units per second.
            transform.Translate(new Vector3(1, 1, 0) * Values[28].ParamValue * Time.deltaTime);
        }
        else
        {
            transform.Translate(new Vector3(-1, 1, 0) * Values[28].ParamValue * Time.deltaTime);
        }

        // Once the enemy is farther than Values[29] from the player, the player returns to
        // Exploring and this enemy is handed back to ObjectPool.
        if (Vector3.Distance(transform.position, Player.transform.position) > Values[29].ParamValue)         //MinimumDeleteRadius
        {
            Explore_Movement Expo_Move = Player.GetComponent<Explore_Movement>();

            Expo_Move.Over_State = Explore_Movement.Player_States.Exploring;

            ObjectPool.Recycle(this);
        }
    }

    private void StunnedMonkanM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)        //Time.time
        {
            Values[1].ParamValue = Values[2].ParamValue;
            // The next window length is the difference Values[27] minus Values[26], not a random
            // draw.
            Values[0].ParamValue = Values[1].ParamValue + (Values[27].ParamValue - Values[26].ParamValue);

            // Stores the current position as the start point for the resumed attack.
            StartAttackPos = transform.position;

            if (PreCombatState == CombatStates.Friendly)
            {
                MakeCombatMonkanPrepM(true);
            }
            else
            {
                CurrCombatState = PreCombatState;
            }
        }
        else
        {
            if (PlayerLeft)
            {
                EnemyAnimator.Play(Anims[22].Text);
            }
            else
            {
                EnemyAnimator.Play(Anims[23].Text);
            }
        }
    }

    private void DownedMonkanM()
    {
        if (Values[2].ParamValue > Values[0].ParamValue)        //Time.time
        {
            MakeCombatMonkanPrepM(true);
        }
    }

    private void MonkanCountingM()
    {
        // Before jumping, the enemy draws a jump value into Values[19] from Values[20] to
        // Values[21].
        if (Values[2].ParamValue > Values[0].ParamValue)        //Time.time
        {
            Values[19].ParamValue = UnityEngine.Random.Range(Values[20].ParamValue, Values[21].ParamValue);
            MakeMonkanJumpM();
        }
    }

    private void MonkanCountingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        MakeMonkanJumpM();
    }




    private void MonkanRobbingM()
    {
        Explore_Movement Expo_Move = Player.GetComponent<Explore_Movement>();
        if (Expo_Move.Fight_States == Explore_Movement.Fighting_States.OtherFigthing &&
            Expo_Move.CurrOtherCombatState == Explore_Movement.OtherCombatStates.CoveredInShit)
        {
            PlayerPurseScript PlaySar = Player.GetComponent<PlayerPurseScript>();
            // Robbing happens only while the player is covered and has money, at most once per
            // give timer in Values[0].
            if (PlaySar.PlayerMoney > 0 && (Values[2].ParamValue > Values[0].ParamValue))        //Time.time
            {
                // Takes a rounded random amount, capped at what the player holds. For example,
                // with 5 money and a roll of 8, Values[17] gains 5 and the player is left with 0.
                int HandleRob = Mathf.RoundToInt(UnityEngine.Random.Range(Values[15].ParamValue, Values[16].ParamValue));    //RobAmountMin and RobAmountMax

                if (PlaySar.PlayerMoney >= HandleRob)
                {
                    PlaySar.PlayerMoney -= HandleRob;

                    Values[17].ParamValue += HandleRob;      //MoneyHeld equ MoneyHeld + HandleRob
                }
                else
                {
                    Values[17].ParamValue += PlaySar.PlayerMoney;      //MoneyHeld equ MoneyHeld + PlaySar.PlayerMoney

                    PlaySar.PlayerMoney = 0;
                }


                Values[0].ParamValue = Values[2].ParamValue + UnityEngine.Random.Range(Values[13].ParamValue, Values[14].ParamValue);        //Time.time      //GiveMin and GiveMax
            }

        }
        else
        {
            // When the player is no longer covered, the enemy draws a new jump value and retreats.
            Values[19].ParamValue = UnityEngine.Random.Range(Values[20].ParamValue, Values[21].ParamValue);
            MakeMonkanRetreatJumpM();
        }
    }

    private void MonkanSwitchJumpingM()
    {

        // Only acts on calls where MonkanJumpingM returns true. AttackLimiter then chooses between
        // starting the switch attack (0) and the fall (any other value).
        if (MonkanJumpingM())
        {
            if (AttackLimiter == 0)
            {
                MonkanMakeSwitchAttackM();
            }
            else
            {
                MonkanSwitchFallMakerM();
            }
        }
    }
}
