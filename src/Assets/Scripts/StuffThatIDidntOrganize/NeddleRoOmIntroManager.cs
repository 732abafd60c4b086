/*
 * Runs a scripted scene as a per-frame state machine. Update hands each frame to UberM, which runs
 * the handler for CurrState, and handlers advance CurrState directly or through timed coroutines.
 * The scene opens with a character walking left to a stopping x, where the player can talk to it.
 * Pressing the interact input there starts a chain of dialogs, character moves, cage and princess
 * animations and screen fades that ends by loading another level. Shared state lives in the
 * inspector lists: Vals holds tuning numbers, Boolers holds one-shot latches so per-frame handlers
 * start sounds and coroutines only once, and GuiColorer.a is the alpha of a full-screen overlay
 * whose fades hide object swaps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class NeddleRoOmIntroManager : MonoBehaviour {

    public GameObject PlayerS;
    /// <summary>
    /// Components cached in Awake from the serialized objects; later code uses them without null
    /// checks, so each object must carry the matching component.
    /// </summary>
    Explore_Movement Explorer;
    tk2dSpriteAnimator PAmminator;
    public GameObject TheAminowana;
    PlayerDetektorScript AminoDetect;
    DialogScript AminoDialogger;
    tk2dSpriteAnimator AminoAmminator;
    public GameObject Cage;
    tk2dSpriteAnimator CageAmminator;
    public GameObject Princess;
    tk2dSpriteAnimator PrincessAmminator;
    /// <summary>
    /// Index into AminoDialogs for the next pre-intro talk; IdlePressM advances it but stops at the
    /// last entry, so repeated talks replay the final dialog set.
    /// </summary>
    int AminoCounter;

    /// <summary>
    /// States run in declared order, except that TalkingAmino loops back to AwaitingAmino; each
    /// handler either changes CurrState itself or starts a coroutine that changes it later.
    /// </summary>
    public enum ManagerStates { AwaitingAmino, TalkingAmino, AminoAtPos, StartTalk, StartTrans, HiddenTalk, HiddenTrans, CageTalk, CageTrans1, CageTrans2, KillerTalk, KillerTrans1, 
                                KillerTrans2, EmptyTalk, EmptyTrans1, EmptyTrans2, SittingTalk, FinalFade }
    public GameObject HiddenLord;
    public GameObject CageLord;
    public GameObject KillerLord;
    public GameObject SittingLord;

    public GameObject GreenStone;
    public GameObject BlueStone;
    public GameObject RedStone;

    DialogScript Dialogger;
    public Texture2D Filter;
    /// <summary>
    /// Only its alpha changes: 1 means the Filter texture covers the whole screen and 0 means it is
    /// invisible.
    /// </summary>
    Color GuiColorer = Color.white;

    /// <summary>
    /// Defaults to AwaitingAmino, the first enum value; because the field is public, a serialized
    /// value can start the scene in another state.
    /// </summary>
    public ManagerStates CurrState;
    /// <summary>
    /// Tuning numbers read by index, each index with one meaning across methods: for example, 10 is
    /// the per-frame fade step, 13 and 14 bound the player's x window and 4 is the lords' move
    /// speed. Index 18 is read, so the list needs at least 19 entries.
    /// </summary>
    public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
    /// <summary>
    /// One-shot latches with indices up to 18, so at least 19 entries. Nothing here resets them, so
    /// each guarded sound or coroutine fires once per scene load, and reusing an index for two
    /// guards would suppress the second.
    /// </summary>
    public List<BoolsBuilder> Boolers = new List<BoolsBuilder>();
    /// <summary>
    /// Targets: 0 is where HiddenLord rises to, 1 is where it descends to and 2 is where CageLord
    /// rises to. The z values of 0 and 2 are also forced onto those lords every frame in UberM.
    /// </summary>
    public List<Vector3> HiddersPos = new List<Vector3>();
    /// <summary>
    /// AminoDialogs feeds the pre-intro talks in turn and must not be empty; LordDialogs entries 0
    /// through 5 are the six lord conversations in story order.
    /// </summary>
    public List<DialogPrefChooserScript> AminoDialogs = new List<DialogPrefChooserScript>();
    public List<DialogPrefChooserScript> LordDialogs = new List<DialogPrefChooserScript>();

    public GameObject ConvAnchor;
    public Component FlashFab;
    /// <summary>
    /// Clips by index, at least 12 entries; clip 4 plays at the start of each of the three cover
    /// fades.
    /// </summary>
    public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
    public AudioClip MrStitchesTheme;

    /// <summary>
    /// All one-shot, looped, volume and music-type changes go through this helper.
    /// </summary>
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


    void Awake()
    {
        // The pool must exist before SittingTalkM spawns FlashFab from it.
        ObjectPool.CreatePool<Component>(FlashFab);
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PAmminator = PlayerS.GetComponent<tk2dSpriteAnimator>();
        AminoDetect = TheAminowana.GetComponent<PlayerDetektorScript>();
        AminoDialogger = TheAminowana.GetComponent<DialogScript>();
        AminoAmminator = TheAminowana.GetComponent<tk2dSpriteAnimator>();
        CageAmminator = Cage.GetComponent<tk2dSpriteAnimator>();
        PrincessAmminator = Princess.GetComponent<tk2dSpriteAnimator>();
        Dialogger = GetComponent<DialogScript>();
        // The scene starts fully covered, and the opening states fade the overlay out.
        GuiColorer.a = 1f;
        AminoCounter = 0;
    }

    void Update()
    {
        UberM();
    }

    void OnGUI()
    {
        // The overlay is drawn on every GUI pass, even at alpha 0; the fade states only change
        // GuiColorer.a.
        GUI.depth = 0;
        GUI.color = GuiColorer;
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Filter);
    }

    /// <summary>
    /// Runs one state handler per frame, then pins the z of both lords regardless of state.
    /// </summary>
    void UberM()
    {
        switch (CurrState)
        {
            case ManagerStates.AwaitingAmino:
                AwaitingAminoM();
                break;
            case ManagerStates.TalkingAmino:
                TalkingAminoM();
                break;
            case ManagerStates.AminoAtPos:
                AminoAtPosM();
                break;
            // From StartTalk on, every state first walks or holds the player in the x window and
            // then runs its own step.
            case ManagerStates.StartTalk:
                KeepPlayerInOther();
                StartTalkM();
                break;
            case ManagerStates.StartTrans:
                KeepPlayerInOther();
                StartTransM();
                break;
            case ManagerStates.HiddenTalk:
                KeepPlayerInOther();
                HiddenTalkM();
                break;
            case ManagerStates.HiddenTrans:
                KeepPlayerInOther();
                HiddenTransM();
                break;
            case ManagerStates.CageTalk:
                KeepPlayerInOther();
                CageTalkM();
                break;
            case ManagerStates.CageTrans1:
                KeepPlayerInOther();
                CageTrans1M();
                break;
            case ManagerStates.CageTrans2:
                KeepPlayerInOther();
                CageTrans2M();
                break;
            case ManagerStates.KillerTalk:
                KeepPlayerInOther();
                KillerTalkM();
                break;
            case ManagerStates.KillerTrans1:
                KeepPlayerInOther();
                KillerTrans1M();
                break;
            case ManagerStates.KillerTrans2:
                KeepPlayerInOther();
                KillerTrans2M();
                break;
            case ManagerStates.EmptyTalk:
                KeepPlayerInOther();
                EmptyTalkM();
                break;
            case ManagerStates.EmptyTrans1:
                KeepPlayerInOther();
                EmptyTrans1M();
                break;
            case ManagerStates.EmptyTrans2:
                KeepPlayerInOther();
                EmptyTrans2M();
                break;
            case ManagerStates.SittingTalk:
                KeepPlayerInOther();
                SittingTalkM();
                break;
            case ManagerStates.FinalFade:
                KeepPlayerInOther();
                FinalFadeM();
                break;
        }

        // This runs after the handler, so any z change made by Translate this frame, such as the z
        // component in HiddenTransM's moves, is undone in the same Update.
        HiddenLord.transform.position = new Vector3(HiddenLord.transform.position.x, HiddenLord.transform.position.y, HiddersPos[0].z);
        CageLord.transform.position = new Vector3(CageLord.transform.position.x, CageLord.transform.position.y, HiddersPos[2].z);

    }

    /// <summary>
    /// Covers the screen at a fifth of the normal fade step, then loads the hub level once alpha
    /// reaches 1. For example, with Vals[10] at 0.05 the step is 0.01, so a fade from 0 takes about
    /// 100 frames. The current alpha is also passed to the volume helper each frame.
    /// </summary>
    void FinalFadeM()
    {
        Trackingtong.LerpVolToZeroM(GuiColorer.a);
        if (GuiColorer.a < 1f) { GuiColorer.a += Vals[10].ParamValue * 0.2f; }

        else { Application.LoadLevel("Castle Main HUB"); }

    }

    /// <summary>
    /// While the last lord dialog runs, reaching dialog indices from round(Vals[16]) up to but not
    /// including round(Vals[17]) shows the three stones with a flash and a sound. From
    /// round(Vals[17]) on, the green stone's floating is swapped for its lerp. For example, with
    /// values 3 and 5 the stones appear on dialog 3 and the green stone starts moving on dialog 5.
    /// </summary>
    void SittingTalkM()
    {
        if (!Dialogger.enabled)
        {
            // The scene ends only after the dialog closes and GreenStone is inactive. This class
            // never deactivates it, so FinalFade waits until GreenStone is turned off elsewhere.
            if (!GreenStone.activeInHierarchy) { CurrState = ManagerStates.FinalFade; }
        }
        else
        {
            if (Dialogger.CurrentDialog >= Mathf.RoundToInt( Vals[16].ParamValue) && Dialogger.CurrentDialog < Mathf.RoundToInt(Vals[17].ParamValue))
            {
                // RedStone being active marks the stones as shown, so the flash and sound happen
                // once even though the range spans many frames.
                if (!RedStone.activeInHierarchy)
                {
                    ObjectPool.Spawn(FlashFab);
                    Trackingtong.PlayOneShotOnSecondary(AuClips[11].Clip);
                    GreenStone.SetActive(true);
                    BlueStone.SetActive(true);
                    RedStone.SetActive(true);
                }


            }
            // Checking the lerper's enabled flag makes the swap happen once.
            if (Dialogger.CurrentDialog >= Mathf.RoundToInt(Vals[17].ParamValue) && GreenStone.activeInHierarchy && !GreenStone.GetComponent<TransformLerperScr>().enabled) {
                GreenStone.GetComponent<ShieldFloatScript>().enabled = false;
                GreenStone.GetComponent<TransformLerperScr>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Uncovers the screen, then starts LordDialogs[5] with a looped clip on SittingLord and moves
    /// to SittingTalk. Alpha steps by Vals[10], so it can end slightly below 0, and the &gt; 0 test
    /// still ends the fade.
    /// </summary>
    void EmptyTrans2M()
    {
        if (GuiColorer.a > 0) { GuiColorer.a -= Vals[10].ParamValue; }
        else
        {
            Dialogger.Dialogs = LordDialogs[5].Dialogs;
            Dialogger.CurrentDialog = 0;
            Dialogger.enabled = true;
            Trackingtong.PlayLoopedOnSpecific(SittingLord.audio, AuClips[10].Clip);
            CurrState = ManagerStates.SittingTalk;
        }
    }

    /// <summary>
    /// Covers the screen with a one-time sound. While covered, it shows SittingLord and, once
    /// through Boolers[10], waits one second before uncovering. Repeating SetActive(true) on later
    /// covered frames has no further effect.
    /// </summary>
    void EmptyTrans1M()
    {
        if (GuiColorer.a < 1f) {
            GuiColorer.a += Vals[10].ParamValue;
            if (!Boolers[16].Booler) {
                Trackingtong.PlayOneShotOnSecondary(AuClips[4].Clip);
                Boolers[16].Booler = true;
            }
        }
        else
        {
            SittingLord.SetActive(true);

            if (!Boolers[10].Booler) {
                StartCoroutine(WaitToSwitch(ManagerStates.EmptyTrans2, 1f));
                Boolers[10].Booler = true;
            }
        }
    }

    void EmptyTalkM()
    {
        // The DialogScript turning itself off marks the end of LordDialogs[4].
        if (!Dialogger.enabled) { CurrState = ManagerStates.EmptyTrans1; }
    }

    /// <summary>
    /// Uses the same uncover-then-talk pattern as EmptyTrans2M, with LordDialogs[4] and no new
    /// looped clip.
    /// </summary>
    void KillerTrans2M()
    {
        if (GuiColorer.a > 0) { GuiColorer.a -= Vals[10].ParamValue; }
        else
        {
            Dialogger.Dialogs = LordDialogs[4].Dialogs;
            Dialogger.CurrentDialog = 0;
            Dialogger.enabled = true;
            CurrState = ManagerStates.EmptyTalk;
        }
    }

    /// <summary>
    /// While covered, KillerLord is removed. Its sound plays only on the first covered frame,
    /// because activeInHierarchy is false after that.
    /// </summary>
    void KillerTrans1M()
    {
        if (GuiColorer.a < 1f) {
            GuiColorer.a += Vals[10].ParamValue;
            if (!Boolers[15].Booler) {
                Trackingtong.PlayOneShotOnSecondary(AuClips[4].Clip);
                Boolers[15].Booler = true;
            }
        }
        else
        {
            if (KillerLord.activeInHierarchy) { Trackingtong.PlayOneShotOnSecondary(AuClips[5].Clip); }

            KillerLord.SetActive(false);

            if (!Boolers[9].Booler) {
                StartCoroutine(WaitToSwitch(ManagerStates.KillerTrans2, 1f));
                Boolers[9].Booler = true;
            }
        }
    }

    void KillerTalkM()
    {
        if (!Dialogger.enabled) { CurrState = ManagerStates.KillerTrans1; }
    }

    /// <summary>
    /// Uncovers, then starts LordDialogs[3] with a looped clip on KillerLord.
    /// </summary>
    void CageTrans2M()
    {
        if (GuiColorer.a > 0) { GuiColorer.a -= Vals[10].ParamValue; }
        else
        {
            Dialogger.Dialogs = LordDialogs[3].Dialogs;
            Dialogger.CurrentDialog = 0;
            Dialogger.enabled = true;
            Trackingtong.PlayLoopedOnSpecific(KillerLord.audio, AuClips[9].Clip);
            CurrState = ManagerStates.KillerTalk;
        }
    }

    /// <summary>
    /// While covered, the cage lord and the walking character are removed, the character's audio is
    /// stopped and KillerLord is shown, so the swap happens behind the overlay.
    /// </summary>
    void CageTrans1M()
    {
        if (GuiColorer.a < 1f) {
            GuiColorer.a += Vals[10].ParamValue;
            if (!Boolers[14].Booler) {
                Trackingtong.PlayOneShotOnSecondary(AuClips[4].Clip);
                Boolers[14].Booler = true;
            }
        }
        else
        {
            CageLord.SetActive(false);
            TheAminowana.SetActive(false);
            TheAminowana.audio.Stop();
            KillerLord.SetActive(true);
            if (!Boolers[8].Booler) {
                StartCoroutine(WaitToSwitch(ManagerStates.CageTrans2, 1f));
                Boolers[8].Booler = true;
            }
        }
    }

    /// <summary>
    /// During LordDialogs[2], reaching dialog Vals[7] plays the cage animation once, and its
    /// completion callback starts the princess run. After the dialog closes, the state waits for
    /// the princess to reach x = Vals[9], deactivates her, and on the next frame changes the music
    /// and moves to CageTrans1.
    /// </summary>
    void CageTalkM()
    {
        // The callback is assigned with = on every frame after the cage starts, so it is replaced,
        // not stacked. Its own latch stops it acting again when the close animation later
        // completes.
        if (Boolers[6].Booler) { CageAmminator.AnimationCompleted = PrincessCageDelgator; }

        if (Dialogger.enabled)
        {
            // CurrentDialog is compared with Vals[7] unrounded, unlike the other dialog checks, so
            // a value of 2.5 triggers on dialog 3.
            if (Dialogger.CurrentDialog >= Vals[7].ParamValue && !Boolers[6].Booler)
            {
                CageAmminator.Play();
                if (!Boolers[17].Booler) {
                    Trackingtong.PlayOneShotOnSecondary(AuClips[6].Clip);
                    Boolers[17].Booler = true;
                }
                Boolers[6].Booler = true;
            }
        }
        else
        {
            if (!Boolers[5].Booler)
            {
                if (Princess.transform.position.x >= Vals[9].ParamValue)
                {
                    Princess.SetActive(false);
                    Boolers[5].Booler = true;
                }
            }
            else
            {
                if (!Boolers[7].Booler)
                {
                    // This timer sets CageTrans1 again after Vals[11] seconds; the state is also
                    // set directly two lines below.
                    StartCoroutine(WaitToKillTime());
                    Boolers[7].Booler = true;
                }

                Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.LowerNormal);
                CurrState = ManagerStates.CageTrans1;
            }

        }
    }

    IEnumerator WaitToKillTime()
    {
        yield return new WaitForSeconds(Vals[11].ParamValue);
        CurrState = ManagerStates.CageTrans1;
    }

    /// <summary>
    /// Called by the cage animator whenever one of its clips finishes. The first call makes the
    /// princess run along x at Vals[8], keeping her y velocity, plays her looped clip and starts
    /// the gate timer.
    /// </summary>
    void PrincessCageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
    {
        if (!Boolers[4].Booler)
        {
            PrincessAmminator.Play("Princess Run");
            Trackingtong.PlayLoopedOnSpecific(Princess.audio, AuClips[8].Clip);
            Princess.rigidbody.velocity = new Vector3(Vals[8].ParamValue, Princess.rigidbody.velocity.y, 0f);
            StartCoroutine(GateClosingTimer());
            Boolers[4].Booler = true;
        }
    }

    /// <summary>
    /// The 1.6 second delay is fixed in code, while the other waits read Vals.
    /// </summary>
    IEnumerator GateClosingTimer()
    {
        yield return new WaitForSeconds(1.6f);
        CageAmminator.Play("Princess Cage Close");
        if (!Boolers[18].Booler) {
            Trackingtong.PlayOneShotOnSecondary(AuClips[7].Clip);
            Boolers[18].Booler = true;
        }
    }

    /// <summary>
    /// Moves CageLord toward HiddersPos[2] at Vals[4] per second: diagonally while it is below and
    /// left of the target, then along the remaining axis. Boolers[3] latches once both coordinates
    /// reach the target, and the next frame starts LordDialogs[2]. For example, from (0,0) to (3,1)
    /// at speed 1 it goes diagonally to about (1,1), then along x to about (3,1). Each step can
    /// overshoot by up to one frame's movement.
    /// </summary>
    void HiddenTransM()
    {
        if (!Boolers[3].Booler)
        {
            if (CageLord.transform.position.x < HiddersPos[2].x && CageLord.transform.position.y < HiddersPos[2].y) { CageLord.transform.Translate(new Vector3(1f, 1f, 1f) * Vals[4].ParamValue * Time.deltaTime); }
            else if (CageLord.transform.position.x < HiddersPos[2].x && CageLord.transform.position.y >= HiddersPos[2].y) { CageLord.transform.Translate(new Vector3(1f, 0f, 1f) * Vals[4].ParamValue * Time.deltaTime); }
            else if (CageLord.transform.position.x >= HiddersPos[2].x && CageLord.transform.position.y < HiddersPos[2].y) { CageLord.transform.Translate(new Vector3(0f, 1f, 1f) * Vals[4].ParamValue * Time.deltaTime); }
            else { if (CageLord.transform.position.x >= HiddersPos[2].x && CageLord.transform.position.y >= HiddersPos[2].y && !Boolers[3].Booler) { Boolers[3].Booler = true; } }

            if (!Boolers[13].Booler) {
                Trackingtong.PlayOneShotOnSecondary(AuClips[2].Clip);
                Boolers[13].Booler = true;
            }
        }
        else
        {
            Dialogger.Dialogs = LordDialogs[2].Dialogs;
            Dialogger.CurrentDialog = 0;
            Dialogger.enabled = true;
            CurrState = ManagerStates.CageTalk;
        }

    }


    /// <summary>
    /// From dialog round(Vals[6]) on, HiddenLord heads down and left to HiddersPos[1] with the same
    /// stepwise pattern. Movement continues after the dialog closes, and the state moves on only
    /// once Boolers[2] records arrival. If the dialog closes before that index is reached, the lord
    /// still makes the whole trip afterwards.
    /// </summary>
    void HiddenTalkM()
    {

        if (Dialogger.enabled)
        {
            if (Dialogger.CurrentDialog >= Mathf.RoundToInt(Vals[6].ParamValue))
            {
                if (HiddenLord.transform.position.x > HiddersPos[1].x && HiddenLord.transform.position.y > HiddersPos[1].y) { HiddenLord.transform.Translate(new Vector3(-1f, -1f, 0f) * Vals[4].ParamValue * Time.deltaTime); }
                else if (HiddenLord.transform.position.x > HiddersPos[1].x && HiddenLord.transform.position.y <= HiddersPos[1].y) { HiddenLord.transform.Translate(new Vector3(-1f, 0f, 0f) * Vals[4].ParamValue * Time.deltaTime); }
                else if (HiddenLord.transform.position.x <= HiddersPos[1].x && HiddenLord.transform.position.y > HiddersPos[1].y) { HiddenLord.transform.Translate(new Vector3(0f, -1f, 0f) * Vals[4].ParamValue * Time.deltaTime); }
                else { if (HiddenLord.transform.position.x <= HiddersPos[1].x && HiddenLord.transform.position.y <= HiddersPos[1].y && !Boolers[2].Booler) { Boolers[2].Booler = true; } }

                if (!Boolers[12].Booler)
                {
                    Trackingtong.PlayOneShotOnSecondary(AuClips[3].Clip);
                    Boolers[12].Booler = true;
                }
            }
        }
        else
        {
            if (!Boolers[2].Booler)
            {

                if (HiddenLord.transform.position.x > HiddersPos[1].x && HiddenLord.transform.position.y > HiddersPos[1].y) { HiddenLord.transform.Translate(new Vector3(-1f, -1f, 0f) * Vals[4].ParamValue * Time.deltaTime); }
                else if (HiddenLord.transform.position.x > HiddersPos[1].x && HiddenLord.transform.position.y <= HiddersPos[1].y) { HiddenLord.transform.Translate(new Vector3(-1f, 0f, 0f) * Vals[4].ParamValue * Time.deltaTime); }
                else if (HiddenLord.transform.position.x <= HiddersPos[1].x && HiddenLord.transform.position.y > HiddersPos[1].y) { HiddenLord.transform.Translate(new Vector3(0f, -1f, 0f) * Vals[4].ParamValue * Time.deltaTime); }
                else { if (HiddenLord.transform.position.x <= HiddersPos[1].x && HiddenLord.transform.position.y <= HiddersPos[1].y && !Boolers[2].Booler) { Boolers[2].Booler = true; } }
            }
            else
            {
                CurrState = ManagerStates.HiddenTrans;
            }
        }


    }

    /// <summary>
    /// Raises HiddenLord toward HiddersPos[0]. On arrival it changes the music using Vals[18] and
    /// starts WaitToTalk1, with a latch so neither repeats while the state lingers during the wait.
    /// </summary>
    void StartTransM()
    {
        if (HiddenLord.transform.position.x < HiddersPos[0].x && HiddenLord.transform.position.y < HiddersPos[0].y) { HiddenLord.transform.Translate(new Vector3(1f, 1f, 0f) * Vals[4].ParamValue * Time.deltaTime); }
        else if (HiddenLord.transform.position.x < HiddersPos[0].x && HiddenLord.transform.position.y >= HiddersPos[0].y) { HiddenLord.transform.Translate(new Vector3(1f, 0f, 0f) * Vals[4].ParamValue * Time.deltaTime); }
        else if (HiddenLord.transform.position.x >= HiddersPos[0].x && HiddenLord.transform.position.y < HiddersPos[0].y) { HiddenLord.transform.Translate(new Vector3(0f, 1f, 0f) * Vals[4].ParamValue * Time.deltaTime); }
        else
        {
            if (HiddenLord.transform.position.x >= HiddersPos[0].x && HiddenLord.transform.position.y >= HiddersPos[0].y && !Boolers[1].Booler)
            {
                Trackingtong.MakeSceneType3M(MusicBoxScript.SceneTypes.Normal, Vals[18].ParamValue);
                StartCoroutine(WaitToTalk1());
                Boolers[1].Booler = true;
            }
        }

        // Plays on the first frame of the state, before arrival matters.
        if (!Boolers[11].Booler) {
            Trackingtong.PlayOneShotOnSecondary(AuClips[2].Clip);
            Boolers[11].Booler = true;
        }

    }

    /// <summary>
    /// The three cover transitions use this so the screen stays covered for WaitTime seconds before
    /// the uncover state starts.
    /// </summary>
    IEnumerator WaitToSwitch(ManagerStates NextState, float WaitTime)
    {
        yield return new WaitForSeconds(WaitTime);
        CurrState = NextState;
    }

    /// <summary>
    /// The dialog is set up before CurrState changes, so HiddenTalkM's first frame already sees the
    /// DialogScript enabled and does not take its after-dialog branch.
    /// </summary>
    IEnumerator WaitToTalk1()
    {
        yield return new WaitForSeconds(Vals[5].ParamValue);

        Dialogger.Dialogs = LordDialogs[1].Dialogs;
        Dialogger.CurrentDialog = 0;
        Dialogger.enabled = true;
        CurrState = ManagerStates.HiddenTalk;
    }

    /// <summary>
    /// After LordDialogs[0] closes, waits Vals[3] seconds before StartTrans; the latch stops a new
    /// coroutine from starting on each frame of the wait.
    /// </summary>
    void StartTalkM()
    {
        if (!Dialogger.enabled)
        {
            if (!Boolers[0].Booler)
            {
                StartCoroutine(WaitToUnhide1());
                Boolers[0].Booler = true;
            }
        }
    }

    IEnumerator WaitToUnhide1()
    {
        yield return new WaitForSeconds(Vals[3].ParamValue);

        CurrState = ManagerStates.StartTrans;
    }

    /// <summary>
    /// Keeps the character idle, facing left, with its idle clip. An interact input while the
    /// player is grounded and exploring starts the intro through StartPressM.
    /// </summary>
    void AminoAtPosM()
    {
        AminoAmminator.Play("Aminowana L Idle");
        Trackingtong.PlayLoopedOnSpecific(TheAminowana.audio, AuClips[1].Clip);
        if (AminoDetect.HeIsHere)
        {


            // Return on keyboard and joystick button 2 on a controller are the interact inputs;
            // other input types do nothing here.
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if (Input.GetKeyDown(KeyCode.Return)){
                        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                StartPressM();

                            }
                        }
                    }                    
                    break;
                case Explore_Movement.InputType.PcController:
                    if (Input.GetButtonDown("joystick button 2"))
                    {
                        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                StartPressM();

                            }
                        }
                    }
                    break;
            }

        }

    }

    /// <summary>
    /// Turns off both talk prompts, points the camera at ConvAnchor, starts LordDialogs[0] and
    /// takes movement from the player, facing left. Setting Over_State to Other stops the exploring
    /// check in AminoAtPosM, and KeepPlayerInOther later sets Interacting once the player is in
    /// place.
    /// </summary>
    void StartPressM()
    {
        AminoDetect.enabled = false;
        AminoDetect.TalkIcon.SetActive(false);
        Princess.GetComponent<NpcConversationScript>().enabled = false;
        Princess.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);
        Character_Follow t = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
        t.OtherToFollow = ConvAnchor;
        t.CurrentStates = Character_Follow.CameraStates.FollowingOther;
        Dialogger.Dialogs = LordDialogs[0].Dialogs;
        Dialogger.CurrentDialog = 0;
        Dialogger.enabled = true;
        Explorer.Over_State = Explore_Movement.Player_States.Other;
        Explorer.left = true;
        Explorer.right = false;
        CurrState = ManagerStates.StartTalk;

    }

    /// <summary>
    /// Faces the character toward the player each frame while its dialog runs, and returns to
    /// AwaitingAmino when that DialogScript disables itself.
    /// </summary>
    void TalkingAminoM()
    {
        UnFadeGuiM();
        if (AminoDialogger.enabled)
        {
            if (PlayerS.transform.position.x < TheAminowana.transform.position.x) { AminoAmminator.Play("Aminowana L Idle"); }
            else { AminoAmminator.Play("Aminowana R Idle"); }
            Trackingtong.PlayLoopedOnSpecific(TheAminowana.audio, AuClips[1].Clip);
        }
        else { CurrState = ManagerStates.AwaitingAmino; }

    }

    /// <summary>
    /// The character walks left at Vals[1] until its x is at most Vals[0]; then its box collider
    /// center shifts by Vals[2] and the state becomes AminoAtPos. With the player out of range,
    /// arrival also widens the collider by Vals[15] and swaps the walk clip for the idle clip. With
    /// the player in range, the character can also be talked to.
    /// </summary>
    void AwaitingAminoM()
    {
        UnFadeGuiM();
        if (AminoDetect.HeIsHere)
        {
            switch (Explorer.CurrentInput)
            {
                case Explore_Movement.InputType.MouseAndKey:
                    if (Input.GetKeyDown(KeyCode.Return))
                    {
                        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                IdlePressM();

                            }
                        }
                    }
                    break;
                case Explore_Movement.InputType.PcController:
                    if (Input.GetButtonDown("joystick button 2"))
                    {
                        if (Explorer.Over_State == Explore_Movement.Player_States.Exploring)
                        {
                            if (Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
                            {
                                IdlePressM();

                            }
                        }
                    }
                    break;
            }


            if (TheAminowana.transform.position.x > Vals[0].ParamValue)
            {
                AminoAmminator.Play("Aminowana L Walk");
                // The walk loop is requested only while the walk animation is actually playing.
                if (AminoAmminator.IsPlaying("Aminowana L Walk")) { Trackingtong.PlayLoopedOnSpecific(TheAminowana.audio, AuClips[0].Clip); }
                TheAminowana.transform.Translate(Vector3.left * Vals[1].ParamValue * Time.deltaTime);
            }

            else
            {
                TheAminowana.GetComponent<BoxCollider>().center = new Vector3(TheAminowana.GetComponent<BoxCollider>().center.x + Vals[2].ParamValue, TheAminowana.GetComponent<BoxCollider>().center.y, TheAminowana.GetComponent<BoxCollider>().center.z);
                CurrState = ManagerStates.AminoAtPos;
            }
        }

        else
        {

            if (TheAminowana.transform.position.x > Vals[0].ParamValue)
            {
                AminoAmminator.Play("Aminowana L Walk");
                if (AminoAmminator.IsPlaying("Aminowana L Walk")) { Trackingtong.PlayLoopedOnSpecific(TheAminowana.audio, AuClips[0].Clip); }
                TheAminowana.transform.Translate(Vector3.left * Vals[1].ParamValue * Time.deltaTime);
            }

            else
            {
                TheAminowana.GetComponent<BoxCollider>().center = new Vector3(TheAminowana.GetComponent<BoxCollider>().center.x + Vals[2].ParamValue, TheAminowana.GetComponent<BoxCollider>().center.y, TheAminowana.GetComponent<BoxCollider>().center.z);
                TheAminowana.GetComponent<BoxCollider>().size = new Vector3( TheAminowana.GetComponent<BoxCollider>().size.x + Vals[15].ParamValue, TheAminowana.GetComponent<BoxCollider>().size.y, TheAminowana.GetComponent<BoxCollider>().size.z);
                TheAminowana.audio.Stop();
                Trackingtong.PlayLoopedOnSpecific(TheAminowana.audio, AuClips[1].Clip);
                CurrState = ManagerStates.AminoAtPos;
            }
        }

    }

    /// <summary>
    /// Gives the next AminoDialogs entry to the character's DialogScript and faces the character
    /// toward the player. For example, with three entries, successive talks use sets 0, 1, 2, 2 and
    /// 2.
    /// </summary>
    void IdlePressM()
    {  

        AminoDialogger.Dialogs = AminoDialogs[AminoCounter].Dialogs;
        AminoDialogger.enabled = true;
        // Interacting keeps the exploring checks from firing again while the talk runs.
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        CurrState = ManagerStates.TalkingAmino;
        if (PlayerS.transform.position.x < TheAminowana.transform.position.x) { AminoAmminator.Play("Aminowana L Idle"); }
        else { AminoAmminator.Play("Aminowana R Idle"); }
        if (AminoCounter < AminoDialogs.Count - 1)
        {
            AminoCounter++;
        }

    }

    /// <summary>
    /// Uses the same slow step as FinalFadeM: at Vals[10] = 0.05, alpha falls by 0.01 per frame, so
    /// the opening uncover takes about 100 frames.
    /// </summary>
    void UnFadeGuiM()
    {
        if (GuiColorer.a > 0f) { GuiColorer.a -= Vals[10].ParamValue * 0.2f; }
    }

    /// <summary>
    /// Once the player is in the window, it faces the player left and sets Interacting, but skips
    /// rewriting those flags when the player is already Interacting.
    /// </summary>
    void KeepPlayerInOther()
    {
        if (TakePlayerToPos())
        {
            if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
            {
                Explorer.left = true;
                Explorer.right = false;
                Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            }
        }
    }


    /// <summary>
    /// Returns true only when the player's x lies within Vals[13] to Vals[14]; then it stops and
    /// freezes the rigidbody and snaps x to the middle of the window. Outside the window, it drives
    /// the player toward it at Vals[12] with the matching run animation and returns false. For
    /// example, with a window of 4 to 6 and the player at 2, velocity is +Vals[12] with R Run, and
    /// once x reaches 4 the player snaps to 5.
    /// </summary>
    bool TakePlayerToPos()
    {
        bool ReturnThis = false;

        if (PlayerS.transform.position.x >= Vals[13].ParamValue && PlayerS.transform.position.x <= Vals[14].ParamValue)
        {
            PlayerS.rigidbody.velocity = Vector3.zero;
            // Nothing in this class releases FreezeAll, so the player stays frozen for the rest of
            // the scene, which ends in a level load.
            PlayerS.rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            PlayerS.transform.position = new Vector3(Mathf.Lerp(Vals[13].ParamValue, Vals[14].ParamValue, .5f), PlayerS.transform.position.y, PlayerS.transform.position.z);
            PlayerS.rigidbody.velocity = Vector3.zero;
            ReturnThis = true;
        }

        else
        {

            if (PlayerS.transform.position.x < Vals[13].ParamValue)
            {
                PlayerS.rigidbody.velocity = new Vector3(Vals[12].ParamValue, 0f, 0f);
                PAmminator.Play("R Run");
            }

            else if (PlayerS.transform.position.x > Vals[14].ParamValue)
            {
                PlayerS.rigidbody.velocity = new Vector3(-Vals[12].ParamValue, 0f, 0f);
                PAmminator.Play("L Run");
            }
        }

        return ReturnThis;
    }


}
