/*
 * Compares the current x rotation with the starting one and sets right when it falls more than
 * Diff below it, or left when it rises more than Diff above it.
 */
using UnityEngine;

public class LighRotatingScript : MonoBehaviour {

	Quaternion InititialRot;
	public float Diff;
	public float Speed;

	bool left, right;
	void Start () {
		InititialRot = transform.rotation;
	}
	
	// Update is called once per frame
	void Update () {
		if(transform.rotation.eulerAngles.x < InititialRot.eulerAngles.x - Diff) {
			right = true;
			left = false;
		}

		if(transform.rotation.eulerAngles.x > InititialRot.eulerAngles.x + Diff) {
			right = false;
			left = true;
		}
	}
}
