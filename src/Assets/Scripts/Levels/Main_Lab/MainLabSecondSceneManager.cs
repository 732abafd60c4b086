using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Manages the cutscene ensuing after the first stage after the tube
/// </summary>
public class MainLabSecondSceneManager : MonoBehaviour
{
    /// <summary>
    /// Reference to the cutscene complete check's pref builder
    /// </summary>
    public PrefsBuilderScript CutscenePref;

    /// <summary>
    /// Reference to either the player or hero, the main lab player character
    /// </summary>
    public GameObject PlayerS;

    /// <summary>
    /// Reference to the lab player's Explore_Movement script
    /// </summary>
    private Explore_Movement Explorer;

    /// <summary>
    /// Reference to the lab player's tk2dSpriteAnimator
    /// </summary>
    private tk2dSpriteAnimator PlayerMinator;

    /// <summary>
    /// Reference to the player during the cutscene, to be used in Anims indexes 1 and 4
    /// </summary>
    public GameObject CutsceneCereza;

    /// <summary>
    /// Reference to the tk2dSprite in the CutsceneCereza
    /// </summary>
    private tk2dSprite CerezaSpritter;

    /// <summary>
    /// Reference to the tk2dSpriteAnimator in the CutsceneCereza
    /// </summary>
    private tk2dSpriteAnimator CerezaMinator;

    /// <summary>
    /// Reference to the NpcConversationScript in the CutsceneCereza
    /// </summary>
    private NpcConversationScript CerezaNpcScr;

    /// <summary>
    /// Reference to the instance of the cutscene's player clone, to be used during the postcutscene content
    /// </summary>
    public GameObject PostSceneCereza;

    /// <summary>
    /// Reference to the hero during the cutscene, to be used in Anims indexes 1 and 4
    /// </summary>
    public GameObject CutsceneHero;

    /// <summary>
    /// Reference to the tk2dSprite in the CutsceneHero
    /// </summary>
    private tk2dSprite HeroSpritter;

    /// <summary>
    /// Reference to the tk2dSpriteAnimator in the CutsceneHero
    /// </summary>
    private tk2dSpriteAnimator HeroMinator;

    /// <summary>
    /// Reference to the NpcConversationScript in the CutsceneHero
    /// </summary>
    private NpcConversationScript HeroNpcScr;

    /// <summary>
    /// Reference to the instance of the cutscene's hero clone, to be used during the postcutscene content
    /// </summary>
    public GameObject PostSceneHero;

    /// <summary>
    /// Reference to Dr. Elizabeth during the cutscene, to be used in Anims indexes 1 and 4
    /// </summary>
    public GameObject CutsceneLiza;

    /// <summary>
    /// Reference to the tk2dSprite in the CutsceneLiza
    /// </summary>
    private tk2dSprite LizaSpritter;

    /// <summary>
    /// Reference to the TBurElizabethScr in the CutsceneLiza
    /// </summary>
    private TBurElizabethScr LizaScr;

    /// <summary>
    /// Reference to the NpcConversationScript in the CutsceneLiza
    /// </summary>
    public NpcConversationScript LizaNpcScr;

    /// <summary>
    /// Reference to the instance of the cutscene's Liza clone, to be used during the postcutscene content
    /// </summary>
    public GameObject PostSceneLiza;

    /// <summary>
    /// Reference to Handy during the cutscene, to be used in Anims indexes 1 and 4
    /// </summary>
    public GameObject CutsceneHandy;

    /// <summary>
    /// Reference to the Handy in the CutsceneHandy
    /// </summary>
    public NpcConversationScript HandyNpcScr;

    /// <summary>
    /// Reference to the instance of the cutscene's Handy clone, to be used during the postcutscene content
    /// </summary>
    public GameObject PostSceneHandy;

    /// <summary>
    /// Reference to the tube
    /// </summary>
    public GameObject TheTube;

    /// <summary>
    /// Reference to the tk2dSpriteAnimator in the TheTube
    /// </summary>
    private tk2dSpriteAnimator TubeMinator;

    /// <summary>
    /// Reference to the monitors in the room
    /// </summary>
    public TBurMonitorScr[] Monitors;

    /// <summary>
    /// Reference to the door solely responsible for this cutscene that is subsequently sealed closed
    /// </summary>
    public LabDoorsScr ReturnDoor;

