/*
 * Gives a pooled thrown item its launch, landing and removal. Each enable takes the throw side
 * from the player's facing, plays the spawn sound and applies one impulse of force and spin. The
 * first floor contact plays the landing sound and can spawn an impact effect, and floor contact
 * then damps the motion. ItemTyper picks removal after LifeTime seconds or on landing; Remains is
 * not recycled by this script.
 */
using UnityEngine;

public class ThrowedItemScr : MonoBehaviour
{
	public enum Directions
	{
		Left,
		Right,
	}
	public enum Typers
	{
		DisappearsOnTime,
		DisappearsOnLand,
		Remains,
	}

	/// <summary>
	/// Limits the landing sound and impact effect to the first floor hit per enable; OnEnable
	/// clears it.
	/// </summary>
	bool TouchedDown;

	public AudioClip SpawnSound;
	public AudioClip LandSound;
	public AudioClip DisableSound;

	public float LerpSpeed;
	public float ThrowSpeed;
	public float TorqueModder;

	public Vector2 ThrowVect;

	public float LifeTime;
	float MaxTimeHolder;

	public Component GroundImpactFab;

	public Directions ThrowDirr;
	public Typers ItemTyper;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnCollisionEnter(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Floor" && TouchedDown == false)
		{
			Trackingtong.PlayOneShotOnSecondary(LandSound);
			TouchedDown = true;

			if (GroundImpactFab != null)
			{
				ObjectPool.Spawn(GroundImpactFab, Detektor.contacts[0].point);
			}

			if (ItemTyper == Typers.DisappearsOnLand)
			{
				RecycleMeM();
			}
		}
	}

	void OnCollisionStay(Collision Detektor)
	{
		if (Detektor.gameObject.tag == "Floor")
		{
			// Blends velocity toward zero by LerpSpeed on each contact step: 0.1 removes a tenth
			// of the speed per call, and 1 stops it at once.
			rigidbody.velocity = Vector3.Lerp(rigidbody.velocity, Vector3.zero, LerpSpeed);
			rigidbody.angularVelocity = Vector3.Lerp(rigidbody.angularVelocity, Vector3.zero, LerpSpeed);
		}
	}

	void OnEnable()
	{
		if (GroundImpactFab != null)
		{
			// The pool is created here so Spawn in OnCollisionEnter has one to draw from.
			ObjectPool.CreatePool(GroundImpactFab);
		}

		Explore_Movement PlayerX = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();

		// Only a player facing left (left true and right false) throws left; any other combination
		// throws right.
		if (PlayerX.left == true && PlayerX.right == false)
		{
			ThrowDirr = Directions.Left;
		}
		else
		{
			ThrowDirr = Directions.Right;
		}

		Trackingtong.PlayOneShotOnSecondary(SpawnSound);
		TouchedDown = false;
		MaxTimeHolder = Time.time + LifeTime;

		// X is mirrored by side: ThrowVect (2, 3) with ThrowSpeed 4 thrown left gives an impulse
		// of (-8, 12, 0). The torque sign flips with the side, so the spin direction follows the
		// throw.
		rigidbody.AddForce(new Vector3(ThrowVect.x * (ThrowDirr == Directions.Left ? -1 : 1), ThrowVect.y, 0) * ThrowSpeed, ForceMode.Impulse);
		rigidbody.AddTorque(new Vector3(0, 0, (ThrowDirr == Directions.Left ? 1 : -1) * (ThrowSpeed * TorqueModder)), ForceMode.Impulse);
	}

	void Update()
	{
		if (ItemTyper == Typers.DisappearsOnTime)
		{
			if (Time.time > MaxTimeHolder)
			{
				RecycleMeM();
			}
		}
	}

	void RecycleMeM()
	{
		Trackingtong.PlayOneShotOnSecondary(DisableSound);
		ObjectPool.Recycle(transform);
	}
}
