/*
 * A one-shot lava switch. When the player lands on it from above while exploring and grounded or
 * falling, it asks LocalLavaManager to jump the lava to LevelToMake, shows itself as pressed and
 * re-arms every switch listed in Activates. The sprite name "Local lava switch 1" is what marks it
 * as pressable, so a group of these can pass the ability to be pressed from one to another.
 */
using UnityEngine;

public class LocalLavaSingleSwitchScr : MonoBehaviour
{
	//Singletons
	[SerializeField]
	LocalLavaManager Manager;

	
	/// <summary>
	/// Absolute index into the manager's SalsaLevels, passed to DownSwitchPressM2.
	/// </summary>
	public int LevelToMake;
	
	tk2dSprite Spritter;
	BoxCollider BigColl;
	BoxCollider SmallColl;
	
	public LocalLavaSingleSwitchScr[] Activates;
	
	void OnCollisionEnter (Collision Detektor)
	{
		if(Detektor.gameObject.tag=="Player")
		{
			// Only the unpressed sprite accepts a press.
			if(Spritter.CurrentSprite.name=="Local lava switch 1")
			{
				Explore_Movement PlayerStater= Detektor.gameObject.GetComponent<Explore_Movement>();
				// The player's position and the first contact point must both be at or above the
				// top of the collider, so touching it from the side or from below does nothing.
				if(Detektor.gameObject.transform.position.y>this.collider.bounds.max.y)
				{
					if(Detektor.contacts[0].point.y>=this.collider.bounds.max.y)
					{
						if(PlayerStater.Over_State== Explore_Movement.Player_States.Exploring)
						{
							// Airborne counts only while falling, so jumping up past the switch
							// does not press it.
							if(PlayerStater.Exp_State==Explore_Movement.Exploring_States.Grounded || (PlayerStater.Exp_State == Explore_Movement.Exploring_States.Airborne &&PlayerStater.Falling==true))
							{
								PressM();
							}
						}	
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Repeats the entry checks every physics step, so a player already standing on a switch that
	/// gets re-armed presses it without stepping off.
	/// </summary>
	void OnCollisionStay (Collision Detektor)
	{
		if(Detektor.gameObject.tag=="Player")
		{
			if(Spritter.CurrentSprite.name=="Local lava switch 1")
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
								PressM();
							}
						}	
					}
				}
			}
		}
	}
	
	void Start()
	{
		BoxCollider[] Colliduters = new BoxCollider[2];
		// The first BoxCollider is taken as the big one and the second as the small one; only the
		// collider matching the current sprite is enabled here, and the other keeps its scene
		// setting.
		Colliduters = GetComponents<BoxCollider>();
		BigColl = Colliduters[0];
		SmallColl = Colliduters[1];
		Spritter = GetComponent<tk2dSprite>();
		
		if(Spritter.CurrentSprite.name=="Local lava switch 1")
		{
			BigColl.enabled=true;
		}else if (Spritter.CurrentSprite.name=="Local lava switch 2")
		{
			SmallColl.enabled=true;
		}
	}
	
	/// <summary>
	/// Returns the switch to its pressable look and shape; called by other switches through their
	/// Activates lists.
	/// </summary>
	public void ActivatorM()
	{
		SmallColl.enabled=false;
		BigColl.enabled=true;
		
		Spritter.SetSprite("Local lava switch 1");
	}
	
	void SwitchesActivatorM()
	{
		if(Activates.Length>0)
		{
			foreach(LocalLavaSingleSwitchScr SwitchThingy in Activates)
			{
				SwitchThingy.ActivatorM();
			}
		}
	}
	
	public void PressM()
	{
		// Passes height 0 with no transport, so the player is neither locked nor moved. The
		// manager ignores the call while its countdown runs, but the lines below still run.
		Manager.DownSwitchPressM2(0, false,LevelToMake);
		
		BigColl.enabled=false;
		SmallColl.enabled=true;
		
		Spritter.SetSprite("Local lava switch 2");
		SwitchesActivatorM();
	}
}