    /// <summary>
    /// Reference to the camera's script
    /// </summary>
    public Character_Follow CameraMan;

    /// <summary>
    /// Reference to the game object with the Dialog_Script
    /// </summary>
    public GameObject DialogObjt;

    /// <summary>
    /// Reference to the Dialog_Script in the dialog object
    /// </summary>
    private DialogScript Dialogger;

    /// <summary>
    /// Reference to the anchor point object used to switch focus between playerS and CutsceneCereza, or CutsceneCereza and CutsceneLiza, for example
    /// </summary>
    public GameObject AnchorObjt;

    /// <summary>
    /// Depth of the Filtert used for the screen fades into and out of black
    /// </summary>
    public int GuiDepther;

    /// <summary>
    /// Texture utilized for the screen fading into and out of black
    /// </summary>
    public Texture2D Filtert;

    /// <summary>
    /// Color used for the Filtert
    /// </summary>
    public Color Colorer;

    private bool Finished;

    /// <summary>
    /// Serialized, timing indexes and values to control the progress of the cutscene, via Staters other than Done and AwaitingPlayer. Index 0 = End time, Index 1 = Start Time, Index 2 = Current time, Index 3 = Offset between camera focus on player playerS and dr elizabeth, Index 4 = Camera heigh on elizabeth, index 5 = temp holder for camera other distance, index 6 = temp holder for camera heigh for other,index 7 = Filtert's fade out speed,  index 8 = hold time in between state changes during a fade through, index 9 = hero start position, index 10 = cereza start position, index 11 = liza embassiness distance value
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();

    /// <summary>
    /// 0 = Tube animation while the cutscene is pending, 1 = Tube animation once the cutscene is done, 4 = Cereza's unmasking animation
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();

    /// <summary>
    /// 0 = Intial dialog with Hero, 1 = Dialog once FadeHolding state completes, 2 = Dialog once the monitors have finished turning on, 3 = Dialog once Dr. Liza has arrived, 4 = Dialog once the monitors have finished turning off, 5 = Dialog once Cereza has unmasked
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

    /// <summary>
    /// Any additional PrefBuilders to set upon the cutscene's completion
    /// </summary>
    public List<PrefsBuilderScript> PrefOnDone = new List<PrefsBuilderScript>();

    /// <summary>
    /// Contains player based functions
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    /// <summary>
    /// State controller for the cutscene progress.
    /// </summary>
    public Staters CurrState;
    /// <summary>
    /// Unity stores CurrState by these numbers, so renumbering changes what existing scenes hold.
    /// The cutscene plays in declaration order, not numeric order: Talking1 (14) and FadingIn (15)
    /// run second and third.
    /// </summary>
    public enum Staters
    {
        /// <summary>
        /// Default state, just kind of a passing state before the player enters the cutscene area
        /// </summary>
        AwaitingPlayer = 0,
        /// <summary>
        /// State during which the game awaits for the player to land on th ground
        /// </summary>
        AwaitingLanding = 1,
        /// <summary>
        /// State during which the player engages in their initial conversation with the hero.
        /// </summary>
        Talking1 = 14,
        /// <summary>
        /// State during which the screen fades in black
        /// </summary>
        FadingIn = 15,
        /// <summary>
        /// State during which Values[1](the end time plus a hold time value) is compared against the current time value. Allows for a brief dimness
        /// </summary>
        FadeHolding = 2,
        /// <summary>
        /// State during which the screen fades in from black
        /// </summary>
        FadingOut = 3,
        /// <summary>
        /// State during which the player has their conversationw ith Cereza before the monitors turn on
        /// </summary>
        Talking2 = 4,
        /// <summary>
        /// State during which the monitors all turn on
        /// </summary>
        MonitorsTurningOn = 5,
        /// <summary>
        /// State during which the player converses with Cereza after the monitors have turned onm, as well as before Liza departs
        /// </summary>
        Talking3 = 6,
        /// <summary>
        /// State during which Liza goes off camera, presumably to do what she does each cutscene. The camera is locked onto her as she leaves as well.
        /// </summary>
        ElizabethLeaving = 7,
        /// <summary>
        /// State during which a conversation mainly between cereza and liza, after which the monitors turn off
        /// </summary>
        Talking4 = 8,
        /// <summary>
        /// State during which the monitors, having finished the swithc from on state to off state, are all in their off state
        /// </summary>
        MonitorsTurningOff = 9,
        /// <summary>
        /// State during which cereza, still in the hero suit, converses with Liza one final time.
        /// </summary>
        Talking5 = 10,
        /// <summary>
        /// State during which Cereza, via tk2dAnimatorEvent, unmasks herself, giving tangible evidence that she is in fact _not_ the hero and is in fact cereza
        /// </summary>
        CerezaUnmasking = 11,
        /// <summary>
        /// State during which Liza monologues about how the player's presence should have posed resistance against her machines' monitoring. Also calls the final positional adjustments to happen once this conversation has begun
        /// </summary>
        Talking6 = 12,
        /// <summary>
        /// Default state once the cutscene has finished.
        /// </summary>
        Done = 13
    }

