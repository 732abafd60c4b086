/*
 * Lets the player call the inside elevator up or down. Trigger callbacks mark whether something is
 * inside the switch's collider, and Update shows the action icon meanwhile. When the player is
 * grounded and exploring, a Return or joystick button 2 press goes to the manager's UpSwitchPressM
 * or DownSwitchPressM, chosen by SwitchType.
 */
using UnityEngine;

public class VolcanoElevSwitch : MonoBehaviour 
{
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	private GameObject PlayerS;

	public VolcanoInsideElevManager Manager;

	private Explore_Movement Explorer;

	public GameObject ActionIcon;

	private bool PlayerHere;

	public enum Typest
	{
		UpSwitch,DownSwitch
	}
	public Typest SwitchType;

	void  OnTriggerEnter(Collider Detektor)
	{
	
		// The first collider to enter becomes PlayerS and supplies Explorer. Enter, stay and exit
		// update PlayerHere for every collider.
		if(Explorer == null )
		{
			PlayerS = Detektor.gameObject;
			Explorer = PlayerS.GetComponent<Explore_Movement>();

		}
		if(PlayerHere == false)
		{
			PlayerHere = true;
		}
	}
	void  OnTriggerStay(Collider Detektor)
	{
		if(PlayerHere == false)
		{
			PlayerHere = true;
		}
	}
	void  OnTriggerExit(Collider Detektor)
	{
		if(PlayerHere == true)
		{
			PlayerHere = false;
		}
	}
	void Start () 
	{

	}
	void OnEnable()
	{
		// Cleared on enable, so a reactivated switch hides its icon until the next trigger
		// callback.
		PlayerHere = false;
	}
	// Update is called once per frame
	void Update () 
	{

		Trackingtong.ActionIconEnabler (ActionIcon, PlayerHere);
		// No press is handled until a collider has entered and supplied an Explore_Movement.
		if(Explorer != null)
		{
			if(PlayerHere == true && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
			{
				if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 2"))
				{
					switch(SwitchType)
					{
					case Typest.DownSwitch:
						Manager.DownSwitchPressM();
						break;
					case Typest.UpSwitch:
						Manager.UpSwitchPressM();
						break;
					}
				}
			}
		}
	}
}
