/*
 * Mixes a level's music from up to four AudioSources that play in lockstep: the object's own
 * source (audio) holds the main track, BattleSoul the fight layer, BeatSoul a beat layer fed to a
 * SpectrumDetektor, and DualSoul a second track blended by position. Start runs one of two boot
 * routines. After that, every Update goes through OverM, which waits until the player is found,
 * keeps the box on the player, starts playback once through MusicSettingM, and then derives
 * CurrState from the player's movement state. StatesVolControlM turns that state, SceneType and
 * the battle state into target volumes, and MakeVolVal walks each live volume toward its target by
 * a fixed step per frame. The public StartAt and PlayClip methods restart or re-clip the sources
 * from outside while keeping them sample-aligned.
 */
using UnityEngine;

public class MusicBoxScript : MonoBehaviour {
    /// <summary>
    /// Coarse mix state, derived each frame in StatesSettingM from the player's Over_State; Fading
    /// drives the main and fight tracks toward silence.
    /// </summary>
    public enum BoxesState { Exploring, Fighting, Fading }
    /// <summary>
    /// Picks the mix table StatesVolControlM uses. Starting is a fade-in phase that uses
    /// TargetType's mix until the volume reaches its target, then hands over to TargetType.
    /// </summary>
    public enum SceneTypes { Normal, Action, Muted, IceLevels, SoloFight, DualTrack, Starting, LowerNormal }
    /// <summary>
    /// Chooses how FstVol and SecVol follow the player's x between MinX and MaxX when SceneType is
    /// DualTrack.
    /// </summary>
    public enum DualStates { Full, FadePrimaryAtRight, FadeSecondaryAtRight, FadePrimaryAtLeft,
        FadeSecondaryAtLeft, BothFadeAtCenter, BothFadeAtBorders }

    /// <summary>
    /// Player object, looked up through Trackingtong each frame until it is non-null; nothing else
    /// in OverM runs before that.
    /// </summary>
    private GameObject PlayerS;
    /// <summary>
    /// Cached movement component of the player; its Over_State and CurrBattleState drive every
    /// volume decision.
    /// </summary>
    private Explore_Movement Explorer;
    /// <summary>
    /// While false, MusicSettingM runs a start routine on the next frame and then sets it true, so
    /// playback starts once per reset.
    /// </summary>
    private bool Setted;
    private bool SettedVol;
    /// <summary>
    /// Base music volume, 0.1 times the stored "MusicVolume" preference; every non-zero target in
    /// the mix tables is scaled from it. During the Starting phase it is rewritten each frame as
    /// the fade progresses.
    /// </summary>
    public float MuscVol;
    /// <summary>
    /// Volume MuscVol fades toward in the Starting phase; once MuscVol is within 0.005 of it,
    /// SceneType switches to TargetType.
    /// </summary>
    public float TargetVolum;

    public bool BeatExcept;
    /// <summary>
    /// Fight layer; while exploring its target is zero except in the SoloFight and Action mixes.
    /// </summary>
    public AudioSource BattleSoul;
    /// <summary>
    /// Beat layer; BeatBoxMuterM mutes it and StatesVolControlM zeroes it unless the player is
    /// fighting in the Bursting or ManualControl battle state.
    /// </summary>
    public AudioSource BeatSoul;
    /// <summary>
    /// Second main-track layer for DualTrack scenes; the boot routines skip it when it is null.
    /// </summary>
    public AudioSource DualSoul;
    public BoxesState CurrState;
    public SceneTypes SceneType;
    public SceneTypes TargetType;
    /// <summary>
    /// Helper used only to look up the player object in OverM.
    /// </summary>
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    /// <summary>
    /// Seconds by which the beat layer's playhead is offset from the others, and the delay that
    /// PlayDelayed uses on a fresh start.
    /// </summary>
    private float BeatDealy = 0.1f;
    /// <summary>
    /// Passed to the SpectrumDetektor as its BeatDuration.
    /// </summary>
    private float BeatInputTimeWindow = 0.2f;

    /// <summary>
    /// Volume step MakeVolVal applies once per call; with one call per frame, a rise from 0 to 0.7
    /// takes 140 frames.
    /// </summary>
    private float IncrVoler = 0.005f;
    /// <summary>
    /// Percentage of MuscVol left on the main track while fighting; 70 times 0.01 gives 0.7.
    /// </summary>
    private float MainVolOnFight = 70;
    /// <summary>
    /// Factor for the beat layer's target while Bursting, and in the Normal ManualControl mix when
    /// none of the listed animations play.
    /// </summary>
    private float SoundingBeatMult = 1;
    /// <summary>
    /// Factor applied to the main and fight tracks while Bursting. With MuscVol 0.7 the fight layer
    /// aims at 0.315 and the Normal main track at 0.7*0.7*0.45 = 0.2205.
    /// </summary>
    private float SoundingBeatDive = 0.45f;
    /// <summary>
    /// Factor on every LowerNormal target.
    /// </summary>
    private float LowerNormalVol = 0.5f;
    //dual track stuff
    public float MaxVolFract;
    /// <summary>
    /// MinX and MaxX bound the player x range over which DualTrack fades run; Mathf.InverseLerp
    /// clamps, so positions outside the range act like the nearest bound.
    /// </summary>
    public float MinX;
    public float MaxX;
    /// <summary>
    /// Midpoint of MinX and MaxX, set by the boot routines only when SceneType is DualTrack at that
    /// moment.
    /// </summary>
    private float MiddleX;
    public DualStates DualityMode;
    private float VictoryRedux = 0.3f;
    /// <summary>
    /// Recomputed at the top of each StatesVolControlM call as either VictoryRedux or 1.
    /// </summary>
    private float ReduxHolder;
    /// <summary>
    /// When true, exploring targets (and the Normal Bursting main track) are cut to VictoryRedux of
    /// their usual level; with MuscVol 0.7, a Normal exploring target becomes 0.21.
    /// </summary>
    public bool VictoryReduxed;

