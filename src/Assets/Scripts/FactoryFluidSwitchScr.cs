/*
 * Fires a one-shot water-level change when the player comes down on top of this switch. The switch
 * only reacts to a Player-tagged collision while its sprite shows UseableSprite, with the player
 * above the collider and in an exploring state. It then calls the manager's down or up press with
 * the player's height. Used blocks further presses until the player leaves contact, and
 * OnCollisionExit clears it.
 */
using UnityEngine;

public class FactoryFluidSwitchScr : MonoBehaviour 
{
	public enum Directions
	{
		Downer,
		Upper
	}
	[SerializeField]
	private FactoryWorldWaterManager Manager;
	public Directions Direction;
	private tk2dSprite Spritter;
	public string UseableSprite;
	public string PressedSprite;
	private bool Used;
	
	private void OnCollisionEnter ( Collision Detektor )
	{
		if(Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite)
		{
			Explore_Movement PlayerScr = Detektor.gameObject.GetComponent<Explore_Movement>();
			// Both the player's origin and the first contact point must be at or above the
			// collider's top, so hits from the side or from below do nothing.
			if(Detektor.gameObject.transform.position.y > collider.bounds.max.y)
			{
				if(Detektor.contacts[0].point.y >= collider.bounds.max.y && PlayerScr.Over_State == Explore_Movement.Player_States.Exploring)
				{
					if
					(
						(PlayerScr.Exp_State == Explore_Movement.Exploring_States.Airborne && PlayerScr.Falling)//IS peforming some type of fall attack
						||
						PlayerScr.Exp_State == Explore_Movement.Exploring_States.Grounded
						||
						(PlayerScr.Exp_State == Explore_Movement.Exploring_States.Swinming && PlayerScr.WaterDescend)
						||
						(PlayerScr.Exp_State == Explore_Movement.Exploring_States.Grounded && PlayerScr.WaterBottom)
					)
					{
						if(!Used)
						{
							switch(Direction)
							{
								case Directions.Downer:
									Manager.DownSwitchPressM(Detektor.gameObject.transform.position.y, true);
									break;
								case Directions.Upper:
									Manager.UpSwitchPressM(Detektor.gameObject.transform.position.y, true);
									break;
							}
							// Latches until OnCollisionExit, so staying on the switch triggers the
							// manager only once.
							Used = true;
						}
					}
				}
			}
		}
	}
	
	private void OnCollisionExit ( Collision Detektor )
	{
		if(Detektor.gameObject.tag == "Player" && Spritter.CurrentSprite.name == UseableSprite)
		{
			Used = false;
		}
	}
	// Use this for initialization
	void Start () 
	{
		Spritter = GetComponent<tk2dSprite>();
		// Pins the switch to a fixed depth on z, whatever its scene placement was.
		transform.position = new Vector3(transform.position.x, transform.position.y, -0.0928f);
	}
}
