/*
 * Drives one falling rhythm prompt. While the prompt is Going, each frame slides it from its spawn
 * point toward an anchor chosen by AllocatedKey, grows it toward TargetSize, and grades any
 * matching key, arrow or joystick press by how far the prompt sits above or below that anchor.
 * Start must run first: it looks up the player's Explore_Movement, the "Ice Manager"
 * ButtonsSequenceManager and the anchor, and fixes the StartTime and TargetTime that movement and
 * scaling interpolate between. A grade or an overshoot changes CurrState, adjusts the manager's
 * shared HitAmount and AccumulatedBeats, asks the manager to spawn feedback text, and returns the
 * prompt to ObjectPool two seconds later.
 */
using System.Collections;
using UnityEngine;

public class ButtomPrompScript : MonoBehaviour
{
    /// <summary>
    /// Uniform x scale at spawn; SizeDiff is the distance to TargetSize that ScalingMethod covers.
    /// </summary>
    float StartSize;
    float SizeDiff;
    public float TargetSize;
   
    public GameObject TargetPromp;
    /// <summary>
    /// StartVector is the spawn position. MoveVector is recomputed every Going frame as anchor
    /// minus spawn, so a moving anchor is still tracked.
    /// </summary>
    Vector3 StartVector;
    Vector3 MoveVector;
    float OverShotSpeed = 2;

    tk2dSprite OwnSpritter;
    tk2dSpriteAnimator OwnAmminator;
    tk2dSpriteAnimator PrompAmminator;
    AnimDelegatorScript PrompDeler;
    /// <summary>
    /// These arrays are indexed by input type: 0 for mouse and keyboard, 1 for controller.
    /// HittedAnims is only ever read at index 0.
    /// </summary>
    public string[] ButtonSpritte;
    public string[] HittedAnims;
    public string[] FailedAnims;
    public string[] PressAnims;
    public string[] DelegateAnims;

    float StartTime;
    float TargetTime;
    /// <summary>
    /// Seconds from spawn until the prompt reaches the anchor. The offsets below are y distances
    /// from the anchor that bound each grade band; HitOffset is also subtracted from TargetTime as
    /// a time in ScalingMethod.
    /// </summary>
    public float TimerDiffer;
    public float HitOffset;
    public float BawOffset;
    public float NormalOffset;
    public float GoodOffset;
    public float PerfectOffset;

    Explore_Movement Exporer;
    ButtonsSequenceManager TargetManager;
    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
    float TimeOffset = 0.1f;

    public enum ButtomPrompStates
    {
        Going,
        Hitted,
        Missed,
        OverShot
    }
    public ButtomPrompStates CurrState;

    public enum SensitiveKeys
    {
        XorLeft,
        AorDown,
        YorUp,
        BorRight
    }
    public SensitiveKeys AllocatedKey;

    void Start()
    {
        Exporer = GameObject.FindGameObjectWithTag("Player").GetComponent<Explore_Movement>();
        TargetManager = GameObject.Find("Ice Manager").GetComponent<ButtonsSequenceManager>();

        // The inspector value is replaced by the anchor that matches AllocatedKey, so AllocatedKey
        // must be set before Start runs.
        TargetPromp = AnchorFindingMethod(TargetPromp);

        CurrState = ButtomPrompStates.Going;
        StartVector = transform.position;
        StartSize = transform.localScale.x;
        SizeDiff = TargetSize - StartSize;
        OwnSpritter = GetComponent<tk2dSprite>();
        OwnAmminator = GetComponent<tk2dSpriteAnimator>();
        PrompAmminator = TargetPromp.GetComponent<tk2dSpriteAnimator>();
        PrompDeler = TargetPromp.GetComponent<AnimDelegatorScript>();

        StartTime = Time.time;
        TargetTime = StartTime + TimerDiffer;

    }


    /// <summary>
    /// Movement runs before input, so a press is graded against this frame's position. Presses are
    /// read only while Going, which means each prompt is graded at most once.
    /// </summary>
    void Update()
    {
        MovingMethod();
        SpriteAndAnimsMethod();
        ScalingMethod();
        switch (CurrState)
        {
            case ButtomPrompStates.Going:
                PressingMethod();
                break;
        }
    }

