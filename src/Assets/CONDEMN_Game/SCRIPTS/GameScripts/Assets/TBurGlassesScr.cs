using UnityEngine;

public class TBurGlassesScr : MonoBehaviour {
	//	the torque to make the glasses spin
	public float BaseTorque;
	//	and the speed to make the flight
	public float BaseSpeed;
	//this is the vect that'll carry the direction
	public Vector3 BaseVect;
	// Use this for initialization
	void Start () 
	{
		rigidbody.AddForce(BaseVect * BaseSpeed, ForceMode.Impulse);
		rigidbody.AddTorque(Vector3.forward * BaseTorque, ForceMode.Impulse);
		// The impulses are applied once. Disabling the script afterwards leaves the rigidbody
		// moving on its own.
		this.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
