/*
 * Drives a crusher that repeats a cycle: it waits, presses along its own negative up axis, rests
 * after impact, then rises back to its start coordinate, with timing from StartTime and
 * GroundTime. Update advances the timed states, FixedUpdate holds the pressing velocity, and
 * OnCollisionEnter ends a press when it hits a floor or platform tag, spawning two pooled dust
 * objects. Rigidbody constraints freeze the crusher fully between moves and free only its travel
 * axis while it moves. During a press, a player touching the crushing face either triggers the
 * attached PitfallScript if grounded or is pushed if airborne.
 */
using UnityEngine;

public class MachacabolaScr : MonoBehaviour
{
	public Component RightDust;
	/// <summary>
	/// Offset of the right dust spawn from this object's position. Together with LeftDustPos, it
	/// also bounds the crushing face in the player collision checks.
	/// </summary>
	public Vector3 RightDustPos;
	public Component LeftDust;
	public Vector3 LeftDustPos;
	public float StartTime;
	public float FallingSpeed;
	public float GroundTime;
	/// <summary>
	/// The Time.time at which the current Waiting or Grounded phase ends.
	/// </summary>
	private float MaxTime;
	public float RisingSpeed;
	/// <summary>
	/// Start coordinate on the travel axis (y for Downer and Upper, x for Righter and Lefter),
	/// recorded in Start and used by RisingM as the stopping point.
	/// </summary>
	private float MaxHeigh;
	public Staters CurrState;
	
	public enum Staters{Waiting,Pressing,Rising,Grounded}
	public Directions Direction;


	/// <summary>
	/// Direction does not set the travel vector, which always comes from transform.up. It only
	/// selects which coordinate and comparison RisingM uses and which constraints are freed, so it
	/// must match the object's rotation.
	/// </summary>
	public enum Directions{Downer,Upper,Lefter,Righter}
	
	private PitfallScript Pitfaller;

	void OnCollisionEnter(Collision JumperDetector)
	{
		// Ground contact matters only while Pressing; contacts in the other states are ignored.
		if(JumperDetector.gameObject.tag == "Floor" || JumperDetector.gameObject.tag == "Platform" || JumperDetector.gameObject.tag == "BackPlane" || JumperDetector.gameObject.tag == "BackPlatform")
			switch(CurrState){
			case Staters.Pressing: HitTheGroundM();
				break;
			case Staters.Grounded: break;
			case Staters.Rising: break;
			}
		else
			if(JumperDetector.gameObject.tag == "Player" && CurrState == Staters.Pressing){
				// Only the first contact point is tested.
				Vector3 ObjectPosition = JumperDetector.contacts[0].point;
				Vector3 MachacabollaPos = transform.position;
				Explore_Movement PlayerExplorer = JumperDetector.gameObject.GetComponent<Explore_Movement>();
				switch(Direction){
				case Directions.Downer:
					// Downer hit zone: the contact x must lie between the two dust x offsets, and
					// its y must be at or below half the right dust y offset. For example, at
					// (10,5) with offsets (-1.5,-2) and (1.5,-2), x must be in 8.5 to 11.5 and y
					// at most 4.
					if(ObjectPosition.x <= MachacabollaPos.x+RightDustPos.x && ObjectPosition.x >= MachacabollaPos.x+LeftDustPos.x && ObjectPosition.y <= (MachacabollaPos.y+RightDustPos.y/2)){
						if(PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
							// A grounded player caught under the press is handed to the
							// PitfallScript, while an airborne one is instead given a downward
							// speed equal to FallingSpeed.
							Pitfaller.UsePitfallScr();
						}
						else
							if(PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Airborne){
								PlayerExplorer.Jumped = true;
								PlayerExplorer.MovementVector.y = -FallingSpeed;
						}
					}
					break;
				case Directions.Upper:
					if(ObjectPosition.x <= MachacabollaPos.x+RightDustPos.x && ObjectPosition.x >= MachacabollaPos.x+LeftDustPos.x && ObjectPosition.y >= (MachacabollaPos.y+RightDustPos.y/2)){
						if(PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
							Pitfaller.UsePitfallScr();
						}
						else
							if(PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Airborne){
								PlayerExplorer.Jumped = true;
								// Upper pushes an airborne player upward rather than down.
								PlayerExplorer.MovementVector.y = FallingSpeed;
							}
					}
					break;
				case Directions.Righter:
					// Righter swaps the axes: the y span comes from the dust y offsets, and the
					// contact must be at or beyond half the right dust x offset. The airborne push
					// is still downward.
					if(ObjectPosition.y <= MachacabollaPos.y+RightDustPos.y && ObjectPosition.y >= MachacabollaPos.y+LeftDustPos.y && ObjectPosition.x >= (MachacabollaPos.x+RightDustPos.x/2)){
						if(PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
							Pitfaller.UsePitfallScr();
						}
						else
							if(PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Airborne){
								PlayerExplorer.Jumped = true;
								PlayerExplorer.MovementVector.y = -FallingSpeed;
						}
					}
					break;
				case Directions.Lefter:
					// Lefter reads the y span the other way round, from RightDustPos.y up to
					// LeftDustPos.y, so it matches only when the right offset is the lower one.
					// The grounded and airborne cases are each tested as a full condition.
					if(ObjectPosition.y >= MachacabollaPos.y+RightDustPos.y && ObjectPosition.y <= MachacabollaPos.y+LeftDustPos.y && ObjectPosition.x <= (MachacabollaPos.x+RightDustPos.x/2) && PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
						Pitfaller.UsePitfallScr();
					}
					else
						if(ObjectPosition.y >= MachacabollaPos.y+RightDustPos.y && ObjectPosition.y <= MachacabollaPos.y+LeftDustPos.y && ObjectPosition.x <= (MachacabollaPos.x+RightDustPos.x/2) && PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Airborne){
							PlayerExplorer.Jumped = true;
							PlayerExplorer.MovementVector.y = -FallingSpeed;
					}
					break;
				}
			}
	}

