using UnityEngine;

/// <summary>
/// Elevator driven by a trigger volume. A grounded, exploring player inside the trigger presses
/// accept. If the elevator is enabled, the player is paused and a floor panel opens; confirming
/// another floor fades in the Filter texture and loads that floor's scene. If it is not enabled, a
/// bouncing "Not Working." notice is shown instead.
/// </summary>
public class TreeElevatorUseScript : MonoBehaviour {

	//==============================================================================================================================
	
	//A simple system, used by a simple cubiod trigger and a empty child object.
	
	
	//We track the player in order to and has to be in range to interact
	private GameObject PlayerS;
	
	//PlayerState could be used for disqualificaiton means due to bugs when the player enters to other parts of it. 
	private Explore_Movement PlayerState;
	
	//Bool to check if the player is actually near it or not;
	private bool PlayerHere;
	
	//Whether the elevator can be used at all.
	private bool Enabled;
	
	//The destination to go
	private string NextScene;
	
	//Elevator GUI
	//First lets talk about variables the elevator needs to use
	private Color GuiColor = Color.white;
	public Texture Filter;
	
	
	//BG

	public Texture2D BG;
	
	public Texture2D SelecFloorIcon;
	public Texture2D CurrFloorIcon;
	public Texture2D NonSelectedIcon;
	
	
	//We got 4 rectangles that later used for a perspective to a 480p screen, six for each way are there just in case.
	public Rect PanelRect; 
	
	public Rect TopButtonRect;
	public Rect BaseButtonRect;
	public Rect UnderButtonRect;
	
	public Rect OutOfOrderRect;
	public Rect TextRect;
	
	//The state the elevatore is in
	public ElevatorStates CurrElevState = ElevatorStates.Idle;

	//The current floor the elevator is in
	public TreeElevatorFloors CurrFloor;
	
	//The floor the player is currently selecting
	private TreeElevatorFloors SelecFloor;
	
	//For bounce effect whe use rect.
	public AnimationCurve BounceCurve;
	public float BounceTime ;
	public float BounceOffset;
	
	//four variables for the bounce about time
	private float StartBounceT;
	private float MaxBounceT;
	private bool Bounced;
	private bool Debounced;
	
	//The action icon
	public GameObject ActionIcon;

	//GUI depth for Scene Switching
	public int GuiDepther;

	//We need to adjust the elements to fit the screen accordingly.
	private int ScrWid = 0;
	private int ScreHei;
	private Matrix4x4 matrix;
	
	//Last gui setting is a skin for button alike system
    public GUISkin GuiSkinner; 
	
	
	//SoundEffect for the elevator.
	public AudioClip TintonSound;
	public AudioClip DoorSound;
	public AudioClip ButtonSound;
	public AudioClip NoGoSound;
	public AudioClip SwitchSound;
	
	//Bools so the Accept Function doesn't go off.
	private bool LimitedAccept = false;
	
	//The stick I was using makes it hard to go diagonals so I made a limited bool!
	private bool LimitedStick = false;
	
	//Target Dimensions for boxes and letters
	private float TargetBoxY = 0;
	private float TargetLetersY = 0;
	
	//============================================================================================================================
	
	//Like the Energy Source before
	public enum ElevatorStates 
	{
		/// <summary>
		/// Idle -&gt; Selecting -&gt; Moving is the normal path; Idle -&gt; OutOfOrder -&gt; Idle
		/// is taken when the elevator is not enabled.
		/// </summary>
		Idle,
	    Selecting,
        Moving,
		OutOfOrder
	}

	//Elevator floors
	public enum TreeElevatorFloors
	{
		Top,
		Base,
		Undeground
	}
	
	//External functions we need and used.
	private PlayerTrackingFunctions TrackerFunctions = new PlayerTrackingFunctions();
	
	//============================================================================================================================
	
