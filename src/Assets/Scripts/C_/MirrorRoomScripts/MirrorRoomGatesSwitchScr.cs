/*
 * A floor switch that raises a linked gate when the player lands on it from above. Each frame it
 * copies the gate's state: while the gate is Idle the switch is Active, showing UseableSprite with
 * the big collider enabled, and otherwise it is Inactive, showing PressedSprite with the small
 * collider. The collision handler fires the gate only while UseableSprite is showing, so the
 * current sprite name also acts as the armed flag.
 */
using UnityEngine;

public class MirrorRoomGatesSwitchScr : MonoBehaviour 
{
	public enum Staters {Inactive, Active}
	//Serialized Variables
	[SerializeField]
	private MirrorRoomGatesScr GateScr;
	//Private Variables
	private tk2dSprite Spritter;
	private BoxCollider SmallColl;
	private BoxCollider BigColl;
	//Public Variables
	public string UseableSprite;
	public string PressedSprite;
	public Staters CurrState;

	/// <summary>
	/// Needs a Player-tagged body whose centre is above this collider's top and whose first contact
	/// point is at or above it, so touches from the side or from below do nothing. The player must
	/// also be Exploring and either falling, grounded, descending in water, or at the water bottom.
	/// </summary>
	void OnCollisionEnter(Collision Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			if(Spritter.CurrentSprite.name == UseableSprite)
			{
				Explore_Movement PlayerStor = Detektor.gameObject.GetComponent<Explore_Movement>();

				if(Detektor.gameObject.transform.position.y > this.collider.bounds.max.y) 
				{
					ContactPoint Contacto = Detektor.contacts[0];

					if(Contacto.point.y >= this.collider.bounds.max.y)
					{		
						if(PlayerStor.Over_State == Explore_Movement.Player_States.Exploring)
						{								
							if((PlayerStor.Exp_State == Explore_Movement.Exploring_States.Airborne && PlayerStor.Falling) || 
							   PlayerStor.Exp_State == Explore_Movement.Exploring_States.Grounded ||
							   (PlayerStor.Exp_State == Explore_Movement.Exploring_States.Swinming && PlayerStor.WaterDescend) ||
							   (PlayerStor.Exp_State == Explore_Movement.Exploring_States.Grounded) && PlayerStor.WaterBottom)
							{
								GateScr.MakeRiseM();
							}													
						}
					}
				}
			}
		}
	}

	void Start () 
	{
		CurrState = Staters.Inactive;
		Spritter = this.GetComponent<tk2dSprite>();
		this.transform.position = new Vector3(this.transform.position.x,this.transform.position.y,-.091f);
		// Relies on component order: the first BoxCollider is used as the big collider, the second
		// as the small one.
		BoxCollider[] Collectionator = this.GetComponents<BoxCollider>();
		BigColl = Collectionator[0];
		SmallColl = Collectionator[1];
	}

	void Update () 
	{
		UberM();
	}

	///////////Custom Methods
	//Uber Methods		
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
		}
	}
	
	//Behavior Methods
	private void DetectionM()
	{
		// Only the gate's Idle state arms the switch; any other gate state shows the switch as
		// pressed.
		if(GateScr.CurrState == MirrorRoomGatesScr.Staters.Idle)
		{
			if(CurrState != Staters.Active)
			{
				CurrState = Staters.Active;
			}
		}
		else
		{
			if(CurrState != Staters.Inactive)
			{
				CurrState = Staters.Inactive;
			}
		}
	}
	
	private void ActiveM()
	{
		BigColl.enabled = true;
		SmallColl.enabled = false;

		// Checks the name first so SetSprite runs only when the state changes, not every frame.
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