    /// <summary>
    /// The IsPlaying checks keep the animation from restarting every frame. Hitted has no case here
    /// because PlayHittedAndPressMethod plays its animations once, at the moment of the hit.
    /// </summary>
    void SpriteAndAnimsMethod()
    {
        switch (CurrState)
        {
            case ButtomPrompStates.Going:
                switch (Exporer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        if (!OwnAmminator.IsPlaying(ButtonSpritte[0]))
                        {
                            OwnAmminator.Play(ButtonSpritte[0]);
                        }
                        break;
                    case Explore_Movement.InputType.PcController:

                        if (!OwnAmminator.IsPlaying(ButtonSpritte[1]))
                        {
                            OwnAmminator.Play(ButtonSpritte[1]);
                        }
                        break;
                }
                break;
            case ButtomPrompStates.Missed:
                switch (Exporer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        if (!OwnAmminator.IsPlaying(FailedAnims[0]))
                        {
                            OwnAmminator.Play(FailedAnims[0]);
                        }
                        break;
                    case Explore_Movement.InputType.PcController:

                        if (!OwnAmminator.IsPlaying(FailedAnims[1]))
                        {
                            OwnAmminator.Play(FailedAnims[1]);
                        }
                        break;
                }
                break;
            case ButtomPrompStates.OverShot:
                switch (Exporer.CurrentInput)
                {
                    case Explore_Movement.InputType.MouseAndKey:
                        if (!OwnAmminator.IsPlaying(FailedAnims[0]))
                        {
                            OwnAmminator.Play(FailedAnims[0]);
                        }
                        break;
                    case Explore_Movement.InputType.PcController:
                        if (!OwnAmminator.IsPlaying(FailedAnims[1]))
                        {
                            OwnAmminator.Play(FailedAnims[1]);
                        }
                        break;
                }
                break;
        }
    }

    void ScalingMethod()
    {
        if (Time.time < TargetTime - HitOffset)
        {
            // Example: StartSize 0.5, TargetSize 1, StartTime 0, TargetTime 2, HitOffset 0.5. At t
            // = 0.75, InverseLerp(0, 1.5, 0.75) = 0.5, so x and z become 0.75 and y becomes 0.55,
            // since y is always kept 0.2 smaller.
            float Slarper = Mathf.InverseLerp(StartTime, TargetTime - HitOffset, Time.time);
            transform.localScale = new Vector3(StartSize + SizeDiff * Slarper, StartSize + SizeDiff * Slarper - 0.2f, StartSize + SizeDiff * Slarper);
        }
        else if (Time.time >= TargetTime - HitOffset)
        {
            // After the growth window the scale is snapped to TargetSize once; the inequality
            // check avoids rewriting it every frame.
            if (transform.localScale.x != TargetSize)
            {
                transform.localScale = new Vector3(TargetSize, TargetSize - 0.2f, TargetSize);
            }
        }
    }

    /// <summary>
    /// In the Hitted state the prompt does not move at all, while Missed and OverShot make it sink.
    /// </summary>
    void MovingMethod()
    {
        switch (CurrState)
        {
            case ButtomPrompStates.Going:
                MoveVector = TargetPromp.transform.position - StartVector;
                if (transform.position.y > TargetPromp.transform.position.y - GoodOffset)
                {
                    if (transform.position.y > TargetPromp.transform.position.y)
                    {
                        // InverseLerp(TargetTime, StartTime, t) runs from 1 at spawn down to 0 at
                        // TargetTime, so the position goes from the spawn point exactly onto the
                        // anchor. Example: spawn y 5, anchor y 0, halfway through the time gives y
                        // 2.5.
                        transform.position = new Vector3(TargetPromp.transform.position.x - MoveVector.x * Mathf.InverseLerp(TargetTime, StartTime, Time.time),
                            TargetPromp.transform.position.y - MoveVector.y * Mathf.InverseLerp(TargetTime, StartTime, Time.time),
                            transform.position.z);
                    }
                    else
                    {
                        // Once the prompt is level with or below the anchor, it keeps moving at
                        // the same rate past it, locked to the anchor's x. InverseLerp clamps to
                        // 0..1, so the movement stops at anchor y + MoveVector.y after a further
                        // TimerDiffer seconds.
                        transform.position = new Vector3(TargetPromp.transform.position.x,
                            TargetPromp.transform.position.y + MoveVector.y * Mathf.InverseLerp(TargetTime, TargetTime + TimerDiffer, Time.time),
                            transform.position.z);
                    }
                }
                else if (CurrState == ButtomPrompStates.Going)
                {
                    // Reaching anchor y - GoodOffset without a press counts as an overshoot.
                    // OverShotMethod leaves Going, so this branch runs once; the recycle is
                    // started here because OverShotMethod does not start it.
                    StartCoroutine(WaitToDisper());
                    OverShotMethod();
                }
                break;
            case ButtomPrompStates.OverShot:
            case ButtomPrompStates.Missed:
                // Translate defaults to local space, so the prompt sinks at OverShotSpeed units
                // per second along its own down axis.
                transform.Translate(Vector3.down * OverShotSpeed * Time.deltaTime);
                break;
        }
    }