    /// <summary>
    /// The cutscene starts at most once per load. It needs the AwaitingPlayer state, the completion
    /// pref not already set, and a "Player" tag. StartItM leaves AwaitingPlayer, so entering the
    /// trigger again does nothing.
    /// </summary>
    private void OnTriggerEnter(Collider Detektor)
    {
        if (CurrState == Staters.AwaitingPlayer && PlayerPrefs.GetInt(CutscenePref.PrefName) != CutscenePref.PrefValue && Detektor.gameObject.tag == "Player")
        {
            StartItM(Detektor.gameObject);
        }
    }

    /// <summary>
    /// Modularizes the OnTriggerEnter to allow for debug usage
    /// </summary>
    /// <param name="Feed">Player</param>
    private void StartItM(GameObject Feed)
    {
        // The return door stays disabled for the whole cutscene; Talking6M re-enables it.
        ReturnDoor.enabled = false;
        PlayerS = Feed;
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PlayerMinator = PlayerS.GetComponent<tk2dSpriteAnimator>();
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Explorer.left = false;
        Explorer.right = true;
        // The camera's own OtherDistance and HeighForOther go into Values[5] and [6] before the
        // cutscene values overwrite them.
        Values[5].ParamValue = CameraMan.OtherDistance;
        Values[6].ParamValue = CameraMan.HeighForOther;
        CameraMan.OtherDistance = Values[3].ParamValue;
        CameraMan.MakeHeighHolder2(Values[4].ParamValue);
        CameraMan.OtherToFollow = PlayerS;
        // The camera follows the player until landing, when AwaitingLandingM retargets it to the
        // anchor.
        CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        CurrState = Staters.AwaitingLanding;
    }

    // Use this for initialization
    private void Start ()
    {
		// Only the else branch fetches Dialogger and the sprite, animator and conversation
		// references. Once the pref is set they stay null, and the same pref check in
		// OnTriggerEnter keeps the state machine from reaching code that uses them.
		if(PlayerPrefs.GetInt(CutscenePref.PrefName) == CutscenePref.PrefValue)
        {
            CutsceneCereza.SetActive(false);
            CutsceneHandy.SetActive(false);
            CutsceneHero.SetActive(false);
            CutsceneLiza.SetActive(false);
            PostSceneCereza.SetActive(true);
            PostSceneHandy.SetActive(true);
            PostSceneHero.SetActive(true);
            PostSceneLiza.SetActive(true);
            TubeMinator = TheTube.GetComponent<tk2dSpriteAnimator>();
            TubeMinator.Play(Anims[1].Text);
        }
        else
        {
            // The cutscene actors' NpcConversationScripts and talk icons are switched off so they
            // can't be talked to mid-scene. Talking6M turns the scripts back on.
            Dialogger = DialogObjt.GetComponent<DialogScript>();
            CerezaSpritter = CutsceneCereza.GetComponent<tk2dSprite>();
            CerezaMinator = CutsceneCereza.GetComponent<tk2dSpriteAnimator>();
            CerezaNpcScr = CutsceneCereza.GetComponent<NpcConversationScript>();
            CerezaNpcScr.enabled = false;
            CerezaNpcScr.TalkIcon.SetActive(false);
            PostSceneCereza.SetActive(false);
            CutsceneHero.SetActive(false);
            HeroSpritter = CutsceneHero.GetComponent<tk2dSprite>();
            HeroMinator = CutsceneHero.GetComponent<tk2dSpriteAnimator>();
            HeroNpcScr = CutsceneHero.GetComponent<NpcConversationScript>();
            HeroNpcScr.enabled = false;
            HeroNpcScr.TalkIcon.SetActive(false);
            PostSceneHero.SetActive(false);
            CutsceneLiza.SetActive(false);
            LizaSpritter = CutsceneLiza.GetComponent<tk2dSprite>();
            LizaScr = CutsceneLiza.GetComponent<TBurElizabethScr>();
            // Liza's and Handy's conversation scripts come from the inspector, not GetComponent,
            // so they must be assigned even though CutsceneLiza is fetched here.
            LizaNpcScr.enabled = false;
            LizaNpcScr.TalkIcon.SetActive(false);
            PostSceneLiza.SetActive(false);
            CutsceneHandy.SetActive(false);
            HandyNpcScr.enabled = false;
            HandyNpcScr.TalkIcon.SetActive(false);
            PostSceneHandy.SetActive(false);

            TubeMinator = TheTube.GetComponent<tk2dSpriteAnimator>();
            TubeMinator.Play(Anims[0].Text);
        }
	}

