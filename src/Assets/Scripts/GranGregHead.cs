using UnityEngine;
using System.Collections.Generic;

public class GranGregHead : MonoBehaviour
{
	private bool InCombat; // Tells us if the player is in combat or is far away from this part

	// Series of numeric storage variables (transforms etc.)
	public Vector3 TargetPos; // position where this part will try to go to
	public Vector3 PrePos; // This part's previous position (used to determine it's rotation)
	private Vector3 LaunchVector;

	// Collision and combat related variables
	public GrandGregFightScript.PieceStates CurrState;
	public SphereCollider SphePher; // strike area collider
	private tk2dSprite Spritter; // this part's sprite
	private tk2dSpriteAnimator Amminator; // this part's animator
	private GrandGregFightScript GrandGreg;
	public GameObject PlayerS; // The player
	public Explore_Movement Explorer; // Player movement script
	private PlayerHeatlhScript PlayerLife; // Player Health
	
	// Basic attack and health variables (different sets for each part)
	public AttackStates CurrAttaState;

	// Customizable aspect variables that aren't floats or ints
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<FloatsBuilder> Values = new List<FloatsBuilder>(); // This stores a list of all the floats in one site
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();



	public enum AttackStates
	// Determines the attack state, this is a set of more generalised attack states
	{
		Launched=0, // Rocketing through the air
		Landing=1, // colliding with the ground, area trigger so still yellow
	}

	private void OnTriggerEnter(Collider Detektor)
	// Determines hit detection for this part, the main way damage happens is through this or through the method below
	{
		// Triggers do nothing while Idle or Vulnerable, so a resting part never hurts the player.
		if(CurrState == GrandGregFightScript.PieceStates.Attacking) // Only deals damage if in attacking state
		{
			switch(CurrAttaState)
			// Different settings based on attack state
			{
			case AttackStates.Launched:
					if(Detektor.gameObject == PlayerS)
					// Player collision, which is all this deals damage to during flight
					{
						// The knockback x sign follows the facing, which follows the sign of the x
						// velocity.
						if(Spritter.FlipX == true) // Direction based on sprite direction
						{GrandGreg.PlayerDamageAndToss(PlayerS,Explorer,PlayerLife,Mathf.RoundToInt(Values[3].ParamValue),new Vector3(1.0f,0.4f,0f),1.8f);}
						else
						{GrandGreg.PlayerDamageAndToss(PlayerS,Explorer,PlayerLife,Mathf.RoundToInt(Values[3].ParamValue),new Vector3(-1.0f,0.4f,0f),1.8f);}
					}
					if(Detektor.gameObject.tag == "Floor")
					// Floor hit detection, stops it's flight and sets it to land
					{
						rigidbody.velocity = new Vector3(rigidbody.velocity.x,0f,0f);
						// Freezing Y stops any bounce off the floor. Only Z rotation stays free,
						// so the impulse below makes it roll along the ground.
						rigidbody.constraints = RigidbodyConstraints.FreezePositionY|RigidbodyConstraints.FreezeRotationX|RigidbodyConstraints.FreezeRotationY;
						// FlipX is true while moving right (see LaunchedMethod), so the torque
						// sign makes it roll in its direction of travel at twice the launch
						// strength.
						if(Spritter.FlipX == true)
						{rigidbody.AddTorque(new Vector3(0,0,-1)*Values[0].ParamValue*2f,ForceMode.Impulse);}
						else
						{rigidbody.AddTorque(new Vector3(0,0,1)*Values[0].ParamValue*2f,ForceMode.Impulse);}
						Trackingtong.AuSourceStopper(audio);
						Trackingtong.PlayOneShotOnSpecific(audio,AuClips[2].Clip); // Impact noise
						// Leaving Launched stops LaunchedMethod from adding force. A later Floor
						// or ForestLeaves trigger while in Landing makes the part Vulnerable.
						CurrAttaState = AttackStates.Landing; // Lands it on the floor
					}
					if(Detektor.gameObject.tag == "ForestLeaves")
					// Same as the above but this one is for the Dark Forest since instead of the floor it has to hit the leaves
					{
						rigidbody.velocity = new Vector3(0f,rigidbody.velocity.y,0f);
						rigidbody.useGravity = true;
						Trackingtong.AuSourceStopper(audio);
						Trackingtong.PlayOneShotOnSpecific(audio,AuClips[2].Clip); // Impact noise
						CurrAttaState = AttackStates.Landing;
					}
				break;
				case AttackStates.Landing:
					if(Detektor.gameObject.tag == "Floor")
						// Damage section for this part, meant to land on the part and make the return to the main body possible
						{
							rigidbody.useGravity = false;
							Trackingtong.AuSourceStopper(audio);
							Trackingtong.PlayOneShotOnSpecific(audio,AuClips[2].Clip); // Damage noise
							CurrState = GrandGregFightScript.PieceStates.Vulnerable;
						}
					if(Detektor.gameObject.tag == "ForestLeaves")
						// Same as the above but this one is for the Dark Forest since instead of the floor it has to hit the leaves
						{
							rigidbody.velocity = new Vector3(0f,0f,0f);
							rigidbody.useGravity = false;
							Trackingtong.AuSourceStopper(audio);
							Trackingtong.PlayOneShotOnSpecific(audio,AuClips[2].Clip); // Damage noise
							CurrState = GrandGregFightScript.PieceStates.Vulnerable;
						}
					break;
			}
		}
	}

