/*
 * Runs a door that teleports the player behind a full-screen black fade when they stand in its
 * trigger, grounded and still, and press a button. Update drives a state machine: Idling, then
 * FadingIn, then Waiting, then FadingOut, then back to Idling. During Waiting the WaitToUnFade
 * coroutine swaps the inside and outside parents, lights and camera settings, moves the player,
 * waits, and then sets FadingOut. The destination and lighting depend on Manager.FightDamageLevel.
 * The player and input references are looked up each frame until they are found.
 */
using UnityEngine;
using System.Collections;

public class SalserisimoEnterDoorScr : MonoBehaviour {
	
	public SalserissimoManagerScr Manager;
	
	public GameObject OutsidesParent;
	
	public GameObject InsidesParent;
	
	public GameObject PuzzleMan;
	
	/// <summary>
	/// The destination is chosen before the fade starts. WaitToUnFade moves the player there, and
	/// BackGroundsAblerM compares it with the level arrays to pick a background.
	/// </summary>
	Vector2 TargetPosition;
	
	public Vector2[] TargetPositionsLevel1;
	
	public Vector2[] TargetPositionsLevel2;

	public Vector2[] TargetPositionsLevel3;
	
	GameObject PlayerS;
	Explore_Movement Inputter;
	/// <summary>
	/// True while the player is in the trigger. It gates the button press in Idling and drives the
	/// action icon.
	/// </summary>
	bool PlayerHere;
	
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public GameObject ActionIcon;
	
	public int GuiDepther;
	
	public Texture2D BlackFilter;
	
	/// <summary>
	/// Alpha changes by 1/FadeFraction per Update, so 20 gives a fade of about 20 frames.
	/// </summary>
	public float FadeFraction;
	
	/// <summary>
	/// Only the alpha channel is animated. It starts at 0 in Start, so the first fade-in begins
	/// from transparent.
	/// </summary>
	Color GuiColor = Color.white;
	
	public enum SameSceneTransitioners{
		ButtonDoor,
	}
	
	public enum TeleporterStates{
		Idling,
		FadingIn,
		Waiting,
		FadingOut,
	}
	
	/// <summary>
	/// Holds the camera's follow speed while WaitToUnFade forces it to 40, and is restored after
	/// the wait.
	/// </summary>
	float TempCameraManSpeed;
	
	public float WaitTimeFade;
	
	public GameObject[] Backgrounds;
	
	public SameSceneTransitioners Type;
	
	public TeleporterStates CurrState;
	
	public GameObject[] EnableOnUse;
	
	public enum TransitionerLights{
		NormalLights,
		InsideDryLights,
		InsideWetLights,
	}
	
	public GameObject[] NormalLights;
	
	public GameObject[] InsideDryLights;
	
	public GameObject[] InsideWetLights;
	
	public TransitionerLights ToLights;
	
	void OnTriggerEnter(Collider Detektor){
		if(Detektor.gameObject == PlayerS){
			switch(Type){
			case SameSceneTransitioners.ButtonDoor:
					PlayerHere = true;
				break;
			}
		}
	}
	
	/// <summary>
	/// This re-sets PlayerHere because an enter event that fired before PlayerS was found would
	/// have failed the comparison.
	/// </summary>
	void OnTriggerStay(Collider Detektor){
		switch(Type){
		case SameSceneTransitioners.ButtonDoor:
			if(Detektor.gameObject == PlayerS){
				if(PlayerHere == false){
					PlayerHere = true;
				}
			}	
			break;
			
		}
	}
		
	void OnTriggerExit(Collider Detektor){
		if(Detektor.gameObject == PlayerS){
			PlayerHere = false;
		}
	}
	
	// Use this for initialization
	void Start () {
		GuiColor.a = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		// The references are filled lazily, so they may still be null during the first frames.
		if(PlayerS == null){
			PlayerS = Trackingtong.PlayerFindingMethod(PlayerS);
		}
		
		if(Inputter == null){
			Inputter = Trackingtong.ExploreFiller(Inputter);
		}
		
		// The state machine runs only when both references exist, because its states read Inputter
		// and PlayerS.
		if(Inputter != null && PlayerS != null){
			TeleporterDoorManagerMethod();
		}
		
		Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
		
	}
	
