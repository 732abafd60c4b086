/*
 * Component exposing one inspector-editable AnimationCurve as a public field.
 */
using UnityEngine;

public class CurveHolderScr : MonoBehaviour {
    public AnimationCurve Curver;
}