	/// <summary>
	/// Repeats the OnCollisionEnter player checks on every physics step of an ongoing contact. This
	/// catches a player who moves into the zone after first touching the crusher. It has no ground
	/// handling.
	/// </summary>
	void OnCollisionStay(Collision JumperDetector)
	{

		if(JumperDetector.gameObject.tag == "Player" && CurrState == Staters.Pressing){
			Vector3 ObjectPosition = JumperDetector.contacts[0].point;
			Vector3 MachacabollaPos = transform.position;
			Explore_Movement PlayerExplorer = JumperDetector.gameObject.GetComponent<Explore_Movement>();
			switch(Direction){
			case Directions.Downer:
				if(ObjectPosition.x <= MachacabollaPos.x+RightDustPos.x && ObjectPosition.x >= MachacabollaPos.x+LeftDustPos.x && ObjectPosition.y <= (MachacabollaPos.y+RightDustPos.y/2)){
					if(PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
						Pitfaller.UsePitfallScr();
					}
					else
						if(PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Airborne){
							PlayerExplorer.Jumped = true;
							PlayerExplorer.MovementVector.y = -FallingSpeed;
						}
				}
				break;
			case Directions.Upper:
				if(ObjectPosition.x <= MachacabollaPos.x+RightDustPos.x && ObjectPosition.x >= MachacabollaPos.x+LeftDustPos.x && ObjectPosition.y >= (MachacabollaPos.y+RightDustPos.y/2)){
					if(PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
						Pitfaller.UsePitfallScr();
					}
					else
						if(PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Airborne){
							PlayerExplorer.Jumped = true;
							PlayerExplorer.MovementVector.y = FallingSpeed;
						}
				}
				break;
			case Directions.Righter:
				if(ObjectPosition.y <= MachacabollaPos.y+RightDustPos.y && ObjectPosition.y >= MachacabollaPos.y+LeftDustPos.y && ObjectPosition.x >= (MachacabollaPos.x+RightDustPos.x/2)){
					if(PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
						Pitfaller.UsePitfallScr();
					}
					else
						if(PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Airborne){
							PlayerExplorer.Jumped = true;
							PlayerExplorer.MovementVector.y = -FallingSpeed;
						}
				}
				break;
			case Directions.Lefter:
				if(ObjectPosition.y >= MachacabollaPos.y+RightDustPos.y && ObjectPosition.y <= MachacabollaPos.y+LeftDustPos.y && ObjectPosition.x <= (MachacabollaPos.x+RightDustPos.x/2) && PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
					Pitfaller.UsePitfallScr();
				}
				else
					if(ObjectPosition.y >= MachacabollaPos.y+RightDustPos.y && ObjectPosition.y <= MachacabollaPos.y+LeftDustPos.y && ObjectPosition.x <= (MachacabollaPos.x+RightDustPos.x/2) && PlayerExplorer.Exp_State == Explore_Movement.Exploring_States.Airborne){
						PlayerExplorer.Jumped = true;
						PlayerExplorer.MovementVector.y = -FallingSpeed;
					}
				break;
			}
		}
	}
	
	
	
