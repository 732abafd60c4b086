/*
 * Plays the scene's intro cutscene once, as a state machine advanced from Update through UberM
 * after the player and its Explore_Movement have been found. If the PlayerPrefs key AblingPref is
 * not 1, Start instead enables AminoMan, hides the ants and switches itself off. Otherwise the
 * player touching the trigger starts it. After landing, the ants appear idle and the camera pans
 * to the lead ant. Dialog set 0 plays, then there is a pause, then the ants walk off while the
 * camera returns to the player. The ants are hidden, dialog set 1 plays, and at the end the key is
 * written as 0, AminoMan is enabled and the object switches off.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShieldSceneIntroCutsceneManagerScr : MonoBehaviour 
{

	/// <summary>
	/// States advance strictly in the order declared.
	/// </summary>
	public enum Staters
	{AwaitingPlayer,
	AwaitingLanding,
	MovingToAnts,
	EnemiesTalking,
	AwaitingLeave,
	AntsLeaving,
	MovingToPlayer,
	ElizabethTalking}
	
	
	/// <summary>
	/// Only a stored 1 lets the intro run; ElizabethTalkingM writes 0 when it finishes, so it plays
	/// once.
	/// </summary>
	public string AblingPref;
	/// <summary>
	/// Enabled when the intro is skipped or once it ends; both places allow it to be null.
	/// </summary>
	public EnemyHealthPointsScript AminoMan;
	/// <summary>
	/// Element 0 is the lead: the camera pans to it, and MoveBossesM spaces the others behind it.
	/// </summary>
	public GameObject[] AntObjts;
	public string AntsIdleAnim;
	public string AntsMovingAnim;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private Character_Follow CameraMan;
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	/// <summary>
	/// Slots read by index: [0] deadline, [1] wait start, [2] latest Time.time, [3] camera arrival
	/// tolerance, [4] pause after the first dialog, [5] walking time, [6] walk speed, [7] spacing
	/// per ant, [8] x at or below which ants also move vertically, [9] that vertical factor.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	public Staters CurrState;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();


	
	void Start ()
	{
		CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		
		
		CurrState = Staters.AwaitingPlayer;
		
		
		if(PlayerPrefs.GetInt(AblingPref) != 1)
		{
			if(AminoMan != null)
			{
				AminoMan.enabled = true;
			}
			AntsAblerM(false);
			gameObject.SetActive(false);
		}
		
		
	}//End of Start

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
	}//End of Update
	
	
	#region UberMethods
	
	/// <summary>
	/// Each frame does one lookup step and returns until both player references exist, so no state
	/// logic runs earlier.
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
		
		switch(CurrState)
		{
			case Staters.AwaitingPlayer:
			break;
			
			case Staters.AwaitingLanding:
				KeepPlayerInteractingM();
				AwaitingLandingM();
			break;
			
			case Staters.MovingToAnts:
				KeepPlayerInteractingM();
				MovingToAntsM();
			break;
			
			case Staters.EnemiesTalking:
				KeepPlayerInteractingM();
				EnemiesTalkingM();
			break;
			
			case Staters.AwaitingLeave:
				KeepPlayerInteractingM();
				AwaitingLeaveM();
			break;
			
			case Staters.AntsLeaving:
				KeepPlayerInteractingM();
				EnemiesLeavingM();
			break;
			
			case Staters.MovingToPlayer:
				KeepPlayerInteractingM();
				MovingToPlayerM();
			break;
			
			case Staters.ElizabethTalking:
				ElizabethTalkingM();
			break;
		}
	}//End of Ubber method
	
	#endregion
	
	#region StatesMethods
	
	void ElizabethTalkingM()
	{
		// Handing the camera back to FollowingPlayer and writing 0 to the key happen before the
		// object switches itself off, since this is the last frame it runs.
		if(Dialogger.enabled == false)
		{
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			PlayerPrefs.SetInt(AblingPref, 0);
			if(AminoMan != null)
			{
				AminoMan.enabled = true;
			}
			gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// The ants keep walking each frame until the camera reaches the player; they are then hidden
	/// and dialog set 1 opens.
	/// </summary>
	void MovingToPlayerM()
	{
		if(CheckIfCameraArrivedM(PlayerS.transform.position))
		{
			AntsAblerM(false);
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.ElizabethTalking;
			return;
		}
		
		MoveBossesM();
	}
	
	void EnemiesLeavingM()
	{
		// The ants walk for Values[5] seconds; when time is up the camera turns back to the
		// player, and the ants still move on that frame.
		Values[2].ParamValue = Time.time;
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			CameraMan.OtherToFollow = PlayerS;
			CurrState = Staters.MovingToPlayer;
		}
		MoveBossesM();
	}
	
	/// <summary>
	/// Translate moves in local space by default. The lead always moves left at Values[6] units per
	/// second and gains Values[9] vertical speed once its x is at or below Values[8]. Ant i moves
	/// only while its x is at least lead.x + Values[7]*i: with Values[7] 2 and the lead at 0, ant 2
	/// stops once its x drops below 4.
	/// </summary>
	void MoveBossesM()
	{
		for(int i = 0; i<AntObjts.Length; i++)
		{
			float CurrSingPosX = AntObjts[i].transform.position.x;
			if(i == 0)
			{
				AntObjts[i].transform.Translate(
				
				Values[6].ParamValue * Time.deltaTime * new Vector3(-1.0f, Values[9].ParamValue * (CurrSingPosX <= Values[8].ParamValue? 1f : 0f), 0f)
				
				);
			}
			else if(CurrSingPosX >= AntObjts[0].transform.position.x + Values[7].ParamValue * i)
			{
				AntObjts[i].transform.Translate(
				
				Values[6].ParamValue * Time.deltaTime * new Vector3(-1.0f, Values[9].ParamValue * (CurrSingPosX <= Values[8].ParamValue? 1f : 0f), 0f)
				
				);
			}
		}
	}
	
	void AwaitingLeaveM()
	{
		// After the Values[4] pause, the ants switch to the moving animation and a Values[5] walk
		// timer starts.
		Values[2].ParamValue = Time.time;
		if(Values[2].ParamValue > Values[0].ParamValue)
		{
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
			AntsPlayerM(AntsMovingAnim);
			CurrState = Staters.AntsLeaving;
		}
	}
	
	void EnemiesTalkingM()
	{
		if(Dialogger.enabled == false)
		{
			Values[2].ParamValue = Time.time;
			Values[1].ParamValue = Values[2].ParamValue;
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
			CurrState = Staters.AwaitingLeave;
		}
	}
	
	void MovingToAntsM()
	{
		if(CheckIfCameraArrivedM(AntObjts[0].transform.position))
		{
			DialogObjt.transform.position = PlayerS.transform.position;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			CurrState = Staters.EnemiesTalking;
		}
	}
	
	/// <summary>
	/// Only x and y count, against the target raised by HeighForOther with tolerance Values[3] on
	/// each side.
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
		for(int i=0; i<AntObjts.Length; i++)
		{
			AntObjts[i].GetComponent<tk2dSpriteAnimator>().Play(ToPlay);
		}
	}
	
	void AntsAblerM(bool ToMake)
	{
		for(int i=0; i<AntObjts.Length; i++)
		{
			AntObjts[i].SetActive(ToMake);
		}
	}
	
	void AwaitingLandingM()
	{
		// The ants are shown and set idle only after landing, at the same moment the camera turns
		// to the lead ant.
		if(Explorer.GroundBelow)
		{
			Explorer.left = true;
			Explorer.right = false;
			AntsAblerM(true);
			AntsPlayerM(AntsIdleAnim);
			CameraMan.OtherToFollow = AntObjts[0];
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			CurrState = Staters.MovingToAnts;
		}
	}
	
	/// <summary>
	/// Rewritten every frame, so the player stays in Interacting throughout the cutscene.
	/// </summary>
	void KeepPlayerInteractingM()
	{
		if(Explorer.Over_State != Explore_Movement.Player_States.Interacting)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		}
	}
	#endregion

}//End of Class