	void OnGUI(){
	
		// The overlay is drawn in every state except Idling, using the alpha from GuiColor.
		if(CurrState != TeleporterStates.Idling){
			GUI.color = GuiColor;	
			GUI.depth = GuiDepther;
			GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), BlackFilter);
		}
	}
	
	/// <summary>
	/// Starts the same fade toward an explicit point without changing ToLights, so WaitToUnFade
	/// applies whatever lighting was chosen last. Only the position's x and y are kept.
	/// </summary>
	public void MakeTeleportation(Vector3 Pooser){
		Inputter.Over_State = Explore_Movement.Player_States.Paused;
		
		TargetPosition = new Vector2(Pooser.x, Pooser.y);
		
		CurrState = TeleporterStates.FadingIn;
	}
	
	/// <summary>
	/// The level is incremented before the switch, so entering at 1 uses case 2 and a Level2 point.
	/// Integer Random.Range excludes its upper bound, so cases 0 and 1 choose among Level1 entries
	/// other than the last, while cases 2 and 3 can choose any entry. Any other level leaves
	/// TargetPosition unchanged.
	/// </summary>
	public void MakeTeleportation2(){
		Manager.FightDamageLevel ++;
		Inputter.Over_State = Explore_Movement.Player_States.Paused;

		switch(Manager.FightDamageLevel){
			case 0:
				TargetPosition = TargetPositionsLevel1[Random.Range(0, TargetPositionsLevel1.Length - 1)];
				ToLights = TransitionerLights.InsideDryLights;
			Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.FirstIn;
			Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.FirstIn;
			break;
			
		case 1:
			TargetPosition = TargetPositionsLevel1[Random.Range(0, TargetPositionsLevel1.Length - 1)];
			
			// This path hides PuzzleMan, while the door press at level 1 shows it.
			if(PuzzleMan != null){
				PuzzleMan.SetActive(false);
			}
			
			ToLights = TransitionerLights.InsideDryLights;
			Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.FirstIn;
			Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.FirstIn;
			break;
			
		case 2:
			TargetPosition = TargetPositionsLevel2[Random.Range(0, TargetPositionsLevel2.Length)];
			ToLights = TransitionerLights.InsideDryLights;
		Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.SecondIn;
			Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.SecondIn;
			break;
			
		case 3:
			TargetPosition = TargetPositionsLevel3[Random.Range(0, TargetPositionsLevel3.Length)];
			ToLights = TransitionerLights.InsideWetLights;
			Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.ThirdIn;
			Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.ThirdIn;
			break;
		}
		
		// This must run after TargetPosition is set, because it picks the background by matching
		// that position.
		BackGroundsAblerM(true);
		
		Manager.CurrBackState = SalserissimoManagerScr.BackCombatStates.Insided;
		
		
		CurrState = TeleporterStates.FadingIn;
		
	}
	
	void TeleporterDoorManagerMethod(){
		
		switch(CurrState){
		case TeleporterStates.Idling:
			
			if(PlayerHere == true 
				&& Inputter.Over_State == Explore_Movement.Player_States.Exploring
				&& Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded
				){
				
				// The check requires exactly zero horizontal velocity, so presses are ignored
				// while the player is still moving.
				if(PlayerS.rigidbody.velocity.x == 0){
				
					if(Input.GetButtonDown("joystick button 2") || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.UpArrow)){
					
						// B indexes TargetPositionsLevel2 and TargetPositionsLevel3, so those
						// arrays need an entry at every value RandomizerMethod can return for
						// these arguments.
						int B = Trackingtong.RandomizerMethod(2, 0, 8000, 0);
						
						Inputter.Over_State = Explore_Movement.Player_States.Paused;
						
						// Unlike MakeTeleportation2, this path does not change FightDamageLevel.
						// Levels 0 and 1 always use the first Level1 point, and level 1 uses the
						// FirstIn2 inside state.
						switch(Manager.FightDamageLevel){
						case 0:
							TargetPosition = TargetPositionsLevel1[0];
							ToLights = TransitionerLights.InsideDryLights;
							Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.FirstIn;
							Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.FirstIn;
							break;
						case 1:
							TargetPosition = TargetPositionsLevel1[0];
							
							if(PuzzleMan != null){
								PuzzleMan.SetActive(true);
							}
							
							ToLights = TransitionerLights.InsideDryLights;
							Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.FirstIn2;
							Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.FirstIn2;
							break;
						case 2:
							TargetPosition = TargetPositionsLevel2[B];
							ToLights = TransitionerLights.InsideDryLights;
							Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.SecondIn;
							Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.SecondIn;
							break;
						case 3:
							TargetPosition = TargetPositionsLevel3[B];
							ToLights = TransitionerLights.InsideWetLights;
							Manager.CurrInsideState = SalserissimoManagerScr.InsidesStates.ThirdIn;
							Manager.PreInsideState = SalserissimoManagerScr.InsidesStates.ThirdIn;
							break;
						}
						
						BackGroundsAblerM(true);
						
							Manager.CurrBackState = SalserissimoManagerScr.BackCombatStates.Insided;
						
						
						CurrState = TeleporterStates.FadingIn;
					
					}
				}
			}
			break;
			
		case TeleporterStates.FadingIn:
			if(GuiColor.a < 1){
				GuiColor.a += (1 / FadeFraction);
			}
			// Switching to Waiting immediately stops this branch from starting the coroutine again
			// next frame. Waiting has no case here, so nothing runs until WaitToUnFade sets
			// FadingOut.
			if(GuiColor.a >= 1){
				StartCoroutine(WaitToUnFade());
				CheckIfEnablesOnUse();
				CurrState = TeleporterStates.Waiting;
			}
			break;
			
		case TeleporterStates.FadingOut:
			if(GuiColor.a > 0){
				GuiColor.a -= (1 / FadeFraction);
			}
			// Once fully clear, a camera left in FollowingOther by the inside cases goes back to
			// following the player, and input is restored.
			if(GuiColor.a <= 0){
			
				GameObject CameraMan = GameObject.FindGameObjectWithTag("MainCamera");
			
				if(CameraMan.GetComponent<Character_Follow>().CurrentStates == Character_Follow.CameraStates.FollowingOther){
					CameraMan.GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
				}
			
				Inputter.Over_State = Explore_Movement.Player_States.Exploring;
				CurrState = TeleporterStates.Idling;
			}
			break;
		}
	}
	
	/// <summary>
	/// Runs while the screen is fully black, so every scene swap and position change is hidden.
	/// </summary>
	IEnumerator WaitToUnFade(){
		
		GameObject CameraMan = GameObject.FindGameObjectWithTag("MainCamera");
		
		TempCameraManSpeed = CameraMan.GetComponent<Character_Follow>().spped;
		
		// A higher follow speed lets the camera catch up with the moved player before the
		// fade-out.
		CameraMan.GetComponent<Character_Follow>().spped = 40;
		
		
		switch(ToLights){
		case TransitionerLights.NormalLights:
			// Only InsidesParent is checked, so OutsidesParent must be assigned whenever
			// InsidesParent is.
			if(InsidesParent != null){
				OutsidesParent.SetActive(true);
				InsidesParent.SetActive(false);
			}
			GameObjectsMaker(true, NormalLights);
			
			GameObjectsMaker(false, InsideDryLights);
			
			GameObjectsMaker(false, InsideWetLights);
			
			Manager.CameraMode = SalserissimoManagerScr.CameraStates.InBigCombat;
			break;
			
		case TransitionerLights.InsideDryLights:
			if(InsidesParent != null){
				OutsidesParent.SetActive(false);
				InsidesParent.SetActive(true);
			}
			GameObjectsMaker(false, NormalLights);
			
			GameObjectsMaker(true, InsideDryLights);
			
			GameObjectsMaker(false, InsideWetLights);
			
			// The inside destinations clear the pooled switches and smoke, and make the camera
			// follow the player through the FollowingOther state.
			DestroyAllSwitchesM();
			
			KillTheSmokeM();
			
			Manager.CameraMode = SalserissimoManagerScr.CameraStates.Normal;
			
			CameraMan.GetComponent<Character_Follow>().OtherToFollow = PlayerS;

			CameraMan.GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingOther;

			break;
			
		case TransitionerLights.InsideWetLights:
			if(InsidesParent != null){
				OutsidesParent.SetActive(false);
				InsidesParent.SetActive(true);
			}
			GameObjectsMaker(false, NormalLights);
			
			GameObjectsMaker(false, InsideDryLights);
			
			GameObjectsMaker(true, InsideWetLights);
			
			DestroyAllSwitchesM();
			
			KillTheSmokeM();
			
			Manager.CameraMode = SalserissimoManagerScr.CameraStates.Normal;
			
			CameraMan.GetComponent<Character_Follow>().OtherToFollow = PlayerS;
			
			CameraMan.GetComponent<Character_Follow>().CurrentStates = Character_Follow.CameraStates.FollowingOther;
			
			break;
		}
		
		Manager.StopSmokingM();

		// The player's z is kept, so only the x and y of the destination apply.
		PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
		
		// An object found by that name is placed 0.2 above the destination, if it exists.
		GameObject HandyHandy = GameObject.Find("Mr Handy");
		if(HandyHandy != null){
			HandyHandy.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, HandyHandy.transform.position.z);
		}
		
		yield return new WaitForSeconds(WaitTimeFade);
		
		CameraMan.GetComponent<Character_Follow>().spped = TempCameraManSpeed;
		
		// The manager's countdown starts only for inside destinations.
		if(ToLights != TransitionerLights.NormalLights){
			
			Manager.StartCountdownM();
		
		}
		
		// Sets the input's facing flags to left before control returns in FadingOut.
		Inputter.left = true;
		Inputter.right = false;
		
		CurrState = TeleporterStates.FadingOut;
	}
	
	void GameObjectsMaker(bool Activate, GameObject[] Objects){
		for(int I = 0; I < Objects.Length; I++){
			Objects[I].SetActive(Activate);
		}
	}
	
	/// <summary>
	/// Recycles the parent transform of every object tagged ForestLeaves. Tagged objects without a
	/// parent are skipped.
	/// </summary>
	void DestroyAllSwitchesM(){
		
		GameObject[] Switchs = GameObject.FindGameObjectsWithTag("ForestLeaves");
		
		for(int I = 0; I < Switchs.Length; I++){
			
			if(Switchs[I] != null && Switchs[I].transform.parent != null){
				ObjectPool.Recycle<Transform>(Switchs[I].transform.parent);
			}
		}
		
	}
	
	void CheckIfEnablesOnUse(){
		// These objects are activated at the moment the screen becomes opaque, so they appear
		// hidden behind the fade.
		if(EnableOnUse.Length > 0){
			for(int i = 0; i < EnableOnUse.Length; i++){
				EnableOnUse[i].SetActive(true);
			}
			
		}
	}
	
	/// <summary>
	/// Shows exactly one of five backgrounds by exact Vector2 equality, and the first match wins.
	/// For example, a TargetPosition equal to TargetPositionsLevel2[1] turns on only
	/// Backgrounds[2]. If nothing matches, the backgrounds are left as they were. Backgrounds needs
	/// at least five entries, Level1 at least one, and Level2 and Level3 at least two each.
	/// </summary>
	void BackGroundsAblerM(bool Activer){
		
		switch(Activer){
		case false:
			for(int I = 0; I < Backgrounds.Length; I++){
				Backgrounds[I].SetActive(false);
			}
			break;
			
		case true:
				if(TargetPosition == TargetPositionsLevel1[0]){
					Backgrounds[0].SetActive(true);
					Backgrounds[1].SetActive(false);
					Backgrounds[2].SetActive(false);
					Backgrounds[3].SetActive(false);
					Backgrounds[4].SetActive(false);
				}
				else if(TargetPosition == TargetPositionsLevel2[0]){
					Backgrounds[0].SetActive(false);
					Backgrounds[1].SetActive(true);
					Backgrounds[2].SetActive(false);
					Backgrounds[3].SetActive(false);
					Backgrounds[4].SetActive(false);
				}
				else if(TargetPosition == TargetPositionsLevel2[1]){
					Backgrounds[0].SetActive(false);
					Backgrounds[1].SetActive(false);
					Backgrounds[2].SetActive(true);
					Backgrounds[3].SetActive(false);
					Backgrounds[4].SetActive(false);
				}
				else if(TargetPosition == TargetPositionsLevel3[0]){
					Backgrounds[0].SetActive(false);
					Backgrounds[1].SetActive(false);
					Backgrounds[2].SetActive(false);
					Backgrounds[3].SetActive(true);
					Backgrounds[4].SetActive(false);
				}
				else if(TargetPosition == TargetPositionsLevel3[1]){
					Backgrounds[0].SetActive(false);
					Backgrounds[1].SetActive(false);
					Backgrounds[2].SetActive(false);
					Backgrounds[3].SetActive(false);
					Backgrounds[4].SetActive(true);
				}
			break;
		}
		
	}
	
	/// <summary>
	/// Acts only while the back smoke manager is active. It deactivates that manager and then
	/// recycles every object tagged Silver Key.
	/// </summary>
	void KillTheSmokeM(){
		
		if(Manager.BackSmokeManager.activeInHierarchy == true){
			Manager.BackSmokeManager.SetActive(false);
			
			GameObject[] Smokes = GameObject.FindGameObjectsWithTag("Silver Key");
			
			for(int I = 0; I < Smokes.Length; I++){
				if(Smokes[I] != null){
					ObjectPool.Recycle<Transform>(Smokes[I].transform);
				}
			}
		}
	}
}
