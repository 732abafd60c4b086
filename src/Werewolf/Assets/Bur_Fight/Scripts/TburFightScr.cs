/*
 * Drives an enemy through a state machine: Update calls UberM, which first enables the right one
 * of its two box colliders for the current state and then runs that state's per-frame method.
 * State changes come from three places: collisions and triggers (floor landings, hitting the
 * player, a water switch or a layer-11 object), animation-completed callbacks that states
 * re-register every frame on the tk2d animator, and public entry points such as StartTackleM,
 * StartTornadoM, MakeHurtingM and MakeWakeM. ManagerM supplies clip names by index, and Values
 * supplies tuning numbers by index, with Values[2] reused as the deadline for timed states.
 */
using UnityEngine;
using System.Collections.Generic;

public class TburFightScr : MonoBehaviour 
{
	/// <summary>
	/// Chooses which of the two box colliders SetCollsM enables: the side one only, the tall one
	/// only, both or neither.
	/// </summary>
	public enum BoxerMakers
	{
		SetSide,
		SetTall,
		BothOn,
		BothOff
	}
	/// <summary>
	/// UberM dispatches on these values; Waiting has no case there, so nothing runs for it each
	/// frame.
	/// </summary>
	public enum Staters
	{
		Inactive,
		Swinming,
		AtPos,
		PreppingAttack,
		NonTburAttacking,
		Tornadoing,
		Tackling,
		Bitting,
		Waiting,
		Crashing,
		Hurting,
		Falling,
		Grounded,
		Damaged,
		AwaitingWater,
		WakeUpping,
		Sliding
	}
	/// <summary>
	/// Flip combinations for the tk2d sprite; FlipperM always sets both FlipX and FlipY for each
	/// value.
	/// </summary>
	public enum SpritterFlipper
	{
		Normal,
		FlipX,
		FlipY,
		FlipBoth
	}

	/// <summary>
	/// Read for clip names through Anims by index, and for the fight phase, camera state, attack
	/// timing and Checker flag.
	/// </summary>
	public TBurFightManager ManagerM;
	/// <summary>
	/// Indexed tuning numbers: for example 0 is the arrival tolerance, 1 the swim speed, 5 the
	/// tackle speed and 9 the bite ray length. Index 2 is overwritten at runtime with a Time.time
	/// deadline.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public ParticleSystem Particler;
	public ParticleSystem Bubbler;
	public GameObject LazerSwitchElect;
	public FactoryWorldWaterManager WaterManager;
	/// <summary>
	/// Taken from the first Water-tagged trigger this object overlaps and kept from then on;
	/// AwaitingWaterM and ElectricityDisablerM read WaterBounds, so that overlap has to happen
	/// before they run.
	/// </summary>
	private GameObject WaterObjt;
	private BoxCollider WaterBounds;
	/// <summary>
	/// The point the enemy swims toward and turns to face; nothing in this class assigns it.
	/// </summary>
	public Vector3 TargetPos;
	/// <summary>
	/// A direction rather than a position: OnTriggerEnter picks a step away from a water switch,
	/// and HurtingM applies it each frame.
	/// </summary>
	private Vector3 BackingUpPos;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	/// <summary>
	/// Looked up through PlayerFindingMethod2 the first time a method needs it, then cached.
	/// </summary>
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private tk2dSprite Spritter;
	private tk2dSpriteAnimator Minator;
	public Staters CurrState;
	/// <summary>
	/// The state entered when the PreppingAttack clip completes.
	/// </summary>
	public Staters ToState;
	private BoxCollider SideCollider;
	private BoxCollider TallCollider;

