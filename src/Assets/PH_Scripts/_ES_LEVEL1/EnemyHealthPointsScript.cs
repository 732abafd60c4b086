/*
 * Runs the combat state behaviours of the Batty, PartyGhost and PvtSalty enemies from one partial
 * class. The state methods mostly compare Time.time with a deadline kept in Values[0], place or
 * move the transform, and pick the next state by setting CurrCombatState. Several transitions
 * happen in tk2d AnimationCompleted callbacks that the state methods register, so a state can end
 * when a clip finishes rather than on a timer. Values, CurrUpDowPos and AttackLimiter are shared,
 * and their meaning depends on the behaviour: Values[2] is the hint end time for Batty but the
 * current bob offset for PartyGhost. PlayerLeft and PlayerRight select mirrored positions,
 * rotations and animations.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public partial class EnemyHealthPointsScript : MonoBehaviour {

    /// <summary>
    /// Computes the Batty tackle pose from the clock alone, so each call places the enemy exactly
    /// for the current time between Values[1] (start) and Values[0] (end), both set in
    /// BattyHintingM. The Top path runs an approach and three arc phases; the Bottom path runs an
    /// approach, four quarter-arcs forming a loop around PlayerStartCombatPos, then an exit on the
    /// mirrored side. After the approach, motion and rotation change only when exactly one of
    /// PlayerLeft and PlayerRight is true.
    /// </summary>
    void BattyLowTacklingM() {
    #region Time_Setups
        float CT = Time.time; // current time

        // Total tackle duration. BattyHintingM makes it Values[15]*(1+Values[18]) for Top and
        // Values[15]*2 for Bottom.
        float StartEndTimes = Values[0].ParamValue - Values[1].ParamValue;
        float ActualResultsCalculations = 0f;
        Vector3 NextForStart = new Vector3();
        Vector3 NextForEnd = new Vector3();

        float FirstTiming = 0f;
        float SecondTiming = 0f;
        float ThirdTiming = 0f;
    #endregion
        switch (CurrUpDowPos) {
            case UpperDownerPos.Top:
                #region Timing_Setup
                // Phase boundaries as fractions of the duration. Example: start 10, duration 2,
                // Values[19]=0.5, Values[20]=0.5, Values[18]=0.2 gives First 10.8, Second 11.2,
                // Third 11.6, End 11.8.
                FirstTiming = Values[1].ParamValue + StartEndTimes * (Values[19].ParamValue - Values[18].ParamValue / 2);
                SecondTiming = FirstTiming + StartEndTimes * (Values[20].ParamValue / 2 - Values[18].ParamValue / 4);
                ThirdTiming = SecondTiming + StartEndTimes * (Values[20].ParamValue / 2 - Values[18].ParamValue / 4);
                float EndTiming = ThirdTiming + StartEndTimes * (Values[18].ParamValue / 2);
                #endregion
                //LERP SMOOTHOUTS!!!!
                #region Time_Updates
                if (CT <= FirstTiming) {

                    // StartAttackPos is the x/y offset captured when hinting ended, so the
                    // approach runs from where the hint left the enemy to the player's combat
                    // position.
                    NextForStart = PlayerStartCombatPos + StartAttackPos;
                    NextForEnd = PlayerStartCombatPos;
                    // This is the part of the phase removed from the vertical window, so y
                    // finishes after fraction Values[22] of the phase while x and z use the whole
                    // phase. Example: phase 10 to 10.8 with Values[22]=0.5 cuts 0.4, so y arrives
                    // at 10.4.
                    ActualResultsCalculations = (FirstTiming - Values[1].ParamValue) * (1 - Values[22].ParamValue);
                    #endregion
                    #region Actual_Motion_Setters
                    // InverseLerp clamps to 0..1, so once the shorter vertical window ends y stays
                    // at its target for the rest of the phase.
                    float MoveHorzLerp = Mathf.InverseLerp(Values[1].ParamValue, FirstTiming, CT);
                    float MovevertLerp = Mathf.InverseLerp(Values[1].ParamValue, FirstTiming - ActualResultsCalculations, CT);

                    transform.position = new Vector3(
                        Mathf.Lerp(NextForStart.x, NextForEnd.x, MoveHorzLerp),
                        Mathf.Lerp(NextForStart.y, NextForEnd.y, MovevertLerp),
                        Mathf.Lerp(NextForStart.z, NextForEnd.z, MoveHorzLerp)
                        );
                    // Rotation is only about z and follows the horizontal ratio, turning a quarter
                    // turn per phase.
                    if (PlayerLeft && !PlayerRight) {
                        BattyRottInTackleM(0, -90, MoveHorzLerp);
                    }
                    else if (PlayerRight && !PlayerLeft) {
                        BattyRottInTackleM(0, 90, MoveHorzLerp);
                    }
                    #endregion
                }
                else if (CT > FirstTiming && CT <= SecondTiming) {

                    ActualResultsCalculations = (SecondTiming - FirstTiming) * (1 - Values[22].ParamValue);
                    #region Actual_Motion_Setters
                    float MoveHorzLerp = Mathf.InverseLerp(FirstTiming, SecondTiming, CT);
                    float MovevertLerp = Mathf.InverseLerp(FirstTiming, SecondTiming - ActualResultsCalculations, CT);
                    if (PlayerLeft && !PlayerRight) {
                        // Here x uses the early-finishing ratio and y the full one, and the next
                        // phase swaps them. The path reaches the side first and then the top,
                        // which rounds the corners of the loop instead of moving in straight
                        // diagonals.
                        TackleMoverM(Vector3.zero, new Vector3(-Values[16].ParamValue, Values[17].ParamValue / 2, 0), MovevertLerp, MoveHorzLerp, MoveHorzLerp);
                        BattyRottInTackleM(-90, -180, MoveHorzLerp);
                    }
                    else if (PlayerRight && !PlayerLeft) {
                        TackleMoverM(Vector3.zero, new Vector3(Values[16].ParamValue, Values[17].ParamValue / 2, 0), MovevertLerp, MoveHorzLerp, MoveHorzLerp);
                        BattyRottInTackleM(90, 180, MoveHorzLerp);
                    }
                    #endregion
                }
                else if (CT > SecondTiming && CT <= ThirdTiming) {

                    ActualResultsCalculations = (ThirdTiming - SecondTiming) * (1 - Values[22].ParamValue);
                    #region Actual_Movers
                    float MoveHorzLerp = Mathf.InverseLerp(SecondTiming, ThirdTiming, CT);
                    float MovevertLerp = Mathf.InverseLerp(SecondTiming, ThirdTiming - ActualResultsCalculations, CT);
                    if (PlayerLeft && !PlayerRight) {
                        TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue / 2, 0), new Vector3(0, Values[17].ParamValue, 0), MoveHorzLerp, MovevertLerp, MoveHorzLerp);
                        BattyRottInTackleM(-180, -270, MoveHorzLerp);
                    }
                    else if (PlayerRight && !PlayerLeft) {
                        TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue / 2, 0), new Vector3(0, Values[17].ParamValue, 0), MoveHorzLerp, MovevertLerp, MoveHorzLerp);
                        BattyRottInTackleM(180, 270, MoveHorzLerp);
                    }
                    #endregion
                }
                else if (CT > ThirdTiming) {

                    // The last Top phase ends on the side opposite the phase-two side, at 1.2
                    // times Values[17] high. All three axes use one ratio and the rotation is left
                    // as phase three ended it.
                    ActualResultsCalculations = (EndTiming - ThirdTiming) * (1 - Values[22].ParamValue);
                    #region Actual_Position_Setters
                    float MoveHorzLerp = Mathf.InverseLerp(ThirdTiming, EndTiming, CT);
                    float MovevertLerp = Mathf.InverseLerp(ThirdTiming, EndTiming - ActualResultsCalculations, CT);
                    if (PlayerLeft && !PlayerRight) {
                        TackleMoverM(new Vector3(0, Values[17].ParamValue, 0), new Vector3(Values[16].ParamValue, Values[17].ParamValue * 1.2f, 0), MoveHorzLerp, MoveHorzLerp, MoveHorzLerp);
                    }
                    else if (PlayerRight && !PlayerLeft) {
                        TackleMoverM(new Vector3(0, Values[17].ParamValue, 0), new Vector3(-Values[16].ParamValue, Values[17].ParamValue * 1.2f, 0), MoveHorzLerp, MoveHorzLerp, MoveHorzLerp);
                    }
                }
                #endregion
                #region Time_Updates
                // AttackLimiter is reset to 0 in BattyHintingM. If nothing raised it before the
                // end time, the miss regen is applied before stamina is charged in
                // BattyAttackEndCheckM.
                if (CT > Values[0].ParamValue) {
                    if (AttackLimiter == 0) {
                        AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                    }
                    BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
                }
                #endregion
                break;

            case UpperDownerPos.Bottom:
                #region Timing_Setup
                // Example: start 10, Values[15]=1 (duration 2), Values[19]=0.4, Values[20]=0.6
                // gives 10.4, 10.7, 11.0, 11.3, 11.6 and Sixth 12.0. When Values[19]+Values[20] is
                // 1, Sixth meets Values[0].
                FirstTiming = Values[1].ParamValue + StartEndTimes * (Values[19].ParamValue / 2);
                SecondTiming = FirstTiming + StartEndTimes * (Values[20].ParamValue / 4);
                ThirdTiming = SecondTiming + StartEndTimes * (Values[20].ParamValue / 4);
                float FourthTiming = ThirdTiming + StartEndTimes * (Values[20].ParamValue / 4);
                float FifthTiming = FourthTiming + StartEndTimes * (Values[20].ParamValue / 4);
                float SixthTiming = FifthTiming + StartEndTimes * (Values[19].ParamValue / 2);
                #endregion
                //LERP SMOOTHOUTS!!!!
                #region Time_Updates
                if (CT <= FirstTiming) {

                    NextForStart = PlayerStartCombatPos + StartAttackPos;
                    NextForEnd = PlayerStartCombatPos;
                    ActualResultsCalculations = (FirstTiming - Values[1].ParamValue) * (1 - Values[22].ParamValue);
                    #endregion
                    #region Actual_Motion_Setters
                    float MoveHorzLerp = Mathf.InverseLerp(Values[1].ParamValue, FirstTiming, CT);
                    float MovevertLerp = Mathf.InverseLerp(Values[1].ParamValue, FirstTiming - ActualResultsCalculations, CT);

                    transform.position = new Vector3(
                        Mathf.Lerp(NextForStart.x, NextForEnd.x, MoveHorzLerp),
                        Mathf.Lerp(NextForStart.y, NextForEnd.y, MovevertLerp),
                        Mathf.Lerp(NextForStart.z, NextForEnd.z, MoveHorzLerp)
                        );
                    if (PlayerLeft && !PlayerRight) {
                        BattyRottInTackleM(0, -90, MoveHorzLerp);
                    }
                    else if (PlayerRight && !PlayerLeft) {
                        BattyRottInTackleM(0, 90, MoveHorzLerp);
                    }
                    #endregion
                }

                else if (CT > FirstTiming && CT <= SecondTiming) {

                    ActualResultsCalculations = (SecondTiming - FirstTiming) * (1 - Values[22].ParamValue);
                    #region Actual_Motion_Setters
                    float MoveHorzLerp = Mathf.InverseLerp(FirstTiming, SecondTiming, CT);
                    float MovevertLerp = Mathf.InverseLerp(FirstTiming, SecondTiming - ActualResultsCalculations, CT);
                    if (PlayerLeft && !PlayerRight) {
                        TackleMoverM(Vector3.zero, new Vector3(-Values[16].ParamValue, Values[17].ParamValue / 2, 0), MovevertLerp, MoveHorzLerp, MoveHorzLerp);
                        BattyRottInTackleM(-90, -180, MoveHorzLerp);
                    }
                    else if (PlayerRight && !PlayerLeft) {
                        TackleMoverM(Vector3.zero, new Vector3(Values[16].ParamValue, Values[17].ParamValue / 2, 0), MovevertLerp, MoveHorzLerp, MoveHorzLerp);
                        BattyRottInTackleM(90, 180, MoveHorzLerp);
                    }
                    #endregion
                }
                else if (CT > SecondTiming && CT <= ThirdTiming) {

                    ActualResultsCalculations = (ThirdTiming - SecondTiming) * (1 - Values[22].ParamValue);
                    #region Actual_Motion_Setters
                    float MoveHorzLerp = Mathf.InverseLerp(SecondTiming, ThirdTiming, CT);
                    float MovevertLerp = Mathf.InverseLerp(SecondTiming, ThirdTiming - ActualResultsCalculations, CT);
                    if (PlayerLeft && !PlayerRight) {
                        TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue / 2, 0), new Vector3(0, Values[17].ParamValue, 0), MoveHorzLerp, MovevertLerp, MoveHorzLerp);
                        BattyRottInTackleM(-180, -270, MoveHorzLerp);
                    }
                    else if (PlayerRight && !PlayerLeft) {
                        TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue / 2, 0), new Vector3(0, Values[17].ParamValue, 0), MoveHorzLerp, MovevertLerp, MoveHorzLerp);
                        BattyRottInTackleM(180, 270, MoveHorzLerp);
                    }
                    #endregion
                }
                else if (CT > ThirdTiming && CT <= FourthTiming) {

                    ActualResultsCalculations = (FourthTiming - ThirdTiming) * (1 - Values[22].ParamValue);
                    #region Actual_Motion_Setters
                    float MoveHorzLerp = Mathf.InverseLerp(ThirdTiming, FourthTiming, CT);
                    float MovevertLerp = Mathf.InverseLerp(ThirdTiming, FourthTiming - ActualResultsCalculations, CT);
                    if (PlayerLeft && !PlayerRight) {
                        // This continues the loop from above the player down to the other side at
                        // half height, turning from -270 to -360 (or 270 to 360).
                        TackleMoverM(new Vector3(0, Values[17].ParamValue, 0), new Vector3(Values[16].ParamValue, Values[17].ParamValue / 2, 0), MovevertLerp, MoveHorzLerp, MoveHorzLerp);
                        BattyRottInTackleM(-270, -360, MoveHorzLerp);
                    }

                    else if (PlayerRight && !PlayerLeft) {
                        TackleMoverM(new Vector3(0, Values[17].ParamValue, 0), new Vector3(-Values[16].ParamValue, Values[17].ParamValue / 2, 0), MovevertLerp, MoveHorzLerp, MoveHorzLerp);
                        BattyRottInTackleM(270, 360, MoveHorzLerp);
                    }
                    #endregion
                }
                else if (CT > FourthTiming && CT <= FifthTiming) {

                    ActualResultsCalculations = (FifthTiming - FourthTiming) * (1 - Values[22].ParamValue);
                    #region Actual_Motion_Setters
                    float MoveHorzLerp = Mathf.InverseLerp(FourthTiming, FifthTiming, CT);
                    float MovevertLerp = Mathf.InverseLerp(FourthTiming, FifthTiming - ActualResultsCalculations, CT);
                    if (PlayerLeft && !PlayerRight) {
                        // This returns to PlayerStartCombatPos. The rotation restarts at 0, which
                        // matches the ±360 reached before, so the spin continues without a jump.
                        TackleMoverM(new Vector3(Values[16].ParamValue, Values[17].ParamValue / 2, 0), Vector3.zero, MoveHorzLerp, MovevertLerp, MoveHorzLerp);
                        BattyRottInTackleM(0, -90, MoveHorzLerp);
                    }
                    else if (PlayerRight && !PlayerLeft) {
                        TackleMoverM(new Vector3(-Values[16].ParamValue, Values[17].ParamValue / 2, 0), Vector3.zero, MoveHorzLerp, MovevertLerp, MoveHorzLerp);
                        BattyRottInTackleM(0, 90, MoveHorzLerp);
                    }
                    #endregion
                }
                else if (CT > FifthTiming) {

                    ActualResultsCalculations = (SixthTiming - FifthTiming) * (1 - Values[22].ParamValue);
                    #region Actual_Position_Setters
                    float MoveHorzLerp = Mathf.InverseLerp(FifthTiming, SixthTiming, CT);
                    float MovevertLerp = Mathf.InverseLerp(FifthTiming, SixthTiming - ActualResultsCalculations, CT);

                    // The exit mirrors the x of StartAttackPos, so the enemy leaves on the side
                    // opposite to where it came in.
                    NextForStart = PlayerStartCombatPos;
                    NextForEnd = PlayerStartCombatPos + new Vector3(-StartAttackPos.x, StartAttackPos.y, StartAttackPos.z);

                    transform.position = new Vector3(
                        Mathf.Lerp(NextForStart.x, NextForEnd.x, MoveHorzLerp),
                        Mathf.Lerp(NextForStart.y, NextForEnd.y, MovevertLerp),
                        Mathf.Lerp(NextForStart.z, NextForEnd.z, MoveHorzLerp)
                        );
                }
                #endregion
                #region Time_Updates
                if (CT > Values[0].ParamValue) {
                    if (AttackLimiter == 0) {
                        AttackMissPlayerStaminaRegenM(Attacks[AttackNumber].StaminaRegenOnMiss);
                    }
                    // Both flags are toggled because the enemy now stands on the other side. If
                    // they were equal beforehand, they stay equal.
                    PlayerLeft = !PlayerLeft;
                    PlayerRight = !PlayerRight;

                    BattyAttackEndCheckM(Attacks[AttackNumber].StaminaConsume);
                }
                #endregion
                break;

        }
    }
    /// <summary>
    /// Main Mind for attacking e.g. How many times for consecutive attacking.
    /// </summary>
    void BattyAttackEndCheckM( int StaminaConsume) {
        // A negative StaminaConsume raises stamina, which the clamp caps. Example: max 10, current
        // 9, consume -3 gives 12, which is capped to 10.
        CurrStamina -= StaminaConsume;

        if (CurrStamina > MaxStamina) {
            CurrStamina = MaxStamina;
        }
        // With stamina above zero the enemy prepares again. At zero or below, the tackle rotation
        // is cleared and Values[0] becomes the tired deadline that BattyTiredM checks.
        if (CurrStamina > 0) {
            MakeCombatBattyPrepM(true);
        }
        else {
            transform.rotation = Quaternion.Euler(Vector3.zero);
            Values[0].ParamValue = Time.time + Random.Range(TiredTimes[0], TiredTimes[1]);
            CurrCombatState = CombatStates.Tired;
        }
    }
    /// <summary>
    /// Mathf.Lerp clamps the ratio, so angles never pass EndRott.
    /// </summary>
    void BattyRottInTackleM(float StartRott, float EndRott, float Lerper) {
        transform.rotation = Quaternion.Euler(
                            0,
                             0,
                            Mathf.Lerp(StartRott, EndRott, Lerper)
                        );
    }
    /// <summary>
    /// Both offsets are relative to PlayerStartCombatPos. Separate ratios per axis let callers
    /// finish one axis earlier than the others.
    /// </summary>
    void TackleMoverM(Vector3 OffsetForStarter, Vector3 OffsetForEnder, float LerpX, float LerpY, float LerpZ) {
        Vector3 NextForStart = PlayerStartCombatPos + OffsetForStarter;
        Vector3 NextForEnd = PlayerStartCombatPos + OffsetForEnder;

        transform.position = new Vector3(
            Mathf.Lerp(NextForStart.x, NextForEnd.x, LerpX),
            Mathf.Lerp(NextForStart.y, NextForEnd.y, LerpY),
            Mathf.Lerp(NextForStart.z, NextForEnd.z, LerpZ)
            );
    }

    /// <summary>
    /// Spins the enemy nearly one full turn over the hint window from Values[3] to Values[2], then
    /// launches the chosen attack. AttackLimiter is cleared on every call so the coming tackle
    /// starts counted as a miss.
    /// </summary>
    void BattyHintingM() {
        float CT = Time.time;
        float HintRatio = Mathf.InverseLerp(Values[3].ParamValue, Values[2].ParamValue, CT);

        AttackLimiter = 0;
        switch (AttackNumber) {
            case 0://LIGHT_ATTACK!
                if (PlayerLeft && !PlayerRight) {
                    transform.rotation = Quaternion.Euler(
                                0,
                                 0,
                                Mathf.Lerp( 0, 359, HintRatio)
                            );

                }
                else if (PlayerRight && !PlayerLeft) {
                    transform.rotation = Quaternion.Euler(
                                0,
                                0,
                                Mathf.Lerp( 0, -359, HintRatio)
                            );
                }
                if (CT > Values[2].ParamValue) {

                    // Only x and y differ, since the z term uses the enemy's own z. Example: enemy
                    // at (3,1,5) and player start (0,0,2) gives (3,1,0).
                    StartAttackPos = transform.position - new Vector3(PlayerStartCombatPos.x, PlayerStartCombatPos.y, transform.position.z);

                    // The integer Random.Range excludes 10000, so 5000 of 10000 values pick Top,
                    // giving an even chance. Example with Values[15]=1 and Values[18]=0.2: Top
                    // lasts 1.2 s, Bottom 2 s.
                    if (Random.Range(0, 10000) < 5000) {
                        Values[1].ParamValue = CT;
                        Values[0].ParamValue = Values[1].ParamValue + (Values[15].ParamValue + Values[15].ParamValue * Values[18].ParamValue);
                        CurrUpDowPos = UpperDownerPos.Top;
                    }
                    else {
                        Values[1].ParamValue = CT;
                        Values[0].ParamValue = Values[1].ParamValue + Values[15].ParamValue * 2;
                        CurrUpDowPos = UpperDownerPos.Bottom;
                    }

                    if (PlayerLeft && !PlayerRight) {
                        EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
                    }
                    else if (PlayerRight && !PlayerLeft) {
                        EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimRight);
                    }
                    // The collider is a trigger for the length of the tackle. PvtSaltyTackleEnderM
                    // and PvtSaltyStunnedM set it back to solid.
                    GetComponent<Collider>().isTrigger = true;
                    CurrCombatState = CombatStates.MovingIn;
                }
                break;

            // This mirrors case 0: opposite spin direction, swapped side animations, and MovingOut
            // instead of MovingIn.
            case 1:
                if (PlayerLeft && !PlayerRight) {
                    transform.rotation = Quaternion.Euler(
                                0,
                                    0,
                                Mathf.Lerp(0, -359 , HintRatio)
                            );

                }
                else if (PlayerRight && !PlayerLeft) {
                    transform.rotation = Quaternion.Euler(
                                0,
                                    0,
                                Mathf.Lerp(0, 359, HintRatio)
                            );
                }

                if (CT > Values[2].ParamValue) {

                    StartAttackPos = transform.position - new Vector3(PlayerStartCombatPos.x, PlayerStartCombatPos.y, transform.position.z);

                    if (Random.Range(0, 10000) < 5000) {
                        Values[1].ParamValue = CT;
                        Values[0].ParamValue = Values[1].ParamValue + (Values[15].ParamValue + Values[15].ParamValue * Values[18].ParamValue);
                        CurrUpDowPos = UpperDownerPos.Top;
                    }
                    else {
                        Values[1].ParamValue = CT;
                        Values[0].ParamValue = Values[1].ParamValue + Values[15].ParamValue * 2;
                        CurrUpDowPos = UpperDownerPos.Bottom;
                    }

                    if (PlayerLeft && !PlayerRight) {
                        EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimRight);
                    }
                    else if (PlayerRight && !PlayerLeft) {
                        EnemyAnimator.Play(Attacks[AttackNumber].AttackAnimLeft);
                    }

                    GetComponent<Collider>().isTrigger = true;
                    CurrCombatState = CombatStates.MovingOut;
                }

                break;
            case 2:
                // Case 2 ignores HintRatio and waits for the current clip to finish. The callback
                // is assigned again on every call.
                EnemyAnimator.AnimationCompleted = SuckingHintDelgator;
                break;
        }
    }
    /// <summary>
    /// before ataack, show the player the direction that you are gonna smash!
    /// </summary>
    void SuckingHintDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        GetComponent<Collider>().isTrigger = true;
        EnemyAnimator.Play(Anims[5].Text); //HintEnd!
        // Points from the enemy to the player in x and y; z is zero because the target uses the
        // enemy's own z.
        MothLaunchVect = new Vector3(Player.transform.position.x, Player.transform.position.y, transform.position.z) - transform.position; // The attacking vector
        // Values[0] becomes the deadline of the Attacking state and Values[30] is cleared for it.
        Values[0].ParamValue = Time.time + Values[26].ParamValue; // Slow sucking timer
        Values[30].ParamValue = 0;
        CurrCombatState = CombatStates.Attacking; // Sucking state!
    }
    void BattyPreppingM() {
        if (Time.time > Values[0].ParamValue) {

            AttackNumber = Trackington.RandomizerMethod(Attacks.Count, 0, Attacks.Count * 1000, 0);

            // The flags are checked separately, so if both are true the right animation is played
            // last.
            if (PlayerLeft) {
                EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimLeft);
            }

            if (PlayerRight) {
                EnemyAnimator.Play(Attacks[AttackNumber].PreAttackAnimRight);
            }
            // The last index in Attacks leaves Values[2] and Values[3] as they were, which suits
            // case 2 of BattyHintingM, since that case waits for the clip to end instead.
            if (AttackNumber < Attacks.Count-1) {
                Values[3].ParamValue = Time.time;
                Values[2].ParamValue = Values[3].ParamValue + Random.Range(Values[13].ParamValue, Values[14].ParamValue);
            }
            CurrCombatState = CombatStates.Hinting;
        }
    }
    /// <summary>
    /// The same clip is played in both branches, so it is requested on every call. After the
    /// deadline, stamina refills before preparing again.
    /// </summary>
    void BattyTiredM() {
        EnemyAnimator.Play(Anims[1].Text);
        if (Time.time > Values[0].ParamValue) {

            CurrStamina = MaxStamina;

            MakeCombatBattyPrepM(true);
        }
        else {
            EnemyAnimator.Play(Anims[1].Text);
        }
    }
    void PartyGhostMovingInM() {
        if (PlayerLeft) {
            EnemyAnimator.Play(Anims[0].Text);
        }
        if (PlayerRight) {
            EnemyAnimator.Play(Anims[1].Text);
        }
        Vector3 NextForStart = new Vector3();
        // The near hover point is Values[4] toward +x when PlayerLeft (toward -x otherwise) and
        // Values[5] up from the player's combat position.
        NextForStart = new Vector3(PlayerStartCombatPos.x + Values[4].ParamValue * (PlayerLeft ? +1 : -1), PlayerStartCombatPos.y + Values[5].ParamValue, PlayerStartCombatPos.z);
        Vector3 CurrPos = transform.position;
        // x must be within 0.005, but y only within Values[9]. Values[9] is also the bob range
        // that PartyGhostMoveToM adds, so bobbing does not block arrival.
        if (CurrPos.x >= NextForStart.x - 0.005f && CurrPos.x <= NextForStart.x + 0.005f &&
            CurrPos.y >= NextForStart.y - Values[9].ParamValue && CurrPos.y <= NextForStart.y + Values[9].ParamValue
            ) {
            MakePartyGhostPrepM(true);
        }
        else {
            PartyGhostMoveToM(NextForStart);
        }
    }
    /// <summary>
    /// Keeps hovering at the far point. After the deadline it plays the return clip and registers a
    /// callback, repeated on each call, that switches to MovingIn when a clip completes.
    /// </summary>
    void PartyGhostAfterAttackM(){
        PartyGhostFarMoveM();
        float CT = Time.time;
        if (CT > Values[0].ParamValue) {

            if (PlayerLeft) {
                EnemyAnimator.Play(Anims[9].Text);
            }
            if (PlayerRight) {
                EnemyAnimator.Play(Anims[8].Text);
            }
            EnemyAnimator.AnimationCompleted = PartyGhostAfterAttackDelgator;
        }
        
    }
    void PartyGhostAfterAttackDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        CurrCombatState = CombatStates.MovingIn;
    }
    void PartyGhostAttackingM() {
        PartyGhostFarMoveM();
        float CT = Time.time;
        if (CT > Values[0].ParamValue) {
            // Values[12] holds the queue index as a float, so it is rounded before use.
            int CurrValueInt = Mathf.RoundToInt(Values[12].ParamValue);
            if (CurrValueInt < AttacksArray.Count) {
                Vector3 BulletPos = PlayerStartCombatPos;

                // A result of 0 or 1 shifts the shot Values[13] right or left; any other value
                // leaves it centred on the player.
                int Randomize = Trackington.RandomizerMethod(2, 0, 20000, 0);

                switch (Randomize) {
                    case 0:
                        BulletPos += Vector3.right * Values[13].ParamValue;
                        break;
                    case 1:
                        BulletPos += Vector3.left * Values[13].ParamValue;
                        break;
                }

                bool OrderChecker = false;
                // Integer division makes this the first half of Attacks; for example, a count of 5
                // checks indices 0 and 1. Queue entries are taken from Attacks itself in
                // PartyGhostArrivedAtAttackPosM, so they match here. Entries from that half are
                // raised by Values[14].
                for (int i = 0; i < Attacks.Count/2; i++) {
                    if (AttacksArray[CurrValueInt] == Attacks[i]) {
                        OrderChecker = true;
                        break;
                    }
                }

                if (OrderChecker) {
                    BulletPos += Vector3.up * Values[14].ParamValue;
                    ObjectPool.Spawn(ProjectilePrefab, BulletPos);
                }
                else {
                    ObjectPool.Spawn(ProjectilePrefab, BulletPos);
                }

                // Each shot advances the queue and sets the next shot Values[16] seconds later.
                // When the queue is used up, the state becomes OtherAttacking after a Values[15]
                // wait.
                Values[12].ParamValue++;
                Values[0].ParamValue = CT + Values[16].ParamValue;
            }
            else {
                CurrCombatState = CombatStates.OtherAttacking;
                Values[0].ParamValue = CT + Values[15].ParamValue;
            }
        }
        // AttackLimiter latches to 1 the first time the player is seen Hurting during the volley.
        // PartyGhostHinterDelgator resets it before the next volley.
        if (AttackLimiter == 0 && Player.GetComponent<Explore_Movement>().Fight_States == Explore_Movement.Fighting_States.Hurting ) {
            AttackLimiter = 1;
        }
    }
    void PartyGhostHintingM() {
        PartyGhostFarMoveM();
        // The callback is assigned on every call. The actual state change happens in
        // PartyGhostHinterDelgator when a hint clip finishes.
        EnemyAnimator.AnimationCompleted = PartyGhostHinterDelgator;
    }
    /// <summary>
    /// Shows each queued attack's clip in turn as a preview. Example with three entries:
    /// completions move Values[12] from 0 to 1, then to 2, and the third completion fails 2 &lt; 2
    /// and starts Attacking.
    /// </summary>
    void PartyGhostHinterDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        if (CurrCombatState == CombatStates.Hinting) {
            int CurrValueInt = Mathf.RoundToInt(Values[12].ParamValue);
            if (CurrValueInt < AttacksArray.Count - 1) {
                Values[12].ParamValue++;
                CurrValueInt = Mathf.RoundToInt(Values[12].ParamValue);
                EnemyAnimator.Play(AttacksArray[CurrValueInt].AttackAnimLeft);
            }
            else {
                if (PlayerLeft) {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[11].Text);
                }
                if (PlayerRight) {
                    Trackington.MakeAnimPlay(EnemyAnimator, Anims[10].Text);
                }

                // The index resets to 0 so PartyGhostAttackingM fires the queue from its first
                // entry.
                Values[12].ParamValue = 0;

                AttackLimiter = 0;
                CurrCombatState = CombatStates.Attacking;
            }
        }
        
    }

    /// <summary>
    /// With this method, It's like A RENOVATED RETHINKED version of MOVING_IN.
    /// </summary>
    void PartyGhostFarMoveM() {
        Vector3 NextForStart = new Vector3();

        // The far hover point uses Values[6] and Values[7] the same way the near point uses
        // Values[4] and Values[5].
        NextForStart = new Vector3(PlayerStartCombatPos.x + Values[6].ParamValue * (PlayerLeft ? +1 : -1), PlayerStartCombatPos.y + Values[7].ParamValue, PlayerStartCombatPos.z);
        PartyGhostMoveToM(NextForStart);
    }
    void PartyGhostMovingOutM() {
        if (PlayerLeft) {
            EnemyAnimator.Play(Anims[0].Text);
        }
        if (PlayerRight) {
            EnemyAnimator.Play(Anims[1].Text);
        }
        Vector3 NextForStart = new Vector3();
        NextForStart = new Vector3(PlayerStartCombatPos.x + Values[6].ParamValue * (PlayerLeft ? +1 : -1), PlayerStartCombatPos.y + Values[7].ParamValue, PlayerStartCombatPos.z);
        Vector3 CurrPos = transform.position;
        // Same arrival test as PartyGhostMovingInM, but against the far point. Arriving builds the
        // attack queue instead of preparing.
        if (CurrPos.x >= NextForStart.x - 0.005f && CurrPos.x <= NextForStart.x + 0.005f &&
             CurrPos.y >= NextForStart.y - Values[9].ParamValue && CurrPos.y <= NextForStart.y + Values[9].ParamValue
             )
        {
            PartyGhostArrivedAtAttackPosM();
        }
        else {
            PartyGhostMoveToM(NextForStart);
        }
    }
    void PartyGhostArrivedAtAttackPosM() {
        AttacksArray = new List<EnemyAttacksBuilder>();
        // The float Random.Range result is rounded. For example, a range of 1 to 3 yields 1, 2 or
        // 3 attacks, and duplicates are allowed. At least one must be rolled because
        // AttacksArray[0] is played next.
        int ToAdds = Mathf.RoundToInt(Random.Range(Values[10].ParamValue, Values[11].ParamValue));
        for (int i = 0; i < ToAdds; i++) {
            AttacksArray.Add(Attacks[Trackington.RandomizerMethod(Attacks.Count, 0, Attacks.Count * 1000, 0)]);
        }
        Values[12].ParamValue = 0;
        EnemyAnimator.Play(AttacksArray[0].AttackAnimLeft);
        CurrCombatState = CombatStates.Hinting;
    }
    void PartyGhostPreppingM() {
        // Before the deadline only the idle clip plays. After it, the enemy takes one step toward
        // the near point and enters MovingOut, but only once SettedPlayerStartPos is true;
        // otherwise it stays in Prepping.
        if (Time.time > Values[0].ParamValue) {
            if (SettedPlayerStartPos)
           {
               PartyGhostPreppingFloaterM();
             
                if (PlayerLeft) {
                    EnemyAnimator.Play(Anims[0].Text);
                }
                if (PlayerRight) {
                    EnemyAnimator.Play(Anims[1].Text);
                }
                CurrCombatState = CombatStates.MovingOut;
            }
        }
        else {
            if (PlayerLeft) {
                EnemyAnimator.Play(Anims[0].Text);
            }
            if (PlayerRight) {
                EnemyAnimator.Play(Anims[1].Text);
            }
        }
    }
    void PartyGhostPreppingFloaterM() {
        if (SettedPlayerStartPos) {
            Vector3 NextForStart = new Vector3();
            NextForStart = new Vector3(PlayerStartCombatPos.x + Values[4].ParamValue*(PlayerLeft ? +1: -1), PlayerStartCombatPos.y + Values[5].ParamValue, PlayerStartCombatPos.z);
            PartyGhostMoveToM(NextForStart);
        }
    }
    /// <summary>
    /// Moves a fixed fraction Values[8] of the remaining gap per call, not scaled by time. Example:
    /// Values[8]=0.1 shrinks a gap of 1 to 0.9, then 0.81. The bob offset is added along
    /// transform.up.
    /// </summary>
    void PartyGhostMoveToM(Vector3 TargetPos) {
        PartyGhostFloaterOffsetterM();
        TargetPos += transform.up * Values[2].ParamValue;
        transform.position = Vector3.Lerp(transform.position, TargetPos, Values[8].ParamValue);
    }
    /// <summary>
    /// Uses Values[2] as a bob offset that steps by Values[3] until it passes ±Values[9], then
    /// reverses. The frame that flips direction does not step. Example with step 0.02 and limit
    /// 0.05: 0, 0.02, 0.04, 0.06, then the offset heads down. CurrUpDowPos is the same field Batty
    /// uses for its Top/Bottom choice.
    /// </summary>
    void PartyGhostFloaterOffsetterM() {
        switch (CurrUpDowPos) {
            case UpperDownerPos.Bottom:
                if (Values[2].ParamValue > Values[9].ParamValue) {
                    CurrUpDowPos = UpperDownerPos.Top;
                }
                else {
                    Values[2].ParamValue += Values[3].ParamValue;
                }
                break;
            case UpperDownerPos.Top:
                if (Values[2].ParamValue < -Values[9].ParamValue) {
                    CurrUpDowPos = UpperDownerPos.Bottom;
                }
                else {
                    Values[2].ParamValue -= Values[3].ParamValue;
                }
                break;

        }
    }
    void PartyGhostIdleM() {
        if (PlayerLeft) {
            EnemyAnimator.Play(Anims[0].Text);
        }
        if (PlayerRight) {
            EnemyAnimator.Play(Anims[1].Text);
        }
        Explore_Movement PlayerAttacks = Player.GetComponent<Explore_Movement>();
        // The ghost stays idle until the player is both flagged as attacking and in the Attacking
        // fight state.
        if (PlayerAttacks.IsAttacking && PlayerAttacks.Fight_States == Explore_Movement.Fighting_States.Attacking) {
            MakePartyGhostPrepM(true);
        }
    }
    void PvtSaltyStunnedM() {
        if (PlayerLeft) {
            EnemyAnimator.Play(Anims[8].Text);
        }
        if (PlayerRight) {
            EnemyAnimator.Play(Anims[9].Text);
        }
        float CT = Time.time;
        // When the stun ends, the collider turns solid again and a new prep deadline is drawn
        // between Values[3] and Values[4].
        if (CT > Values[0].ParamValue) {
            GetComponent<Collider>().isTrigger = false;
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
            CurrCombatState = CombatStates.Prepping;
        }
        else if (AttackHelper) {

            float TimerValue = Values[0].ParamValue - Values[1].ParamValue;
            // During the stun window, x returns from the player's start x to CombatStartPos.x over
            // fraction Values[14] of the window. Meanwhile y rises to Values[15] and falls back,
            // peaking halfway through fraction Values[13]. Example: a 2 s window with Values[13]=1
            // and Values[15]=0.5 peaks at 1 s and is 0.25 high at 0.5 s and 1.5 s.
            float ActualResultsCalculations = Mathf.InverseLerp(Values[1].ParamValue, Values[1].ParamValue + TimerValue * Values[14].ParamValue, CT);
            float MiddleingTiming = Values[1].ParamValue + TimerValue * (Values[13].ParamValue / 2);
            float DeQuadRottForMiddle = Mathf.InverseLerp(Values[1].ParamValue, MiddleingTiming, CT);
            float DeQuadRottForEnd = Mathf.InverseLerp(MiddleingTiming, MiddleingTiming + TimerValue * (Values[13].ParamValue / 2), CT);
            DeQuadRottForEnd = 1 - DeQuadRottForEnd;

            Vector3 CurrPos = transform.position;
            CurrPos = new Vector3(Mathf.Lerp(PlayerStartCombatPos.x, CombatStartPos.x, ActualResultsCalculations),
                CombatStartPos.y + Values[15].ParamValue * (CT > MiddleingTiming ? DeQuadRottForEnd : DeQuadRottForMiddle),
                CurrPos.z);
            transform.position = CurrPos;
        }
    }

    void PvtSaltyTiredM() {
        if (PlayerLeft) {
            EnemyAnimator.Play(Anims[6].Text);
        }
        if (PlayerRight) {
            EnemyAnimator.Play(Anims[7].Text);
        }
        // After the tired deadline, stamina refills and Values[1]/Values[0] mark a new prep
        // window.
        if (Time.time > Values[0].ParamValue) {
            CurrStamina = MaxStamina;

            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
            CurrCombatState = CombatStates.Prepping;
        }
    }
    void PvtSaltyTacklingRightM() {
        // Speed is Values[10] per second through Time.deltaTime. The tackle ends only after
        // passing the player's start x and being at least Values[2] away from that point in 3D.
        transform.Translate(transform.right * Values[10].ParamValue * Time.deltaTime );
        if (transform.position.x >= PlayerStartCombatPos.x) {
            if (Vector3.Distance(transform.position, PlayerStartCombatPos) >= Values[2].ParamValue) {
                PvtSaltyTackleEnderM();
            }
        }
        else {
        }
    }
    void PvtSaltyTacklingLeftM() {
        // Mirror of PvtSaltyTacklingRightM, moving toward -x.
        transform.Translate(-transform.right * Values[10].ParamValue * Time.deltaTime );
        if (transform.position.x <= PlayerStartCombatPos.x) {
            if (Vector3.Distance(transform.position, PlayerStartCombatPos) >= Values[2].ParamValue) {
                PvtSaltyTackleEnderM();
            }
        }
        else {
        }
    }
    void PvtSaltyTackleEnderM() {
        // AttackLimiter other than 1 counts as a miss, so the player gets Values[16] stamina back.
        if (AttackLimiter != 1) {
            AttackMissPlayerStaminaRegenM(Values[16].ParamValue);
        }
        GetComponent<Collider>().isTrigger = false;
        BlowParticles.SetActive(false);
        // The enemy faces toward the player again by comparing x positions.
        if (Player.transform.position.x > transform.position.x) {
            PlayerLeft = false;
            PlayerRight = true;
        }
        else {
            PlayerLeft = true;
            PlayerRight = false;
        }
        AttackHelper = false;
        // Values[1] records the start and Values[0] the deadline of the next state, which is Tired
        // at zero stamina or Prepping otherwise.
        if (CurrStamina <= 0) {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(TiredTimes[0], TiredTimes[1]);
            CurrCombatState = CombatStates.Tired;
        }
        else {
            Values[1].ParamValue = Time.time;
            Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[3].ParamValue, Values[4].ParamValue);
            CurrCombatState = CombatStates.Prepping;
        }
    }
    void PvtSaltyTacklePreppingM() {
        // AttackLimiter works as a one-shot latch here: the charge sound plays once when either
        // charge sprite appears, and the latch clears when another sprite shows so the next charge
        // sounds again. The completion callback is registered on every call.
        if (Spritter.CurrentSprite.name == ChargeSpriteL && AttackLimiter == 0) {
            Trackington.PlayOneShotOnSecondary(ChargeSound);
            AttackLimiter = 1;
        }
        else if (Spritter.CurrentSprite.name == ChargeSpriteR && AttackLimiter == 0) {
            Trackington.PlayOneShotOnSecondary(ChargeSound);
            AttackLimiter = 1;
        }
        else if (Spritter.CurrentSprite.name != ChargeSpriteL && Spritter.CurrentSprite.name != ChargeSpriteR) {
            AttackLimiter = 0;
        }
        EnemyAnimator.AnimationCompleted = TacklePreppingDelgator;
    }
}
