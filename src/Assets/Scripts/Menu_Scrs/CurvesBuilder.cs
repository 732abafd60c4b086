/*
 * Serializable bundle of three per-axis AnimationCurves with float offset and time settings.
 */
using UnityEngine;

[System.Serializable]
public class CurvesBuilder{
    public float Offset;
    public float MinOffset;
    public float MaxOffset;
    public float CurveTime;
    public AnimationCurve CurveX;
    public AnimationCurve CurveY;
    public AnimationCurve CurveZ;
}
