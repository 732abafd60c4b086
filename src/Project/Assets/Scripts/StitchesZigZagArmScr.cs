/*
 * Drives one segment of a stretching arm. Each frame it first keeps the fist at the segment's far
 * edge, then steps a state machine: Growing pushes the segment along a direction and widens its
 * tiled sprite, AfterGrow keeps going at an eased speed for AfterTime seconds, and Receding pulls
 * it back at double speed. Segments chain through PreviousStrecht: a chained segment that finishes
 * receding hands Receding to the segment before it and deactivates, so the chain unwinds from the
 * newest segment back to the first. The fist script sets Holding on impact, which freezes the
 * segment because neither UberM nor PunchPlacingM acts on it.
 */
using System.Xml.Schema;
using UnityEngine;

public class StitchesZigZagArmScr : MonoBehaviour
{

    public enum Staters
    {
        Growing,
        AfterGrow,
        Receding,
        Done,
        Holding
    }

    public GameObject Fist;
    /// <summary>
    /// The segment this one grew from. Null marks the first segment, which starts at
    /// StartingOffsetX with minimum width and the fist shown; a chained segment starts at zero
    /// width.
    /// </summary>
    public GameObject PreviousStrecht;
    public float PunchOffsetX;
    public float PunchOffsetY;
    public float MinScaleX;
    public float StartingOffsetX;
    public float NormalGrowSpeed;
    public float AfterGrowSpeed;
    /// <summary>
    /// Speed used during AfterGrow. It starts at NormalGrowSpeed on enable and eases toward
    /// AfterGrowSpeed.
    /// </summary>
    private float ActSpeed;
    /// <summary>
    /// Scales a grow speed into change of tiled-sprite width per second.
    /// </summary>
    public float SpriteCompensator;
    /// <summary>
    /// Distance travelled from StartPos along the growth direction. Negative speeds while receding
    /// subtract from it.
    /// </summary>
    private float OffsetHolder;
    private Vector3 StartPos;
    /// <summary>
    /// Base growth direction; GrowPosHandlerM flips its signs by the quadrant of the parent's
    /// rotation.
    /// </summary>
    public Vector3 DirerVect;

    public float AfterTime;
    /// <summary>
    /// Time.time at which AfterGrow switches to Receding.
    /// </summary>
    private float MaxTimeHolder;

    private tk2dTiledSprite TiledSpritter;

    public Staters CurrState;
    public StitchesZigZagAnchorScr.Directions Direction;

    // Use this for initialization
    private void OnEnable()
    {
        // Reset so each activation grows from StartPos and does not continue an old offset.
        OffsetHolder = 0;
        ActSpeed = NormalGrowSpeed;
        if (TiledSpritter == null)
        {
            TiledSpritter = GetComponent<tk2dTiledSprite>();
        }
        if (PreviousStrecht == null)
        {
            switch (Direction)
            {
                case StitchesZigZagAnchorScr.Directions.ToLeft:
                    transform.localPosition = new Vector3(-StartingOffsetX, 0, 0);
                    break;
                case StitchesZigZagAnchorScr.Directions.ToRight:
                    transform.localPosition = new Vector3(StartingOffsetX, 0, 0);
                    break;
            }
            TiledSpritter.dimensions = new Vector2(MinScaleX, TiledSpritter.dimensions.y);
            Fist.SetActive(true);
        }
        else
        {
            TiledSpritter.dimensions = new Vector2(0, TiledSpritter.dimensions.y);
        }
        // Captured after the placement above, so every growth offset is measured from the
        // segment's start point.
        StartPos = transform.localPosition;
    }
    void Update()
    {
        UberM();
    }

    private void UberM()
    {
        // The fist is placed before the state step, so it follows the size and position left by
        // the previous frame.
        PunchPlacingM();
        switch (CurrState)
        {
            case Staters.Growing:
                GrowingM();
                break;
            case Staters.AfterGrow:
                AfterGrowingM();
                break;
            case Staters.Receding:
                ShrinkingM();
                break;
            case Staters.Done:
                DoneM();
                break;
        }
    }

    private void PunchPlacingM()
    {
        // In Holding and Done the fist stays where it was left.
        if (CurrState == Staters.Holding || CurrState == Staters.Done)
            return;
        StitchesZigZagFistScr FistScript = Fist.GetComponent<StitchesZigZagFistScr>();
        // Points the fist back at this segment, so the fist's trigger checks read this segment's
        // state.
        if (FistScript.ArmScr != this)
        {
            FistScript.ArmScr = this;
        }
        Bounds Boundaries = TiledSpritter.collider.bounds;
        Vector3 PunchPos = Fist.transform.position;
        // The fist x goes to the leading edge of the collider bounds, pushed out by PunchOffsetX.
        switch (Direction)
        {
            case StitchesZigZagAnchorScr.Directions.ToLeft:
                //WithOffset
                PunchPos = new Vector3(Boundaries.min.x - PunchOffsetX, PunchPos.y, PunchPos.z);
                break;
            case StitchesZigZagAnchorScr.Directions.ToRight:
                //WithOffset
                PunchPos = new Vector3(Boundaries.max.x + PunchOffsetX, PunchPos.y, PunchPos.z);
                break;
        }
        //WithOffset
        if (transform.position.y > PunchPos.y)
        {
            PunchPos = new Vector3(PunchPos.x, Boundaries.min.y + PunchOffsetY, PunchPos.z);
        }
        else
        {
            PunchPos = new Vector3(PunchPos.x, Boundaries.max.y - PunchOffsetY, PunchPos.z);
        }

        Fist.transform.rotation = transform.rotation;
        Fist.transform.position = PunchPos;
    }