	//Like scene switchers, we try to detect when the player enters the socket to begin the elevator use.
	void OnTriggerEnter (Collider Detektor) 
	{
		// Trigger events are ignored until PlayerFindingMethod has found the player object.
		if(PlayerS != null)
		{
			if(Detektor.gameObject == PlayerS)
			{
				//The player is here.
				PlayerHere = true;
			}
		}
	}
	
	//When the player gets near, the action icon pops, however we stylse players for patience.
	void OnTriggerStay(Collider Detektor)
	{
			// Re-asserting presence here covers a player who was already inside the trigger when
			// PlayerS was first found, since that player never fires OnTriggerEnter.
			if(PlayerS != null)
			{		
			    if(Detektor.gameObject == PlayerS)
			    {
					if(PlayerHere == false)
					{
				       PlayerHere = true;
					}
				}
			}
	}//on trigger stay may or maybe not help the player detection.
	
	//Once exiting, it simply disables the iconm and prohibits any failsafes from the game.
	void OnTriggerExit (Collider Detektor)
	{
			if(PlayerS != null)
			{		
			    if(Detektor.gameObject == PlayerS)
			    {
					//The player is not here.
				    PlayerHere = false;
				}
			}
	}
	
	void Start () 
	{
		//Regardless of the screen changes, it is imposed to set the elevator. 
		//Hard to code using the constructor if the constructor doesn't seem to know when to set up the value.
		switch(Application.loadedLevelName)
		{
			// These scene names must match the ones chosen in FloorSelection. A scene not listed
			// keeps the inspector value of CurrFloor.
			case "Forest Scene 4":
				CurrFloor = TreeElevatorFloors.Base;
			break;
			
			case "Forest Scene 7":
				CurrFloor = TreeElevatorFloors.Undeground;
			break;
			
			case "Forest Scene 9":
				//The elevator is currently on the top floor here. 
				CurrFloor = TreeElevatorFloors.Top;
			break;			
		}
		
		// The panel opens with the current floor highlighted, so an immediate accept only plays
		// NoGoSound.
		SelecFloor = CurrFloor;
		
		PlayerHere = false; 
		
		//We set the ambience music.
		IfAudioMethod(TintonSound);
		
		//If the player has done the tutorial and defeated the boss, it enables.
		if(PlayerPrefs.GetInt("FloodedForestTree") == 0 && PlayerPrefs.GetInt("DefeatedMothQueen") == 1)
		{
			Enabled = true;
		}
		
		//Store the target GUIbox and lettering positions.
		TargetBoxY = OutOfOrderRect.y;
		TargetLetersY = TextRect.y;
	}
	
	//Begin the cool stuff.
	void Update () 
	{
		//We resize the stuff acorrding with our monitor and asepct ratio.
		ScrWid = Screen.width;
		ScreHei = Screen.height;
		
		float SizeWidth = 768;
		float SizeHeight = 1024;
		
		// The GUI is laid out on a 1024x768 canvas and scaled to the real screen: x by width/1024
		// and y by height/768. For example, 1920x1080 gives a scale of (1.875, 1.40625). The
		// matrix is rebuilt every frame so resolution changes apply at once.
		matrix = Matrix4x4.TRS(Vector3.zero, 
		Quaternion.identity, 
		new Vector3(
		Screen.width / SizeHeight, 
		Screen.height / SizeWidth, 
		1));
		
		//We go and find the player, since no charaacter can enter a different scene, it's pretty safe to use the most primitive playerfinderthere is.
		PlayerFindingMethod();
		
		//The waiting->player interactable->selecting->begin elevator (Idle,Selecting,Moving)
		switch(CurrElevState)
		{
			case ElevatorStates.Idle:
		        IdleElevatorFunction();
			break;
			
			case ElevatorStates.Selecting:
		        FloorSelectingMethod();
			break;
			
			case ElevatorStates.Moving:
		        MovingElevatorMethod();
			break;
			
			case ElevatorStates.OutOfOrder:
			    OutOfOrderMethod();
			break;
		}
	}
	
