using UnityEngine;

public partial class PuzzleEyesScr : MonoBehaviour {
    //the eye only slides on its face, so the depth stays the one it holds at
    void RefHoldistModderM(ref Vector3 MoveVector)
    {
        // Edits the caller's vector in place. x and y pass through unchanged.
        MoveVector = new Vector3(MoveVector.x, MoveVector.y, HoldPos.z);
    }
}