	// Use this for initialization
	void Start () 
	{
		Spritter = GetComponent<tk2dSprite>();
		Minator = GetComponent<tk2dSpriteAnimator>();
		// Needs at least two BoxColliders on this object; in component order, the first is the
		// side collider and the second is the tall one.
		BoxCollider[] Colls = GetComponents<BoxCollider>();
		SideCollider = Colls[0];
		TallCollider = Colls[1];
	}
	/// <summary>
	/// Only Falling reacts to solid collisions. Landing on a Floor-tagged object turns gravity off,
	/// stops motion, plays clip 9 and switches to Grounded.
	/// </summary>
	void OnCollisionEnter(Collision Detektor)
	{
		switch(CurrState)
		{
		case Staters.Swinming:
			break;
			
		case Staters.AtPos:
			break;
			
		case Staters.PreppingAttack:
			break;
			
		case Staters.NonTburAttacking:
			break;
			
		case Staters.Tornadoing:
			break;
			
		case Staters.Tackling:
			break;
			
		case Staters.Falling:
			if(Detektor.gameObject.tag == "Floor")
			{
				this.rigidbody.useGravity = false;
				this.rigidbody.velocity = Vector3.zero;
				Minator.Play(ManagerM.Anims[9].Text);
				CurrState = Staters.Grounded;
			}
			break;
			
		case Staters.Bitting:
			break;
		}
	}
	void OnTriggerEnter(Collider Detektor)
	{
		switch(CurrState)
		{
		case Staters.Swinming:
			break;
			
		case Staters.AtPos:
			break;
			
		case Staters.PreppingAttack:
			break;
			
		case Staters.NonTburAttacking:
			break;
			
		case Staters.Tornadoing:
			if(Detektor.gameObject.tag == "Player")
			{
				// Contact during the tornado damages the player by Values[15] and tosses them with
				// force Values[16].
				DamageItM(Values[15].ParamValue, Values[16].ParamValue);
			}
			break;
			
		case Staters.Tackling:
			if(Detektor.gameObject.tag == "Player")
			{
				DamageItM(Values[13].ParamValue, Values[14].ParamValue);
			}
			else if(Detektor.gameObject.GetComponent<TBurFightWaterSwitch>())
			{
				this.rigidbody.velocity = Vector3.zero;
				Minator.Play(ManagerM.Anims[6].Text);
				if(Detektor.gameObject.transform.position.x < this.transform.position.x)
				{
					if(this.transform.position.y >= Detektor.gameObject.transform.position.y)
					{
						BackingUpPos = new Vector3(1f, 1f, 0f);
					}
					else
					{
						BackingUpPos = new Vector3(1f, 0f, 0f);
					}
				}
				else
				{
					if(this.transform.position.y >= Detektor.gameObject.transform.position.y)
					{
						BackingUpPos = new Vector3(-1f, 1f, 0f);
					}
					else
					{
						BackingUpPos = new Vector3(-1f, 0f, 0f);
					}
				}

				CurrState = Staters.Hurting;
				// Turns the sprite toward the switch, flipping it on x when the switch lies to the
				// left.
				if(Detektor.gameObject.transform.position.x < this.transform.position.x)
				{
					FlipperM(SpritterFlipper.FlipX);
				}
				else
				{
					FlipperM(SpritterFlipper.Normal);
				}
				Bubbler.Stop();
			}
			else if(Detektor.gameObject.layer == 11)
			{
				// Any other layer-11 object ends the tackle in Crashing. The x speed is read
				// before zeroing so the sprite keeps facing the way it was moving.
				float v = this.rigidbody.velocity.x;
				this.rigidbody.velocity = Vector3.zero;
				Minator.Play(ManagerM.Anims[7].Text);
				CurrState = Staters.Crashing;
				if(v >= 0f)
				{
					FlipperM(SpritterFlipper.Normal);
				}
				else
				{
					FlipperM(SpritterFlipper.FlipX);
				}
				Bubbler.Stop();
			}
			break;
			
		case Staters.Falling:
			if(Detektor.gameObject.tag == "Floor")
			{
				this.rigidbody.useGravity = false;
				this.rigidbody.velocity = Vector3.zero;
				Minator.Play(ManagerM.Anims[9].Text);
				// Unlike the collision path, this landing also resets constraints so that only z
				// position and x/y rotation stay frozen.
				this.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | 
					RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				CurrState = Staters.Grounded;
			}
			break;
			
		case Staters.Bitting:
			break;

		// While sliding, the player is hit only when ahead of the enemy by more than Values[19] in
		// the facing direction. Unflipped faces +x and flipped faces -x; with the enemy at x 0 and
		// a margin of 1, a player at 1.5 is hit when unflipped and a player at 0.5 is not.
		case Staters.Sliding:
			if(Detektor.gameObject.tag == "Player")
			{
				if(!Spritter.FlipX)
				{
					if(Detektor.gameObject.transform.position.x > 
					   this.transform.position.x + Values[19].ParamValue)
					{
						DamageItM(Values[17].ParamValue, Values[18].ParamValue);
					}
				}
				else
				{
					if(Detektor.gameObject.transform.position.x < 
					   this.transform.position.x - Values[19].ParamValue)
					{
						DamageItM(Values[17].ParamValue, Values[18].ParamValue);
					}
				}
			}
			break;
		}
	}