    /// <summary>
    /// GameObject.Find gives null when no object has that name. Finding "Character Spawner" selects
    /// the fade-in path, where the live volumes start at zero and the requested SceneType is parked
    /// in TargetType while SceneType becomes Starting. Without it, BootMeM sets the base volume at
    /// once.
    /// </summary>
    void Start() {
        if (GameObject.Find("Character Spawner")) { 
            audio.volume = 0;
            BattleSoul.volume = 0;
            // TargetType must copy SceneType before SceneType is overwritten with Starting, or the
            // requested mix would be lost.
            TargetType = SceneType;
            SceneType = SceneTypes.Starting;
            NewBootMeM();
        }
        else {
            BootMeM();
        }
    }

    /// <summary>
    /// Immediate-start setup. It sets MuscVol and its target from the stored preference, configures
    /// the beat detector, and gives every source the same bypass flags and priorities. It clears
    /// Setted so MusicSettingM starts playback on the first frame the player is found.
    /// </summary>
    void BootMeM() {
        Setted = false;
        SettedVol = false;
        // PlayerPrefs.GetFloat returns 0 for a missing key, which leaves all music targets at
        // zero. For example, a stored 7 gives MuscVol 0.7.
        MuscVol = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
        TargetVolum = MuscVol;
        if (SceneType == SceneTypes.DualTrack) {
            MaxVolFract = MuscVol * MaxVolFract;
            MiddleX = Mathf.Lerp(MinX, MaxX, 0.5f);
        }
        // BeatSoul's detector gets 32 spectrum bands and the 0.2 s BeatInputTimeWindow.
        if (BeatSoul != null) {
            BeatSoul.GetComponent<SpectrumDetektor>().NumberOfBands = 32;
            BeatSoul.GetComponent<SpectrumDetektor>().BeatDuration = BeatInputTimeWindow;
        }

        // Every source skips effects, reverb zones and listener effects, so each layer reaches the
        // output without these filters.
        audio.bypassEffects = true;
        audio.bypassReverbZones = true;
        audio.bypassListenerEffects = true;

        BattleSoul.bypassEffects = true;
        BattleSoul.bypassReverbZones = true;
        BattleSoul.bypassListenerEffects = true;

        BeatSoul.bypassEffects = true;
        BeatSoul.bypassReverbZones = true;
        BeatSoul.bypassListenerEffects = true;

        // In Unity a lower priority number is more important. The main track (10) is kept over
        // DualSoul (12), BattleSoul (15) and BeatSoul (20) when voices run short.
        audio.priority = 10;
        BattleSoul.priority = 15;
        BeatSoul.priority = 20;

        if (DualSoul != null) {
            DualSoul.bypassEffects = true; ;
            DualSoul.bypassReverbZones = true; ;
            DualSoul.bypassListenerEffects = true;
            DualSoul.priority = 12;
        }
    }

	/// <summary>
	/// Fade-in variant of BootMeM, used from Start. MuscVol begins at 0 and only TargetVolum
	/// receives the stored preference, so StartingVolMakerM can raise MuscVol toward it. The rest
	/// of the source setup matches BootMeM.
	/// </summary>
	void NewBootMeM () {
		Setted = false;
		SettedVol = false;
		MuscVol = 0;
        TargetVolum = 0.1f * PlayerPrefs.GetFloat("MusicVolume");
		if (SceneType == SceneTypes.DualTrack) {
			MaxVolFract = MuscVol * MaxVolFract;
			MiddleX = Mathf.Lerp(MinX, MaxX, 0.5f);
		}

        if (BeatSoul != null) {
            BeatSoul.GetComponent<SpectrumDetektor>().NumberOfBands = 32;
            BeatSoul.GetComponent<SpectrumDetektor>().BeatDuration = BeatInputTimeWindow;
        }

        audio.bypassEffects = true;
        audio.bypassReverbZones = true;
        audio.bypassListenerEffects = true;

        BattleSoul.bypassEffects = true;
        BattleSoul.bypassReverbZones = true;
        BattleSoul.bypassListenerEffects = true;

        BeatSoul.bypassEffects = true;
        BeatSoul.bypassReverbZones = true;
        BeatSoul.bypassListenerEffects = true;

        audio.priority = 10;
        BattleSoul.priority = 15;
        BeatSoul.priority = 20;
        
        if (DualSoul != null) {
            DualSoul.bypassEffects = true; ;
            DualSoul.bypassReverbZones = true; ;
            DualSoul.bypassListenerEffects = true;
            DualSoul.priority = 12;
        }
	}

    /// <summary>
    /// Each frame's whole work runs through OverM.
    /// </summary>
    void Update() {
        OverM();
    }

