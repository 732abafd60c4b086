/*
 * Scripts the mirror cutscene in which the ghost Handy becomes the usable Mr Handy. Entering the
 * trigger while Idling starts the first dialog and stops the ghost wandering. When that dialog
 * ends, the ghost glides to the player and is hidden. The real Mr Handy is then activated with a
 * full candle while the second dialog runs, and when that ends this object turns itself off.
 * Dialogs needs at least two entries, one per conversation.
 */
using UnityEngine;
using System.Collections.Generic;

public class HandyMirrorCutSceneManager : MonoBehaviour {

	public GameObject Handy; //the ghost Handy
	HandyWanderScr WanderScr;
	DialogScript Dialogger;
	
	
	public List<DialogPrefChooserScript> Dialogs = new List<DialogPrefChooserScript>();


	GameObject PlayerS;
	Explore_Movement Explorer;

	
	GameObject MrHandyManager;

	public enum Staters{Idling,Talking1, GoingTo, Talking2};
	public Staters CurrState;
	//clockWork of the manager
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnTriggerEnter (Collider Detektor){
		if(Detektor.gameObject.tag=="Player" && CurrState == Staters.Idling)
		{
			
			//get the player and its movement scripts
			
			
			//gets the player and the player script
			if(Explorer ==null){
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}

			//get Mr Handy
			MrHandyManager =GameObject.Find ("Mr Handy Manager");

          
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
            Dialogger.Dialogs = Dialogs[0].Dialogs;
			// Disabling the collider stops the trigger from firing again during the cutscene.
			collider.enabled =false;
			transform.position = PlayerS.transform.position;
			WanderScr.Wander =false;
			if(PlayerS.transform.position.x<transform.position.x)
			{

				WanderScr.FlipLeft ();
			}else 
			{
				WanderScr.FlipRight ();
			}
			Dialogger.enabled =true;
			CurrState = Staters.Talking1;
			
		}
		
		
	}
	void Start () {
		WanderScr = Handy.GetComponent<HandyWanderScr>();
		Dialogger = GetComponent<DialogScript>();
	}
	
	void Update () {
		UberM ();

	}
	void UberM(){
		switch (CurrState)
		{
		case Staters.Idling:
			break;
            
			
            case Staters.Talking1:
                FirstTalkM();
			break;
			
		case Staters.GoingTo:
			GoingToM ();
			break;
			
		case Staters.Talking2:
			SecondTalkM ();
			break;
		}
		
	}
	void SecondTalkM(){
		if(Dialogger.enabled==false)
		{
			gameObject.SetActive (false);
		}
	}
	void GoingToM(){
		Vector3 CurPos = Handy.transform.position;
		Vector3 TargetPos = PlayerS.transform.position;
		// Each frame the ghost moves 10% of the way to the player until it is within 0.02 on both
		// x and y; from a distance of 1 that takes about 38 frames, so the speed depends on frame
		// rate.
		if(CurPos.x>=TargetPos.x-0.02f && CurPos.x<=TargetPos.x+0.02f)
			
		{
			if(CurPos.y>=TargetPos.y-0.02f && CurPos.y<=TargetPos.y+0.02f)
			{	//once reached, deparents, unmultiples and turn itself off
				//activate Mr Handy
				transform.parent = null;
				Handy.SetActive (false);
				
				GameObject MrHandy = MrHandyManager.GetComponent<MrHandyManagerScript>().MrHandy;
				// CanUseMrHandy is saved so the unlock persists across loads.
				PlayerPrefs.SetInt ("CanUseMrHandy",1);
				MrHandy.SetActive (true);
				MrHandyCharacterScript MrHandyScript = MrHandy.GetComponent<MrHandyCharacterScript>();
				MrHandyScript.CandleLifeTime = MrHandyScript.MaxCandleLife;
				
				//set dialog 2
				Dialogger.Dialogs = Dialogs[1].Dialogs;
				Dialogger.enabled=true;
				
				//state = Talking2
				CurrState = Staters.Talking2;
				
			}else {
				CurPos = Vector3.Lerp (CurPos, TargetPos, .1f);
				Handy.transform.position = CurPos;
			}
			
		}else{
			CurPos = Vector3.Lerp (CurPos, TargetPos, .1f);
			
			
			Handy.transform.position = CurPos;
		}
		
	}
	
	void FirstTalkM(){
		
		
		// DialogScript turning itself off marks the end of the first conversation.
		if(Dialogger.enabled ==false)
		{
            Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			//activate cutscene movement
			
			CurrState = Staters.GoingTo;
		}
		
	}
}
