using UnityEngine;

public class InverseGravityScr : MonoBehaviour 
{
	void FixedUpdate ()
	{
		rigidbody.velocity *= -1.0f;
		
	}
}
