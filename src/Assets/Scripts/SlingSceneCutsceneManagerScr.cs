using UnityEngine;

/// <summary>
/// Tutorial cutscene run as a state machine. Each Update runs the handler for CurrState only.
/// States advance in enum order from AwaitingPlayer to ElizabethTalking2. After that the object
/// clears AblingPref and deactivates itself.
/// </summary>
public class SlingSceneCutsceneManagerScr : MonoBehaviour
{
	public enum Staters //List here all possible states of this cutscene
	{
		AwaitingPlayer,
		AwaitingLanding,
		MovingToMoth,
		ElizabethTalking1,
		AwaitingRise,
		BossRising,
		MovingToPlayer,
		ElizabethTalking2
	}
	
	public string AblingPref;			//String name of PlayerPrefs Int Value deciding if there should be cutscene tutorial;
	public GameObject MothObjt;			//This is mothleg transform Gameobject
	private GameObject PlayerS;			//This is to stock Player Gameobject, to check it's exactitude with performance
	private Explore_Movement Explorer;	//This is the script responsible for the player!
	private Character_Follow CameraMan;	//This is main camera's script. Finds it on START.
	public GameObject DialogObjt;		//This is dialogger to be (de)activated
	private DialogScript Dialogger;		//This is DialogScript gotten from DialogObjt
	public Staters CurrState;			//This points to the current state of this script running
	/// <summary>
	/// Indexes up to 6 are read, so this list needs at least 7 entries.
	/// </summary>
	public System.Collections.Generic.List<FloatsBuilder> Values =
		new System.Collections.Generic.List<FloatsBuilder>();
	/* List of 8 floats for uber stuff:
	 * 0 - CoolTime, updated WaitForSeconds. NOT util for ProgressBar radial, that deals
	 * with direct amounts of WaitForSeconds- use sums of 1 and 2 for that;
	 * 1 - PassedTime, time took since last click of 3;
	 * 2 - ClickTime, helper variable to detect clicks properly;
	 * 3 - DetectorOffset, offset for MoveCamera to check if arrived AND to stop player.
	 * 4 - TutorialCoolTime, how long player waits for talking to see boss
	 * 5 - TutorialInterval, how long is Wait For Seconds while player is watching boss
	 * 6 - TutorialBossSpeed, boss speed till he's taken by player!
	 * 7 - NOT USED
	 */
	
