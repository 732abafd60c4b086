using UnityEngine;

public class ConstantMoverScr : MonoBehaviour {
    public Vector3 MoveVect;
    public float Speed;
	
	// Update is called once per frame
	void Update () {
        // Moves in local space, scaled by frame time, so Speed is in units per second.
        transform.Translate(MoveVect * Speed * Time.deltaTime);
	}
}
