/*
 * Runs a staged boss encounter as a state machine ticked from Update. A trigger starts an opening
 * dialog, and fights against three boss forms follow in turn, separated by dialogs, music changes
 * and camera moves. Most transitions wait for DialogScript to become disabled, which marks the end
 * of the current conversation. Other components are driven by direct field writes: the player's
 * Over_State, the camera follower's mode, height and distance, the music box's SceneType and the
 * bosses' state fields. Values, Boolers, AuClips and Dialogs are read at fixed indices, so those
 * inspector lists must be long enough.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class VonGregFightManager : MonoBehaviour 
{
	/// <summary>
	/// Handled in this order: Waiting, WaitTransition, ZombFighting, ZombEnded, ZombTrasition,
	/// GhostFighting, GhostTransition, GrandFighting, GrandDefeated, Over.
	/// </summary>
	public enum FightStates
	{
		Waiting,
		ZombFighting,
		ZombEnded,
		ZombTrasition,
		GhostFighting,
		GhostTransition,
		GrandFighting,
		GrandDefeated,
		Over,
		WaitTransition,
		GhostWait,
	}
	
	public GameObject Portal;
	
	public GameObject CameraAnchorObjt;
	
	public GameObject FinalNpcObjt;
	
	public GameObject GhostLamp;
	
	public GameObject TitleObjt;
	
	/// <summary>
	/// Each entry goes to SetTestPrefM once, when the dialog after the final defeat ends.
	/// </summary>
	public List<PrefTestSetterBuilder> EndPrefs = new List<PrefTestSetterBuilder>();
	
	//Bosses
	public GameObject ZombieGreg;
	ZombGregFightScript ZombGregScript;
	BossHealthPointsScript ZombLife;
	
	public GameObject GhostGreg;
	GhostGregFightScript GhostGregScript;
	BossHealthPointsScript GhostLife;
	
	public GameObject GrandGreg;
	public GameObject GrandGregPieces;
	GrandGregFightScript GrandGregScript;
	BossHealthPointsScript HeadLife;
	
	public GameObject GranGregReflections;
	
	//Dialogs
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	
	DialogScript Dialogger;
	
	//State
	public FightStates CurrFightState;
	
	/// <summary>
	/// Target point for the defeated head. GrandBattleEnder sets it Values[6] to one side of this
	/// object, on the player's side.
	/// </summary>
	Vector3 MirrorPos;
	
	//Player
	GameObject PlayerS;
	Explore_Movement Explorer;
	PlayerHeatlhScript PlayerLife;
	
	//Display Screens
	public GameObject[] NormalLamps;
	public GameObject[] GhostLamps;
	
	//Misc
	public AudioClip BattleTrack;
	public AudioClip BattleMetronome;
	public MusicBoxScript MusicBoxer;
	
	/// <summary>
	/// LampSwitcherM changes lamps only while this is true.
	/// </summary>
	bool SwitchLamps;

	
	/// <summary>
	/// Values indices used: 0 zombie proximity band, 1 ghost spawn offset, 2 rise height, 3 rise
	/// speed, 6 mirror offset, 7 head speed, 9 and 10 saved camera height and distance, 11 to 13
	/// camera settings. Boolers: 0 player released after zombie, 1 pieces settled, 2 final fight
	/// armed.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<BoolsBuilder> Boolers = new List<BoolsBuilder>();
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();
	
	public PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	#region    Unity Methods
	void OnTriggerEnter(Collider Detektor)
	{
		// PlayerS stays null until UberMethod finds the player, so an entry before that is
		// ignored. The collider is disabled so the trigger fires only once.
		if(CurrFightState == FightStates.Waiting && Detektor.gameObject == PlayerS)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			collider.enabled = false;
			
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			
			CurrFightState = FightStates.WaitTransition;
		}
	}
	
	void Start()
	{
		ZombGregScript = ZombieGreg.GetComponent<ZombGregFightScript>();
		ZombLife = ZombieGreg.GetComponent<BossHealthPointsScript>();
		
		GhostGregScript = GhostGreg.GetComponent<GhostGregFightScript>();
		GhostLife = GhostGreg.GetComponent<BossHealthPointsScript>();
		
		GrandGregScript = GrandGreg.GetComponent<GrandGregFightScript>();
		// The head's health, not the whole body's, decides when the final fight ends.
		HeadLife = GrandGregScript.Pieces.GregHeadObj.GetComponent<BossHealthPointsScript>();
		
		// Needs an object tagged MusicBox in the scene.
		MusicBoxer = GameObject.FindWithTag("MusicBox").GetComponent<MusicBoxScript>();
		
		CurrFightState = FightStates.Waiting;
		
		Dialogger = GetComponent<DialogScript>();
	}
	
	
	void Update () 
	{
		UberMethod();
	}
	#endregion Unity Methods
	
	void UberMethod()
	{
		// Until the player is found, no state runs. After that, Explorer and PlayerLife are
		// fetched lazily once each.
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
			
			if(PlayerLife == null)
			{
				PlayerLife = PlayerS.GetComponent<PlayerHeatlhScript>();
			}
			
			switch(CurrFightState)
			{
				case FightStates.Waiting:
					break;
				
				case FightStates.WaitTransition:
					WaitTransM();
					break;
				
				case FightStates.ZombFighting:
					CheckZombFight();
					break;
				
				case FightStates.ZombEnded:
					ZombTranserM();
					break;
				
				case FightStates.ZombTrasition:
					GhostStarterM();
					break;
				
				case FightStates.GhostFighting:
					GhostFighterM();
					break;
				
				case FightStates.GhostTransition:
					// The final boss keeps rising during both its intro and its fight.
					UppingGrander();
					
					GranderFightScriptM();
					break;
	
				case FightStates.GrandFighting:
					UppingGrander();
					
					GrandBattleEnder();
					break;
				
				case FightStates.GrandDefeated:
					// After defeat the head keeps moving to MirrorPos, during the dialog and after
					// it in Over.
					GotoMirror();
					
					DoneFightingM();
					break;
				
				
				case FightStates.Over:
					GotoMirror();
					break;
			}
		}
	}
	
	void GotoMirror()
	{
		GameObject HeadObjt = HeadLife.gameObject;
		
		#region SideChecker
		// Inside a 0.04 box on x and y the head has arrived, and its sprite flips to face the
		// player. Otherwise it moves toward MirrorPos at Values[7] units per second.
		if(HeadObjt.transform.position.x >= MirrorPos.x - 0.04f
		&& HeadObjt.transform.position.x <= MirrorPos.x + 0.04f
		&& HeadObjt.transform.position.y >= MirrorPos.y - 0.04f
		&& HeadObjt.transform.position.y <= MirrorPos.y + 0.04f)
		{
			tk2dSprite HeadSprite = HeadObjt.GetComponent<tk2dSprite>();
			
			if(PlayerS.transform.position.x >= HeadObjt.transform.position.x)
			{
				if(HeadSprite.FlipX == true)
				{
					HeadSprite.FlipX = false;
				}
			}
			else
			{
				if(HeadSprite.FlipX == false)
				{
					HeadSprite.FlipX = true;
				}
			}
		}
		#endregion
		#region Mirror destroyer
		else
		{
			HeadObjt.transform.Translate((MirrorPos - HeadObjt.transform.position).normalized * Values[7].ParamValue * Time.deltaTime);
		}
		#endregion
	}
	
	void DoneFightingM()
	{
		// Runs once, when the final-defeat dialog closes, and moves to Over.
		if(Dialogger.enabled == false)
		{
			// Undoes the Retained flag set when the fight began.
			PlayerS.GetComponent<PlayerExperienceTracker>().Retained = false;
			
			GhostLamp.SetActive(true);
			
			Portal.SetActive(true);
			
			#region Ending Preferences
			if(EndPrefs.Count > 0)
			{
				foreach(PrefTestSetterBuilder EndPref in EndPrefs)
				{
					Trackingtong.SetTestPrefM(EndPref);
				}
			}
			
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			
			
			
			GameObject FollowObj = GameObject.FindGameObjectWithTag("MainCamera");
			Character_Follow Follower = FollowObj.GetComponent<Character_Follow>();
			
			// Restores the camera distance and height saved in GhostFighterM.
			Follower.Explore_Distance = Values[10].ParamValue;
			Follower.MakeHeighHolder1(Values[9].ParamValue);
			
			
			Follower.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			#endregion
			
			CurrFightState = FightStates.Over;
			
			#region SecondNPCMaker
			//Needs to spawn the NPC.
			if(FinalNpcObjt.activeInHierarchy == false)
			{
				FinalNpcObjt.transform.position = HeadLife.gameObject.transform.position;
				
				FinalNpcObjt.SetActive(true);
			}
			#endregion
		}
		else
		{
			// While the dialog is open, the player faces the head. A player to the right of the
			// head faces left.
			if(PlayerS.transform.position.x >= HeadLife.transform.position.x)        
			{
				Explorer.left = true;
				Explorer.right = false;
			}
			else
			{
				Explorer.left = false;
				Explorer.right = true;   
			}
			
			// The camera anchor sits halfway between the player and the head.
			CameraAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, 
								GrandGregScript.Pieces.GregHeadObj.transform.position, 0.5f);
		}
	}
	
	void GrandBattleEnder()
	{
		// Boolers[2] is true on the first frame after GranderFightScriptM sets Exploring, so the
		// boss switches to Moving and the flag clears. After that neither branch runs again.
		if(Boolers[2].Booler == true && Explorer.Over_State == Explore_Movement.Player_States.Exploring)
		{
			GrandGregScript.CurrIdle = GrandGregFightScript.IdleStates.Moving;
			Boolers[2].Booler = false;
		}
		else if(Boolers[2].Booler == true && Explorer.Over_State == Explore_Movement.Player_States.Interacting)
		{
			GrandGregScript.CurrIdle = GrandGregFightScript.IdleStates.Waiting;
		}
		
		// Head HP at or below zero ends the fight. Music is muted, lamps go back to normal and the
		// camera follows the anchor during Dialogs[4].
		if(HeadLife.CurrentHp <= 0)
		{
			MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
			
			DisablePlayerNumbersM();
			
			LampSwitcherM(false);
			
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			CameraAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, 
								GrandGregScript.Pieces.GregHeadObj.transform.position, 0.5f);
			
			
			Character_Follow Follower = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
			
			Follower.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			
			
			Dialogger.Dialogs = Dialogs[4].Dialogs;
			Dialogger.enabled = true;
			
			
			// For example, with this object at x=3, the player at x=5 and Values[6]=2, MirrorPos.x
			// is 5. It keeps the head's z.
			if(PlayerS.transform.position.x >= this.transform.position.x)
			{
				MirrorPos = new Vector3(this.transform.position.x + Values[6].ParamValue, this.transform.position.y, HeadLife.gameObject.transform.position.z);
			}
			else
			{          
				MirrorPos = new Vector3(this.transform.position.x - Values[6].ParamValue, this.transform.position.y, HeadLife.gameObject.transform.position.z);
			}
			
			CurrFightState = FightStates.GrandDefeated;
		}
	}
	
	void GranderFightScriptM()
	{
		// Waits for the ghost-defeat dialog to close. Boolers[2] was set when the ghost fell.
		if(Dialogger.enabled == false && Boolers[2].Booler == true)
		{
			MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Action;
			
			
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			
			
			Character_Follow Follower = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
			
			Follower.MakeHeighHolder1(Values[11].ParamValue);
			
			Follower.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			
			CurrFightState = FightStates.GrandFighting;
		}
		else
		{
			// While the dialog runs, the camera height is adjusted, the boss is held in Waiting
			// and the anchor stays midway between the player and the torso.
			Character_Follow Follower = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
			Follower.MakeHeighHolder2(Values[13].ParamValue);
			
			GrandGregScript.CurrIdle = GrandGregFightScript.IdleStates.Waiting;
			
			CameraAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, 
									GrandGregScript.Pieces.GregTorsoObj.transform.position, 0.5f);
		}
	}
	
	void UppingGrander()
	{
		// Raises the boss at Values[3] units per second until y reaches Values[2]. Once, guarded
		// by Boolers[1], every piece is then set to z -0.091 and its position is stored in its
		// script's PrePos.
		if(GrandGreg.transform.position.y < Values[2].ParamValue)
		{
			GrandGreg.transform.Translate(Vector3.up * Values[3].ParamValue * Time.deltaTime);
		}
		else if(Boolers[1].Booler == false)
		{
			GrandGregScript.Pieces.GregHeadObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregHeadObj, -0.091f);
			GrandGregScript.Pieces.GregTorsoObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregTorsoObj, -0.091f);
			GrandGregScript.Pieces.GregLeftArmObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregLeftArmObj, -0.091f);
			GrandGregScript.Pieces.GregRightArmObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregRightArmObj, -0.091f);
			GrandGregScript.Pieces.GregLeftLegObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregLeftLegObj, -0.091f);
			GrandGregScript.Pieces.GregRightLegObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregRightLegObj, -0.091f);
			GrandGregScript.Pieces.GregLanceObj.transform.position = MakePosZ(GrandGregScript.Pieces.GregLanceObj, -0.091f);
			
			GrandGregScript.Pieces.GregHeadScr.PrePos = GrandGregScript.Pieces.GregHeadObj.transform.position;
			GrandGregScript.Pieces.GregTorsoScr.PrePos = GrandGregScript.Pieces.GregTorsoObj.transform.position;
			GrandGregScript.Pieces.GregLeftArmScr.PrePos = GrandGregScript.Pieces.GregLeftArmObj.transform.position;
			GrandGregScript.Pieces.GregRightArmScr.PrePos = GrandGregScript.Pieces.GregRightArmObj.transform.position;
			GrandGregScript.Pieces.GregLeftLegScr.PrePos = GrandGregScript.Pieces.GregLeftLegObj.transform.position;
			GrandGregScript.Pieces.GregRightLegScr.PrePos = GrandGregScript.Pieces.GregRightLegObj.transform.position;
			GrandGregScript.Pieces.GregLanceScr.PrePos = GrandGregScript.Pieces.GregLanceObj.transform.position;
			
			Boolers[1].Booler = true;
		}
	}
	
	/// <summary>
	/// Returns the object's position with only z replaced.
	/// </summary>
	Vector3 MakePosZ(GameObject Poster, float Zer)
	{
		Vector3 AlteredPos = new Vector3(Poster.transform.position.x, Poster.transform.position.y, Zer);
		
		return AlteredPos;
	}
	
	void GhostFighterM()
	{
		// The transition also needs Delgates on the ghost's health to be true, not just zero HP.
		if(GhostLife.CurrentHp <= 0 && GhostLife.Delgates == true)
		{
			MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
			
			DisablePlayerNumbersM();
			
			
			Boolers[2].Booler = true;
			
			
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			Dialogger.Dialogs = Dialogs[3].Dialogs;
			Dialogger.enabled = true;
			
			
			// The final boss appears where the ghost fell, at z -0.091.
			GrandGreg.transform.position = new Vector3(GhostGreg.transform.position.x, GhostGreg.transform.position.y, -0.091f);
			GrandGregPieces.transform.position = new Vector3(GhostGreg.transform.position.x, GhostGreg.transform.position.y, -0.091f);
			
			
			Character_Follow Follower = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Character_Follow>();
			
			// The current camera height and distance are saved into Values[9] and Values[10]
			// before being overridden, and DoneFightingM restores them.
			Values[9].ParamValue = Follower.Heigh_for_Explore;
			Values[10].ParamValue = Follower.Explore_Distance;
			
			Follower.Explore_Distance = Values[12].ParamValue;
			
			CameraAnchorObjt.transform.position = Vector3.Lerp(PlayerS.transform.position, 
									GrandGregScript.Pieces.GregTorsoObj.transform.position, 0.5f);
			
			Follower.OtherToFollow = CameraAnchorObjt;
			Follower.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			
			GrandGreg.SetActive(true);
			GrandGregPieces.SetActive(true);
			
			GranGregReflections.SetActive(true);
			
			// Switches to the ghost lamps, subject to SwitchLamps.
			LampSwitcherM(true);
			
			CurrFightState = FightStates.GhostTransition;
		}
	}
	
	void GhostStarterM()
	{
		if(Dialogger.enabled == false)
		{
			
			GhostGreg.GetComponent<AlexandriaHealthGuiScr>().enabled = true;
			//End of second Dialog.
			MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Action;
			
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			
			GhostGregScript.CurrGhostState = GhostGregFightScript.GhostGregStates.Moving;
			GhostGregScript.CurrFade = GhostGregFightScript.GhostMovingStates.Fading;
			GhostGregScript.OverGregState = GhostGregFightScript.OverStates.GhostMode;
		
		
			// The ghost appears Values[1] from this object on the side away from the player.
			if(PlayerS.transform.position.x >= this.transform.position.x)
			{
				GhostGreg.transform.position = new Vector3(this.transform.position.x - Values[1].ParamValue, GhostGreg.transform.position.y, GhostGreg.transform.position.z);
			}
			else
			{
				GhostGreg.transform.position = new Vector3(this.transform.position.x + Values[1].ParamValue, GhostGreg.transform.position.y, GhostGreg.transform.position.z);
			}
		
			CurrFightState = FightStates.GhostFighting;
		}
	}
	
	void ZombTranserM()
	{
		// While the dialog runs, the player is kept in Interacting.
		if(Dialogger.enabled == true)
		{
			if(Explorer.Over_State != Explore_Movement.Player_States.Interacting)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			}
		}
		else
		{
			// While the player stays within Values[0] on x of the zombie, they are released to
			// explore once. Walking out of that band starts the ghost stage.
			if(PlayerS.transform.position.x > ZombieGreg.transform.position.x - Values[0].ParamValue
				&& PlayerS.transform.position.x < ZombieGreg.transform.position.x + Values[0].ParamValue)
					
			{
				if(Boolers[0].Booler == false)
				{
					Explorer.TouchedEnemy = null;
					Explorer.Over_State = Explore_Movement.Player_States.Exploring;
					Boolers[0].Booler = true;
				}
			}
			else
			{
				// Looked up by name. If it exists, its candle life is set to zero.
				GameObject TargetObjt = GameObject.Find("Mr Handy");
				if(TargetObjt != null)
				{
					TargetObjt.GetComponent<MrHandyCharacterScript>().CandleLifeTime = 0;
				}
				
				GhostLamp.SetActive(false);
				ZombieGreg.SetActive(false);
				
				// Plays on this object's AudioSource.
				Trackingtong.PlayOneShotOnSpecific(audio, AuClips[0].Clip);
				
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				
				Dialogger.Dialogs = Dialogs[2].Dialogs;
				Dialogger.enabled = true;
				
				
				GhostGreg.SetActive(true);
				
				CurrFightState = FightStates.ZombTrasition;
			}
		}
	}

	void CheckZombFight()
	{
		if(ZombLife.CurrentHp <= 0)
		{
			MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Muted;
			
			//Removing all chances of attack for Greg.
			ZombieGreg.GetComponent<ZombGregFightScript>().StopAllCoroutines();
			ZombieGreg.GetComponent<ZombGregFightScript>().CurrGregState = ZombGregFightScript.ZombieGregStates.Tired;
			
			DisablePlayerNumbersM();

			
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			
			Dialogger.Dialogs = Dialogs[1].Dialogs;
			Dialogger.enabled = true;
			
			CurrFightState = FightStates.ZombEnded;
		}
	}
	
	void WaitTransM()
	{
		if(Dialogger.enabled == false)
		{
			// Set for the duration of the fight and cleared in DoneFightingM.
			PlayerS.GetComponent<PlayerExperienceTracker>().Retained = true;
			
			// The battle track and the metronome both restart from sample 0, so they play in step.
			MusicBoxer.audio.clip = BattleTrack;
			MusicBoxer.BattleSoul.Stop();
			
			
			MusicBoxer.BeatSoul.clip = BattleMetronome;
			
			
			MusicBoxer.audio.loop = true;
			
			MusicBoxer.audio.timeSamples = 0;
			MusicBoxer.BeatSoul.timeSamples = 0;
			
			MusicBoxer.audio.Play();
			MusicBoxer.BeatSoul.Play();
			
			TitleObjt.SetActive(true);
			
			
			ZombieGreg.GetComponent<AlexandriaHealthGuiScr>().enabled = true;
			
			
			MusicBoxer.SceneType = MusicBoxScript.SceneTypes.Action;
			
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			
			ZombGregScript.CurrGregState = ZombGregFightScript.ZombieGregStates.Walking;
			
			CurrFightState = FightStates.ZombFighting;
		}
	}
	
	void LampSwitcherM(bool GhostOn)
	{
		if(SwitchLamps == true)
		{
			// Lamps are paired by index, so GhostLamps must be at least as long as NormalLamps.
			for(int i = 0; i < NormalLamps.Length; i++)
			{
				NormalLamps[i].SetActive(!GhostOn);
				GhostLamps[i].SetActive(GhostOn);
			}
		}
	}
	
	#region   Detleting script methods
	void DisablePlayerNumbersM()
	{
		// Hides the player's beat multiplier numbers while a dialog plays.
		for(int i = 0; i < Explorer.BeatMultNumbers.Length; i++)
		{
			Explorer.BeatMultNumbers[i].SetActive(false);
		}
	}
	#endregion Deleting script methods
}