	//Like Energy sources, we have a similar method on how the GUI works.
	void OnGUI()
	{
		GUI.matrix = matrix;
		
		GUI.depth = GuiDepther;
		
		GUI.color = GuiColor;
		
		switch(CurrElevState)
		{
			//In which nothing happens because the player was bussiness, appreciate the regions please.
			case ElevatorStates.Idle:		
		    break;
			//They can use the elevaotr down here, this method permits it. 
		
			case ElevatorStates.Selecting:
		        GuiPanelDrawMethod();
			break;
			
			//There is not a state because the player cannot move; thankfully I finally got to use a cool sound effect here.
			case ElevatorStates.Moving:
			    MovingGuiDrawMethod();
			break;
			
			//They are switching it off! Time to explain why they can nt use the elevator.
			case ElevatorStates.OutOfOrder:
			    OutOfOderDrawMethod();
			break;
		}
	}
	
	//Method for player wandering and tracking.
	void PlayerFindingMethod()
	{
		// Searched for by name every frame until found. The name must match the spawned instance
		// exactly.
		if(PlayerS == null)
		{
			//Not alot of stuff that uses the accurate search alike detection; we use it.
			PlayerS = GameObject.Find ("Main Character(Clone)");
		}
		
		if(PlayerS != null)
		{
			if(PlayerState == null)
			{
				PlayerState = PlayerS.GetComponent<Explore_Movement>();
			}
			//Same system from the forest where you can see certain things with the alert we suscribed from the other.
			TrackerFunctions.ActionIconEnabler(ActionIcon,PlayerHere);
		}
	}
	
	//Methd
	void IdleElevatorFunction()
	{
		//To be certified that the player is next to the socket and state could be used to prevent bugs with teh elevator.
		if(PlayerHere && PlayerState.Over_State == Explore_Movement.Player_States.Exploring && PlayerState.Exp_State == Explore_Movement.Exploring_States.Grounded)
		{
			if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 2"))
			{
				if(Enabled == true)
				{	
					//Elevator and exploriong things are replacared to prevent bugs number  one and two.
					//Physics explositions (and then pauses for no reason)
			       PlayerState.Over_State = Explore_Movement.Player_States.Paused;
					
					//Other things paused as well, animation and movement paused in this processs.
					PlayerS.GetComponent<GuiCharacterElements>().enabled = false;
					PlayerS.GetComponent<GuiCharacterElements2>().enabled = false;
					PlayerS.GetComponent<GuiCharacterElements3>().enabled = false;
					
			       CurrElevState = ElevatorStates.Selecting;
				}
				
				// Enabled does not change between these two checks, so exactly one branch runs per
				// press.
				if(Enabled == false)
				{
					//Bug prevention for Unity Time.time.
					LimitedAccept = true;
					
					PlayerState.Over_State = Explore_Movement.Player_States.Paused;
					Bounced = false;
					Debounced = false;
				
				    // Intro bounce window. For example, at Time.time 10 with BounceTime 0.5, the
				    // bounce runs from 10 to 10.5.
				    StartBounceT = Time.time;
					MaxBounceT = StartBounceT + BounceTime;
					
					CurrElevState = ElevatorStates.OutOfOrder;
				}
			}
		}
	}
	
