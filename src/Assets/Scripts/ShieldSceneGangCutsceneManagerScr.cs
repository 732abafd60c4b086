/*
 * Plays a scripted cutscene as a frame-driven state machine: Update calls UberM, which does
 * nothing until the player object and its Explore_Movement have been found, then runs the handler
 * for CurrState. Start caches the camera follower and dialog components, collects the background
 * ants' BgAntRoverScr components, and switches the object off unless the PlayerPrefs key
 * AblingPref holds 1. The player touching the trigger starts the sequence; from then on each
 * handler polls one condition (the player landed, the camera arrived at a target, the dialog box
 * closed, or Time.time passed a deadline) and then sets up the next step. Timed waits share the
 * Values slots: start in Values[1], deadline in Values[0] and the latest time in Values[2]. The
 * last state switches RaceManager on and this manager off.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShieldSceneGangCutsceneManagerScr : MonoBehaviour 
{

	/// <summary>
	/// The states that are driven here advance strictly in the order declared; only AwaitingPlayer
	/// is left by OnTriggerEnter, and every later state is left by its own handler called from
	/// UberM.
	/// </summary>
	public enum Staters
	{AwaitingPlayer,
	AwaitingLanding,
	MovingToBoss1,
	BossTalking1,
	MovingToMid1,
	AntsTurning1,
	ElizabethTalking1,
	MovingToBoss2,
	BossTalking2,
	HeilWaiting,
	BossTalking3,
	MovingToMid2,
	ElizabethTalking2,
	AntsTurning2,
	ElizabethTalking3}
	
	
	/// <summary>
	/// Start keeps the cutscene running only when the stored int is exactly 1; a missing key reads
	/// as 0, so the object is switched off.
	/// </summary>
	public string AblingPref;
	public GameObject RaceManager;
	/// <summary>
	/// BossTalking1M moves this to the midpoint between boss and player, and both MovingToMid
	/// states use it as the camera goal.
	/// </summary>
	public GameObject AnchorObjt;
	/// <summary>
	/// Filled in Start with one entry per BgAntObjts element, in the same order.
	/// </summary>
	private List<BgAntRoverScr> BgAntsScrs = new List<BgAntRoverScr>();
	public GameObject TheBossAnt;
	public GameObject[] BgAntObjts;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private Character_Follow CameraMan;
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	/// <summary>
	/// Slots read by index: [0] deadline of the current wait, [1] its start time, [2] the latest
	/// Time.time, [3] both the delay for the ant-turning waits and the camera arrival tolerance,
	/// [4] the pause after the second boss dialog.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	/// <summary>
	/// Sets 0 to 5 are opened one per dialog step, in cutscene order.
	/// </summary>
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	public AudioClip HeilSound;
	public Staters CurrState;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


	
	void Start ()
	{
		// The camera is steered for the whole scene by writing OtherToFollow and CurrentStates on
		// this component.
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		
		
		CurrState = Staters.AwaitingPlayer;
		for(int i=0; i<BgAntObjts.Length; i++)
		{
			BgAntsScrs.Add(BgAntObjts[i].GetComponent<BgAntRoverScr>());
		}
		
		// Switching off here stops Update and trigger handling, so the cutscene does nothing.
		if(PlayerPrefs.GetInt(AblingPref) != 1)
		{
			gameObject.SetActive(false);
		}
		
		
	}

	/// <summary>
	/// PlayerS is set only after UberM has found the player, so earlier contacts are ignored; the
	/// player is locked into Interacting and the camera follows them until they land.
	/// </summary>
	void OnTriggerEnter(Collider Detektor)
	{
		if((CurrState == Staters.AwaitingPlayer) && (Detektor.gameObject == PlayerS))
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CameraMan.OtherToFollow = PlayerS;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			CurrState = Staters.AwaitingLanding;
		}
	}//End of On Trigger Enter
	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}
	
	
	#region UberMethods
	
	/// <summary>
	/// Each frame does one lookup step and returns until both references exist: the player is found
	/// first, and its Explore_Movement is read on a later frame, so no state logic runs before
	/// then.
	/// </summary>
	void UberM()
	{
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
			
			return;
		}
		
		// Every state from MovingToBoss1 through AntsTurning2 reasserts Interacting before its own
		// step, keeping the player held; ElizabethTalking3 leaves Over_State alone.
		switch(CurrState)
		{
			case Staters.AwaitingPlayer:
			break;
			
			case Staters.AwaitingLanding:
				AwaitingLandingM();
			break;
			
			case Staters.MovingToBoss1:
				KeepPlayerInteractingM();
				MovingToBoss1M();
			break;
			
			case Staters.BossTalking1:
				KeepPlayerInteractingM();
				BossTalking1M();
			break;
			
			case Staters.MovingToMid1:
				KeepPlayerInteractingM();
				MovingToMid1M();
			break;
			
			case Staters.AntsTurning1:
				KeepPlayerInteractingM();
				AntsTurning1M();
			break;
			
			case Staters.ElizabethTalking1:
				KeepPlayerInteractingM();
				ElizabethTalking1M();
			break;
			
			case Staters.MovingToBoss2:
				KeepPlayerInteractingM();
				MovingToBoss2M();
			break;
			
			case Staters.BossTalking2:
				KeepPlayerInteractingM();
				BossTalking2M();
			break;
			
			case Staters.HeilWaiting:
				KeepPlayerInteractingM();
				HeilWaitingM();
			break;
			
			case Staters.BossTalking3:
				KeepPlayerInteractingM();
				BossTalking3M();
			break;
			
			case Staters.MovingToMid2:
				KeepPlayerInteractingM();
				MovingToMid2M();
			break;
			
			case Staters.ElizabethTalking2:
				KeepPlayerInteractingM();
				ElizabethTalking2M();
			break;
			
			case Staters.AntsTurning2:
				KeepPlayerInteractingM();
				AntsTurning2M();
			break;
			
			case Staters.ElizabethTalking3:
				ElizabethTalking3M();
			break;
		}
	}//End of Ubber method
	
	#endregion
	
	
	#region StatesMethods
	
	void ElizabethTalking3M()
	{
		// The dialog component turning itself off is taken as the end of the last conversation;
		// the race object is switched on and this manager switches off, which ends the sequence.
		if(Dialogger.enabled == false)
		{
			RaceManager.SetActive(true);
			gameObject.SetActive(false);
		}
	}
	
	void AntsTurning2M()
	{
		// Polls the deadline set in ElizabethTalking2M: if Time.time was 20 then and Values[3] is
		// 1.5, the final dialog opens on the first frame after 21.5.
		Values[2].ParamValue = Time.time;
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[5].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.ElizabethTalking3;
		}
	}
	
	void ElizabethTalking2M()
	{
		if(Dialogger.enabled == false)
		{
			// The ants face the player in their idle action, and then a Values[3]-long wait
			// starts.
			MakeAntsIdleTurnToM(PlayerS);
			
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
			CurrState = Staters.AntsTurning2;
		}
	}
	
	void MovingToMid2M()
	{
		// The camera still follows AnchorObjt at the midpoint computed in BossTalking1M;
		// BossTalking3M set it as the target again.
		if(CheckIfCameraArrivedM(AnchorObjt.transform.position))
		{
			Dialogger.Dialogs = Dialogs[4].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.ElizabethTalking2;
		}
	}

	
	void BossTalking3M()
	{
		if(Dialogger.enabled == false)
		{
			// Only the target changes, since the camera has been in FollowingOther since landing.
			CameraMan.OtherToFollow = AnchorObjt;
			CurrState = Staters.MovingToMid2;
		}
	}
	
	void HeilWaitingM()
	{
		// Waits out the Values[4] pause started in BossTalking2M, then opens dialog set 3 at the
		// player's position.
		Values[2].ParamValue = Time.time;
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[3].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.BossTalking3;
		}
	}
	
	void BossTalking2M()
	{
		if(Dialogger.enabled == false)
		{
			// The ants get the boss as look target and their special action again, then the pause
			// starts: Time.time 30 and Values[4] 2 give Values[0] = 32.
			MakeAntsSpecialTurnToM(TheBossAnt);
			
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
			CurrState = Staters.HeilWaiting;
		}
	}
	
	void MovingToBoss2M()
	{
		if(CheckIfCameraArrivedM(TheBossAnt.transform.position))
		{
			// On arrival at the boss, the ants turn to it with their special action, dialog set 2
			// opens and the heil clip plays on the same frame.
			MakeAntsSpecialTurnToM(TheBossAnt);
			
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[2].Dialogs;
			Dialogger.enabled = true;
			Trackingtong.PlayOneShotOnSecondary(HeilSound);
			CurrState = Staters.BossTalking2;
		}
	}
	
	void ElizabethTalking1M()
	{
		if(Dialogger.enabled == false)
		{
			// MovingToBoss2M then waits for the camera to reach the boss.
			CameraMan.OtherToFollow = TheBossAnt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			CurrState = Staters.MovingToBoss2;
		}
	}
	
	void AntsTurning1M()
	{
		Values[2].ParamValue = Time.time;
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.ElizabethTalking1;
		}
	}
	
	void MovingToMid1M()
	{
		if(CheckIfCameraArrivedM(AnchorObjt.transform.position))
		{
			// The ants face the player in their idle action, and a Values[3]-long wait starts
			// before the first dialog from the player's side.
			MakeAntsIdleTurnToM(PlayerS);
			
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[3].ParamValue;
			CurrState = Staters.AntsTurning1;
		}
	}
	
	/// <summary>
	/// Each rover's look target is set before its action is triggered, so the action uses the new
	/// target.
	/// </summary>
	void MakeAntsSpecialTurnToM(GameObject LookAtter)
	{
		for(int i = 0; i < BgAntsScrs.Count; i++)
		{
			BgAntsScrs[i].LookAtObjt = LookAtter;
			BgAntsScrs[i].MakeSpecificSpecialM();
		}
	}
	
	/// <summary>
	/// Same loop as MakeAntsSpecialTurnToM, but it triggers the idle action.
	/// </summary>
	void MakeAntsIdleTurnToM(GameObject LookAtter)
	{
		for(int i = 0; i < BgAntsScrs.Count; i++)
		{
			BgAntsScrs[i].LookAtObjt = LookAtter;
			BgAntsScrs[i].MakeSpecificIdleM();
		}
	}
	
	void BossTalking1M()
	{
		if(Dialogger.enabled == false)
		{
			// Lerp at 0.5 gives the midpoint: a boss at (0,0,0) and a player at (10,4,0) put the
			// anchor at (5,2,0), so the camera frames both.
			AnchorObjt.transform.position = Vector3.Lerp(TheBossAnt.transform.position, PlayerS.transform.position, 0.5f);
			CameraMan.OtherToFollow = AnchorObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			CurrState = Staters.MovingToMid1;
		}
	}
	
	void MovingToBoss1M()
	{
		if(CheckIfCameraArrivedM(TheBossAnt.transform.position))
		{
			// The ants face the boss in their idle action while dialog set 0 plays; the dialog
			// object is moved to the player before it is enabled.
			MakeAntsIdleTurnToM(TheBossAnt);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.BossTalking1;
		}
	}

	/// <summary>
	/// Only x and y are compared, so camera depth is ignored, and the target is first raised by
	/// CameraMan.HeighForOther. With target (5,2), HeighForOther 1 and Values[3] 0.5, the camera
	/// must be within x 4.5..5.5 and y 2.5..3.5, bounds included.
	/// </summary>
	bool CheckIfCameraArrivedM(Vector3 TargetPos)
	{
		bool ToRet = false;
		TargetPos = new Vector3(TargetPos.x, TargetPos.y + CameraMan.HeighForOther, TargetPos.z);
		Vector3 CamPos = CameraMan.transform.position;
		if
		(
		CamPos.x >= TargetPos.x - Values[3].ParamValue 
		&&
		CamPos.x <= TargetPos.x + Values[3].ParamValue
		&&
		CamPos.y >= TargetPos.y - Values[3].ParamValue
		&&
		CamPos.y <= TargetPos.y + Values[3].ParamValue
		)
		{
			ToRet = true;
		}
		else
		{}
		return ToRet;
	}
	
	void AntsPlayerM(string ToPlay)
	{
		for(int i=0; i<BgAntObjts.Length; i++)
		{
			BgAntObjts[i].GetComponent<tk2dSpriteAnimator>().Play(ToPlay);
		}
	}
	
	void AntsAblerM(bool ToMake)
	{
		for(int i=0; i<BgAntObjts.Length; i++)
		{
			BgAntObjts[i].SetActive(ToMake);
		}
	}
	
	void AwaitingLandingM()
	{
		// Panning away waits until Explore_Movement reports ground below, so the player is
		// standing before the camera leaves them.
		if(Explorer.GroundBelow)
		{
			Explorer.left = true;
			Explorer.right = false;
			CameraMan.OtherToFollow = TheBossAnt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			CurrState = Staters.MovingToBoss1;
		}
	}
	
	/// <summary>
	/// Rewritten every frame, so Over_State goes back to Interacting whenever anything else has
	/// changed it during the cutscene.
	/// </summary>
	void KeepPlayerInteractingM()
	{
		if(Explorer.Over_State != Explore_Movement.Player_States.Interacting)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}
	
	void MovingToPlayerM()
	{
		if(CheckIfCameraArrivedM(PlayerS.transform.position))
		{
			AntsAblerM(false);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.MovingToBoss2;
			return;
		}
		
		MoveBossesM();
	}
	
	void EnemiesLeavingM()
	{
		Values[2].ParamValue = Time.time;
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			CameraMan.OtherToFollow = PlayerS;
			CurrState = Staters.ElizabethTalking1;
		}
		MoveBossesM();
	}
	
	void MoveBossesM()
	{
		for(int i = 0; i<BgAntObjts.Length; i++)
		{
			float CurrSingPosX = BgAntObjts[i].transform.position.x;
			if(i == 0)
			{
				BgAntObjts[i].transform.Translate(
				
				Values[6].ParamValue * Time.deltaTime * new Vector3(-1.0f, Values[9].ParamValue * (CurrSingPosX <= Values[8].ParamValue? 1f : 0f), 0f)
				
				);
			}
			else if(CurrSingPosX + Values[7].ParamValue * i <= BgAntObjts[0].transform.position.x)
			{
				BgAntObjts[i].transform.Translate(
				
				Values[6].ParamValue * Time.deltaTime * new Vector3(-1.0f, Values[9].ParamValue * (CurrSingPosX <= Values[8].ParamValue? 1f : 0f), 0f)
				
				);
			}
		}
	}
	#endregion

}//End of Class
