/*
 * Sets the world rotation from the Euler angles in Rott on each enable.
 */
using UnityEngine;

public class SetRotationOnEnable : MonoBehaviour 
{
	public Vector3 Rott;

	void OnEnable()
	{
		transform.rotation = Quaternion.Euler(Rott);
	}
}