    /// <summary>
    /// Each state method polls once per frame and sets the next CurrState itself. AwaitingPlayer
    /// waits for OnTriggerEnter, and Done ends the sequence.
    /// </summary>
    private void Update()
    {
        switch(CurrState)
        {
            case Staters.AwaitingPlayer:
                {
                    break;
                }

            case Staters.AwaitingLanding:
                {
                    AwaitingLandingM();
                    break;
                }

            case Staters.Talking1:
                {
                    Talking1M();
                    break;
                }

            case Staters.FadingIn:
                {
                    FadingInM();
                    break;
                }

            case Staters.FadeHolding:
                {
                    FadeHoldingM();
                    break;
                }

            case Staters.FadingOut:
                {
                    FadingOutM();
                    break;
                }

            case Staters.Talking2:
                {
                    Talking2M();
                    break;
                }

            case Staters.MonitorsTurningOn:
                {
                    MonitorsTurningOnM();
                    break;
                }

            case Staters.Talking3:
                {
                    Talking3M();
                    break;
                }

            case Staters.ElizabethLeaving:
                {
                    LizaLeavingM();
                    break;
                }

            case Staters.Talking4:
                {
                    Talking4M();
                    break;
                }

            case Staters.MonitorsTurningOff:
                {
                    MonitorsTurningOffM();
                    break;
                }

            case Staters.Talking5:
                {
                    Talking5M();
                    break;
                }

            case Staters.CerezaUnmasking:
                {
                    CerezaUnmaskingM();
                    break;
                }

            case Staters.Talking6:
                {
                    Talking6M();
                    break;
                }

            case Staters.Done:
                {
                    break;
                }
        }
    }

