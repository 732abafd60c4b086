/*
 * Repeatedly waits a random time, then moves this object to a randomly chosen anchor and starts a
 * random dialog set on the AutoDialogScript. It returns to waiting once that script disables
 * itself. Vals[0] and Vals[1] bound the wait in seconds, and Vals[2] stores the resulting
 * deadline.
 */
using UnityEngine;
using System.Collections.Generic;

public class ElTerrybleSalseroScr : MonoBehaviour {

	public enum States
	{
		Starting,
		Waiting,
		Talking
	}
	
	public List<FloatsBuilder> Vals = new List<FloatsBuilder>();
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();

	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public GameObject DiagObjt;
	private AutoDialogScript Dialogger;

	public GameObject[] Anchors;

	public States CurrState;
	
	void OnEnable () {
		if( Dialogger == null )
		{
			Dialogger = DiagObjt.GetComponent<AutoDialogScript>();
		}
		CurrState = States.Starting;
	}
	
	void Update () {
		UberM();
	}
	
	void UberM()
	{
		switch( CurrState )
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
		if( !Dialogger.enabled )
		{
			CurrState = States.Starting;
		}
	}
	
	void WaitingM()
	{
		if( Time.time > Vals[2].ParamValue )
		{
			int Randy = Trackingtong.RandomizerMethod( Anchors.Length, 0, Anchors.Length * 100, 0 );
			transform.position = Anchors[Randy].transform.position;
			// Random.Range with int arguments excludes the upper bound, so the index covers every
			// entry of Dialogs.
			Dialogger.Dialogs = Dialogs[Random.Range(0, Dialogs.Count)].Dialogs;
			Dialogger.enabled = true;
			CurrState = States.Talking;
		}
	}
	
	void StartingM()
	{
		// Example: at time 30 with Vals[0] = 5 and Vals[1] = 10, the next talk is scheduled
		// between 35 and 40.
		Vals[2].ParamValue = Time.time + Random.Range( Vals[0].ParamValue, Vals[1].ParamValue );
		CurrState = States.Waiting;
	}
}
