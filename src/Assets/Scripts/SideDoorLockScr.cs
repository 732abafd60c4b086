/*
 * Keeps a side door blocked until the player uses a required inventory item on this lock, then
 * restores the door. Start removes the lock at once if its saved preference already holds the
 * unlock value; otherwise it switches off the door's script, icon and collider. Update runs an
 * Idle, Exploding, Done state machine. Idle saves the preference on a confirm press, the finished
 * blast animation moves to Done, and Done re-enables the door and deactivates the lock.
 */
using UnityEngine;

public class SideDoorLockScr : MonoBehaviour
{

	public PrefsBuilderScript LockPref;
	public int ItemId;
	tk2dSpriteAnimator Minator;
	public string IdleAnim;
	public string BoomAnim;

	public GameObject DoorObjt;
	CastleSideDoorScr DoorScr;
	GameObject DoorIcon;
	BoxCollider DoorColl;

	public GameObject ActionIcon;
	bool PlayerHere;
	GameObject PlayerS;
	Explore_Movement Explorer;
	PlayerInventory Invent;

	public Staters CurrState;
	public enum Staters
	{
		Idle,
		Exploding,
		Done
	}
	
	// Use this for initialization
	void Start () {
		// A match means the lock was opened in an earlier session, because EnterPressM writes this
		// same pair, so the door is left as it is.
		if (PlayerPrefs.GetInt (LockPref.PrefName) == LockPref.PrefValue)
		{
			gameObject.SetActive (false);
			
		}
		else{
			CurrState = Staters.Idle;
			Minator = GetComponent<tk2dSpriteAnimator>();
			Minator.Play(IdleAnim);

			DoorScr = DoorObjt.GetComponent<CastleSideDoorScr>();
			DoorIcon = DoorScr.ActionIcon;
			DoorColl = DoorObjt.GetComponentInChildren<BoxCollider>();
			DoorScr.CurrState = CastleSideDoorScr.TeleporterStates.Inactive;
			DoorScr.enabled = false;
			DoorIcon.SetActive (false);
			DoorColl.enabled = false;
		}
	}

	void OnTriggerEnter (Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			// Player components are cached only on first contact and reused on later entries.
			if(Explorer==null)
			{
				PlayerS = Detektor.gameObject;
				Invent = PlayerS.GetComponent<PlayerInventory>();
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;
		}
	}
	
	/// <summary>
	/// Stay sets the flag again on every physics step while the player is inside.
	/// </summary>
	void OnTriggerStay (Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			if(Explorer==null)
			{
				PlayerS = Detektor.gameObject;
				Invent = PlayerS.GetComponent<PlayerInventory>();
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;
		}
	}
	void OnTriggerExit (Collider Detektor) {
		if (Detektor.gameObject.tag == "Player") {
			PlayerHere = false;
		}
	}

	// Update is called once per frame
	void Update () {
		UberM ();
	}

	void UberM()
	{
		switch (CurrState) {
		case Staters.Idle:
			IdleM ();
			break;
		case Staters.Exploding:
			ExplodingM();
			break;
		case Staters.Done:
			DoneM();
			break;
		}
	}

	void DoneM()
	{
		DoorScr.CurrState = CastleSideDoorScr.TeleporterStates.Idling;
		DoorScr.enabled = true;
		DoorIcon.SetActive (false);
		DoorColl.enabled = true;
		gameObject.SetActive (false);
	}

	void ExplodingM()
	{
		ActionIcon.SetActive (false);
		// The handler is assigned again on every frame of this state; ExplodingDelgator moves the
		// machine to Done when the blast clip ends.
		Minator.AnimationCompleted = ExplodingDelgator;
	}
	void ExplodingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper)
	{
		CurrState = Staters.Done;
	}

	void IdleM()
	{
		// The prompt icon follows PlayerHere every frame. Input counts only while the player is
		// exploring and grounded.
		ActionIcon.SetActive (PlayerHere);
		if (PlayerHere)
		{
			if(Explorer.Over_State==Explore_Movement.Player_States.Exploring &&
			    Explorer.Exp_State==Explore_Movement.Exploring_States.Grounded)
			{
				switch(Explorer.CurrentInput)
				{
				case Explore_Movement.InputType.PcController:
					if(Input.GetButtonDown("joystick button 2"))
					{
						EnterPressM();
					}
					break;
				case Explore_Movement.InputType.MouseAndKey:
					if(Input.GetKeyDown(KeyCode.Return))
					{
						EnterPressM();
					}
					break;
				}
			}
		}
	}

	void EnterPressM()
	{
		if(Invent.CheckIfInventoryContains(ItemId))
		{
			Invent.RemoveItem(ItemId);
			PlayerPrefs.SetInt(LockPref.PrefName, LockPref.PrefValue);
			Minator.Play(BoomAnim);
			// Turning off the lock's own collider stops further trigger callbacks while the blast
			// plays.
			collider.enabled = false;
			CurrState = Staters.Exploding;
		}
	}
}
