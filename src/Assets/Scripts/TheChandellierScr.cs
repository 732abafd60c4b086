/*
 * Tracks a falling object: touching a Player-tagged collider sets Killed, and touching a
 * Floor-tagged one freezes its rigidbody, zeroes its velocity, sets Feel and turns its collider
 * off.
 */
using UnityEngine;

public class TheChandellierScr : MonoBehaviour 
{

	public bool Killed;
	public bool Feel;

	void OnTriggerEnter(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			Killed = true;
		}

		if(Detektor.gameObject.tag == "Floor")
		{
			this.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | 
				RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | 
				RigidbodyConstraints.FreezeRotationZ | RigidbodyConstraints.FreezeRotationX | 
					RigidbodyConstraints.FreezeRotationY;
			this.rigidbody.velocity = Vector3.zero;
			Feel = true;
			this.collider.enabled = false;
		}
	}

	// Use this for initialization
	void Start () 
	{
		Killed = false;
		Feel = false;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(this.rigidbody.useGravity)
		{
			// Adds 1.3 times gravity's y to vertical speed every frame, on top of the physics
			// step, and zeroes x and z; with gravity at -9.81, speed drops by about 12.75 per
			// frame.
			this.rigidbody.velocity = new Vector3(0f, this.rigidbody.velocity.y + 
			                                      (Physics.gravity.y * 1.3f), 0f);
		}
	}
}
