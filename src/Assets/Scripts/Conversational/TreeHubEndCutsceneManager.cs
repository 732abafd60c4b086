/*
 * Plays a one-time scripted scene once the player enters this trigger, and only while the
 * AblingPref PlayerPref is 1. Update drives a state machine through CurrState, with one handler
 * per state. Each handler waits for something: the player landing, the dialog component turning
 * itself off, a time deadline, or Tim reaching a position. It then starts the next action and
 * moves CurrState on. The handlers share the Values list for timers and tuning, and the Dialogs
 * list for the three conversations. At the end the pref is cleared and both Tim and this object
 * are deactivated.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreeHubEndCutsceneManager : MonoBehaviour
{
	///A PlayerPref to check for whether this should be able to activate or not
	public string AblingPref;

	public GameObject TimObjt;

	private GameObject PlayerS;
	private Explore_Movement Explorer;

	public string TimboldtAnim;
	public string TimAnim;

	public AudioClip TimDropSound;

	private Character_Follow CameraMan;

	/// <summary>
	/// The handlers read these slots by index. [2] is refreshed with the current time and compared
	/// against the deadline in [0]. [8] holds the dive start time, and [3] the x position where Tim
	/// stops walking. [4] is Tim's walk speed, [5] to [7] are delays, [10] is the spin impulse and
	/// [11] is the height that ends the fall. The list needs at least twelve entries or indexing
	/// throws.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();

	public GameObject DialogObjt;
	private DialogScript Dialogger;
	/// <summary>
	/// Indexed 0, 1 and 2 for the first, second and third conversations, in the order the states
	/// reach them.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	/// <summary>
	/// Captured from Tim's position when the dive begins, so the dive always starts where Tim is
	/// standing.
	/// </summary>
	private Vector3 StartDivePos;
	/// <summary>
	/// Only x and y are taken from the inspector; AwaitingDiveM replaces z with Tim's current z so
	/// the dive stays in Tim's depth plane.
	/// </summary>
	public Vector3 EndDivePos;
	public enum Staters
	{
		AwaitingPlayer,
		AwaitingLanding,
		AwaitingTims,
		ElizabethTalking1,
		TimsTalking,
		AwaitingDive,
		TimDiving,
		TimFalling,
		ElizabethTalking2,
		Done
	}
	public Staters CurrState;

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	// Use this for initialization
	void Start () 
	{
		CameraMan = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();

		CurrState = Staters.AwaitingPlayer;

		// GetInt returns 0 for a missing key, so an unset pref disables this object just like an
		// explicit 0.
		if(PlayerPrefs.GetInt(AblingPref) !=1)
		{
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter(Collider Detektor)
	{
		if(CurrState==Staters.AwaitingPlayer)
		{
		  // PlayerS stays null until UberM has located the player, so a trigger hit that comes
		  // earlier is ignored and the state does not change.
		  if(Detektor.gameObject == PlayerS)
		  {
			    Explorer.Over_State = Explore_Movement.Player_States.Interacting;

				CameraMan.OtherToFollow = PlayerS;
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;

				CurrState = Staters.AwaitingLanding;
		  }
		}
	}

	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}

	private void UberM()
	{
		// Locating the player takes separate frames: one pass fills PlayerS and a later pass
		// fetches Explore_Movement. No state handler runs until both are set, and that includes
		// the handlers that dereference Explorer.
		if(Explorer == null)
		{
			if(PlayerS == null)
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
			switch(CurrState)
			{
			case Staters.AwaitingPlayer:
				break;
			case Staters.AwaitingLanding:
				AwaitingLandingM();
				break;
			case Staters.ElizabethTalking1:

				ElizabethTalking1M();

				break;

			case Staters.AwaitingTims:

				AwatingTimsM();

				break;


			case Staters.TimsTalking:

				TimsTalkingM();

				break;

			case Staters.AwaitingDive:

				AwaitingDiveM();

				break;

			case Staters.TimDiving:
				
				TimDivingM();
				
				break;


			case Staters.TimFalling:
				
				TimFallingM();
				
				break;

			case Staters.ElizabethTalking2:
				
				ElizabethTalking2M();
				
				break;

			case Staters.Done:
				
				break;

			default:
				break;
			}
		}
	}

	private void ElizabethTalking2M()
	{
		// The conversation is treated as finished once the dialog component has disabled itself;
		// every talking state uses this check.
		if(!Dialogger.enabled)
		{
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;

			// Resetting the pref to 0 makes Start deactivate this object on later loads, so the
			// scene plays only once.
			PlayerPrefs.SetInt(AblingPref,0);
			TimObjt.SetActive(false);
			gameObject.SetActive(false);
		}
	}


	private void TimFallingM()
	{
		float TimyHeight=TimObjt.transform.position.y;

		// Values[11] is a world height. Once Tim falls below it, the last conversation opens at
		// the player's position and no more checks are made.
		if(TimyHeight<Values[11].ParamValue)
		{
			DialogObjt.transform.position = PlayerS.transform.position;
			
			Dialogger.Dialogs= Dialogs[2].Dialogs;
			
			Dialogger.enabled = true;

			CurrState = Staters.ElizabethTalking2;
		}
		else if(TimyHeight<PlayerS.transform.position.y)
		{
			// While Tim is still above Values[11] but has dropped below the player, the camera is
			// pointed back at the player.
			if(CameraMan.OtherToFollow != PlayerS)
			{
				CameraMan.OtherToFollow = PlayerS;
			}
		}


		TimFallerM();


	}

	private void TimFallerM()
	{
	}

	private void TimDivingM()
	{
		Values[2].ParamValue = Time.time;

		// Values[0] is the dive deadline that AwaitingDiveM set; until it passes, Tim is moved
		// along the dive line each frame.
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			// The state changes in this same call, so the Rigidbody is added only once.
			TimObjt.AddComponent<Rigidbody>();
			TimObjt.rigidbody.useGravity = true;
			// Freezing X and Z leaves only vertical motion, so gravity drops Tim straight down
			// while the torque spins him.
			TimObjt.rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
			TimObjt.rigidbody.AddTorque(Values[10].ParamValue*Vector3.forward,ForceMode.Impulse);

			Trackingtong.PlayOneShotOnSecondary(TimDropSound);

			CurrState = Staters.TimFalling;
		}
		else
		{
			// The fraction runs from the dive start time [8] to the deadline [0]. For example,
			// with a start at 10 s, a deadline at 12 s and the time now 11 s, the fraction is 0.5
			// and Tim sits midway between StartDivePos and EndDivePos. InverseLerp clamps the
			// fraction to the range 0 to 1.
			float LinterValier = Mathf.InverseLerp(Values[8].ParamValue,Values[0].ParamValue,Values[2].ParamValue);
			
			Vector3 NewPosy = new Vector3();
			NewPosy = Vector3.Lerp(StartDivePos,EndDivePos,LinterValier);
			
			TimObjt.transform.position = NewPosy;
		}
	}


	private void AwaitingDiveM()
	{
		Values[2].ParamValue = Time.time;

		// The deadline is the one set in TimsTalkingM, which is the time the dialog ended plus
		// Values[5].
		if(Values[2].ParamValue>Values[0].ParamValue)
		{
			StartDivePos = TimObjt.transform.position;

			EndDivePos = new Vector3(EndDivePos.x,
			                         EndDivePos.y,
			                         StartDivePos.z);

			Values[2].ParamValue = Time.time;
			// Values[8] keeps the start time that TimDivingM interpolates from. Values[0] becomes
			// the dive end, the start time plus Values[7].
			Values[8].ParamValue = Values[2].ParamValue;

			Values[1].ParamValue = Values[2].ParamValue + Values[6].ParamValue;
			Values[0].ParamValue = Values[2].ParamValue + Values[7].ParamValue;

			CurrState = Staters.TimDiving;
		}
	}

	private void TimsTalkingM()
	{
		if(!Dialogger.enabled)
		{
			TimObjt.GetComponent<TheTimsAnimsScr>().enabled = false;

			KeepPlayerInteractingM();

			// The wait before the dive starts now and lasts Values[5] seconds.
			Values[2].ParamValue = Time.time;
			
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;

			TimObjt.GetComponent<tk2dSpriteAnimator>().Play(TimAnim);

			CurrState = Staters.AwaitingDive;
		}
	}

	private void AwatingTimsM()
	{
		float ObjtPos = TimObjt.transform.position.x;

		// Values[3] is an x coordinate here. Tim walks right at Values[4] units per second until
		// he passes it, and then the second conversation starts with the camera on him.
		if(ObjtPos > Values[3].ParamValue)
		{
			CameraMan.OtherToFollow = TimObjt;

			// The animation script is reset before it is re-enabled, since ElizabethTalking1M
			// turned it off earlier.
			TimObjt.GetComponent<TheTimsAnimsScr>().ResetPooosersM();

			TimObjt.GetComponent<TheTimsAnimsScr>().enabled = true;

			DialogObjt.transform.position = PlayerS.transform.position;
			
			Dialogger.Dialogs= Dialogs[1].Dialogs;
			
			Dialogger.enabled = true;

			CurrState = Staters.TimsTalking;
		}
		else
		{
			TimObjt.transform.Translate(Vector3.right*Values[4].ParamValue*Time.deltaTime);
		}
	}

	private void ElizabethTalking1M()
	{
		if(!Dialogger.enabled)
		{

			// Tim's own conversation script and talk icon are turned off again so the player
			// cannot start a separate talk with him during the scene.
			TimObjt.GetComponent<NpcConversationScript>().enabled = false;
			TimObjt.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);

			TimObjt.GetComponent<TheTimsAnimsScr>().enabled = false;

			TimObjt.GetComponent<tk2dSpriteAnimator>().Play(TimboldtAnim);

			KeepPlayerInteractingM();			

			CurrState = Staters.AwaitingTims;
		}
	}
	private bool CheckIfCameraArrivedM(Vector3 TargetPos)
	{
		bool DoneYahNah = false;
		TargetPos = new Vector3(TargetPos.x,
		                        TargetPos.y+CameraMan.HeighForOther,
		                        TargetPos.z);
		
		Vector3 CameraPos = CameraMan.transform.position;
		
		if( CameraPos.x >= TargetPos.x-Values[3].ParamValue
		   && CameraPos.x <= TargetPos.x+Values[3].ParamValue
		   && CameraPos.y >= TargetPos.y-Values[3].ParamValue
		   && CameraPos.y <= TargetPos.y+Values[3].ParamValue)
		{
			DoneYahNah = true;
		}
		return DoneYahNah;
	}

	private void AwaitingLandingM()
	{
		// The first conversation waits for the player to touch ground after entering the trigger.
		if(Explorer.GroundBelow)
		{

			TimObjt.GetComponent<NpcConversationScript>().enabled = false;
			TimObjt.GetComponent<NpcConversationScript>().TalkIcon.SetActive(false);

			// These flags are set so the player faces right when the dialog opens.
			Explorer.left = false;
			Explorer.right = true;

			DialogObjt.transform.position = PlayerS.transform.position;
			
			Dialogger.Dialogs= Dialogs[0].Dialogs;
			
			Dialogger.enabled = true;

			CurrState = Staters.ElizabethTalking1;
		}
	}
	
	/// <summary>
	/// Reasserts the Interacting state in case another script changed it while a conversation was
	/// ending.
	/// </summary>
	private void KeepPlayerInteractingM()
	{
		if(Explorer.Over_State != Explore_Movement.Player_States.Interacting)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}
}