    /// <summary>
    /// The wait lets the failed or hit animation play before ObjectPool.Recycle takes the prompt
    /// back.
    /// </summary>
    IEnumerator WaitToDisper()
    {
        yield return new WaitForSeconds(2);
        ObjectPool.Recycle(this);
    }

    /// <summary>
    /// Each key is accepted from WASD, from the arrows, or as a joystick button. The number given
    /// is appended to form Unity's "joystick button N" key name.
    /// </summary>
    void PressingMethod()
    {
        switch (AllocatedKey)
        {

            case SensitiveKeys.XorLeft:
                OverPressingMethod(KeyCode.A, KeyCode.LeftArrow, 2);
                break;
            case SensitiveKeys.AorDown:
                OverPressingMethod(KeyCode.S, KeyCode.DownArrow, 0);
                break;
            case SensitiveKeys.YorUp:
                OverPressingMethod(KeyCode.W, KeyCode.UpArrow, 3);
                break;
            case SensitiveKeys.BorRight:
                OverPressingMethod(KeyCode.D, KeyCode.RightArrow, 1);
                break;
        }

    }

    void OverPressingMethod(KeyCode WasdKey,KeyCode ArrowsKey, int ButtonNumber)
    {
        if (Input.GetKeyDown(WasdKey) || Input.GetKeyDown(ArrowsKey) || Input.GetKeyDown("joystick button " + ButtonNumber))
        {
            // Bands from top to bottom: (BawOffset, HitOffset] is a Miss, (Normal, Baw] is Baw,
            // (Good, Normal] is Normal, (Perfect, Good] is Good, ±Perfect is Perfect, and [-Good,
            // -Perfect) is Normal. Example with anchor y 0 and offsets 1, 0.6, 0.4, 0.2, 0.05: y
            // 0.8 gives Miss, 0.5 gives Baw, 0.1 gives Good, -0.1 gives Normal. A press above
            // HitOffset is ignored.
            if (transform.position.y <= (TargetPromp.transform.position.y + HitOffset))
            {
                if (transform.position.y > TargetPromp.transform.position.y + BawOffset)
                {
                    MissPressMethod();
                }
            }
            if (transform.position.y <= (TargetPromp.transform.position.y + BawOffset))
            {
                if (transform.position.y > TargetPromp.transform.position.y + NormalOffset)
                {
                    BawPressMethod();
                }
            }
            if (transform.position.y <= (TargetPromp.transform.position.y + NormalOffset))
            {
                if (transform.position.y > TargetPromp.transform.position.y + GoodOffset)
                {
                    NormalPressMethod();
                }
            }
            if (transform.position.y <= (TargetPromp.transform.position.y + GoodOffset))
            {
                if (transform.position.y > TargetPromp.transform.position.y + PerfectOffset)
                {
                    GoodPressMethod();
                }
            }
            if (transform.position.y <= (TargetPromp.transform.position.y + PerfectOffset))
            {
                if (transform.position.y >= TargetPromp.transform.position.y - PerfectOffset)
                {
                    PerfectPressMethod();
                }
            }
            if (transform.position.y < TargetPromp.transform.position.y - PerfectOffset)
            {
                if (transform.position.y >= TargetPromp.transform.position.y - GoodOffset)
                {
                    NormalPressMethod();
                }
            }
        }
    }

