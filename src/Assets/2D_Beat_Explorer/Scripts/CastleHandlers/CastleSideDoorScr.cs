/*
 * Runs a door that carries the player through a scripted trip: a grounded, stationary player
 * inside the trigger presses the action input, the door opens, walks the player in, closes and
 * fades the screen to black. At full black it either loads another scene or places the player at
 * the paired door, waits, fades back, opens that door, walks the player out and closes it. Update
 * drives the trip as a state machine over CurrState; some steps advance when a tk2d clip finishes,
 * through AnimationCompleted callbacks, and the walking and waiting steps advance on a Time.time
 * deadline kept in Values[0]. Active marks the door that started the trip, which keeps its paired
 * door Inactive until both return to Idling.
 */
using UnityEngine;
using System.Collections.Generic;

public class CastleSideDoorScr : MonoBehaviour {

	/// <summary>
	/// Usual same-scene order is Idling, Opening, MovingPlayerIn, Closing, FadingIn, Waiting,
	/// FadingOut, OpeningOther, MovingPlayerOut, ClosingOther, then Idling. A back door skips from
	/// Opening to FadingIn, and a back paired door goes from FadingOut straight to ClosingOther.
	/// </summary>
	public enum TeleporterStates {Idling, Opening, MovingPlayerIn, Closing, FadingIn, Waiting, FadingOut, OpeningOther, MovingPlayerOut, ClosingOther, Inactive, IniClose};
	public enum DoorSides {LeftDoor, RightDoor, BackDoor};
	public enum SameSceneTransitioners {SameSceneDoor, SceneSwitcherDoor};
	/// <summary>
	/// Picks where the player lands in a same-scene trip, taking each coordinate from
	/// TargetPosition or from OtherDoor; the player's z is kept in every mode.
	/// </summary>
	public enum PosModes {UseTargetPos, UseTargetXAndOtherY, UseOtherXAndTargetY, UseOtherPos};
	
	public string LoadScene;
	public bool SetsPastScene;
	/// <summary>
	/// Stored under the PlayerPrefs key "PastScene" when SetsPastScene is true; otherwise the
	/// current level name is stored.
	/// </summary>
	public string PastSceneName;
	public AudioClip OpenSound;
	public AudioClip CloseSound;
	public Vector2 TargetPosition;
	public PosModes MoveMode;
	
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	private Character_Follow CameraMan;
	public bool PlayerHere;
	public GameObject ActionIcon;
	
	public int GuiDepther;
	public Texture2D BlackFilter;
	/// <summary>
	/// Number of frames for a full fade, since alpha moves by 1/FadeFraction per Update; for
	/// example 20 gives 0.05 per frame, so about 20 frames.
	/// </summary>
	public float FadeFraction;
	private Color GuiColor = Color.white;
	private float TempCameraManSpeed;
	
	/// <summary>
	/// Seconds the screen stays black between placing the player and starting FadingOut.
	/// </summary>
	public float WaitTimeFade;

	private tk2dSpriteAnimator Minator;
	/// <summary>
	/// Indexes 0 to 5 are read, so the list needs at least six entries; 0 to 2 are played on side
	/// doors and 3 to 5 on back doors, with 1 and 4 played on opening.
	/// </summary>
	public List<StringsBuilder> DoorAnims;
	/// <summary>
	/// Indexes 0 to 3 are read: 1 and 3 play while the player walks, 0 and 2 when the walk ends.
	/// </summary>
	public List<StringsBuilder> PlayerAnims;
	
	/// <summary>
	/// Values[0] holds a Time.time deadline and Values[1] the walk length in seconds; for example
	/// Values[1] = 0.5 at Time.time 10 sets the deadline to 10.5.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	
	public GameObject OtherDoor;
	private tk2dSpriteAnimator OtherMinator;
	private CastleSideDoorScr OtherDoorScr;
	public bool SpecialStater;

	public SameSceneTransitioners Type;
	public TeleporterStates CurrState;
	public DoorSides DoorSide;
	private DoorSides OtherDoorSide;
	
	public GameObject[] EnableOnUse;
	public GameObject[] DisableOnUse;
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	private TeleporterStates PreState;
	/// <summary>
	/// True only on the door whose IdlingM accepted the press; its callbacks do nothing without it,
	/// and it stops the paired door from forcing this one Inactive.
	/// </summary>
	private bool Active;
	
	void OnTriggerEnter(Collider Detektor){
		
		// Only an Idling door takes the player, and the first player object is cached.
		if(Detektor.gameObject.tag == "Player" && CurrState == TeleporterStates.Idling){
			
			if(PlayerS == null){
				Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
				PlayerS = Detektor.gameObject;
			}
			PlayerHere = true;
		}
	}
	
