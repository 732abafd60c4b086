/*
 * Handles a thrown stone's floor contact. The first floor hit plays the landing sound once, and
 * each physics step spent touching the floor blends velocity and spin toward zero by LerpSpeed.
 */
using UnityEngine;

public class ThrowedStoneScr : MonoBehaviour
{
	bool TouchedDown;

	public AudioClip LandSound;

	public float LerpSpeed;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Floor" && TouchedDown == false)
		{
			Trackingtong.PlayOneShotOnSecondary(LandSound);
			TouchedDown = true;
		}
	}

	void OnCollisionStay(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Floor")
		{
			rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, Vector3.zero, LerpSpeed);
			rigidbody.angularVelocity = Vector3.Lerp(rigidbody.angularVelocity, Vector3.zero, LerpSpeed);
		}
	}

	void Start()
	{
	
	}

	void Update()
	{
	
	}
}
