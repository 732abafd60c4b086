/*
 * Falls at a set fraction of gravity and returns to the pool on touching the floor. For example,
 * gravity -9.81 with FractionOfG 10 gives -0.981.
 */
using UnityEngine;

public class LeafRecycler : MonoBehaviour {
	
	public int FractionOfG;
	private Vector3 MovementVector;
	
	void OnTriggerEnter(Collider HeIsHere) {
		if(HeIsHere.gameObject.tag == "Floor") {
			ObjectPool.Recycle<LeafRecycler>(this);
		}
		
		
	}
	
	// Use this for initialization
	void Start () {
		MovementVector.y = Physics.gravity.y / FractionOfG;
		rigidbody.velocity = MovementVector;
	}
	
	
		void Update () {
		}
}
