using UnityEngine;

public class LarviesFallingScript : MonoBehaviour
{
	//A larvie drops in from above; it can only kamikaze once it has touched the floor.
	public bool TouchDown;

	void OnEnable()
	{
		TouchDown = false;
	}

	void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Floor")
		{
			TouchDown = true;
		}
	}
}
