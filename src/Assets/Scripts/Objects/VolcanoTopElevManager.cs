/*
 * An elevator state machine. Start begins Ascending from the bottom when the "PastScene" pref
 * equals SceneToLoad, and otherwise Idling at the top. Idling shows the action icon while the
 * player is in the trigger and starts Descending when the player interacts. Descending moves the
 * elevator and the player down to the bottom height, then stores the scene name, saves temporary
 * prefs and loads SceneToLoad. Ascending carries them up to the top and gives the player back
 * Exploring. Nothing runs until the player object is found.
 */
using UnityEngine;
using System.Collections.Generic;

public class VolcanoTopElevManager : MonoBehaviour 
{
	//The elevator at the top of the volcano: takes the player down into it, and brings him up when he comes back from it.
	public GameObject ElevatorObj;
	public GameObject ActionIcon;
	public string SceneToLoad;
	
	//0 TopHeigh,
	//1 BottomHeigh, where the scene changes
	//2 Speed, shared with the chains
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	public enum Staters
	{
		Idling, Descending, Ascending
	}
	public Staters CurrState;
	
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private bool PlayerHere;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnTriggerEnter(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			PlayerHere = true;
		}
	}
	void OnTriggerExit(Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}
	
	void Start () 
	{
		// Coming back from SceneToLoad means the player arrives below, so the ride starts at the
		// bottom height going up.
		if(PlayerPrefs.GetString("PastScene") == SceneToLoad)
		{
			MoveElevToHeigh(Values[1].ParamValue);
			CurrState = Staters.Ascending;
		}
		else
		{
			MoveElevToHeigh(Values[0].ParamValue);
			CurrState = Staters.Idling;
		}
	}
	
	void MoveElevToHeigh(float Heigh)
	{
		ElevatorObj.transform.position = new Vector3(ElevatorObj.transform.position.x, Heigh, ElevatorObj.transform.position.z);
	}
	
	void Update () 
	{
		if(PlayerS == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS);
			// The frame that finds the player still skips the rest, and Explorer is fetched on the
			// next frame, before the switch runs.
			return;
		}
		if(Explorer == null)
		{
			Explorer = PlayerS.GetComponent<Explore_Movement>();
		}
		
		switch(CurrState)
		{
		case Staters.Idling:
			Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
			if(PlayerHere && Trackingtong.CheckIfCanInteract(Explorer))
			{
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				CurrState = Staters.Descending;
			}
			break;
		case Staters.Descending:
			Trackingtong.ActionIconEnabler(ActionIcon, false);
			RideM(Vector3.down);
			if(ElevatorObj.transform.position.y <= Values[1].ParamValue)
			{
				// The pref is written before the load, so it is already set when the next scene
				// starts.
				PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
				PlayerTempprefSaver.PrefSaver();
				Application.LoadLevel(SceneToLoad);
			}
			break;
		case Staters.Ascending:
			Trackingtong.ActionIconEnabler(ActionIcon, false);
			// The player is held in Interacting on every frame of the ride.
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			RideM(Vector3.up);
			if(ElevatorObj.transform.position.y >= Values[0].ParamValue)
			{
				// Snapping to the exact top height removes any overshoot from the last frame's
				// step.
				MoveElevToHeigh(Values[0].ParamValue);
				Explorer.Over_State = Explore_Movement.Player_States.Exploring;
				CurrState = Staters.Idling;
			}
			break;
		}
	}
	
	//the player rides along with the elevator
	void RideM(Vector3 Direction)
	{
		// Both move by the same step: the elevator along its local axes (Translate's default) and
		// the player along world axes.
		ElevatorObj.transform.Translate(Direction * Values[2].ParamValue * Time.deltaTime);
		PlayerS.transform.Translate(Direction * Values[2].ParamValue * Time.deltaTime, Space.World);
	}
}
