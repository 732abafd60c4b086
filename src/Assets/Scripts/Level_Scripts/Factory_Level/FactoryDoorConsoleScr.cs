using UnityEngine;

/// <summary>
/// Keyboard password console for a door. The solved state is saved in PlayerPrefs under DoorPref.
/// </summary>
public class FactoryDoorConsoleScr : MonoBehaviour {

	//ENUUUUMS
	public enum Staters {
		Idle,
		Using,
		Inactive
	}//FIN ENUUUM
	//ENUUUUMS

	//OUTSIDE ACCESS
	public GameObject ActionIcon;
	private bool PlayerHere;
	
	public string DoorPref;

	public GameObject Door;
	private LabDoorsScr DoorScr;
	
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	//OUTSIDE ACCESS
	
	
	
	//PUBLIC PARAMETERS - UNITY RELATED
	public string Password;
	public char[] DispCharArrayer;
	private char[] PassCharArrayer;
	public Staters CurrState;

	public int GuiLayer;
	public GUIStyle Letters;
	public Rect[] Rects;
	public float OffsetY;
	public GUISkin ConsoleSkin;
	public GUIStyle Letters2;
	public Rect HeaderRect;
	public GUIStyle Letters3;
	public Rect LowerRect;
	public GameObject[] EnableOnUnlock;
	//PUBLIC PARAMETERS - UNITY RELATED

	//PRIVATE PARAMETERS - Intiernal Handlers
	private float BlinkTime = 0.6f;
	private float TargetTime;
	private Matrix4x4 Matrixter;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private bool Titiler;
	//PRIVATE PARAMETERS - Intiernal Handlers
	


	void OnTriggerEnter(Collider Detektor){//Name Changing Method
		
		if(Detektor.gameObject.tag == "Player"){

			// The player reference is cached on first contact; Stay repeats this in case Enter was
			// missed.
			if(Explorer == null){
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}//FIN IF

			PlayerHere = true;

		}//FIN IF
		
	}//FIN Name changing method

	void OnTriggerStay(Collider Detektor){//Name Changing Method
		
		if(Detektor.gameObject.tag == "Player"){

			if(Explorer == null){
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}//FIN IF
			
			PlayerHere = true;
			
		}//FIN IF

	}//FIN Name changing method


	
	void OnTriggerExit(Collider Detektor){//Name Changing Method

		if(Detektor.gameObject.tag == "Player"){
			
			PlayerHere = false;

		}//FIN IF

	}//FIN Name changing method
	



	void Start(){//Name Changing Method



		// GetInt returns 0 for a missing key, so the door starts unsolved. When solved, DoorScr
		// and the arrays stay unset, but the Inactive state keeps Update and OnGUI away from them.
		if(PlayerPrefs.GetInt(DoorPref) == 1){

			collider.enabled = false;
			ActionIcon.SetActive(false);
			CurrState = Staters.Inactive;

		}else{

			DoorScr = Door.GetComponent<LabDoorsScr>();
			collider.enabled = true;
			
			CurrState = Staters.Idle;
			
			PassCharArrayer = Password.ToCharArray();
			// The display buffer matches the password length. A space marks an empty slot once
			// ClearDispChars has run.
			DispCharArrayer = new char[PassCharArrayer.Length];

		}//FIN IF



		
	}//FIN Name changing method
	



	void Update(){//Name Changing Method

		UberM();

	}//FIN Update

	void OnGUI () {//Name Changing Method
		
		//START OF MATRIX CODE


		if(CurrState == Staters.Using){

			Matrixter = Trackingtong.ScreenMatrixAdjuster(Matrixter);
			
			GUI.depth = GuiLayer;//for Gui layerings.
			GUI.matrix = Matrix4x4.identity;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),ConsoleSkin.GetStyle("Filter").normal.background);
			
