using UnityEngine;

/// <summary>
/// One-shot elevator trigger. It moves Inactive to AwaitingPlayer once the switches are done, then
/// to Done when the player interacts. No later state is handled.
/// </summary>
public class TreeBigElevatorStarterScr : MonoBehaviour {

	//================================================================================================================
										//How this script works:

	//This script tracks a player in a tree room with a elevator. When the player reaches a specific tree room, 
	
	//It spawns an icon lettting the player know it can interact. When the player does, the elevator begins
	//to ascend. 
	
	//Note: This script is for a tutorial for the forest that is replacared by the player's companion.
	//Players would have already loved the first tutorial. It's better idea to give them something else. 
	//This further explains why the player has to have some energy to really actiovate this elavator. 
	
	//======================================================================================================================

	//Interacting Variables:

	//Icon for player to know what to do in the zone.
	public GameObject ActionIcon;

	//The switches event manager that has to be done before the elevator can be used.
	public TreeSwitchesEventManagerScr SwitcherScr;
	
	//PlayerState to know if the player is near a socket and can intereact with it (In adition to having enough energy).
	private GameObject PlayerS;
	/// <summary>
	/// Null until the player is found. Until then Update only searches and the state machine does
	/// not run.
	/// </summary>
	private Explore_Movement Explorer;
	/// <summary>
	/// Set only by the trigger callbacks, and only while AwaitingPlayer.
	/// </summary>
	private bool PlayerHere;

	//Elevator Variables:

	//We assign the elevator to move in Unity.
	public GameObject BigElev;

	//Components (scripts) of the elevator to stop and move it,(one is for a static platform and another for a oving one).
	private PlatformScript PlatScr;
	private MovingPlatformScript MovingPlatScr;

	//Camera script so it focuses on the platform when the player interacts with it. 
	private Character_Follow CameraMan;

	//Tutorial Tracker variables:

	//We need to track the player before we allow interacting with it.
	public Staters CurrState;
	
	//External functions we need and used.
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//The states of the elevator starter.
	public enum Staters
	{
		Inactive,
		AwaitingPlayer,
		Active,
		Done
	}
	

	//OnTriggerEnter method for detection 
	void OnTriggerEnter (Collider Detektor)
	{
		// Entries in other states are ignored, so PlayerHere cannot be set before the switches are
		// done.
		if((CurrState == Staters.AwaitingPlayer) && Detektor.gameObject == PlayerS)
		{
			//Bools permit detection and interaction
		    PlayerHere = true;
		}
	}
	
	//OnTriggerExit method for player detection
	void OnTriggerExit (Collider Detektor)
	{
		if((CurrState == Staters.AwaitingPlayer) && Detektor.gameObject == PlayerS)
		{	//Exist state means we refresh the bools so the player has one chance to interact with the elevator and not be biased or confused with it. 
			//also, there is a lot of elevators and this is to prevent bugs 
		    PlayerHere = false;
		}
	}
	
	void Start () 
	{
		//We assign the platform and movement script from the unity inspector.
		PlatScr = BigElev.GetComponent<PlatformScript>();
		MovingPlatScr = BigElev.GetComponent<MovingPlatformScript>();
		
		//To eliminate a function to start the camera like other scene managers.
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		
		//The state in unity is put right before playing so the tutorial doesn't assume where it starts off.
		CurrState = Staters.Inactive;

	}
	

	/// <summary>
	/// Finding the player and getting its Explore_Movement happen on separate frames, so the state
	/// machine starts a frame or more late.
	/// </summary>
	void Update () 
	{
		//Much like other scripts, we first track the player if we don't know where they are.
		if(Explorer == null)
		{
			if(PlayerS == null)
			{ 
				//For this instance, we just search by Tag cause that's the only tracking system that works at the time.
			    Trackingtong.PlayerFindingMethod2( ref PlayerS);
			}
			else
			{
		        Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
		}
		else
		{
		 switch(CurrState) 
			{
				case Staters.Inactive:
					InactiveM();
				break;
				
				case Staters.AwaitingPlayer:
					AwaitingPlayerM();
				break;

				// Active and Done do nothing. The elevator is stopped by
				// TreeBigElevatorStopperScr, not here.
				case Staters.Active:		
				break;
				
				case Staters.Done:		
				break;
			}
		}
	}
	
	//When the player is interactable with the elevator. 
	void AwaitingPlayerM()
	{	//To instatiate the icon on the player (in that specific range) to know something maybe should be done.
		// Runs every frame, so the icon follows PlayerHere as the player enters and leaves.
		Trackingtong.ActionIconEnabler( ActionIcon, PlayerHere);
		
		
		if(PlayerHere == true && Trackingtong.CheckIfCanInteract(Explorer))
		{
			//The bool is disabled and the platform and moving platform scripts are enabled. 
			//This movs the player on its own without the player's input.
			Trackingtong.ActionIconEnabler( ActionIcon, false);
			// Nothing in this script sets the player state back afterwards.
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			PlatScr.enabled = true;
			MovingPlatScr.Active = true;
			
			//The camera follows the player while the elevator moves.
			CameraMan.OtherToFollow = PlayerS;
		    CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			// Active is skipped, so the interaction can only happen once.
			CurrState = Staters.Done;
		}
	}
	
	void InactiveM()
	{	//The moment the right switches are pressed, the elevator begins to try to go up.
		if(SwitcherScr.CurrState == TreeSwitchesEventManagerScr.Staters.Done)
		{
		    CurrState = Staters.AwaitingPlayer;
		}
		else
		{	//Otherwise, do not spawm the action icon (if it cinciddes with a teleport bug) and do not listen to player input.
	        // The icon is forced hidden every frame while inactive.
	        Trackingtong.ActionIconEnabler( ActionIcon, false);
		}
	}
	
}
