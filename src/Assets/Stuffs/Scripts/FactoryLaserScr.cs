/*
 * Pooled projectile that grows while flying, then shrinks and fades after a hit. OnEnable resets
 * rotation, scale, lights, velocity and the ignore flags each time the object comes out of the
 * pool. Update runs Moving, Hitted and Faded in turn. While Moving, trigger contacts call ImpactM,
 * which either uses up an IgnoredCollisions slot or adds drag and moves to Hitted. Faded waits
 * WaitToFade seconds after the particles start, then hands the object to ObjectPool.Recycle.
 */
using UnityEngine;

public class FactoryLaserScr : MonoBehaviour 
{
	public enum LaserStates
	{
		Moving,
		Hitted,
		Faded,
	}
	public float RottVal;
	public float ReSizerSpeed;
	public Vector3 MoveVect;
	public float Speed;
	public float ImpactDrag;
	public int Damage;
	public float PushForce;
	private float MaxTime;
	public float DieTime;
	/// <summary>
	/// Seconds between the end of the shrink and recycling.
	/// </summary>
	private float WaitToFade = 2;
	private float LightsIntent;
	public Light[] Lights;
	public bool[] IgnoredCollisions;
	private bool HittedPlayer;
	public LaserStates CurrState;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	private void OnTriggerEnter ( Collider Detektor )
	{
		if(CurrState == LaserStates.Moving)
		{
			if(Detektor.gameObject.tag == "Player")
			{
				// Damages the player and pushes it along the laser's current flight direction.
				Trackingtong.PlayerDamageAndToss(Detektor.gameObject, Damage, rigidbody.velocity.normalized, PushForce);
				HittedPlayer = true;
				ImpactM();
			}
			else if(Detektor.gameObject.tag == "Explosion")
			{
			}
			else
			{
				ImpactM ();
			}
		}
	}
	
	private void OnEnable()
	{
		transform.rotation = Quaternion.Euler(0, 0, RottVal);
		// The first enable caches Lights[0]'s intensity as the glow target, since all lights are
		// then zeroed for the grow-in.
		if(LightsIntent == 0)
		{
			LightsIntent = Lights[0].intensity;
		}
		InstantLightsMakerM(0);
		transform.localScale = Vector3.zero;
		rigidbody.velocity = Vector3.zero;
		rigidbody.drag = 0;
		rigidbody.velocity = new Vector3(MoveVect.x * Speed, MoveVect.y * Speed, 0);
		HittedPlayer = false;
		for(int i = 0; i < IgnoredCollisions.Length; ++i)
		{
			IgnoredCollisions[i] = false;
		}
		CurrState = LaserStates.Moving;
	}
	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}
	
	private void UberM()
	{
		switch(CurrState)
		{
			case LaserStates.Moving:
				MovingM();
				break;
			case LaserStates.Hitted:
				HittedM();
				break;
			case LaserStates.Faded:
				FadedM();
				break;
		}
	}
	
	private void FadedM()
	{
		if(Time.time >= MaxTime)
		{
			MoveVect = Vector3.zero;
			ObjectPool.Recycle(this);
		}
	}
	
	private void HittedM()
	{
		LightsMakerM(0);
		if(ReSizerShrinkM(0))
		{
			rigidbody.velocity = Vector3.zero;
			particleSystem.Play();
			MaxTime = Time.time + WaitToFade;
			CurrState = LaserStates.Faded;
		}
	}
	
	private void ImpactM ()
	{
		if(!HittedPlayer)
		{
			if(IgnoredCollisions.Length > 0)
			{
				// Each non-player hit sets the first false flag and keeps flying. The laser stops
				// only when every flag is already true; with two slots it passes two obstacles and
				// stops at the third. A player hit stops it at once.
				for(int i= 0; i < IgnoredCollisions.Length; ++i)
				{
					if(IgnoredCollisions[i] == false)
					{
						IgnoredCollisions[i] = true;
						break;
					}
					else if(i == IgnoredCollisions.Length -1)
					{
						rigidbody.drag = ImpactDrag;
						CurrState = LaserStates.Hitted;
					}
				}
			}
			else
			{
				rigidbody.drag = ImpactDrag;
				CurrState = LaserStates.Hitted;
			}
		}
		else
		{
			rigidbody.drag = ImpactDrag;
			CurrState = LaserStates.Hitted;
		}
	}
	
	
	private void MovingM()
	{
		ReSizerGrowM(1);
		LightsMakerM(LightsIntent);
	}
	
	
	private bool ReSizerShrinkM (float TargetSize)
	{
		bool TheReturn = false;
		if(transform.localScale.z > TargetSize)
		{
			// Shrinks 1.5 times faster than it grows, by a fixed amount per frame, not per second.
			float SizeToReduce = ReSizerSpeed * 1.5f;
			transform.localScale = new Vector3(transform.localScale.x - SizeToReduce, transform.localScale.y - SizeToReduce, transform.localScale.z - SizeToReduce);
		}
		else
		{
			TheReturn = true;
		}
		return TheReturn;
	}
	
	
	private bool ReSizerGrowM (float TargetSize)
	{
		bool TheReturn = false;
		if(transform.localScale.z < TargetSize)
		{
			transform.localScale = new Vector3(transform.localScale.x + ReSizerSpeed, transform.localScale.y + ReSizerSpeed, transform.localScale.z + ReSizerSpeed);
		}
		else
		{
			TheReturn = true;
		}
		return TheReturn;
	}
	
	private void InstantLightsMakerM(float Intent)
	{
		for(int i = 0; i < Lights.Length; ++i)
		{
			Lights[i].intensity = Intent;
		}
	}
	
	private void LightsMakerM (float Intent)
	{
		// Only the last light is checked for having reached the target.
		if(Lights[Lights.Length-1].intensity != Intent)
		{
			for(int i = 0; i < Lights.Length; ++i)
			{
					// Speed, also the flight speed, serves as the per-frame lerp fraction toward
					// the target intensity.
					Lights[i].intensity = Mathf.Lerp(Lights[i].intensity, Intent, Speed);
			}
		}
	}
}
