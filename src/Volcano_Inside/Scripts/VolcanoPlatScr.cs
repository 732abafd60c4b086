/*
 * Drives a platform that floats at its start height, sinks under the player and rises back, with a
 * one-way collider toggled from the player's movement state. FloaterM computes a vertical Speed
 * each frame, and FixedUpdate applies it as velocity. PlatformM enables PlatfColl only when the
 * player approaches from above. Once the player has pushed it below halfway and it has risen back
 * to base height, its position is frozen until the player steps off.
 */
using UnityEngine;

public class VolcanoPlatScr : MonoBehaviour
{
	public Explore_Movement Checker;
	public bool PlayerOnThis;
	/// <summary>
	/// Set when the platform has been frozen at base height with the player on it; cleared, with
	/// the Y constraint released, when the player leaves.
	/// </summary>
	bool Stted;
	/// <summary>
	/// Set once the player on the platform has pushed it into the lower half of its sink range.
	/// </summary>
	bool Fell;
	public float PlatformOffset;
	public bool PreOffset;
	tk2dSpriteAnimator PlayerMator;
	[SerializeField] float BaseHeigh;
	[SerializeField] float HeighOffset;
	[SerializeField] float MinHeigh;
	[SerializeField] float IdleForce;
	[SerializeField] float PlayerOnForce;
	public BoxCollider PlatfColl;
	public BoxCollider DroppedColl;
	//0 = Floating,
	//1 = Dropped
	public States CurrState;
	float Speed;
	public enum States
	{
		Floating,
		Dropped
	}
	
	void OnCollisionEnter(Collision IsOn)
	{
		switch(CurrState)
		{
		case States.Floating:
		{
			if(IsOn.gameObject.tag=="Player")
			{
				PlayerOnThis = true;
			}
		}
			break;
		}
	}
	
	void OnCollisionExit(Collision IsOn)
	{
		switch(CurrState)
		{
		case States.Floating:
		{
			if(IsOn.gameObject.tag=="Player")
			{
				PlayerOnThis = false;
				
				if(Stted == true)
				{
					rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
					Fell = false;
					Stted = false;
				}
			}
		}
			break;
		}
	}
	
	void Start ()
	{
		BaseHeigh = transform.position.y;
		// The platform can sink HeighOffset below its starting height before FloaterM switches to
		// the full PlayerOnForce.
		MinHeigh = BaseHeigh - HeighOffset;

		switch(CurrState)
		{
		case States.Floating:
			// PreOffset forces 0.13; otherwise a zero or negative inspector value falls back to
			// 0.065.
			if(PreOffset==true)
			{
				PlatformOffset = 0.13f;
			}
			if(PlatformOffset <=0)
			{
				PlatformOffset = .065f;
			}
			DroppedColl.enabled = false;
			break;
		case States.Dropped:
			PlatfColl.enabled = false;
			DroppedColl.enabled = false;
			break;
		}
	}
	
	void Update ()
	{
		switch(CurrState)
		{
		case States.Floating:
			PlatformM();
			FloaterM();
			break;

		case States.Dropped:
			PlatfColl.enabled = false;
			DroppedColl.enabled = false;
			// The Dropped state is reapplied every frame and never returns to Floating here.
			rigidbody.useGravity = true;
			break;
		}
	}
	
	void FixedUpdate()
	{
		if(CurrState == States.Floating)
		{
			rigidbody.velocity = new Vector3(0f, Speed, 0f);
		}
	}

	void FloaterM()
	{
		bool True = true;

		if(Stted==false)
		{
			if(transform.position.y < BaseHeigh)
			{
				if(transform.position.y >= MinHeigh)
				{
					if(PlayerOnThis == false)
					{
						// t is 0 at MinHeigh and 1 at BaseHeigh. Without a rider the upward speed
						// falls from PlayerOnForce to 0, so with PlayerOnForce 2 at the halfway
						// point Speed is 1.
						Speed = Mathf.Lerp(PlayerOnForce, 0f, Mathf.InverseLerp(MinHeigh, BaseHeigh, transform.position.y));
					}
					else if(PlayerOnThis == True)
					{
						float Lerp = Mathf.InverseLerp(MinHeigh, BaseHeigh, transform.position.y);
						// With a rider the speed only eases to IdleForce at base height, so
						// IdleForce sets how strongly the platform pushes back under the player.
						Speed = Mathf.Lerp(PlayerOnForce, IdleForce, Lerp);

						if(Lerp < 0.5f)
						{
							Fell = true;
						}
					}
				}
			}

			if(transform.position.y < BaseHeigh)
			{
				if(transform.position.y < MinHeigh)
				{
					Speed = PlayerOnForce;
				}
			}

			if(transform.position.y >= BaseHeigh)
			{
				if(transform.position.y >= MinHeigh)
				{
					Speed = 0;

					if(PlayerOnThis == true)
					{
						if(Fell == true)
						{
							// Freezing all position axes holds the platform at base height;
							// OnCollisionExit restores the Y freedom.
							rigidbody.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
							Stted = true;
						}
					}
				}
			}
			Debug.Log(Mathf.InverseLerp(MinHeigh, BaseHeigh, transform.position.y));
		}
	}

	void PlatformM()
	{
		if(PlayerMator == null)
		{
			PlayerMator = GameObject.Find("Main Character(Clone)").GetComponent<tk2dSpriteAnimator>();
		}

		if(Checker == null)
		{
			if(GameObject.Find("Main Character(Clone)").activeInHierarchy == true)
			{
				Checker = GameObject.Find("Main Character(Clone)").GetComponent<Explore_Movement>();
			}
		}
		else
		{
			// While swimming, the collider turns off as the player's water level rises to the
			// platform and back on once it drops back above it.
			if(Checker.Exp_State == Explore_Movement.Exploring_States.Swinming)
			{
				if(Checker.WaterAscend == true)
				{
					if(Checker.CurWater <= transform.position.y)
					{
						PlatfColl.enabled = false;
					}
				}
				if(Checker.WaterDescend == true)
				{
					if(Checker.CurWater > transform.position.y)
					{
						PlatfColl.enabled = true;
					}
				}
			}

			if(Checker.Exp_State == Explore_Movement.Exploring_States.Grounded)
			{
				if(PlayerOnThis == false)
				{
					PlatfColl.enabled = false;
				}
				if(PlayerOnThis == true)
				{
					if(Checker.CurAir < transform.position.y)
					{
						PlatfColl.enabled = false;
					}
				}
			}
			if(Checker.Exp_State == Explore_Movement.Exploring_States.Airborne)
			{
				// Airborne, the collider is enabled only when CurAir is at least PlatformOffset
				// above the platform and no jump animation is playing, so the player can pass up
				// through it and land on the way down.
				if(Checker.CurAir >= (transform.position.y + PlatformOffset))
				{
					if(PlayerMator.IsPlaying("L Jump A") == false)
					{
						if(PlayerMator.IsPlaying("R Jump A") == false)
						{
							PlatfColl.enabled = true;
						}
					}
				}
				else if(Checker.CurAir < (transform.position.y + PlatformOffset))
				{
					PlatfColl.enabled = false;
				}
			}
		}
	}
}