	public System.Collections.Generic.List<DialogPrefChooserScript> Dialogs =
		new System.Collections.Generic.List<DialogPrefChooserScript>();
	/* List of 2 DialogPrefChooserScr. 0 - mothleggers, 1 - bossError
	 */
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnTriggerEnter(Collider Detektor)	//To check if player has hit this trigger
	{
		// PlayerS stays null until UberM finds the player, so entries before that are ignored.
		if (CurrState == Staters.AwaitingPlayer && Detektor.gameObject == PlayerS)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CameraMan.OtherToFollow = PlayerS;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			CurrState = Staters.AwaitingLanding;
		}
	}
	
	void Start()
	{
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		CurrState = Staters.AwaitingPlayer;
		
		// A missing key reads as 0, so the cutscene only runs when the pref is exactly 1.
		if (PlayerPrefs.GetInt(AblingPref) != 1) gameObject.SetActive(false);
	}
	
	void Update()
	{
		UberM();
	}
	
	void UberM()
	{
		// The player lookup is spread over frames: PlayerS first, then Explorer on a later frame.
		// No state handler runs until Explorer exists.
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
				break;
				
			case Staters.AwaitingLanding:
				AwaitingLandingM();
				break;
				
			case Staters.MovingToMoth:
				KeepPlayerInteractingM();
				MovingToMothM();
				break;
				
			case Staters.ElizabethTalking1:
				ElizabethTalking1M();
				break;
				
			case Staters.AwaitingRise:
				KeepPlayerInteractingM();
				
				AwaitingRiseM();
				break;
				
			case Staters.BossRising:
				KeepPlayerInteractingM();
				BossRisingM();
				break;
				
			case Staters.MovingToPlayer:
				KeepPlayerInteractingM();
				MovingToPlayerM();
				break;
				
			case Staters.ElizabethTalking2:
				ElizabethTalking2M();
				break;
			}
		}
	}
	
	void ElizabethTalking2M()
	{
		// The dialog disabling itself is the end-of-conversation signal. Setting the pref to 0
		// makes Start deactivate this cutscene on later loads.
		if (Dialogger.enabled == false)
		{
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			PlayerPrefs.SetInt(AblingPref,0);
			gameObject.SetActive(false);
		}
	}
	
	void MovingToPlayerM()
	{
		if (CheckIfCameraArrivedM(PlayerS.transform.position) == true)
		{
			MothObjt.SetActive(false);
			DialogObjt.transform.position = PlayerS.transform.position;
			// The second conversation; Dialogs needs at least 2 entries.
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.ElizabethTalking2;
		}
		else
		{
			MoveBossM(MothObjt, Values[6].ParamValue);
		}
	}
	
	void BossRisingM()
	{
		// Values[0] is an absolute Time.time deadline set in AwaitingRiseM, not a duration.
		Values[2].ParamValue = Time.time;
		
		if (Values[2].ParamValue > Values[0].ParamValue)
		{
			CameraMan.OtherToFollow = PlayerS;
			CurrState = Staters.MovingToPlayer;
		}
		
		// The boss also moves on the frame the state switches.
		MoveBossM(MothObjt, Values[6].ParamValue);
	}
	
	void MoveBossM(GameObject BossObjt, float Speed)
	{
		BossObjt.transform.Translate(BossObjt.transform.up * Speed * Time.deltaTime);
	}
	
	void AwaitingRiseM()
	{
		Values[2].ParamValue = Time.time;
		
		// Both deadlines chain from the dialog end. For example, the dialog closes at t=10 with
		// Values[4]=2, so the rise starts at 12. With Values[5]=3, the camera heads back at 15.
		if (Values[2].ParamValue > Values[0].ParamValue==true)
		{
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue= Values[2].ParamValue;
			Values[0].ParamValue= Values[1].ParamValue+Values[5].ParamValue;
			CurrState = Staters.BossRising;
		}
	}
	
	void ElizabethTalking1M()
	{
		if (Dialogger.enabled == false)
		{
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue= Values[2].ParamValue;
			Values[0].ParamValue= Values[1].ParamValue+Values[4].ParamValue;
			CurrState = Staters.AwaitingRise;
		}
	}
	
	void MovingToMothM()
	{	
		if (CheckIfCameraArrivedM(MothObjt.transform.position) == true)
		{
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.ElizabethTalking1;
		}
	}
	
	bool CheckIfCameraArrivedM(Vector3 TargetPos)
	{
		bool Valu = false;
		// The target is raised by HeighForOther so it matches the height the camera follows at.
		// Only x and y are compared, so camera depth never blocks arrival. With Values[3]=0.1 the
		// camera must be within ±0.1 on both axes.
		TargetPos = new Vector3(TargetPos.x,TargetPos.y + CameraMan.HeighForOther, TargetPos.z);
		Vector3 CameraPos = CameraMan.transform.position;
		
		if (CameraPos.x >= TargetPos.x-Values[3].ParamValue &&
		    CameraPos.x <= TargetPos.x+Values[3].ParamValue &&
		    CameraPos.y >= TargetPos.y-Values[3].ParamValue &&
		    CameraPos.y <= TargetPos.y+Values[3].ParamValue)
		{
			Valu = true;
		}
		else
		{
			//nothing
		}
		
		return Valu;
	}
	
	void AwaitingLandingM()
	{
		// Control only moves to the moth once the player has landed.
		if (Explorer.GroundBelow == true)
		{
			Explorer.left = true;
			Explorer.right = false;
			MothObjt.SetActive(true);
			CameraMan.OtherToFollow = MothObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			CurrState = Staters.MovingToMoth;
		}
	}
	
	void KeepPlayerInteractingM()
	{
		// Re-applied every frame in the camera and boss states, so the player stays locked even if
		// Over_State changes between frames.
		if (Explorer.Over_State != Explore_Movement.Player_States.Interacting)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}
}
