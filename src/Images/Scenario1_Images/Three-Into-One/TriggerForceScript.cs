using UnityEngine;

/// <summary>
/// Pushes this rigidbody away from a player that touches its trigger, and optionally pulls it back
/// to its starting pose.
/// </summary>
public class TriggerForceScript : MonoBehaviour 
{
	// Multiply the forces from object that enters collider
	public float ForceDampener;
	
	// Recognize the original position of this object, meant to be used over and over again
	public bool Normalizer;
	
	// Vector to be returned
	private Vector3 ReturnVector;
	private Vector3 ReturnRotter;
	
	// The force it has to get returned
	public float ReturnForce;
	
	// Sound that makes chain swing when entering trigger
	public AudioClip ChainSound;
	
	// Repeated methods live here
	private PlayerTrackingFunctions Trackintong = new PlayerTrackingFunctions();
	
	// When an object enters this object's collider, apply replication force in that direction but object rigidbody velocity squared length times the dampener multiplier
	void OnTriggerEnter (Collider Detektor) 
	{
		// The push points from the player to this object. The impulse is squared player speed
		// times ForceDampener, e.g. speed 3 and dampener 0.5 give 4.5. The player needs a
		// rigidbody.
		if (Detektor.gameObject.tag == "Player")
		{
			// Replicate collision with thrown object with dampener by velocity
			rigidbody.AddForce((this.transform.position - Detektor.gameObject.transform.position).normalized * 
				(Detektor.gameObject.rigidbody.velocity.sqrMagnitude * ForceDampener), ForceMode.Impulse);
		}
	}
	
	// Setting properties on starting method
	void Start ()
	{
		if (Normalizer)
		{
			// The rest pose is recorded only in Start, so moving the object later does not change
			// where it returns to.
			ReturnVector = transform.position;
			ReturnRotter = transform.rotation.eulerAngles;
		}
	}
	
	// Return pushed object to their original position
	void FixedUpdate ()
	{
		if (Normalizer)
		{
			// Moving Left
			if (transform.position.x < ReturnVector.x)
			{
				// Constant-size pull toward the rest point, whatever the distance. It only applies
				// while x differs, so a y or z difference alone gets no pull here.
				rigidbody.AddForce((ReturnVector - transform.position).normalized * ReturnForce);
			}
			
			// Moving Right
			else if (transform.position.x > ReturnVector.x)
			{
				rigidbody.AddForce((ReturnVector - transform.position).normalized * ReturnForce);
			}
			
			
			// Rotating CounterClockwise
			if (transform.rotation.eulerAngles.z > 0)
			{
				// eulerAngles.z is always in 0..360. Below 180 and 180 or above take opposite
				// torque formulas.
				if (transform.rotation.eulerAngles.z < 180)
				{
					rigidbody.AddTorque((ReturnRotter - transform.rotation.eulerAngles).normalized * ReturnForce);
				}
				
				else if (transform.rotation.eulerAngles.z < 360)
				{
					if (transform.rotation.eulerAngles.z >= 180)
					{
						// Rotating Clockwise
						rigidbody.AddTorque((ReturnRotter + transform.rotation.eulerAngles).normalized * ReturnForce);
					}
				}
				
				
				
			}

			
			// Moving Up
			if (transform.position.y > ReturnVector.y)
			{
				// Extra downward pull while above the rest height, on top of the return force.
				rigidbody.AddForce(Vector3.down * ReturnForce);
			}
			
			// Reproduce Chain sound
			Trackintong.PlayLoopedOnSpecific(audio, ChainSound);

		}
	}// End of FixedUpdate Method
}// End of Script