    void DoneM()
    {
        // Runs every frame while Done, holding the segment at minimum width and its start offset.
        TiledSpritter.dimensions = new Vector2(MinScaleX, TiledSpritter.dimensions.y);
        switch (Direction)
        {
            case StitchesZigZagAnchorScr.Directions.ToLeft:
                transform.localPosition = new Vector3(-StartingOffsetX, 0, 0);
                break;
            case StitchesZigZagAnchorScr.Directions.ToRight:
                transform.localPosition = new Vector3(StartingOffsetX, 0, 0);
                break;
        }
    }

    private void ShrinkingM()
    {
        // Receding moves backward at twice the normal grow speed.
        GrowPosHandlerM(-NormalGrowSpeed * 2);
        SpriteSizeHandler(-NormalGrowSpeed * 2);
        switch (Direction)
        {
            case StitchesZigZagAnchorScr.Directions.ToLeft:
                // Back at its start offset the segment becomes Done. Only a chained segment passes
                // Receding on and deactivates; the first segment stays and DoneM holds it at rest.
                if (transform.localPosition.x <= -StartingOffsetX)
                {
                    CurrState = Staters.Done;
                    if (PreviousStrecht != null)
                    {
                        PreviousStrecht.GetComponent<StitchesZigZagArmScr>().CurrState = Staters.Receding;
                        gameObject.SetActive(false);
                    }
                }
                break;
            case StitchesZigZagAnchorScr.Directions.ToRight:
                if (transform.localPosition.x <= StartingOffsetX)
                {
                    CurrState = Staters.Done;
                    if (PreviousStrecht != null)
                    {
                        PreviousStrecht.GetComponent<StitchesZigZagArmScr>().CurrState = Staters.Receding;
                        gameObject.SetActive(false);
                    }
                }
                break;
        }
    }

    private void AfterGrowingM()
    {
        // Lerp by a fixed 0.1 per frame, so the easing depends on frame rate. Example:
        // NormalGrowSpeed 10 and AfterGrowSpeed 2 give 10, then 9.2, then 8.48, and so on.
        ActSpeed = Mathf.Lerp(ActSpeed, AfterGrowSpeed, 0.1f);
        GrowPosHandlerM(ActSpeed);
        SpriteSizeHandler(ActSpeed);
        if (Time.time > MaxTimeHolder)
        {
            CurrState = Staters.Receding;
        }
    }

    public void MakeAfterGrowM()
    {
        // Starts the AfterTime window from now. The timer is checked only in AfterGrowingM.
        MaxTimeHolder = Time.time + AfterTime;
        CurrState = Staters.AfterGrow;
    }

    private void GrowingM()
    {
        GrowPosHandlerM(NormalGrowSpeed);
        SpriteSizeHandler(NormalGrowSpeed);
    }

    private void SpriteSizeHandler(float SizerSpeed)
    {
        var SprSize = TiledSpritter.dimensions;
        // Width changes by speed × SpriteCompensator × deltaTime. Example: 4 × 20 × 0.02 adds 1.6
        // to the width this frame.
        TiledSpritter.dimensions = new Vector2(SprSize.x + SizerSpeed * SpriteCompensator*Time.deltaTime, SprSize.y);
    }

    private void GrowPosHandlerM(float GrowSpeed)
    {
        OffsetHolder += GrowSpeed * Time.deltaTime;
        // eulerAngles.z falls in [0, 360), so exactly one of the quadrant branches below applies.
        var ParentRot = transform.parent.localRotation.eulerAngles.z;
        Vector3 Directioner;
        Directioner = new Vector3();
        // Example: a parent at 135° lands in the second branch and the x direction is mirrored.
        if (ParentRot >= 0 && ParentRot < 90)
        {
            Directioner = new Vector3(DirerVect.x, DirerVect.y, DirerVect.z);
        }
        else if (ParentRot >= 90 && ParentRot < 180)
        {
            Directioner = new Vector3(-DirerVect.x, DirerVect.y, DirerVect.z);
        }
        else if (ParentRot >= 180 && ParentRot < 270)
        {
            Directioner = new Vector3(-DirerVect.x, -DirerVect.y, DirerVect.z);
        }
        else if (ParentRot >= 270 && ParentRot < 360)
        {
            Directioner = new Vector3(DirerVect.x, -DirerVect.y, DirerVect.z);
        }
        // Each component of the direction is weighted by the normalized sum of the parent's right
        // and up axes. Example: with an unrotated parent this is (0.707, 0.707, 0), so DirerVect
        // (1, 1, 0) becomes (0.707, 0.707, 0).
        var NormalVector = (transform.parent.transform.right + transform.parent.transform.up).normalized;

        Directioner = new Vector3(Directioner.x * NormalVector.x, Directioner.y * NormalVector.y, Directioner.z * NormalVector.z);
        Debug.Log(Directioner);

        Directioner *= OffsetHolder;

        // Position is set absolutely from StartPos rather than moved step by step, so no error
        // builds up across frames.
        transform.localPosition = StartPos + Directioner;

    }



}