	void OnCollisionEnter(Collision Detektor)
	// Player detection, from here it detects if the player has touched this part
	{
		if(Detektor.gameObject == PlayerS)
		{
			InCombat = true;
		}
	}

	void Start () 
	// Locates and stores necessary items/values from the scene and unity
	{
		// Needs a scene object with exactly this name carrying GrandGregFightScript, otherwise
		// later calls on GrandGreg fail.
		GrandGreg = GameObject.Find("Super Gregory Manager").GetComponent<GrandGregFightScript>();
		Spritter = GetComponent<tk2dSprite>();
		Amminator = GetComponent<tk2dSpriteAnimator>();
		CurrState = GrandGregFightScript.PieceStates.Idle;
		PrePos = transform.position;
		// Values needs at least five entries: 0 current speed, 1 and 2 idle speed range, 3 damage,
		// 4 slowdown step. Anims and AuClips need three each.
		Values[0].ParamValue = Random.Range(Values[1].ParamValue,Values[2].ParamValue);
	}

	void Update () 
	// This part is meant to be impervious to it's parent script's status
	{
		// Player, then its components, are found on separate frames, so OverMethod first runs a
		// frame after both are set. A player without Explore_Movement keeps this branch retrying.
		if(PlayerS == null)
			// Locates player in case it's null
		{PlayerS = Trackingtong.PlayerFindingMethod3();}
		else if(Explorer==null)
			// Deals with locating the script that moves the player
		{
			PlayerLife=PlayerS.GetComponent<PlayerHeatlhScript>();
			Explorer=PlayerS.GetComponent<Explore_Movement>();
		}
		else
			// Runs if the player is found
		{
			OverMethod();
		}
	}

	void OverMethod()
		// Like the Update method above but it's separated so it only runs once the player has been found
	{
		switch(CurrState)
		{
		case GrandGregFightScript.PieceStates.Idle: // Just floats within it's allocated area
			{
				GrandGreg.MakeAnimPlay(Amminator,Anims[0].Text);
				GotoIdleMethod();
			} 
			break;
		case GrandGregFightScript.PieceStates.Attacking: // Activated once an attack starts
			{
				switch(CurrAttaState)
				{
				case AttackStates.Launched: // This part is travelling through the sky
					LaunchedMethod();
					break;
				case AttackStates.Landing: // This part is still flying but slams into the floor and is forced stopped
					break;
				}
			} 
			break;
		case GrandGregFightScript.PieceStates.Vulnerable: // When attacking is over but it's off or dealing with damage to itself
			{
				VulnerableMethod();
			} 
			break;
		}
	}

