/*
 * Drives one floating hand of a boss fight as a per-frame state machine. While a player is known,
 * each frame refreshes animation, facing, rotation, sprite flip, scale and float settings, then
 * runs the handler for CurrState, which only computes a target CurrPos that is then handed to the
 * PuzzleFloatScr. Attacks start from the public Make methods, which charge the manager through
 * ReduceMomory and set a prepping state. From there, tk2d AnimationCompleted callbacks and
 * Time.time deadlines stored in Values carry the hand through its rocket, smash, shoot and beam
 * sequences and back to Idle. The hand reads its partner through OtherHandScr to stagger or pair
 * attacks, and follows HeadManager's position and PooserState while idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class PuzzleHandFightScr : MonoBehaviour {

    public PuzzleFightManagerScr Manager;
    public PuzzleHeadFightScr HeadManager;
    /// <summary>
    /// Found in Start on the same GameObject; its BasePos receives CurrPos at the end of every
    /// active frame.
    /// </summary>
    PuzzleFloatScr Floater;
    /// <summary>
    /// Read by fixed slot throughout, so it must hold at least 44 entries (the highest index read
    /// is 43). Slots 0, 1, 13 and 19 are overwritten at runtime as timestamps and distances; the
    /// rest are only read.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    /// <summary>
    /// Clip names indexed by PlayingAnim, which AnimsSetterM sets from 0 to 9. Any list can be used
    /// with any state once facing changes, so each of the four lists must reach index 9.
    /// </summary>
    public List<StringsBuilder> FrontAnims = new List<StringsBuilder>();
    public List<StringsBuilder> RightSideAnims = new List<StringsBuilder>();
    public List<StringsBuilder> LeftSideAnims = new List<StringsBuilder>();
    public List<StringsBuilder> BackAnims = new List<StringsBuilder>();

    /// <summary>
    /// The partner hand. It is read to stagger rockets and smashes, and written by the shooting
    /// setups to pair their positions, tracking modes, shot flags and state.
    /// </summary>
    public PuzzleHandFightScr OtherHandScr;
    public Transform ShootingPoint;
    /// <summary>
    /// Activated here while preparing to shoot and pinned to ShootingPoint. AfterShootM waits for
    /// it to become inactive before returning to Idle.
    /// </summary>
    public GameObject ShootingSphere;
    /// <summary>
    /// Pooled in Start and spawned at ShootingPoint for each shot.
    /// </summary>
    public Component ShootFab;
    public GameObject BeamSphere;
    /// <summary>
    /// Cached in Start. Its CurrState reaching Idling is what moves BeamPrepping on to Beaming.
    /// </summary>
    BeamSpherePosHandler BeamSphereScr;

    // Base State Details
    public Vector3 CurrPos, MovingPos, FrontSizer, SideSizer;
    tk2dSprite Spritter;
    tk2dSpriteAnimator Minator;
    /// <summary>
    /// Offsets from the head's target used while following it. They are picked by FacingDirection
    /// and turned by OffsetAdderM to match the head's PooserState.
    /// </summary>
    public Vector3 CenterOffset, RightSideOffset, LeftSideOffset;
    public int PlayingAnim;
    /// <summary>
    /// Index of the last clip started fresh. It lets MakeAminatorPlayM tell a new state from a mere
    /// change of facing.
    /// </summary>
    int PreAnim;
    public PuzzleFightManagerScr.PuzzlePositions PooserState;
    public PuzzleFightManagerScr.FacingDirections FacingDirection;
    /// <summary>
    /// The prep callbacks seed this to a facing different from the current one. On any Rocketting
    /// frame where it differs from FacingDirection, one axis of the target is snapped to the
    /// player, and then the two are made equal again.
    /// </summary>
    PuzzleFightManagerScr.FacingDirections PreDirection;
    public PuzzleFightManagerScr.MovingStaters MoveState;
    public Hands Handy;
    public enum Hands { RightHand, LeftHand };
    public Staters CurrState;
    public enum Staters { Idle, Glitched, RocketPrepping, Rocketting, SmashPrepping, Smashing, SmashRising, ShootPrepping, Shooting, AfterShoot, RocketWait, MovingToBeam, BeamPrepping, Beaming, Ending };
    public ShootingTrackers ShootTrack;
    /// <summary>
    /// Overhead lifts the shooting spot by slot 23. Tracker keeps the player's coordinate on the
    /// cross axis and lifts by slot 26.
    /// </summary>
    public enum ShootingTrackers { Tracker, Overhead };
    GameObject PlayerS;
    Explore_Movement Explorer;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Latch that limits each attack to one hit. MakeRocketM, MakeSmashingM and every dive restart
    /// in SmashRiseM clear it.
    /// </summary>
    bool Damaged;
    /// <summary>
    /// False means the next ShootingM frame fires immediately instead of waiting for the slot 1
    /// time.
    /// </summary>
    public bool FirstShot;

    // Specials Details
    public Vector3 LaunchVect;
    /// <summary>
    /// Only Rocketting and Smashing hurt on contact, using slots 40/41 and 42/43 as damage and
    /// force; every other state ignores triggers.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        switch (CurrState)
        {
            case Staters.Rocketting:
                if (Detektor.gameObject.tag == "Player")
                {
                    DamagePlayerM(Detektor.gameObject, Values[40].ParamValue, Values[41].ParamValue);
                }
                break;
            case Staters.Smashing:
                if (Detektor.gameObject.tag == "Player")
                {
                    DamagePlayerM(Detektor.gameObject, Values[42].ParamValue, Values[43].ParamValue);
                }
                break;
        }
    }
    /// <summary>
    /// Repeats the Enter checks on each contact step, so a player already overlapping when the
    /// attack state begins is still hit. The Damaged latch keeps it to one hit.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        switch (CurrState)
        {
            case Staters.Rocketting:
                if (Detektor.gameObject.tag == "Player")
                {
                    DamagePlayerM(Detektor.gameObject, Values[40].ParamValue, Values[41].ParamValue);
                }
                break;
            case Staters.Smashing:
                if (Detektor.gameObject.tag == "Player")
                {
                    DamagePlayerM(Detektor.gameObject, Values[42].ParamValue, Values[43].ParamValue);
                }
                break;
        }
    }
    /// <summary>
    /// Damage is rounded to an int (12.6 becomes 13). The toss points from the hand's centre to the
    /// player's and is normalized, so identical positions give Unity's zero vector.
    /// </summary>
    void DamagePlayerM(GameObject Objt, float Damage, float Force)
    {
        if (!Damaged)
        {
            Trackingtong.PlayerDamageAndToss(Objt, Mathf.RoundToInt(Damage), (Objt.transform.position - this.transform.position).normalized, Force);
            Damaged = true;
        }
    }
    /// <summary>
    /// The sprite, animator and floater must sit on this GameObject. BeamSphere needs a
    /// BeamSpherePosHandler, and the pool is created here before any shot spawns from it.
    /// </summary>
    void Start()
    {
        PlayingAnim = 0;
        Floater = GetComponent<PuzzleFloatScr>();
        Spritter = this.GetComponent<tk2dSprite>();
        Minator = this.GetComponent<tk2dSpriteAnimator>();
        BeamSphereScr = BeamSphere.GetComponent<BeamSpherePosHandler>();
        ObjectPool.CreatePool(ShootFab);
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    /// <summary>
    /// Nothing runs until a player is found, so the hand stays put until then. The call order
    /// matters: AnimsSetterM picks PlayingAnim before MakeAnimPlayM uses it, and MakeFaceM updates
    /// FacingDirection before animation, flip and size read it. A state change made by a handler
    /// therefore shows in animation only on the next frame.
    /// </summary>
    void UberM()
    {
        if(PlayerS == null)
        {
            // Retried every frame for as long as PlayerS stays null.
            Trackingtong.PlayerFindingMethod2(ref PlayerS);
        }
        else
        {
            if(Explorer == null)
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            AnimsSetterM();
            MakeFaceM();
            MakeAnimPlayM();
            MakeRottOnDir();
            SpritterFlipperM();
            SizerM();
            FloatterValsSetterM();
            FloatStateSetterM();
            // Glitched and Ending reuse the idle follow. For Smashing and SmashRising, SmashEnderM
            // runs first, but the handler after it still runs that frame and can overwrite the
            // state it set.
            switch (CurrState)
            {
                case Staters.Idle:
                    IdleFollowM();
                    break;
                case Staters.Glitched:
                    IdleFollowM();
                    break;
                case Staters.RocketWait:
                    RocketWaitM();
                    break;
                case Staters.RocketPrepping:
                    RocketPreppingM();
                    break;
                case Staters.Rocketting:
                    RockettingM();
                    break;  
                case Staters.SmashPrepping:
                    SmashPreppinngM();
                    break;
                case Staters.Smashing:
                    SmashEnderM();
                    SmashingM();
                    break;
                case Staters.SmashRising:
                    SmashEnderM();
                    SmashRiseM();
                    break;
                case Staters.ShootPrepping:
                    ShootPreppingM();
                    break;  
                case Staters.Shooting:
                    OverShootingM();
                    break;
                case Staters.AfterShoot:
                    AfterShootM();
                    break;
                case Staters.MovingToBeam:
                    MovingToBeamM();
                    break;
                case Staters.BeamPrepping:
                    BeamPreppingM();
                    break;
                case Staters.Beaming:
                    BeamingM();
                    break;
                case Staters.Ending:
                    IdleFollowM();
                    EndingM();
                    break;
            }
            // Runs after the switch so the floater receives the target computed this frame.
            FloaterPosMakerM();
            MoveStateDetectM();
        }
    }

    /// <summary>
    /// Reassigns the completion callback every frame. Whenever the current clip finishes, it
    /// restarts from frame 0, so the ending clip repeats.
    /// </summary>
    void EndingM()
    {
        Minator.AnimationCompleted = EndingDelgator;
    }
    void EndingDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        Minator.PlayFromFrame(0);
    }
    /// <summary>
    /// Holds the beam spot and returns to Idle once BeamSphere is no longer active in the
    /// hierarchy; nothing in this class deactivates it.
    /// </summary>
    void BeamingM()
    {
        CurrPos = BeamingPosFinder();
        if(!BeamSphere.activeInHierarchy)
        {
            CurrState = Staters.Idle;
        }
        else
        {
            CurrPos = BeamingPosFinder();
        }
    }
    /// <summary>
    /// The first frame only activates the sphere. The Idling check sits in the other branch, so
    /// Beaming can begin at the earliest on the following frame.
    /// </summary>
    void BeamPreppingM()
    {
        CurrPos = BeamingPosFinder();
        if (!BeamSphere.activeInHierarchy)
        {
            BeamSphere.SetActive(true);
        }
        else if(BeamSphereScr.CurrState == BeamSpherePosHandler.Staters.Idling)
        {
            CurrState = Staters.Beaming;
        }
    }
    /// <summary>
    /// Slot 0 is the arrival deadline set by MakeBeamingM. The hand simply heads for the beam spot
    /// until it passes.
    /// </summary>
    void MovingToBeamM()
    {
        CurrPos = BeamingPosFinder();
        if (Time.time > Values[0].ParamValue)
        {
            CurrState = Staters.BeamPrepping;
        }
    }
    /// <summary>
    /// Starts at the arena centre and is pushed along the horizontal arena-to-head direction by
    /// slot 32 (facing front or back) or slot 34 (sideways). It is then shifted along world x by
    /// slot 35 (left hand to -x, right hand to +x) and raised by slot 33. Example: head 10 along
    /// +z, slot 32 = 4, slot 35 = 2, slot 33 = 3 gives arena + (-2, 3, 4) for the left hand. A head
    /// straight above the centre gives no push.
    /// </summary>
    Vector3 BeamingPosFinder()
    {
        Vector3 Vecter = Manager.PosHandler.BattleArena.transform.position;
        Vector3 HeadPos = Manager.HeadObj.transform.position - Manager.PosHandler.BattleArena.transform.position;
        HeadPos = new Vector3(HeadPos.x, 0, HeadPos.z);
        if (FacingDirection == PuzzleFightManagerScr.FacingDirections.FaceToCamera || FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera)
        {
            Vecter += HeadPos.normalized * Values[32].ParamValue;
        }
        else
        {
            Vecter += HeadPos.normalized * Values[34].ParamValue;
        }
        switch (Handy)
        {
            case Hands.LeftHand:
                Vecter += Vector3.left * Values[35].ParamValue;
                break;
            case Hands.RightHand:
                Vecter += Vector3.left * -Values[35].ParamValue;
                break;
        }
        Vecter += Vector3.up * Values[33].ParamValue;
        
        return Vecter;
    }
    /// <summary>
    /// Sets the slot 0 arrival deadline to now plus slot 31 and charges slot 39.
    /// </summary>
    public void MakeBeamingM()
    {
        float CurrTimer = Time.time;
        Values[0].ParamValue = CurrTimer + Values[31].ParamValue;
        Manager.ReduceMomory(Values[39].ParamValue);
        CurrState = Staters.MovingToBeam;
    }

    // Smashing
    void SmashEnderM()
    {
        // Slot 0 is the whole-smash deadline from SmashingPreppingDelgator. Once it passes, the
        // hand returns to Idle even mid-dive or mid-rise.
        float CurrTimer = Time.time;
        if(CurrTimer > Values[0].ParamValue)
        {
            CurrState = Staters.Idle;
        }
    }
    /// <summary>
    /// Does not consult the partner. Staggering happens later, in SmashingPreppingDelgator and
    /// SmashRiseM.
    /// </summary>
    public void MakeSmashingM()
    {
        Manager.ReduceMomory(Values[37].ParamValue);
        Damaged = false;
        CurrState = Staters.SmashPrepping;
    }

    // Rocketting
    public void MakeRocketM()
    {
        // Cleared so the coming rocket can land one hit.
        Damaged = false;
        Manager.ReduceMomory(Values[36].ParamValue);
        // While the partner is still preparing its own rocket, this hand queues in RocketWait.
        // RocketWaitM keeps it beside the head until the partner leaves RocketPrepping.
        if(OtherHandScr.CurrState == Staters.RocketPrepping)
        {
            CurrState = Staters.RocketWait;
        }
        else
        {
            CurrState = Staters.RocketPrepping;
        }
    }

    // Shootings
    public void MakeSingleShooterM()
    {
        // Clearing both flags makes whichever hand next enters Shooting fire on its first frame.
        FirstShot = false;
        OtherHandScr.FirstShot = false;
        // Results 0 to 3 map to Back0, Back180, Back90 and Back270; any other result leaves
        // PooserState as it was.
        int Outter = Trackingtong.RandomizerMethod(4, 0, 8000, 0);
        switch (Outter)
        {
            case 0:
                PooserState = PuzzleFightManagerScr.PuzzlePositions.Back0;
                break;
            case 1:
                PooserState = PuzzleFightManagerScr.PuzzlePositions.Back180;
                break;
            case 2:
                PooserState = PuzzleFightManagerScr.PuzzlePositions.Back90;
                break;
            case 3:
                PooserState = PuzzleFightManagerScr.PuzzlePositions.Back270;
                break;
        }
        // 0 selects Tracker and 1 selects Overhead; other results keep the previous mode.
        Outter = Trackingtong.RandomizerMethod(2, 0, 8000, 0);
        switch (Outter)
        {
            case 0:
                ShootTrack = ShootingTrackers.Tracker;
                break;
            case 1:
                ShootTrack = ShootingTrackers.Overhead;
                break;
        }
        Manager.ReduceMomory(Values[38].ParamValue);
        CurrState = Staters.ShootPrepping;
    }
    /// <summary>
    /// Only the left hand's call does anything, and it configures both hands at once.
    /// </summary>
    public void MakeShootersM()
    {
        if(Handy == Hands.LeftHand)
        {
            FirstShot = false;
            OtherHandScr.FirstShot = false;
            // Picks which hand takes the Back0/Back180 axis, while the other takes Back90/Back270.
            // With in-range draws, the two hands always end up on perpendicular sides.
            int Outter = Trackingtong.RandomizerMethod(2, 0, 2000, 0);
            int Inner = Trackingtong.RandomizerMethod(4, 0, 8000, 0);
            switch (Outter)
            {
                case 0:
                    switch (Inner)
                    {
                        case 0:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back0;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back90;
                            break;
                        case 1:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back180;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back90;
                            break;
                        case 2:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back0;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back270;
                            break;
                        case 3:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back180;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back270;
                            break;
                    }
                    break;
                case 1:
                    switch (Inner)
                    {
                        case 0:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back90;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back0;
                            break;
                        case 1:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back270;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back0;
                            break;
                        case 2:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back90;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back180;
                            break;
                        case 3:
                            PooserState = PuzzleFightManagerScr.PuzzlePositions.Back270;
                            OtherHandScr.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back180;
                            break;
                    }
                    break;
            }
            // Picks one of four tracking combinations covering every pairing of the two modes.
            Outter = Trackingtong.RandomizerMethod(4, 0, 8000, 0);
            switch (Outter)
            {
                case 0:
                    ShootTrack = ShootingTrackers.Tracker;
                    OtherHandScr.ShootTrack = ShootingTrackers.Overhead;
                    break;
                case 1:
                    ShootTrack = ShootingTrackers.Tracker;
                    OtherHandScr.ShootTrack = ShootingTrackers.Tracker;
                    break;
                case 2:
                    ShootTrack = ShootingTrackers.Overhead;
                    OtherHandScr.ShootTrack = ShootingTrackers.Overhead;
                    break;
                case 3:
                    ShootTrack = ShootingTrackers.Overhead;
                    OtherHandScr.ShootTrack = ShootingTrackers.Tracker;
                    break;
            }
            // Charged twice over, once per hand.
            Manager.ReduceMomory(Values[38].ParamValue * 2);
            CurrState = Staters.ShootPrepping;
            OtherHandScr.CurrState = Staters.ShootPrepping;
        }
    }
    /// <summary>
    /// Writes Shrinking once, then waits for the sphere to deactivate before going Idle.
    /// </summary>
    void AfterShootM()
    {
        if(!ShootingSphere.activeInHierarchy)
        {
            CurrState = Staters.Idle;
        }
        else
        {
            if(ShootingSphere.GetComponent<ShootingPointSphere>().CurrState != ShootingPointSphere.Staters.Shrinking)
            {
                ShootingSphere.GetComponent<ShootingPointSphere>().CurrState = ShootingPointSphere.Staters.Shrinking;
            }
        }
    }
    /// <summary>
    /// Moves the target first, then keeps the sphere on ShootingPoint, then fires.
    /// </summary>
    void OverShootingM()
    {
        ShootPosFinderM(ref CurrPos);
        KeepSphereAtPointM();
        ShootingM();
    }
    /// <summary>
    /// Slot 0 ends the volley (set by ShootPreppingDelgator) and slot 1 holds the next shot time.
    /// After each spawn, slot 1 is redrawn between slots 24 and 25. Example: a shot at t = 5 with a
    /// range of 0.5 to 1 puts the next one between 5.5 and 6.
    /// </summary>
    void ShootingM()
    {
        float CurrTimer = Time.time;
        if(CurrTimer > Values[0].ParamValue)
        {
            CurrState = Staters.AfterShoot;
        }
        else if(!FirstShot)
        {
            ObjectPool.Spawn(ShootFab, ShootingPoint.position);
            Values[1].ParamValue = CurrTimer + Random.Range(Values[24].ParamValue, Values[25].ParamValue);
            FirstShot = true;
        }
        else if (CurrTimer > Values[1].ParamValue)
        {
            ObjectPool.Spawn(ShootFab, ShootingPoint.position);
            Values[1].ParamValue = CurrTimer + Random.Range(Values[24].ParamValue, Values[25].ParamValue);
        }
    }
    /// <summary>
    /// The callback is reassigned every frame, so it stays current after other states replace it.
    /// The sphere is activated only once.
    /// </summary>
    void ShootPreppingM()
    {
        Minator.AnimationCompleted = ShootPreppingDelgator;
        if(!ShootingSphere.activeInHierarchy)
        {
            ShootingSphere.SetActive(true);
        }
        KeepSphereAtPointM();
        ShootPosFinderM(ref CurrPos);
    }
    /// <summary>
    /// The callback stays assigned after the state moves on. The guard stops a later clip
    /// completion from restarting a volley.
    /// </summary>
    void ShootPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if(CurrState == Staters.ShootPrepping)
        {
            // The volley lasts a random time between slots 29 and 30.
            Values[0].ParamValue = Time.time + Random.Range(Values[29].ParamValue, Values[30].ParamValue);
            CurrState = Staters.Shooting;
        }
    }
    void KeepSphereAtPointM()
    {
        ShootingSphere.transform.position = ShootingPoint.position;
    }
    /// <summary>
    /// Maps PooserState to the world direction from the player where the hand stands. Any other
    /// position leaves the target unchanged.
    /// </summary>
    void ShootPosFinderM(ref Vector3 Vecter)
    {
        switch (PooserState)
        {
            case PuzzleFightManagerScr.PuzzlePositions.Back0:
                Vecter = ShootAdderM(Vector3.forward);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back90:
                Vecter = ShootAdderM(Vector3.right);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back180:
                Vecter = ShootAdderM(Vector3.back);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back270:
                Vecter = ShootAdderM(Vector3.left);
                break;
        }
    }
    /// <summary>
    /// Starts at the player, offset by slot 22 along the given direction. In Tracker mode with a
    /// BackToCamera facing, the absolute coordinate on the offset axis is scaled by 1.5. Example:
    /// player (2,0,4), slot 22 = 3, forward gives (2,0,7); Tracker facing back gives z = 10.5,
    /// otherwise 7, before the slot 26 lift.
    /// </summary>
    Vector3 ShootAdderM(Vector3 DirectionFromCenter)
    {
        Vector3 Vecter = PlayerS.transform.position;
        Vecter += DirectionFromCenter * Values[22].ParamValue;
        switch (ShootTrack)
        {
            case ShootingTrackers.Overhead:
                Vecter += Vector3.up * Values[23].ParamValue;
                break;
            case ShootingTrackers.Tracker:
                if (DirectionFromCenter.x == 0)
                {
                    if (FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera)
                    {
                        Vecter = new Vector3(PlayerS.transform.position.x, Vecter.y, Vecter.z * 1.5f);
                    }
                    else
                    {
                        Vecter = new Vector3(PlayerS.transform.position.x, Vecter.y, Vecter.z);
                    }
                }
                else if (DirectionFromCenter.z == 0)
                {
                    if (FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera)
                    {
                        Vecter = new Vector3(Vecter.x * 1.5f, Vecter.y, PlayerS.transform.position.z);
                    }
                    else
                    {
                        Vecter = new Vector3(Vecter.x, Vecter.y, PlayerS.transform.position.z);
                    }
                }
                Vecter += Vector3.up * Values[26].ParamValue;
                break;
        }
        return Vecter;
    }

    // Actual Smashing
    void SmashRiseM()
    {
        // The hand hovers above the player. Within 0.05 of height player.y + slot 16, and only
        // while the partner is not mid-dive, a new dive starts. Each horizontal component of the
        // direction is scaled by a random factor between -0.5 and 0.9, and y is forced to -1.
        CurrPos = SmashTopFinderM();
        if(transform.position.y >= (PlayerS.transform.position.y + Values[16].ParamValue) - 0.05f)
        {
            if(OtherHandScr.CurrState != Staters.Smashing)
            {
                MovingPos = this.transform.position;
                LaunchVect = (PlayerS.transform.position - MovingPos).normalized;
                LaunchVect = new Vector3(LaunchVect.x * Random.Range(-0.5f, 0.9f), -1, LaunchVect.z * Random.Range(-0.5f, 0.9f));
                Values[19].ParamValue = 0;
                Damaged = false;
                CurrState = Staters.Smashing;
            }
        }
    }
    /// <summary>
    /// Dive target is MovingPos + LaunchVect * d, where d (slot 19) starts at 0 and grows by slot
    /// 20 per frame. It is clamped to 0..8 before use. Example: slot 20 = 0.5 reaches the cap of 8
    /// on the seventeenth frame, and the target stops there.
    /// </summary>
    void SmashingM()
    {
        Values[19].ParamValue = Mathf.Clamp(Values[19].ParamValue, 0f, 8f);
        if (LaunchVect.y >= 0) {
            LaunchVect = new Vector3 (LaunchVect.x, -1, LaunchVect.z);
        }
        CurrPos = MovingPos + (LaunchVect * Values[19].ParamValue);
        Values[19].ParamValue += Values[20].ParamValue;
        // Tests the actual transform height against slot 21, not the target, then resets and rises
        // again.
        if (transform.position.y <= 0 + Values[21].ParamValue)
        {
            Values[19].ParamValue = 0;
            LaunchVect = Vector3.zero;
            CurrState = Staters.SmashRising;
        }
    }
    /// <summary>
    /// Whenever slot 0 has passed and a windup clip (index 2) is playing, the window restarts. Slot
    /// 1 becomes now and slot 0 becomes now plus the clip length.
    /// </summary>
    void SmashPreppinngM()
    {
        Minator.AnimationCompleted = SmashingPreppingDelgator;
        float CurrTime = Time.time;
        Vector3 SmasherPos = SmashTopFinderM();
        if (Values[0].ParamValue < CurrTime)
        {
            if (Minator.IsPlaying(FrontAnims[2].Text) || Minator.IsPlaying(RightSideAnims[2].Text) || Minator.IsPlaying(LeftSideAnims[2].Text))
            {
                Values[1].ParamValue = CurrTime;
                Values[0].ParamValue = Values[1].ParamValue + Minator.ClipTimeSeconds;
            }
        }
        Vector3 EulerVect = this.transform.localRotation.eulerAngles;
        if (FacingDirection == PuzzleFightManagerScr.FacingDirections.FaceToCamera || FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera)
        {
            // Tilts about z from 0 to 90 degrees (or -90 when flipped) as time runs from slot 1 to
            // slot 2. Example: slot 1 = 10, slot 2 = 12, time 11 gives 45 degrees. InverseLerp
            // clamps the result to 0..1.
            float Lerper = Mathf.InverseLerp(Values[1].ParamValue, Values[2].ParamValue, CurrTime);
            if (!Spritter.FlipX)
            {
                transform.localRotation = Quaternion.Euler(EulerVect.x, EulerVect.y, Mathf.Lerp(0f, 90f, Lerper));
            }
            else
            {
                transform.localRotation = Quaternion.Euler(EulerVect.x, EulerVect.y, Mathf.Lerp(0f, -90f, Lerper));
            }
        }
        else
        {
            transform.localRotation = Quaternion.Euler(EulerVect.x, EulerVect.y, 0f);
        }
        CurrPos = SmasherPos;
    }
    /// <summary>
    /// Point slot 16 above the player, shifted along world x by slot 15. For Normal0 and Left90 the
    /// left hand goes to -x; Back180 and Right270 mirror that. Any other rotation adds no shift.
    /// </summary>
    Vector3 SmashTopFinderM()
    {
        Vector3 Vecter = new Vector3();
        Vector3 PlyrPos = PlayerS.transform.position;
        Vecter = new Vector3(PlyrPos.x, PlyrPos.y + Values[16].ParamValue, PlyrPos.z);
        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Normal0:
                switch (Handy)
                {
                    case Hands.LeftHand:
                        Vecter += Vector3.right * -Values[15].ParamValue;
                        break;
                    case Hands.RightHand:
                        Vecter += Vector3.right * Values[15].ParamValue;
                        break;
                }
                break;
            case Explore_Movement.PlayerRotts.Back180:
                switch (Handy)
                {
                    case Hands.LeftHand:
                        Vecter += Vector3.right * Values[15].ParamValue;
                        break;
                    case Hands.RightHand:
                        Vecter += Vector3.right * -Values[15].ParamValue;
                        break;
                }
                break;
            case Explore_Movement.PlayerRotts.Left90:
                switch (Handy)
                {
                    case Hands.LeftHand:
                        Vecter += Vector3.right * -Values[15].ParamValue;
                        break;
                    case Hands.RightHand:
                        Vecter += Vector3.right * Values[15].ParamValue;
                        break;
                }
                break;
            case Explore_Movement.PlayerRotts.Right270:
                switch (Handy)
                {
                    case Hands.LeftHand:
                        Vecter += Vector3.right * Values[15].ParamValue;
                        break;
                    case Hands.RightHand:
                        Vecter += Vector3.right * -Values[15].ParamValue;
                        break;
                }
                break;
        }
        return Vecter;
    }
    /// <summary>
    /// Slot 0 becomes the whole-smash deadline (random between slots 27 and 28) and slot 13 a
    /// random distance between slots 10 and 11.
    /// </summary>
    void SmashingPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if(FacingDirection != PuzzleFightManagerScr.FacingDirections.BackToCamera)
        {
            PreDirection = PuzzleFightManagerScr.FacingDirections.BackToCamera;
        }
        else
        {
            PreDirection = PuzzleFightManagerScr.FacingDirections.FaceToCamera;
        }     
        MovingPos = this.transform.position;
        LaunchVect = (PlayerS.transform.position - MovingPos).normalized;
        LaunchVect = new Vector3(LaunchVect.x, 0, LaunchVect.z);
        Values[13].ParamValue = Random.Range(Values[10].ParamValue, Values[11].ParamValue);
        Values[19].ParamValue = 0;
        Values[1].ParamValue = Time.time;
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[27].ParamValue, Values[28].ParamValue);
        // If the partner is already diving, this hand stays prepping and must wait out the new
        // slot 0 before its windup window can restart. Otherwise it dives at once, with the same
        // randomized downward launch that SmashRiseM uses.
        if (OtherHandScr.CurrState == Staters.Smashing)
        {
            CurrState = Staters.SmashPrepping;
        }
        else
        {
            MovingPos = this.transform.position;
            LaunchVect = (PlayerS.transform.position - MovingPos).normalized;
            LaunchVect = new Vector3(LaunchVect.x * Random.Range(-0.5f, 0.9f), -1, LaunchVect.z * Random.Range(-0.5f, 0.9f));
            CurrState = Staters.Smashing;
        }
    }


    // Actual Rocketting
    void RockettingM()
    {
        // Slot 1 is launch time and slot 0 is end time. The target moves linearly from MovingPos
        // along LaunchVect, covering slot 13 times LaunchVect's length over the window. Example: a
        // 2 s window, distance 10 and a unit-length LaunchVect put the target 2.5 out after 0.5 s.
        float CurrTimer = Time.time;
        if(CurrTimer > Values[0].ParamValue)
        {
            CurrState = Staters.Idle;
        }
        else
        {
            float PreLerp = Mathf.InverseLerp(Values[1].ParamValue, Values[0].ParamValue, CurrTimer);
            
            Vector3 Lauchvector = new Vector3();
            Lauchvector = MovingPos + (LaunchVect * (Values[13].ParamValue * PreLerp));
            Vector3 PlyrVec = PlayerS.transform.position;
            // For Normal0 and Back180 the snap takes the player's x; otherwise it takes the
            // player's z. It applies only on the frame the facing mismatch is seen.
            if(Explorer.CurrRott == Explore_Movement.PlayerRotts.Normal0 || Explorer.CurrRott == Explore_Movement.PlayerRotts.Back180)
            {
                if (PreDirection != FacingDirection)
                {
                    Lauchvector = new Vector3(PlyrVec.x, Lauchvector.y, Lauchvector.z);
                    PreDirection = FacingDirection;
                }
            }
            else
            {
                if (PreDirection != FacingDirection)
                {
                    Lauchvector = new Vector3(Lauchvector.x, Lauchvector.y, PlyrVec.z);
                    PreDirection = FacingDirection;
                }
            }
            CurrPos = Lauchvector;
        }
    }
    void RocketPreppingM()
    {
        // Reassigned every frame, so the rocket launch comes from whichever prep clip finishes
        // while this state is active.
        Minator.AnimationCompleted = RocketPreppingDelgator;
        Vector3 Vecter = new Vector3();
        Vector3 PlyrPos = PlayerS.transform.position;
        // Places the hand slot 12 from the head on the side named by PooserState, keeping the
        // player's coordinate on the other axis. Example: head z = 20, slot 12 = 6, Back0 gives z
        // = 14 at the player's x.
        switch (PooserState)
        {
            case PuzzleFightManagerScr.PuzzlePositions.Back0:
                Vecter = new Vector3(PlyrPos.x, PlyrPos.y, HeadManager.transform.position.z - Values[12].ParamValue);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back180:
                Vecter = new Vector3(PlyrPos.x, PlyrPos.y, HeadManager.transform.position.z + Values[12].ParamValue);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back90:
                Vecter = new Vector3(HeadManager.transform.position.x + Values[12].ParamValue, PlyrPos.y, PlyrPos.z);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back270:
                Vecter = new Vector3(HeadManager.transform.position.x - Values[12].ParamValue, PlyrPos.y, PlyrPos.z);
                break;
        }
        // Lifted by slot 14 when facing front or back, and by half of it when sideways.
        if (FacingDirection == PuzzleFightManagerScr.FacingDirections.FaceToCamera || FacingDirection == PuzzleFightManagerScr.FacingDirections.BackToCamera)
        {
            Vecter = new Vector3(Vecter.x, Vecter.y + Values[14].ParamValue, Vecter.z);
        }
        else
        {
            Vecter = new Vector3(Vecter.x, Vecter.y + (Values[14].ParamValue/2), Vecter.z);
        }
        CurrPos = Vecter;
    }
    void RocketPreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        if (FacingDirection != PuzzleFightManagerScr.FacingDirections.BackToCamera)
        {
            PreDirection = PuzzleFightManagerScr.FacingDirections.BackToCamera;
        }
        else
        {
            PreDirection = PuzzleFightManagerScr.FacingDirections.FaceToCamera;
        }
        // LaunchVect is normalized before y is zeroed. Its length is therefore only the horizontal
        // share of the direction, and the distance covered scales with it.
        MovingPos = this.transform.position;
        LaunchVect = (PlayerS.transform.position - MovingPos).normalized;
        LaunchVect = new Vector3(LaunchVect.x, 0, LaunchVect.z);
        Values[1].ParamValue = Time.time;
        // The rocket lasts a random time between slots 8 and 9.
        Values[0].ParamValue = Values[1].ParamValue + Random.Range(Values[8].ParamValue, Values[9].ParamValue);
        Values[13].ParamValue = Random.Range(Values[10].ParamValue, Values[11].ParamValue);
        CurrState = Staters.Rocketting;
    }

    // Idle
    void AnimsSetterM()
    {
        // Prepping states share index 2, which is why SmashPreppinngM checks clip 2. RocketWait
        // has no case, so PlayingAnim keeps the index of the state before it.
        switch(CurrState)
        {
            case Staters.Idle:
                PlayingAnim = 0;
                break;
            case Staters.Glitched:
                PlayingAnim = 1;
                break;
            case Staters.RocketPrepping:
                PlayingAnim = 2;
                break;
            case Staters.Rocketting:
                PlayingAnim = 3;
                break;
            case Staters.SmashPrepping:
                PlayingAnim = 2;
                break;
            case Staters.Smashing:
                PlayingAnim = 6;
                break;
            case Staters.SmashRising:
                PlayingAnim = 6;
                break;
            case Staters.ShootPrepping:
                PlayingAnim = 4;
                break;
            case Staters.Shooting:
                PlayingAnim = 5;
                break;
            case Staters.AfterShoot:
                PlayingAnim = 5;
                break;
            case Staters.BeamPrepping:
                PlayingAnim = 7;
                break;
            case Staters.MovingToBeam:
                PlayingAnim = 0;
                break;
            case Staters.Beaming:
                PlayingAnim = 8;
                break;
            case Staters.Ending:
                PlayingAnim = 9;
                break;
        }
    }
    /// <summary>
    /// Hands a pair of slots to the manager for the current state: 2/3 by default, 4/5 for both
    /// prepping states, 6/7 while rocketting and 17/18 while diving. Glitched, RocketWait and
    /// Ending make no call.
    /// </summary>
    void FloatterValsSetterM()
    {
        switch (CurrState)
        {
            case Staters.Idle:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.RocketPrepping:
                Manager.MakeFloatVals(Floater, Values[4].ParamValue, Values[5].ParamValue);
                break;
            case Staters.Rocketting:
                Manager.MakeFloatVals(Floater, Values[6].ParamValue, Values[7].ParamValue);
                break;
            case Staters.SmashPrepping:
                Manager.MakeFloatVals(Floater, Values[4].ParamValue, Values[5].ParamValue);
                break;
            case Staters.Smashing:
                Manager.MakeFloatVals(Floater, Values[17].ParamValue, Values[18].ParamValue);
                break;
            case Staters.SmashRising:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.ShootPrepping:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.Shooting:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.AfterShoot:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.BeamPrepping:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.MovingToBeam:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
            case Staters.Beaming:
                Manager.MakeFloatVals(Floater, Values[2].ParamValue, Values[3].ParamValue);
                break;
        }
    }
    /// <summary>
    /// Reapplied every frame. Every state not listed here, SmashRising and RocketWait included,
    /// uses the Idle float.
    /// </summary>
    void FloatStateSetterM()
    {
        if(CurrState == Staters.Glitched)
        {
            Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
        }
        else if(CurrState == Staters.RocketPrepping)
        {
            Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.AgressiveY);
        }
        else if (CurrState == Staters.Rocketting)
        {
            Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.Agressive);
        }
        else if (CurrState == Staters.Smashing)
        {
            Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
        }
        else if (CurrState == Staters.Ending)
        {
            Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.NoFloat);
        }
        else
        {
            Floater.InmeaditeMaker(PuzzleFloatScr.Floaters.Idle);
        }
    }
    /// <summary>
    /// Follows the head exactly like IdleFollowM, and also starts this hand's rocket prep as soon
    /// as the partner leaves RocketPrepping.
    /// </summary>
    void RocketWaitM()
    {
        // Keeps only yaw, which clears any z tilt left from smash prepping.
        transform.localRotation = Quaternion.Euler(0, transform.localRotation.eulerAngles.y, 0);
        PooserState = HeadManager.PooserState;
        Vector3 CenterVect = HeadManager.CurrPos;
        if(HeadManager.CurrState == PuzzleHeadFightScr.Staters.Shockwaving)
        {
            // While the head shockwaves, the hand keeps its own target height instead of the
            // head's; OffsetAdderM also drops the offset's y.
            CenterVect = new Vector3(CenterVect.x, CurrPos.y, CenterVect.z);
        }
        switch (FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                OffsetAdderM(ref CenterVect, CenterOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                OffsetAdderM(ref CenterVect, LeftSideOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                OffsetAdderM(ref CenterVect, RightSideOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                OffsetAdderM(ref CenterVect, CenterOffset);
                break;
        }
        if(OtherHandScr.CurrState != Staters.RocketPrepping)
        {
            CurrState = Staters.RocketPrepping;
        }
        CurrPos = CenterVect;
    }
    /// <summary>
    /// Shared by Idle, Glitched and Ending. PooserState copies the head's each frame, which in turn
    /// drives MakeFaceM.
    /// </summary>
    void IdleFollowM()
    {
        transform.localRotation = Quaternion.Euler(0, transform.localRotation.eulerAngles.y, 0);
        PooserState = HeadManager.PooserState;
        Vector3 CenterVect = HeadManager.CurrPos;
        if (HeadManager.CurrState == PuzzleHeadFightScr.Staters.Shockwaving)
        {
            CenterVect = new Vector3(CenterVect.x, CurrPos.y, CenterVect.z);
        }
        switch (FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                OffsetAdderM(ref CenterVect, CenterOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                OffsetAdderM(ref CenterVect, LeftSideOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                OffsetAdderM(ref CenterVect, RightSideOffset);
                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                OffsetAdderM(ref CenterVect, CenterOffset);
                break;
        }
        CurrPos = CenterVect;
    }
    /// <summary>
    /// Picks FlipX from hand and facing. Facing the camera, the right hand is flipped except while
    /// beaming, glitched or ending, and the left hand is flipped only while beaming.
    /// </summary>
    void SpritterFlipperM()
    {
        switch(Handy)
        {
            case Hands.RightHand:
                switch (FacingDirection)
                {
                    case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                        if (CurrState == Staters.BeamPrepping || CurrState == Staters.Beaming || CurrState == Staters.Glitched || CurrState == Staters.Ending)
                        {
                            SpritterMaker(false);
                        }
                        else
                        {
                            SpritterMaker(true);
                        }
                        break;
                    case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                        SpritterMaker(true);
                        break;
                    case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                        SpritterMaker(false);
                        break;
                    case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                        SpritterMaker(false);
                        break;
                }
                break;
            case Hands.LeftHand:
                switch (FacingDirection)
                {
                    case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                        if(CurrState == Staters.BeamPrepping || CurrState == Staters.Beaming)
                        {
                            SpritterMaker(true);
                        }
                        else
                        {
                            SpritterMaker(false);
                        }                       
                        break;
                    case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                        SpritterMaker(true);
                        break;
                    case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                        SpritterMaker(false);
                        break;
                    case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                        SpritterMaker(true);
                        break;
                }
                break;
        }
    }
    void SpritterMaker(bool Make)
    {
        Spritter.FlipX = Make;
    }
    /// <summary>
    /// Turns the offset to the head's position. Back90 maps (x,y,z) to (z,y,-x), Back180 negates z,
    /// and Back270 maps it to (z,y,x). Example: (1,2,3) under Back90 adds (3,2,-1).
    /// </summary>
    void OffsetAdderM(ref Vector3 RefVect, Vector3 Offsetter)
    {
        if (HeadManager.CurrState == PuzzleHeadFightScr.Staters.Shockwaving)
        {
            Offsetter = new Vector3(Offsetter.x, 0f, Offsetter.z);
        }
        switch (HeadManager.PooserState)
        {
            case PuzzleFightManagerScr.PuzzlePositions.Back0:
                RefVect = RefVect + (Offsetter);
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back90:
                RefVect = RefVect + (new Vector3(Offsetter.z, Offsetter.y, -Offsetter.x));
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back180:
                RefVect = RefVect + (new Vector3(Offsetter.x, Offsetter.y, -Offsetter.z));
                break;
            case PuzzleFightManagerScr.PuzzlePositions.Back270:
                RefVect = RefVect + (new Vector3(Offsetter.z, Offsetter.y, Offsetter.x));
                break;
        }
    }
    /// <summary>
    /// This class never writes transform.position; the hand moves only through what Floater does
    /// with BasePos.
    /// </summary>
    void FloaterPosMakerM()
    {
        Floater.BasePos = CurrPos;
    }
    void MoveStateDetectM()
    {
        switch (MoveState)
        {
            case PuzzleFightManagerScr.MovingStaters.AtPos:
                break;
            case PuzzleFightManagerScr.MovingStaters.Moving:
                PosDetectM();
                break;
        }
    }
    /// <summary>
    /// Compares only x and z against MovingPos within 0.05, so height is ignored when deciding
    /// AtPos.
    /// </summary>
    void PosDetectM()
    {
        Vector3 ObjtPos = this.transform.position;
        if (ObjtPos.x >= (MovingPos.x - 0.05f) && ObjtPos.x <= (MovingPos.x + 0.05f))
        {
            if (ObjtPos.z >= (MovingPos.z - 0.05f) && ObjtPos.z <= (MovingPos.z + 0.05f))
            {
                MoveState = PuzzleFightManagerScr.MovingStaters.AtPos;
            }
        }
    }
    /// <summary>
    /// Copies the player's world rotation every frame. The state handlers that run afterwards then
    /// adjust localRotation on top of it.
    /// </summary>
    void MakeRottOnDir()
    {
        if(transform.rotation != PlayerS.transform.rotation)
        {
            transform.rotation = PlayerS.transform.rotation;
        }
    }
    void MakeAnimPlayM()
    {
        switch (FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                MakeAminatorPlayM(FrontAnims[PlayingAnim].Text);
                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                MakeAminatorPlayM(LeftSideAnims[PlayingAnim].Text);
                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                MakeAminatorPlayM(RightSideAnims[PlayingAnim].Text);
                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                MakeAminatorPlayM(BackAnims[PlayingAnim].Text);
                break;
        }
    }
    /// <summary>
    /// If the wanted clip is not playing, a new PlayingAnim starts it from the beginning. The same
    /// index under another clip name, meaning a facing change, continues from the current frame
    /// instead. Example: front idle at frame 3 turning sideways plays the side idle from frame 3.
    /// PreAnim and PlayingAnim both start at 0, so the first clip takes the continue path.
    /// </summary>
    void MakeAminatorPlayM(string Anim)
    {
        if (!Minator.IsPlaying(Anim))
        {
            if (PreAnim != PlayingAnim)
            {
                Minator.Play(Anim);
                PreAnim = PlayingAnim;
            }
            else
            {
                int PreFrame = Minator.CurrentFrame;
                Minator.PlayFromFrame(Anim, PreFrame);
            }
        }
    }
    void MakeFaceM()
    {
        // FacingDirection is passed by ref so the manager can set it from this hand's PooserState.
        Manager.MakeFacingM(ref FacingDirection, PooserState);
    }
    /// <summary>
    /// Front scale applies to idle-like states. Ending counts as idle-like only when facing the
    /// camera; from behind it uses the side scale.
    /// </summary>
    void SizerM()
    {
        switch (FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
                if (CurrState == Staters.Idle || CurrState == Staters.Glitched || CurrState == Staters.RocketPrepping || CurrState == Staters.RocketWait || CurrState == Staters.Ending)
                {
                    SizeLerperM(FrontSizer);
                }
                else
                {
                    SizeLerperM(SideSizer);
                }
                break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
                SizeLerperM(SideSizer);
                
                break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
                SizeLerperM(SideSizer);
                break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
                if (CurrState == Staters.Idle || CurrState == Staters.Glitched || CurrState == Staters.RocketPrepping || CurrState == Staters.RocketWait)
                {
                    SizeLerperM(FrontSizer);
                }
                else
                {
                    SizeLerperM(SideSizer);
                }
                break;
        }
    }
    /// <summary>
    /// Moves 5% of the remaining gap each frame, so the speed depends on frame rate. Example: from
    /// 1 toward 2 it goes 1.05, then 1.0975. Unity's approximate Vector3 comparison ends the
    /// updates once the scale is close enough.
    /// </summary>
    void SizeLerperM(Vector3 FeedVect)
    {
        Vector3 ObjtVect = this.transform.localScale;
        if (ObjtVect != FeedVect)
        {
            ObjtVect = Vector3.Lerp(ObjtVect, FeedVect, 0.05f);
            this.transform.localScale = ObjtVect;
        }
    }
}
