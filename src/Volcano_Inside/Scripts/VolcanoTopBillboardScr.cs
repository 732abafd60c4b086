/*
 * Lets the player use a billboard by pressing Return or joystick button 2 while grounded and
 * exploring inside its trigger. Use hands the camera to the billboard, removes FinalBlocker, swaps
 * in UsedSprite and switches the player to LavaBoarding heading left. The action icon shows only
 * while Idling with the player present.
 */
using UnityEngine;

public class VolcanoTopBillboardScr : MonoBehaviour {
	
	// 0 - Idling,
	// 1 - Used,
	public Staters CurrState;
	public enum Staters
	{
		Idling,
		Used
	}
	
	public GameObject ActionIcon;
	bool PlayerHere;
	public string UsedSprite;
	public GameObject FinalBlocker;
	
	GameObject PlayerS;
	Explore_Movement Explorer;
	tk2dSprite Spritter;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnTriggerEnter(Collider HeIsHere)
	{
		if(HeIsHere.gameObject.tag == "Player")
		{
			PlayerHere = true;
		}
	}
	
	void OnTriggerExit(Collider HeIsHere)
	{
		if(HeIsHere.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}
	
	void Start ()
	{
		Spritter = GetComponent<tk2dSprite>();
	}
	
	void Update ()
	{
		UberM();
	}
	
	void UberM()
	{
		switch(CurrState)
		{
		case Staters.Idling:
			Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
			IdlingM();
			break;
			
		case Staters.Used:
			Trackingtong.ActionIconEnabler(ActionIcon, false);
			break;
		}
	}
	
	void IdlingM()
	{
		// The player is looked up on a frame where it isn't cached, and input is only read on a
		// later frame once it's found.
		if(PlayerS == null)
		{
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		else
		{
			if(Explorer == null)
			{
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			
			if(PlayerHere == true)
			{
				if(Explorer.Over_State == Explore_Movement.Player_States.Exploring)
				{
					if(Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
					{
						// Each input type listens only to its own button: Return for MouseAndKey,
						// joystick button 2 for PcController.
						switch(Explorer.CurrentInput)
						{
						case Explore_Movement.InputType.MouseAndKey:
							if(Input.GetKeyDown(KeyCode.Return))
							{
								MakeSkateM();
							}
							break;
						case Explore_Movement.InputType.PcController:
							if(Input.GetButtonDown("joystick button 2"))
							{
								MakeSkateM();
							}
							break;
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Nothing here sets CurrState to Used, so this can run again on any later press.
	/// </summary>
	void MakeSkateM()
	{
		Character_Follow CameraComs = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
		CameraComs.OtherToFollow = gameObject;
		CameraComs.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		
		FinalBlocker.SetActive(false);
		
		Spritter.SetSprite(UsedSprite);
		Explorer.SkateDirection = Explore_Movement.SkatingDirections.GoingLeft;
		Explorer.Over_State = Explore_Movement.Player_States.LavaBoarding;
	}
}
