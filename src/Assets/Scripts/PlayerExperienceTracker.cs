/*
 * Tracks player experience and runs the level-up sequence as a state machine. Idle notices a full
 * bar when not fighting, keeps the overflow and freezes the player into FullAndReady. Otherwise it
 * plays a victory sound on experience gains and fades out level-up audio. FullAndReady waits for a
 * grounded, unhindered player, then hides the HUD, mutes music and enters IntroMaking. That state
 * plays the start clip until the camera's BurstFilterManagerScr reaches Holding, then spawns
 * LevelUpPrefab and moves to Selecting. OuttroMaking applies the overflow, raises RequiredEXP,
 * restores music and returns to Idle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerExperienceTracker : MonoBehaviour {
    public enum Staters {
        Idle, FullAndReady, IntroMaking, Selecting, OuttroMaking
    }
    public Component LevelUpPrefab;
    private float MaxTimeHolder;
    public bool Retained;
    //*EXPERIENCE VALUES*\\
    public int TotalEXP;      //TOTAL AMOUNT OF PLAYER EXP
    public int LevelEXP;      //CURRENT PLAYER LEVEL EXPERIENCE
    private int CompareEXP;  //COMPARES IF ONN OR OFF.
    public int RequiredEXP;   //EXP UNTIL REACHING NEXT LEVEL
    public float RisingLevelFraction; //THE FRACTION TO MULTIPLY TO AQUIRE NEW REQUIERD EXP TO LEVEL
    //*LEVELS**\\
    public int PlayerLevel;    //LEVEL OF PLAYER
    private int AccExp;        //ACCUMULATED
    public int LevelAttackRise; //AMOUNT OF ATTACK GROWTH
    public int LevelHealthRise; //AMOUNT OF HEALTH GROWTH
    private bool AttackRises;  //DETERMINING WHETHER ATTACK IS DOUBLED
    private bool CanUpgrade;
    //*AUDIOS*\\
    public AudioSource Sourcer;
    public AudioClip VictorySound;
    public AudioClip LevelUpLoopStartSound, LevelUpLoopSound;
    //*MANAGEMENT*\\
    private Explore_Movement Attacker;
    private PlayerHeatlhScript Lifer;
    private tk2dSpriteAnimator Animalia;
    public GameObject OverHeadSprite;
    private bool LevelUpper;
    public string LevelAnimL, LevelAnimR;
    private MusicBoxScript.SceneTypes ScenerHolder;
    public ParticleSystem Particlest;
    public Staters CurrState = Staters.Idle;
    private bool StartedLooper;
    private bool VOlmer;

    void Start () {
        CanUpgrade = false;
	    Attacker = GetComponent<Explore_Movement>();
        Lifer = GetComponent<PlayerHeatlhScript>();
        Animalia = GetComponent<tk2dSpriteAnimator>();
        // Synced at start so existing experience does not trigger the victory sound.
        CompareEXP = LevelEXP;
	}

	void Update () {
        switch (CurrState) {
            case Staters.Idle:
                LevelControlFunction();
                break;
            case Staters.FullAndReady:
                FullAndReadyM();
                break;
            case Staters.IntroMaking:
                IntroMakingM();
                break;
            case Staters.Selecting:
                SelectingM();
                break;
            case Staters.OuttroMaking:
                OuttroMakingM();
                break;
        }
	}

    private void SelectingM() {
        CheckIfIntroFinishedM();
        // Waits for the current level animation to finish before replaying it for the facing
        // direction, and keeps the player in Other meanwhile.
        if (!Animalia.IsPlaying(LevelAnimL) && !Animalia.IsPlaying(LevelAnimR)) {
            if (Attacker.Over_State != Explore_Movement.Player_States.Other) {
                Attacker.Over_State = Explore_Movement.Player_States.Other;
            }
            if (Attacker.right) {
                Animalia.Play(LevelAnimR);
            }
            if (Attacker.left) {
                Animalia.Play(LevelAnimL);
            }
        }
    }
    private void OuttroMakingM() {
        Attacker.Over_State = Explore_Movement.Player_States.Exploring;
        // Worked example: overflow AccExp 30 becomes LevelEXP, and RequiredEXP 100 with fraction
        // 1.5 becomes 150. If the overflow already meets the new requirement, Idle starts another
        // level-up on the next frame.
        LevelEXP = AccExp;
        CompareEXP = LevelEXP;
        RequiredEXP = Mathf.RoundToInt(RequiredEXP * RisingLevelFraction);
        MusicBoxScript MusicBox = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
        MusicBox.SceneType = ScenerHolder;
        CurrState = Staters.Idle;
    }

    private void IntroMakingM() {
        // Until the camera filter holds, the start clip plays once, using VOlmer set in Idle, and
        // the HUD is asked to fade each frame.
        if (GameObject.FindWithTag("MainCamera").GetComponent<BurstFilterManagerScr>().CurrState == BurstFilterManagerScr.Staters.Holding) {
            CheckIfIntroFinishedM();
            Particlest.Play();
            if (Attacker.right) {
                Animalia.Play(LevelAnimR);
            }
            if (Attacker.left) {
                Animalia.Play(LevelAnimL);
            }
            ObjectPool.Spawn<Component>(LevelUpPrefab);
            CurrState = Staters.Selecting;
        }
        else {
            if (VOlmer) {
                GetComponent<MultiVolumeSetter>().enabled = false;
                Sourcer.bypassEffects = true;
                Sourcer.bypassListenerEffects = true;
                Sourcer.bypassReverbZones = true;
                StartedLooper = false;
                // CheckIfIntroFinishedM swaps to the looping clip after this time, exactly once,
                // as guarded by StartedLooper.
                MaxTimeHolder = Time.time + LevelUpLoopStartSound.length;
                Sourcer.PlayOneShot(LevelUpLoopStartSound);
                VOlmer = false;
            }
            GetComponent<HudAlphaManager>().MakeDispM();
        }
    }

    private void CheckIfIntroFinishedM() {
        if (Time.time > MaxTimeHolder && !StartedLooper) {
            Sourcer.clip = LevelUpLoopSound;
            Sourcer.Play();
            Sourcer.loop = true;
            // Set again so that, back in Idle, the looping clip is faded out and stopped.
            VOlmer = true;
            StartedLooper = true;
        }
    }

    private void FullAndReadyM() {
        GameObject MainCam = GameObject.FindWithTag("MainCamera");
        // The && pairs bind before the ||, so either condition passes: exploring and grounded, or
        // interacting with ground below. Idle sets Interacting, which makes the second case the
        // usual one.
        if (Attacker.Over_State == Explore_Movement.Player_States.Exploring && Attacker.Exp_State == Explore_Movement.Exploring_States.Grounded ||
            Attacker.Over_State == Explore_Movement.Player_States.Interacting && Attacker.GroundBelow) {
            if (!MainCam.GetComponent<CombatEnderEffectScr>().enabled) {
                // Passes when no platform is touched or the touched one has no
                // MovingPlatformScript.
                if (!Attacker.TouchedPlatform || !Attacker.TouchedPlatform.GetComponent<MovingPlatformScript>()) {
                    if (!Retained && (MainCam.GetComponent<Character_Follow>().MaxTime < Time.time)) {
                        Attacker.Battle_HUD.SetActive(false);
                        GetComponent<PlayerHeatlhScript>().CurrStatus = PlayerHeatlhScript.Statuses.Normal;
                        Attacker.Over_State = Explore_Movement.Player_States.Other;
                        Attacker.Trackingtong.MakeInteractFollow(false);
                        if (Attacker.left) {
                            GetComponent<tk2dSpriteAnimator>().Play(Attacker.Anims[0].Text);
                        }
                        else {
                            GetComponent<tk2dSpriteAnimator>().Play(Attacker.Anims[1].Text);
                        }
                        Attacker.MovementVector = Vector3.zero;
                        rigidbody.velocity = Vector3.zero;
                        GetComponent<HudAlphaManager>().MakeDispM();
                        MusicBoxScript MusicBox = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
                        // The current music scene type is saved so OuttroMakingM can restore it.
                        ScenerHolder = MusicBox.SceneType;
                        MusicBox.SceneType = MusicBoxScript.SceneTypes.Muted;
                        CurrState = Staters.IntroMaking;
                    }
                }
            }
        }
    }
    private IEnumerator Explorer() {
        yield return new WaitForSeconds(1.2F);
        Attacker.Over_State = Explore_Movement.Player_States.Exploring;
    }
	/////*MAIN CONTROLLER LEVELING FUNCTION*/////
    private void LevelControlFunction() {
        // Level-ups stop at level 99.
        if (PlayerLevel < 99) {
            if (LevelEXP >= RequiredEXP && Attacker.Over_State != Explore_Movement.Player_States.Fighting) {
                if (!Retained) {
                    // Worked example: LevelEXP 130 with RequiredEXP 100 keeps 30 in AccExp and
                    // clamps the bar at 100.
                    AccExp = LevelEXP - RequiredEXP;
                    LevelEXP = RequiredEXP;
                    if (!CanUpgrade) {
                        // The prefab pool is created only before the first level-up.
                        ObjectPool.CreatePool<Component>(LevelUpPrefab);
                        CanUpgrade = true;
                    }
                    VOlmer = true;
                    Attacker.Over_State = Explore_Movement.Player_States.Interacting;
                    Attacker.Trackingtong.MakeInteractFollow(true);
                    GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>().StopTheShakeM();
                    CurrState = Staters.FullAndReady;
                }
            }
            else {
                #region Victory
                // Any experience change outside a level-up plays VictorySound once, unless
                // Retained. Either way CompareEXP is resynced.
                if (CompareEXP != LevelEXP) {
                    if (!Retained) {
                        Sourcer.bypassEffects = true;
                        Sourcer.bypassListenerEffects = true;
                        Sourcer.bypassReverbZones = true;
                        Sourcer.PlayOneShot(VictorySound);
                    }
                    CompareEXP = LevelEXP;
                }
                else {
                    // The bypass flags are restored after the sound ends; bypassReverbZones marks
                    // that they are still set.
                    if (!Sourcer.isPlaying && Sourcer.bypassReverbZones) {
                        Sourcer.bypassEffects = false;
                        Sourcer.bypassListenerEffects = false;
                        Sourcer.bypassReverbZones = false;
                    }
                }
                #endregion
                if (VOlmer) {
                    if (Sourcer.volume > 0.005F) {
                        // Each frame removes 3.5 percent of the volume, so 0.1 becomes 0.0965.
                        // Below 0.005 the volume is reset to 0.1 times SFXVolume, the clip is
                        // stopped and cleared, and MultiVolumeSetter is re-enabled.
                        Sourcer.volume = Mathf.Lerp(Sourcer.volume, 0.0F, 0.035F);
                    }
                    else {
                        if (Sourcer.volume != 0.1F * PlayerPrefs.GetFloat("SFXVolume")) {
                            Sourcer.volume = 0.1F * PlayerPrefs.GetFloat("SFXVolume");
                        }
                        Sourcer.loop = false;
                        Sourcer.Stop();
                        Sourcer.clip = null;
                        GetComponent<MultiVolumeSetter>().enabled = true;
                        VOlmer = false;
                    }
                }
            }
    }
}
}
