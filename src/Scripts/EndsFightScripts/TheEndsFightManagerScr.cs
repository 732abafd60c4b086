/*
 * Runs the end-fight scene as one of two scripted sequences, chosen at Start from a value saved in
 * PlayerPrefs. In the mock fight, glitch and heartbeat screen effects are spawned from object
 * pools and the boss's pieces appear one by one. In the final fight, the boss is held glitched
 * through dialog and platform steps before it can be hit. Start caches components, hides the boss
 * and platforms, creates the pools and sets the first state. Each frame, Update dispatches on the
 * mode and state, and each state method moves on when its condition holds. MockValues and
 * FinalValues hold timers as absolute Time.time values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TheEndsFightManagerScr : MonoBehaviour
{

    public enum OverControlModes        //besides Booting, are the major states
    {
        MockFight,
        FinalFight,

    }

    public enum MockFightModes          //states of the scene on what should be done
    {
        PlayerFalling,
        AwaitingLanding,
        LandedWaiting,
        FirstGlitching,                //first puzzle manifesting glitchfab
        PuzzleManTalking,
        HeartBeating,                   //seperate puzzle manifesting heartbeatFab
        AfterBeatsHolding,
        HeadGlitching,                  //puzzle Knights get glitched, freeze in place
        HatGlitching,
        LeftHandGlitching,
        RightHandGlitching,
        EndManTalking,
        EndsManFighting,
        AfterGlitches,
        ThisIsItTalking,
    }

    public enum FinalFightModes                 //for the scene's major control flow
    {
        Booting,
        Talking1,
        AwaitingPlatClimb,
        Talking2,
        OtherPlatsSpawning,
        Talking3,
        PickingUpIniPlats,
        Talking4,
        FinalFighting,
        AwaitingFreeHits,
        FreeHitting
    }
    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so only a stored value equal to PrefValue
    /// selects the final fight and anything else selects the mock fight.
    /// </summary>
    public PrefsBuilderScript FinalFightPref;
    /// <summary>
    /// PlayerS and Explorer stay null until PlayerFinderM fills them over successive frames; the
    /// booting and falling states wait for that.
    /// </summary>
    private GameObject PlayerS;
    private Explore_Movement Explorer;

    public GameObject CameraObjt;
    private TriCameraFollowScr CameraMan;

    public GameObject DialogObjt;
    private DialogScript Dialogger;

    public GameObject PuzzleMan;

    public GameObject EndsManAnchor;
    public GameObject EndsManManagerObjt;
    private PuzzleFightManagerScr EndsManManagerScr;
    public GameObject EndsManHead;
    public GameObject EndsManHat;
    public GameObject EndsManLeftHand;
    public GameObject EndsManRightHand;

    public GameObject PlatsAnchor;
    public DialogPlatsSpawnerScr PlatsSpawnerScr;
    public DialogPlatsManagerScr PlatsManagerScr;
    public GameObject InitialPlat;
    /// <summary>
    /// Counts heartbeat rounds spawned after the first one; it is compared with MockValues[4]
    /// rounded to an int.
    /// </summary>
    private int IncsCounter;

    /// <summary>
    /// Indices used: [0] deadline, [1] start of the current wait, [2] current time, [3] wait after
    /// landing, [4] extra heartbeat rounds, [5] and [6] random hold range, [7] saved camera value,
    /// [8] camera value used after landing.
    /// </summary>
    public List<FloatsBuilder> MockValues;
    /// <summary>
    /// False right after a fab is spawned and true once its clone has been found by name, which
    /// also sets CurrentFab.
    /// </summary>
    private bool LookedAtFab;

    public Component GlitchFab;
    public Component HeartbeatFab;
    /// <summary>
    /// Last clone found by CheckIfSomeActiveInHeararchyM; the hold and glitch states read it, so it
    /// must be set before they check activeInHierarchy.
    /// </summary>
    private GameObject CurrentFab;

    public OverControlModes OverMode;
    public MockFightModes MockState;
    public FinalFightModes FinalState;
    /// <summary>
    /// Indices used: [0] deadline, [1] start of the wait, [2] current time, [3] length of the
    /// platform-spawn wait.
    /// </summary>
    public List<FloatsBuilder> FinalValues = new List<FloatsBuilder>();
    /// <summary>
    /// Indices 0 to 2 are used by the mock fight and 3 to 6 by the final fight.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();



    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    // Start is called before the first frame update
    void Start()
    {
        // OverBootM has to run first, because it caches CameraMan, Dialogger and EndsManManagerScr
        // and sets the OverMode this switch reads.
        OverBootM();
        switch (OverMode)
        {
            case OverControlModes.MockFight:
                MockBootM();
                break;
            case OverControlModes.FinalFight:
                FinalBootM();
                break;
        }
    }

    void MockBootM()
    {
        EndsManAnchor.SetActive(true);
        MockState = MockFightModes.PlayerFalling;
    }

    /// <summary>
    /// Reactivates what OverBootM hid and starts the boss manager Inactive with all four pieces
    /// Glitched, so the boss does not act during the opening dialogs.
    /// </summary>
    void FinalBootM()
    {
        EndsManAnchor.SetActive(true);
        EndsManHead.SetActive(true);
        EndsManHat.SetActive(true);
        EndsManLeftHand.SetActive(true);
        EndsManRightHand.SetActive(true);
        EndsManManagerObjt.SetActive(true);
        EndsManManagerScr.CurrState = PuzzleFightManagerScr.Staters.Inactive;
        EndsManManagerScr.HeadObj.GetComponent<PuzzleHeadFightScr>().CurrState = PuzzleHeadFightScr.Staters.Glitched;
        EndsManManagerScr.HatObjt.GetComponent<PuzzleHatFightScr>().CurrState = PuzzleHatFightScr.Staters.Glitched;
        EndsManManagerScr.LeftHandObjt.GetComponent<PuzzleHandFightScr>().CurrState = PuzzleHandFightScr.Staters.Glitched;
        EndsManManagerScr.RightHandObjt.GetComponent<PuzzleHandFightScr>().CurrState = PuzzleHandFightScr.Staters.Glitched;
        InitialPlat.SetActive(true);
        FinalState = FinalFightModes.Booting;
    }

    void OverBootM()                //disables unused fight assets
    {
        CameraMan = CameraObjt.GetComponent<TriCameraFollowScr>();
        Dialogger = DialogObjt.GetComponent<DialogScript>();
        EndsManManagerScr = EndsManManagerObjt.GetComponent<PuzzleFightManagerScr>();
        PuzzleMan.SetActive(false);
        EndsManAnchor.SetActive(false);
        EndsManManagerObjt.SetActive(false);
        EndsManHead.SetActive(false);
        EndsManHat.SetActive(false);
        EndsManLeftHand.SetActive(false);
        EndsManRightHand.SetActive(false);
        PlatsAnchor.SetActive(false);
        InitialPlat.SetActive(false);

        // The pools are created here because the mock states call ObjectPool.Spawn on these
        // components.
        ObjectPool.CreatePool(GlitchFab);
        ObjectPool.CreatePool(HeartbeatFab);

        if(PlayerPrefs.GetInt(FinalFightPref.PrefName) == FinalFightPref.PrefValue)
        {
            OverMode = OverControlModes.FinalFight;
        }
        else
        {
            OverMode = OverControlModes.MockFight;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UberM();
    }

    void UberM()
    {
        switch (OverMode)
        {
            case OverControlModes.MockFight:
                MockFightManagerM();
                break;
            case OverControlModes.FinalFight:
                FinalFightManagerM();
                break;
        }
    }

    /// <summary>
    /// Each pre-fight state reapplies FinalChillEndManM on every frame rather than once, so the
    /// forced Glitched and Inactive states hold through the whole dialog and platform sequence.
    /// </summary>
    void FinalFightManagerM()
    {
        switch (FinalState)
        {
            case FinalFightModes.Booting:
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalBottingM();
                break;
            case FinalFightModes.Talking1:
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalTalking1M();
                break;
            case FinalFightModes.AwaitingPlatClimb:
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalAwaitingPlatClimbM();
                break;
            case FinalFightModes.Talking2:
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalTalking2M();
                break;
            case FinalFightModes.OtherPlatsSpawning:
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalPlatsWaitingM();
                break;
            case FinalFightModes.Talking3:
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalTalking3M();
                break;
            case FinalFightModes.PickingUpIniPlats:
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalPickingUpPlatsM();
                break;
            case FinalFightModes.Talking4:
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Inactive);
                FinalTalking4M();
                break;
            case FinalFightModes.AwaitingFreeHits:
                // CurrMemory is zeroed every frame while waiting for the player to engage, and the
                // manager is held Glitched instead of Inactive.
                EndsManManagerScr.CurrMemory = 0;
                FinalChillEndManM(PuzzleFightManagerScr.Staters.Glitched);
                FinalAwaitingFreeHitsM();
                break;
            case FinalFightModes.FreeHitting:
                FinalFreeHittingM();
                break;
            // Final state: this manager drives nothing further once the boss parts have been set
            // to Idle.
            case FinalFightModes.FinalFighting:
                break;
        }
    }

    /// <summary>
    /// Waits until the player's state is back to Exploring, then sets the manager and all four
    /// pieces Idle and moves to FinalFighting.
    /// </summary>
    void FinalFreeHittingM()
    {
        if(Explorer.Over_State == Explore_Movement.Player_States.Exploring)
        {
            EndsManManagerScr.HeadObj.GetComponent<PuzzleHeadFightScr>().CurrState = PuzzleHeadFightScr.Staters.Idle;
            EndsManManagerScr.HatObjt.GetComponent<PuzzleHatFightScr>().CurrState = PuzzleHatFightScr.Staters.Idle;
            EndsManManagerScr.LeftHandObjt.GetComponent<PuzzleHandFightScr>().CurrState = PuzzleHandFightScr.Staters.Idle;
            EndsManManagerScr.RightHandObjt.GetComponent<PuzzleHandFightScr>().CurrState = PuzzleHandFightScr.Staters.Idle;
            EndsManManagerScr.CurrState = PuzzleFightManagerScr.Staters.Idle;
            FinalState = FinalFightModes.FinalFighting;
        }
    }

    void FinalAwaitingFreeHitsM()                   //Player Enters fight from this state, goes to FreeHitting
    {
        if(Explorer.Over_State == Explore_Movement.Player_States.Fighting)
        {
            EndsManManagerScr.CurrMemory = 0;
            // Vulnerable is set with CurrMemory cleared on both sides of the assignment before
            // moving to FreeHitting.
            EndsManManagerScr.CurrState = PuzzleFightManagerScr.Staters.Vulnerable;
            EndsManManagerScr.CurrMemory = 0;

            FinalState = FinalFightModes.FreeHitting;
        }
    }

    void FinalTalking4M()
    {
        if (!Dialogger.enabled)
        {
            // Frees the player after the fourth dialog so they can walk up and start the fight.
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            FinalState = FinalFightModes.AwaitingFreeHits;
        }
    }

    /// <summary>
    /// AllActive stays true only when every slot in Platters is non-null and inactive in the
    /// hierarchy, so one active or missing platform keeps this state waiting. An empty array passes
    /// at once.
    /// </summary>
    void FinalPickingUpPlatsM()
    {
        bool AllActive = true;
        for(int i = 0; i < PlatsManagerScr.Platters.Length; i++)
        {
            if(PlatsManagerScr.Platters[i] != null)
            {
                if (PlatsManagerScr.Platters[i].activeInHierarchy)
                {
                    AllActive = false;
                }
            }
            else
            {
                AllActive = false;
            }
        }


        if (AllActive)
        {
            // The player is locked into Interacting for the closing dialog, Dialogs[6].
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Dialogger.Dialogs = Dialogs[6].Dialogs;
            Dialogger.enabled = true;
            FinalState = FinalFightModes.Talking4;
        }
    }

    void FinalTalking3M()
    {
        if (!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            FinalState = FinalFightModes.PickingUpIniPlats;
        }
    }

    void FinalPlatsWaitingM()
    {
        // FinalValues[2] is refreshed to the current time each frame; once it passes the deadline
        // in FinalValues[0] set by FinalTalking2M, Dialogs[5] starts.
        FinalValues[2].ParamValue = Time.time;
        if (FinalValues[2].ParamValue > FinalValues[0].ParamValue)
        {
            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;
            FinalState = FinalFightModes.Talking3;
        }
    }

    void FinalTalking2M()
    {
        if (!Dialogger.enabled)
        {
            // The player is faced right and locked while the other platforms spawn under
            // PlatsAnchor.
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            FinalValues[2].ParamValue = Time.time;
            FinalValues[1].ParamValue = FinalValues[2].ParamValue;
            // The deadline is now plus FinalValues[3]; e.g. at time 12.0 with a wait of 4.0, the
            // deadline is 16.0.
            FinalValues[0].ParamValue = FinalValues[1].ParamValue + FinalValues[3].ParamValue;

            PlatsAnchor.SetActive(true);
            FinalState = FinalFightModes.OtherPlatsSpawning;
        }
    }

    void FinalAwaitingPlatClimbM()
    {
        // Both flags must hold, so the dialog starts only once the player stands grounded on the
        // initial platform and not while merely touching it mid-jump.
        if(InitialPlat.GetComponent<DialogPlatformScr>().PlayerOnThis && Explorer.GroundBelow)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;

            Dialogger.Dialogs = Dialogs[4].Dialogs;
            Dialogger.enabled = true;
            FinalState = FinalFightModes.Talking2;
        }
    }

    void FinalTalking1M()
    {
        if (!Dialogger.enabled)
        {
            FinalState = FinalFightModes.AwaitingPlatClimb;
        }
    }

    /// <summary>
    /// PlayerFinderM returns false on the frames it spends locating the player, so nothing below
    /// runs until both references are cached.
    /// </summary>
    void FinalBottingM()
    {
        if (PlayerFinderM())
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true;
            Explorer.right = false;

            // The spawner is looked up by name every frame; the first dialog waits until its
            // GuiColor alpha has reached 0.
            if (GameObject.Find("Character Spawner").GetComponent<ScenePlayerSpawner>().GuiColor.a <= 0)
            {
                Dialogger.Dialogs = Dialogs[3].Dialogs;
                Dialogger.enabled = true;
                FinalState = FinalFightModes.Talking1;
            }


            
        }
    }

    void FinalChillEndManM(PuzzleFightManagerScr.Staters OverStater)       //for makes the endsman idle with all glitched pieces
    {


        EndsManManagerScr.CurrState = OverStater;
        EndsManManagerScr.HeadObj.GetComponent<PuzzleHeadFightScr>().CurrState = PuzzleHeadFightScr.Staters.Glitched;
        EndsManManagerScr.HatObjt.GetComponent<PuzzleHatFightScr>().CurrState = PuzzleHatFightScr.Staters.Glitched;
        EndsManManagerScr.LeftHandObjt.GetComponent<PuzzleHandFightScr>().CurrState = PuzzleHandFightScr.Staters.Glitched;
        EndsManManagerScr.RightHandObjt.GetComponent<PuzzleHandFightScr>().CurrState = PuzzleHandFightScr.Staters.Glitched;
    }

    /// <summary>
    /// The pieces glitch in a fixed order: head, hat, left hand, then right hand, then
    /// AfterGlitches. EndsManFighting does nothing here and is left only through the public
    /// EndTheMockFightM.
    /// </summary>
    void MockFightManagerM()
    {
        switch (MockState)
        {
            case MockFightModes.PlayerFalling:
                MockPlayerFallingM();
                break;
            case MockFightModes.AwaitingLanding:
                MockAwaitingLandingM();
                break;
            case MockFightModes.LandedWaiting:
                MockLandedWaitingM();
                break;
            case MockFightModes.FirstGlitching:
                MockFirstGlitchM();
                break;
            case MockFightModes.PuzzleManTalking:
                MockPuzzleManTalkingM();
                break;
            case MockFightModes.HeartBeating:
                MockHearbeatingM();
                break;
            case MockFightModes.AfterBeatsHolding:
                MockPostHeartbeatingM();
                break;
            case MockFightModes.HeadGlitching:
                MockPieceGlitchM(EndsManHead,MockFightModes.HatGlitching);
                break;
            case MockFightModes.HatGlitching:
                MockPieceGlitchM(EndsManHat, MockFightModes.LeftHandGlitching);
                break;
            case MockFightModes.LeftHandGlitching:
                MockPieceGlitchM(EndsManLeftHand, MockFightModes.RightHandGlitching);
                break;
            case MockFightModes.RightHandGlitching:
                MockPieceGlitchM(EndsManRightHand, MockFightModes.AfterGlitches);
                break;
            case MockFightModes.AfterGlitches:
                MockAfterGlitchesM();
                break;
            case MockFightModes.EndManTalking:
                MockEndManTalkingM();
                break;
            case MockFightModes.EndsManFighting:
                break;
            case MockFightModes.ThisIsItTalking:
                MockFinalTalkingM();
                break;
        }
    }

    void MockFinalTalkingM()
    {
        // Runs every frame after the last dialog closes, keeping the player locked and the
        // scene-switching object active.
        if (!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;

            EndsManManagerScr.SceneSwitchingObjt.SetActive(true);
        }
    }

    public void EndTheMockFightM()                         //Called by last knight
    {
        Explorer.Over_State = Explore_Movement.Player_States.Exploring;

        // Sets which way the player faces from the current rotation. Under Normal0 the player
        // faces right when left of the head; under Back180 the comparison is reversed. E.g.
        // Normal0 with player x 2 and head x 5 gives right = true.
        switch (Explorer.CurrRott)
        {
            case Explore_Movement.PlayerRotts.Right270:
                Explorer.left = true;
                Explorer.right = false;
                break;
            case Explore_Movement.PlayerRotts.Left90:
                Explorer.left = false;
                Explorer.right = true;
                break;
            case Explore_Movement.PlayerRotts.Normal0:
                if (PlayerS.transform.position.x < EndsManHead.transform.position.x)
                {
                    Explorer.left = false;
                    Explorer.right = true;
                }
                else
                {
                    Explorer.left = true;
                    Explorer.right = false;
                }
                break;
            case Explore_Movement.PlayerRotts.Back180:
                if (PlayerS.transform.position.x > EndsManHead.transform.position.x)
                {
                    Explorer.left = false;
                    Explorer.right = true;
                }
                else
                {
                    Explorer.left = true;
                    Explorer.right = false;
                }
                break;
        }

        Dialogger.Dialogs = Dialogs[2].Dialogs;
        Dialogger.enabled = true;
        MockState = MockFightModes.ThisIsItTalking;
    }

    void MockEndManTalkingM()
    {
        // Once the boss's dialog closes, the player is freed, the boss manager goes Idle, and the
        // camera value saved in MockValues[7] at landing is restored.
        if (!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            EndsManManagerScr.CurrState = PuzzleFightManagerScr.Staters.Idle;

            CameraMan.CameraVals[11].ParamValue = MockValues[7].ParamValue;
            MockState = MockFightModes.EndsManFighting;
        }
    }

    /// <summary>
    /// Lasts a single frame: it starts Dialogs[1] and moves straight on to EndManTalking.
    /// </summary>
    void MockAfterGlitchesM()
    {
        Dialogger.Dialogs = Dialogs[1].Dialogs;
        Dialogger.enabled = true;
        MockState = MockFightModes.EndManTalking;
    }

    /// <summary>
    /// Works in three phases. First it finds the glitch clone just spawned. While that clone is
    /// active and in its Drawing state, it swaps PuzzleMan for the boss manager and shows Piece,
    /// and keeps pushing the deadline forward. Once the clone is gone and the deadline passes, it
    /// spawns the next glitch and moves to NextState.
    /// </summary>
    void MockPieceGlitchM(GameObject Piece, MockFightModes NextState)
    {
        MockValues[2].ParamValue = Time.time ;

        if (!LookedAtFab)
        {
            if (CheckIfSomeActiveInHeararchyM(GlitchFab.name + "(Clone)"))
            {
                LookedAtFab = true;
            }
        }
        else if (CurrentFab.activeInHierarchy)
        {
            if (CheckForFabberStaterM())
            {
                if (PuzzleMan.activeInHierarchy)
                {
                    EndsManManagerObjt.SetActive(true);
                    PuzzleMan.SetActive(false);
                }

                if (!Piece.activeInHierarchy)
                {
                    Piece.SetActive(true);
                }
            }

            

            MockValues[1].ParamValue = MockValues[2].ParamValue;
            // The hold restarts from now each frame the clone is active; e.g. at time 20 with
            // range 1 to 3, the deadline is between 21 and 23.
            MockValues[0].ParamValue = MockValues[1].ParamValue + Random.Range(MockValues[5].ParamValue, MockValues[6].ParamValue);
        }
        else if (MockValues[2].ParamValue > MockValues[0].ParamValue)
        {
                LookedAtFab = false;
            ObjectPool.Spawn(GlitchFab);
            MockState = NextState;
        }
    }

    void MockPostHeartbeatingM()                            //holds to give player patient to see heartfabber function before introducing other mechanic
    {
        MockValues[2].ParamValue = Time.time;
        // Same hold as the glitch states: the deadline keeps moving while the heartbeat clone is
        // active and only starts counting down once it is gone.
        if (CurrentFab.activeInHierarchy)
        {
            MockValues[1].ParamValue = MockValues[2].ParamValue;
            MockValues[0].ParamValue = MockValues[1].ParamValue + Random.Range(MockValues[5].ParamValue, MockValues[6].ParamValue);
        }
        else if (MockValues[2].ParamValue > MockValues[0].ParamValue)
        {
            LookedAtFab = false;
            // Total heartbeats are one plus the rounded MockValues[4]; e.g. 2.4 rounds to 2,
            // IncsCounter goes 0 to 1 to 2 over two more spawns, and the third hold spawns the
            // head glitch.
            if(IncsCounter >= Mathf.RoundToInt(MockValues[4].ParamValue))
            {
                ObjectPool.Spawn(GlitchFab);
                MockState = MockFightModes.HeadGlitching;
            }
            else
            {
                IncsCounter++;
                ObjectPool.Spawn(HeartbeatFab);
                MockState = MockFightModes.HeartBeating;
            }
        }
    }

    void MockHearbeatingM()
    {
        // Moves to the hold only after the heartbeat clone has been found and reports Drawing.
        if (!LookedAtFab)
        {
            if (CheckIfSomeActiveInHeararchyM(HeartbeatFab.name + "(Clone)"))
            {
                LookedAtFab = true;
            }
        }
        else if(CheckForFabberStaterM())
        {
            MockState = MockFightModes.AfterBeatsHolding;
        }
    }

    void MockPuzzleManTalkingM()                        //picks up anchors, guises spawned, first heartBeat begun
    {
        if (!Dialogger.enabled)
        {
            LookedAtFab = false;
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            ObjectPool.Spawn(HeartbeatFab);
            // The counter restarts here with the first heartbeat, so the extra rounds counted in
            // MockPostHeartbeatingM start from zero.
            IncsCounter = 0;
            MockState = MockFightModes.HeartBeating;
        }
    }

    /// <summary>
    /// PuzzleMan is shown while the first glitch is drawing. Once the clone is no longer active,
    /// Dialogs[0] starts at once, with no random hold.
    /// </summary>
    void MockFirstGlitchM()
    {
     
        if (!LookedAtFab)
        {
            if (CheckIfSomeActiveInHeararchyM(GlitchFab.name + "(Clone)"))
            {
                LookedAtFab = true;
            }
        }
        else if (CurrentFab.activeInHierarchy)
        {
            if(CheckForFabberStaterM())
            {
                if (!PuzzleMan.activeInHierarchy) 
                {
                    PuzzleMan.SetActive(true);
                }
            }
            
        }
        else
        {
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            MockState = MockFightModes.PuzzleManTalking;
        }
    }

    /// <summary>
    /// Returns true only when CurrentFab has a ScreenGlitcherFab or ScreenHeartbeatFab whose state
    /// is Drawing. The glitcher is checked first, and an object with neither gives false.
    /// </summary>
    bool CheckForFabberStaterM()
    {
        bool IsfabbingN = false;
        if (CurrentFab.GetComponent<ScreenGlitcherFab>())
        {
            if (CurrentFab.GetComponent<ScreenGlitcherFab>().CurrState == ScreenGlitcherFab.Staters.Drawing)
            {
                IsfabbingN = true;
            }
        }
        else if (CurrentFab.GetComponent<ScreenHeartbeatFab>())
        {
            if (CurrentFab.GetComponent<ScreenHeartbeatFab>().CurrState == ScreenHeartbeatFab.Staters.Drawing)
            {
                IsfabbingN = true;
            }
        }

        return IsfabbingN;
    }

    /// <summary>
    /// GameObject.Find returns only active objects, so a disabled pooled clone is not found and
    /// CurrentFab keeps its previous value.
    /// </summary>
    bool CheckIfSomeActiveInHeararchyM(string ObjtNamer)
    {
        bool IsItThereN = false;
        if (GameObject.Find(ObjtNamer))
        {
            CurrentFab = GameObject.Find(ObjtNamer);
            IsItThereN = true;
        }

        return IsItThereN;
    }

    void MockLandedWaitingM()
    {
        // After landing, the scene waits the fixed MockValues[3] seconds before the first glitch
        // is spawned.
        MockValues[2].ParamValue = Time.time;
        if (MockValues[2].ParamValue > MockValues[0].ParamValue)
        {
            LookedAtFab = false;
            ObjectPool.Spawn(GlitchFab);
            MockState = MockFightModes.FirstGlitching;
        }
    }

    void MockAwaitingLandingM()
    {
        // The current camera value at index 11 is saved into MockValues[7] before MockValues[8]
        // replaces it, so MockEndManTalkingM can restore it later.
        MockValues[2].ParamValue = Time.time;
        if(Explorer.GroundBelow)
        {
            MockValues[7].ParamValue = CameraMan.CameraVals[11].ParamValue;

            CameraMan.CameraVals[11].ParamValue = MockValues[8].ParamValue;

            MockValues[1].ParamValue = MockValues[2].ParamValue;
            MockValues[0].ParamValue = MockValues[1].ParamValue + MockValues[3].ParamValue;
            MockState = MockFightModes.LandedWaiting;
        }
    }

    void MockPlayerFallingM()
    {
        if(PlayerFinderM())
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;

            // The player is moved to x and z 0 while keeping their height, so they fall onto a
            // fixed spot.
            PlayerS.transform.position = new Vector3(0, PlayerS.transform.position.y, 0);

            MockState = MockFightModes.AwaitingLanding;
        }
    }

    /// <summary>
    /// Returns true only if Explorer was already cached on entry. The first call finds the player
    /// object, the second gets Explore_Movement, and the third returns true. While
    /// PlayerFindingMethod3 keeps returning null, each call returns false.
    /// </summary>
    bool PlayerFinderM()
    {
        bool UnChanged = true;
        if (Explorer == null)
        {
            if (PlayerS == null)
            {
                PlayerS = Trackingtong.PlayerFindingMethod3();
            }
            else
            {
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            UnChanged = false; 
        }
        return UnChanged;    
    }
}
