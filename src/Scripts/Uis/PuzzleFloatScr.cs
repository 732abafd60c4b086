/*
 * Makes an object float by easing it each frame toward a base position plus curve-driven offsets,
 * with timed cycles whose length, speed and offset size are re-randomised at each cycle end.
 * Update first refreshes the base position, then lets a requested state take over only near the
 * start of a cycle, then moves the object. The state that drives motion (PreState) lags the
 * requested one (CurrState) until that hand-off.
 */
using UnityEngine;

public class PuzzleFloatScr : MonoBehaviour 
{
    public Vector3 BasePos;
    public float MinSpeed;
    public float MaxSpeed;
    float CurrSpeed;
    float StartTime;
    float MaxTime;
    float TimeHolder;
    float Lerper;
    /// <summary>
    /// LocalPos re-reads BasePos from the object's own position every frame, so offsets apply from
    /// wherever it is now; OtherPos keeps whatever BasePos was set to.
    /// </summary>
    public Poosers PosMode = Poosers.LocalPos;
    public Floaters CurrState = Floaters.Idle;
    Floaters PreState = Floaters.Idle;
    public CurvesBuilder IdleCurve;
    public CurvesBuilder FastCurve;
    public CurvesBuilder FastCurveY;

    public enum Floaters
    {
        Idle,
        Agressive,
        AgressiveY,
        Glitched,
        NoFloat,
    }
    public enum Poosers
    {
        LocalPos,
        OtherPos,
    }

    void Start () 
    {
        TimeHolderMakerM();
        
    }
	
    void Update () 
    {
        PosModeHandlerM(); 
        PreStateMakerM();
        FloaterM();
    }
    void FloaterM()
    {
        float CurrTime = Time.time;
        if (CurrTime > MaxTime)
        {
            // CurrSpeed is the fraction of the remaining gap closed per frame, not scaled by frame
            // time.
            CurrSpeed = Random.Range(MinSpeed, MaxSpeed);
            #region Curve Make Offset based on state
            switch(CurrState)
            {
                case Floaters.Idle:
                IdleCurve.Offset = Random.Range(IdleCurve.MinOffset, IdleCurve.MaxOffset);
                    break;
                case Floaters.Agressive:
                FastCurve.Offset = Random.Range(FastCurve.MinOffset, FastCurve.MaxOffset);
                    break;
                case Floaters.AgressiveY:
                FastCurveY.Offset = Random.Range(FastCurveY.MinOffset, FastCurveY.MaxOffset);
                    break;
                case Floaters.Glitched:
                    break;
            }
            #endregion
            // The next cycle begins where the old one ended, so cycles chain without gaps; e.g.
            // CurveTime 2 gives a cycle of 1.6 to 2.4 seconds.
            StartTime = MaxTime;
            MaxTime = StartTime + TimeHolder * Random.Range(0.8f, 1.2f);
        }
        else
        {
            // InverseLerp clamps, so Lerper stays within 0 to 1 across the cycle.
            Lerper = Mathf.InverseLerp(StartTime, MaxTime, CurrTime);
            #region Pos Make baseed on Prest
            switch (PreState)
            {
                case Floaters.Idle:
                    PosMakerM(IdleCurve);
                    break;
                case Floaters.Agressive:
                    PosMakerM(FastCurve);
                    break;
                case Floaters.AgressiveY:
                    PosMakerM(FastCurveY);
                    break;
                case Floaters.NoFloat:
                    PosMakerM();
                    break;
                case Floaters.Glitched:
                    break;
            }
            #endregion
        }
    }
    void PosMakerM()
    {
        // NoFloat eases straight back to BasePos using MaxSpeed as the per-frame fraction.
        transform.position = Vector3.Lerp(transform.position, BasePos, MaxSpeed);
    }
    void PosMakerM(CurvesBuilder Curver)
    {
        // Each axis is BasePos plus Offset times that axis curve at the cycle fraction; e.g.
        // Offset 0.5 and CurveY 0.4 raise Y by 0.2.
        Vector3 HolderPos = new Vector3(BasePos.x + Curver.Offset * Curver.CurveX.Evaluate(Lerper), BasePos.y + Curver.Offset * Curver.CurveY.Evaluate(Lerper), BasePos.z + Curver.Offset * Curver.CurveZ.Evaluate(Lerper));
        transform.position = Vector3.Lerp(transform.position, HolderPos, CurrSpeed);
    }
    void PreStateMakerM()
    {
        // With Lerper clamped, a switch waits for the first 2.5% of a cycle, e.g. 0.1 s of a 4 s
        // cycle.
        if (PreState != CurrState && Lerper >= -0.025f && Lerper <= 0.025f)
        {
            StartTime = Time.time;
            TimeHolderMakerM();
            MaxTime = StartTime + TimeHolder;
            PreState = CurrState;
        }
    }
    void TimeHolderMakerM()
    {
        // NoFloat has no case, so the previous TimeHolder is kept.
        switch (CurrState)
        {
            case Floaters.Idle:
                TimeHolder = IdleCurve.CurveTime;
                break;
            case Floaters.Agressive:
                TimeHolder = FastCurve.CurveTime;
                break;
            case Floaters.AgressiveY:
                TimeHolder = FastCurveY.CurveTime;
                break;
            case Floaters.Glitched:
                TimeHolder = 1;
                break;
        }
    }
    public void MakeStateM(Floaters ToMake)
    {
        // Takes effect only at the next cycle start via PreStateMakerM.
        CurrState = ToMake;
    }
    void PosModeHandlerM()
    {
        switch(PosMode)
        { 
            case Poosers.LocalPos:
                BasePos = transform.position;
                break;
            case Poosers.OtherPos:
                break;
        }
    }
    /// <summary>
    /// Sets both states so the new curve drives motion at once, bypassing the cycle-start wait.
    /// </summary>
    public void InmeaditeMaker(Floaters ToMake)
    {
        CurrState = ToMake;
        PreState = ToMake;
    }
}
