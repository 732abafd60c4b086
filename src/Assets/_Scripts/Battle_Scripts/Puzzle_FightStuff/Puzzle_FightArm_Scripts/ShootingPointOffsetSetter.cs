/*
 * Each frame places this object, a child of a PuzzleHandFightScr, at one of four local offsets
 * chosen by the hand's facing direction.
 */
using UnityEngine;

public class ShootingPointOffsetSetter : MonoBehaviour
{
    private PuzzleHandFightScr HandScr;
    public Vector3 FrontOffset;	
    public Vector3 LeftSideOffset;	
    public Vector3 RightSideOffset;	
    public Vector3 BackOffset;

	// Use this for initialization
	void Start ()
    {
        // The parent lookup happens once in Start, and Update relies on it having found a hand.
        HandScr = GetComponentInParent<PuzzleHandFightScr>();	
	}
	
	// Update is called once per frame
	void Update ()
    {
        switch(HandScr.FacingDirection)
        {
            case PuzzleFightManagerScr.FacingDirections.FaceToCamera:
            transform.localPosition = FrontOffset;
            break;
            case PuzzleFightManagerScr.FacingDirections.LeftSideToCamera:
            transform.localPosition = LeftSideOffset;
            break;
            case PuzzleFightManagerScr.FacingDirections.RightSideToCamera:
            transform.localPosition = RightSideOffset;
            break;
            case PuzzleFightManagerScr.FacingDirections.BackToCamera:
            transform.localPosition = BackOffset;
            break;
        }
	}
}
