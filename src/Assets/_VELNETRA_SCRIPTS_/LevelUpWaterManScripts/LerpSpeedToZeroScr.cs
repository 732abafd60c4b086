/*
 * Damps the rigidbody's velocity toward zero each frame. It does this either always, or only while
 * a downward linecast the length of the collider's height plus 0.055 hits something.
 */
using UnityEngine;

public class LerpSpeedToZeroScr : MonoBehaviour {
	public float LerpSpeed;
	public enum Typers{AllTimes, Grounded};
	public Typers ApplyType;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		switch(ApplyType) {
		case Typers.AllTimes:
			// Lerp clamps LerpSpeed to 0..1, so 0.1 removes a tenth of the remaining velocity each
			// frame.
			rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, Vector3.zero, LerpSpeed);
			break;
		case Typers.Grounded:
			if(Physics.Linecast(transform.position,transform.position+Vector3.down*(collider.bounds.max.y - collider.bounds.min.y+ 0.055f))) {
					rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, Vector3.zero, LerpSpeed);
			}
			break;
		}
	}
}
