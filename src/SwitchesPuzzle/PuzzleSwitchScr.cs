/*
 * A floor switch that reports SwitchNumber to the parent SwitchesPuzzleManagerScr when the player
 * lands on it from above. Used latches the switch after a report, and a matching exit or
 * MakeState(Active) clears it. Each frame the current state picks which of the two box colliders
 * is enabled and which sprite shows. Only the usable sprite accepts presses.
 */
using UnityEngine;

public class PuzzleSwitchScr : MonoBehaviour {
	[SerializeField]
	private SwitchesPuzzleManagerScr Manager;
	public int SwitchNumber;
	
	//Making Connections
	private tk2dSprite Spritter;
	
	//Collision Detectors
	private BoxCollider SmallColl;
	private BoxCollider BigColl;
	
	//Other Shit
	public string UseableSprite;
	public string PressedSprite;
	
	//Main Stuff
	public enum Staters
	{
		Inactive, Active
	}
	public Staters CurrState;
	private bool Used;
	
	void OnCollisionEnter(Collision Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			// Only a switch showing UseableSprite, which ActiveM sets, reacts to contact.
			if(Spritter.CurrentSprite.name == UseableSprite)
			{
				if(!Used)
				{
					Explore_Movement Mover = Detektor.gameObject.GetComponent<Explore_Movement>();
					
					// The player's pivot must be above the collider top and the first contact at
					// or above it, so touches from the side or below don't count.
					if(Detektor.gameObject.transform.position.y > collider.bounds.max.y)
					{
						if(Detektor.contacts[0].point.y >= collider.bounds.max.y && Mover.Over_State == Explore_Movement.Player_States.Exploring)
						{
							// Accepted movement: falling while airborne, grounded, or descending
							// while swimming.
							if((Mover.Exp_State == Explore_Movement.Exploring_States.Airborne && Mover.Falling) ||
								(Mover.Exp_State == Explore_Movement.Exploring_States.Grounded || (Mover.Exp_State == Explore_Movement.Exploring_States.Swinming && Mover.WaterDescend) ||
								(Mover.Exp_State == Explore_Movement.Exploring_States.Grounded && Mover.WaterBottom)))
							{
								//Done
								Manager.SwitchPressM(SwitchNumber);
								// Blocks repeated reports while the player stays on the switch.
								Used = true;
							}
						}
					}
				}
			}
		}
	}
	
	private void OnCollisionExit(Collision Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			if(Spritter.CurrentSprite.name == UseableSprite)
			{
				// Exit clears Used only under the same position and state checks as entry. A
				// player who leaves some other way keeps the switch latched until
				// MakeState(Active).
				if(Used)
				{
					Explore_Movement Mover = Detektor.gameObject.GetComponent<Explore_Movement>();
					
					if(Detektor.gameObject.transform.position.y > collider.bounds.max.y)
					{
						if(Detektor.contacts[0].point.y >= collider.bounds.max.y && Mover.Over_State == Explore_Movement.Player_States.Exploring)
						{
							if((Mover.Exp_State == Explore_Movement.Exploring_States.Airborne && Mover.Falling) ||
								(Mover.Exp_State == Explore_Movement.Exploring_States.Grounded || (Mover.Exp_State == Explore_Movement.Exploring_States.Swinming && Mover.WaterDescend) ||
								(Mover.Exp_State == Explore_Movement.Exploring_States.Grounded && Mover.WaterBottom)))
							{
								//Done
								Used = false;
							}
						}
					}
				}
			}
		}
	}
	
	void Start () {
		//Making Connections
		Spritter = GetComponent<tk2dSprite>();
		Manager = GetComponentInParent<SwitchesPuzzleManagerScr>();
		
		//Moving Object for Activation
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.091f);
		
		//Collision Detectors
		BoxCollider[] CollArray = GetComponents<BoxCollider>();		
		// Needs at least two BoxColliders. The first in GetComponents order is used while active
		// and the second while inactive.
		BigColl = CollArray[0];
		SmallColl = CollArray[1];
	}
	
	void Update () {
		UberM();
	}
	
	private void UberM()
	{
		DetectionM();
		
		switch(CurrState)
		{
		case Staters.Active:
			ActiveM();
			break;
		case Staters.Inactive:
			InactiveM();
			break;
		default:
			break;
		}
	}
	
	private void DetectionM()
	{
		
	}
	
	public void MakeState(Staters ToMake)
	{
		// Activating rearms the switch; going Inactive leaves Used unchanged.
		if(ToMake == Staters.Active)
			Used = false;
		
		CurrState = ToMake;
	}
	
	private void ActiveM()
	{
		// Colliders are re-applied every frame, while SetSprite runs only when the sprite name
		// differs.
		BigColl.enabled = true;
		SmallColl.enabled = false;
		
		if(Spritter.CurrentSprite.name != UseableSprite)
		{
			Spritter.SetSprite(UseableSprite);
		}
	}
	
	private void InactiveM()
	{
		BigColl.enabled = false;
		SmallColl.enabled = true;
		
		if(Spritter.CurrentSprite.name != PressedSprite)
		{
			Spritter.SetSprite(PressedSprite);
		}
	}
}