    /// <summary>
    /// Swaps the fight layer's clip while keeping all three sources at their current sample
    /// positions, then sets both SceneType and TargetType to SoloFight. MuscVol is re-read from the
    /// stored preference. Clearing Setted makes MusicSettingM run NormalPlayM on the next frame,
    /// which starts the sources again.
    /// </summary>
    public void PlayClipAtSameTimeSalsa(AudioClip Clipper) {
        Setted = false;
        SettedVol = false;
        MuscVol = 0.1f * PlayerPrefs.GetFloat("MusicVolume");

        //Setting the beat-specific component
        if (BeatSoul != null) {
            BeatSoul.GetComponent<SpectrumDetektor>().NumberOfBands = 32;
            BeatSoul.GetComponent<SpectrumDetektor>().BeatDuration = BeatInputTimeWindow;
        }

        //Setting the audio sources priorities and bypassings
        audio.bypassEffects = true;
        audio.bypassReverbZones = true;
        audio.bypassListenerEffects = true;

        BattleSoul.bypassEffects = true;
        BattleSoul.bypassReverbZones = true;
        BattleSoul.bypassListenerEffects = true;

        BeatSoul.bypassEffects = true;
        BeatSoul.bypassReverbZones = true;
        BeatSoul.bypassListenerEffects = true;

        audio.priority = 10;
        BattleSoul.priority = 15;
        BeatSoul.priority = 20;

        //Getting the timestamps
        int ExploreTS = audio.timeSamples;
        int BattleTs = BattleSoul.timeSamples;
        int BeatTS = BeatSoul.timeSamples;

        //Stopping everything
        audio.Stop();
        BattleSoul.Stop();
        BeatSoul.Stop();

        // The fight clip is replaced while the source is stopped, so the saved BattleTs is applied
        // to the new clip.
        BattleSoul.clip = Clipper;

        //Resuming things
        audio.timeSamples = ExploreTS;
        // Positions were captured before Stop because stopping a source rewinds it. They are
        // written back before Play so all three resume where they were.
        BattleSoul.timeSamples = BattleTs;
        BeatSoul.timeSamples = BeatTS;

        audio.Play();
        BattleSoul.Play();
        BeatSoul.Play();
        SceneType = SceneTypes.SoloFight;
        TargetType = SceneTypes.SoloFight;
    }

    /// <summary>
    /// Restarts all three sources from sample 0 with the main and fight tracks silent, so the ramps
    /// in StatesVolControlM bring them up together from zero.
    /// </summary>
    public void StartAtZeroM(float NormalVol) {
        //Resetting the music players
        audio.Stop();
        BattleSoul.Stop();
        BeatSoul.Stop();

        //Turning off the music to allow a timelock on it
        int Delayer = 0;
        audio.volume = 0;
        BattleSoul.volume = 0;

        //Sending the music off to play together
        audio.Play();
        // In this and the other start methods, Play comes before the timeSamples assignment, so
        // the position is set on a source that has just started.
        audio.timeSamples = Delayer;
        
        BeatSoul.Play();
        BeatSoul.timeSamples = Delayer;
        // Moves the beat layer's playhead BeatDealy (0.1 s) behind the others.
        BeatSoul.time -= BeatDealy;

        BattleSoul.Play();
        BattleSoul.timeSamples = Delayer;

        //Looping the music
        audio.loop = true;
        BeatSoul.loop = true;
        BattleSoul.loop = true;

        //Bypassing Reverb Zones
        audio.bypassReverbZones = true;
        BeatSoul.bypassReverbZones = true;
        BattleSoul.bypassReverbZones = true;

        //Setting the state
        SceneType = SceneTypes.SoloFight;
    }

    /// <summary>
    /// Works like the float StartAtZeroM, but all three sources begin StartPoint seconds into the
    /// main clip.
    /// </summary>
    public void StartAtPointM(float NormalVol, float StartPoint) {
        //Resetting the music players
        audio.Stop();
        BattleSoul.Stop();
        BeatSoul.Stop();

        //Turning off the music to allow a timelock on it
        int Delayer = Mathf.RoundToInt(StartPoint * audio.clip.frequency);
        audio.volume = 0;
        BattleSoul.volume = 0;

        //Sending the music off to play together
        audio.Play();
        // Delayer converts seconds to samples with the main clip's rate: 2.5 s at 44100 Hz gives
        // 110250. That sample count goes to every source, so a clip with another sample rate lands
        // at a different time.
        audio.timeSamples = Delayer;

        BeatSoul.Play();
        BeatSoul.timeSamples = Delayer;
        BeatSoul.time -= BeatDealy;

        BattleSoul.Play();
        BattleSoul.timeSamples = Delayer;

        //Looping the music
        audio.loop = true;
        BeatSoul.loop = true;
        BattleSoul.loop = true;

        //Bypassing Reverb Zones
        audio.bypassReverbZones = true;
        BeatSoul.bypassReverbZones = true;
        BattleSoul.bypassReverbZones = true;

        //Setting the state
        SceneType = SceneTypes.SoloFight;
    }

    /// <summary>
    /// Installs a new fight clip and restarts everything from sample 0. Unlike the float overload,
    /// the main track starts straight at MuscVol and only the fight layer begins silent.
    /// </summary>
    public void StartAtZeroM(AudioClip Clipper) {
        //Resetting the music players
        audio.Stop();
        BattleSoul.Stop();
        BeatSoul.Stop();
        BattleSoul.clip = Clipper;

        //Turning off the battle music to allow a timelock on it
        int Delayer = 0;
        audio.volume = MuscVol;
        BattleSoul.volume = 0;

        //Sending the music off to play together
        audio.Play();
        audio.timeSamples = Delayer;

        BeatSoul.Play();
        BeatSoul.timeSamples = Delayer;
        BeatSoul.time -= BeatDealy;

        BattleSoul.Play();
        BattleSoul.timeSamples = Delayer;

        //Looping the music
        audio.loop = true;
        BeatSoul.loop = true;
        BattleSoul.loop = true;

        //Bypassing Reverb Zones
        audio.bypassReverbZones = true;
        BeatSoul.bypassReverbZones = true;
        BattleSoul.bypassReverbZones = true;

        //Setting the state
        SceneType = SceneTypes.SoloFight;
    }

    /// <summary>
    /// Same restart as the AudioClip overload, but it keeps the current fight clip.
    /// </summary>
    public void StartAtZeroM() {
        //Resetting the music players
        audio.Stop();
        BattleSoul.Stop();
        BeatSoul.Stop();

        //Turning off the battle music to allow a timelock on it
        int Delayer = 0;
        audio.volume = MuscVol;
        BattleSoul.volume = 0;

        //Sending the music off to play together
        audio.Play();
        audio.timeSamples = Delayer;

        BeatSoul.Play();
        BeatSoul.timeSamples = Delayer;
        BeatSoul.time -= BeatDealy;

        BattleSoul.Play();
        BattleSoul.timeSamples = Delayer;

        //Looping the music
        audio.loop = true;
        BeatSoul.loop = true;
        BattleSoul.loop = true;

        //Bypassing Reverb Zones
        audio.bypassReverbZones = true;
        BeatSoul.bypassReverbZones = true;
        BattleSoul.bypassReverbZones = true;

        //Setting the state
        SceneType = SceneTypes.SoloFight;
    }

