/*
 * Repeatedly shows a random dialog at a random anchor after a random delay. Starting picks a
 * deadline, Waiting waits for it and then calls DoItM, which positions the dialog object, gives it
 * a dialog set and enables it. Talking waits until AutoDialogScript disables itself, then the
 * cycle starts again.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LosTerryblesBossScr : MonoBehaviour
{
	//Enumerations
	public enum States {Starting, Waiting, Talking};

	public enum SceneTypes {NormalScene, GreyScene};
	
	//Singletons
	public GameObject DiagObjt;
	AutoDialogScript Dialogger;
	
	public GameObject[] Anchors;

// Class Based Scriptables Declaration
	PlayerTrackingFunctions Trackingtong= new PlayerTrackingFunctions();
//Class Based Scriptables End
	public States CurrState;
	
	public SceneTypes SceneType;

// Arrayed Lists declaration
	public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();
//List Declaration End
	void Start()
	{
		Dialogger = DiagObjt.GetComponent<AutoDialogScript>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		UberM();
	}
	
	void UberM()
	{
		switch(CurrState)
		{
		case States.Starting:
			StartingM();
			break;
		case States.Waiting:
			WaitingM();
			break;
		case States.Talking:
			TalkingM();
			break;
		}
	}
	
	
	void TalkingM()
	{
		if(Dialogger.enabled==false)
		{
			CurrState=States.Starting;
		}
	}
	
	void WaitingM()
	{
		if(Time.time > Vals[2].ParamValue)
		{
			switch(SceneType)
			{
			case SceneTypes.NormalScene:
				DoItM();
				break;
			case SceneTypes.GreyScene:
				// In the grey scene the dialog fires only while the player is Exploring; otherwise
				// the check repeats every frame after the deadline.
				GameObject PlayerS = Trackingtong.PlayerFindingMethod3();
				if(PlayerS.GetComponent<Explore_Movement>().Over_State==Explore_Movement.Player_States.Exploring)
				{
					DoItM();
				}
				break;
			}
		}
	}
	
	void DoItM()
	{
		// Any result other than 0 or 1 leaves the dialog object where it is.
		int RandAnchors = Trackingtong.RandomizerMethod(2,0,200, 0);
		switch(RandAnchors)
		{
		case 0:
			DiagObjt.transform.position = Anchors[0].transform.position;
			break;
		case 1:
			DiagObjt.transform.position = Anchors[1].transform.position;
			break;
		}
		// The int overload of Random.Range excludes the upper bound, so any index from 0 to
		// Count-1 can be picked; Dialogs must not be empty.
		Dialogger.Dialogs = Dialogs[UnityEngine.Random.Range(0,Dialogs.Count)].Dialogs;
		Dialogger.enabled=true;
		CurrState = States.Talking;
	}
	
	void StartingM()
	{
		// The float overload of Random.Range includes both ends, so the delay lies between Vals[0]
		// and Vals[1] seconds inclusive.
		Vals[2].ParamValue= Time.time + UnityEngine.Random.Range(Vals[0].ParamValue,Vals[1].ParamValue) ;
		CurrState = States.Waiting;
	}
}