	void VulnerableMethod()
		// Runs while this object is damageable
	{
		GrandGreg.CollsManagerMethod(SphePher,false,true);
		if(InCombat == false) // If player not detected
		{
			GrandGreg.MakeAnimPlay(Amminator,Anims[0].Text);
		}
		else // If player is detected
		{
			// Slingshot attacks never start the damage animation.
			if(Explorer.IsAttacking == true && Explorer.Fight_States == Explore_Movement.Fighting_States.Attacking && Explorer.Attack_HUD_Select != Explore_Movement.Attack_HUD_Objects.Slingshot)
				// Sets it off in case the player attacks it
			{
				MakeDamageM();
			}
			// This assignment replaces any other completion handler on the animator, and it is set
			// again every frame.
			Amminator.AnimationCompleted = DamageDelgator;
		}
		LandingMethod();
	}

	public void MakeDamageM()
		// Makes damage anim play
	{
		GrandGreg.MakeAnimPlay(Amminator,Anims[1].Text);
	}


	void DamageDelgator(tk2dSpriteAnimator Minator, tk2dSpriteAnimationClip Clipper)
		// Delegator that causes the idle anim to play once the damage anim's over
	{
		GrandGreg.MakeAnimPlay(Amminator,Anims[0].Text);
	}

	void LandingMethod()
		// Plays when this part has landed on the ground, this is meant to deal with a problem where this doesn't stop when it lands on front of the boss
	{
		if(!Amminator.IsPlaying(Anims[1].Text))
		{GrandGreg.MakeAnimPlay(Amminator,Anims[0].Text);}
		// Inside the ±0.005 band the slide counts as stopped and x is zeroed. Outside it, x moves
		// toward zero by Values[4] each frame, e.g. -2 with Values[4] = 0.5 gives -1.5 next frame.
		if(rigidbody.velocity.x >0.005f || rigidbody.velocity.x < -0.005f)
		{
			// Spin is damped by 1.4×Values[4] while sliding and 2.2×Values[4] once stopped. Inside
			// ±0.01 rotation is frozen instead.
			if(rigidbody.angularVelocity.z < -0.01f)
			// Determines the horizontal motion of this part and rotates it based on it
			{
				rigidbody.angularVelocity = new Vector3(rigidbody.angularVelocity.x,rigidbody.angularVelocity.y,rigidbody.angularVelocity.z+Values[4].ParamValue*1.4f);
			}
			else if(rigidbody.angularVelocity.z > 0.01f)
			{
				rigidbody.angularVelocity = new Vector3(rigidbody.angularVelocity.x,rigidbody.angularVelocity.y,rigidbody.angularVelocity.z-Values[4].ParamValue*1.4f);
			}
			else
			{
				rigidbody.freezeRotation = true;
			}
			if(rigidbody.velocity.x < 0f)
			// Determines horizontal momentum 
			{
				rigidbody.velocity = new Vector3(rigidbody.velocity.x+Values[4].ParamValue,rigidbody.velocity.y,0f);
			}
			else
			{
				rigidbody.velocity = new Vector3(rigidbody.velocity.x-Values[4].ParamValue,rigidbody.velocity.y,0f);
				rigidbody.angularVelocity = new Vector3(rigidbody.angularVelocity.x,rigidbody.angularVelocity.y,rigidbody.angularVelocity.z-Values[4].ParamValue/2f);
			}
		}
		else
		{
			rigidbody.velocity = new Vector3(0f,rigidbody.velocity.y,0f);
			if((rigidbody.velocity.x <= 0.005f || rigidbody.velocity.x >= -0.005f)
			   && (rigidbody.velocity.y <= 0.005f || rigidbody.velocity.y >= -0.005f)
			   && (rigidbody.velocity.z <= 0.005f || rigidbody.velocity.z >= -0.005f))
			{
				CurrState = GrandGregFightScript.PieceStates.Vulnerable;
			}
			if(rigidbody.angularVelocity.z < -0.01f)
			// Determines the horizontal motion of this part and rotates it based on it
			{
				rigidbody.angularVelocity = new Vector3(rigidbody.angularVelocity.x,rigidbody.angularVelocity.y,rigidbody.angularVelocity.z+Values[4].ParamValue*2.2f);
			}
			else if(rigidbody.angularVelocity.z > 0.01f)
			{
				rigidbody.angularVelocity = new Vector3(rigidbody.angularVelocity.x,rigidbody.angularVelocity.y,rigidbody.angularVelocity.z-Values[4].ParamValue*2.2f);
			}
			else
			{
				rigidbody.freezeRotation = true;
			}
		}
	}
	