    /// <summary>
    /// Per-frame driver. Until the player is found, each frame only retries the lookup. After that
    /// it caches Explorer, then runs positioning, the one-time playback start, beat muting, state
    /// derivation and volume control, in that order.
    /// </summary>
    void OverM() {
        if (PlayerS == null) {
            PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
        }
        else {
            if (Explorer == null) {
                // Cached once; GetComponent is not repeated while the reference stays non-null.
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
            // Copies the player's x and y but keeps this object's own z.
            InstaPlayerTrackingM(new Vector3(PlayerS.transform.position.x, PlayerS.transform.position.y,
                                                transform.position.z));
            // MusicSettingM does work only while Setted is false.
            MusicSettingM();
            BeatBoxMuterM();
            // StatesSettingM runs before StatesVolControlM so the volumes react to the state read
            // in the same frame.
            StatesSettingM();
            StatesVolControlM();
        }
    }

    /// <summary>
    /// Maps the player's Over_State onto BoxesState. A state outside these three groups leaves
    /// CurrState as it was, so the mix holds its previous state.
    /// </summary>
    private void StatesSettingM() {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
            CurrState = BoxesState.Fighting;
        }
        else if (Explorer.Over_State == Explore_Movement.Player_States.Climbing ||
                 Explorer.Over_State == Explore_Movement.Player_States.Exploring ||
                 Explorer.Over_State == Explore_Movement.Player_States.FacePlanting ||
                 Explorer.Over_State == Explore_Movement.Player_States.Spawning ||
                 Explorer.Over_State == Explore_Movement.Player_States.LooseLess ||
                 Explorer.Over_State == Explore_Movement.Player_States.Tossed) {
            CurrState = BoxesState.Exploring;
        }
        else if (Explorer.Over_State == Explore_Movement.Player_States.Dead ||
                 Explorer.Over_State == Explore_Movement.Player_States.Teleporting) {
            CurrState = BoxesState.Fading;
        }
    }