			GUI.matrix = Matrixter;
			GUI.Label(HeaderRect,"Password Locked",Letters2);
			GUI.Label(LowerRect,"Use your Keyboard",Letters3);
			DrawLettersM();
			
		}//FIN IF

		//END OF MATRIX CODE
		
	}//FIN method
	




	//PRIVATE VOID METHODS START
	void UberM(){

		switch(CurrState){
		case(Staters.Idle):
			Trackingtong.ActionIconEnabler(ActionIcon,PlayerHere);
			IdleM();break;
		case(Staters.Using):
			Trackingtong.ActionIconEnabler(ActionIcon,false);
			LineBlinkerM();
			INputterM();break;
		}//FIN SWITCH

	}//FIN M



	void INputterM(){

		bool InputDone = false;

		// Each frame fills at most the first empty slot. Since a space means empty, typing a space
		// enters nothing.
		for(int Spot = 0;Spot < DispCharArrayer.Length;Spot++){

			if(DispCharArrayer[Spot] == " ".ToCharArray()[0] && InputDone == false){
				InputDone = true;



				char TempInput = new char();
				TempInput = " ".ToCharArray()[0];

				// Return and Backspace also appear in inputString, so no character is taken while
				// either is held. When several characters arrive in one frame, only the first is
				// kept.
				if(!Input.GetKey(KeyCode.Return) && !Input.GetKey(KeyCode.Backspace)){
					foreach(char Letterer in Input.inputString){
						TempInput = Input.inputString.ToCharArray()[0];
					}//FIN FOREACH
				}//FIN IF



				if(TempInput != " ".ToCharArray()[0]){

					DispCharArrayer[Spot] = TempInput;

					break;
				}//FIN IF

			}//FIN IF
		}//FIN FORA LOOP

		// Backspace clears the rightmost filled slot; with nothing typed, it closes the console
		// instead.
		if(Input.GetKeyDown(KeyCode.Backspace)){

			if(DispCharArrayer[0] != " ".ToCharArray()[0]){

				for(int Spot = 1;Spot <= DispCharArrayer.Length;Spot++){
					
					if(DispCharArrayer[DispCharArrayer.Length - Spot] != " ".ToCharArray()[0]){

						DispCharArrayer[DispCharArrayer.Length - Spot] = " ".ToCharArray()[0];

						break;
					}//FIN IF
				}//FIN FOR LOOP

			}else{

				ExitPressM();

			}//FIN IFELSE


		}//FIN IF


		if(Input.GetButtonDown("joystick button 2")){

			ExitPressM();
			
		}//FIN IF


		if(Input.GetKeyDown(KeyCode.Return)){
			
			// Return before every slot is filled counts as a wrong entry and closes the console.
			if(DispCharArrayer[DispCharArrayer.Length - 1] != " ".ToCharArray()[0]){
				
				for(int Spot = 0;Spot < DispCharArrayer.Length;Spot++){
					
					// Compares character by character, case-sensitive; the first mismatch rejects
					// the entry.
					if(DispCharArrayer[Spot] != PassCharArrayer[Spot]){
						
						WrongPassEnterM();
						
						break;
					}//FIN IF
					
					// Reached only when every earlier slot matched.
					if(Spot == DispCharArrayer.Length - 1){
						
						CorrectPassEnter();
						
					}//FIN IF
				}//FIN FOR LOOP
				
			}else{
				WrongPassEnterM();
			}//FIN IF
			
		}//FIN IF
	}//FIN M



	void CorrectPassEnter(){

		// Saved so Start skips the console on later loads.
		PlayerPrefs.SetInt(DoorPref,1);

		DoorScr.CurrDoorState = LabDoorsScr.DoorStaters.StandBy;

		Trackingtong.MakeAnimPlay(Door.GetComponent<tk2dSpriteAnimator>(),DoorScr.Anims[0].Text);

		Door.collider.enabled = true;

		collider.enabled = false;

		Explorer.Over_State = Explore_Movement.Player_States.Exploring;

		if(EnableOnUnlock.Length > 0){

			Trackingtong.ObjectCheckEnabler(EnableOnUnlock);

		}//FIN IF

		CurrState = Staters.Inactive;

	}//FIN M



	void WrongPassEnterM(){

		Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		CurrState = Staters.Idle;

	}//FIN M

	

	void ExitPressM(){
		
		Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		CurrState = Staters.Idle;
		
	}//FIN M

	
	void LineBlinkerM(){
		
		if(Time.time > TargetTime){
			Titiler = !Titiler;
			// The cursor toggles every 0.6 s.
			TargetTime = Time.time + BlinkTime;
		}//FIN IF
		
	}//FIN M



	void DrawLettersM(){
		bool MadeALine = false;
		for(int Spotter = 0; Spotter < PassCharArrayer.Length; Spotter++){
			
			GUI.Label(Rects[Spotter],DispCharArrayer[Spotter].ToString(),Letters);
			// Password positions that hold a space get no underline.
			if(PassCharArrayer[Spotter] != " ".ToCharArray()[0]){
				// The first empty slot gets the blinking cursor; every later position gets a
				// steady underline.
				if(MadeALine == false){
					if(DispCharArrayer[Spotter] == " ".ToCharArray()[0]){
						if(Titiler == true){
							GUI.Label(new Rect(Rects[Spotter].x,Rects[Spotter].y - OffsetY,0,0),"_",Letters);
						}else{

						}//FIN IF
						
						MadeALine = true;
					}else{

					}//FIN IF
				}else{
					GUI.Label(new Rect(Rects[Spotter].x,Rects[Spotter].y - OffsetY,0,0),"_",Letters);
				}//FIN IF
				
			}//FIN IF
		}//FIN FOR LOOP

		
	}//FIN METHOD


	void IdleM(){
		if(PlayerHere == true){
			
			// The console opens only while the player is exploring and grounded.
			if(Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded){
				
				switch(Explorer.CurrentInput){
				case(Explore_Movement.InputType.MouseAndKey):
					if(Input.GetKeyDown(KeyCode.Return)){
						EnterPressM();
					}break;
				case(Explore_Movement.InputType.PcController):
					if(Input.GetButtonDown("joystick button 2")){
						EnterPressM();
					}break;
				}//FIN SWITCH
				
			}//FIN IF
			
		}//FIN IF
	}//FIN M



	void EnterPressM(){

		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		
		GameObject CameraObjt = GameObject.FindGameObjectWithTag("MainCamera");
		
		// Turns off the recording overlay on the main camera, if there is one, while the console
		// is open.
		if(CameraObjt != null && CameraObjt.GetComponent<FactoryCameraRecScr>()){
			CameraObjt.GetComponent<FactoryCameraRecScr>().enabled = false;
		}//FIN IF
		
		// Every opening starts with an empty buffer.
		ClearDispChars();



		CurrState = Staters.Using;
	}//FIN M



	void ClearDispChars(){
		for(int Spotter = 0;Spotter < DispCharArrayer.Length;Spotter++){
			DispCharArrayer[Spotter] = " ".ToCharArray()[0];
		}//FIN FORA LOOP
	}//FIN M
	//PRIVATE VOID METHODS END
}//FIN CLASS
