/*
 * Sequences an intro around a dialogue. After the player and its movement component are found, it
 * waits for FirstTalker to become enabled. When the dialogue is disabled again, it puts an anchor
 * between the player and PuzzleMan, points the camera at that anchor and enters PuzzleTakeOver,
 * which Update leaves idle.
 */
using UnityEngine;

public class PuzzleManKidnapperStartScr : MonoBehaviour {
	

public GameObject AnchorObjt; 
public GameObject PuzzleMan; 

GameObject PlayerS; 
Explore_Movement Explorer; 

public DialogScript FirstTalker; 
Character_Follow CameraMan; 

public enum Staters
{
	AwaitingPlayer, 
	FirstTalking, 
	PuzzleTakeOver
}

public Staters CurrState; 

PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions(); 

void Start () 
{
	CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>(); 

	CurrState = Staters.AwaitingPlayer; 
}
	
void Update () 
{
	// Finding the player and getting Explore_Movement take separate frames; the states only run
	// after both.
	if (Explorer == null)
	{
		if (PlayerS == null)
		{
			Trackingtong.PlayerFindingMethod2(ref PlayerS); 	
		}
		else
		{
			Explorer = PlayerS.GetComponent<Explore_Movement>(); 
		}
	}
	else
	{
		switch (CurrState)
		{
		case Staters.AwaitingPlayer:
			AwaitingPlayerM();
			break; 
		case Staters.FirstTalking:
			FirstTalkingM(); 
			break; 
		case Staters.PuzzleTakeOver:

		break; 
		}
	}
}

void PuzzleTakeOverM()
{



}

void FirstTalkingM()
{

	if (FirstTalker.enabled == false)
	{
		// A lerp factor of 0.5 places the anchor at the exact midpoint.
		AnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, PuzzleMan.transform.position, 0.5f); 

		CameraMan.OtherToFollow = AnchorObjt; 
		CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther; 
		
		CurrState = Staters.PuzzleTakeOver; 
	}
}

void AwaitingPlayerM()
{
	if (FirstTalker.enabled)
	{ 
		CurrState = Staters.FirstTalking; 
	}
}

}