    /// <summary>
    /// Every grade method updates HitAmount before changing CurrState, because HitsAmountHitMehtod
    /// only counts while the prompt is still Going.
    /// </summary>
    void MissPressMethod()
    {
        HitsAmountHitMehtod(-1);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Miss);
        CurrState = ButtomPrompStates.Missed;
        StartCoroutine(WaitToDisper());
    }

    /// <summary>
    /// Baw scores nothing and sets Missed, so the prompt sinks and shows the failed animation.
    /// </summary>
    void BawPressMethod()
    {
        HitsAmountHitMehtod(0);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Baw);
        CurrState = ButtomPrompStates.Missed;
        StartCoroutine(WaitToDisper());
    }

    void NormalPressMethod()
    {
        HitsAmountHitMehtod(1);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Normal);
        CurrState = ButtomPrompStates.Hitted;
        PlayHittedAndPressMethod();
        StartCoroutine(WaitToDisper());
    }

    void GoodPressMethod()
    {
        HitsAmountHitMehtod(2);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Good);
        CurrState = ButtomPrompStates.Hitted;
        PlayHittedAndPressMethod();
        StartCoroutine(WaitToDisper());
    }
    void PerfectPressMethod()
    {
        HitsAmountHitMehtod(3);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Perfect);
        CurrState = ButtomPrompStates.Hitted;
        PlayHittedAndPressMethod();
        StartCoroutine(WaitToDisper());
    }

    /// <summary>
    /// An overshoot costs 2, while a Miss press costs 1. The recycle for this case is scheduled by
    /// MovingMethod.
    /// </summary>
    void OverShotMethod()
    {
        HitsAmountHitMehtod(-2);
        TargetManager.TextSpawnerMethod(ButtonsSequenceManager.TypeOfHits.Miss);
        CurrState = ButtomPrompStates.OverShot;
    }

    /// <summary>
    /// Only the first result per prompt changes the manager's totals, because every caller leaves
    /// Going right after calling this.
    /// </summary>
    void HitsAmountHitMehtod(int Amount)
    {
        if (CurrState == ButtomPrompStates.Going)
        {
            if (Amount < 0){
                // A penalty applies only if it would not drop HitAmount below zero, and it is
                // otherwise skipped entirely rather than clamped. Example: with HitAmount 1 and an
                // Amount of -2, nothing changes. AccumulatedBeats grows only from non-negative
                // amounts and is never reduced here.
                if (TargetManager.HitAmount >= 0 - Amount)
                {
                    TargetManager.HitAmount += Amount;
                }
            }
            else if (Amount >= 0)
            {
                TargetManager.HitAmount += Amount;
                TargetManager.AccumulatedBeats += Amount;
            }
            
        }
    }

    /// <summary>
    /// DelegateAnim is set on the anchor's AnimDelegatorScript before the anchor's press animation
    /// starts.
    /// </summary>
    void PlayHittedAndPressMethod()
    {
        switch (Exporer.CurrentInput)
        {
            case Explore_Movement.InputType.MouseAndKey:
                PrompDeler.DelegateAnim = DelegateAnims[0];
                OwnAmminator.Play(HittedAnims[0]);
                PrompAmminator.Play(PressAnims[0]);
                break;
            case Explore_Movement.InputType.PcController:
                PrompDeler.DelegateAnim = DelegateAnims[1];
                OwnAmminator.Play(HittedAnims[0]);
                PrompAmminator.Play(PressAnims[1]);
                break;
        }
    }

    /// <summary>
    /// Each of the four AllocatedKey values replaces the argument with a GameObject.Find result for
    /// its anchor name, so the argument is returned only for a value outside those four cases.
    /// </summary>
    GameObject AnchorFindingMethod(GameObject Turner)
    {
        switch (AllocatedKey)
        {
            case SensitiveKeys.XorLeft:
                Turner = GameObject.Find("Anchor 1");
                break;
            case SensitiveKeys.AorDown:
                Turner = GameObject.Find("Anchor 2");
                break;
            case SensitiveKeys.YorUp:
                Turner = GameObject.Find("Anchor 3");
                break;
            case SensitiveKeys.BorRight:
                Turner = GameObject.Find("Anchor 4");
                break;
        }
        return Turner;
    }


}
