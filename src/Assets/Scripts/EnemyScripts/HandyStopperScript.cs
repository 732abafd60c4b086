/*
 * Runs a one-time meeting with the chasing Handy. The trigger first waits for ChaseHandyObject to
 * reach it and puts out its candle. It then waits for the player to press interact inside it and
 * runs the dialog on this object. When the dialog ends, it swaps the chase Handy for the usable Mr
 * Handy. Progress lives in CurrTriggerState, which the trigger callbacks and ManagerMethod both
 * read and advance, and in the ChaseLightOff pref, which lets Start resume at the waiting step.
 */
using UnityEngine;

public class HandyStopperScript : MonoBehaviour 
{
	//handy one on one

	public GameObject[] Enables;

	public GameObject ChaseHandyObject;
	MrHandyCharacterScript HandyMan;

	public string ChaseLightOff, ChasePref, MrHandyUsePref;

	GameObject PlayerS;
	bool PlayerHere;
	public GameObject TalkIcon;

	/// <summary>
	/// Off is the end state; no callback or ManagerMethod branch acts on it, so the object stays
	/// inert afterwards.
	/// </summary>
	public enum TriggerStates{BlowingHandy,WaitingPlayer,Talking, Off}
	public TriggerStates CurrTriggerState;

	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	void OnTriggerEnter (Collider Detektor){

		switch (CurrTriggerState)
		{
		case TriggerStates.BlowingHandy:
			if(Detektor.gameObject==ChaseHandyObject)
			{
				HandyMan.CandleLifeTime=0;
				HandyMan.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Still;
				PlayerPrefs.SetInt (ChaseLightOff, 1);

				CurrTriggerState=TriggerStates.WaitingPlayer;
			}

			break;

		case TriggerStates.WaitingPlayer:

			if(Detektor.gameObject.tag=="Player")
			{
				PlayerHere=true;
				PlayerS = Detektor.gameObject;
			}
			break;

		case TriggerStates.Talking:

			break;

		case TriggerStates.Off:

			break;

		}


	}
	/// <summary>
	/// Repeats the enter logic every physics step because OnTriggerEnter fires only once per entry,
	/// so an object that was already overlapping when the state changed, such as the player
	/// standing here as the candle goes out, is still caught.
	/// </summary>
	void OnTriggerStay (Collider Detektor){
		
		switch (CurrTriggerState)
		{
		case TriggerStates.BlowingHandy:
			if(Detektor.gameObject==ChaseHandyObject)
			{
				HandyMan.CandleLifeTime=0;
				HandyMan.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Still;
				PlayerPrefs.SetInt (ChaseLightOff, 1);

				CurrTriggerState=TriggerStates.WaitingPlayer;
			}
			
			break;
			
		case TriggerStates.WaitingPlayer:
			
			if(Detektor.gameObject.tag=="Player")
			{
				PlayerHere=true;
				PlayerS = Detektor.gameObject;
			}
			break;
			
		case TriggerStates.Talking:
			
			break;
			
		case TriggerStates.Off:
			
			break;
			
		}
		
		
	}

	void OnTriggerExit (Collider Detektor)
	{
		
		switch (CurrTriggerState)
		{
		case TriggerStates.BlowingHandy:

			break;
			
		case TriggerStates.WaitingPlayer:
			
			if(Detektor.gameObject.tag=="Player")
			{
				PlayerHere=false;
			}
			break;
			
		case TriggerStates.Talking:
			
			break;
			
		case TriggerStates.Off:
			
			break;
			
		}
		
		
	}
	void Start () {
		//get references
		HandyMan = ChaseHandyObject.GetComponent<MrHandyCharacterScript>();


		// GetInt gives 0 for a missing key, so a fresh save starts at BlowingHandy; with 1 the
		// chase Handy is stopped and snapped to this trigger's x, and any other value keeps the
		// Inspector state.
		int HasBlewnLight = PlayerPrefs.GetInt(ChaseLightOff);

		if(HasBlewnLight == 0)
		{
			CurrTriggerState = TriggerStates.BlowingHandy;
		}else if (HasBlewnLight == 1)
		{
			HandyMan.CurrHandyState = MrHandyCharacterScript.MrHandyStates.Still;
			ChaseHandyObject.transform.position = new Vector3 (transform.position.x, ChaseHandyObject.transform.position.y,ChaseHandyObject.transform.position.z);
			HandyMan.CandleLifeTime=0;
			CurrTriggerState=TriggerStates.WaitingPlayer; 
		}



	}
	
	void Update () {
		ManagerMethod ();

		Trackingtong.ActionIconEnabler (TalkIcon, PlayerHere);
	}

	void ManagerMethod ()
	{

		switch (CurrTriggerState)
		{
		case TriggerStates.WaitingPlayer:

			// Keeps the trigger on the Handy's x so the talk spot moves with it.
			if(transform.position.x !=ChaseHandyObject.transform.position.x)
			{
				transform.position = new Vector3 (ChaseHandyObject.transform.position.x, transform.position.y,transform.position.z);
			}

			if(PlayerHere==true)
			{
				Explore_Movement PlayerMove = PlayerS.GetComponent<Explore_Movement>();
				if(Input.GetKeyDown (KeyCode.Return) || Input.GetButtonDown ("joystick button 2"))
				{
					// The press only counts while the player is exploring and grounded, so
					// pressing mid-jump or during another interaction does nothing.
					if(PlayerMove.Over_State==Explore_Movement.Player_States.Exploring && PlayerMove.Exp_State ==Explore_Movement.Exploring_States.Grounded)
					{
						//give control
						PlayerMove.Over_State= Explore_Movement.Player_States.Interacting;
						//make player look at it											
						if(PlayerS.transform.position.x>transform.position.x){
							
							PlayerMove.left = true;
							PlayerMove.right = false;
							
						}else if(PlayerS.transform.position.x<=transform.position.x) {
							
							
							PlayerMove.left = false;
							PlayerMove.right = true;
						}
						

						if(Enables.Length >0)
						{
							for( int i=0; i<Enables.Length; i++)
							{
								Enables[i].SetActive (true);
							}
						}

						//start dialog
						GetComponent<DialogScript>().enabled=true;
						CurrTriggerState=TriggerStates.Talking;
					}
				}
			}

			break;

		case TriggerStates.Talking:

			//wait dialog end, and go to state off and renable everything
			if(GetComponent<DialogScript>().enabled ==false)
			{
				PlayerS.GetComponent<PlayerInventory>().InventoryAdderMethod(5);
				PlayerPrefs.SetInt (ChasePref, 0);
				PlayerPrefs.SetInt (MrHandyUsePref, 1);
				PlayerHere = false;
				ChaseHandyObject.SetActive (false);
				GameObject.Find ("Mr Handy Manager").GetComponent<MrHandyManagerScript>().MrHandy.SetActive(true);
				CurrTriggerState = TriggerStates.Off;


			}

			break;

		}
	}





}
