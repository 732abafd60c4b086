using UnityEngine;

public class TreeBigElevatorStopperScr : MonoBehaviour {

	//==============================================================================================================================
	
	//A simple system like the one in the huge crate, but has more checks allowed for this pc game.

	
	//The elevator it'll stops
	public GameObject BigElevatorObjt;
	
	//The y where it should stop
	public float TopY;
	
	//==============================================================================================================================
	
	//Check if the platform is on its designated position
	void Update () 
	{
		// Checked with >=, so an elevator that passes TopY between frames still stops.
		if(BigElevatorObjt.transform.position.y >= TopY)
		{
			//The platform's components are deactibaded.
			BigElevatorObjt.GetComponent<PlatformScript>().enabled = false;
			BigElevatorObjt.GetComponent<MovingPlatformScript>().Active = false;
						
			//The collider is enable for the trigger
			BigElevatorObjt.collider.enabled = true;
			
			//the rigidbody is fully frozen (even if is normally is isn't)
			BigElevatorObjt.rigidbody.constraints = RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
			// Freezing the position keeps the body still, and clearing the velocity removes any
			// motion left over.
			BigElevatorObjt.rigidbody.velocity = new Vector3(0,0,0);
			// Also stops the elevator's sound.
			BigElevatorObjt.audio.Stop();
			
			//Deactive this gameobject for memory
			gameObject.SetActive(false);
		}
	}
}
