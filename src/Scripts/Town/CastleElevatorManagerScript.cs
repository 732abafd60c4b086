/*
 * Runs an elevator: when the player stands in this object's trigger and presses the enter key or
 * button while grounded and exploring, it freezes the player, opens a floor panel drawn with
 * immediate-mode GUI, and, once a floor other than the current one is confirmed, animates the
 * doors and fades to black before loading that floor's scene. Update branches on CurrElevatorState
 * and, inside Changing, on CurrChangingState, which runs Shrinking, then Normalizing, then Fading.
 * OnGUI reads the same two states to choose its matrix, colour and what to draw. The trigger
 * callbacks keep PlayerHere current, and LimitedAccept and LimitedStick stop a held key or a held
 * stick from acting again until it is released.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CastleElevatorManagerScript : MonoBehaviour {

		//public floats and ints
		public int GuiDepth;
		private static Dictionary<string, int> kv;
		/// <summary>
		/// Set by ElevatorFloorGoToMethod when a new floor is confirmed; FinalTransitionMethodFade
		/// loads it once the fade is opaque.
		/// </summary>
		private string SceneToLoad;
		/// <summary>
		/// True while the player's collider is inside this trigger; it gates entering the elevator
		/// and showing the action icon.
		/// </summary>
		private bool PlayerHere = false;
		/// <summary>
		/// PlayerS and Inputter are looked up lazily in Update until found, so the other methods
		/// assume they are already filled.
		/// </summary>
		private GameObject PlayerS;
		private Explore_Movement Inputter;

		//Audios audios obviusly?
		public List<AudioClipsBuilder> AuClips = new List<AudioClipsBuilder>();

		//Gui stuff
		public GameObject ActionIcon;
		public Texture2D BlackFilter;
		public Texture2D ElevatorPanel;
		public Texture2D SelectedFloorIcon;
		public Texture2D CurrentFloorIcon;
		public Texture2D KeyboardGuideText;
		public Texture2D ControllerGuideText;
		private Texture2D DisplayText;
		public Rect PanelRect;
		public Rect BasementButtonRect;
		public Rect FirstFloorRect;
		public Rect SecondFloorRect;
		public Rect ThirdFloorRect;
		public Rect FourthFlooRect;
		public Rect FifthFloorRect;
		public Rect SixthFloorRect;
		public Rect GuideRect;
		public Color TemperColor;

		//animations stuff
		public GameObject LeftDoor, RightDoor;
		/// <summary>
		/// Door animation settings; Start overwrites the normal X positions and DoorsMaxScale with
		/// the doors' scene values, so those inspector values are replaced.
		/// </summary>
		public float ReSizeSpeed, DoorsMinScale, DoorsMaxScale, ShinkerOffset, LeftDoorShrinkX, LeftDoorNormalX, RightDoorShrinkX, RightDoorNormalX, FadeFraction;
		/// <summary>
		/// GUI scaling matrix, refreshed every Update and used by OnGUI outside the door and fade
		/// stages.
		/// </summary>
		private Matrix4x4 matrix;

		//States that are to kind of decide whats happening and what should the elevator do, are two
		public ElevatorSelections CurrFloorSelection, CurrentFloor;
		/// <summary>
		/// Start switches this to Idling; the Starting case in Update only toggles the action icon.
		/// </summary>
		public ElevatorStates CurrElevatorState = ElevatorStates.Starting;
		/// <summary>
		/// Numbered from Basement 0 to SixthFloor 6; EnterVator and ElevatorFloorGoToMethod map
		/// each value to a scene name by hand.
		/// </summary>
		public enum ElevatorSelections
		{
			Basement = 0,
			FirstFloor = 1,
			SecondFloor = 2,
			ThirdFloor = 3,
			FourthFloor = 4,
			FifthFloor = 5,
			SixthFloor = 6
		}
		public enum ElevatorStates
		{
			Idling = 0,
			Selecting = 1,
			Starting = 2,
			Changing = 3
		}

		//Editing variables, for changing the bloody forsaken doors!
		private bool Righter;
		public ChangingStates CurrChangingState;
		/// <summary>
		/// Blocks ElevatorFloorGoToMethod from confirming; EnterVator sets it and AcceptUnlimiter
		/// clears it once the confirm key or button is up.
		/// </summary>
		private bool LimitedAccept;
		/// <summary>
		/// Makes each stick tilt move the selection one step; it clears only when both axes are
		/// back within plus or minus 0.5.
		/// </summary>
		private bool LimitedStick;
		
		public enum ChangingStates 
		{
				Shrinking = 0,
				Normalizing = 1,
				Fading = 2
		}

		private PlayerTrackingFunctions Trackington = new PlayerTrackingFunctions();
		
		private void OnTriggerEnter(Collider Detektor)
		{
		if(Detektor.gameObject.tag == "Player")
			{
			PlayerHere = true;
			}
		}

		private void	OnTriggerExit(Collider Detektor)
		{
		if(Detektor.gameObject.tag == "Player")
			{
			PlayerHere = false;
			}
		}

		private void	Start()
		{
		// Full alpha so the floor squares in GuiDrawerMethod draw opaque while selecting.
		TemperColor.a = 1;
		CurrElevatorState = ElevatorStates.Idling;
		// The doors' starting X and X scale count as the open-rest pose that the door stages
		// measure from and return to.
		LeftDoorNormalX = LeftDoor.transform.position.x;
		RightDoorNormalX = RightDoor.transform.position.x;
		DoorsMaxScale = LeftDoor.transform.localScale.x;
		LeftDoorShrinkX = LeftDoorNormalX - ShinkerOffset;
		RightDoorShrinkX = RightDoorNormalX + ShinkerOffset;
		Trackington.PlayOneShotOnSpecific(audio, AuClips[0].Clip);
		}

		private void	Update()
		{
		// Matrix and lookups run before the state switch so each branch below sees a current
		// matrix, player and input script.
		matrix = Trackington.ScreenMatrixAdjuster(matrix);
		if(PlayerS == null)
			{
			PlayerS = Trackington.PlayerFindingMethod(PlayerS);
			}
		if(Inputter == null)
			{
			Inputter = Trackington.ExploreFiller(Inputter);
			}
		switch(CurrElevatorState)
			{
			case ElevatorStates.Starting:
				Trackington.ActionIconEnabler(ActionIcon, PlayerHere);
			break;
			case ElevatorStates.Idling:
				Trackington.ActionIconEnabler(ActionIcon, PlayerHere);
				// While idling, any leftover confirm block is cleared.
				AcceptUnlimiter(false);
				ElevatorEnterFunction();
			break;
			case ElevatorStates.Selecting:
				Trackington.ActionIconEnabler(ActionIcon, false);
				// While selecting, the block is lifted only after the confirm key is released,
				// then the selection is read in the same frame.
				AcceptUnlimiter(true);
				FloorSelectionDelegateMethod();
			break;
			case ElevatorStates.Changing:
				switch(CurrChangingState)
					{
					case ChangingStates.Shrinking:
					DoorsShrinkingMethod();
					break;
					case ChangingStates.Normalizing:
					DoorsNormalizingMethod();
					break;
					case ChangingStates.Fading:
					FinalTransitionMethodFade();
					break;
					}
			break;
			}
		}

		private void	OnGUI()
		{
		// Shrinking and the non-Changing states use the scaled matrix and GuiDepth; Normalizing
		// and Fading draw at depth 4, unscaled, tinted by TemperColor, whose alpha drives the
		// fade.
		if(CurrChangingState != ChangingStates.Normalizing && CurrChangingState != ChangingStates.Fading)
			{
			GUI.depth = GuiDepth;
			GUI.matrix = matrix;
			GUI.color = Color.white;
			}
		else
			{
			GUI.depth = 4;
			GUI.matrix = Matrix4x4.identity;
			GUI.color = TemperColor;
			}
		switch(CurrElevatorState)
			{
			case ElevatorStates.Selecting:
				GuiDrawerMethod();
			break;
			case ElevatorStates.Changing:
				switch(CurrChangingState)
				{
				case ChangingStates.Shrinking:
					break;
				case ChangingStates.Normalizing:
					break;
				case ChangingStates.Fading:
					// BlackFilter covers the whole screen, with opacity from TemperColor.a, which
					// FinalTransitionMethodFade raises every frame.
					GUI.DrawTexture(new Rect(0,0, Screen.width, Screen.height), BlackFilter);
					break;
				}
			break;
			}
		}
		
		private void FinalTransitionMethodFade()
		{
		Trackington.LerpVolToZeroM(TemperColor.a);
		// Alpha rises by 1/FadeFraction per frame; with FadeFraction 40 it starts at 0 (set in
		// FromShrinkingToNormalizing) and reaches 1 after 40 frames, and the next frame takes the
		// load branch.
		if(TemperColor.a < 1)
			{
			TemperColor.a += 1/FadeFraction;
			}
		else if(TemperColor.a >= 1)
			{
			// The scene name is stored before loading, presumably so the next scene can tell where
			// the player came from.
			PlayerPrefs.SetString("PastScene", "Castle Elevator");
			PlayerTempprefSaver.PrefSaver();
			Application.LoadLevel(SceneToLoad);
			}
		}
		
		private void DoorsNormalizingMethod()
		{
		// Grows both doors by ReSizeSpeed each frame and moves them back toward their normal X,
		// using the same offset formula as the shrinking stage.
		if(LeftDoor.transform.localScale.x < DoorsMaxScale)
			{
			//Scale Changing
			LeftDoor.transform.localScale = new Vector3(LeftDoor.transform.localScale.x + ReSizeSpeed, LeftDoor.transform.localScale.y, LeftDoor.transform.localScale.z);
			RightDoor.transform.localScale = new Vector3(RightDoor.transform.localScale.x + ReSizeSpeed, RightDoor.transform.localScale.y, RightDoor.transform.localScale.z);
			
			//Lerp from the ShinkenOffset, OHHH YEYEYEYEYEE
			LeftDoor.transform.position = new Vector3(LeftDoorNormalX - (ShinkerOffset * Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, LeftDoor.transform.localScale.x)),LeftDoor.transform.position.y,LeftDoor.transform.position.z);
			RightDoor.transform.position = new Vector3(RightDoorNormalX + (ShinkerOffset * Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, RightDoor.transform.localScale.x)),RightDoor.transform.position.y,RightDoor.transform.position.z);		
			
			}
		else if(LeftDoor.transform.localScale.x >= DoorsMaxScale)
			{
			Trackington.AuSourceStopper(audio);
			CurrChangingState = ChangingStates.Fading;
			}
		}
		
		private void DoorsShrinkingMethod()
		{
		// Turns off the panel overlay that EnterVator enabled, every frame of this stage.
		GetComponent<MenuBlackScreenScript>().enabled = false;
		// Scale steps per frame, so a ReSizeSpeed of 0.05 from scale 1 to a minimum of 0.2 takes
		// 16 frames.
		if(LeftDoor.transform.localScale.x > DoorsMinScale)
			{
			//Scale Changing
			LeftDoor.transform.localScale = new Vector3(LeftDoor.transform.localScale.x - ReSizeSpeed, LeftDoor.transform.localScale.y, LeftDoor.transform.localScale.z);
			RightDoor.transform.localScale = new Vector3(RightDoor.transform.localScale.x - ReSizeSpeed, RightDoor.transform.localScale.y, RightDoor.transform.localScale.z);
			
			//Lerp from the ShinkenOffset, OHHH YEYEYEYEYEE
			LeftDoor.transform.position = new Vector3(LeftDoorNormalX - (ShinkerOffset * Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, LeftDoor.transform.localScale.x)),LeftDoor.transform.position.y,LeftDoor.transform.position.z);
			RightDoor.transform.position = new Vector3(RightDoorNormalX + (ShinkerOffset * Mathf.InverseLerp(DoorsMaxScale, DoorsMinScale, RightDoor.transform.localScale.x)),RightDoor.transform.position.y,RightDoor.transform.position.z);
			}
		else if(LeftDoor.transform.localScale.x <= DoorsMinScale)
			{
			Trackington.AuSourceStopper(audio);
			// The state stays Shrinking during the coroutine's 0.2 second wait, so this branch
			// starts a new coroutine on each of those frames.
			StartCoroutine(FromShrinkingToNormalizing());
			}
		}
		
		private IEnumerator FromShrinkingToNormalizing()
		{
		// Puts the player centred between the doors' rest positions, 0.1 behind the left door's Z,
		// while the doors are shrunk.
		PlayerS.transform.position = new Vector3(Mathf.Lerp(LeftDoorNormalX, RightDoorNormalX, 0.5f), PlayerS.transform.position.y, LeftDoor.transform.position.z + 0.1f);
		yield return new WaitForSeconds(0.2f);
		GetComponent<MenuBlackScreenScript>().enabled = false;
		CurrChangingState = ChangingStates.Normalizing;
		Trackington.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
		// Opaque white with alpha 0, so the Fading stage starts fully transparent.
		TemperColor = Color.white;
		TemperColor.a = 0;
		// Ends the other copies of this coroutine that DoorsShrinkingMethod started while this one
		// was waiting.
		StopAllCoroutines();
		}
		
		private void ElevatorEnterFunction()
		{
		// Keyboard uses Return and controller uses joystick button 2 to enter; confirming a floor
		// later uses Return or joystick button 0.
		if(PlayerHere)
			{
			switch(Inputter.CurrentInput)
				{
				case Explore_Movement.InputType.MouseAndKey:
					if(Input.GetKeyDown(KeyCode.Return))
						{
						EnterVator();
						}
				break;
				case Explore_Movement.InputType.PcController:
					if(Input.GetButtonDown("joystick button 2"))
						{
						EnterVator();
						}
				break;
				}
			}
		}

		private void	EnterVator()
		{
		// Entry needs the player both exploring and grounded, so it is refused mid-air or in
		// another state.
		if(Inputter.Over_State == Explore_Movement.Player_States.Exploring && Inputter.Exp_State == Explore_Movement.Exploring_States.Grounded)
			{
			// Keeps the confirm check from acting until AcceptUnlimiter sees the key released.
			LimitedAccept = true;
			// Setting the player to Other takes movement control away until ExitVator restores
			// Exploring.
			Inputter.Over_State = Explore_Movement.Player_States.Other;
			Explore_Movement wad = PlayerS.GetComponent<Explore_Movement>();
			if(wad.right)
				{
				PlayerS.GetComponent<tk2dSpriteAnimator>().Play("R Idle");
				}
			else
				{
				PlayerS.GetComponent<tk2dSpriteAnimator>().Play("L Idle");
				}
			// Zeroing velocity stops any drift while the panel is open.
			PlayerS.rigidbody.velocity = Vector3.zero;
			this.GetComponent<MenuBlackScreenScript>().enabled = true;
			CurrElevatorState = ElevatorStates.Selecting;
			// The loaded scene name sets both the current floor and the starting selection; a
			// scene not listed keeps the previous values, Basement on first use.
			switch(Application.loadedLevelName)
				{
				case "Piso 1":
					CurrFloorSelection = ElevatorSelections.FirstFloor;
					CurrentFloor = ElevatorSelections.FirstFloor;
				break;
				case "Piso 2":
					CurrFloorSelection = ElevatorSelections.SecondFloor;
					CurrentFloor = ElevatorSelections.SecondFloor;
				break;
				case "Piso 3":
					CurrFloorSelection = ElevatorSelections.ThirdFloor;
					CurrentFloor = ElevatorSelections.ThirdFloor;
				break;
				case "Piso 4":
					CurrFloorSelection = ElevatorSelections.FourthFloor;
					CurrentFloor = ElevatorSelections.FourthFloor;
				break;
				case "Piso 5":
					CurrFloorSelection = ElevatorSelections.FifthFloor;
					CurrentFloor = ElevatorSelections.FifthFloor;
				break;
				case "Piso 6":
					CurrFloorSelection = ElevatorSelections.SixthFloor;
					CurrentFloor = ElevatorSelections.SixthFloor;
				break;
				case "Castle Main HUB":
					CurrFloorSelection = ElevatorSelections.Basement;
					CurrentFloor = ElevatorSelections.Basement;
				break;
				}
			}
		}

		private void	ExitVator()
		{
		// Undoes EnterVator: returns control to the player, hides the overlay and goes back to
		// Idling.
		LimitedAccept = false;
		Inputter.Over_State = Explore_Movement.Player_States.Exploring;
		this.GetComponent<MenuBlackScreenScript>().enabled = false;
		CurrElevatorState = ElevatorStates.Idling;
		}

		private void	GuiDrawerMethod()
		{

		//Panel!
		GUI.DrawTexture(PanelRect, ElevatorPanel);
		
		// The helper picks the keyboard or controller guide texture from the current input type.
		DisplayText = Trackington.GuiTextureSetterOnInput(DisplayText, KeyboardGuideText, ControllerGuideText, Inputter);
		GUI.DrawTexture(GuideRect, DisplayText);
		
		// All seven squares are tinted with TemperColor before the current and selected icons are
		// drawn over them in white.
		GUI.color = TemperColor;
		
		//All the rest of the Squares, all the same color
		GUI.DrawTexture(BasementButtonRect, SelectedFloorIcon);
		
		GUI.DrawTexture(FirstFloorRect, SelectedFloorIcon);
		
		GUI.DrawTexture(SecondFloorRect, SelectedFloorIcon);
		
		GUI.DrawTexture(ThirdFloorRect, SelectedFloorIcon);
		
		GUI.DrawTexture(FourthFlooRect, SelectedFloorIcon);
		
		GUI.DrawTexture(FifthFloorRect, SelectedFloorIcon);
		
		GUI.DrawTexture(SixthFloorRect, SelectedFloorIcon);
		
		GUI.color = Color.white;
		
		//This is the way the current floor, and the current selected one are drawn on top of the squares
		CurrFloorAndSelectionDrawer(CurrentFloor, CurrentFloorIcon);
		
		// Drawn last, so when the selection equals the current floor its icon covers the current
		// floor icon.
		CurrFloorAndSelectionDrawer(CurrFloorSelection, SelectedFloorIcon);
		}
		
		private void CurrFloorAndSelectionDrawer(ElevatorSelections TypeOft, Texture2D DrawIcon)
		{
			// Maps a floor to its rectangle; every enum value has a case, so each floor draws
			// exactly one square.
			switch(TypeOft)
			{
			case ElevatorSelections.FirstFloor:
				GUI.DrawTexture(FirstFloorRect, DrawIcon);
			break;
			case ElevatorSelections.SecondFloor:
				GUI.DrawTexture(SecondFloorRect, DrawIcon);
			break;
			case ElevatorSelections.ThirdFloor:
				GUI.DrawTexture(ThirdFloorRect, DrawIcon);
			break;
			case ElevatorSelections.FourthFloor:
				GUI.DrawTexture(FourthFlooRect, DrawIcon);
				break;
			case ElevatorSelections.FifthFloor:
				GUI.DrawTexture(FifthFloorRect, DrawIcon);
				break;
			case ElevatorSelections.SixthFloor:
				GUI.DrawTexture(SixthFloorRect, DrawIcon);
				break;
			case ElevatorSelections.Basement:
				GUI.DrawTexture(BasementButtonRect, DrawIcon);
			break;
		}
		}
		
		private void	FloorSelectionDelegateMethod()
		{
		// Updates the remembered column before moving; Basement matches neither test, so Righter
		// keeps its last value.
		if(CurrFloorSelection == ElevatorSelections.FourthFloor || CurrFloorSelection == ElevatorSelections.FifthFloor || CurrFloorSelection == ElevatorSelections.SixthFloor)
			{
			Righter = true;
			}
		else if(CurrFloorSelection == ElevatorSelections.FirstFloor || CurrFloorSelection == ElevatorSelections.SecondFloor || CurrFloorSelection == ElevatorSelections.ThirdFloor)
			{
			Righter = false;
			}
		// Each call passes the up, down, left and right neighbours of the selection: floors 1 to 3
		// form one column and 4 to 6 another, up and down wrap through Basement, and left or right
		// jumps to the same row in the other column (FirstFloor to FourthFloor and back).
		switch(CurrFloorSelection)
			{
			case ElevatorSelections.Basement:
				// Basement passes Top as true, so its Up and Down arguments are ignored;
				// FloorSelectionMethod then chooses by Righter, and left or right keeps Basement.
				FloorSelectionMethod(ElevatorSelections.SixthFloor, ElevatorSelections.FourthFloor, ElevatorSelections.Basement, ElevatorSelections.Basement, true);
			break;
			case ElevatorSelections.FirstFloor:
				FloorSelectionMethod(ElevatorSelections.Basement, ElevatorSelections.SecondFloor, ElevatorSelections.FourthFloor, ElevatorSelections.FourthFloor, false);
			break;
			case ElevatorSelections.SecondFloor:
				FloorSelectionMethod(ElevatorSelections.FirstFloor, ElevatorSelections.ThirdFloor, ElevatorSelections.FifthFloor, ElevatorSelections.FifthFloor, false);
			break;
			case ElevatorSelections.ThirdFloor:
				FloorSelectionMethod(ElevatorSelections.SecondFloor, ElevatorSelections.Basement, ElevatorSelections.SixthFloor, ElevatorSelections.SixthFloor, false);
			break;
			case ElevatorSelections.FourthFloor:
				FloorSelectionMethod(ElevatorSelections.Basement, ElevatorSelections.FifthFloor, ElevatorSelections.FirstFloor, ElevatorSelections.FirstFloor, false);
			break;
			case ElevatorSelections.FifthFloor:
				FloorSelectionMethod(ElevatorSelections.FourthFloor, ElevatorSelections.SixthFloor, ElevatorSelections.SecondFloor, ElevatorSelections.SecondFloor, false);
			break;
			case ElevatorSelections.SixthFloor:
				FloorSelectionMethod(ElevatorSelections.FifthFloor, ElevatorSelections.Basement, ElevatorSelections.ThirdFloor, ElevatorSelections.ThirdFloor, false);
			break;
			}
		ElevatorFloorGoToMethod(CurrFloorSelection);
		}
		
		private void	ElevatorFloorGoToMethod(ElevatorSelections CurrSelect)
		{
		// Either confirm input is accepted whatever the current input type, and only on the frame
		// it goes down.
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0"))
			{
			if(!LimitedAccept)
				{
					// The confirm sound plays on every accepted press, even when the current floor
					// is chosen and nothing else happens.
					Trackington.PlayOneShotOnSpecific(audio, AuClips[2].Clip);
					switch(CurrSelect)
					{
						case ElevatorSelections.Basement:
							if(CurrSelect != CurrentFloor)
								{
								SceneToLoad = "Castle Main HUB";
								// Starting the door stages: Update runs DoorsShrinkingMethod from
								// the next frame on.
								CurrChangingState = ChangingStates.Shrinking;
								CurrElevatorState = ElevatorStates.Changing;
								Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
								}
						break;
						case ElevatorSelections.FirstFloor:
							if(CurrSelect != CurrentFloor)
								{
								SceneToLoad = "Piso 1";
								CurrChangingState = ChangingStates.Shrinking;
								CurrElevatorState = ElevatorStates.Changing;
								}
						break;
						case ElevatorSelections.SecondFloor:
							if(CurrSelect != CurrentFloor)
								{
								SceneToLoad = "Piso 2";
								CurrChangingState = ChangingStates.Shrinking;
								CurrElevatorState = ElevatorStates.Changing;
								}
						break;
						case ElevatorSelections.ThirdFloor:
							if(CurrSelect != CurrentFloor)
								{
								SceneToLoad = "Piso 3";
								CurrChangingState = ChangingStates.Shrinking;
								CurrElevatorState = ElevatorStates.Changing;	
								}
						break;
						case ElevatorSelections.FourthFloor:
							if(CurrSelect != CurrentFloor)
								{
								SceneToLoad = "Piso 4";
								CurrChangingState = ChangingStates.Shrinking;
								CurrElevatorState = ElevatorStates.Changing;
								}
						break;
						case ElevatorSelections.FifthFloor:
							if(CurrSelect != CurrentFloor)
								{
								SceneToLoad = "Piso 5";
								CurrChangingState = ChangingStates.Shrinking;
								CurrElevatorState = ElevatorStates.Changing;
								}
						break;
						case ElevatorSelections.SixthFloor:
							if(CurrSelect != CurrentFloor)
								{
								SceneToLoad = "Piso 6";
								CurrChangingState = ChangingStates.Shrinking;
								CurrElevatorState = ElevatorStates.Changing;
								}
						break;
				}
					// Only a real trip adds the travel sound on top of the confirm sound.
					if(CurrSelect != CurrentFloor)
						{
						Trackington.PlayOneShotOnSpecific(audio, AuClips[3].Clip);
						}
				}
			}
		}
		
		private void FloorSelectionMethod(ElevatorSelections Up, ElevatorSelections Down, ElevatorSelections Left, ElevatorSelections Right, bool Top)
		{
		// Upper and Bottom are just true and false, compared against Top and Righter below.
		bool Upper = true, Bottom = false; 
		switch(Inputter.CurrentInput)
			{
			case Explore_Movement.InputType.MouseAndKey:

				if(Input.GetKeyDown(KeyCode.Backspace))
					{
					ExitVator();
					}
				if(Input.GetKeyDown(KeyCode.UpArrow))
					{
					// On a regular floor up uses the given neighbour; on Basement (Top true) up
					// goes to the bottom of the remembered column, ThirdFloor or SixthFloor.
					if (Top == Bottom)
						{
						CurrFloorSelection = Up;
						Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
						}
					else if(Top == Upper)
						{
						if (Righter == Bottom)
							{
							CurrFloorSelection = ElevatorSelections.ThirdFloor;
							Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
							}
						else if(Righter == Upper)
							{
							CurrFloorSelection = ElevatorSelections.SixthFloor;
							Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
							}
						}
					}
				// From Basement, down goes to the top of the remembered column, FirstFloor or
				// FourthFloor; so pressing down from ThirdFloor gives Basement, and down again
				// gives FirstFloor.
				if(Input.GetKeyDown(KeyCode.DownArrow))
					{
					if (Top == Bottom)
						{
						CurrFloorSelection = Down;
						Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
						}
					else if(Top == Upper)
						{
						if (Righter == Bottom)
							{
							CurrFloorSelection = ElevatorSelections.FirstFloor;
							Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
							}
						else if(Righter == Upper)
							{
							CurrFloorSelection = ElevatorSelections.FourthFloor;
							Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
							}
						}
					}
				// Left and right both jump to the matching floor in the other column, since
				// callers pass the same value for Left and Right.
				if(Input.GetKeyDown(KeyCode.LeftArrow))
					{
						CurrFloorSelection = Left;
						Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
					}
				if(Input.GetKeyDown(KeyCode.RightArrow))
					{
						CurrFloorSelection = Right;
						Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
					}
			break;
			case Explore_Movement.InputType.PcController:
				
				if(Input.GetButtonDown("joystick button 1"))
					{
					ExitVator();
					}
				// Release check: both axes inside plus or minus 0.5 clears the lock so the next
				// tilt counts.
				if(Input.GetAxis("Y axis") >= -0.5f && Input.GetAxis("Y axis") <= 0.5f && Input.GetAxis("X axis") >= -0.5f && Input.GetAxis("X axis") <= 0.5f)
					{
					LimitedStick = false;
					}
	
				// Each direction sets LimitedStick first, so at most one move happens per tilt,
				// even on a diagonal, and the later checks in this frame are skipped.
				if(Input.GetAxis("Y axis") > 0.5f && !LimitedStick)
					{
					LimitedStick = true;
					if (Top == Bottom)
						{
						CurrFloorSelection = Up;
						Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
						}
					else if(Top == Upper)
						{
						if (Righter == Bottom)
							{
							CurrFloorSelection = ElevatorSelections.ThirdFloor;
							Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
							}
						else if(Righter == Upper)
							{
							CurrFloorSelection = ElevatorSelections.SixthFloor;
							Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
							}
						}
					}
				if(Input.GetAxis("Y axis") < -0.5f && !LimitedStick)
					{
					LimitedStick = true;
					if (Top == Bottom)
						{
						CurrFloorSelection = Down;
						Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
						}
					else if(Top == Upper)
						{
						if (Righter == Bottom)
							{
							CurrFloorSelection = ElevatorSelections.FirstFloor;
							Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
							}
						else if(Righter == Upper)
							{
							CurrFloorSelection = ElevatorSelections.FourthFloor;
							Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
							}
						}
					}
				if(Input.GetAxis("X axis") < -0.5f && !LimitedStick)
					{
					LimitedStick = true;
					CurrFloorSelection = Left;
					Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
					}
				if(Input.GetAxis("X axis") > 0.5f && !LimitedStick)
					{
					LimitedStick = true;
					CurrFloorSelection = Right;
					Trackington.PlayOneShotOnSpecific(audio, AuClips[1].Clip);
					}
			break;
			}
		}

		private void	AcceptUnlimiter(bool Selecting)
		{
		// Selecting false is the idle case and clears the block; true clears it only once the
		// confirm key or button is up.
		switch(Selecting)
			{
			case false:
				if(LimitedAccept)
					{
					LimitedAccept = false;
					}
			break;
			case true:

				switch(Inputter.CurrentInput)
					{
					case Explore_Movement.InputType.MouseAndKey:
						// Controller confirm checks button 0 here, the same button
						// ElevatorFloorGoToMethod confirms with.
						if(Input.GetKeyUp(KeyCode.Return))
							{
							LimitedAccept = false;
							}
						else if(!Input.GetKey(KeyCode.Return))
							{
							if(LimitedAccept == true)
								{
								LimitedAccept = false;
								}
							}
					break;
					case Explore_Movement.InputType.PcController:
						if(Input.GetButtonUp("joystick button 0"))
							{
							LimitedAccept = false;
							}
						else if(!Input.GetButton("joystick button 0"))
							{
							if(LimitedAccept == true)
								{
								LimitedAccept = false;
								}
							}
					break;
					}
			break;
			}
		}
}
