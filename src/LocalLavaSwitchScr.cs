/*
 * A step switch that, when the player lands on it from above in its unpressed sprite, calls
 * LocalLavaManager's DownSwitchPressM or UpSwitchPressM according to Direction, passing the
 * player's y and asking for transport. The Used flag limits this to one call per contact until the
 * player leaves. The switch never changes its own sprite; the manager does that through
 * SwitchesSettingM and the press methods.
 */
using UnityEngine;

public class LocalLavaSwitchScr : MonoBehaviour
{
	//Enumerations
	public enum Directions {Downer, Upper};
	
	//Singletons
	[SerializeField]
	LocalLavaManager Manager;
	
	/// <summary>
	/// Selects which manager method a press calls: Downer lowers the lava one level and Upper
	/// raises it one level.
	/// </summary>
	public Directions Direction;
	
	tk2dSprite Spritter;
	/// <summary>
	/// Set after a call so the per-step collision callbacks do not send the press again while the
	/// player stays on the switch.
	/// </summary>
	bool Used;
	
	void OnCollisionEnter (Collision Detektor)
	{
		if(Detektor.gameObject.tag=="Player")
		{
			if(Spritter.CurrentSprite.name=="Local lava switch 1")
			{
				Explore_Movement PlayerStater= Detektor.gameObject.GetComponent<Explore_Movement>();
				// The player's position and the first contact point must be at or above the
				// collider's top, so only a landing from above counts.
				if(Detektor.gameObject.transform.position.y>this.collider.bounds.max.y)
				{
					if(Detektor.contacts[0].point.y>=this.collider.bounds.max.y)
					{
						if(PlayerStater.Over_State== Explore_Movement.Player_States.Exploring)
						{
							if(PlayerStater.Exp_State==Explore_Movement.Exploring_States.Grounded || (PlayerStater.Exp_State == Explore_Movement.Exploring_States.Airborne &&PlayerStater.Falling==true))
							{
								if(Used==false)
								{
									switch(Direction)
									{
									case Directions.Downer:
										// The player's current y is passed so the manager can put
										// the player back at that height when the countdown ends.
										Manager.DownSwitchPressM(Detektor.gameObject.transform.position.y, true);
										break;
									case Directions.Upper:
										Manager.UpSwitchPressM(Detektor.gameObject.transform.position.y, true);
										break;
									}
									Used=true;
								}
							}
						}	
					}
				}
			}
		}
	}
	
	void OnCollisionStay (Collision Detektor)
	{
		if(Detektor.gameObject.tag=="Player")
		{
			// Used is tested here as well, so the nested checks are skipped once the press has
			// been sent.
			if(Spritter.CurrentSprite.name=="Local lava switch 1" && Used==false)
			{
				Explore_Movement PlayerStater= Detektor.gameObject.GetComponent<Explore_Movement>();
				if(Detektor.gameObject.transform.position.y>this.collider.bounds.max.y)
				{
					if(Detektor.contacts[0].point.y>=this.collider.bounds.max.y)
					{
						if(PlayerStater.Over_State== Explore_Movement.Player_States.Exploring)
						{
							if(PlayerStater.Exp_State==Explore_Movement.Exploring_States.Grounded || (PlayerStater.Exp_State == Explore_Movement.Exploring_States.Airborne &&PlayerStater.Falling==true))
							{
								if(Used==false)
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
									Used=true;
								}
							}
						}	
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Used is reset only while the sprite still shows the unpressed frame.
	/// </summary>
	void OnCollisionExit (Collision Detektor)
	{
		if(Detektor.gameObject.tag=="Player")
		{
			if(Spritter.CurrentSprite.name=="Local lava switch 1")
			{
				Used=false;
			}
		}
	}
	
	void Start()
	{
		Spritter = GetComponent<tk2dSprite>();
	}
}