	void OnTriggerStay(Collider Detektor){
				
		// Repeating the enter check each physics step sets PlayerHere again when the player is
		// still inside once the door returns to Idling, because the trip clears PlayerHere.
		if(Detektor.gameObject.tag == "Player" && CurrState == TeleporterStates.Idling){
				
			if(PlayerS == null){
				Explorer = Detektor.gameObject.GetComponent<Explore_Movement>();
				PlayerS = Detektor.gameObject;
			}
			PlayerHere = true;
		}		
	}
	
	void OnTriggerExit(Collider Detektor){
		
		// Cleared in every state, so leaving mid-trip also drops the flag.
		if(Detektor.gameObject.tag == "Player")
			PlayerHere = false;
	}
	
	// Use this for initialization
	void Start () {
		
		// The black overlay starts fully transparent.
		GuiColor.a = 0;
		
		Minator = GetComponent<tk2dSpriteAnimator>();
		
		// Caches the paired door's animator, script and side once; the same-scene steps use them.
		if(Type == SameSceneTransitioners.SameSceneDoor && OtherDoor != null){
			OtherMinator = OtherDoor.GetComponent<tk2dSpriteAnimator>();
			OtherDoorScr = OtherDoor.GetComponent<CastleSideDoorScr>();
			OtherDoorSide = OtherDoorScr.DoorSide;
		}
		
		// A scene-switching door starts on its closing clip, 5 for a back door and 2 otherwise,
		// and waits in IniClose until that clip ends.
		if(Type == SameSceneTransitioners.SceneSwitcherDoor){
			if(DoorSide == DoorSides.BackDoor)
				Minator.Play(DoorAnims[5].Text);
			else
			   Minator.Play(DoorAnims[2].Text);
			
			CurrState = TeleporterStates.IniClose;
		}
	}
	
	// Update is called once per frame
	void Update () {
		TeleporterDoorManagerMethod();
	}
	
