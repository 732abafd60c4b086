/*
 * Runs a timed arena cage sequence. The player staying in the trigger opens the first dialog. The
 * sequence counts once OtherToCheck is inactive. After a delay, a second dialog plays, and then
 * the gate rises. Update finds the player lazily, and the trigger does nothing until the player
 * and Explorer are found. States move StandBy, PreCounting, Counting, Announcing, Done, and each
 * state hands off to the next through CurrState.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaCageManager : MonoBehaviour 
{
	public bool Started;
	public GameObject Gate;
	DialogScript Dialogger;
	GameObject PlayerS;
	Explore_Movement Explorer;
	public AudioSource GateSource;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	public GameObject OtherToCheck;
	public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

	void OnTriggerStay(Collider Detektor)
	{
		// Started makes the sequence start only once, even though OnTriggerStay fires every
		// physics step.
		if(PlayerS != null && Explorer != null && Detektor.gameObject == PlayerS && !Started && CurrState == ScriptStates.StandBy)
		{
			Started = true;
			Explorer.InteractState = Explore_Movement.InteractingStates.FacePlanting;
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Dialogger.Dialogs = Dialogs[0].Dialogs;
			Dialogger.enabled = true;
			CurrState = ScriptStates.PreCounting;
		}
	}

	void Start()
	{
		Dialogger = GetComponent<DialogScript>();
		// When the gate is already active at load, AuClips[0] is played once on the gate source.
		if(Gate.activeInHierarchy)
		{
			Trackingtong.PlayOneShotOnSpecific(GateSource, AuClips[0].Clip);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}

	void UberM()
	{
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
			switch(CurrState)
			{
			case ScriptStates.StandBy:
				break;
			case ScriptStates.PreCounting:
				PreCountingM();
				break;
			case ScriptStates.Counting:
				CountingM();
				break;
			case ScriptStates.Announcing:
				AnnoincingM();
				break;
			case ScriptStates.Done:
				DoneM();
				break;
			}
		}
	}

	void PreCountingM()
	{
		// The state changes to Counting only when OtherToCheck is inactive. The FacePlanting step
		// below runs separately, once, after the first dialog closes.
		if(!OtherToCheck.activeInHierarchy)
		{
			CurrState = ScriptStates.Counting;
		}
		if(!Dialogger.enabled && !Setted)
		{
			Explorer.Over_State = Explore_Movement.Player_States.FacePlanting;
			Setted = true;
		}
	}

	void DoneM()
	{
		// The gate rises at Values[3] units per second until its y passes Values[2]. Then the
		// looping sound stops and AuClips[0] plays once, guarded by GateStopped.
		if(Gate.transform.position.y <= Values[2].ParamValue)
		{
			Trackingtong.PlayLoopedOnSpecific(GateSource, AuClips[1].Clip);
			Gate.transform.Translate(Vector3.up * Values[3].ParamValue * Time.deltaTime);
		}
		else if(!GateStopped)
		{
			Trackingtong.AuSourceStopper(GateSource);
			Trackingtong.PlayOneShotOnSpecific(GateSource, AuClips[0].Clip);
			GateStopped = true;
		}
	}

	void AnnoincingM()
	{
		// After the closing dialog ends, the player is free to move and the gate starts to open.
		if(!Dialogger.enabled)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			CurrState = ScriptStates.Done;
		}
	}

	void CountingM()
	{
		if(!Dialogger.enabled)
		{
			if(!AddedCounter)
			{
				// Values[0] stores the deadline: at Time.time 20 with Values[1] = 5 it becomes 25.
				// Announcing starts only after that time, and only while the player is Exploring.
				Values[0].ParamValue = Time.time + Values[1].ParamValue;
				AddedCounter = true;
			}
			else if(Explorer.Over_State == Explore_Movement.Player_States.Exploring && Time.time > Values[0].ParamValue)
			{
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				Dialogger.Dialogs = Dialogs[1].Dialogs;
				Dialogger.enabled = true;
				CurrState = ScriptStates.Announcing;
			}
		}
	}

	public enum ScriptStates
	{
		StandBy,
		Counting,
		Announcing,
		Done,
		PreCounting,
	}

	public ScriptStates CurrState;

	bool Setted;
	bool AddedCounter;
	bool GateStopped;
}
