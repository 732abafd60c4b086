/*
 * Casts a ray along world forward each frame and places LightObject at this object's x and y, Diff
 * in front of the hit object's own position. With Disables set, it stops after the first hit.
 */
using UnityEngine;

public class LightBackPositionerScript : MonoBehaviour {

	public GameObject LightObject;
	public float Diff;
	public bool Disables;

	// Update is called once per frame
	void Update () {
		ObjectPositionerMethod(LightObject, Diff);
	}

	void ObjectPositionerMethod(GameObject ObjectToMove, float Diff) {
		RaycastHit Hit;
		if(Physics.Raycast(transform.position, Vector3.forward, out Hit)) {
			Vector3 Target = Hit.transform.position;
			ObjectToMove.transform.position = new Vector3(transform.position.x, transform.position.y, Target.z - Diff);
			if(Disables) {
				enabled = false;
			}
		}
	}
}