    /// <summary>
    /// The black overlay is drawn only during the three fade states. Its opacity is Colorer.a,
    /// which FadingInM raises and FadingOutM lowers.
    /// </summary>
    private void OnGUI()
    {
        if(CurrState == Staters.FadingIn || CurrState == Staters.FadeHolding || CurrState == Staters.FadingOut)
        {
            GUI.depth = GuiDepther;
            GUI.color = Colorer;
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filtert);
        }
    }

    /// <summary>
    /// State during which Liza monologues about how the player's presence should have posed resistance against her machines' monitoring. Also calls the final positional adjustments to happen once this conversation has begun
    /// </summary>
    private void Talking6M()
    {
        // Dialogger.enabled turning false is the signal that the last dialog has finished. The
        // completion pref is written here, so later loads take the post-scene branch in Start.
        if(!Dialogger.enabled)
        {
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            PlayerPrefs.SetInt(CutscenePref.PrefName, CutscenePref.PrefValue);
            if(PrefOnDone.Count > 0)
            {
                for(int i = 0; i < PrefOnDone.Count; i++)
                {
                    PlayerPrefs.SetInt(PrefOnDone[i].PrefName, PrefOnDone[i].PrefValue);
                }
            }
            Trackingtong.DeactivateHandyM();
            // Handy is placed where the managed MrHandy stands, right after DeactivateHandyM, so
            // the swap happens in one spot.
            CutsceneHandy.transform.position = Trackingtong.FindHandyManager().GetComponent<MrHandyManagerScript>().MrHandy.transform.position;
            CutsceneHandy.SetActive(true);
            ReturnDoor.enabled = true;
            CerezaNpcScr.enabled = true;
            HeroNpcScr.enabled = true;
            LizaNpcScr.enabled = true;
            HandyNpcScr.enabled = true;
            CurrState = Staters.Done;
        }
    }
    /// <summary>
    /// State during which Cereza, via tk2dAnimatorEvent, unmasks herself, giving tangible evidence that she is in fact _not_ the hero and is in fact cereza
    /// </summary>
    private void CerezaUnmaskingM()
    {
        // This runs every frame in this state, but "=" replaces the callback rather than adding
        // one, so it never stacks.
        CerezaMinator.AnimationCompleted = UnMaskingDelgator;
    }

    private void UnMaskingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // The callback stays attached after the state advances, so any later clip completing on
        // CerezaMinator calls it again; this check keeps those calls from doing anything.
        if(CurrState == Staters.CerezaUnmasking)
        {
            // The anchor sits at the midpoint of Liza and Cereza, and the camera is still
            // following it, so both stay framed. For example, Liza at x=2 and Cereza at x=6 puts
            // the anchor at x=4.
            AnchorObjt.transform.position = Vector3.Lerp(CutsceneLiza.transform.position, CutsceneCereza.transform.position, 0.5f);
            Explorer.left = false;
            Explorer.right = true;
            Dialogger.Dialogs = Dialogs[5].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.Talking6;
        }
    }

    /// <summary>
    /// State during which cereza, still in the hero suit, converses with Liza one final time.
    /// </summary>
    private void Talking5M()
    {
        if (!Dialogger.enabled)
        {
            // The anchor moves back to the midpoint of the player and Cereza for the unmasking
            // shot.
            AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, CutsceneCereza.transform.position, 0.5f);
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            CerezaSpritter.FlipX = true;
            CerezaMinator.Play(Anims[4].Text);
            CurrState = Staters.CerezaUnmasking;
        }
    }

    /// <summary>
    /// State during which the monitors, having finished the swithc from on state to off state, are all in their off state
    /// </summary>
    private void MonitorsTurningOffM()
    {
        // This waits until every monitor reports Off. An empty Monitors array counts as all off
        // and advances on the first frame.
        bool MonitorsAllOff = true;
        for(int i = 0; i < Monitors.Length; i++)
        {
            if(Monitors[i].CurrState != TBurMonitorScr.Staters.Off)
            {
                MonitorsAllOff = false;
                break;
            }
        }

        if(MonitorsAllOff)
        {
            AnchorObjt.transform.position = Vector3.Lerp(CutsceneLiza.transform.position, CutsceneCereza.transform.position, 0.5f);
            Explorer.left = false;
            Explorer.right = true;
            Dialogger.Dialogs = Dialogs[4].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.Talking5;
        }   
    }

    /// <summary>
    /// State during which a conversation mainly between cereza and liza, after which the monitors turn off
    /// </summary>
    private void Talking4M()
    {
        if(!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true;
            Explorer.right = false;
            CerezaSpritter.FlipX = true;
            for(int i = 0; i < Monitors.Length; i++)
            {
                Monitors[i].MakeTurnOff();
            }
            CurrState = Staters.MonitorsTurningOff;
        }
    }

    /// <summary>
    /// State during which Liza goes off camera, presumably to do what she does each cutscene. The camera is locked onto her as she leaves as well.
    /// </summary>
    private void LizaLeavingM()
    {
        // Only leftward travel counts, since the check is player x minus Liza x. For example, with
        // the player at x=10 and Values[11]=6, this advances once Liza passes x<4.
        if (PlayerS.transform.position.x - CutsceneLiza.transform.position.x > Values[11].ParamValue)
        {
            AnchorObjt.transform.position = Vector3.Lerp(CutsceneLiza.transform.position, PlayerS.transform.position, 0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            LizaScr.CurrState = TBurElizabethScr.Staters.Idling;
            Dialogger.Dialogs = Dialogs[3].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.Talking4;
        }
    }
    /// <summary>
    /// State during which the player converses with Cereza after the monitors have turned onm, as well as before Liza departs
    /// </summary>
    private void Talking3M()
    {
        if(!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true;
            Explorer.right = false;
            CerezaSpritter.FlipX = true;
            // Liza appears at the player's x and y but keeps her own z, so her depth ordering is
            // unchanged.
            CutsceneLiza.transform.position = new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y, CutsceneLiza.transform.position.z);
            CameraMan.OtherToFollow = CutsceneLiza;
            CutsceneLiza.SetActive(true);
            LizaScr.CurrState = TBurElizabethScr.Staters.Moving;
            CurrState = Staters.ElizabethLeaving;
        }
    }

    /// <summary>
    /// State during which the monitors all turn on
    /// </summary>
    private void MonitorsTurningOnM()
    {
        // Same all-monitors check as turning off. An empty array advances at once.
        bool MonitorsAllActive = true;
        for(int i = 0; i < Monitors.Length; i++)
        {
            if(Monitors[i].CurrState != TBurMonitorScr.Staters.On)
            {
                MonitorsAllActive = false;
                break;
            }
        }

        if(MonitorsAllActive)
        {
            Dialogger.Dialogs = Dialogs[2].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.Talking3;
        }
    }

    /// <summary>
    /// State during which the player begins their conversation with cereza.
    /// </summary>
    private void Talking2M()
    {
        if(!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = true;
            Explorer.right = false;
            CerezaSpritter.FlipX = false;
            for(int i = 0; i < Monitors.Length; i++)
            {
                Monitors[i].MakeTurnOn();
            }
            CurrState = Staters.MonitorsTurningOn;
        }
    }

    /// <summary>
    /// State during which the screen fades in from black
    /// </summary>
    private void FadingOutM()
    {
        // Alpha falls by Values[7] per second; at 0.5 it takes 2 s from 1 to 0. Overshooting below
        // 0 is clamped before dialog 1 starts.
        Colorer.a -= Values[7].ParamValue * Time.deltaTime;
        if(Colorer.a < 0)
        {
            Colorer.a = 0;
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.Talking2;
        }
    }

    /// <summary>
    /// State during which Values[1](the end time plus a hold time value) is compared against the current time value. Allows for a brief dimness
    /// </summary>
    private void FadeHoldingM()
    {
        // The player and Cereza are moved and the hero shown only while the screen is fully black,
        // so the jump is hidden.
        Values[2].ParamValue = Time.time;
        if(Values[2].ParamValue > Values[0].ParamValue)
        {
            Vector3 Posser = PlayerS.transform.position;
            PlayerS.transform.position = new Vector3(Values[9].ParamValue, Posser.y, Posser.z);
            Posser = CutsceneCereza.transform.position;
            CutsceneCereza.transform.position = new Vector3(Values[10].ParamValue, Posser.y, Posser.z);
            CerezaSpritter.FlipX = true;
            CutsceneHero.SetActive(true);
            CurrState = Staters.FadingOut;
        }
    }

    private void FadingInM()
    {
        // Once alpha passes 1 it is clamped and the hold is timed. Values[0] = now + Values[8], so
        // at now=30 and a hold of 1.5 the hold ends at 31.5.
        Colorer.a += Values[7].ParamValue * Time.deltaTime;
        if(Colorer.a > 1)
        {
            Colorer.a = 1;
            Values[2].ParamValue = Time.time;
            Values[1].ParamValue = Values[2].ParamValue;
            Values[0].ParamValue = Values[1].ParamValue + Values[8].ParamValue;
            // The camera retargets to CutsceneHero while it is still inactive; FadeHoldingM
            // activates it before the fade out.
            CameraMan.OtherToFollow = CutsceneHero;
            CurrState = Staters.FadeHolding;
        }
    } 

    /// <summary>
    /// State during which the player does their intro monologue with hero before the cutscene starts for real.
    /// </summary>
    private void Talking1M()
    {
        if(!Dialogger.enabled)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Explorer.left = false;
            Explorer.right = true;
            CurrState = Staters.FadingIn;
        }
    }

    /// <summary>
    /// State during which the game awaits for the player to land on th ground
    /// </summary>
    private void AwaitingLandingM()
    {
        // The first dialog waits for the player to be grounded, so it never opens mid-fall.
        if(Explorer.GroundBelow)
        {
            // The camera follows a midpoint anchor so both the player and Cereza stay in view.
            AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, CutsceneCereza.transform.position, 0.5f);
            CameraMan.OtherToFollow = AnchorObjt;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
            Dialogger.enabled = true;
            CurrState = Staters.Talking1;          
        }
    }

}