	void Start ()
	{
		// The crusher stays frozen until WaitingM releases its travel axis.
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		Pitfaller = GetComponent<PitfallScript>();

		// Both dust components are registered with ObjectPool here, before SpawnDustM spawns them.
		ObjectPool.CreatePool(RightDust);
		ObjectPool.CreatePool(LeftDust);
		switch(Direction){
		case Directions.Downer : MaxHeigh = transform.position.y;
			break;
		case Directions.Upper : MaxHeigh = transform.position.y;
			break;
		case Directions.Righter : MaxHeigh = transform.position.x;
			break;
		case Directions.Lefter : MaxHeigh = transform.position.x;
			break;
		}
		// The first press waits StartTime seconds; later waits use GroundTime, which RisingM sets.
		MaxTime = Time.time+StartTime;
		CurrState = Staters.Waiting;
	}
	
	void FixedUpdate ()
	{
		if(CurrState == Staters.Pressing){
			// This velocity is reapplied every physics step, so the press keeps a constant speed
			// until HitTheGroundM stops it.
			rigidbody.velocity = -transform.up*FallingSpeed;
		}
	}

	void Update ()
	{
		UberM();
	}

	void UberM()
	{
		switch(CurrState){
		case Staters.Waiting : WaitingM();
			break;
		// Pressing needs no per-frame work here, because FixedUpdate moves the crusher and
		// OnCollisionEnter ends the press.
		case Staters.Pressing : //Just in Case
			break;
		case Staters.Grounded : GroundedM();
			break;
		case Staters.Rising : RisingM();
			break;
		}
	}

	void RisingM()
	{
		// Rising follows transform.up, so each direction's check matches where that axis points:
		// Downer rises toward larger y, Upper toward smaller y, Righter toward smaller x and
		// Lefter toward larger x. Because the test uses >= or <=, a frame that overshoots the
		// start still ends the rise. Until then, the rising velocity is reapplied every frame.
		switch(Direction){
		case Directions.Downer : if(transform.position.y >= MaxHeigh){
				rigidbody.velocity = Vector3.zero;
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				// Back at its start, the crusher freezes and waits GroundTime before the next
				// press.
				MaxTime = GroundTime+Time.time;
				CurrState = Staters.Waiting;
			}
			else
				rigidbody.velocity = transform.up*RisingSpeed;
			break;
		case Directions.Upper : if(transform.position.y <= MaxHeigh){
				rigidbody.velocity = Vector3.zero;
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				MaxTime = GroundTime+Time.time;
				CurrState = Staters.Waiting;
			}
			else
				rigidbody.velocity = transform.up*RisingSpeed;
			break;
		case Directions.Righter : if(transform.position.x <= MaxHeigh){
				rigidbody.velocity = Vector3.zero;
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				MaxTime = GroundTime+Time.time;
				CurrState = Staters.Waiting;
			}
			else
				rigidbody.velocity = transform.up*RisingSpeed;
			break;
		case Directions.Lefter : if(transform.position.x >= MaxHeigh){
				rigidbody.velocity = Vector3.zero;
				rigidbody.constraints = RigidbodyConstraints.FreezeAll;
				MaxTime = GroundTime+Time.time;
				CurrState = Staters.Waiting;
			}
			else
				rigidbody.velocity = transform.up*RisingSpeed;
			break;
		}
	}

	void GroundedM()
	{
		// After GroundTime on the ground, the crusher starts rising and frees only its travel
		// axis, using the same constraints WaitingM uses.
		if(Time.time > MaxTime){
			CurrState = Staters.Rising;
			rigidbody.velocity = transform.up*RisingSpeed;
			switch(Direction){
			case Directions.Downer : rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				break;
			case Directions.Upper : rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				break;
			case Directions.Righter : rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				break;
			case Directions.Lefter : rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				break;
			}
		}
	}

	void HitTheGroundM()
	{
		// On impact the crusher stops and freezes, then starts the GroundTime rest timer.
		rigidbody.velocity = Vector3.zero;
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		SpawnDustM();
		MaxTime = GroundTime+Time.time;
		CurrState = Staters.Grounded;
	}

	void WaitingM()
	{
		// Freeing Y for Downer and Upper, or X for Righter and Lefter, lets the press slide along
		// its travel axis while staying fixed in z and rotation.
		if(Time.time > MaxTime){
			CurrState = Staters.Pressing;
			rigidbody.velocity = -transform.up*FallingSpeed;
			switch(Direction){
			case Directions.Downer : rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				break;
			case Directions.Upper : rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				break;
			case Directions.Righter : rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				break;
			case Directions.Lefter : rigidbody.constraints = RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
				break;
			}
		}
	}

	void SpawnDustM()
	{
		// Each dust object appears at the crusher's position plus its offset, at the crusher's z.
		ObjectPool.Spawn(RightDust,new Vector3(transform.position.x+RightDustPos.x,transform.position.y+RightDustPos.y,transform.position.z));
		ObjectPool.Spawn(LeftDust,new Vector3(transform.position.x+LeftDustPos.x,transform.position.y+LeftDustPos.y,transform.position.z));
	}
}