	void LaunchedMethod ()
	// Method that determines the launch of this part, 
	{
		if(rigidbody.velocity.x >0f)
		{
			if(Spritter.FlipX == false)
			{Spritter.FlipX = true;}
		}
		else
		{
			if(Spritter.FlipX == true)
			{Spritter.FlipX = false;}
		}
		GrandGreg.MakeAnimPlay(Amminator,Anims[2].Text);
		// A missing flight clip stops the audio rather than leaving the previous loop playing.
		if(AuClips[1].Clip != null)
		{
			Trackingtong.PlayLoopedOnSpecific(audio,AuClips[1].Clip);
		}
		else
		{
			Trackingtong.AuSourceStopper(audio);
		}
		GrandGreg.CollsManagerMethod(SphePher,true,true);
		// This force is added every frame while Launched, so the part keeps speeding up along the
		// fixed launch direction until a Floor or ForestLeaves trigger switches it to Landing.
		rigidbody.AddForce(LaunchVector*Values[0].ParamValue);
	}

	public void LauncherMehtor()
		// Method that launches this part, this is done from the parent script
	{
		// Cleared at launch so a new contact with the player is needed before damage can show
		// after landing.
		InCombat = false;
		// The direction is taken once, at launch, and normalised so only Values[0] sets the force
		// size. A part sitting on the player's position gets a zero vector and is not pushed.
		LaunchVector = (PlayerS.transform.position-transform.position).normalized;
		PrePos = transform.position;
		CurrState = GrandGregFightScript.PieceStates.Attacking;
		// Launch strength replaces the random idle speed with 1.8 times the upper idle bound, so
		// with Values[2] = 5 the force factor is 9. GotoIdleMethod draws a new random speed later.
		Values[0].ParamValue = Values[2].ParamValue*1.8f;
		CurrAttaState = AttackStates.Launched;
	}



	void GotoIdleMethod()
	// Determines where this part goes and where it's facing unless interrupted
	{
		if(AuClips[0].Clip != null)
		{
			Trackingtong.PlayLoopedOnSpecific(audio,AuClips[0].Clip);
		}
		else
		{
			Trackingtong.AuSourceStopper(audio);
		}
		GrandGreg.CollsManagerMethod(SphePher,true,false);
		GrandGreg.MakeAnimPlay(Amminator,Anims[0].Text);
		// When this returns true, PrePos is reset and a new speed is drawn for the next leg.
		if(GrandGreg.GregPartFollowerMethod2(transform.position,TargetPos,PrePos,Values[0].ParamValue,Spritter,GrandGreg.IdleFlip,0.0002f,rigidbody,false)==true)
			// There are 2 different kinds of flipping systems based on what's flipped and what's not
		{
			PrePos = transform.position;
			Values[0].ParamValue = Random.Range(Values[1].ParamValue,Values[2].ParamValue);
		}
	}
}
