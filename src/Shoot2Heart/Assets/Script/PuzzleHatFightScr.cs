/*
 * Drives a floating hat piece in a boss fight. Each frame, once the player object is found, it
 * tilts, faces, animates, flips and scales its sprite, then picks a target position for its
 * current state and hands it to a float component as that component's base position. In the
 * idle-like states it sits at an offset from the head component's position. The public MakeDiceM
 * and MakeBombingM start timed phases that follow the player and spawn pooled die or bomb prefabs
 * at the spawn point. All tuning and several live timers share the Values list by index, so that
 * list's layout must be kept.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleHatFightScr : MonoBehaviour {

    public PuzzleFightManagerScr Manager;
    public PuzzleHeadFightScr HeadManager;

    public GameObject SpawnPoint;

    private PuzzleFloatScr Floater;

    public Component DieFab;
    public Component BombFab;

    /// <summary>
    /// Selects the follow routine, float values, animation index, scale target and tilt applied
    /// each frame.
    /// </summary>
    public Staters CurrState;

    /// <summary>
    /// Indexed tuning and timers: 0 is the height above the player, 1-6 are float value pairs, 7 is
    /// the next tracking-mode switch time and 8-9 its interval range, 10 is the prediction
    /// distance, 11 is the phase end time, 12 is the next spawn time, 13-20 are phase-length and
    /// spawn-interval ranges, and 21-22 are passed to Manager.ReduceMomory. Entries 7, 11 and 12
    /// are overwritten at runtime, and at least 23 entries are needed.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    public Vector3 CurrPos;
    /// <summary>
    /// Arrival target that PosDetectM checks against, using only x and z.
    /// </summary>
    public Vector3 MovingPos;

    /// <summary>
    /// Target local scales that SizerM eases toward.
    /// </summary>
    public Vector3 FrontSizer;
    public Vector3 SideSizer;

    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;
    /// <summary>
    /// Indexed by PlayingAnim, which takes the values 0, 1 and 2, so at least three entries are
    /// needed.
    /// </summary>
    public List<StringsBuilder> FrontAnims = new List<StringsBuilder>();
    /// <summary>
    /// Offsets from the head position used in IdleFollowM, rotated by the head's puzzle position
    /// before being added.
    /// </summary>
    public Vector3 CenterOffset;
    public Vector3 RightSideOffset;
    public Vector3 LeftSideOffset;
    public int PlayingAnim;

    public PuzzleFightManagerScr.PuzzlePositions PooserState;
    public PuzzleFightManagerScr.FacingDirections FacingDirection;
    public PuzzleFightManagerScr.MovingStaters MoveState;

    /// <summary>
    /// Kept across phases, so a die phase can begin in whatever mode a bomb phase left behind.
    /// </summary>
    public TrackingModes TrackMode;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private GameObject PlayerS;
    private Explore_Movement Explorer;


    void Start() {
        // The pools must exist before SpawnDieM or SpawnBombM can spawn from them.
        ObjectPool.CreatePool<Component>(DieFab);
        ObjectPool.CreatePool<Component>(BombFab);

        PlayingAnim = 0;
        Floater = GetComponent<PuzzleFloatScr>();
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
    }

    void Update() {
        UberM();
    }
    /// <summary>
    /// Nothing else runs until the player is found. The player's movement component is looked up
    /// once and then cached.
    /// </summary>
    private void UberM() {
        if (PlayerS==null) {
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
        } else {
            if (Explorer == null) { Explorer = PlayerS.GetComponent<Explore_Movement>(); }
            // HatRottingM reads the sprite's FlipX before SpritterFlipperM sets it, so the tilt
            // and the spawn-point side follow last frame's flip.
            HatRottingM();
            // FacingDirection is updated here from PooserState. That value was copied from the
            // head by last frame's follow routine.
            MakeFaceM();
            MakeAnimPlayM();
            MakeRottOnDir();
            SpritterFlipperM();
            SizerM();
            PlayingAnimNumbererM();
            FloatterValsSetterM();
            switch (CurrState) {
                case Staters.Idle:
                    IdleFollowM();
                    break;
                case Staters.Glitched:
                    IdleFollowM();
                    break;
                case Staters.DieTracking:
                    DicingM();
                    DieTrackingFollowM();
                    break;
                case Staters.BombTracking:
                    BombingM();
                    BombTrackingFollowM();
                    break;
                case Staters.Ending:
                    IdleFollowM();
                    EndingM();
                    break;
                    
            }
            // Runs after the state routine so the floater receives this frame's CurrPos.
            FloaterPosMakerM();
            MoveStateDetectM();
        }
    }

    private void EndingM() {
        // The delegate is assigned with "=" rather than "+=", so running this every frame does not
        // stack handlers.
        Minator.AnimationCompleted = EndingDelgator;
    }

    /// <summary>
    /// Replays the clip from frame 0 each time it completes, so the ending animation loops. The
    /// parameter hides the field of the same name.
    /// </summary>
    private void EndingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper) {
        Minator.PlayFromFrame(0);
    }

    #region Dicing
    /// <summary>
    /// Starts a bomb phase. If the time is 10 and Values[17..18] is 4..6, the phase ends somewhere
    /// between 14 and 16. The first bomb is due after a random delay drawn from Values[19..20].
    /// </summary>
    public void MakeBombingM() {
        Values[11].ParamValue = Time.time + UnityEngine.Random.Range(Values[17].ParamValue, Values[18].ParamValue);
        Values[12].ParamValue = Time.time + UnityEngine.Random.Range(Values[19].ParamValue, Values[20].ParamValue);
        Manager.ReduceMomory(Values[22].ParamValue);
        CurrState = Staters.BombTracking;
    }

    /// <summary>
    /// After the end time the phase returns to Idle. Otherwise at most one bomb is spawned per
    /// frame, even if several intervals have passed, and the next spawn time is then rescheduled
    /// from now.
    /// </summary>
    private void BombingM() {
        float CurrTimer = Time.time;
        if (CurrTimer > Values[11].ParamValue) {
            CurrState = Staters.Idle;
        } else {
            if (CurrTimer > Values[12].ParamValue) {
                SpawnBombM();
                Values[12].ParamValue = CurrTimer + UnityEngine.Random.Range(Values[19].ParamValue, Values[20].ParamValue);
            }
        }
    }



    /// <summary>
    /// Works like MakeBombingM, but uses the die ranges 13-14 and 15-16 and the amount at
    /// Values[21].
    /// </summary>
    public void MakeDiceM() {
        Values[11].ParamValue = Time.time + UnityEngine.Random.Range(Values[13].ParamValue, Values[14].ParamValue);
        float xx = Time.time + UnityEngine.Random.Range(Values[15].ParamValue, Values[16].ParamValue);
        Values[12].ParamValue = xx;
        Manager.ReduceMomory(Values[21].ParamValue);
        CurrState = Staters.DieTracking;
    }

    /// <summary>
    /// Works like BombingM, but spawns dice and reschedules with Values[15..16].
    /// </summary>
    private void DicingM() {
        float CurrTimer = Time.time;
        if (CurrTimer > Values[11].ParamValue) {
            CurrState = Staters.Idle;
        }else {
            if (CurrTimer > Values[12].ParamValue) {
                SpawnDieM();
                Values[12].ParamValue = CurrTimer + UnityEngine.Random.Range(Values[15].ParamValue, Values[16].ParamValue);
            }
        }
    }

    /// <summary>
    /// Spawns only while the spawn point's x and z lie inside the manager's bounds, with the bounds
    /// themselves included. Out of bounds, the spawn is skipped, but BombingM still reschedules it.
    /// </summary>
    private void SpawnBombM() {
        Vector3 CurrPos = SpawnPoint.transform.position;
        if (CurrPos.x >= Manager.PosHandler.MinX && CurrPos.x <= Manager.PosHandler.MaxX && CurrPos.z >= Manager.PosHandler.MinZ && CurrPos.z <= Manager.PosHandler.MaxZ) {
            ObjectPool.Spawn<Component>(BombFab, CurrPos);
        }
    }

    private void SpawnDieM() {
        Vector3 CurrPos = SpawnPoint.transform.position;
        if (CurrPos.x>=Manager.PosHandler.MinX&& CurrPos.x<=Manager.PosHandler.MaxX&& CurrPos.z >=Manager.PosHandler.MinZ && CurrPos.z <=Manager.PosHandler.MaxZ) {
            ObjectPool.Spawn<Component>(DieFab, CurrPos);
        }
    }
    #endregion

    #region Voiding

    /// <summary>
    /// Shares its target logic with DieTrackingFollowM, but when the switch timer expires it moves
    /// to one of the other two modes. Chance runs from 0 to 999, so "&lt;= 500" picks the first
    /// option 501 times in 1000.
    /// </summary>
    private void BombTrackingFollowM() {
        PooserState = HeadManager.PooserState;
        float CurrTimer = Time.time;
        if (CurrTimer > Values[7].ParamValue) { //TracKingCHangeTimer
            int Chance = UnityEngine.Random.Range(0,1000);
            switch (TrackMode) {
                case TrackingModes.OnTop:
                    if (Chance <=500) {
                        TrackMode = TrackingModes.PrePoosers;
                    } else {
                        TrackMode = TrackingModes.Predicting;
                    }
                    break;
                case TrackingModes.Predicting:
                    if (Chance <= 500) {
                        TrackMode = TrackingModes.PrePoosers;
                    } else {
                        TrackMode = TrackingModes.OnTop;
                    }
                    break;
                case TrackingModes.PrePoosers:
                    if (Chance <= 500) {
                        TrackMode = TrackingModes.OnTop;
                    } else {
                        TrackMode = TrackingModes.Predicting;
                    }
                    break;
            }
            Values[7].ParamValue = CurrTimer + UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue);
        }

        switch (TrackMode) {
            case TrackingModes.OnTop:
                // Hovers directly above the player at the height given by Values[0].
                CurrPos = PlayerS.transform.position + (Vector3.up * Values[0].ParamValue);
                break;
            case TrackingModes.Predicting:
                // Scales the player's x velocity against Movement_Speed into a signed fraction
                // clamped to -1..1. With a speed of 5 and an x of -2.5, InverseLerp(0,-5,-2.5)
                // gives 0.5, which is negated to -0.5. Only the x component is read.
                float PercSpeed = 0f;
                Vector3 Basse =PlayerS.transform.position + (Vector3.up * Values[0].ParamValue);
                Vector3 PlayerSpeed = Explorer.MovementVector;

                if (PlayerSpeed.x >= 0) {
                    PercSpeed = Mathf.InverseLerp(0,Explorer.Movement_Speed,PlayerSpeed.x);
                } else {
                    PercSpeed = -Mathf.InverseLerp(0, -Explorer.Movement_Speed, PlayerSpeed.x);
                }
                // The lead distance Values[10] * PercSpeed is applied along the world axis
                // matching the player's facing. With Values[10] = 4 and PercSpeed = 0.5, Left90
                // shifts z by -2.
                switch (Explorer.CurrRott) {
                    case Explore_Movement.PlayerRotts.Normal0:
                        Basse += new Vector3((Values[10].ParamValue * PercSpeed), 0,0);
                        break;
                    case Explore_Movement.PlayerRotts.Back180:
                        Basse += new Vector3(-(Values[10].ParamValue * PercSpeed), 0, 0);
                        break;
                    case Explore_Movement.PlayerRotts.Left90:
                        Basse += new Vector3(0,0, - (Values[10].ParamValue * PercSpeed));
                        break;
                    case Explore_Movement.PlayerRotts.Right270:
                        Basse += new Vector3(0, 0, (Values[10].ParamValue * PercSpeed));
                        break;
                }
                CurrPos = Basse;
                break;
            case TrackingModes.PrePoosers:
                Vector3 PredictPos;
                PredictPos = new Vector3();
                Vector3 Basse2 = PlayerS.transform.position + (Vector3.up * Values[0].ParamValue);

                PlayerTriPosHandler Posser = Manager.PosHandler;

                // Two thirds of MaxX is the band half-width for both axes. With MaxX = 6 this
                // gives 4, and a z at or beyond MiddleZ + 4 snaps to MiddleZ + 6.
                float BackThing = Posser.MaxX * (2.0f / 3.0f);
                // The three branches on each axis cover every value, so both PredictPos components
                // are always set even though PredictPos starts at zero.
                if (Basse2.z >= Posser.MiddleZ +BackThing) {
                    PredictPos = new Vector3(PredictPos.x, PredictPos.y, Posser.MiddleZ + (BackThing*1.5f));
                } else if (Basse2.z < Posser.MiddleZ + BackThing && Basse2.z > Posser.MiddleZ - BackThing) {
                    PredictPos = new Vector3(PredictPos.x, PredictPos.y, Posser.MiddleZ);
                } else if (Basse2.z <= Posser.MiddleZ - BackThing) {
                    PredictPos = new Vector3(PredictPos.x, PredictPos.y, Posser.MiddleZ - (BackThing*1.5f));
                }

                if (Basse2.x >= Posser.MiddleX + BackThing) {
                    PredictPos = new Vector3(Posser.MiddleX + (BackThing * 1.5f),PredictPos.y, PredictPos.z);
                } else if (Basse2.x < Posser.MiddleX + BackThing && Basse2.x > Posser.MiddleX - BackThing) {
                    PredictPos = new Vector3(Posser.MiddleX, PredictPos.y, PredictPos.z);
                } else if (Basse2.x <= Posser.MiddleX - BackThing) {
                    PredictPos = new Vector3(Posser.MiddleX - (BackThing * 1.5f), PredictPos.y, PredictPos.z);
                } 
                // Snaps x and z to one of three lanes each, but keeps the hover height above the
                // player.
                CurrPos = new Vector3(PredictPos.x, Basse2.y, PredictPos.z);
                break;
        }
    }



    /// <summary>
    /// When the timer expires it toggles deterministically between OnTop and Predicting, and
    /// PrePoosers leads to Predicting.
    /// </summary>
    private void DieTrackingFollowM() {
        PooserState = HeadManager.PooserState;
        float CurrTimer = Time.time;
        if (CurrTimer > Values[7].ParamValue) { //TracKingCHangeTimer
            switch (TrackMode) {
                case TrackingModes.OnTop:
                    TrackMode = TrackingModes.Predicting;
                    break;
                case TrackingModes.Predicting:
                    TrackMode = TrackingModes.OnTop;
                    break;
                case TrackingModes.PrePoosers:
                    TrackMode = TrackingModes.Predicting;
                    break;
            }
            Values[7].ParamValue = CurrTimer + UnityEngine.Random.Range(Values[8].ParamValue, Values[9].ParamValue);
        }

        // There is no PrePoosers case here. In that mode CurrPos keeps its last value until the
        // next switch.
        switch (TrackMode) {
            case TrackingModes.OnTop:
                CurrPos = PlayerS.transform.position + (Vector3.up * Values[0].ParamValue);
                break;
            case TrackingModes.Predicting:
                float PercSpeed = 0f;
                Vector3 Basse = PlayerS.transform.position + (Vector3.up * Values[0].ParamValue);
                Vector3 PlayerSpeed = Explorer.MovementVector;

                if (PlayerSpeed.x >= 0) {
                    PercSpeed = Mathf.InverseLerp(0, Explorer.Movement_Speed, PlayerSpeed.x);
                } else {
                    PercSpeed = -Mathf.InverseLerp(0, -Explorer.Movement_Speed, PlayerSpeed.x);
                }
                switch (Explorer.CurrRott) {
                    case Explore_Movement.PlayerRotts.Normal0:
                        Basse += new Vector3((Values[10].ParamValue * PercSpeed), 0, 0);
                        break;
                    case Explore_Movement.PlayerRotts.Back180:
                        Basse += new Vector3(-(Values[10].ParamValue * PercSpeed), 0, 0);
                        break;
                    case Explore_Movement.PlayerRotts.Left90:
                        Basse += new Vector3(0, 0, -(Values[10].ParamValue * PercSpeed));
                        break;
                    case Explore_Movement.PlayerRotts.Right270:
                        Basse += new Vector3(0, 0, (Values[10].ParamValue * PercSpeed));
                        break;
                }
                CurrPos = Basse;
                break;
        }
    }
    #endregion

    /// <summary>
    /// Follows the head with an offset chosen by facing. Front and back both use CenterOffset.
    /// </summary>
    private void IdleFollowM() {
        PooserState = HeadManager.PooserState;
        Vector3 HeadPos = HeadManager.CurrPos;
        // While the head is shockwaving, the hat keeps its own height and follows the head only
        // horizontally.
        if (HeadManager.CurrState==PuzzleHeadFightScr.Staters.Shockwaving) {
            HeadPos = new Vector3(HeadPos.x,CurrPos.y,HeadPos.z);
        }
        switch (FacingDirection) {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                OffsetAdderM(ref HeadPos,CenterOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                OffsetAdderM(ref HeadPos, LeftSideOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                OffsetAdderM(ref HeadPos, RightSideOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                OffsetAdderM(ref HeadPos, CenterOffset);
                break;
        }
        CurrPos = HeadPos;
    }

    private void SpritterFlipperM() {
        // The sprite is mirrored only for the right-side and back facings.
        switch (FacingDirection) {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                SpritterMaker(false);
                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                SpritterMaker(false);
                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                SpritterMaker(true);
                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                SpritterMaker(true);
                break;
        }
    }

    private void SpritterMaker(bool Make) {
        Spritter.FlipX = Make;
    }

    /// <summary>
    /// While the head is shockwaving, the offset's y is dropped. The offset's x and z are then
    /// remapped by the head's puzzle position: Back90 maps (x,z) to (z,-x), so (1,0,2) becomes
    /// (2,0,-1); Back180 negates z only; Back270 swaps them to (z,x).
    /// </summary>
    private void OffsetAdderM(ref Vector3 RefVect, Vector3 Offsetter) {
        if (HeadManager.CurrState == PuzzleHeadFightScr.Staters.Shockwaving) {
            Offsetter = new Vector3(Offsetter.x, 0, Offsetter.z);
        }
        switch (HeadManager.PooserState) {
            case PuzzleFightManagerScr.PuzzlePositions.Back0:
                RefVect = RefVect + Offsetter;
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back90:
                RefVect = RefVect + new Vector3(Offsetter.z,Offsetter.y,-Offsetter.x);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back180:
                RefVect = RefVect + new Vector3(Offsetter.x, Offsetter.y, -Offsetter.z);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back270:
                RefVect = RefVect + new Vector3(Offsetter.z, Offsetter.y, Offsetter.x);
                break;
        }
    }
    /// <summary>
    /// Applies the same remapping as the ref overload, adding the result straight to CurrPos
    /// without the shockwave adjustment.
    /// </summary>
    private void OffsetAdderM(Vector3 Offsetter) {
        switch (HeadManager.PooserState) {
            case PuzzleFightManagerScr.PuzzlePositions.Back0:
                CurrPos = CurrPos + Offsetter;
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back90:
                CurrPos = CurrPos + new Vector3(Offsetter.z, Offsetter.y, -Offsetter.x);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back180:
                CurrPos = CurrPos + new Vector3(Offsetter.x, Offsetter.y, -Offsetter.z);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back270:
                CurrPos = CurrPos + new Vector3(Offsetter.z, Offsetter.y, Offsetter.x);
                break;
        }
    }


    /// <summary>
    /// A zero CurrPos is treated as "no target", so a target exactly at the world origin is never
    /// passed on.
    /// </summary>
    private void FloaterPosMakerM() {
        if (CurrPos != Vector3.zero) {
            Floater.BasePos = CurrPos;
        }
    }

    private void MoveStateDetectM() {
        switch (MoveState) {
            case PuzzleFightManagerScr.MovingStaters.AtPos:
                break;
            case PuzzleFightManagerScr.MovingStaters.Moving:
                PosDetectM();
                break;
        }
    }

    /// <summary>
    /// Arrival means x and z are both within 0.05 of MovingPos, and height is ignored. Nothing here
    /// switches MoveState to Moving.
    /// </summary>
    private void PosDetectM() {
        Vector3 BossPos = this.transform.position;
        if (BossPos.x >= MovingPos.x - 0.05f && BossPos.x <= MovingPos.x + 0.05f && BossPos.z >= MovingPos.z - 0.05f && BossPos.z <= MovingPos.z + 0.05f) {
            MoveState = PuzzleFightManagerScr.MovingStaters.AtPos;
        }
    }

    /// <summary>
    /// Copies the player's x and y rotation but keeps this object's own z, which holds the tilt set
    /// in HatRottingM.
    /// </summary>
    private void MakeRottOnDir() {
        Vector3 PlayerRott = PlayerS.transform.rotation.eulerAngles;
        if (this.transform.rotation.eulerAngles.y != PlayerRott.y) {
            this.transform.rotation = Quaternion.Euler(PlayerRott.x, PlayerRott.y, this.transform.rotation.eulerAngles.z);
        }
    }

    private void MakeAnimPlayM() {
        MakeAminatorPlayM(FrontAnims[PlayingAnim].Text);
    }

    /// <summary>
    /// When changing clips it carries over the current frame index, so the new clip continues from
    /// the same point instead of restarting.
    /// </summary>
    private void MakeAminatorPlayM(string Anim) {
        if (!Minator.IsPlaying(Anim)) {
            int CurrFrame = Minator.CurrentFrame;
            Minator.PlayFromFrame(Anim, CurrFrame);
        }
    }

    private void MakeFaceM() {
        Manager.MakeFacingM(ref FacingDirection, PooserState);
    }
    /// <summary>
    /// While tracking, the side scale is used even when facing front or back.
    /// </summary>
    private void SizerM() {
        switch (FacingDirection) {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                if (CurrState==Staters.BombTracking||CurrState==Staters.DieTracking) {
                    SizeLerperM(SideSizer);
                }else {
                    SizeLerperM(FrontSizer);
                }
                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                SizeLerperM(SideSizer);
                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                SizeLerperM(SideSizer);
                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                if (CurrState == Staters.BombTracking || CurrState == Staters.DieTracking) {
                    SizeLerperM(SideSizer);
                } else {
                    SizeLerperM(FrontSizer);
                }
                break;
        }
    }

    /// <summary>
    /// Each frame moves 5% of the remaining gap, which depends on frame rate. Going from 1 to 2
    /// gives 1.05 after one frame. Unity's Vector3 inequality is approximate, so updates stop once
    /// the scale is near the target.
    /// </summary>
    private void SizeLerperM(Vector3 FeedVect) {
        Vector3 CurrSizer = this.transform.localScale;
        if (CurrSizer != FeedVect) {
            CurrSizer = Vector3.Lerp(CurrSizer, FeedVect, 0.05f);
            this.transform.localScale = CurrSizer;
        }
    }

    /// <summary>
    /// During tracking the hat tilts by 12.5 degrees, in a direction set by the flip. The spawn
    /// point's local x is also mirrored, positive when unflipped and negative when flipped.
    /// </summary>
    private void HatRottingM() {
        Vector3 CurrRott = this.transform.localRotation.eulerAngles;
        if (CurrState == Staters.BombTracking || CurrState == Staters.DieTracking) {
            Vector3 CurrPos = SpawnPoint.transform.localPosition;
            if (!Spritter.FlipX) {
                this.transform.localRotation = Quaternion.Euler(CurrRott.x,CurrRott.y,-12.5f);
                if (CurrPos.x < 0) {
                    SpawnPoint.transform.localPosition = new Vector3(-CurrPos.x, CurrPos.y, CurrPos.z);
                }
            } else {
                this.transform.localRotation = Quaternion.Euler(CurrRott.x, CurrRott.y, 12.5f);
                if (CurrPos.x > 0) {
                    SpawnPoint.transform.localPosition = new Vector3(-CurrPos.x, CurrPos.y, CurrPos.z);
                }
            }
        } else {
            this.transform.localRotation = Quaternion.Euler(CurrRott.x, CurrRott.y,0f);

        }
    }

    /// <summary>
    /// Maps each state to a float mode. Ending has no case and is left unchanged.
    /// </summary>
    private void FLoaterFloatM() {
        switch (CurrState) {
            case Staters.Idle:
                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.Idle);
                break;
            case Staters.Glitched:
                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
                break;
            case Staters.BombTracking:
                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.Idle);
                break;
            case Staters.DieTracking:
                Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.Idle);
                break;
        }
    }

    /// <summary>
    /// BombTracking and Ending have no case, so the floater keeps the last values it was given.
    /// </summary>
    private void FloatterValsSetterM() {
        switch (CurrState) {
            case Staters.Idle:
                Manager.MakeFloatVals(Floater, Values[1].ParamValue, Values[2].ParamValue);
                break;
            case Staters.Glitched:
                Manager.MakeFloatVals(Floater, Values[3].ParamValue, Values[4].ParamValue);
                break;
            case Staters.DieTracking:
                Manager.MakeFloatVals(Floater, Values[5].ParamValue, Values[6].ParamValue);
                break;
        }
    }

    /// <summary>
    /// These indices select entries in FrontAnims: 0 for the normal and tracking states, 1 for
    /// Glitched and 2 for Ending.
    /// </summary>
    private void PlayingAnimNumbererM() {
        switch (CurrState) {
            case Staters.Idle:
                PlayingAnim = 0;
                break;
            case Staters.Glitched:
                PlayingAnim = 1;
                break;
            case Staters.DieTracking:
                PlayingAnim = 0;
                break;
            case Staters.BombTracking:
                PlayingAnim = 0;
                break;
            case Staters.Ending:
                PlayingAnim = 2;
                break;
        }
    }

    public enum Staters {
        Idle,
        Glitched,
        DieTracking,
        BombTracking,
        Ending
    }

    public enum TrackingModes {
        OnTop,
        Predicting,
        PrePoosers
    }
}
