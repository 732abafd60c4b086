using UnityEngine;

/// <summary>
/// Holds only the money amount; Start and Update do nothing, so PlayerMoney changes only from
/// outside.
/// </summary>
public class PlayerPurseScript : MonoBehaviour 
{
	//This script stores the current money of the player.
	//And I mean only the player. The Player myndcatcher. Not the rusty old cogcatcher.
	
	public int PlayerMoney;//The Margosh amount the player has.
	
	// Use this for initialization
	void Start () 
	{
		//Nothing to do here...
	}
	
	// Update is called once per frame
	void Update ()
	{
		//Yeah still nothing..
		
	}
}
