/*
 * Runs a boss encounter as a per-frame state machine. The player entering this trigger moves it
 * from Waiting to FirstTalk, where the intro dialog plays and the camera target changes with the
 * dialog index. When that dialog closes it moves to Figting, which walls the arena and turns off
 * the platforms. Once the boss's script is disabled and its HP is at zero, it moves to SecondTalk,
 * which plays the defeat dialog and floats the boss upward. Done waits for the dialog to close,
 * then restores the platforms and the camera values saved on entry, and writes the PrefOnDefeat
 * entries to PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GrayKidFightManager : MonoBehaviour {

    public GameObject CamerAnchorObjt;
    public GameObject GrayKid;
    /// <summary>
    /// Name of the tk2d animation played on the boss when its defeat is detected.
    /// </summary>
    public string GrayKneeAnim;
    public GameObject TitleObjt;
    /// <summary>
    /// Set on the first Figting frame, so the player is handed back to Exploring and the boss set
    /// to Moving only once.
    /// </summary>
    private bool TalkedOnce;
    /// <summary>
    /// Guards SecondTalk so that the rise coroutine is started only once, even though the matching
    /// dialog index persists across frames.
    /// </summary>
    private bool TalkedTwice;
    private GrayKidFightScript GrayKidScript;
    private BossHealthPointsScript GrayKidHealth;
    private DialogScript Dialogger;
    private Character_Follow CameraMan;
    /// <summary>
    /// Indices in use: 0 is a camera anchor placed between boss and player, 1 is activated with the
    /// boss and turned off in Done, 2 is the camera target used with TrullasZoom, and 3 and 4 are
    /// activated during the intro.
    /// </summary>
    public GameObject[] FollowingOthers;
    /// <summary>
    /// While true, OverControlMethod moves the boss up every frame at GrayKidScript.Values[6] units
    /// per second. GrayKidDisper clears it after 4 seconds.
    /// </summary>
    private bool Upping;

    public enum GrayManagerStates
    {
        Waiting, Figting, Done, FirstTalk, SecondTalk
    }
    public GrayManagerStates CurrManage;

    public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
    public List<PrefsBuilderScript> PrefOnDefeat = new List<PrefsBuilderScript>();

    public GameObject[] Platforms;
    public PlatformScript[] PlatformScripts;
    /// <summary>
    /// Filled in Start, parallel to Platforms. Element 3 doubles as the "platforms on" flag, so at
    /// least four platforms are required.
    /// </summary>
    public BoxCollider[] PlatformsColls;
    public GameObject NoEscapeCubes;

    /// <summary>
    /// Three dialog indices at which the intro moves the camera, checked in order [0], [1], [2].
    /// </summary>
    public int[] FollowDialogNumbers;
    public float TrullasZoom;
    public float CloseUpZoom;
    public float CloseUpHeigh;
    /// <summary>
    /// Camera MinY saved on entry, while the clamp is lifted, and restored in Done.
    /// </summary>
    private float NormalY;
    private float NormalZoom;

    private Explore_Movement PlayerExp;

    /// <summary>
    /// Dialog indices for the defeat talk: [0] starts the boss rising, [1] frames
    /// FollowingOthers[2], [2] returns to the player and enters Done.
    /// </summary>
    public int[] EndDialogNumbers;
    public GameObject[] LosTerrybles;

    /// <summary>
    /// X position the boss is pinned to until the fight starts.
    /// </summary>
    private float GrayHoldX;

    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    void OnTriggerEnter(Collider Detektor)
    {

        // Fires only for the player while Waiting, and the collider is disabled below, so the
        // encounter starts once.
        if (Detektor.gameObject.tag == "Player"&&CurrManage==GrayManagerStates.Waiting)
        {
            PlayerExp = Detektor.gameObject.GetComponent<Explore_Movement>();
            PlayerExp.Over_State = Explore_Movement.Player_States.Interacting;
            PlayerExp.gameObject.GetComponent<PlayerExperienceTracker>().Retained = true;

            // Puts the anchor at the midpoint, e.g. boss x=10 and player x=4 give x=7.
            FollowingOthers[0].transform.position = Vector3.Lerp(GrayKid.transform.position, PlayerExp.gameObject.transform.position, 0.5f);
            CameraMan.OtherToFollow = FollowingOthers[0];
            NormalY = CameraMan.MinY;
            // Lifts the camera's lower clamp so it can follow the anchor anywhere.
            CameraMan.MinY = -99999;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

            Dialogger.enabled = true;
            collider.enabled = false;
            CurrManage = GrayManagerStates.FirstTalk;
            

        }
    }

	// Use this for initialization
	void Start () {
        Upping = false;
        CurrManage = GrayManagerStates.Waiting;
        GrayKidScript = GrayKid.GetComponent<GrayKidFightScript>();
        GrayKidHealth = GrayKid.GetComponent<BossHealthPointsScript>();
        // The boss stays Inactive until the intro dialog closes.
        GrayKidScript.CurrMode = GrayKidFightScript.AttackModes.Inactive;
        Dialogger = this.GetComponent<DialogScript>();
        // Loads the intro dialog set. Dialogs[1] is loaded on defeat.
        Dialogger.Dialogs = Dialogs[0].Dialogs;
        Dialogger.CombatDialog = false;
        TalkedOnce = false;
        // Needs an object tagged MainCamera that carries a Character_Follow.
        CameraMan = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
        NormalZoom = CameraMan.Explore_Distance;
	    CameraMan.OtherDistance = CloseUpZoom;

        // Writes into PlatformsColls and PlatformScripts by index, so both arrays must already be
        // sized at least Platforms.Length in the Inspector.
        if (Platforms.Length > 0)
        {

            for (int PlatDaddy = 0; PlatDaddy < Platforms.Length; PlatDaddy++)
            {
                
                    PlatformsColls[PlatDaddy] = Platforms[PlatDaddy].GetComponent<BoxCollider>();
                    PlatformScripts[PlatDaddy] = Platforms[PlatDaddy].GetComponent<PlatformScript>();
                
            }
        }
	}
	
	// Update is called once per frame
	void Update () {
        OverControlMethod();
	}



    void OverControlMethod()
    {
        switch (CurrManage)
        {
            case GrayManagerStates.Waiting:
                WaitingMethod();
                break;
            case GrayManagerStates.FirstTalk:
                FirstTalkMethod();
                break;
            case GrayManagerStates.Figting:
                FightingMethod();
                break;
            case GrayManagerStates.SecondTalk:
                SecondTalkMethod();
                // The scene is set to Muted every frame during SecondTalk and Done.
                Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
                break;
            case GrayManagerStates.Done:
                Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
                DoneMethod();
                break;
                
        }
        // Runs after the state method whatever the state, so the rise continues once it is
        // started.
        if (Upping)
        {
            GrayKid.transform.Translate(Vector3.up * GrayKidScript.Values[6].ParamValue * Time.deltaTime);
        }

    }

    void WaitingMethod()
    {
        // On the first Waiting frame the boss is still inactive: record its x and activate it. On
        // later frames, snap it back to that x.
        if (!GrayKid.activeInHierarchy)
        {

            GrayHoldX = GrayKid.transform.position.x;
            FollowingOthers[1].SetActive(true);
            GrayKid.SetActive(true);
            
        }
        else
        {
            GrayKid.transform.position = new Vector3(GrayHoldX,GrayKid.transform.position.y,GrayKid.transform.position.z);
        }
        // Clears horizontal velocity so physics cannot slide the boss before the fight. Vertical
        // motion (falling) is kept.
        GrayKid.rigidbody.velocity = new Vector3(0,GrayKid.rigidbody.velocity.y,GrayKid.rigidbody.velocity.z);
    }

    void FirstTalkMethod()
    {
        GrayKid.transform.position = new Vector3(GrayHoldX, GrayKid.transform.position.y, GrayKid.transform.position.z);
        GrayKid.rigidbody.velocity = new Vector3(0, GrayKid.rigidbody.velocity.y, GrayKid.rigidbody.velocity.z);

        // A dialog index matching none of the three leaves the camera on its last target.
        if (Dialogger.CurrentDialog == FollowDialogNumbers[0])
        {
            CameraMan.OtherDistance = NormalZoom;
            CameraMan.OtherToFollow = FollowingOthers[1];
        }
        else if (Dialogger.CurrentDialog == FollowDialogNumbers[1])
        {
            FollowingOthers[3].SetActive(true);
            FollowingOthers[4].SetActive(true);
            CameraMan.OtherDistance = TrullasZoom;
            CameraMan.OtherToFollow = FollowingOthers[2];
        }
        else if (Dialogger.CurrentDialog == FollowDialogNumbers[2])
        {
            CameraMan.OtherDistance = CloseUpZoom;
            CameraMan.OtherToFollow = FollowingOthers[0];
        }
        // The intro dialog has ended once its DialogScript is disabled. The boss's health GUI,
        // title, and idle mode are turned on, and then the state switches to Figting.
        if (!Dialogger.enabled)
        {
            GrayKid.GetComponent<AlexandriaHealthGuiScr>().enabled = true;
            TitleObjt.SetActive(true);
            GrayKidScript.CurrMode = GrayKidFightScript.AttackModes.Idling;
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

            foreach (GameObject LosTesry in LosTerrybles)
            {
                LosTesry.SetActive(true);
            }
            CurrManage = GrayManagerStates.Figting;
        }
    }

    void FightingMethod()
    {
        // NoEscapeCubes doubles as a first-frame flag: the walls and the music box are enabled
        // only once.
        if (!NoEscapeCubes.activeInHierarchy)
        {
            NoEscapeCubes.SetActive(true);
            GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>().enabled = true;
        }
        // Disables every platform's script and collider once. Collider 3 being off marks that this
        // has been done.
        if (PlatformsColls[3].enabled)
        {
            for (int PlatDaddy = 0; PlatDaddy < Platforms.Length; PlatDaddy++)
            {
                
                    PlatformScripts[PlatDaddy].enabled = false;
                    PlatformsColls[PlatDaddy].enabled = false;
                
            }
        }
        // Player control is handed back only at this point, even though Dialogger closed in
        // FirstTalk.
        if (GrayKidScript.CurrMode != GrayKidFightScript.AttackModes.Moving&&!TalkedOnce)
        {
            TalkedOnce = true;
            PlayerExp.Over_State = Explore_Movement.Player_States.Exploring;
            GrayKidScript.CurrMode = GrayKidFightScript.AttackModes.Moving;
        }

        // Defeat requires both the boss's script to be disabled and its HP to be at or below zero.
        // Either alone keeps the fight running.
        if (!GrayKidScript.enabled && GrayKidHealth.CurrentHp <= 0)
        {
            GrayKid.GetComponent<tk2dSpriteAnimator>().Play(GrayKneeAnim);
            Dialogger.Dialogs = Dialogs[1].Dialogs;
            Dialogger.CombatDialog = false;
            FollowingOthers[0].transform.position = Vector3.Lerp(GrayKid.transform.position, PlayerExp.gameObject.transform.position, 0.5f);
            // Raises the defeat-talk anchor 0.155 units above the midpoint.
            FollowingOthers[0].transform.position += Vector3.up * 0.155f;
            CameraMan.OtherToFollow = FollowingOthers[0];
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

            Dialogger.enabled = true;

            foreach (GameObject LosTesry in LosTerrybles)
            {
                LosTesry.SetActive(false);
            }

            // Set so the camera ignores its clamps during the defeat talk. Cleared in Done.
            CameraMan.IgnoreClampers = true;
            CurrManage = GrayManagerStates.SecondTalk;
        }
    }

    void SecondTalkMethod()
    {
        // Keeps the player locked in Interacting for the whole defeat dialog.
        if (PlayerExp.Over_State != Explore_Movement.Player_States.Interacting)
        {
            PlayerExp.Over_State = Explore_Movement.Player_States.Interacting;
        }
                
        if (Dialogger.CurrentDialog == EndDialogNumbers[0])
        {
            if (!TalkedTwice)
            {
                // From here the boss rises for 4 seconds. For example, Values[6]=0.5 lifts it
                // about 2 units.
                TalkedTwice = true;
            Upping = true;
            StartCoroutine(GrayKidDisper());
            }
        }
        else if (Dialogger.CurrentDialog == EndDialogNumbers[1])
        {
            CameraMan.OtherDistance = TrullasZoom;
            CameraMan.OtherToFollow = FollowingOthers[2];
        }
        else if (Dialogger.CurrentDialog == EndDialogNumbers[2])
        {
            CameraMan.OtherDistance = NormalZoom;
            CameraMan.OtherToFollow = PlayerExp.gameObject;
            // Done takes over when the last end dialog index is reached. DoneMethod then waits for
            // the dialog to close.
            CurrManage = GrayManagerStates.Done;
        }      
    }

    void DoneMethod()
    {
        if (!Dialogger.enabled)
        {
            // NoEscapeCubes still being active means this block has not yet run. Turning the cubes
            // off makes it one-shot.
            if (NoEscapeCubes.activeInHierarchy)
            {
                Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Muted);
                PlayerExp.Over_State = Explore_Movement.Player_States.Exploring;
                StartCoroutine(LetLevelUp());
                NoEscapeCubes.SetActive(false);
               

                
            }
            // Re-enables all platforms, undoing FightingMethod. Collider 3 being on again stops
            // repeats.
            if (!PlatformsColls[3].enabled)
            {
                for (int PlatDaddy = 0; PlatDaddy < Platforms.Length; PlatDaddy++)
                {
                   
                        PlatformScripts[PlatDaddy].enabled = true;
                        PlatformsColls[PlatDaddy].enabled = true;
                    
                }
            }
            // These lines repeat every frame while Done and the dialog is closed, rewriting the
            // camera state and the PlayerPrefs values each time.
            CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
            FollowingOthers[1].SetActive(false);
            for (int PrefCount = 0; PrefCount < PrefOnDefeat.Count; PrefCount++)
            {
                PlayerPrefs.SetInt(PrefOnDefeat[PrefCount].PrefName, PrefOnDefeat[PrefCount].PrefValue);
            }
            CameraMan.IgnoreClampers = false;
            CameraMan.MinY = NormalY;
            
        }
        
    }

    /// <summary>
    /// Keeps PlayerExperienceTracker.Retained true, as set on entry, for 3 more seconds after the
    /// walls drop.
    /// </summary>
    IEnumerator LetLevelUp()
    {
        yield return new WaitForSeconds(3);
        PlayerExp.gameObject.GetComponent<PlayerExperienceTracker>().Retained = false;
    }

    /// <summary>
    /// Starts the boss's Anims[7] animation unless it is already playing, then ends the upward
    /// drift set by Upping after 4 seconds.
    /// </summary>
    IEnumerator GrayKidDisper()
    {
        if (!GrayKid.GetComponent<tk2dSpriteAnimator>().IsPlaying(GrayKidScript.Anims[7].Text))
            GrayKid.GetComponent<tk2dSpriteAnimator>().Play(GrayKidScript.Anims[7].Text);
        yield return new WaitForSeconds(4);
        Upping = false;
    }
}
