/*
 * Runs a fish that swims inside a water volume at constant speed and explodes when it touches the
 * player. In Idle, FixedUpdate sets velocity to MoveVector times Values[0], and Update flips
 * MoveVector's components at the edges of the water's box collider. Non-player collisions reflect
 * the heading and add spin. A player collision switches to Exploding and plays the clip named in
 * Stringers[0]. When the sprite frame named in Stringers[1] shows, a player within Values[2] is
 * tossed with force Values[3] and loses Values[4] health. When the clip finishes, the fish
 * deactivates itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoomFishScript : MonoBehaviour
{
	public enum FishStates
	{
		/// <summary>
		/// Idle is 1, so a CurrState left at the default 0 matches neither case in UberM and gets
		/// zero velocity in FixedUpdate.
		/// </summary>
		Idle = 1,
		Exploding
	}
	public FishStates CurrState;

	public enum TypeOfBounces
	{
		Normal,
		Aleatorio
	}
	public TypeOfBounces Bounces;

	Vector3 MoveVector;
	GameObject WaterPool;

	tk2dSprite Spritter;
	tk2dSpriteAnimator Amminator;

	GameObject PlayerS;
	Explore_Movement Explorer;
	PlayerHeatlhScript LifeP;

	public List< StringsBuilder > Stringers = new List<StringsBuilder>();
	public List < FloatsBuilder > Values = new List<FloatsBuilder>();
	public List < AudioClipsBuilder > Sounds = new List<AudioClipsBuilder>();

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions ();

	bool HasBoomed;

	void OnCollisionEnter (Collision Detektor)
	{
		if(Detektor.gameObject.tag != "Player")
		{
			ContactPoint contact = Detektor.contacts[0];
			Vector3 pos = contact.point;

			switch(Bounces)
			{
				case TypeOfBounces.Normal:
				{
					// The heading is mirrored across the contact normal: moving (1,0) into a wall
					// with normal (-1,0) gives (-1,0).
					MoveVector = Vector3.Reflect(MoveVector, contact.normal);

					// Atan2(x, y) measures the heading angle from the +y axis. Its sine, after
					// adding the current z spin, scales the torque by Values[1].
					float rot = Mathf.Atan2(MoveVector.x, MoveVector.y);

					float end = rot + this.rigidbody.angularVelocity.z;

					float final = Mathf.Sin(end);

					this.rigidbody.AddTorque(new Vector3( 0, 0, final) * Values[1].ParamValue);
					break;
				}

			}
		}
		else if(Detektor.gameObject.tag == "Player")
		{
			SphereCollider Sphare = GetComponent< SphereCollider >();

			CurrState = FishStates.Exploding;

			Amminator.Play(Stringers[0].Text);
		}
	}

	void OnTriggerStay (Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Water")
		{
			// Only the last water object the fish overlapped is kept; WaterEdgeBouncer reads its
			// bounds every Idle frame.
			if(WaterPool != Detektor.gameObject)
			{
				WaterPool = Detektor.gameObject;
			}
		}
	}
		
	void Start ()
	{
		Spritter = GetComponent<tk2dSprite> ();
		Amminator = GetComponent<tk2dSpriteAnimator> ();

		MoveVector = new Vector3 (Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f), 0.0f);
	}

	void FixedUpdate ()
	{
		if(CurrState == FishStates.Idle)
		{
			this.rigidbody.velocity = new Vector3(MoveVector.x * Values[0].ParamValue, MoveVector.y * Values[0].ParamValue, 0.0f);
		}
		else
		{
			this.rigidbody.velocity = Vector3.zero;
		}
	}

	void Update () 
	{
		UberM ();
	}


	void UberM ()
	{
		if(PlayerS == null)
		{
			// The player is looked up each frame until found; no state logic runs before that.
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else
		{
			if(Explorer == null)
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			if(LifeP == null)
			{
				LifeP = PlayerS.GetComponent<PlayerHeatlhScript>();
			}

			switch(CurrState)
			{
				case FishStates.Idle:
				{
					WaterEdgeBouncer();
					break;
				}
				case FishStates.Exploding:
				{
					BoomingM ();
					break;
				}
			}
		}
	}

	void BoomingM ()
	{
		if(!Amminator.IsPlaying(Stringers[0].Text) )
		{
			Amminator.Play(Stringers[0].Text);
		}

		// HasBoomed makes the damage apply once per explosion, even though the trigger frame stays
		// on screen for several Updates.
		if(!HasBoomed && Spritter.CurrentSprite.name == Stringers[1].Text)
		{
			HasBoomed = true;
			transform.rotation = Quaternion.Euler(Vector3.zero);
			Collider[] Collideres = Physics.OverlapSphere(transform.position, Values[2].ParamValue);
			GameObject[] ColGO = new GameObject[Collideres.Length];

			for(int i=0; i< Collideres.Length; i++)
			{
				ColGO[i] = Collideres[i].gameObject;
			}

			// The effects run once for every overlapping collider whose object is the player.
			foreach(GameObject Element in ColGO)
			{
				if(Element == PlayerS)
				{
					Explorer.Over_State = Explore_Movement.Player_States.Tossed;
					// Upward modifier 0.2 with Impulse mode gives an instant push that is partly
					// lifted upward.
					PlayerS.rigidbody.AddExplosionForce(Values[3].ParamValue, transform.position, Values[2].ParamValue, 0.2f, ForceMode.Impulse);
					LifeP.CurrentHealth -= Mathf.RoundToInt(Values[4].ParamValue);
				}
			}
				
			audio.PlayOneShot(Sounds[0].Clip);
		}
		// Completing the clip resets HasBoomed before deactivation, so the fish can explode again
		// if it is re-enabled.
		Amminator.AnimationCompleted = BoomDelgator;
	}

	void BoomDelgator (tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
	{
		HasBoomed = false;
		gameObject.SetActive (false);
	}

	void WaterEdgeBouncer ()
	{
		// The flip happens only while the fish is moving outward, so a fish still touching the
		// edge after flipping keeps its new direction. For example, y = 0.5 at the top edge
		// becomes -0.5, and the next frame leaves it as it is.
		if(GetComponent<SphereCollider>().bounds.max.y >= WaterPool.GetComponent<BoxCollider>().bounds.max.y)
		{
			if(MoveVector.y > 0.0f)
			{
				MoveVector.y *= -1;
			}
		}
		else if(GetComponent<SphereCollider>().bounds.min.y <= WaterPool.GetComponent<BoxCollider>().bounds.min.y)
		{
			if(MoveVector.y < 0.0f)
			{
				MoveVector.y *= -1;
			}
		}

		if(GetComponent<SphereCollider>().bounds.max.x >= WaterPool.GetComponent<BoxCollider>().bounds.max.x)
		{
			if(MoveVector.x > 0.0f)
			{
				MoveVector.x *= -1;
			}
		}
		else if(GetComponent<SphereCollider>().bounds.min.x <= WaterPool.GetComponent<BoxCollider>().bounds.min.x)
		{
			if(MoveVector.x < 0.0f)
			{
				MoveVector.x *= -1;
			}
		}	
	}
}