	void OnGUI(){
		
		// The overlay is drawn only in the three fade states, tinted by GuiColor's alpha.
		if(CurrState == TeleporterStates.FadingIn || CurrState == TeleporterStates.Waiting || CurrState == TeleporterStates.FadingOut){
			
			GUI.color = GuiColor;
			GUI.depth = GuiDepther;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), BlackFilter);
		}
	}
	
	void TeleporterDoorManagerMethod(){
		
		IconDiablerM();
		
		// States with no case, such as Inactive, do nothing here apart from hiding the icon.
		switch(CurrState){
		case TeleporterStates.Idling:
			IdlingM();
			break;
		case TeleporterStates.Opening:
			KeepOtherInactiveM();
			OpeningM();
			break;
		case TeleporterStates.MovingPlayerIn:
			KeepOtherInactiveM();
			MovingPlayerInM();
			break;
		case TeleporterStates.Closing:
			KeepOtherInactiveM();
			ClosingM();
			break;
		case TeleporterStates.FadingIn:
			KeepOtherInactiveM();
			FadingInM();
			break;
		case TeleporterStates.Waiting:
			KeepOtherInactiveM();
			WaitingM();
			break;
		case TeleporterStates.FadingOut:
			KeepOtherInactiveM();
			FadingOutM();
			break;
		case TeleporterStates.OpeningOther:
			KeepOtherInactiveM();
			OpeningOtherM();
			break;
		case TeleporterStates.MovingPlayerOut:
			KeepOtherInactiveM();
			MovingPlayerOutM();
			break;
		case TeleporterStates.ClosingOther:
			ClosingOtherM();
			break;
		case TeleporterStates.IniClose:
			IniCloseM();
			break;
		}
	}
	
	void KeepOtherInactiveM(){
		// Sets the paired door to Inactive each frame unless that door is itself running a trip.
		if(OtherDoor != null && !OtherDoorScr.Active)
			OtherDoorScr.CurrState = TeleporterStates.Inactive;
	}
	
	void TestM(){
		
		if(CurrState == TeleporterStates.Inactive){
			
			if(PreState != TeleporterStates.Inactive)
				PreState = TeleporterStates.Inactive;
			
		}
		else{
			
			if(PreState == TeleporterStates.Inactive)
				PreState = CurrState;
			
		}
	}
	
	void IconDiablerM(){
		// The icon is hidden in every state but Idling, where IdlingM shows it while PlayerHere is
		// true.
		if(CurrState != TeleporterStates.Idling)
			Trackingtong.ActionIconEnabler(ActionIcon, false);
	}
	
	void IniCloseM(){
		
		Trackingtong.ActionIconEnabler(ActionIcon, false);
		
		// Set every frame; when the closing clip from Start ends, the callback plays the closed
		// clip (3 back, 0 side) and moves to Idling.
		Minator.AnimationCompleted = IniClosingDelgator;
	}
	
	void IniClosingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper){
		
		if(DoorSide == DoorSides.BackDoor)
			Minator.Play(DoorAnims[3].Text);
		else
			Minator.Play(DoorAnims[0].Text);
		
		CurrState = TeleporterStates.Idling;
	}
	
	void ClosingOtherM(){
		OtherMinator.AnimationCompleted = ClosingOtherDelgator;
	}
	
	void ClosingOtherDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper){
		
		// Restores the camera speed saved in FadingInM, hands camera and control back to the
		// player, and returns both doors to Idling with the paired door's closed clip.
		if(Active && Time.time > Values[0].ParamValue){
			
			Active = false;
			PlayerHere = false;
			OtherDoorScr.PlayerHere = false;
			
			CameraMan.spped = TempCameraManSpeed;
			CameraMan.OtherToFollow = null;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
			
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			
			OtherDoorScr.CurrState = TeleporterStates.Idling;
			
			if(OtherDoorSide == DoorSides.BackDoor)
				OtherMinator.Play(DoorAnims[3].Text);
			else
				OtherMinator.Play(DoorAnims[0].Text);
			
			CurrState = TeleporterStates.Idling;
		}
	}
	
	void MovingPlayerOutM(){
		// Walks the player away from the paired door until the deadline: right for a LeftDoor,
		// left for a RightDoor. It then plays the stop clip, closes that door and moves to
		// ClosingOther.
		if(Time.time > Values[0].ParamValue){
			
			switch(OtherDoorScr.DoorSide){
			case DoorSides.LeftDoor:
				MovePlayerInDirectionM(Vector3.zero, PlayerAnims[2].Text);
				break;
			case DoorSides.RightDoor:
				MovePlayerInDirectionM(Vector3.zero, PlayerAnims[0].Text);
				break;
			}
			OtherMinator.Play(DoorAnims[2].Text);
			Trackingtong.TrySinglePlayOnObjtOrSecond(OtherDoor, CloseSound);
			
			CurrState = TeleporterStates.ClosingOther;
		}
		else{
			
			switch(OtherDoorScr.DoorSide){
			case DoorSides.LeftDoor:
				MovePlayerInDirectionM(Vector3.right, PlayerAnims[3].Text);
				break;
			case DoorSides.RightDoor:
				MovePlayerInDirectionM(Vector3.left, PlayerAnims[1].Text);
				break;
			}
		}
	}
	
	void OpeningOtherM(){
		OtherMinator.AnimationCompleted = OpeningOtherDelgator;
	}
	
	void OpeningOtherDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper){
		
		// Shows the player again and starts the walk-out deadline Values[1] seconds ahead.
		if(Active){
			
			PlayerS.renderer.enabled = true;
			
			Values[0].ParamValue = Time.time + Values[1].ParamValue;
			CurrState = TeleporterStates.MovingPlayerOut;
		}		
	}
	
	void FadingOutM(){
		
		// Alpha drops by 1/FadeFraction per frame until it reaches zero.
		if(GuiColor.a > 0)
			GuiColor.a -= 1 / FadeFraction;
		
		if(GuiColor.a <= 0){
			
			// Faces the player away from the paired door, so that leaving a LeftDoor sets right.
			switch(OtherDoorScr.DoorSide){
			case DoorSides.LeftDoor:
				Explorer.left = false;
				Explorer.right = true;
				break;
			case DoorSides.RightDoor:
				Explorer.left = true;
				Explorer.right = false;
				break;
			}
			
			// A back paired door closes at once, with no walk out; a side door opens first.
			if(OtherDoorSide == DoorSides.BackDoor){
				
				OtherMinator.Play(DoorAnims[5].Text);
				
				Trackingtong.TrySinglePlayOnObjtOrSecond(OtherDoor, CloseSound);
				
				CurrState = TeleporterStates.ClosingOther;
			}
			else{
				
				Trackingtong.TrySinglePlayOnObjtOrSecond(OtherDoor, OpenSound);
				
				OtherMinator.Play(DoorAnims[1].Text);
				
				Explorer.Over_State = Explore_Movement.Player_States.Other;
				
				CurrState = TeleporterStates.OpeningOther;
			}
		}
	}
	
	void WaitingM(){
		if(Time.time > Values[0].ParamValue){
			
			CurrState = TeleporterStates.FadingOut;
		}
	}
	
	/// <summary>
	/// Alpha rises by 1/FadeFraction per frame; at full black the teleport happens in the same
	/// frame.
	/// </summary>
	void FadingInM(){
		
		if(GuiColor.a < 1)
			GuiColor.a += 1 / FadeFraction;
		
		if(GuiColor.a >= 1){
			
			switch(Type){
			case SameSceneTransitioners.SceneSwitcherDoor:
				// Saves player data, records the past scene and loads LoadScene; the remaining
				// states then run in the loaded scene.
				PlayerTempprefSaver.PrefSaver();
				PlayerS.renderer.enabled = true;
				
				if(SetsPastScene)
					PlayerPrefs.SetString("PastScene", PastSceneName);
				else
					PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
				
				Application.LoadLevel(LoadScene);
				break;
			case SameSceneTransitioners.SameSceneDoor:
				
				// Starts the black wait that WaitingM checks.
				Values[0].ParamValue = Time.time + WaitTimeFade;
				
				CheckIfDisablesOnUse();
				CheckIfEnablesOnUse();
				
				if(CameraMan == null)
					CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
				
				switch(MoveMode){
				case PosModes.UseTargetPos:
					PlayerS.transform.position = new Vector3(TargetPosition.x, TargetPosition.y, PlayerS.transform.position.z);
					break;
				case PosModes.UseTargetXAndOtherY:
					PlayerS.transform.position = new Vector3(TargetPosition.x, OtherDoor.transform.position.y, PlayerS.transform.position.z);
					break;
				case PosModes.UseOtherXAndTargetY:
					PlayerS.transform.position = new Vector3(OtherDoor.transform.position.x, TargetPosition.y, PlayerS.transform.position.z);
					break;
				case PosModes.UseOtherPos:
					
					switch(OtherDoorScr.DoorSide){
					case DoorSides.LeftDoor:
						// Fixed offsets below the paired door; for a LeftDoor at (5, 2) the player
						// lands at (4.991, 1.769).
						PlayerS.transform.position = new Vector3(OtherDoor.transform.position.x - 0.009f, OtherDoor.transform.position.y - 0.231f, PlayerS.transform.position.z);
						break;
					case DoorSides.RightDoor:
						PlayerS.transform.position = new Vector3(OtherDoor.transform.position.x + 0.009f, OtherDoor.transform.position.y - 0.231f, PlayerS.transform.position.z);
						break;
					case DoorSides.BackDoor:
						PlayerS.transform.position = new Vector3(OtherDoor.transform.position.x, OtherDoor.transform.position.y - 0.231f, PlayerS.transform.position.z);
						break;
					}	   
					break;
				}
				
				float Fint = 0;
				CameraMan.MakeHeighHolder2(Fint);
				// The camera's speed is saved before being set to 80, and ClosingOtherDelgator
				// restores it.
				TempCameraManSpeed = CameraMan.spped;
				CameraMan.spped = 80;
				CameraMan.OtherDistance = CameraMan.Explore_Distance;
				Fint = CameraMan.Heigh_for_Explore;
				CameraMan.HeighForOther = Fint;
				
				// The camera follows a back paired door, whose opening clip 4 is restarted from
				// its first frame, and otherwise follows the player.
				if(OtherDoorSide == DoorSides.BackDoor){
					CameraMan.OtherToFollow = OtherDoor;
					
					OtherMinator.StopAndResetFrame();
					OtherMinator.Play(DoorAnims[4].Text);
				}
				else
					CameraMan.OtherToFollow = PlayerS;
				
				Explorer.Over_State = Explore_Movement.Player_States.Interacting;
				
				// Moves any object named "Mr Handy" to 0.2 above TargetPosition.
				GameObject Handful = GameObject.Find("Mr Handy");
				if(Handful != null){
					Handful.transform.position = new Vector3(TargetPosition.x, TargetPosition.y + 0.2f, Handful.transform.position.z);
				}
				
				// Entering by a back door into a side door hides the player until
				// OpeningOtherDelgator shows it; leaving by a back door from a side door shows the
				// player now.
				if(DoorSide == DoorSides.BackDoor){
					
					Minator.Play(DoorAnims[3].Text);
					if(OtherDoorSide != DoorSides.BackDoor)
						PlayerS.renderer.enabled = false;
				}
				if(OtherDoorSide == DoorSides.BackDoor && DoorSide != DoorSides.BackDoor)
					PlayerS.renderer.enabled = true;
				
				CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
				CurrState = TeleporterStates.Waiting;
				break;
			}
		}
	}
	
	void ClosingM(){
		Minator.AnimationCompleted = ClosingDelgator;
	}
	
	void ClosingDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper){
		
		// Plays closed clip 0 and starts the fade to black.
		if(Active){
			Minator.Play(DoorAnims[0].Text);
			CurrState = TeleporterStates.FadingIn;
		}
	}
	
	void MovingPlayerInM(){
		
		// Walks the player into the door until the deadline (left for a LeftDoor, right for a
		// RightDoor), then plays the stop clip, hides the player and closes the door.
		if(Time.time > Values[0].ParamValue){
			
			switch(DoorSide){
			case DoorSides.LeftDoor:
				MovePlayerInDirectionM(Vector3.zero, PlayerAnims[0].Text);
				break;
			case DoorSides.RightDoor:
				MovePlayerInDirectionM(Vector3.zero, PlayerAnims[2].Text);
				break;
			}
			
			PlayerS.renderer.enabled = false;
			Minator.Play(DoorAnims[2].Text);
			Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, CloseSound);
			
			CurrState = TeleporterStates.Closing;
		}
		else{
			
			switch(DoorSide){
			case DoorSides.LeftDoor:
				MovePlayerInDirectionM(Vector3.left, PlayerAnims[1].Text);
				break;
			case DoorSides.RightDoor:
				MovePlayerInDirectionM(Vector3.right, PlayerAnims[3].Text);
				break;
			}
		}
	}
	
	void MovePlayerInDirectionM(Vector3 Dir, string Anim){
		
		PlayerS.GetComponent<tk2dSpriteAnimator>().Play(Anim);
		
		// Translate works in local space at Movement_Speed units per second; Vector3.zero only
		// changes the clip.
		PlayerS.transform.Translate(Dir * Explorer.Movement_Speed * Time.deltaTime);
	}
	
	void OpeningM(){
		
		Minator.AnimationCompleted = OpeningDelgator;
	}
	
	void OpeningDelgator(tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper){
		
		if(Active){
			Explorer.Over_State = Explore_Movement.Player_States.Other;
			
			// A back door skips the walk in and the closing clip and goes straight to FadingIn.
			if(DoorSide == DoorSides.BackDoor){
				
				CurrState = TeleporterStates.FadingIn;
			}
			else{
				
				Values[0].ParamValue = Time.time + Values[1].ParamValue;
				CurrState = TeleporterStates.MovingPlayerIn;
			}
		}
	}
	
	void IdlingM(){
		
		Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
		
		// The trip starts only for a cached, grounded, exploring player with zero x velocity who
		// presses joystick button 2 or Return.
		if(PlayerS != null && PlayerHere && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
			if(PlayerS.rigidbody.velocity.x == 0){
				if(Input.GetButtonDown("joystick button 2") || Input.GetKeyDown(KeyCode.Return)){
					
					Active = true;
					PlayerHere = false;
					// Resets the overlay and deadline, parks the paired door, pauses the player
					// and plays the opening clip (1 side, 4 back).
					GuiColor.a = 0;
					Values[0].ParamValue = 0;
					
					if(OtherDoor != null){
						OtherDoorScr.CurrState = TeleporterStates.Inactive;
						OtherDoorScr.PlayerHere = false;
						
						if(OtherDoorSide == DoorSides.BackDoor)
							OtherMinator.Play(DoorAnims[3].Text);
					}
					
					Explorer.Over_State = Explore_Movement.Player_States.Paused;
					
					MakeAnimPlay(DoorSide, Minator, DoorAnims[1].Text, DoorAnims[4].Text);
					
					Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, OpenSound);
					
					CurrState = TeleporterStates.Opening;
				}
			}
		}
	}
	
	void MakeAnimPlay(DoorSides ToCheck, tk2dSpriteAnimator Amminator, string SideAnim, string BackAnim){
		
		// Left and right doors share SideAnim, and a back door plays BackAnim.
		switch(ToCheck){
		case DoorSides.LeftDoor:
			Amminator.Play(SideAnim);
			break;
		case DoorSides.RightDoor:
			Amminator.Play(SideAnim);
			break;
		case DoorSides.BackDoor:
			Amminator.Play(BackAnim);
			break;
		}
	}
	
	void CheckIfEnablesOnUse(){
		if(EnableOnUse.Length > 0){
			for(int i = 0; i < EnableOnUse.Length; i++){
				EnableOnUse[i].SetActive(true);
			}
		}
	}
	
	void CheckIfDisablesOnUse(){
		if(DisableOnUse.Length > 0){
			for(int i = 0; i < DisableOnUse.Length; i++){
				DisableOnUse[i].SetActive(false);
			}
		}
	}
}