	//To allow the player to press the button again. This wasn't posting because of the first bug.
	void OutOfOrderMethod()
	{
		if(Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 2") || Input.GetButtonUp("joystick button 0"))
		{
			//To pevent the player to spam this. 
			LimitedAccept = false;
		}
		
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 2") || Input.GetButtonDown("joystick button 0"))
		{
			if(LimitedAccept == false)
			{
				// Dismissal is only allowed after the intro bounce has finished and only once. It
				// starts a second window of the same length for the outro slide.
				if(Bounced == true && Debounced == false)
				{
					StartBounceT = Time.time;
				    MaxBounceT = StartBounceT + BounceTime;
				
				    Debounced = true;
				}
			}
		}
	}
	
	/// <summary>
	/// Three phases. First the intro bounce shaped by BounceCurve, then a static notice until
	/// dismissed, then a linear slide by up to BounceOffset, after which the player is restored.
	/// Bounced is set here in OnGUI, so the intro only ends while OnGUI is running.
	/// </summary>
	void OutOfOderDrawMethod()
	{
		if(Bounced == false && Debounced == false)
		{
			if(Time.time <= MaxBounceT)
			{
			    // InverseLerp maps the time into 0..1. For example, 0.25 s into a 0.5 s window
			    // gives 0.5, so the offset is BounceOffset * curve(0.5).
			    float BounceValue = BounceOffset * BounceCurve.Evaluate(Mathf.InverseLerp(StartBounceT,MaxBounceT, Time.time));
				
				GUI.Box( new Rect(OutOfOrderRect.x, OutOfOrderRect.y + BounceValue,OutOfOrderRect.width,OutOfOrderRect.height), string.Empty, GuiSkinner.GetStyle("Notify"));
			    GUI.Label(new Rect(TextRect.x, TextRect.y + BounceValue,TextRect.width,TextRect.height), "Not Working.", GuiSkinner.GetStyle("Notify"));
			}
			else
			{
				Bounced = true;
			}
		}
		else
			if(Bounced == true && Debounced == false)
			{
				GUI.Box( OutOfOrderRect, string.Empty, GuiSkinner.GetStyle("Notify"));
				GUI.Label(TextRect, "Not Working.", GuiSkinner.GetStyle("Notify"));
			}
			else
				if(Bounced == true && Debounced == true)
				{
					if(Time.time <= MaxBounceT)
					{
			            // Linear, unlike the intro: halfway through the window the box sits
			            // BounceOffset/2 below its rect.
			            float BounceValue = BounceOffset * Mathf.InverseLerp(StartBounceT,MaxBounceT, Time.time);
				
				        GUI.Box( new Rect(OutOfOrderRect.x, OutOfOrderRect.y + BounceValue,OutOfOrderRect.width,OutOfOrderRect.height), string.Empty, GuiSkinner.GetStyle("Notify"));
			            GUI.Label(new Rect(TextRect.x, TextRect.y + BounceValue,TextRect.width,TextRect.height), "Not Working.", GuiSkinner.GetStyle("Notify"));
					}
					else
					{
						//We enable the movement of the player again. 
						PlayerState.Over_State = Explore_Movement.Player_States.Exploring;
						CurrElevState = ElevatorStates.Idle;
						
						//Other things paused as well, animation and movement paused in this processs (back on while the bouncing is happening).
					   PlayerS.GetComponent<GuiCharacterElements>().enabled = true;
					   PlayerS.GetComponent<GuiCharacterElements2>().enabled = true;
					   PlayerS.GetComponent<GuiCharacterElements3>().enabled = true;
					}
				}
	}
		
	void GuiPanelDrawMethod()
	{
		//I didn't had a cheap rectangle so i used a cheap cube image
		//Not sure why, but the filter was shifted to the left, so i made a edit. 
		GUI.DrawTexture(new Rect(0,0, 4000,4000), Filter);
		
		//The panel is covering everything behind it.
		GUI.DrawTexture(PanelRect, BG);
		
		//We go over each possible case in both floors that inicides in the current floor. Very messy.
		switch(CurrFloor)
		{  
			case TreeElevatorFloors.Base:
			
				switch(SelecFloor)
				{
					//Trivial					
					case TreeElevatorFloors.Base:
				       GUI.DrawTexture(BaseButtonRect, SelecFloorIcon);
				       GUI.DrawTexture(TopButtonRect, NonSelectedIcon);
				       GUI.DrawTexture(UnderButtonRect, NonSelectedIcon);
					break;
			
					case TreeElevatorFloors.Top:
				       GUI.DrawTexture(BaseButtonRect, CurrFloorIcon);
				       GUI.DrawTexture(TopButtonRect, SelecFloorIcon);
				       GUI.DrawTexture(UnderButtonRect, NonSelectedIcon);
					break;
			
					case TreeElevatorFloors.Undeground:
				       GUI.DrawTexture(BaseButtonRect, CurrFloorIcon);
				       GUI.DrawTexture(TopButtonRect, NonSelectedIcon);
				       GUI.DrawTexture(UnderButtonRect, SelecFloorIcon);
					break;
				}
			break;
			
			case TreeElevatorFloors.Undeground:
		
				switch(SelecFloor)
				{
					case TreeElevatorFloors.Base:
				       GUI.DrawTexture(BaseButtonRect, SelecFloorIcon);
				       GUI.DrawTexture(TopButtonRect, NonSelectedIcon);
				       GUI.DrawTexture(UnderButtonRect, CurrFloorIcon);
					break;
			
					case TreeElevatorFloors.Top:
				       GUI.DrawTexture(BaseButtonRect, NonSelectedIcon);
				       GUI.DrawTexture(TopButtonRect, SelecFloorIcon);
				       GUI.DrawTexture(UnderButtonRect, CurrFloorIcon);
					break;
			
					case TreeElevatorFloors.Undeground:
				       GUI.DrawTexture(BaseButtonRect, NonSelectedIcon);
				       GUI.DrawTexture(TopButtonRect, NonSelectedIcon);
				       GUI.DrawTexture(UnderButtonRect, SelecFloorIcon);
					break;
				}
			break;
			
				
				
			case TreeElevatorFloors.Top:
		
				switch(SelecFloor)
				{
					case TreeElevatorFloors.Base:
				       GUI.DrawTexture(BaseButtonRect, SelecFloorIcon);
				       GUI.DrawTexture(TopButtonRect, CurrFloorIcon);
				       GUI.DrawTexture(UnderButtonRect, NonSelectedIcon);
					break;
			
					case TreeElevatorFloors.Top:
				       GUI.DrawTexture(BaseButtonRect, NonSelectedIcon);
				       GUI.DrawTexture(TopButtonRect, SelecFloorIcon);
				       GUI.DrawTexture(UnderButtonRect, NonSelectedIcon);
					break;
			
					case TreeElevatorFloors.Undeground:
				       GUI.DrawTexture(BaseButtonRect, NonSelectedIcon);
				       GUI.DrawTexture(TopButtonRect, CurrFloorIcon);
				       GUI.DrawTexture(UnderButtonRect, SelecFloorIcon);
					break;
				}
			break;
		}
	}
	
	//This is eager on using buttons. Unlike other elevators, using the keyboards are allowed; this is not cinematic, specially through patches per platform. 
	void FloorSelectingMethod()
	{
		//First we go and switch floors with a joystish, because thanks to my Avidya and Logitech controller, I confirm it's bugged at least 
		//on PC to be specific and is a problems to top anything at least it doesnt overcomplicate things
		
		//Each floor passes the floors above and below it; going past the top or the bottom wraps around. 
		switch(SelecFloor)
		{
			case TreeElevatorFloors.Base:
		
		        FloorSwitcher(TreeElevatorFloors.Top, TreeElevatorFloors.Undeground);
			break;
			
			case TreeElevatorFloors.Top:
		
		        FloorSwitcher(TreeElevatorFloors.Undeground, TreeElevatorFloors.Base);
			break;
			
			case TreeElevatorFloors.Undeground:
		
		        FloorSwitcher(TreeElevatorFloors.Base, TreeElevatorFloors.Top);
			break;
		}
		
		//And finally we do the method check floor that uses the accept and decline.
		FloorSelection();
	}
	
	void FloorSelection()//This will have a key for declination and a key for acception
	{
		if(Input.GetKeyDown(KeyCode.Backspace) || Input.GetButtonDown("joystick button 1")) //The proper way to back off and let every Idle method work back back. 
		{
	        PlayerState.Over_State = Explore_Movement.Player_States.Exploring;
			
			//Other things paused as well, animation and movement paused in this process (back on while the other floor is being switched).
			PlayerS.GetComponent<GuiCharacterElements>().enabled = true;
			PlayerS.GetComponent<GuiCharacterElements2>().enabled = true;
			PlayerS.GetComponent<GuiCharacterElements3>().enabled = true;
			
		    CurrElevState = ElevatorStates.Idle;
		}
		//Use the elevator via accept
		if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0"))
		{
			//Well, no use to go to itself, silly
			if(SelecFloor == CurrFloor)
			{
				IfAudioMethod(NoGoSound);
			}
			
			//We change the scene meanwile the fanfare goes off, clearly the colors will change to white.
			if(SelecFloor != CurrFloor)
			{
				switch(SelecFloor)
				{
					//Trivial
					case TreeElevatorFloors.Base:
					    NextScene = "Forest Scene 4";
					break;
					
					case TreeElevatorFloors.Top:
						NextScene = "Forest Scene 9";
					break;
				
					case TreeElevatorFloors.Undeground:
						NextScene = "Forest Scene 7";
					break;
				}
				
				IfAudioMethod(ButtonSound);
			    // The alpha restarts at 0 and MovingElevatorMethod raises it. OnGUI applies
			    // GuiColor, so the Filter fades in over the panel.
			    GuiColor.a = 0;
				CurrElevState = ElevatorStates.Moving;
				
			}
		}
	}
	
	//Switches the selected floor with the keyboard arrows or the stick.
	void FloorSwitcher(TreeElevatorFloors Up, TreeElevatorFloors Down)//This will switch the levls
	{
		switch(PlayerState.CurrentInput)
		{
			case Explore_Movement.InputType.MouseAndKey:
			    //We switxh floors whem the permit, down went before up, but they will seem the same.
			   if(Input.GetKeyDown(KeyCode.DownArrow))
		       {
					SelecFloor = Down;
					IfAudioMethod(SwitchSound);
				}
			    
				if(Input.GetKeyDown(KeyCode.UpArrow))
				{
					SelecFloor = Up;
					IfAudioMethod(SwitchSound);
				}
			
			break;
		
			case Explore_Movement.InputType.PcController:
			    //Just like the pause menu for switching it; cannot go diagonal, more importantly can't push the stick down and up again due to bugs.
			   if(Input.GetAxis("Y axis") <= 0.5f && Input.GetAxis("Y axis") >= -0.5f)
			   {
				   //When the has (hopefully) the controller off center (like most), we allow a new press/
				   LimitedStick = false;
			   }	
		
			   if(Input.GetAxis("Y axis") < -0.5f && LimitedStick == false)
		       {
				    LimitedStick = true;
					SelecFloor = Down;
					IfAudioMethod(SwitchSound);
				}
			    
				if(Input.GetAxis("Y axis") > 0.5f && LimitedStick == false)
				{
					LimitedStick = true;
					SelecFloor = Up;
					IfAudioMethod(SwitchSound);
				}
			break;
		}
	}
	
	//The fanfare begins!
	void MovingElevatorMethod()
	{
		TrackerFunctions.LerpVolToZeroM(GuiColor.a);
		if(GuiColor.a < 1)
		{
			// Grows per frame rather than per second, so it reaches 1 after about 25 frames
			// whatever the frame rate.
			GuiColor.a += 0.04f;//To znsire smoothness.
		}
		
		if(GuiColor.a >= 1)
		{
			//For when the player saves midway the elevator, and instantly returns to the scene it left off.
			PlayerPrefs.SetString("PastScene", Application.loadedLevelName);
			
			//Go away time away!
			Application.LoadLevel(NextScene);
		}
	}
	
	void MovingGuiDrawMethod()
	{
		//for RPG style movement gameobject movement, but maybe it won't be used.
		GUI.DrawTexture(new Rect(0,0, 4000,4000), Filter);
	}
	
	//Obvious lines; We just check if this ambient has a audio to prevent bugs.
	void IfAudioMethod(AudioClip Sound)
	{
		// Sounds play only when both the clip and this object's AudioSource exist; otherwise they
		// are silently skipped.
		if(Sound != null )
		{
			if(audio != null)
			{
				audio.PlayOneShot(Sound);
			}
		}
	}
	
}