    /// <summary>
    /// Builds the mix for the current SceneType and CurrState by passing each live volume through
    /// MakeVolVal, so each call moves a source at most 0.005 toward its target. First, the beat
    /// layer is set to zero outright, without ramping, unless the player is fighting in the
    /// Bursting or ManualControl battle state.
    /// </summary>
    private void StatesVolControlM() {
        if (Explorer.Over_State != Explore_Movement.Player_States.Fighting) {
            BeatSoul.volume = 0;
        }
        else {
            if (Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.Bursting &&
                Explorer.CurrBattleState != Explore_Movement.PlayerBattleStates.ManualControl) {

                BeatSoul.volume = 0;
            }
        }

        // ReduxHolder scales the exploring targets and the Normal Bursting main-track target; when
        // VictoryReduxed is false it is 1 and changes nothing.
        if (VictoryReduxed) {
            ReduxHolder = VictoryRedux;
        }
        else {
            ReduxHolder = 1;
        }
        switch (SceneType) {
            case SceneTypes.Normal:
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, MuscVol * ReduxHolder);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                    case BoxesState.Fighting:
                        if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) {
                            // Example with MuscVol 0.7 and ReduxHolder 1: main 0.7*0.7*0.45 =
                            // 0.2205, fight 0.315, beat 0.7.
                            audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight *0.01f) * SoundingBeatDive * ReduxHolder);
                            BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol *SoundingBeatDive);
                            BeatSoul.volume = MakeVolVal(BeatSoul.volume, MuscVol * SoundingBeatMult);
                        }
                        else if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.ManualControl) {
                            // In Normal scenes, ManualControl chooses between two mixes based on
                            // the player's animator.
                            tk2dSpriteAnimator EnerTron = Explorer.gameObject.GetComponent<tk2dSpriteAnimator>();

                            // When none of the listed Explorer.Anims entries is playing, the
                            // Bursting-style mix applies, without ReduxHolder. If any one of them
                            // is playing, the plain fight mix with a silent beat layer applies.
                            if ((!EnerTron.IsPlaying(Explorer.Anims[0].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[1].Text) &&

                                !EnerTron.IsPlaying(Explorer.Anims[36].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[37].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[38].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[39].Text) &&

                                !EnerTron.IsPlaying(Explorer.Anims[44].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[45].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[46].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[47].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[48].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[49].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[50].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[51].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[52].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[53].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[54].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[55].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[56].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[57].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[58].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[59].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[60].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[61].Text) &&

                                !EnerTron.IsPlaying(Explorer.Anims[20].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[21].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[22].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[23].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[24].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[25].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[26].Text) &&
                                !EnerTron.IsPlaying(Explorer.Anims[27].Text))) {

                                audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight *0.01f) * SoundingBeatDive);
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol * SoundingBeatDive);
                                BeatSoul.volume = MakeVolVal(BeatSoul.volume, MuscVol * SoundingBeatMult);
                            }
                            else {
                                audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight *0.01f));
                                BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                                BeatSoul.volume = MakeVolVal(BeatSoul.volume, 0);
                            }
                        }
                        else {
                            // Every other battle state gets the plain fight mix: main at 70% of
                            // MuscVol, fight at MuscVol, beat at zero.
                            audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight *0.01f));
                            BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                            BeatSoul.volume = MakeVolVal(BeatSoul.volume, 0);
                        }
                        break;
                    // Fading aims the main and fight tracks at zero; BeatSoul is already zeroed
                    // above, since Fading never coincides with the Fighting state.
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;
            // LowerNormal repeats the Normal mix with every target halved by LowerNormalVol, so
            // MuscVol 0.7 while exploring gives 0.35. ManualControl falls under the plain fight
            // mix here.
            case SceneTypes.LowerNormal:
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, MuscVol * (LowerNormalVol) * ReduxHolder);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                    case BoxesState.Fighting:
                        if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) {
                            audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight *0.01f) * (LowerNormalVol) * SoundingBeatDive);
                            BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol * (LowerNormalVol) * SoundingBeatDive);
                            BeatSoul.volume = MakeVolVal(BeatSoul.volume, MuscVol * (LowerNormalVol) * SoundingBeatMult);
                        }
                        else {
                            audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight *0.01f) * (LowerNormalVol));
                            BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol * (LowerNormalVol));
                            BeatSoul.volume = MakeVolVal(BeatSoul.volume, 0);
                        }
                        break;
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;
            // IceLevels uses the same mix as Normal, except that ManualControl has no animator
            // check and Bursting has no ReduxHolder.
            case SceneTypes.IceLevels:
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, MuscVol * ReduxHolder);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                    case BoxesState.Fighting:
                        if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) {
                            audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight *0.01f) * SoundingBeatDive);
                            BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol * SoundingBeatDive);
                            BeatSoul.volume = MakeVolVal(BeatSoul.volume, MuscVol * SoundingBeatMult);
                        }
                        else {
                            audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight *0.01f));
                            BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                            BeatSoul.volume = MakeVolVal(BeatSoul.volume, 0);
                        }
                        break;
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;
            // SoloFight keeps the main track's target at zero in every state; the fight layer
            // carries the music while exploring too.
            case SceneTypes.SoloFight:
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol * ReduxHolder);
                        break;
                    case BoxesState.Fighting:
                        if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) {
                            audio.volume = MakeVolVal(audio.volume, 0);
                            BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol * SoundingBeatDive);
                            BeatSoul.volume = MakeVolVal(BeatSoul.volume, MuscVol * SoundingBeatMult);
                        }
                        else {
                            audio.volume = MakeVolVal(audio.volume, 0);
                            BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                            BeatSoul.volume = MakeVolVal(BeatSoul.volume, 0);
                        }
                        break;
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;
            // Action plays the main track at 70% and the fight layer at full even while exploring,
            // so exploring and non-Bursting fighting differ only by ReduxHolder.
            case SceneTypes.Action:
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight *0.01f) * ReduxHolder);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol * ReduxHolder);
                        break;
                    case BoxesState.Fighting:
                        if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) {
                            audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight *0.01f) * SoundingBeatDive);
                            BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol * SoundingBeatDive);
                            BeatSoul.volume = MakeVolVal(BeatSoul.volume, MuscVol * SoundingBeatMult);
                        }
                        else {
                            audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight *0.01f));
                            BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                            BeatSoul.volume = MakeVolVal(BeatSoul.volume, 0);
                        }
                        break;
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;
            // Muted drives the main and fight tracks to zero in every state.
            case SceneTypes.Muted:
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                    case BoxesState.Fighting:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;
            // DualTrack blends audio (FstVol) and DualSoul (SecVol) by the player's x, then scales
            // both the way the other mixes scale the main track.
            case SceneTypes.DualTrack:
                float FstVol = 0;
                float SecVol = 0;

                float PlayerXPosi = PlayerS.transform.position.x;   //The player character's position on the x axis

                // Mathf.InverseLerp clamps to 0..1, so past either bound the fade holds its end
                // value.
                float FromLeftVolFade = Mathf.InverseLerp(MinX, MaxX, PlayerXPosi);   //Between 0-1, with the element being zero at MinX, 1 at MaxX
                float FromRightVolFade = Mathf.InverseLerp(MaxX, MinX, PlayerXPosi);  //Between 0-1, with the element being zero at MaxX, 1 at MinX

                float FromCenterRightVolFadein = Mathf.InverseLerp(MiddleX, MaxX, PlayerXPosi); //Between 0-1, with the element being zero at the middle of MinX, MaxXand 1 at MaxX
                float FromCenterLeftVolFadein = Mathf.InverseLerp(MiddleX, MinX, PlayerXPosi);  //Between 0-1, with the element being zero at the middle of MinX, MaxX and 1 at MinX

                // Example with MinX 0, MaxX 20 (MiddleX 10) and player x 15: FromLeftVolFade is
                // 0.75 and FromCenterLeftVolFadein is 0, since 15 lies on the far side of the
                // middle from MinX.
                switch (DualityMode) {
                    case DualStates.Full:
                        FstVol = MuscVol;
                        SecVol = MuscVol;
                        break;
                    case DualStates.BothFadeAtBorders:
                        break;
                    case DualStates.BothFadeAtCenter:
                        break;
                    case DualStates.FadePrimaryAtLeft:
                        // FstVol is zero anywhere from MiddleX rightward and reaches MuscVol at
                        // MinX; at x 5 in the example above it is half of MuscVol.
                        FstVol = Mathf.Lerp(0, MuscVol, FromCenterLeftVolFadein);
                            //Fading the left to leftwards from the middle
                        SecVol = MuscVol;
                        break;
                    case DualStates.FadePrimaryAtRight:
                        // FstVol rises linearly from zero at MinX to MuscVol at MaxX; at x 15 it
                        // is 0.75 of MuscVol.
                        FstVol = Mathf.Lerp(0, MuscVol, FromLeftVolFade);
                            //Fading the left to rightwards overall
                        SecVol = MuscVol;
                        break;
                    case DualStates.FadeSecondaryAtLeft:
                        FstVol = MuscVol;
                        // Same curve as FadePrimaryAtLeft, applied to DualSoul instead.
                        SecVol = Mathf.Lerp(0, MuscVol, FromCenterLeftVolFadein);
                            //Fading the right to leftwards from the middle
                        break;
                    case DualStates.FadeSecondaryAtRight:
                        FstVol = MuscVol;
                        // Same curve as FadePrimaryAtRight, applied to DualSoul instead.
                        SecVol = Mathf.Lerp(0, MuscVol, FromLeftVolFade);
                            //Fading the right to rightwards overall
                        break;
                }
                // The fight and beat layers use MuscVol directly, not FstVol or SecVol.
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, FstVol * ReduxHolder);
                        DualSoul.volume = MakeVolVal(DualSoul.volume, SecVol * ReduxHolder);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                    case BoxesState.Fighting:
                        if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting) {
                            audio.volume = MakeVolVal(audio.volume, FstVol * (MainVolOnFight * 0.01f) *
                                                          SoundingBeatDive);
                            DualSoul.volume = MakeVolVal(DualSoul.volume, SecVol * (MainVolOnFight * 0.01f) *
                                                             SoundingBeatDive);
                            BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol *SoundingBeatDive);
                            BeatSoul.volume = MakeVolVal(BeatSoul.volume, MuscVol * SoundingBeatMult);
                        }
                        else {
                            audio.volume = MakeVolVal(audio.volume, FstVol * (MainVolOnFight * 0.01f));
                            DualSoul.volume = MakeVolVal(DualSoul.volume, SecVol * (MainVolOnFight * 0.01f));
                            BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                            BeatSoul.volume = MakeVolVal(BeatSoul.volume, 0);
                        }
                        break;
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        DualSoul.volume = MakeVolVal(DualSoul.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;

            // StartingVolMakerM rewrites MuscVol from the spawner's fade each frame. Once MuscVol
            // is within 0.005 of TargetVolum, the mix hands over to TargetType and this branch is
            // not visited again unless SceneType is set back.
            case SceneTypes.Starting:
                StartingVolMakerM();
                if (MuscVol >= TargetVolum - 0.005f) {
                    SceneType = TargetType;
                }
                break;
        }
    }

    /// <summary>
    /// Fade-in mix used while SceneType is Starting. MuscVol follows the player spawner's FadeVal,
    /// at full target volume when FadeVal is 0 and silent when it is 1. The tables below mirror the
    /// TargetType mixes without the Bursting, beat-layer or ReduxHolder terms.
    /// </summary>
    private void StartingVolMakerM() {
        // Looked up by tag on every frame of the fade, so an object tagged "Player Spawner" with a
        // ScenePlayerSpawner must exist throughout it.
        ScenePlayerSpawner Starter = GameObject.FindWithTag("Player Spawner").GetComponent<ScenePlayerSpawner>();

        // Mathf.Lerp clamps its factor; TargetVolum 0.7 with FadeVal 0.2 gives MuscVol 0.56.
        MuscVol = Mathf.Lerp(0, TargetVolum, 1 - Starter.FadeVal);
        switch (TargetType) {
            case SceneTypes.Normal:
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, MuscVol);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                    case BoxesState.Fighting:
                        audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight * 0.01f));
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                        break;
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;
            case SceneTypes.IceLevels:
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, MuscVol);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                    case BoxesState.Fighting:
                        audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight * 0.01f));
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                        break;
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;
            case SceneTypes.SoloFight:
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                        break;
                    case BoxesState.Fighting:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                        break;
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;
            case SceneTypes.Action:
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight * 0.01f));
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                        break;
                    case BoxesState.Fighting:
                        audio.volume = MakeVolVal(audio.volume, MuscVol * (MainVolOnFight * 0.01f));
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                        break;
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;
            case SceneTypes.Muted:
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                    case BoxesState.Fighting:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;
            // Same position blend as the DualTrack mix in StatesVolControlM.
            case SceneTypes.DualTrack:
                float FstVol = 0;
                float SecVol = 0;

                float PlayerXPosi = PlayerS.transform.position.x;   //The player character's position on the x axis

                float FromLeftVolFade = Mathf.InverseLerp(MinX, MaxX, PlayerXPosi);   //Between 0-1, with the element being zero at MinX, 1 at MaxX
                float FromRightVolFade = Mathf.InverseLerp(MaxX, MinX, PlayerXPosi);  //Between 0-1, with the element being zero at MaxX, 1 at MinX

                float FromCenterRightVolFadein = Mathf.InverseLerp(MiddleX, MaxX, PlayerXPosi); //Between 0-1, with the element being zero at the middle of MinX, MaxXand 1 at MaxX
                float FromCenterLeftVolFadein = Mathf.InverseLerp(MiddleX, MinX, PlayerXPosi);  //Between 0-1, with the element being zero at the middle of MinX, MaxX and 1 at MinX

                switch (DualityMode) {
                    case DualStates.Full:
                        FstVol = MuscVol;
                        SecVol = MuscVol;
                        break;
                    case DualStates.BothFadeAtBorders:
                        break;
                    case DualStates.BothFadeAtCenter:
                        break;
                    case DualStates.FadePrimaryAtLeft:
                        FstVol = Mathf.Lerp(0, MuscVol, FromCenterLeftVolFadein);
                            //Fading the left to leftwards from the middle
                        SecVol = MuscVol;
                        break;
                    case DualStates.FadePrimaryAtRight:
                        FstVol = Mathf.Lerp(0, MuscVol, FromLeftVolFade);
                            //Fading the left to rightwards overall
                        SecVol = MuscVol;
                        break;
                    case DualStates.FadeSecondaryAtLeft:
                        FstVol = MuscVol;
                        SecVol = Mathf.Lerp(0, MuscVol, FromCenterLeftVolFadein);
                            //Fading the right to leftwards from the middle
                        break;
                    case DualStates.FadeSecondaryAtRight:
                        FstVol = MuscVol;
                        SecVol = Mathf.Lerp(0, MuscVol, FromLeftVolFade);
                            //Fading the right to rightwards overall
                        break;
                }
                // Unlike the live DualTrack mix, there is no Bursting branch or ReduxHolder here.
                switch (CurrState) {
                    case BoxesState.Exploring:
                        audio.volume = MakeVolVal(audio.volume, FstVol);
                        DualSoul.volume = MakeVolVal(DualSoul.volume, SecVol);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                    case BoxesState.Fighting:
                        audio.volume = MakeVolVal(audio.volume, FstVol * (MainVolOnFight * 0.01f));
                        DualSoul.volume = MakeVolVal(DualSoul.volume, SecVol * (MainVolOnFight * 0.01f));
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, MuscVol);
                        break;
                    case BoxesState.Fading:
                        audio.volume = MakeVolVal(audio.volume, 0);
                        DualSoul.volume = MakeVolVal(DualSoul.volume, 0);
                        BattleSoul.volume = MakeVolVal(BattleSoul.volume, 0);
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Mutes the beat layer unless the player is fighting in the Bursting or ManualControl battle
    /// state. The mute flag is written only when it differs, and it works alongside the volume
    /// zeroing in StatesVolControlM.
    /// </summary>
    private void BeatBoxMuterM() {
        if (Explorer.Over_State == Explore_Movement.Player_States.Fighting) {
            if (Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.Bursting || 
                Explorer.CurrBattleState == Explore_Movement.PlayerBattleStates.ManualControl) {

                if (BeatSoul.mute) {
                    BeatSoul.mute = false;
                }
            }
            else {
                if (!BeatSoul.mute) {
                    BeatSoul.mute = true;
                }
            }
        }
        else {
            if (!BeatSoul.mute) {
                BeatSoul.mute = true;
            }
        }
    }

    /// <summary>
    /// Snaps the box to the given position each frame, with no smoothing.
    /// </summary>
    private void InstaPlayerTrackingM(Vector3 TargetPos) {
        transform.position = TargetPos;
    }

    /// <summary>
    /// Runs one start routine after each reset of Setted. In the Starting phase the routine is
    /// chosen by TargetType, since SceneType then only marks the fade.
    /// </summary>
    private void MusicSettingM() {
        if (!Setted) {
            switch (SceneType) {
                case SceneTypes.Action:
                    NormalPlayM();
                    break;
                case SceneTypes.IceLevels:
                    IceScenePlayM();
                    break;
                case SceneTypes.Muted:
                    MutedScenePlayM();
                    break;
                case SceneTypes.Normal:
                    NormalPlayM();
                    break;
                case SceneTypes.SoloFight:
                    NormalPlayM();
                    break;
                case SceneTypes.DualTrack:
                    DualPlayM();
                    break;
                case SceneTypes.LowerNormal:
                    NormalPlayM();
                    break;
                case SceneTypes.Starting:
                    switch (TargetType) {
                        case SceneTypes.Action:
                            NormalPlayM();
                            break;
                        case SceneTypes.IceLevels:
                            IceScenePlayM();
                            break;
                        case SceneTypes.Muted:
                            MutedScenePlayM();
                            break;
                        case SceneTypes.Normal:
                            NormalPlayM();
                            break;
                        case SceneTypes.SoloFight:
                            NormalPlayM();
                            break;
                        case SceneTypes.DualTrack:
                            DualPlayM();
                            break;
                        case SceneTypes.LowerNormal:
                            NormalPlayM();
                            break;
                    }
                    break;
            }
            // Set even when no case matched, so the choice is not retried until something clears
            // Setted.
            Setted = true;
        }
    }

    /// <summary>
    /// Start routine for Muted scenes. If the main clip's name equals the stored "PastSong", all
    /// sources start at sample 0 with the main track at MuscVol. Otherwise they start silent, with
    /// the main and fight tracks delayed 0.1 s behind the beat layer and reverb zones not bypassed.
    /// The Muted mix then ramps the main and fight volumes toward zero.
    /// </summary>
    private void MutedScenePlayM() {
        if (audio.clip.name == PlayerPrefs.GetString("PastSong")) {
            int Delayer = 0;
            audio.volume = MuscVol;
            BattleSoul.volume = 0;
            audio.Play();
            audio.timeSamples = Delayer;
            BeatSoul.Play();
            BeatSoul.timeSamples = Delayer;
            BeatSoul.time -= BeatDealy;
            BattleSoul.Play();
            BattleSoul.timeSamples = Delayer;
            audio.loop = true;
            BeatSoul.loop = true;
            BattleSoul.loop = true;
            audio.bypassReverbZones = true;
            BeatSoul.bypassReverbZones = true;
            BattleSoul.bypassReverbZones = true;
        }
        else {
            audio.volume = 0;
            BattleSoul.volume = 0;
            audio.PlayDelayed(BeatDealy);
            BeatSoul.Play();
            BattleSoul.PlayDelayed(BeatDealy);
            audio.loop = true;
            BeatSoul.loop = true;
            BattleSoul.loop = true;
            audio.bypassReverbZones = false;
            BeatSoul.bypassReverbZones = false;
            BattleSoul.bypassReverbZones = false;
        }
    }

    /// <summary>
    /// Start routine for IceLevels. Instead of the main clip's name, it checks the stored
    /// "PastSong" against two fixed names, and on a match resumes every source at the stored
    /// "PastSongTime" sample. Otherwise it takes the same silent, delayed start as the other
    /// routines.
    /// </summary>
    private void IceScenePlayM() {
        string CurSong = PlayerPrefs.GetString("PastSong");
        if (CurSong == "11- A Twinkle in the Cold - main" || CurSong == "13- A Twinkle in the Fire - main") {
            // A missing "PastSongTime" key gives 0, which restarts at the beginning.
            int Delayer = PlayerPrefs.GetInt("PastSongTime");
            audio.volume = MuscVol;
            BattleSoul.volume = 0;
            audio.Play();
            audio.timeSamples = Delayer;
            BattleSoul.Play();
            BattleSoul.timeSamples = Delayer;
            BeatSoul.Play();
            BeatSoul.timeSamples = Delayer;
            BeatSoul.time -= BeatDealy;
            audio.loop = true;
            BeatSoul.loop = true;
            BattleSoul.loop = true;
            audio.bypassReverbZones = true;
            BeatSoul.bypassReverbZones = true;
            BattleSoul.bypassReverbZones = true;
        }
        else {
            audio.volume = 0;
            BattleSoul.volume = 0;
            audio.PlayDelayed(BeatDealy);
            BeatSoul.Play();
            BattleSoul.PlayDelayed(BeatDealy);
            audio.loop = true;
            BeatSoul.loop = true;
            BattleSoul.loop = true;
            audio.bypassReverbZones = false;
            BeatSoul.bypassReverbZones = false;
            BattleSoul.bypassReverbZones = false;
        }
    }

    /// <summary>
    /// Start routine for Normal, LowerNormal, Action and SoloFight scenes. When the main clip's
    /// name matches the stored "PastSong", all sources resume at the stored "PastSongTime" sample,
    /// with the main track immediately at MuscVol. Otherwise everything begins silent and ramps up
    /// through StatesVolControlM.
    /// </summary>
    private void NormalPlayM() {
        if (audio.clip.name == PlayerPrefs.GetString("PastSong")) {
            int Delayer = PlayerPrefs.GetInt("PastSongTime");
            audio.volume = MuscVol;
            BattleSoul.volume = 0;
            audio.Play();
            audio.timeSamples = Delayer;
            BeatSoul.Play();
            BeatSoul.timeSamples = Delayer;
            // Keeps the beat layer 0.1 s behind the resumed position, as in the StartAt methods.
            BeatSoul.time -= BeatDealy;
            BattleSoul.Play();
            BattleSoul.timeSamples = Delayer;
            audio.loop = true;
            BeatSoul.loop = true;
            BattleSoul.loop = true;
            audio.bypassReverbZones = true;
            BeatSoul.bypassReverbZones = true;
            BattleSoul.bypassReverbZones = true;
        }
        else {
            audio.volume = 0;
            BattleSoul.volume = 0;
            // PlayDelayed(0.1) holds back the main and fight tracks while BeatSoul starts
            // immediately, so the beat layer begins 0.1 s before them.
            audio.PlayDelayed(BeatDealy);
            BeatSoul.Play();
            BattleSoul.PlayDelayed(BeatDealy);
            audio.loop = true;
            BeatSoul.loop = true;
            BattleSoul.loop = true;
            audio.bypassReverbZones = false;
            BeatSoul.bypassReverbZones = false;
            BattleSoul.bypassReverbZones = false;
        }
    }

    /// <summary>
    /// Start routine for DualTrack. A match on either the main clip or DualSoul's clip counts as
    /// resuming the stored song, and on resume both main layers start at MuscVol.
    /// </summary>
    private void DualPlayM() {
        if (audio.clip.name == PlayerPrefs.GetString("PastSong") || DualSoul.clip.name == PlayerPrefs.GetString("PastSong")) {
            int Delayer = PlayerPrefs.GetInt("PastSongTime");
            audio.volume = MuscVol;
            DualSoul.volume = MuscVol;
            BattleSoul.volume = 0;
            audio.Play();
            audio.timeSamples = Delayer;
            BeatSoul.Play();
            BeatSoul.timeSamples = Delayer;
            BeatSoul.time -= BeatDealy;
            BattleSoul.Play();
            BattleSoul.timeSamples = Delayer;
            DualSoul.Play();
            // DualSoul copies the main track's position after both have started, so the two layers
            // play from the same sample.
            DualSoul.timeSamples = audio.timeSamples;
            audio.loop = true;
            BeatSoul.loop = true;
            BattleSoul.loop = true;
            DualSoul.loop = true;
            audio.bypassReverbZones = true;
            BeatSoul.bypassReverbZones = true;
            BattleSoul.bypassReverbZones = true;
            DualSoul.bypassReverbZones = true;
        }
        else {
            audio.volume = 0;
            DualSoul.volume = 0;
            BattleSoul.volume = 0;
            audio.PlayDelayed(BeatDealy);
            BeatSoul.Play();
            BattleSoul.PlayDelayed(BeatDealy);
            DualSoul.PlayDelayed(BeatDealy);
            DualSoul.timeSamples = audio.timeSamples;
            audio.loop = true;
            BeatSoul.loop = true;
            BattleSoul.loop = true;
            DualSoul.loop = true;
            audio.bypassReverbZones = false;
            BeatSoul.bypassReverbZones = false;
            BattleSoul.bypassReverbZones = false;
            DualSoul.bypassReverbZones = false;
        }
    }

    /// <summary>
    /// Moves ToMod one IncrVoler step toward TargetVal and returns it; within 0.005 of the target
    /// it snaps exactly. Example: 0.300 toward 0.2205 gives 0.295, and 0.223 toward 0.2205 gives
    /// 0.2205. Because the step and the snap window are both 0.005, the branches cover every value;
    /// a larger step would leave values between the window and the step unchanged.
    /// </summary>
    private float MakeVolVal(float ToMod, float TargetVal) {
        if (ToMod >= TargetVal - 0.005f && ToMod <= TargetVal + 0.005f) {
            ToMod = TargetVal;
        }
        else if (ToMod < TargetVal - IncrVoler) {
            ToMod += IncrVoler;
        }
        else if (ToMod > TargetVal + IncrVoler) {
            ToMod -= IncrVoler;
        }
        return ToMod;
    }
}
