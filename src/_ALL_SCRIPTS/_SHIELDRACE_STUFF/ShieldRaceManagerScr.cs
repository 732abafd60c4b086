/*
 * Runs a scripted race against an ant, followed by a boss dialog and a fight, as a state machine
 * that Update advances one step per frame through UberM, where each state's method polls a
 * condition and sets CurrState to the next state. The flow fades a full-screen texture in and out
 * and places the player at RaceStartPos. It then counts down 3-2-1 and decides the race by the
 * player's x position against the racer ant's state. Victory or defeat animations and dialogs
 * follow, then a second fade moves the player to RaceEndPos. After that come the boss dialog, the
 * combat, a key pickup, the gate rising and a saved PlayerPrefs flag. Timers share Values[0]
 * (deadline), Values[1] (start) and Values[2] (current time), and OnGUI draws the fade with
 * GuiColor's alpha.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShieldRaceManagerScr : MonoBehaviour {
    //OTHER STUFF
    private GameObject PlayerS; private Explore_Movement Explorer;
    public string PlayerVictoryAnim; public string PlayerDefeatedAnim; public string PlayerDefeatedAnim2;
    /// <summary>
    /// Ends the race by trigger contact, but only after a won race. It does the same as the
    /// position check in AfterRacingM, so whichever happens first moves the state on.
    /// </summary>
    void OnTriggerEnter(Collider Detektor) {
        if(this.CurrState == Staters.AfterRacing && this.Won && Detektor.gameObject == PlayerS) {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            this.CurrState = Staters.AwaitingEndLanding;
        }
    }

    //RACING STUFF
    public Vector3 RaceStartPos; public Vector3 RaceEndPos;  public EnemyHealthPointsScript BossAnt;
    public GameObject RaceAntObjt; private AntRacerScr RacerAntScr;   public GameObject PitchShifter;
    public GameObject CombatAntObt; EnemyHealthPointsScript CombatAntScr; public GameObject SilverKey;
    public StoryGateManagerScr BlockGate;
    public GameObject DialogObjt; private DialogScript Dialogger; public GameObject LosTerryblesCorredores; public GameObject LosTerryblesPeleadores;
    public GameObject SlidersObjt;   private RaceSlidersDrawerScr SlidersScr; private Character_Follow CameraMan;
    public Texture2D Filter; public Color GuiColor; public int GuiDepther; public bool Won;
    /// <summary>
    /// Locks the player into Interacting before the first fade, so no input is taken while the
    /// screen darkens. It also drops BlockGate so the exit stays closed until the gate rises at the
    /// end of the sequence.
    /// </summary>
    void Start() {
        Dialogger = DialogObjt.GetComponent<DialogScript>(); CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
        M.PlayerFindingMethod2(ref PlayerS);  this.Explorer = this.PlayerS.GetComponent<Explore_Movement>();
        Explorer.Over_State = Explore_Movement.Player_States.Interacting; CombatAntScr = CombatAntObt.GetComponent<EnemyHealthPointsScript>();
        CameraMan.OtherToFollow = PlayerS; RacerAntScr = RaceAntObjt.GetComponent<AntRacerScr>(); SlidersScr = SlidersObjt.GetComponent<RaceSlidersDrawerScr>();
        this.BlockGate.MakeFallM();
        this.CurrState = Staters.FadingIn1;
    }
    void Update() { UberM();
    }
    /// <summary>
    /// Draws Filter over the whole screen only in the six fade states. The fade methods change
    /// GuiColor's alpha, so here it only has to be drawn.
    /// </summary>
    void OnGUI() {
        if(CurrState == Staters.FadingIn1 || CurrState == Staters.FadeHolding1 || CurrState == Staters.FadingOut1 || 
            CurrState == Staters.FadingIn2 || CurrState == Staters.FadeHolding2 || CurrState == Staters.FadingOut2) {
            GUI.color = GuiColor; GUI.depth = GuiDepther; GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Filter);
        }
    }

    /// <summary>
    /// Tunable and scratch floats, read by index, so the list needs at least 15 entries: 3 alpha
    /// step per frame, 4 fade hold seconds, 5 wait before countdown, 6 finish-line x, 7 animation
    /// hold seconds, 8 key height above player, 9 margin past the finish, 10 distance before the
    /// boss that triggers its dialog, 11/12 race-start camera distance/height, 13/14 the saved
    /// camera distance/height.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    /// <summary>
    /// Dialog sets by index: 0 defeat, 1 victory, 2 boss after a loss, 3 boss after a win, 4 after
    /// the fight.
    /// </summary>
    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    /// <summary>
    /// The underlying numbers don't follow declaration order (AwaitingStart is 23, AfterRacing 24).
    /// Unity stores a serialized enum such as CurrState by its number, so changing these
    /// assignments changes which state a saved value means.
    /// </summary>
    public enum Staters {FadingIn1, FadeHolding1, FadingOut1, AwaitingStart = 23, CountingDown = 3, Racing, AwaitingPlayerToEnd, AwaitingEndLanding,
    PlayerVictoryPlaying, HoldingVictory, VictoryTalking, PlayerTiredPlaying, TiredHolding, DefeatedTalking, FadingIn2, FadeHolding2, FadingOut2,
    AntsTalking, AwaitingCombat, InCombat, AfterFightTalking, AwaitingKeyPickUp, GateRising, Done, AfterRacing = 24, AwaitingAntsDialog}; public Staters CurrState; private Staters PreState;
    /// <summary>
    /// Sounds by index: 0 "3", 1 "2", 2 "1", 3 start, 4 finish reached, 5 victory. The Beeped flags
    /// make each countdown cue fire only once.
    /// </summary>
    public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>(); private bool Beeped1; private bool Beeped2; private bool Beeped3;
    private PlayerTrackingFunctions M = new PlayerTrackingFunctions();
	public PrefsBuilderScript Preffer;

    /// <summary>
    /// Until the player and its Explore_Movement are found again, the state machine doesn't run.
    /// Finding them can take several frames, one step per frame.
    /// </summary>
    void UberM() {
        if(this.Explorer == null) {
            if(this.PlayerS == null) { M.PlayerFindingMethod2(ref PlayerS);
            } else { this.Explorer = this.PlayerS.GetComponent<Explore_Movement>();
            }
        } else { switch(CurrState) {
                case Staters.FadingIn1: FadingIn1M();    break;
                case Staters.FadeHolding1: FadeHolding1M();    break;
                case Staters.FadingOut1: FadingOut1M();    break;
                case Staters.AwaitingStart: AwaitingStartM();    break;
                case Staters.CountingDown: CountingDownM();    break;
                case Staters.Racing: RacingM();    break;
                case Staters.AfterRacing: AfterRacingM();    break;
                case Staters.AwaitingPlayerToEnd: AwaitingPlayerToEndM();    break;
                case Staters.AwaitingEndLanding: AwaitingEndLandingM();    break;
                case Staters.PlayerVictoryPlaying: MakePlayerPlayM(PlayerVictoryAnim, Staters.HoldingVictory);    break;
                case Staters.HoldingVictory: VictoryPlayerM();    break;
                case Staters.VictoryTalking: VictoryTalkingM();    break;
                case Staters.PlayerTiredPlaying: MakePlayerPlayM(PlayerDefeatedAnim, Staters.TiredHolding);    break;
                case Staters.TiredHolding: TiredPlayerM();    break;
                case Staters.DefeatedTalking: DefeatedTalkingM();    break;
                case Staters.FadingIn2: FadingIn2M();    break;
                // Keeps the second defeat animation running during the hold, restarting it
                // whenever it stops. FadeHolding2M decides when the hold ends.
                case Staters.FadeHolding2: MakePlayerPlay2M(PlayerDefeatedAnim2, Staters.TiredHolding); FadeHolding2M();    break;
                case Staters.FadingOut2: FadingOut2M();    break;
                case Staters.AwaitingAntsDialog: AwaitingAntsDialogM();    break;
                case Staters.AntsTalking: AntsTalkingM();    break;
                case Staters.AwaitingCombat: AwaitingCombatM();    break;
                case Staters.InCombat: InCombatM();    break;
                case Staters.AfterFightTalking: AfterFightTalkingM();    break;
                case Staters.AwaitingKeyPickUp: AwaitingKeyPickUpM();    break;
                case Staters.GateRising: GateRisingM();    break;
                case Staters.Done: ;    break;
            }
        }
    }
    /// <summary>
    /// The pref is written only after the gate reports Open. Done then does nothing, so the write
    /// happens once.
    /// </summary>
    void GateRisingM() { if(this.BlockGate.CurrState == StoryGateManagerScr.Staters.Open) { PlayerPrefs.SetInt(this.Preffer.PrefName, this.Preffer.PrefValue); this.CurrState = Staters.Done; } }
    /// <summary>
    /// The key counts as picked up when it becomes inactive. A missing or destroyed key is treated
    /// as already picked up.
    /// </summary>
    void AwaitingKeyPickUpM() { 
        if(SilverKey != null) { if(!SilverKey.activeInHierarchy) { BlockGate.MakeRiseM(); this.CurrState = Staters.GateRising; } } else { BlockGate.MakeRiseM(); this.CurrState = Staters.GateRising; } }
    void AfterFightTalkingM() { 
        // Places the key Values[8] units along the player's up direction and then shows it.
        if(!Dialogger.enabled) { SilverKey.transform.position = PlayerS.transform.position + PlayerS.transform.up * Values[8].ParamValue; SilverKey.SetActive(true);
            this.CurrState = Staters.AwaitingKeyPickUp;
        }
    }
    void InCombatM() { 
        // A destroyed combat ant compares equal to null under Unity's object comparison, which is
        // what ends the fight. The dialog also waits until the experience tracker is Idle, so it
        // doesn't overlap the reward display.
        if(CombatAntObt == null) { if(LosTerryblesPeleadores != null) {LosTerryblesPeleadores.SetActive(false);}
            if(PlayerS.GetComponent<PlayerExperienceTracker>().CurrState == PlayerExperienceTracker.Staters.Idle) {
                this.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                this.DialogObjt.transform.position = PlayerS.transform.position;     this.Dialogger.Dialogs = Dialogs[4].Dialogs; this.Dialogger.enabled = true;
                this.CurrState = Staters.AfterFightTalking;
            }
        }
    }
    void AwaitingCombatM() { 
        if(this.CombatAntScr.InCombat) { 
            if(LosTerryblesPeleadores != null) {LosTerryblesPeleadores.SetActive(true);}
            this.CurrState = Staters.InCombat;
        }
    }
    void AntsTalkingM() { 
        if(!Dialogger.enabled) { this.CurrState = Staters.AwaitingCombat;
        }
    }
    void AwaitingAntsDialogM() {
        // Fires once the player comes within Values[10] on x of the boss, for example boss at x=50
        // with Values[10]=5 triggers at x>=45. The dialog set depends on the race result.
        if(this.PlayerS.transform.position.x >= this.BossAnt.transform.position.x - this.Values[10].ParamValue) {
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            this.DialogObjt.transform.position = PlayerS.transform.position;
            if(!this.Won) { this.Dialogger.Dialogs = Dialogs[2].Dialogs; } else { this.Dialogger.Dialogs = Dialogs[3].Dialogs; }
            this.Dialogger.enabled = true;
            this.CurrState = Staters.AntsTalking;
        }
    }
    /// <summary>
    /// Alpha drops by Values[3] every frame, so the fade time depends on frame rate; with a step of
    /// 0.05 it takes about 20 frames. Alpha can end slightly below zero, and the branch only needs
    /// it to be no longer positive.
    /// </summary>
    void FadingOut2M() { if(this.GuiColor.a > 0) { this.GuiColor.a -= this.Values[3].ParamValue;
        } else { this.CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            this.Explorer.Over_State = Explore_Movement.Player_States.Exploring;
            this.CurrState = Staters.AwaitingAntsDialog;
        }
    }
    void FadeHolding2M() { this.Values[2].ParamValue = Time.time;
        // The deadline was set in FadingIn2M as entry time plus Values[4].
        if(this.Values[2].ParamValue > this.Values[0].ParamValue) { this.CurrState = Staters.FadingOut2; }
    }
    void FadingIn2M() { if(this.GuiColor.a < 1) { this.GuiColor.a += this.Values[3].ParamValue;
        } else {  this.SlidersScr.enabled = false;   this.PitchShifter.SetActive(false);
            this.Values[2].ParamValue = Time.time; this.Values[1].ParamValue = this.Values[2].ParamValue; this.Values[0].ParamValue = this.Values[1].ParamValue + this.Values[4].ParamValue;
            this.Explorer.right = true; this.Explorer.left = false; this.PlayerS.transform.position = this.RaceEndPos;
            this.CurrState = Staters.FadeHolding2;
        }
    }
    void VictoryTalkingM() { 
        if(!Dialogger.enabled) { this.CurrState = Staters.PlayerTiredPlaying;
        }
    }
    void VictoryPlayerM() { 
        this.Values[2].ParamValue = Time.time;
        if(this.Values[2].ParamValue > this.Values[0].ParamValue) { this.DialogObjt.transform.position = PlayerS.transform.position;
            this.Dialogger.Dialogs = Dialogs[1].Dialogs; this.Dialogger.enabled = true; this.CurrState = Staters.VictoryTalking;
        }
    }
    void DefeatedTalkingM() { 
        // On a loss the defeat dialog leads straight into the second fade; on a win TiredPlayerM
        // skips this state.
        if(!Dialogger.enabled) { this.Explorer.Over_State = Explore_Movement.Player_States.Interacting; this.CurrState = Staters.FadingIn2;
        }
    }
    void TiredPlayerM() { 
        this.Values[2].ParamValue = Time.time;
        if(this.Values[2].ParamValue > this.Values[0].ParamValue) {
            // Both results pass through the tired animation. A win already had its dialog, so it
            // goes to the fade, while a loss first shows Dialogs[0].
            if(this.Won) { this.CurrState = Staters.FadingIn2; } else { this.DialogObjt.transform.position = PlayerS.transform.position; this.Dialogger.Dialogs = Dialogs[0].Dialogs; this.Dialogger.enabled = true; this.CurrState = Staters.DefeatedTalking; }
        }
    }
    /// <summary>
    /// The first frame starts the animation. On a later frame, once the animator reports it
    /// playing, the hold deadline is set to now plus Values[7] and the state moves on, so the hold
    /// counts from when playback is confirmed.
    /// </summary>
    void MakePlayerPlayM(string Anim, Staters ToState) {   tk2dSpriteAnimator Animer = PlayerS.GetComponent<tk2dSpriteAnimator>();
        this.Explorer.Over_State = Explore_Movement.Player_States.Other;
        if(!Animer.IsPlaying(Anim)) {
            Animer.Play(Anim);
        } else {
            this.Values[2].ParamValue = Time.time;  this.Values[1].ParamValue = this.Values[2].ParamValue; this.Values[0].ParamValue = this.Values[1].ParamValue + this.Values[7].ParamValue;
            this.CurrState = ToState;
        }
    }     
    void MakePlayerPlay2M(string Anim, Staters ToState) {
        tk2dSpriteAnimator Animer = PlayerS.GetComponent<tk2dSpriteAnimator>();
        this.Explorer.Over_State = Explore_Movement.Player_States.Other;
        if(!Animer.IsPlaying(Anim)) { Animer.Play(Anim); }
    }
    /// <summary>
    /// Waits until the player touches ground before handing the camera to FollowingOther on the
    /// player and choosing the win or loss path. Only a win plays Sounds[5].
    /// </summary>
    void AwaitingEndLandingM() { 
        if(this.Explorer.GroundBelow) {
            this.CameraMan.OtherToFollow = PlayerS;     this.CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            this.Explorer.Over_State = Explore_Movement.Player_States.Interacting;    this.M.MakeLetters(PlayerS, NumberersSpawnerScr.AdditActs.Finish);
            if(this.Won) { this.CurrState = Staters.PlayerVictoryPlaying; this.M.PlayOneShotOnSecondary(this.Sounds[5].Clip);
            } else { this.CurrState = Staters.PlayerTiredPlaying; 
            }
        }
    }
    /// <summary>
    /// Used only after a loss: the player must still travel past the finish line by Values[9], for
    /// example finish at x=-100 with margin 10 gives x&lt;=-110. Input is then locked and the
    /// player keeps moving left.
    /// </summary>
    void AwaitingPlayerToEndM() { 
        float PosX = this.PlayerS.transform.position.x;
        if(PosX <= this.Values[6].ParamValue - this.Values[9].ParamValue) { 
            M.PlayOneShotOnSecondary(this.Sounds[4].Clip);
            this.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            this.Explorer.left = true;  this.Explorer.right = false;   this.CurrState = Staters.AwaitingEndLanding;
        }
    }
    /// <summary>
    /// A win has already played the finish sound in RacingM, so here it only waits for the same
    /// position past the line. A loss waits for the racer ant to report Done.
    /// </summary>
    void AfterRacingM() { if(this.Won) { float PosX = this.PlayerS.transform.position.x;
            if(PosX <= this.Values[6].ParamValue - this.Values[9].ParamValue) { 
                this.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
                this.Explorer.left = true;  this.Explorer.right = false;   this.CurrState = Staters.AwaitingEndLanding;
            }
        } else { if(this.RacerAntScr.CurrState == AntRacerScr.Staters.Done) { this.CurrState = Staters.AwaitingPlayerToEnd;
            }
        }
    }
    /// <summary>
    /// The race runs toward decreasing x. The player's position is checked before the ant's state,
    /// so if both finish on the same frame the player wins.
    /// </summary>
    void RacingM() { float PosX = this.PlayerS.transform.position.x;
        if(PosX <= this.Values[6].ParamValue) { this.Won = true; if(LosTerryblesCorredores != null) {LosTerryblesCorredores.SetActive(false);} M.PlayOneShotOnSecondary(this.Sounds[4].Clip); this.CurrState = Staters.AfterRacing;
        } else { if(this.RacerAntScr.CurrState == AntRacerScr.Staters.AfterMove) { this.Won = false;if(LosTerryblesCorredores != null) {LosTerryblesCorredores.SetActive(false);} this.CurrState = Staters.AfterRacing;
            }
        }
    }
    /// <summary>
    /// Values[0] is 3 seconds after the "3" cue. Tym is the time left: for example 1.8 left shows
    /// "2", and 0.9 shows "1" on a later frame, because the else branch can't show both on one
    /// frame.
    /// </summary>
    void CountingDownM() { this.Values[2].ParamValue = Time.time;
        if(this.Values[2].ParamValue > this.Values[0].ParamValue) { if(!this.Beeped3) { M.MakeLetters(PlayerS, NumberersSpawnerScr.AdditActs.Start); M.PlayOneShotOnSecondary(this.Sounds[3].Clip); this.Beeped3 = true;}
            if(LosTerryblesCorredores != null) {LosTerryblesCorredores.SetActive(true);}
            // Restores the camera distance and height that FadingIn1M saved, starts the racer ant
            // and enables pitch shifting, then gives control back to the player.
            this.PitchShifter.SetActive(true);      this.RacerAntScr.CurrState = AntRacerScr.Staters.Racing;   this.CameraMan.OtherDistance = this.Values[13].ParamValue; this.CameraMan.MakeHeighHolder2(this.Values[14].ParamValue);
            this.CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            this.Explorer.Over_State = Explore_Movement.Player_States.Exploring;      this.SlidersScr.CurrState = RaceSlidersDrawerScr.Staters.FadingIn;    this.CurrState = Staters.Racing;
        } else { 
            float Tym = this.Values[0].ParamValue - this.Values[2].ParamValue;
            if(Tym <= 2.0F) {
                if(!this.Beeped1) {
                    M.MakeNullNumbers(PlayerS, "2"); M.PlayOneShotOnSecondary(this.Sounds[1].Clip); this.Beeped1 = true;
                } else { if(Tym <= 1.0F && !this.Beeped2) {
                        M.MakeNullNumbers(PlayerS, "1"); M.PlayOneShotOnSecondary(this.Sounds[2].Clip); this.Beeped2 = true; }
                }
            }
        }
    }
    /// <summary>
    /// Waits Values[5] seconds after the first fade, then starts a fixed 3-second countdown with
    /// the "3" cue.
    /// </summary>
    void AwaitingStartM() { this.Values[2].ParamValue = Time.time;
        if(this.Values[2].ParamValue > this.Values[0].ParamValue) { 
            this.Values[2].ParamValue = Time.time;
            this.Values[1].ParamValue = this.Values[2].ParamValue; 
            this.Values[0].ParamValue = this.Values[1].ParamValue + 3F;
            M.MakeNullNumbers(PlayerS, "3"); M.PlayOneShotOnSecondary(this.Sounds[0].Clip);  this.CurrState = Staters.CountingDown;
        }
    }
    void FadingOut1M() { if(this.GuiColor.a > 0) { this.GuiColor.a -= this.Values[3].ParamValue;
        } else { 
            // Sets the pre-countdown deadline to now plus Values[5].
            this.Values[2].ParamValue = Time.time; this.Values[1].ParamValue = this.Values[2].ParamValue; this.Values[0].ParamValue = this.Values[1].ParamValue + this.Values[5].ParamValue;
            this.CurrState = Staters.AwaitingStart;
        }
    }
    void FadeHolding1M() { this.Values[2].ParamValue = Time.time;
        if(this.Values[2].ParamValue > this.Values[0].ParamValue) { this.CurrState = Staters.FadingOut1; }
    }
    void FadingIn1M() { if(this.GuiColor.a < 1) { this.GuiColor.a += this.Values[3].ParamValue;
        } else { this.SlidersScr.PlayerS = PlayerS;     this.SlidersScr.OtherRacer = this.RacerAntScr.gameObject;   this.SlidersScr.enabled = true;
            if(this.CameraMan.CurrentStates != Character_Follow.CameraStates.FollowingOther) {  this.CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
            }
            this.Values[2].ParamValue = Time.time; this.Values[1].ParamValue = this.Values[2].ParamValue; this.Values[0].ParamValue = this.Values[1].ParamValue + this.Values[4].ParamValue;
            this.Values[13].ParamValue = this.CameraMan.OtherDistance; this.Values[14].ParamValue = this.CameraMan.HeighForOther;
            this.CameraMan.OtherDistance = this.Values[11].ParamValue; 
            this.CameraMan.MakeHeighHolder2(this.Values[12].ParamValue);   this.PlayerS.transform.position = this.RaceStartPos;    this.CurrState = Staters.FadeHolding1;
        }
    }
}
