/*
 * Drives a character through a scripted second phase as a per-frame state machine. It waits for
 * the player to interact and talks, then loops: rise, wait a random time at the top, drop at a
 * random x, walk to a randomly chosen inactive bomb and activate it. Update dispatches on
 * CurrState, and states change only inside the Make…M setters or the animation-completed
 * callbacks. Once every bomb object is active, it waits until every bomb script reports IdleOn,
 * then falls next to the player and hands off to the fight manager. The Values and Anims lists are
 * read by position, so their order in the inspector must stay fixed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StitchesSecondPhaseCerezaScr : MonoBehaviour
{
    //--------------------------
    //VARIABLES
    //--------------------------
    #region Variables
    public MrStitchesFightManagerScr Manager;
    public MrShadowManagerScr ShadowManager;
    /// <summary>
    /// Read by index: 0 plays when standing at the top or on the ground, 1 while rising, 2 while
    /// falling, 3 while walking to a bomb, 4 on reaching it and 5 on landing.
    /// </summary>
    public List<StringsBuilder> Anims = new List<StringsBuilder>();
    /// <summary>
    /// Read by index: 0 and 1 are written at runtime and hold the next descent time and the time
    /// the top wait began. 2 is the ground y and 3–4 the random x range. 5 is the top y, and 6 and
    /// 7 are the z used on the ground and while rising. 8 is the rise speed, 9–10 the wait range
    /// and 11 the fall speed. 12 is the walk speed, 13 the arrival tolerance and 14 the final x
    /// offset from the player.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    public GameObject TalkIcon;
    public Component LeftDuster, RightDuster;

    private tk2dSprite Spritter;
    private tk2dSpriteAnimator Minator;
    private BoxCollider BoxerBox;
    private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    private GameObject PlayerS;
    private Explore_Movement Explorer;
    /// <summary>
    /// True while a Player-tagged collider is inside this object's trigger; AwaitingPlayerM reads
    /// it to show the talk icon and to allow interaction.
    /// </summary>
    private bool PlayerHere;

    public GameObject[] Bombs;
    /// <summary>
    /// Rebuilt in Start from Bombs, so index N in both arrays always refers to the same bomb.
    /// </summary>
    public StitchesBombScr[] BombsScrs;
    /// <summary>
    /// Index of the bomb currently targeted; set by BombChoosingM and kept until that bomb's
    /// placing clip completes.
    /// </summary>
    private int CurrBombSelection;

    public Staters CurrState;
    public enum Staters
    {
        AwaitingPlayer, FirstTalking, Rising, TopWaiting, Descending, MovingToBomb, PlacingBomb, Landing, DoneWaiting,
        FinalFalling, FallTalking, Done
    }
    #endregion
    //--------------------------
    //TRIGGER DETECTION
    //--------------------------
    private void OnTriggerEnter(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && PlayerHere == false)
        {
            PlayerHere = true;
        }
    }
    /// <summary>
    /// Stay also sets the flag, so a player who is already inside the trigger is picked up even
    /// without a matching Enter event.
    /// </summary>
    private void OnTriggerStay(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && PlayerHere == false)
        {
            PlayerHere = true;
        }
    }
    private void OnTriggerExit(Collider Detektor)
    {
        if (Detektor.gameObject.tag == "Player" && PlayerHere == true)
        {
            PlayerHere = false;
        }
    }
    //--------------------------
    //START/UPDATE
    //--------------------------
    private void Start()
    {
        // Pools for the two dust prefabs must exist before DustSpawningM spawns from them.
        ObjectPool.CreatePool(LeftDuster);
        ObjectPool.CreatePool(RightDuster);
        Spritter = GetComponent<tk2dSprite>();
        Minator = GetComponent<tk2dSpriteAnimator>();
        // PlayerS is filled through the ref argument, and the next line dereferences it, so a
        // player must be found here.
        Trackingtong.PlayerFindingMethod2(ref PlayerS);
        Explorer = PlayerS.GetComponent<Explore_Movement>();
        PlayerHere = false;
        BoxerBox = GetComponent<BoxCollider>();
        BoxerBox.enabled = true;
        // Starts on the ground: random x between Values[3] and Values[4], ground height Values[2]
        // and ground depth Values[6].
        transform.position = new Vector3(UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue), 
            Values[2].ParamValue, Values[6].ParamValue);
        Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
        BombsScrs = new StitchesBombScr[Bombs.Length];
        for (int I = 0; I < Bombs.Length; I++)
        {
            BombsScrs[I] = Bombs[I].GetComponent<StitchesBombScr>();
        }
        CurrState = Staters.AwaitingPlayer;
    }
    private void Update()
    {
        UberM();
    }
    #region CerezaMethods
    private void UberM()
    {
        // FallTalking and Done have no case here, so in those states Update does nothing.
        switch (CurrState)
        {
            case Staters.AwaitingPlayer:
                AwaitingPlayerM(); break;
            case Staters.FirstTalking:
                FirstTalkingM(); break;
            case Staters.Rising:
                RisingM(); break;
            case Staters.TopWaiting:
                AtTopM(); break;
            case Staters.Descending:
                DescendingM(); break;
            case Staters.Landing:
                LandingM(); break;
            case Staters.MovingToBomb:
                MovingToBombM(); break;
            case Staters.PlacingBomb:
                BombPlacingM(); break;
            case Staters.DoneWaiting:
                DoneWaitingM(); break;
            case Staters.FinalFalling:
                FinalFallingM(); break;
        }
    }
    private void FinalFallingM()
    {
        // The final fall ends at the same ground height as a normal descent, but it leads to the
        // dialog instead of walking to a bomb.
        if(transform.position.y <= Values[2].ParamValue)
        {
            MakeLandingM2(); return;
        }
        transform.Translate(Vector3.down * Values[11].ParamValue * Time.deltaTime);
        Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
    }
    private void MakeLandingM2()
    {
        DustSpawningM(Explore_Movement.Dusters.Both);
        Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
        // Unlike MakeLandingM, this leaves the sprite flipped and ends in Done, which UberM never
        // handles, so the character stops acting after the dialog call.
        Spritter.FlipX = true;
        Vector3 Arracanica = transform.position;
        transform.position = new Vector3(Arracanica.x, Values[2].ParamValue, Values[6].ParamValue);
        Manager.MakeCerezaFellDialog();
        CurrState = Staters.Done;
    }   
    private void DoneWaitingM()
    {
        // Polled every frame; the final fall begins only once every bomb script reports IdleOn.
        if (CheckIfAllBombsSetM())
        {
            MakeFinalFallM();
        }
    }
    private void MakeFinalFallM()
    {
        // The player is put into Interacting before the fall. The character keeps its top height
        // and z and moves to the player's x plus Values[14], so it drops beside the player.
        Explorer.Over_State = Explore_Movement.Player_States.Interacting;
        Manager.MakeSecondPhaseCerezaWait();
        Vector3 Aracanica = transform.position;
        transform.position = new Vector3(PlayerS.transform.position.x + Values[14].ParamValue, 
            Aracanica.y, Aracanica.z);
        CurrState = Staters.FinalFalling;
    }
    private bool CheckIfAllBombsSetM()
    {
        bool Eslabones = true;
        // An empty array skips the loop and counts as all set.
        for (int N = 0; N < BombsScrs.Length; N++)
        {
            if (BombsScrs[N].CurrState != StitchesBombScr.Staters.IdleOn)
            {
                Eslabones = false; break;
            }
        }
        return Eslabones;
    }
    private void BombPlacingM()
    {
        // Assigned every frame while in this state; the = replaces any earlier handler such as
        // LandingDelgator, so only this callback runs when the placing clip completes.
        Minator.AnimationCompleted = BombPlacingDelgator;
    }
    private void BombPlacingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
    {
        // Sets the placed bomb to IdleOff and sends the character back up; CheckIfAllBombsSetM
        // later waits for every bomb to reach IdleOn.
        BombsScrs[CurrBombSelection].CurrState = StitchesBombScr.Staters.IdleOff;
        MakeRisingM();
    }
    private void MovingToBombM()
    {
        Vector3 Macaristica = transform.position;
        Vector3 Almormora = Bombs[CurrBombSelection].transform.position;
        // Arrival is a window of ±Values[13] around the bomb's x. With the bomb at 2.0 and a
        // tolerance of 0.1, any x from 1.9 to 2.1 counts, and MakeBombArriveM then snaps x to
        // exactly 2.0.
        if (Macaristica.x >= Almormora.x - Values[13].ParamValue && Macaristica.x <= Almormora.x + Values[13].ParamValue)
        {
            MakeBombArriveM(); return;
        }
        Trackingtong.MakeAnimPlay(Minator, Anims[3].Text);
        // Faces and steps toward the bomb at Values[12] units per second; FlipX true marks walking
        // toward lower x.
        if (Macaristica.x >= Almormora.x)
        {
            Spritter.FlipX = true;
            transform.Translate(-transform.right * Values[12].ParamValue * Time.deltaTime);
        }
        else
        {
            Spritter.FlipX = false;
            transform.Translate(transform.right * Values[12].ParamValue * Time.deltaTime);
        }
    }
    private void MakeBombArriveM()
    {
        Vector3 Thalico = transform.position;
        Vector3 Chitiny = Bombs[CurrBombSelection].transform.position;
        transform.position = new Vector3(Chitiny.x, Thalico.y, Thalico.z);
        Trackingtong.MakeAnimPlay(Minator, Anims[4].Text);
        // AllBombsSetCheckerM counts active bomb objects, so a bomb counts as placed from this
        // moment, before the placing clip ends.
        Bombs[CurrBombSelection].SetActive(true);
        CurrState = Staters.PlacingBomb;
    }
    private void LandingM()
    {
        Minator.AnimationCompleted = LandingDelgator;
    }
    private void LandingDelgator(tk2dSpriteAnimator Aminator, tk2dSpriteAnimationClip Clipper)
    {
        // Walking begins only after the landing clip finishes, not on touchdown.
        CurrState = Staters.MovingToBomb;
    }
    private void DescendingM()
    {
        if (transform.position.y <= Values[2].ParamValue)
        {
            MakeLandingM(); return;
        }
        transform.Translate(Vector3.down * Values[11].ParamValue * Time.deltaTime);
        Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
    }
    private void MakeLandingM()
    {
        DustSpawningM(Explore_Movement.Dusters.Both);
        Trackingtong.MakeAnimPlay(Minator, Anims[5].Text);
        Vector3 Carmin = transform.position;
        // Snaps to the exact ground height and back to ground depth Values[6], because the fall
        // can step below Values[2] in its last frame.
        transform.position = new Vector3(Carmin.x, Values[2].ParamValue, Values[6].ParamValue);
        CurrState = Staters.Landing;
    }      
    private void AtTopM()
    {
        float NomadicFelix = Time.time;
        // Values[0] is an absolute Time.time deadline written by MakeAtTopM.
        if (NomadicFelix > Values[0].ParamValue)
        {
            MakeDescendingM();
        }
    }
    private void MakeDescendingM()
    {
        // This check must come first: BombChoosingM keeps picking until it finds an inactive bomb,
        // so it may only run while at least one bomb is inactive.
        if (AllBombsSetCheckerM())
        {
            CurrState = Staters.DoneWaiting; return;
        }
        Trackingtong.MakeAnimPlay(Minator, Anims[2].Text);
        Vector3 Serrator = transform.position;
        // A new random x is chosen while still at the top, so each drop lands somewhere different;
        // y and z are kept.
        transform.position = new Vector3(UnityEngine.Random.Range(Values[3].ParamValue, Values[4].ParamValue),
            Serrator.y, Serrator.z);
        // BombChoosingM only ever returns true, so this always enters Descending.
        if (BombChoosingM())
        {
            CurrState = Staters.Descending;
        }
    }
    private bool AllBombsSetCheckerM()
    {
        bool Valgartah = true;
        for (int J = 0; J < Bombs.Length; J++)
        {
            if (!Bombs[J].activeInHierarchy)
            {
                Valgartah = false;
                break;
            }
        }
        return Valgartah;
    }
    private bool BombChoosingM()
    {
        bool Nevulinni = false;
        // The result is used directly as an index into Bombs, so it has to fall in 0 to
        // Bombs.Length − 1.
        CurrBombSelection = Trackingtong.RandomizerMethod(Bombs.Length, 0, 2000 * Bombs.Length, 0);
        // Picks again recursively while the chosen bomb is already active. With most bombs active,
        // several retries can happen before a free one is found.
        if (Bombs[CurrBombSelection].activeInHierarchy)
        {
            Nevulinni = BombChoosingM();
        }
        else
        {
            Nevulinni = true;
        }
        return Nevulinni;
    }
    private void RisingM()
    {
        // The rise ends once y is strictly above Values[5]. The step is taken in the else branch,
        // so y can pass the top by up to one frame's movement.
        if (transform.position.y > Values[5].ParamValue)
        {
            MakeAtTopM();
        }
        else
        {
            transform.Translate(Vector3.up * Values[8].ParamValue * Time.deltaTime);
            Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
        }
    }
    private void MakeAtTopM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[0].Text);
        float Tarsiano = Time.time;
        Values[1].ParamValue = Tarsiano;
        // Example: at Time.time 12.0 with a range of 1 to 3, the descent deadline lands somewhere
        // between 13.0 and 15.0.
        Values[0].ParamValue = Values[1].ParamValue +
            UnityEngine.Random.Range(Values[9].ParamValue, Values[10].ParamValue);
        CurrState = Staters.TopWaiting;
    }
    private void FirstTalkingM()
    {
        Trackingtong.ActionIconEnabler(TalkIcon, false);
        // Runs every frame while talking. Rising starts only once the manager reaches SecondPhase;
        // until then, the shadow manager is reset whenever it is not BackIdling.
        if(Manager.CurrFightState == MrStitchesFightManagerScr.Staters.SecondPhase)
        {
            MakeRisingM();
        }
        else if(ShadowManager.StalkMode != MrShadowManagerScr.StalkingModes.BackIdling)
        {
            ShadowManager.StalkResetM();
        }
    }
    private void MakeRisingM()
    {
        Trackingtong.MakeAnimPlay(Minator, Anims[1].Text);
        DustSpawningM(Explore_Movement.Dusters.Both);
        Vector3 Thelt = transform.position;
        // Switches to the rising depth Values[7] while keeping x and y; both landing methods
        // restore Values[6].
        transform.position = new Vector3(Thelt.x, Thelt.y, Values[7].ParamValue);
        CurrState = Staters.Rising;
    }
    private void AwaitingPlayerM()
    {
        // The icon follows PlayerHere every frame until the talk starts; FirstTalkingM then hides
        // it.
        Trackingtong.ActionIconEnabler(TalkIcon, PlayerHere);
        if (PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
        {
            Manager.Phase2CerezaFinderMaker();
            // The trigger box is switched off once the talk starts and is not turned back on
            // anywhere in this class.
            BoxerBox.enabled = false;
            if (PlayerS.transform.position.x >= transform.position.x)
            {
                Spritter.FlipX = false;
            }
            else
            {
                Spritter.FlipX = true;
            }
            CurrState = Staters.FirstTalking;
        }
    }
    private void DustSpawningM(Explore_Movement.Dusters Duster)
    {
        Vector3 AYarco = new Vector3();
        Vector3 Jimalsu = new Vector3();

        // The puff offsets swap with the flip. The farther puff (0.0923) sits at lower x when
        // unflipped and at higher x when flipped, so it always trails the facing direction.
        if (!Spritter.FlipX)
        {
            AYarco = new Vector3(-0.0923f, -0.034f, 0.0f);
            Jimalsu = new Vector3(0.04f, -0.034f, 0.0f);
        }
        else
        {
            AYarco = new Vector3(-0.04f, -0.034f, 0.0f);
            Jimalsu = new Vector3(0.0923f, -0.034f, 0.0f);
        }
        switch (Duster)
        {
            case Explore_Movement.Dusters.LeftDust: 
                ObjectPool.Spawn(LeftDuster, transform.position + AYarco); break;
            case Explore_Movement.Dusters.RightDust:
                ObjectPool.Spawn(RightDuster, transform.position + Jimalsu); break;
            case Explore_Movement.Dusters.Both:
                ObjectPool.Spawn(LeftDuster, transform.position + AYarco);
                ObjectPool.Spawn(RightDuster, transform.position + Jimalsu); break;
        }
    }
    #endregion
    #region OutIn
    /// <summary>
    /// Public entry that sets every bomb script to Exploding at once, whether or not its object has
    /// been activated yet.
    /// </summary>
    public void ExplodeThemFokas()
    {
        foreach (StitchesBombScr BombScr in BombsScrs)
        {
            BombScr.CurrState = StitchesBombScr.Staters.Exploding;
        }
    }
    #endregion
}
