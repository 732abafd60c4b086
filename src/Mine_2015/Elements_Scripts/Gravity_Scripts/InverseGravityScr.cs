/*
 * Accelerates the body against Physics.gravity, so its net gravity points upward.
 */
using UnityEngine;

public class InverseGravityScr : MonoBehaviour 
{
	void FixedUpdate ()
	{
		rigidbody.AddForce((rigidbody.useGravity ? -2.0f : -1.0f) * Physics.gravity, ForceMode.Acceleration);
		
	}
}
