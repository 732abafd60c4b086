/*
 * Drives a boss built from separate pieces (head, torso, two arms, two legs, lance) through one
 * per-frame state machine. Each Update, CheckForStates counts the pieces that are attacking or
 * vulnerable and notes which pieces are gone, which sets CurrState. SetPiecesIdlesPos then aims
 * every idle piece at a formation around this object, and OverMethod dispatches on CurrState.
 * While all pieces are idle, CurrIdle cycles through Waiting, Moving, AtPos and Prepping: the body
 * walks to a randomly chosen side, then AttackChoosingMethod rolls an attack, gives targets to the
 * piece scripts and calls their start methods. PrevAttack, DidTackle1 and DidTackle2 carry over
 * between rolls to block repeats and unlock later arm attacks; once every piece but the head is
 * gone, the head is launched and this component disables itself.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

/// <summary>
/// The fields below are meant to be filled in the Inspector; Pieces, PiecesOffsets and Values are
/// read by fixed index every frame, so each list must be long enough for the highest index used.
/// </summary>
public class GrandGregFightScript : MonoBehaviour
{
    /// <summary>
    /// Selects the mirrored formation in SetPiecesIdlesPos; GoingToPosMethod sets it true after the
    /// body crosses the arena midpoint while walking left, and false after it crosses the midpoint
    /// walking right.
    /// </summary>
    public bool IdleFlip;

    /// <summary>
    /// A null object reference in Pieces is treated everywhere in this class as a piece that has
    /// left the fight; the matching script fields are read for their state and given targets.
    /// </summary>
    public GrandGregPiecesHold Pieces;

    /// <summary>
    /// Formation offsets read by index in SetPiecesIdlesPos and SetArmsHold, up to index 13, so at
    /// least 14 entries are needed; entry 0 is the z step used to layer pieces in front of or
    /// behind this object.
    /// </summary>
    public List<FloatsBuilder> PiecesOffsets;

    /// <summary>
    /// Arena and attack settings read by index: 0 and 1 are the left and right x the body walks to,
    /// 2 is the walk speed in units per second, 3 and 4 are the far arm hold x, 5 is the arm hold
    /// y, and 6 and 7 are the close-up arm hold x; at least 8 entries are needed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public List<ObjectsArrayBuilder> PiecesArray = new List<ObjectsArrayBuilder>();

    /// <summary>
    /// LampLitter is called on each entry once in Start.
    /// </summary>
    public LightStarterScript[] Lights;

    /// <summary>
    /// Source of the player lookup and of every random roll in this class.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    Dictionary<string, Action> Methods;

    /// <summary>
    /// ArmsBallongCallingM shows one of these by index and hides the rest; DeactivateBallonsM hides
    /// them all.
    /// </summary>
    public GameObject[] ArmsBallons;

    /// <summary>
    /// Added to the caller-supplied position when a balloon is placed.
    /// </summary>
    public Vector3 ArmsBallonOffset;

    /// <summary>
    /// Becomes true after any single-arm type 1 tackle and is not cleared again in this class; it
    /// unlocks the type 2 single-arm tackles in cases 1 and 4.
    /// </summary>
    bool DidTackle1;

    /// <summary>
    /// Becomes true after a single-arm type 2 tackle; it unlocks the punches in cases 2, 5, 16 and
    /// 17 and the dual tackles in cases 6 to 8.
    /// </summary>
    bool DidTackle2;

    /// <summary>
    /// Recomputed every frame by CheckForStates from the pieces, so a value set in the Inspector is
    /// overwritten on the next Update.
    /// </summary>
    public ManagerStates CurrState;

    /// <summary>
    /// Last state whose handler ran; WaitingMethod compares against it to tell that the pieces have
    /// just come back from an attack.
    /// </summary>
    ManagerStates PreState;

    /// <summary>
    /// Step of the idle cycle; it only advances while CurrState is AllIdle.
    /// </summary>
    public IdleStates CurrIdle = IdleStates.Waiting;

    /// <summary>
    /// Side the body walks to; it also picks the side for the torso slam and the lance sting.
    /// </summary>
    IdlePost StandPos;

    /// <summary>
    /// Last attack mode launched through CheckIfNotPrevAttack; the same mode cannot be rolled twice
    /// in a row, except by the last-piece branches, which skip that check and do not update this
    /// field.
    /// </summary>
    public AttackModes PrevAttack = AttackModes.None;

    /// <summary>
    /// Set during AttackChoosingMethod when an attack actually starts; if it is still false after
    /// the roll, the roll is repeated on a later frame.
    /// </summary>
    bool DiffAttacked;

    /// <summary>
    /// Player object found in Start; its y and z are used to aim the leg, torso, lance and head
    /// attacks.
    /// </summary>
    GameObject PlayerS;

    /// <summary>
    /// Inspector switches read by TestMethod; each one fires its attack once and then clears
    /// itself.
    /// </summary>
    public bool Test1;

    public bool Test2;

    public bool Test3;

    /// <summary>
    /// Makes the tackle methods use the close hold x (Values 6 and 7) instead of the far one (3 and
    /// 4); it is set true only for dual tackles.
    /// </summary>
    bool CloseUpTackle;

    /// <summary>
    /// Picks the first walking side with StandPosSelektor2, which, unlike StandPosSelektor, leaves
    /// CurrIdle alone. Because PreState starts as AllIdle and CurrIdle as Waiting, the idle cycle
    /// does not begin until CheckForStates first reports a piece attacking or vulnerable.
    /// </summary>
    void Start()
    {
        PrevAttack = AttackModes.None;
        CurrIdle = IdleStates.Waiting;
        PreState = ManagerStates.AllIdle;
        StandPosSelektor2();
        DidTackle1 = false;
        DidTackle2 = false;
        // PlayerFindingMethod receives the current, still unset PlayerS, and its return value is
        // stored.
        PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        for (int i = 0; i < Lights.Length; i++)
        {
            Lights[i].LampLitter();
        }
    }

    /// <summary>
    /// State is refreshed and dispatched before the test flags are read, so a test attack is first
    /// seen by CheckForStates on the next frame.
    /// </summary>
    void Update()
    {
        OverMethod();
        TestMethod();
    }

    /// <summary>
    /// Test1 runs LastAttackM, which disables this component, so Update stops after it.
    /// </summary>
    void TestMethod()
    {
        if (Test1)
        {
            LastAttackM();
            Test1 = false;
        }
        if (Test2)
        {
            TorsoBodySlamM();
            Test2 = false;
        }
        if (Test3)
        {
            LegsPowerWalkM(Pieces.GregLeftLegScr, Pieces.GregRightLegScr);
            Test3 = false;
        }
    }

    /// <summary>
    /// CheckForStates must run first so the switch sees this frame's CurrState; SetPiecesIdlesPos
    /// runs in every state, so idle pieces keep following the body even while other pieces attack.
    /// </summary>
    void OverMethod()
    {
        CheckForStates();
        SetPiecesIdlesPos();
        switch (CurrState)
        {
            case ManagerStates.AllIdle:
                // In Waiting the cycle holds until a return from an attack; Moving walks to
                // StandPos; AtPos rolls a new StandPos and enters Prepping; Prepping rolls an
                // attack and goes back to Waiting once one starts.
                switch (CurrIdle)
                {
                    case IdleStates.Waiting:
                        WaitingMethod();
                        break;
                    case IdleStates.Moving:
                        GoingToPosMethod();
                        break;
                    case IdleStates.AtPos:
                        StandPosSelektor();
                        break;
                    case IdleStates.Prepping:
                        AttackChoosingMethod();
                        break;
                }
                break;
            case ManagerStates.SimplePieceAttack:
                SimplePieceAttackM();
                break;
            case ManagerStates.MultiPieceAttack:
                MultiPieceAttackM();
                break;
            case ManagerStates.LastStand:
                LastAttackM();
                break;
        }
    }

    /// <summary>
    /// Shows balloon BallonNumber at Pooser plus ArmsBallonOffset with the given flip, and hides
    /// every other non-null balloon. BallonNumber must be a valid index of ArmsBallons, because the
    /// check below only skips a null entry, and the balloon needs a tk2dSprite component for the
    /// flip.
    /// </summary>
    public void ArmsBallongCallingM(Vector3 Pooser, int BallonNumber, bool Flipped)
    {
        if (ArmsBallons.Length > 0)
        {
            for (int i = 0; i < ArmsBallons.Length; i++)
            {
                if (ArmsBallons[i] != null && i != BallonNumber)
                {
                    ArmsBallons[i].SetActive(false);
                }
            }
        }
        if (ArmsBallons[BallonNumber] != null)
        {
            ArmsBallons[BallonNumber].transform.position = Pooser + ArmsBallonOffset;
            ArmsBallons[BallonNumber].GetComponent<tk2dSprite>().FlipX = Flipped;
            ArmsBallons[BallonNumber].SetActive(true);
        }
    }

    /// <summary>
    /// Hides every non-null balloon; an empty array does nothing.
    /// </summary>
    public void DeactivateBallonsM()
    {
        if (ArmsBallons.Length > 0)
        {
            for (int i = 0; i < ArmsBallons.Length; i++)
            {
                if (ArmsBallons[i] != null)
                {
                    ArmsBallons[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Only records the state in PreState; the pieces run their own attacks.
    /// </summary>
    void MultiPieceAttackM()
    {
        if (PreState != ManagerStates.MultiPieceAttack)
        {
            MakeOverState(ManagerStates.MultiPieceAttack);
        }
    }

    /// <summary>
    /// Same as MultiPieceAttackM, for exactly one piece out.
    /// </summary>
    void SimplePieceAttackM()
    {
        if (PreState != ManagerStates.SimplePieceAttack)
        {
            MakeOverState(ManagerStates.SimplePieceAttack);
        }
    }

    /// <summary>
    /// When PreState shows that the last handled state was an attack, the body starts walking to
    /// StandPos and PreState is set back to AllIdle, so this fires once per return from an attack.
    /// </summary>
    void WaitingMethod()
    {
        if (PreState != ManagerStates.AllIdle)
        {
            CurrIdle = IdleStates.Moving;
            MakeOverState(ManagerStates.AllIdle);
        }
    }

    /// <summary>
    /// Works as a plain assignment; the comparison only avoids writing an equal value.
    /// </summary>
    void MakeOverState(ManagerStates TargetState)
    {
        if(PreState != TargetState)
        {
            PreState = TargetState;
        }
    }

    /// <summary>
    /// Returns true when the torso, both legs and the lance are gone and the other arm is either
    /// gone or the same object as Armie. The head is not checked. Example: with only the left arm
    /// left and Armie set to the left arm, it returns true; if the right arm still exists, it
    /// returns false.
    /// </summary>
    bool CheckIfArmIsLastM(GameObject Armie)
    {
        bool Bollo = true;
        if (Pieces.GregTorsoObj != null)
        {
            Bollo = false;
        }
        if (Pieces.GregLeftLegObj != null)
        {
            Bollo = false;
        }
        if (Pieces.GregRightLegObj != null)
        {
            Bollo = false;
        }
        if (Pieces.GregLanceObj != null)
        {
            Bollo = false;
        }
        if (Armie != Pieces.GregLeftArmObj && Pieces.GregLeftArmObj != null)
        {
            Bollo = false;
        }
        if (Armie != Pieces.GregRightArmObj && Pieces.GregRightArmObj != null)
        {
            Bollo = false;
        }
        return Bollo;
    }

    /// <summary>
    /// Returns true when the torso, both legs and both arms are gone; the head is not checked.
    /// </summary>
    bool CheckIfLanceIsLastM()
    {
        bool Bollo = true;
        if (Pieces.GregTorsoObj != null)
        {
            Bollo = false;
        }
        if (Pieces.GregLeftLegObj != null)
        {
            Bollo = false;
        }
        if (Pieces.GregRightLegObj != null)
        {
            Bollo = false;
        }
        if (Pieces.GregLeftArmObj != null)
        {
            Bollo = false;
        }
        if (Pieces.GregRightArmObj != null)
        {
            Bollo = false;
        }
        return Bollo;
    }

    /// <summary>
    /// When Comparert differs from PrevAttack, it stores Comparert in PrevAttack, sets Modder to
    /// true and returns true; otherwise it changes nothing and returns false. Callers pass
    /// DiffAttacked as Modder, so a true result also marks the roll as launched. Example: with
    /// PrevAttack at LancePiking and Comparert at LancePiking, it returns false.
    /// </summary>
    bool CheckIfNotPrevAttack(AttackModes Comparert, ref bool Modder)
    {
        bool Bollo = false;
        if (PrevAttack != Comparert)
        {
            Modder = true; 
            Bollo = true;
            PrevAttack = Comparert;
        }
        return Bollo;
    }

    /// <summary>
    /// Starts true, and each CheckPieceIfNotCompareM call clears it if that slot holds a different
    /// piece that still exists. The result is true only when CheckPiece is the only piece left
    /// among the torso, lance, arms and legs; the head is not included.
    /// </summary>
    bool CheckLastPieceM(GameObject CheckPiece)
    {
        bool Determiner = true;
        CheckPieceIfNotCompareM(ref Determiner, Pieces.GregTorsoObj, CheckPiece);
        CheckPieceIfNotCompareM(ref Determiner, Pieces.GregLanceObj, CheckPiece);
        CheckPieceIfNotCompareM(ref Determiner, Pieces.GregLeftArmObj, CheckPiece);
        CheckPieceIfNotCompareM(ref Determiner, Pieces.GregRightArmObj, CheckPiece);
        CheckPieceIfNotCompareM(ref Determiner, Pieces.GregLeftLegObj, CheckPiece);
        CheckPieceIfNotCompareM(ref Determiner, Pieces.GregRightLegObj, CheckPiece);
        return Determiner;
    }

    /// <summary>
    /// Clears Boolert when BasePiece exists and is not CheckPiece; it never sets it back to true.
    /// </summary>
    void CheckPieceIfNotCompareM(ref bool Boolert, GameObject BasePiece, GameObject CheckPiece)
    {
        if(BasePiece != CheckPiece && BasePiece != null)
        {
            Boolert = false;
        }
    }

    /// <summary>
    /// Runs while Prepping. It rolls one case, and each case starts its attack only if the pieces
    /// it needs exist and, where gated, the tackle flags are set. A piece that is the last one left
    /// uses a branch that skips the repeat check, so it can attack on every roll. Some attacks have
    /// several cases (left punch 2 and 16, right punch 5 and 17, dual tackle 6 to 8, lance spin 14
    /// and 15), which gives them more entries in the roll.
    /// </summary>
    void AttackChoosingMethod()
    {
        // Reset for each roll; the branches below set it only when an attack starts.
        DiffAttacked = false;
        // The switch handles results 0 through 17; any other result, or a case whose conditions
        // fail, starts nothing.
        int Randomant = Trackingtong.RandomizerMethod(18, 0, 18000, 0);
        switch (Randomant)
        {
            case 0:
                if (Pieces.GregLeftArmObj != null)
                {
                    // Arm tackles are only used while other pieces remain; an arm that is the last
                    // piece punches instead.
                    if (!CheckIfArmIsLastM(Pieces.GregLeftArmObj))
                    {
                        if(CheckIfNotPrevAttack(AttackModes.LeftArmTackle, ref DiffAttacked))
                        {
                            CloseUpTackle = false;
                            ArmTackleM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr, 1);
                            if (!DidTackle1)
                            {
                                DidTackle1 = true;
                            }
                        }
                    }
                    else
                    {
                        DiffAttacked = true;
                        ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    // This sets Waiting even when the repeat check failed; in that case
                    // DiffAttacked stays false, so StandPosSelektor at the end puts CurrIdle back
                    // to Prepping. Example: with PrevAttack at LeftArmTackle and case 0 rolled, no
                    // tackle starts, CurrIdle goes to Waiting and then back to Prepping.
                    CurrIdle = IdleStates.Waiting;
                }
                break;
            case 1:
                // Type 2 tackle for the left arm; it is only available after either arm has done a
                // type 1 tackle.
                if (Pieces.GregLeftArmObj != null && DidTackle1)
                {
                    if (!CheckIfArmIsLastM(Pieces.GregLeftArmObj))
                    {
                        if (CheckIfNotPrevAttack(AttackModes.LeftArmTackle, ref DiffAttacked))
                        {
                            CloseUpTackle = false;
                            ArmTackleM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr, 2);
                            if (!DidTackle2)
                            {
                                DidTackle2 = true;
                            }
                        }
                    }
                    else
                    {
                        DiffAttacked = true;
                        ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    CurrIdle = IdleStates.Waiting;
                }
                break;
            case 2:
                // Single-arm punches need DidTackle2, so they only appear after a type 2 tackle
                // has been done.
                if (Pieces.GregLeftArmObj != null && DidTackle2)
                {
                    // When this arm is the only piece left, it punches without the repeat check.
                    if (CheckLastPieceM(Pieces.GregLeftArmObj))
                    {
                        DiffAttacked = true;
                        ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.LeftArmPunch, ref DiffAttacked))
                    {
                        ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 3:
                if (Pieces.GregRightArmObj != null)
                {
                    if (!CheckIfArmIsLastM(Pieces.GregRightArmObj))
                    {
                        if (CheckIfNotPrevAttack(AttackModes.RightArmTackle, ref DiffAttacked))
                        {
                            CloseUpTackle = false;
                            ArmTackleM(Pieces.GregRightArmObj, Pieces.GregRightArmScr, 1);
                            if (!DidTackle1)
                            {
                                DidTackle1 = true;
                            }
                        }
                    }
                    else
                    {
                        DiffAttacked = true;
                        ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    CurrIdle = IdleStates.Waiting;
                }
                break;
            case 4:
                if (Pieces.GregRightArmObj != null && DidTackle1)
                {
                    if (!CheckIfArmIsLastM(Pieces.GregRightArmObj))
                    {
                        if (CheckIfNotPrevAttack(AttackModes.RightArmTackle, ref DiffAttacked))
                        {
                            CloseUpTackle = false;
                            ArmTackleM(Pieces.GregRightArmObj, Pieces.GregRightArmScr, 2);
                            if (!DidTackle2)
                            {
                                DidTackle2 = true;
                            }
                        }
                    }
                    else
                    {
                        DiffAttacked = true;
                        ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    CurrIdle = IdleStates.Waiting;
                }
                break;
            case 5:
                if (Pieces.GregRightArmObj != null && DidTackle2)
                {
                    if (CheckLastPieceM(Pieces.GregRightArmObj))
                    {
                        DiffAttacked = true;
                        ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.RightArmPunch, ref DiffAttacked))
                    {
                        ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 6:
                // The dual tackle needs both arms. Cases 6 to 8 differ only in the Tackle value
                // passed to ArmTacklesM, and they share the DualTackles mode, so one dual tackle
                // cannot follow another directly.
                if (Pieces.GregLeftArmObj != null && Pieces.GregRightArmObj != null && DidTackle2)
                {
                    if (CheckIfNotPrevAttack(AttackModes.DualTackles, ref DiffAttacked))
                    {
                        CloseUpTackle = true;
                        ArmTacklesM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr, Pieces.GregRightArmObj, Pieces.GregRightArmScr, 1);
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 7:
                if (Pieces.GregLeftArmObj != null && Pieces.GregRightArmObj != null && DidTackle2)
                {
                    if (CheckIfNotPrevAttack(AttackModes.DualTackles, ref DiffAttacked))
                    {
                        CloseUpTackle = true;
                        ArmTacklesM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr, Pieces.GregRightArmObj, Pieces.GregRightArmScr, 2);
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 8:
                if (Pieces.GregLeftArmObj != null && Pieces.GregRightArmObj != null && DidTackle2)
                {
                    if (CheckIfNotPrevAttack(AttackModes.DualTackles, ref DiffAttacked))
                    {
                        CloseUpTackle = true;
                        ArmTacklesM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr, Pieces.GregRightArmObj, Pieces.GregRightArmScr, 3);
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 9:
                // Left leg stomp; when this leg is the only piece left, it stomps without the
                // repeat check.
                if (Pieces.GregLeftLegObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregLeftLegObj))
                    {
                        DiffAttacked = true;
                        LegSingleStompM(Pieces.GregLeftLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.LeftLegStomp, ref DiffAttacked))
                    {
                        LegSingleStompM(Pieces.GregLeftLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 10:
                if (Pieces.GregRightLegObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregRightLegObj))
                    {
                        DiffAttacked = true;
                        LegSingleStompM(Pieces.GregRightLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.RightLegStomp, ref DiffAttacked))
                    {
                        LegSingleStompM(Pieces.GregRightLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 11:
                // The power walk needs both legs, so it has no last-piece branch.
                if (Pieces.GregLeftLegObj != null && Pieces.GregRightLegObj != null)
                {
                    if (CheckIfNotPrevAttack(AttackModes.PowerWalking, ref DiffAttacked))
                    {
                        LegsPowerWalkM(Pieces.GregLeftLegScr, Pieces.GregRightLegScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 12:
                // Torso body slam; when the torso is the only piece left, it slams without the
                // repeat check.
                if (Pieces.GregTorsoObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregTorsoObj))
                    {
                        DiffAttacked = true;
                        TorsoBodySlamM();
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.BodySlamming, ref DiffAttacked))
                    {
                        TorsoBodySlamM();
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 13:
                // Lance sting; cases 14 and 15 spin the lance instead, but fall back to this sting
                // when the lance is the last piece.
                if (Pieces.GregLanceObj != null)
                {
                    if (CheckLastPieceM(Pieces.GregLanceObj))
                    {
                        DiffAttacked = true;
                        LanceStingerM();
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.LancePiking, ref DiffAttacked))
                    {
                        LanceStingerM();
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 14:
                if (Pieces.GregLanceObj != null)
                {
                    if (!CheckIfLanceIsLastM())
                    {
                        if (CheckIfNotPrevAttack(AttackModes.LanceCutting, ref DiffAttacked))
                        {
                            LanceSpinM();
                            CurrIdle = IdleStates.Waiting;
                        }
                    }
                    else
                    {
                        DiffAttacked = true;
                        LanceStingerM();
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 15:
                if (Pieces.GregLanceObj != null)
                {
                    if (!CheckIfLanceIsLastM())
                    {
                        if (CheckIfNotPrevAttack(AttackModes.LanceCutting, ref DiffAttacked))
                        {
                            LanceSpinM();
                            CurrIdle = IdleStates.Waiting;
                        }
                    }
                    else
                    {
                        DiffAttacked = true;
                        LanceStingerM();
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 16:
                if (Pieces.GregLeftArmObj != null && DidTackle2)
                {
                    if (CheckLastPieceM(Pieces.GregLeftArmObj))
                    {
                        DiffAttacked = true;
                        ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.LeftArmPunch, ref DiffAttacked))
                    {
                        ArmPunchM(Pieces.GregLeftArmObj, Pieces.GregLeftArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
            case 17:
                if (Pieces.GregRightArmObj != null && DidTackle2)
                {
                    if (CheckLastPieceM(Pieces.GregRightArmObj))
                    {
                        DiffAttacked = true;
                        ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                    else if (CheckIfNotPrevAttack(AttackModes.RightArmPunch, ref DiffAttacked))
                    {
                        ArmPunchM(Pieces.GregRightArmObj, Pieces.GregRightArmScr);
                        CurrIdle = IdleStates.Waiting;
                    }
                }
                break;
        }
        // Nothing started: the walking side is rolled again and CurrIdle stays at Prepping, so the
        // attack roll repeats on the next frame without walking.
        if (!DiffAttacked)
        {
            StandPosSelektor();
        }
    }

    /// <summary>
    /// Moves the body along x at Values[2] units per second toward Values[0] for Left or Values[1]
    /// for Right, and switches to AtPos once it reaches or passes that x. transform.Translate uses
    /// local axes by default, so the direction follows this object's rotation.
    /// </summary>
    void GoingToPosMethod()
    {
        switch (StandPos)
        {
            case IdlePost.Left:
                if(transform.position.x > Values[0].ParamValue)
                {
                    transform.Translate(Vector3.left * Values[2].ParamValue * Time.deltaTime);
                }
                else
                {
                    CurrIdle = IdleStates.AtPos;
                }
                // The midpoint is Values[0] + (Values[1] - Values[0]) / 2; with limits 0 and 10 it
                // is 5, so walking left from 8 sets IdleFlip true once x drops below 5.
                if(transform.position.x < Values[0].ParamValue + ((Values[1].ParamValue - Values[0].ParamValue) / 2))
                {
                    IdleFlip = true;
                }
                break;
            case IdlePost.Right:
                // The right walk clears IdleFlip once x passes the same midpoint.
                if (transform.position.x < Values[1].ParamValue)
                {
                    transform.Translate(Vector3.right * Values[2].ParamValue * Time.deltaTime);
                }
                else
                {
                    CurrIdle = IdleStates.AtPos;
                }
                if (transform.position.x > Values[0].ParamValue + ((Values[1].ParamValue - Values[0].ParamValue) / 2))
                {
                    IdleFlip = false;
                }
                break;
        }
    }

    /// <summary>
    /// Logs "Switch" when the two values differ.
    /// </summary>
    void UnBoolerMethod(bool Booler, bool Target)
    {
        if(Booler != Target)
        {
            Booler = Target;
            Debug.Log("Switch");
        }
    }

    /// <summary>
    /// Picks Left or Right for the next walk from a roll handled as 0 or 1, then moves the idle
    /// cycle to Prepping.
    /// </summary>
    void StandPosSelektor()
    {
        int Valses = Trackingtong.RandomizerMethod(2, 0, 200, 0);
        switch (Valses)
        {
            case 0:
                StandPos = IdlePost.Left;
                break;
            case 1:
                StandPos = IdlePost.Right;
                break;
        }
        CurrIdle = IdleStates.Prepping;
    }

    /// <summary>
    /// Same side roll as StandPosSelektor, but CurrIdle is left unchanged; Start uses it.
    /// </summary>
    void StandPosSelektor2()
    {
        int Valses = Trackingtong.RandomizerMethod(2, 0, 200, 0);
        switch (Valses)
        {
            case 0:
                StandPos = IdlePost.Left;
                break;
            case 1:
                StandPos = IdlePost.Right;
                break;
        }
    }

    /// <summary>
    /// Writes a formation target, relative to this object's position, for each piece in the Idle
    /// state; pieces that are attacking or vulnerable are left alone. ModderZMethod also sets the
    /// piece's actual z, so its layering takes effect at once while x and y are left for the piece
    /// to reach. The head, torso, arms and lance use a mirrored layout when IdleFlip is true; the
    /// legs always use the same one.
    /// </summary>
    void SetPiecesIdlesPos()
    {
        if (!IdleFlip)
        {
            if (Pieces.GregHeadScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregHeadScr.TargetPos = new Vector3(transform.position.x + PiecesOffsets[1].ParamValue, transform.position.y + PiecesOffsets[2].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue);
            }
            if (Pieces.GregTorsoScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregTorsoScr.TargetPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                ModderZMethod(Pieces.GregTorsoObj, 0f);
            }
            if (Pieces.GregLeftArmScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregLeftArmScr.TargetPos = new Vector3(transform.position.x + PiecesOffsets[4].ParamValue, transform.position.y + PiecesOffsets[5].ParamValue, transform.position.z - PiecesOffsets[0].ParamValue);
                // The left arm's actual z uses -[0] here and +[0] when flipped, and the right arm
                // does the reverse, so the two arms swap depth order when the body turns.
                ModderZMethod(Pieces.GregLeftArmObj, -PiecesOffsets[0].ParamValue);
            }
            if(Pieces.GregRightArmScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregRightArmScr.TargetPos = new Vector3(transform.position.x + PiecesOffsets[3].ParamValue, transform.position.y + PiecesOffsets[5].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue);
                ModderZMethod(Pieces.GregRightArmObj, PiecesOffsets[0].ParamValue);
            }
            if(Pieces.GregLanceScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregLanceScr.TargetPos = new Vector3(transform.position.x - PiecesOffsets[8].ParamValue, transform.position.y + PiecesOffsets[9].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue * 2);
                ModderZMethod(Pieces.GregLanceObj, PiecesOffsets[0].ParamValue * 2);
            }
        }
        else if(IdleFlip == true)
        {
            // When flipped, the head and lance x offsets change sign, and the arms swap offsets
            // with the sign reversed, scaled by entries 11 and 10. Example with entry 3 = 2, entry
            // 4 = 1 and entries 10 and 11 both 1: unflipped, the left arm x is +1 and the right
            // +2; flipped, the left is -2 and the right -1.
            if (Pieces.GregHeadScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregHeadScr.TargetPos = new Vector3(transform.position.x - PiecesOffsets[1].ParamValue, transform.position.y + PiecesOffsets[2].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue);
            }
            if (Pieces.GregTorsoScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregTorsoScr.TargetPos = new Vector3(transform.position.x, transform.position.y, transform.position.z);
                ModderZMethod(Pieces.GregTorsoObj, 0f);
            }
            if (Pieces.GregLeftArmScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregLeftArmScr.TargetPos = new Vector3(transform.position.x - PiecesOffsets[3].ParamValue * PiecesOffsets[11].ParamValue, transform.position.y + PiecesOffsets[5].ParamValue, transform.position.z - PiecesOffsets[0].ParamValue);
                ModderZMethod(Pieces.GregLeftArmObj, PiecesOffsets[0].ParamValue);
            }
            if (Pieces.GregRightArmScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregRightArmScr.TargetPos = new Vector3(transform.position.x - PiecesOffsets[4].ParamValue * PiecesOffsets[10].ParamValue, transform.position.y + PiecesOffsets[5].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue);
                ModderZMethod(Pieces.GregRightArmObj, -PiecesOffsets[0].ParamValue);
            }
            if (Pieces.GregLanceScr.CurrState == PieceStates.Idle)
            {
                Pieces.GregLanceScr.TargetPos = new Vector3(transform.position.x + PiecesOffsets[8].ParamValue, transform.position.y + PiecesOffsets[9].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue * 2);
                ModderZMethod(Pieces.GregLanceObj, PiecesOffsets[0].ParamValue * 2);
            }
        }
        // The left leg sits at -([6] + [12]) and the right leg at +([6] + [13]) from this object's
        // x, both at y + [7] and z + [0], whatever IdleFlip is.
        if (Pieces.GregLeftLegScr.CurrState == PieceStates.Idle)
        {
            Pieces.GregLeftLegScr.TargetPos = new Vector3(transform.position.x - (PiecesOffsets[6].ParamValue + PiecesOffsets[12].ParamValue), transform.position.y + PiecesOffsets[7].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue);
            ModderZMethod(Pieces.GregLeftLegObj, PiecesOffsets[0].ParamValue);
        }
        if (Pieces.GregRightLegScr.CurrState == PieceStates.Idle)
        {
            Pieces.GregRightLegScr.TargetPos = new Vector3(transform.position.x + (PiecesOffsets[6].ParamValue + PiecesOffsets[13].ParamValue), transform.position.y + PiecesOffsets[7].ParamValue, transform.position.z + PiecesOffsets[0].ParamValue);
            ModderZMethod(Pieces.GregRightLegObj, PiecesOffsets[0].ParamValue);
        }
    }

    /// <summary>
    /// Keeps Objecto's x and y and sets its z to this object's z plus OffsetZ.
    /// </summary>
    void ModderZMethod(GameObject Objecto, float OffsetZ)
    {
        Objecto.transform.position = new Vector3(Objecto.transform.position.x, Objecto.transform.position.y, transform.position.z + OffsetZ);
    }

    /// <summary>
    /// Counts the pieces that exist and are Attacking or Vulnerable, head included, and marks in
    /// BoolidyBool which of the other six pieces are gone. None out gives AllIdle, or LastStand
    /// when all six are gone; one out gives SimplePieceAttack; two or more give MultiPieceAttack.
    /// Example: a torso attacking and a lance vulnerable give 2, so MultiPieceAttack.
    /// </summary>
    void CheckForStates()
    {
        bool Triggerer = true;
        int PieceOutsideCounter = 0;
        // One slot per non-head piece, in the order torso, left arm, right arm, left leg, right
        // leg, lance; a slot is true when that piece's object is null.
        bool[] BoolidyBool =  new bool[6];
        if (Pieces.GregHeadObj != null)
        {
            if(Pieces.GregHeadScr.CurrState == PieceStates.Attacking || Pieces.GregHeadScr.CurrState == PieceStates.Vulnerable)
            {
                PieceOutsideCounter++;
            }
        }
        if (Pieces.GregTorsoObj != null)
        {
            if (Pieces.GregTorsoScr.CurrState == PieceStates.Attacking || Pieces.GregTorsoScr.CurrState == PieceStates.Vulnerable)
            {
                PieceOutsideCounter++;
            }
        }
        else
        {
            BoolidyBool[0] = true;
        }
        if (Pieces.GregLeftArmObj != null)
        {
            if (Pieces.GregLeftArmScr.CurrState == PieceStates.Attacking || Pieces.GregLeftArmScr.CurrState == PieceStates.Vulnerable)
            {
                PieceOutsideCounter++;
            }
        }
        else
        {
            BoolidyBool[1] = true;
        }
        if (Pieces.GregRightArmObj != null)
        {
            if (Pieces.GregRightArmScr.CurrState == PieceStates.Attacking || Pieces.GregRightArmScr.CurrState == PieceStates.Vulnerable)
            {
                PieceOutsideCounter++;
            }
        }
        else
        {
            BoolidyBool[2] = true;
        }
        if (Pieces.GregLeftLegObj != null)
        {
            if (Pieces.GregLeftLegScr.CurrState == PieceStates.Attacking || Pieces.GregLeftLegScr.CurrState == PieceStates.Vulnerable)
            {
                PieceOutsideCounter++;
            }
        }
        else
        {
            BoolidyBool[3] = true;
        }
        if (Pieces.GregRightLegObj != null)
        {
            if (Pieces.GregRightLegScr.CurrState == PieceStates.Attacking || Pieces.GregRightLegScr.CurrState == PieceStates.Vulnerable)
            {
                PieceOutsideCounter++;
            }
        }
        else
        {
            BoolidyBool[4] = true;
        }
        if (Pieces.GregLanceObj != null)
        {
            if (Pieces.GregLanceScr.CurrState == PieceStates.Attacking || Pieces.GregLanceScr.CurrState == PieceStates.Vulnerable)
            {
                PieceOutsideCounter++;
            }
        }
        else
        {
            BoolidyBool[5] = true;
        }
        // LastStand is reached only when no piece is out, so a piece still attacking or vulnerable
        // delays it.
        if(PieceOutsideCounter == 0)
        {
            bool LastField = true;
            for (int i = 0; i < BoolidyBool.Length; i++)
            {
                if (!BoolidyBool[i])
                {
                    LastField = false;
                    break;
                }
            }
            if (LastField == false)
            {
                MakeCurrState(ManagerStates.AllIdle);
            }
            else if (LastField == Triggerer)
            {
                MakeCurrState(ManagerStates.LastStand);
            }
        }
        else if (PieceOutsideCounter == 1)
        {
            MakeCurrState(ManagerStates.SimplePieceAttack);
        }
        else if (PieceOutsideCounter > 1)
        {
            MakeCurrState(ManagerStates.MultiPieceAttack);
        }
    }

    /// <summary>
    /// Works as a plain assignment; the comparison only avoids writing an equal value.
    /// </summary>
    void MakeCurrState(ManagerStates State)
    {
        if (CurrState != State)
        {
            CurrState = State;
        }
    }

    /// <summary>
    /// Each call moves RigiBod's object a fraction Speed of the way from CurrPos to TargetPos on x
    /// and y, keeps CurrPos.z, and zeroes the velocity so physics adds no motion. Mathf.Lerp clamps
    /// Speed to 0..1; with x at 0, a target of 10 and Speed 0.1, the new x is 1, then 1.9 on the
    /// next call. It returns true once CurrPos lies strictly within Offset of the target on both x
    /// and y; FlipX is set to Flip either way.
    /// </summary>
    public bool GregPartFollowerMethod2(Vector3 CurrPos, Vector3 TargetPos, Vector3 PrePos, float Speed, tk2dSprite Pritter, bool Flip, float Offset, Rigidbody RigiBod, bool Booler)
    {
        bool Determiner = true;
        Booler = false;
        if (CurrPos.x > TargetPos.x - Offset && CurrPos.x < TargetPos.x + Offset && CurrPos.y > TargetPos.y - Offset && CurrPos.y < TargetPos.y + Offset)
        {
            Booler = true;
        }
        else
        {
            RigiBod.velocity = Vector3.zero;
            float xPart = Mathf.Lerp(CurrPos.x, TargetPos.x, Speed);
            float yPart = Mathf.Lerp(CurrPos.y, TargetPos.y, Speed);
            RigiBod.gameObject.transform.position = new Vector3(xPart, yPart, CurrPos.z);
        }
        switch (Flip)
        {
            case false:
                if (Pritter.FlipX)
                {
                    Pritter.FlipX = false;
                }
                break;
            case true:
                if (!Pritter.FlipX)
                {
                    Pritter.FlipX = true;
                }
                break;
        }
        return Booler;
    }

    /// <summary>
    /// Outside the Offset box on x and y, it sets the velocity toward TargetPos at Speed on x and y
    /// and a tenth of Speed on z; inside the box, it zeroes the velocity. Example: from (0,0,0) to
    /// (3,4,0) at Speed 5 the direction is (0.6,0.8,0), giving a velocity of (3,4,0). z is not part
    /// of the arrival test, and FlipX is set to Flip.
    /// </summary>
    public void GregPartFollowerMethod(Vector3 CurrPos, Vector3 TargetPos, float Speed, tk2dSprite Pritter, bool Flip, float Offset, Rigidbody RigiBod)
    {
        bool Determiner = true;
        if (CurrPos.x > TargetPos.x - Offset && CurrPos.x < TargetPos.x + Offset && CurrPos.y > TargetPos.y - Offset && CurrPos.y < TargetPos.y + Offset)
        {
            RigiBod.velocity = Vector3.zero;
        }
        else
        {
            Vector3 TargetDir = (TargetPos - CurrPos).normalized;
            RigiBod.velocity = new Vector3(TargetDir.x * Speed, TargetDir.y * Speed, TargetDir.z * (Speed / 10));
        }
        switch (Flip)
        {
            case false:
                if (Pritter.FlipX)
                {
                    Pritter.FlipX = false;
                }
                break;
            case true:
                if (!Pritter.FlipX)
                {
                    Pritter.FlipX = true;
                }
                break;
        }
    }

    /// <summary>
    /// Starts Anim only when it is not already playing, so calling this every frame does not
    /// restart the clip.
    /// </summary>
    public void MakeAnimPlay(tk2dSpriteAnimator Ammin, string Anim)
    {
        if (!Ammin.IsPlaying(Anim))
        {
            Ammin.Play(Anim);
        }
    }

    /// <summary>
    /// AnimsList holds clip names in pairs: BaseAnim for the unflipped sprite and BaseAnim + 1 for
    /// the flipped one. Example: BaseAnim 2 plays entry 2 when FlipX is false and entry 3 when it
    /// is true, so BaseAnim + 1 must be a valid index; a clip already playing is not restarted.
    /// </summary>
    public void ChooseAnimAndPlay(tk2dSprite Pritter, tk2dSpriteAnimator Minator, int BaseAnim, List<StringsBuilder> AnimsList)
    {
        bool Non = true;
        switch (Pritter.FlipX)
        {
            case false:
                if (!Minator.IsPlaying(AnimsList[BaseAnim].Text))
                {
                    Minator.Play(AnimsList[BaseAnim].Text);
                }
                break;
            case true:
                if (!Minator.IsPlaying(AnimsList[BaseAnim + 1].Text))
                {
                    Minator.Play(AnimsList[BaseAnim + 1].Text);
                }
                break;
        }
    }

    /// <summary>
    /// Subtracts Damage from the player's health, switches the movement state to Tossed, applies
    /// PushVector times PushForce as a single impulse on the player's Rigidbody, and starts
    /// PlayerResetter on this component to hand control back.
    /// </summary>
    public void PlayerDamageAndToss(GameObject Player, Explore_Movement Explorer, PlayerHeatlhScript Health, int Damage, Vector3 PushVector, float PushForce)
    {
        Health.CurrentHealth -= Damage;
        Explorer.Over_State = Explore_Movement.Player_States.Tossed;
        Player.rigidbody.AddForce(PushVector * PushForce, ForceMode.Impulse);
        StartCoroutine(PlayerResetter(Explorer));
    }

    /// <summary>
    /// Sets Exploring after 0.35 seconds of scaled game time, whatever the state is at that moment.
    /// </summary>
    IEnumerator PlayerResetter(Explore_Movement PlayerStater)
    {
        yield return new WaitForSeconds(0.35f);
        PlayerStater.Over_State = Explore_Movement.Player_States.Exploring;
    }

    /// <summary>
    /// When Activar is true, it enables Coll and sets isTrigger to Triggert; when false, it only
    /// disables Coll and leaves isTrigger as it was. The checks avoid writing unchanged values.
    /// </summary>
    public void CollsManagerMethod(Collider Coll, bool Triggert, bool Activar)
    {
        if (Activar)
        {
            if (!Coll.enabled)
            {
                Coll.enabled = true;
            }
            if (Coll.isTrigger != Triggert)
            {
                Coll.isTrigger = Triggert;
            }
        }
        else
        {
            if (Coll.enabled)
            {
                Coll.enabled = false;
            }
        }
    }

    /// <summary>
    /// Places Ballon OffsetX to the side of BasePos away from the player and OffsetY above it, with
    /// FlipX set when the player is to the left or level. Its z is 0.00001 below BasePos.z, so it
    /// never sits at the piece's exact depth. Example: with the player at x 5, the base at x 2 and
    /// OffsetX 1, the balloon goes to x 1 unflipped. It is shown only while CurrPieceState is
    /// Vulnerable.
    /// </summary>
    public void TiredBallonManagerMethod(GameObject Ballon, Vector3 BasePos, Vector3 PlayerPos, PieceStates CurrPieceState, float OffsetX, float OffsetY)
    {
        if (PlayerPos.x > BasePos.x)
        {
            if (Ballon.GetComponent<tk2dSprite>().FlipX)
            {
                Ballon.GetComponent<tk2dSprite>().FlipX = false;
            }
            Ballon.transform.position = new Vector3(BasePos.x - OffsetX, BasePos.y + OffsetY, BasePos.z - 0.00001f);
        }
        else
        {
            if (!Ballon.GetComponent<tk2dSprite>().FlipX)
            {
                Ballon.GetComponent<tk2dSprite>().FlipX = true;
            }
            Ballon.transform.position = new Vector3(BasePos.x + OffsetX, BasePos.y + OffsetY, BasePos.z - 0.00001f);
        }
        if (CurrPieceState == PieceStates.Vulnerable)
        {
            if (!Ballon.activeInHierarchy)
            {
                Ballon.SetActive(true);
            }
        }
        else
        {
            if (Ballon.activeInHierarchy)
            {
                Ballon.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Creates an empty Methods dictionary; nothing is added here.
    /// </summary>
    void MethodsStarter()
    {
        Methods = new Dictionary<string, Action>();
    }

    /// <summary>
    /// Gives the arm its hold side and a hold target at (HoldX, HoldY), with z two steps (entry 0
    /// times 2) from this object, and sets the arm's actual z to that same depth.
    /// </summary>
    void SetArmsHold(GameObject Objecto, GranGregArm ArmScr, GranGregArm.StandingPos HoldPos, float HoldX, float HoldY)
    {
        ArmScr.HoldPos = HoldPos;
        ArmScr.TargetPos = new Vector3(HoldX, HoldY, transform.position.z + PiecesOffsets[0].ParamValue * 2);
        ModderZMethod(Objecto, PiecesOffsets[0].ParamValue * 2);
    }

    /// <summary>
    /// Rolls the side the arm holds from (0 for left, 1 for right). CloseUpTackle picks Values 6 or
    /// 7 over 3 or 4 for x, and Values[5] is always the y. It then starts tackle 1 or 2; any other
    /// Tackle value only sets the hold.
    /// </summary>
    void ArmTackleM(GameObject Arm, GranGregArm ArmieScript, int Tackle)
    {
        int Setting = Trackingtong.RandomizerMethod(2, 0, 200, 0);
        switch (Setting)
        {
            case 0:
                if(CloseUpTackle)
                {
                    SetArmsHold(Arm, ArmieScript, GranGregArm.StandingPos.AtLeft, Values[6].ParamValue, Values[5].ParamValue);
                }
                else
                {
                    SetArmsHold(Arm, ArmieScript, GranGregArm.StandingPos.AtLeft, Values[3].ParamValue, Values[5].ParamValue);
                }
                break;
            case 1:
                if (CloseUpTackle)
                {
                    SetArmsHold(Arm, ArmieScript, GranGregArm.StandingPos.AtRight, Values[7].ParamValue, Values[5].ParamValue);
                }
                else
                {
                    SetArmsHold(Arm, ArmieScript, GranGregArm.StandingPos.AtRight, Values[4].ParamValue, Values[5].ParamValue);
                }
                break;
        }
        switch (Tackle)
        {
            case 1:
                ArmieScript.MakeTackle1();
                break;
            case 2:
                ArmieScript.MakeTackle2();
                break;
        }
    }

    /// <summary>
    /// Puts the two arms on opposite sides, with the roll choosing which arm takes the left side,
    /// using close or far x as CloseUpTackle says.
    /// </summary>
    void ArmTacklesM(GameObject Arm1, GranGregArm ArmieScript1, GameObject Arm2, GranGregArm ArmieScript2, int Tackle)
    {
        int Setting = Trackingtong.RandomizerMethod(2, 0, 200, 0);
        switch (Setting)
        {
            case 0:
                if (CloseUpTackle)
                {
                    SetArmsHold(Arm1, ArmieScript1, GranGregArm.StandingPos.AtLeft, Values[6].ParamValue, Values[5].ParamValue);
                    SetArmsHold(Arm2, ArmieScript2, GranGregArm.StandingPos.AtRight, Values[7].ParamValue, Values[5].ParamValue);
                }
                else
                {
                    SetArmsHold(Arm1, ArmieScript1, GranGregArm.StandingPos.AtLeft, Values[3].ParamValue, Values[5].ParamValue);
                    SetArmsHold(Arm2, ArmieScript2, GranGregArm.StandingPos.AtRight, Values[4].ParamValue, Values[5].ParamValue);
                }
                break;
            case 1:
                if (CloseUpTackle)
                {
                    SetArmsHold(Arm2, ArmieScript2, GranGregArm.StandingPos.AtLeft, Values[6].ParamValue, Values[5].ParamValue);
                    SetArmsHold(Arm1, ArmieScript1, GranGregArm.StandingPos.AtRight, Values[7].ParamValue, Values[5].ParamValue);
                }
                else
                {
                    SetArmsHold(Arm2, ArmieScript2, GranGregArm.StandingPos.AtLeft, Values[3].ParamValue, Values[5].ParamValue);
                    SetArmsHold(Arm1, ArmieScript1, GranGregArm.StandingPos.AtRight, Values[4].ParamValue, Values[5].ParamValue);
                }
                break;
        }
        switch (Tackle)
        {
            case 1:
                ArmieScript1.MakeTackle1();
                ArmieScript2.MakeTackle1();
                break;
            case 2:
                ArmieScript1.MakeTackle2();
                ArmieScript2.MakeTackle2();
                break;
            case 3:
                // With Tackle 3, one arm does tackle 1 and the other tackle 2, and this roll picks
                // which arm does which.
                int Setting2 = Trackingtong.RandomizerMethod(2, 0, 200, 0);
                switch (Setting2)
                {
                    case 0:
                        ArmieScript1.MakeTackle1();
                        ArmieScript2.MakeTackle2();
                        break;
                    case 1:
                        ArmieScript1.MakeTackle2();
                        ArmieScript2.MakeTackle1();
                        break;
                }
                break;
        }
 
    }

    /// <summary>
    /// Rolls a side and always uses the far hold x (Values 3 or 4) before starting the punch.
    /// </summary>
    void ArmPunchM(GameObject Arm, GranGregArm ArmieScript)
    {
        int Setting = Trackingtong.RandomizerMethod(2, 0, 200, 0);
        switch (Setting)
        {
            case 0:
                SetArmsHold(Arm, ArmieScript, GranGregArm.StandingPos.AtLeft, Values[3].ParamValue, Values[5].ParamValue);
                break;
            case 1:
                SetArmsHold(Arm, ArmieScript, GranGregArm.StandingPos.AtRight, Values[4].ParamValue, Values[5].ParamValue);
                break;
        }
        ArmieScript.MakePunchMethod();
    }

    /// <summary>
    /// Rolls the leg's side, then starts its stomp; the stomp target is left to the leg script.
    /// </summary>
    void LegSingleStompM(GranGregLeg LeggyScript)
    {
        int Setting = Trackingtong.RandomizerMethod(2, 0, 200, 0);
        switch (Setting)
        {
            case 0:
                LeggyScript.StandPos = GranGregLeg.StandingPost.AtLeft;
                break;
            case 1:
                LeggyScript.StandPos = GranGregLeg.StandingPost.AtRight;
                break;
        }
        LeggyScript.MakeStompMethod();
    }

    /// <summary>
    /// The first roll gives both legs the same side; the second roll picks which leg goes inward.
    /// Each leg's x is its own Values[8] (left side) or Values[9] (right side), minus or plus its
    /// Values[10]. Both legs use the player's y plus the second leg's Values[11], and the player's
    /// z. Example: left side, second roll 0, and Values[8] = 4 and Values[10] = 1 on both legs put
    /// leg one at x 3 and leg two at x 5. PlayerS must be set.
    /// </summary>
    void LegsPowerWalkM(GranGregLeg Leggy1, GranGregLeg Leggy2)
    {
        int Setting = Trackingtong.RandomizerMethod(2, 0, 200, 0);
        int Setting2 = Trackingtong.RandomizerMethod(2, 0, 200, 0);
        switch (Setting)
        {
            case 0:
                Leggy1.StandPos = GranGregLeg.StandingPost.AtLeft;
                Leggy2.StandPos = GranGregLeg.StandingPost.AtLeft;
                switch (Setting2)
                {
                    case 0:
                        Leggy1.TargetPos = new Vector3(Leggy1.Values[8].ParamValue - Leggy1.Values[10].ParamValue, PlayerS.transform.position.y + Leggy2.Values[11].ParamValue, PlayerS.transform.position.z);
                        Leggy2.TargetPos = new Vector3(Leggy2.Values[8].ParamValue + Leggy2.Values[10].ParamValue, PlayerS.transform.position.y + Leggy2.Values[11].ParamValue, PlayerS.transform.position.z);
                        break;
                    case 1:
                        Leggy1.TargetPos = new Vector3(Leggy1.Values[8].ParamValue + Leggy1.Values[10].ParamValue, PlayerS.transform.position.y + Leggy2.Values[11].ParamValue, PlayerS.transform.position.z);
                        Leggy2.TargetPos = new Vector3(Leggy2.Values[8].ParamValue - Leggy2.Values[10].ParamValue, PlayerS.transform.position.y + Leggy2.Values[11].ParamValue, PlayerS.transform.position.z);
                        break;
                }
                break;
            case 1:
                Leggy1.StandPos = GranGregLeg.StandingPost.AtRight;
                Leggy2.StandPos = GranGregLeg.StandingPost.AtRight;
                switch (Setting2)
                {
                    case 0:
                        Leggy1.TargetPos = new Vector3(Leggy1.Values[9].ParamValue - Leggy1.Values[10].ParamValue, PlayerS.transform.position.y + Leggy2.Values[11].ParamValue, PlayerS.transform.position.z);
                        Leggy2.TargetPos = new Vector3(Leggy2.Values[9].ParamValue + Leggy2.Values[10].ParamValue, PlayerS.transform.position.y + Leggy2.Values[11].ParamValue, PlayerS.transform.position.z);
                        break;
                    case 1:
                        Leggy1.TargetPos = new Vector3(Leggy1.Values[9].ParamValue + Leggy1.Values[10].ParamValue, PlayerS.transform.position.y + Leggy2.Values[11].ParamValue, PlayerS.transform.position.z);
                        Leggy2.TargetPos = new Vector3(Leggy2.Values[9].ParamValue - Leggy2.Values[10].ParamValue, PlayerS.transform.position.y + Leggy2.Values[11].ParamValue, PlayerS.transform.position.z);
                        break;
                }
                break;

        }
        Leggy1.MakeWalkerMethod();
        Leggy2.MakeWalkerMethod();
    }

    /// <summary>
    /// Uses the current StandPos, with no new roll, to pick the torso's side, moves the torso to
    /// the player's z depth, then starts the slam.
    /// </summary>
    void TorsoBodySlamM()
    {
        switch (StandPos)
        {
            case IdlePost.Left:
                Pieces.GregTorsoScr.StandPos = GranGregTorso.StandingPosters.AtLeft;
                break;
            case IdlePost.Right:
                Pieces.GregTorsoScr.StandPos = GranGregTorso.StandingPosters.AtRight;
                break;
        }
        Pieces.GregTorsoObj.transform.position = new Vector3(Pieces.GregTorsoObj.transform.position.x, Pieces.GregTorsoObj.transform.position.y, PlayerS.transform.position.z);
        Pieces.GregTorsoScr.MakeSlammingMethod();
    }

    /// <summary>
    /// Picks the top corner on the StandPos side, moves the lance to the player's z depth, then
    /// starts the sting.
    /// </summary>
    void LanceStingerM()
    {
        switch(StandPos)
        {
            case IdlePost.Left:
                Pieces.GregLanceScr.StandPos = GranGregLance.StandingPosters.AtTopLeft;
                break;
            case IdlePost.Right:
                Pieces.GregLanceScr.StandPos = GranGregLance.StandingPosters.AtTopRight;
                break;
        }
        Pieces.GregLanceObj.transform.position = new Vector3(Pieces.GregLanceObj.transform.position.x, Pieces.GregLanceObj.transform.position.y, PlayerS.transform.position.z);
        Pieces.GregLanceScr.MakeStingerMeth();
    }

    /// <summary>
    /// Picks any of four corners from a roll handled as 0 to 3, not tied to StandPos, moves the
    /// lance to the player's z and starts the spin.
    /// </summary>
    void LanceSpinM()
    {
        int Setting = Trackingtong.RandomizerMethod(4, 0, 800, 0);
        switch (Setting)
        {
            case 0:
                Pieces.GregLanceScr.StandPos = GranGregLance.StandingPosters.AtBottomLeft;
                break;
            case 1:
                Pieces.GregLanceScr.StandPos = GranGregLance.StandingPosters.AtTopLeft;
                break;
            case 2:
                Pieces.GregLanceScr.StandPos = GranGregLance.StandingPosters.AtBottomRight;
                break;
            case 3:
                Pieces.GregLanceScr.StandPos = GranGregLance.StandingPosters.AtTopRight;
                break;
        }
        Pieces.GregLanceObj.transform.position = new Vector3(Pieces.GregLanceObj.transform.position.x, Pieces.GregLanceObj.transform.position.y, PlayerS.transform.position.z);
        Pieces.GregLanceScr.MakeSpinMethod();
    }

    /// <summary>
    /// Brings the head to the player's z, starts its launch, and disables this component, so
    /// Update, and with it the whole state machine, stops after this call.
    /// </summary>
    void LastAttackM()
    {
        Pieces.GregHeadObj.transform.position = new Vector3(Pieces.GregHeadObj.transform.position.x, Pieces.GregHeadObj.transform.position.y, PlayerS.transform.position.z);
        Pieces.GregHeadScr.LauncherMehtor();
        enabled = false;
    }


    /// <summary>
    /// Set each frame by CheckForStates from how many pieces are out and which pieces remain.
    /// </summary>
    public enum ManagerStates
    {
        AllIdle,
        SimplePieceAttack,
        MultiPieceAttack,
        LastStand
    }

    /// <summary>
    /// Stored in PrevAttack to keep the same attack from being chosen twice in a row; None is the
    /// starting value, so the first attack always passes.
    /// </summary>
    public enum AttackModes
    {
        None,
        LeftArmTackle,
        LeftArmPunch,
        RightArmTackle,
        RightArmPunch,
        DualTackles,
        LancePiking,
        LanceCutting,
        BodySlamming,
        LeftLegStomp,
        RightLegStomp,
        PowerWalking
    }

    /// <summary>
    /// The idle cycle runs Waiting, Moving, AtPos, Prepping, then Waiting again; the code compares
    /// these by name only.
    /// </summary>
    public enum IdleStates
    {
        Moving,
        AtPos,
        Prepping,
        Waiting = 4
    }
    public enum IdlePost
    { 
        Left,
        Right
    }

    /// <summary>
    /// Attacking and Vulnerable count a piece as out in CheckForStates; only Idle pieces get
    /// formation targets, and TiredBallonManagerMethod shows its balloon only in Vulnerable.
    /// </summary>
    public enum PieceStates //Shared States
    {
        Idle,
        Attacking,
        Vulnerable
    }
}