	void OnTriggerStay(Collider Detektor)
	{
		// Caches only the first water volume found; later overlaps with other water objects are
		// ignored.
		if(WaterObjt == null && Detektor.gameObject.tag == "Water")
		{
			WaterBounds = Detektor.gameObject.GetComponent<BoxCollider>();
			WaterObjt = Detektor.gameObject;
		}
	}

	void OnTriggerExit(Collider Detektor)
	{
		// Clearing MadeBite when the player leaves stops a pending bite in BittingM from dealing
		// damage, and lets MakeBiteM start a new one.
		if(Detektor.gameObject.tag == "Player")
		{
			MadeBite = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}

	/// <summary>
	/// Colliders are set before the state method runs, so a state change made during this frame
	/// gets its colliders on the next frame.
	/// </summary>
	private void UberM()
	{
		CollsManagerM();
		switch(CurrState)
		{
		case Staters.Inactive:
			break;
			
		case Staters.Swinming:
			RottingM(true);
			BiteDetectM();
			SwinmmingM();
			break;
			
		case Staters.AtPos:
			RottingM(false);
			break;
			
		case Staters.PreppingAttack:
			RottingM(false);
			AttackPreppingM();
			// Clears the vertical flip that SwinmmingM sets when swimming left.
			if(Spritter.FlipY)
			{
				Spritter.FlipY = false;
			}
			break;
			
		case Staters.NonTburAttacking:
			RottingM(false);
			break;
			
		case Staters.Tornadoing:
			RottingM(false);
			TornadoingM();
			break;
			
		case Staters.Tackling:
			// Tackling uses the parameterless RottingM, which also flips the sprite by horizontal
			// velocity.
			RottingM();
			break;
			
		case Staters.Crashing:
			RottingM(false);
			CrashingM();
			break;
			
		case Staters.Hurting:
			RottingM(false);
			HurtingM();
			break;
			
		case Staters.Falling:
			FallingM();
			break;
			
		case Staters.Grounded:
			GroundedM();
			break;
			
		case Staters.Damaged:
			DamagedM();
			break;
			
		case Staters.WakeUpping:
			WakeUppingM();
			break;
			
		case Staters.AwaitingWater:
			AwaitingWaterM();
			break;

		case Staters.Bitting:
			RottingM(true);
			BittingM();
			break;

		case Staters.Sliding:
			SlidingM();
			break;
		}
	}
	/// <summary>
	/// Bounces between the x limits Values[11] on the left and Values[12] on the right at speed
	/// Values[10]. The velocity sign check prevents a second reversal while the enemy is still past
	/// a limit on the frame after turning.
	/// </summary>
	private void SlidingM()
	{
		if(this.transform.position.x <= Values[11].ParamValue)
		{
			if(this.rigidbody.velocity.x < 0f)
			{
				Spritter.FlipX = false;
				this.rigidbody.velocity = new Vector3(Values[10].ParamValue, 0f, 0f);
				return;
			}
		}

		if(this.transform.position.x >= Values[12].ParamValue)
		{
			if(this.rigidbody.velocity.x > 0f)
			{
				Spritter.FlipX = true;
				this.rigidbody.velocity = new Vector3( - Values[10].ParamValue, 0f, 0f);
			}
		}
	}
	/// <summary>
	/// While the water's top is more than Values[8] above the enemy, it rises at 0.85 times
	/// WaterManager.Vals[1] per second and returns to AtPos once the water manager reports Idle.
	/// Otherwise, clip 14 plays when the current clip ends.
	/// </summary>
	private void AwaitingWaterM()
	{
		if(WaterBounds.bounds.max.y > 
		   this.transform.position.y + Values[8].ParamValue)
		{
			Minator.Play(ManagerM.Anims[3].Text);
			this.transform.Translate(Vector3.up * 
			                         (WaterManager.Vals[1].ParamValue * 0.85f) * 
			                         Time.deltaTime);
			if(WaterManager.CurrFluidState == FactoryWorldWaterManager.SalsaStates.Idle)
			{
				CurrState = Staters.AtPos;
			}
		}
		else
		{
			// Assigning with = replaces the callback rather than adding another, so re-registering
			// every frame does not stack handlers.
			Minator.AnimationCompleted = GroundControlDelgator;
		}
	}
	private void GroundControlDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		Minator.Play(ManagerM.Anims[14].Text);
	}
	/// <summary>
	/// Plays clip 12 and enters WakeUpping; when that clip ends, WakeUpDelgator presses the water
	/// switch, widens the camera and starts AwaitingWater.
	/// </summary>
	public void MakeWakeM()
	{
		this.rigidbody.velocity = Vector3.zero;
		this.rigidbody.constraints = RigidbodyConstraints.FreezePositionZ | 
			RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		Minator.Play(ManagerM.Anims[12].Text);
		CurrState = Staters.WakeUpping;
	}
	private void WakeUppingM()
	{
		Minator.AnimationCompleted = WakeUpDelgator;
	}
	private void WakeUpDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		Minator.Play(ManagerM.Anims[13].Text);
		WaterManager.UpSwitchPressM(0f, false);
		ManagerM.CurrCameraState = TBurFightManager.CameraStates.BiggerPicture;
		CurrState = Staters.AwaitingWater;
	}
	/// <summary>
	/// Waits for the Values[2] deadline set by MakeHurtingM. In FirstPhase1 or FirstPhase2 it goes
	/// back to Grounded; in any other phase it slides at Values[10] in a random direction, with y
	/// frozen so the slide stays level.
	/// </summary>
	private void DamagedM()
	{
		if(Time.time > Values[2].ParamValue)
		{
			if(ManagerM.CurrDamageLevel == TBurFightManager.DamageLevels.FirstPhase1 ||
			   ManagerM.CurrDamageLevel == TBurFightManager.DamageLevels.FirstPhase2)
			{
				Minator.Play(ManagerM.Anims[10].Text);
				CurrState = Staters.Grounded;
			}
			else
			{
				Minator.Play(ManagerM.Anims[16].Text);
				// The integer Random.Range excludes its upper bound, so it yields 0 to 99, and the
				// test below 50 gives an even split.
				if(Random.Range(0, 100) < 50)
				{
					Spritter.FlipX = false;
					this.rigidbody.velocity = new Vector3(Values[10].ParamValue, 0f, 0f);
				}
				else
				{
					Spritter.FlipX = true;
					this.rigidbody.velocity = new Vector3(-Values[10].ParamValue, 0f, 0f);
				}

				this.rigidbody.constraints = RigidbodyConstraints.FreezePositionY | 
					RigidbodyConstraints.FreezePositionZ | 
						RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
				CurrState = Staters.Sliding;
			}
		}
	}
	private void GroundedM()
	{
		Minator.AnimationCompleted = GroundDelgator;
	}
	private void GroundDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		Minator.Play(ManagerM.Anims[10].Text);
	}
	/// <summary>
	/// Caps downward speed at 0.75 times gravity: with gravity at -9.81, any speed below -7.36 is
	/// reset to (0, -7.36, 0). Locking x keeps the fall straight down.
	/// </summary>
	private void FallingM()
	{
		this.rigidbody.useGravity = true;
		this.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | 
			RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		if(this.rigidbody.velocity.y < Physics.gravity.y * 0.75f)
		{
			this.rigidbody.velocity = new Vector3(0f, 
			                                      Physics.gravity.y * 0.75f, 0f);
		}
	}
	/// <summary>
	/// Backs away along BackingUpPos at Values[6] units per second until the hurt clip ends;
	/// HurtDelgator then plays clip 8 and drops the enemy into Falling.
	/// </summary>
	private void HurtingM()
	{
		this.transform.Translate(BackingUpPos * Values[6].ParamValue * Time.deltaTime);
		Minator.AnimationCompleted = HurtDelgator;
	}
	private void HurtDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		Minator.Play(ManagerM.Anims[8].Text);
		this.rigidbody.useGravity = true;
		CurrState = Staters.Falling;
	}
	private void CrashingM()
	{
		Minator.AnimationCompleted = CrashDelgator;
	}
	private void CrashDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		Minator.Play(ManagerM.Anims[3].Text);
		CurrState = Staters.NonTburAttacking;
	}
	/// <summary>
	/// Until the Values[2] deadline set by StartTornadoM, pulls the player toward the enemy at
	/// Values[4] units per second. After the deadline it stops the particles and moves to
	/// NonTburAttacking.
	/// </summary>
	private void TornadoingM()
	{
		if(Time.time > Values[2].ParamValue)
		{
			Minator.Play(ManagerM.Anims[3].Text);
			Particler.Stop();
			CurrState = Staters.NonTburAttacking;
		}
		else
		{
			if(PlayerS == null)
			{
				// A frame that finds no cached player only looks it up, so the pull starts one
				// frame later.
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			}
			else
			{
				PlayerS.transform.Translate((this.transform.position - 
				                             PlayerS.transform.position).normalized * 
				                            Values[4].ParamValue * Time.deltaTime);
			}
		}
	}
	/// <summary>
	/// Once the preparation clip ends, switches to whatever state ToState holds.
	/// </summary>
	private void AttackPreppingM()
	{
		Minator.AnimationCompleted = PreppingDelgator;
	}
	private void PreppingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		CurrState = ToState;
	}
	/// <summary>
	/// Faces the player: unflipped when the player is to the right and flipped on x otherwise. If
	/// the player is not cached yet, it only looks the player up.
	/// </summary>
	private void AtPosFlipper()
	{
		if(PlayerS == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
		}
		else
		{
			FlipperM(SpritterFlipper.Normal);
			if(PlayerS.transform.position.x > this.transform.position.x)
			{
				FlipperM(SpritterFlipper.Normal);
			}
			else
			{
				FlipperM(SpritterFlipper.FlipX);
			}
		}
	}
	private void SwinmmingM()
	{
		// Arrival means being inside a square of half-width Values[0] around TargetPos; a target
		// of (5, 2) with tolerance 0.5 accepts x from 4.5 to 5.5 and y from 1.5 to 2.5.
		if(this.transform.position.x >= TargetPos.x - Values[0].ParamValue && 
		   this.transform.position.x <= TargetPos.x + Values[0].ParamValue &&
		   this.transform.position.y >= TargetPos.y - Values[0].ParamValue && 
		   this.transform.position.y <= TargetPos.y + Values[0].ParamValue)
		{
			this.rigidbody.velocity = Vector3.zero;

			// While the manager is Attacking, the enemy settles at AtPos until Time.time reaches
			// the manager's Values[13]. After that, it asks the manager to swim again if Checker
			// is set.
			if(ManagerM.CurrState == TBurFightManager.Staters.Attacking)
			{
				if(Time.time < ManagerM.Values[13].ParamValue)
				{
					Minator.Play(ManagerM.Anims[3].Text);
					AtPosFlipper();
					CurrState = Staters.AtPos;
				}
				else
				{
					if(ManagerM.Checker == true)
					{
						ManagerM.MakeTburSwinmM2();
					}
					else
					{
						Minator.Play(ManagerM.Anims[3].Text);
						AtPosFlipper();
						CurrState = Staters.AtPos;
					}
				}
			}
			else
			{
				// Outside Attacking it settles without playing clip 3.
				AtPosFlipper();
				CurrState = Staters.AtPos;
			}
		}
		else
		{
			// Otherwise it swims straight at the target at constant speed Values[1], writing the
			// velocity only when it differs.
			Vector3 U = (TargetPos - this.transform.position).normalized * Values[1].ParamValue;
				if(this.rigidbody.velocity != U)
				{
				this.rigidbody.velocity = U;
				}
			if(U.x >= 0f)
			{
				if(U.y >= 0f)
				{
					FlipperM(SpritterFlipper.Normal);
				}
				else
				{
					FlipperM(SpritterFlipper.Normal);
				}
			}
			else
			{
				// Moving left sets FlipY; with RottingM(true) turning the sprite about 180 degrees
				// toward the target, this keeps it from being drawn upside down.
				if(U.y >= 0f)
				{
					FlipperM(SpritterFlipper.FlipY);
				}
				else
				{
					FlipperM(SpritterFlipper.FlipY);
				}
			}
		}//the ifs that check it it has reached it's position
	}

	private void FlipperM(SpritterFlipper ToFlip)
	{
		switch(ToFlip)
		{
		case SpritterFlipper.Normal:
			Spritter.FlipX = false;
			Spritter.FlipY = false;
			break;
		case SpritterFlipper.FlipX:
			Spritter.FlipX = true;
			Spritter.FlipY = false;
			break;
		case SpritterFlipper.FlipY:
			Spritter.FlipX = false;
			Spritter.FlipY = true;
			break;
		case SpritterFlipper.FlipBoth:
			Spritter.FlipX = true;
			Spritter.FlipY = true;
			break;
		}
	}

	/// <summary>
	/// Turns about z so local +x points at TargetPos (a target straight up gives 90 degrees), then
	/// flips by the sign of the x velocity.
	/// </summary>
	private void RottingM()
	{
		Vector3 V = (TargetPos - this.transform.position).normalized;
		float angle = Mathf.Atan2(V.y, V.x) * Mathf.Rad2Deg;
		this.transform.rotation = Quaternion.Euler(0.0f, 0.0f, angle);
		if(this.rigidbody.velocity.x >= 0f)
		{
			FlipperM(SpritterFlipper.FlipBoth);
		}
		else
		{
			FlipperM(SpritterFlipper.FlipX);
		}
	}
	/// <summary>
	/// With true, it aims at TargetPos like the other overload but leaves flips alone; with false,
	/// it resets rotation to identity.
	/// </summary>
	private void RottingM(bool Manual)
	{
		switch(Manual)
		{
		case true:
			Vector3 V = (TargetPos - this.transform.position).normalized;
			float angle = Mathf.Atan2(V.y, V.x) * Mathf.Rad2Deg;
			this.transform.rotation = Quaternion.Euler(0.0f, 0.0f, angle);
			break;
			
		case false:
			this.transform.rotation = Quaternion.Euler(Vector3.zero);
			break;
		}
	}

	/// <summary>
	/// States with no case here (Waiting, Grounded, Damaged, AwaitingWater, WakeUpping, Sliding)
	/// keep whatever colliders the previous state set.
	/// </summary>
	private void CollsManagerM()
	{
		switch(CurrState)
		{
		case Staters.Inactive:
			SetCollsM(BoxerMakers.BothOff);
			break;
			
		case Staters.Swinming:
			SetCollsM(BoxerMakers.SetSide);
			break;
			
		case Staters.AtPos:
			SetCollsM(BoxerMakers.SetTall);
			break;
			
		case Staters.PreppingAttack:
			SetCollsM(BoxerMakers.SetTall);
			break;
			
		case Staters.NonTburAttacking:
			SetCollsM(BoxerMakers.SetTall);
			break;
			
		case Staters.Tornadoing:
			SetCollsM(BoxerMakers.SetTall);
			break;
			
		case Staters.Tackling:
			SetCollsM(BoxerMakers.SetSide);
			break;
			
		case Staters.Crashing:
			SetCollsM(BoxerMakers.BothOff);
			break;
			
		case Staters.Hurting:
			SetCollsM(BoxerMakers.BothOff);
			break;
			
		case Staters.Falling:
			SetCollsM(BoxerMakers.SetSide);
			break;

		case Staters.Bitting:
			SetCollsM(BoxerMakers.BothOff);
			break;
		}
	}
	private void SetCollsM(BoxerMakers ToSet)
	{
		switch(ToSet)
		{
		case BoxerMakers.SetSide:
			SideCollider.enabled = true;
			TallCollider.enabled = false;
			break;
			
		case BoxerMakers.SetTall:
			SideCollider.enabled = false;
			TallCollider.enabled = true;
			break;
			
		case BoxerMakers.BothOn:
			SideCollider.enabled = true;
			TallCollider.enabled = true;
			break;
			
		case BoxerMakers.BothOff:
			SideCollider.enabled = false;
			TallCollider.enabled = false;
			break;
		}
	}

	/// <summary>
	/// Sets the shared deadline Values[2] to now plus Values[3]. It does not change state, and
	/// TornadoingM checks this deadline only while in Tornadoing.
	/// </summary>
	public void StartTornadoM()
	{
		Values[2].ParamValue = Time.time + Values[3].ParamValue;
		Particler.Play();
	}

	/// <summary>
	/// Launches toward the player's current position at speed Values[5] without changing state. If
	/// the player is not cached yet, the call only looks it up and launches nothing.
	/// </summary>
	public void StartTackleM()
	{
		if(PlayerS == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
		}
		else
		{
			Bubbler.Play();
			this.rigidbody.velocity = 
			(PlayerS.transform.position - this.transform.position).normalized * 
			Values[5].ParamValue;
		}
	}

	/// <summary>
	/// Sets the deadline to now plus Values[7], plays clip 11 and enters Damaged, which DamagedM
	/// resolves once that time passes.
	/// </summary>
	public void MakeHurtingM()
	{
		Values[2].ParamValue = Time.time + Values[7].ParamValue;
		Minator.Play(ManagerM.Anims[11].Text);
		CurrState = Staters.Damaged;
	}

	/// <summary>
	/// Hides LazerSwitchElect while it is above the water's top and shows it at or below; SetActive
	/// is called only when the state actually changes.
	/// </summary>
	private void ElectricityDisablerM()
	{
		if(LazerSwitchElect.transform.position.y > WaterBounds.bounds.max.y)
		{
			if(LazerSwitchElect.activeInHierarchy)
			{
				LazerSwitchElect.SetActive(false);
			}
		}
		else
		{
			if(!LazerSwitchElect.activeInHierarchy)
			{
				LazerSwitchElect.SetActive(true);
			}
		}
	}
	/// <summary>
	/// True from the start of a bite until the damage lands, the clip ends or the player leaves the
	/// trigger; MakeBiteM will not restart a bite while it is set.
	/// </summary>
	private bool MadeBite = false;
	private bool FOundP = false;
	private RaycastHit Hitters;
	/// <summary>
	/// Casts a ray of length Values[9] along the facing direction (local +x, or -x when flipped)
	/// and starts a bite if the closest hit is the player.
	/// </summary>
	private void BiteDetectM()
	{
		FOundP = false;
		if(!Spritter.FlipX)
		{
			if(Physics.Raycast(this.transform.position, this.transform.right, out Hitters, 
			                   Values[9].ParamValue))
			{
				if(Hitters.collider.gameObject.tag == "Player")
				{
					FOundP = true;
				}
			}
		}
		else
		{
			if(Physics.Raycast(this.transform.position, -this.transform.right, out Hitters, 
			                   Values[9].ParamValue))
			{
				if(Hitters.collider.gameObject.tag == "Player")
				{
					FOundP = true;
				}
			}
		}

		if(FOundP == true)
		{
			MakeBiteM();
		}
	}
	private void BittingM()
	{
		FOundP = false;
		if(!Spritter.FlipX)
		{
			if(Physics.Raycast(this.transform.position, this.transform.right, out Hitters, 
			                   Values[9].ParamValue))
			{
				if(Hitters.collider.gameObject.tag == "Player")
				{
					FOundP = true;
				}
			}
		}
		else
		{
			if(Physics.Raycast(this.transform.position, -this.transform.right, out Hitters, 
			                   Values[9].ParamValue))
			{
				if(Hitters.collider.gameObject.tag == "Player")
				{
					FOundP = true;
				}
			}
		}

		// Damage lands at most once per bite: only from clip frame 4 on, only while the ray still
		// finds the player, and MadeBite is cleared afterward.
		if(FOundP == true && Minator.CurrentFrame >= 4 && MadeBite == true)
		{
			DamageItM2(Values[20].ParamValue, Values[21].ParamValue);
			MadeBite = false;
		}
		Minator.AnimationCompleted = BittingDelgator;
	}
	/// <summary>
	/// When the bite clip ends, asks the manager to send the enemy swimming again.
	/// </summary>
	private void BittingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		if(MadeBite == true)
		{
			MadeBite = false;
		}
		ManagerM.MakeTburSwinmM2();
	}
	/// <summary>
	/// Plays clip 15 and enters Bitting, making sure the player is looked up so BittingM can damage
	/// it.
	/// </summary>
	private void MakeBiteM()
	{
		if(MadeBite == false)
		{
			if(PlayerS == null)
			{
				Trackingtong.PlayerFindingMethod2(ref PlayerS);
			}
			Minator.Play(ManagerM.Anims[15].Text);
			CurrState = Staters.Bitting;
			MadeBite = true;
		}
	}

	/// <summary>
	/// The toss direction adds the enemy's own movement direction to the direction toward the
	/// player, then drops z; a player dead ahead on +x while the enemy moves +x gives (2, 0, 0).
	/// </summary>
	private void DamageItM2(float Damager, float Forcer)
	{
		Vector3 R = (PlayerS.transform.position - this.transform.position).normalized;
		R += this.rigidbody.velocity.normalized;
		R = new Vector3(R.x, R.y, 0f);
		Trackingtong.PlayerDamageAndToss(PlayerS, 
		                                 Mathf.RoundToInt(Damager), R, Forcer);
	}

	/// <summary>
	/// Tosses the player straight away from the enemy in the x-y plane, with the damage rounded to
	/// the nearest int.
	/// </summary>
	private void DamageItM(float Damager, float Forcer)
	{
		Vector3 R = (PlayerS.transform.position - this.transform.position).normalized;
		R = new Vector3(R.x, R.y, 0f);
		Trackingtong.PlayerDamageAndToss(PlayerS, 
		                                 Mathf.RoundToInt(Damager), R, Forcer);
	}
}
