/*
 * Lets the player use a door while standing in its trigger. Update first waits until the player
 * object and its movement component are found. While the door is Idling, it reads Return or a
 * controller button according to the door type. A plain door freezes the player and moves to
 * Transitioning, which fades a full-screen texture in and then loads LoadScene; a key door checks
 * the inventory and unlocks, and a locked door knocks and opens dialog. Start restores a key
 * door's look from its saved LockPref value.
 */
using UnityEngine;
using System.Collections;

public class EnterableDoorScript : MonoBehaviour {
	//
	// Stater Section
	public enum DoorStates {Idling, Talking, CheckingForKey, Transitioning};
	public DoorStates CurrDoorState;
	public enum DoorTypes {PressAndEnter, NeedsKey, PlotLocked, Locked, Transitioning};
	public DoorTypes TypeOfDoor;
	//
	// Colors or Filters section
	public Texture2D Filter;
	/// <summary>
	/// Alpha is zeroed in Start, so the fade begins transparent.
	/// </summary>
	private Color TemperColor = Color.white;
	//
	// Scene Change Section
	public string LoadScene;
	public bool SpecialScene;
	public string SpecialPastScene;
	//
	// Action To Execute Section
	public GameObject ActionIcon;
	private ActionIconChangerOnInput IconChangerScript;
	private bool PlayerHere;
	public GameObject PlayerS;
	public Explore_Movement Inputter;
	// Locked Door Section
	public string LockPref;
	public int KeyID;
	public GameObject HandledDoor;
	public string[] DoorSprites;
	//
	// Audio Section
	public bool MakesOpenNoise;
	public AudioClip OpenNoise;
	public bool MakesCloseNoise;
	public AudioClip CloseNoise;
	public bool KnockSounds;
	public AudioClip KnockSound;
	//
	// Tracking Functions Section
	private PlayerTrackingFunctions Tracker = new PlayerTrackingFunctions();
	//
	// Transition To other Doors that are transition sections
	public bool Transist;
	public GameObject[] TransistingObjects;
	//
	// Player Get covered or filled for transit section
	private void OnTriggerEnter(Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			PlayerHere = true;
		}
	}
	private void OnTriggerExit(Collider Detektor){
		if(Detektor.gameObject.tag == "Player"){
			PlayerHere = false;
		}
	}
	//
	// Cool Methods Section
	//
	private void Start(){
		TemperColor.a = 0f;
		if(HandledDoor != null){
			switch (TypeOfDoor) {
			case DoorTypes.PressAndEnter:
				if(DoorSprites[0] != string.Empty){
					HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorSprites[0]);
				}
				break;
			case DoorTypes.NeedsKey:
				// GetInt returns 0 for a missing key, so a door not saved as 1 becomes
				// PressAndEnter, but only when sprite 0 is set.
				int Aint = PlayerPrefs.GetInt(LockPref);
				if(Aint == 1){
					if(DoorSprites[1] != string.Empty){
						HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorSprites[1]);
					}
				}else{
					if(DoorSprites[0] != string.Empty){
						TypeOfDoor = DoorTypes.PressAndEnter;
						HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorSprites[0]);
					}
				}
				break;
			}
		}
		if(MakesCloseNoise == true){
			Tracker.PlayOneShotOnSpecific(audio, CloseNoise);
		}
	}
	private void Update(){
		IconsSetterOnStateMethod();
		Tracker.ActionIconEnabler (ActionIcon, PlayerHere);
		// Inputter and PlayerS are looked up each frame until found; no door logic runs before
		// PlayerS exists.
		if(Inputter == null){
			Inputter = Tracker.ExploreFiller(Inputter);
		}
		if(PlayerS == null){
			PlayerS = Tracker.PlayerFindingMethod(PlayerS);
		}else{
			// Only Idling and Transitioning act here; doors of type PlotLocked or Transitioning
			// ignore presses.
			switch (CurrDoorState) {
			case DoorStates.Idling:
				switch (TypeOfDoor) {
				case DoorTypes.PressAndEnter:
					TypePressAndEnterDoorMethod();
					break;
				case DoorTypes.NeedsKey:
					TypeNeedsKeyDoorMethod();
					break;
				case DoorTypes.Locked:
					TypeLockedPressM();
					break;
				}
				break;
			case DoorStates.Transitioning:
				TransitioningMethod();
				break;
			}
		}
	}
	private void OnGUI(){
		if(CurrDoorState == DoorStates.Transitioning){
			GUI.depth = 2;
			GUI.color = TemperColor;
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Filter);
		}
	}
	private void TypePressAndEnterDoorMethod(){
		// Presses count only while the player is exploring on the ground; input types other than
		// these two are ignored.
		if(PlayerHere == true && Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded){
			switch(Inputter.CurrentInput){
			case Explore_Movement.InputType.MouseAndKey:
				if(Input.GetKeyDown (KeyCode.Return)){
					PressAndEntedPressedMethod();
				}
				break;
			case Explore_Movement.InputType.PcController:
				if(Input.GetButtonDown("joystick button 2")){
					PressAndEntedPressedMethod();
				}
				break;
			}
		}
	}
	private void TypeNeedsKeyDoorMethod(){
		if(PlayerHere == true && Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded){
			switch(Inputter.CurrentInput){
			case Explore_Movement.InputType.MouseAndKey:
				if(Input.GetKeyDown (KeyCode.Return)){
					PressAndCheckForkeyMethod();
				}
				break;
			case Explore_Movement.InputType.PcController:
				if(Input.GetButtonDown("joystick button 2")){
					PressAndCheckForkeyMethod();
				}
				break;
			}
		}
	}
	private void TypeLockedPressM(){
		if(PlayerHere == true && Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded){
			switch(Inputter.CurrentInput){
			case Explore_Movement.InputType.MouseAndKey:
				if(Input.GetKeyDown (KeyCode.Return)){
					PressLockedKeyM();
				}
				break;
			case Explore_Movement.InputType.PcController:
				if(Input.GetButtonDown("joystick button 2")){
					PressLockedKeyM();
				}
				break;
			}
		}
	}
	private void PressLockedKeyM(){
		// The player is put in the Other state, stopped and given an idle clip facing its last
		// direction before the dialog opens.
		Inputter.Over_State = Explore_Movement.Player_States.Other;
		PlayerS.rigidbody.velocity = Vector3.zero;
		if(Inputter.right == true){
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
		}else{
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
		}
		//
		//Stop all player sound sources
		AudioSource[] All = PlayerS.GetComponents<AudioSource>();
		for(int i = 0; i < All.Length; i++){
			All[i].Stop();
			All[i].clip = null;
			All[i].loop = false;
		}
		CheckForKnockM();
		GetComponent<DialogScript>().CombatDialog = false;
		GetComponent<DialogScript>().enabled = true;
	}
	private void PressAndCheckForkeyMethod(){
		Inputter.Over_State = Explore_Movement.Player_States.Other;
		PlayerS.rigidbody.velocity = Vector3.zero;
		if(Inputter.right == true){
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
		}else{
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
		}
		// Without the key the dialog opens and the player stays in Other; with it, LockPref is
		// saved as 0 so Start opens the door on later loads, the key is removed and the door opens
		// after a second.
		bool fat = PlayerS.GetComponent<PlayerInventory>().CheckIfInventoryContains(KeyID);
		switch (fat) {
		case false:
			GetComponent<DialogScript>().CombatDialog = false;
			GetComponent<DialogScript>().enabled = true;
			break;
		case true:
				PlayerPrefs.SetInt(LockPref, 0);
				PlayerS.GetComponent<PlayerInventory>().RemoveItem(KeyID);
				StartCoroutine(LockedToOpenRutine());
			break;
		}
	}
	/// <summary>
	/// After one second a transit door takes type Transitioning, which the Idling switch does not
	/// handle, and activates each non-null linked object; other doors become PressAndEnter when
	/// sprite 0 is set. Control returns to the player either way.
	/// </summary>
	IEnumerator LockedToOpenRutine(){
		yield return new WaitForSeconds (1f);
		if(Transist == true){
			TypeOfDoor = DoorTypes.Transitioning;
			if(TransistingObjects.Length > 0){
				for(int i = 0; i < TransistingObjects.Length; i++){
					if(TransistingObjects[i] != null){
						TransistingObjects[i].SetActive(true);
					}
				}
			}
		}else{
			if(DoorSprites[0] != string.Empty){
				TypeOfDoor = DoorTypes.PressAndEnter;
				HandledDoor.GetComponent<tk2dSprite>().SetSprite(DoorSprites[0]);
			}
		}
		Inputter.Over_State = Explore_Movement.Player_States.Exploring;
	}
	private void PressAndEntedPressedMethod(){
		Inputter.Over_State = Explore_Movement.Player_States.Other;
		PlayerS.rigidbody.velocity = Vector3.zero;
		if(Inputter.right == true){
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
		}else{
			PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
		}
		PlayerTempprefSaver.PrefSaver();
		CurrDoorState = DoorStates.Transitioning;
		if(MakesOpenNoise == true){
			Tracker.PlayOneShotOnSpecific(audio, OpenNoise);
		}

	}
	private void TransitioningMethod(){
		Tracker.LerpVolToZeroM (TemperColor.a);
		// Alpha rises 0.04 per frame, reaching 1 after about 25 frames; then PastScene is stored,
		// as the current scene name or SpecialPastScene, and LoadScene is loaded.
		if(TemperColor.a < 1f){
			TemperColor.a += 0.04f;
		}else if(TemperColor.a >= 1f){
			switch (SpecialScene) {
			case false:
				PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
				break;
			case true:
				PlayerPrefs.SetString("PastScene", SpecialPastScene);
				break;
			}
			Application.LoadLevel(LoadScene);
		}
	}
	private void IconsSetterOnStateMethod(){
		if(TypeOfDoor == DoorTypes.Locked || TypeOfDoor == DoorTypes.NeedsKey || TypeOfDoor == DoorTypes.PlotLocked){
		}else if(TypeOfDoor == DoorTypes.PressAndEnter){
		}
	}
	// Knocking Sound Methodynator
	private void CheckForKnockM(){
		if(KnockSounds == true){
			Tracker.PlayOneShotOnSecondary(KnockSound);
		}
	}
}
