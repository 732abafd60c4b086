/*
 * Runs the game-over menu on the player object. When the component is enabled, it freezes the
 * player, spawns a pooled object at the player's position and chooses the first highlighted option
 * from the ActiveCheckpoint pref. Update rebuilds a GUI scale matrix and passes input to the
 * handler for the current state. OnGUI reads that matrix and draws labels, a cursor arrow and a
 * help panel for the same state. Accepting Continue or Load switches to Loading, which stops input
 * and drawing, and starts a delayed call into GamePlayerPrefList on PlayerDataManager. Confirming
 * Yes on the quit prompt loads the "Main Menu" scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class GameOverPlayerScript : MonoBehaviour {
	/// <summary>
	/// Component that OnEnable pools and spawns at the player's position when the menu opens.
	/// </summary>
	public Component Elizabetha;
	public int GuiDepth;
	public Texture2D GameOverIcon;
	public Texture2D CursorArrow;
	public float CursorSizeX;
	public float CursorSizeY;
	/// <summary>
	/// CursorY1 to CursorY3 place the arrow in the three-option layout (Continue, Quit, Load),
	/// CursorY4 and CursorY5 in the two-option layout (Quit, Load), and CursorY6 and CursorY7 in
	/// the quit prompt (No, Yes).
	/// </summary>
	public float CursorY1;
	public float CursorY2;
	public float CursorY3;
	public float CursorY4;
	public float CursorY5;
	public float CursorY6;
	public float CursorY7;
	/// <summary>
	/// X values ending in 2 belong to the two-option layout that is drawn when there is no active
	/// checkpoint.
	/// </summary>
	public float CursorContinueX;
	public float CursorQuitX;
	public float CursorLoadX;
	public float CursorQuitX2;
	public float CursorLoadX2;
	public float CursorYesX;
	public float CursorNoX;
	public float ContinueX;
	public float ContinueY;
	public float LoadX;
	public float LoadY;
	public float QuitX;
	public float QuitY;
	/// <summary>
	/// Label positions for the two-option layout; the fields without a suffix serve the
	/// three-option layout.
	/// </summary>
	public float LoadX2;
	public float LoadY2;
	public float QuitX2;
	public float QuitY2;
	public float NoY;
	public float YesY;
	public float NoX;
	public float YesX;
	public AudioSource AuSource;
	AudioClip SelectSound;
	AudioClip AcceptSound;
	AudioClip BackSound;
	GUIStyle LettersStyle;
	/// <summary>
	/// Vertical gap between help lines; DrawHelpersM spaces two or three lines around the base y
	/// with it.
	/// </summary>
	public float LinesDiff;
	public GUIStyle HelpStyler;
	/// <summary>
	/// Indexed 0 for Continue, 1 for Quit and 2 for Load, so the list needs at least three entries.
	/// </summary>
	public List<PauseGUiBuilderScr> Helpers = new List<PauseGUiBuilderScr>();
	public GameOverSelectState CurrGameOverState;
	public AtOverStates CurrOverGameSelect;
	public AtQuitStates CurrQuitGameSelect = AtQuitStates.No;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	int ScrWid;
	int ScreHei;
	/// <summary>
	/// Written in Update and read in OnGUI, so GUI coordinates stay in the 1024x768 reference
	/// space.
	/// </summary>
	Matrix4x4 matrix;
	/// <summary>
	/// Latch that lets a held stick move the cursor only once; it clears when the Y axis returns
	/// inside (-0.5, 0.5).
	/// </summary>
	bool LimitedStick;
	/// <summary>
	/// Set when the quit prompt opens and cleared on a release of Return or joystick button 0, so
	/// the prompt's joystick confirm needs a fresh press.
	/// </summary>
	bool LimitedButton;
	public GameObject PlayerDataManager;

	void OnEnable () {
		// Stops movement and physics so the player stays in place while the menu is shown.
		GetComponent<Explore_Movement>().enabled = false;
		rigidbody.velocity = Vector3.zero;
		rigidbody.constraints = RigidbodyConstraints.FreezeAll;
		GetComponent<CapsuleCollider>().enabled = false;
		// The pool is created before Spawn is called on it.
		ObjectPool.CreatePool(	Elizabetha);
		ObjectPool.Spawn(	Elizabetha,	transform.position);
		GetComponent<MenuBlackScreenScript>().enabled = true;
		// Text style and sounds come from PauseMenuScript, so that component must be on the same
		// object.
		LettersStyle =	GetComponent<PauseMenuScript>().LettersStyle;
		CurrGameOverState = GameOverSelectState.AtOver;
		// With a checkpoint, three options are shown and the cursor starts on Continue; without
		// one, only Load and Quit are shown and it starts on Load.
		if(PlayerPrefs.GetInt("ActiveCheckpoint") >0){
			CurrOverGameSelect = AtOverStates.Continue;
		}else{
			CurrOverGameSelect = AtOverStates.Load;
		}
		CurrQuitGameSelect = AtQuitStates.No;
		SelectSound =	GetComponent<PauseMenuScript>().Selectioner;
		AcceptSound =	GetComponent<PauseMenuScript>().Accept;
		BackSound =	GetComponent<PauseMenuScript>().Back;
		// Activated here so the load coroutines can reach GamePlayerPrefList on it later.
		PlayerDataManager.SetActive(true);
		Explore_Movement.InputType Check = Explore_Movement.InputType.MouseAndKey;
		// Check starts as MouseAndKey and is passed by ref to CheckIfControllerConnectedM.
		Trackingtong.CheckIfControllerConnectedM( ref Check);
		if(Check == Explore_Movement.InputType.PcController)
			{
			}
	}
	void Update(){
		ScrWid = Screen.width;
		ScreHei = Screen.height;
		float scaleratio = 768.0f;
		float scaleratio2  = 1024.0f;
		// Screen size is divided by float references. For example, 1920x1080 gives scale x 1.875
		// and y 1.40625.
		matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3((Screen.width / scaleratio2), (Screen.height / scaleratio), 1));  
		switch(CurrGameOverState){
		case GameOverSelectState.AtOver:
			AtGameOverSelectFunction();
			break;
		case GameOverSelectState.AtQuit:
			AtQuitSelectOption();
			break;
		case GameOverSelectState.Loading:
			break;
		}
	}
	void OnGUI(){
		// In Unity immediate-mode GUI, a lower depth value draws on top of higher ones.
		GUI.depth = GuiDepth;
		GUI.matrix = matrix;
		switch(CurrGameOverState)
		{
		case GameOverSelectState.Loading:
			break;
		case GameOverSelectState.AtOver:
			// The pref is re-read every frame, the same test AtGameOverSelectFunction uses, so the
			// drawing and the input handling agree on the layout.
			if(PlayerPrefs.GetInt("ActiveCheckpoint") >0){
				GUI.Label(new Rect(ContinueX, ContinueY,1,1), "Continue", LettersStyle);
				GUI.Label(new Rect(LoadX, LoadY,1,1), "Load", LettersStyle);
				GUI.Label(new Rect(QuitX, QuitY,1,1), "Quit?", LettersStyle);
				switch(CurrOverGameSelect)
				{
				case AtOverStates.Continue:
					GUI.DrawTexture(new Rect(CursorContinueX, CursorY1, CursorSizeX, CursorSizeY ), CursorArrow );
					DrawHelpersM(0);
					break;
				case AtOverStates.Quit:
					GUI.DrawTexture(new Rect(CursorQuitX, CursorY2, CursorSizeX, CursorSizeY ), CursorArrow );
					DrawHelpersM(1);
					break;
				case AtOverStates.Load:
					GUI.DrawTexture(new Rect(CursorLoadX, CursorY3, CursorSizeX, CursorSizeY ), CursorArrow );
					DrawHelpersM(2);
					break;
				}
			}else{
				GUI.Label(new Rect(LoadX2, LoadY2,1,1), "Load", LettersStyle);
				GUI.Label(new Rect(QuitX2, QuitY2,1,1), "Quit?", LettersStyle);
				// This layout has no Continue case, so no arrow is drawn if the selection is
				// Continue.
				switch(CurrOverGameSelect)
				{
				case AtOverStates.Quit:
					GUI.DrawTexture(new Rect(CursorQuitX2, CursorY4, CursorSizeX, CursorSizeY ), CursorArrow );
					DrawHelpersM(1);
					break;
				case AtOverStates.Load:
					GUI.DrawTexture(new Rect(CursorLoadX2, CursorY5, CursorSizeX, CursorSizeY ), CursorArrow );
					DrawHelpersM(2);
					break;
				}
			}
			break;
		case GameOverSelectState.AtQuit:
			GUI.Label(new Rect(NoX, NoY,1,1), "No", LettersStyle);
			GUI.Label(new Rect(YesX, YesY,1,1), "Yes", LettersStyle);
			switch(CurrQuitGameSelect)
			{
			case AtQuitStates.No:
				GUI.DrawTexture(new Rect(CursorNoX, CursorY6, CursorSizeX, CursorSizeY ), CursorArrow );
				break;
			case AtQuitStates.Yes:
				GUI.DrawTexture(new Rect(CursorYesX, CursorY7, CursorSizeX, CursorSizeY ), CursorArrow );
				break;
			}
			break;
		}
	}
	/// <summary>
	/// Draws the helper's icon, then zero to three text lines centered on LinesBaseRect.y. For
	/// example, with base y 300 and LinesDiff 20, two lines go at 290 and 310 and three lines at
	/// 280, 300 and 320. With more than three lines, only the icon is drawn.
	/// </summary>
	void DrawHelpersM(int WhichWitch){
		GUI.DrawTexture(Helpers[WhichWitch].IconRect ,Helpers[WhichWitch].DrawIcon);
		switch(Helpers[WhichWitch].Lines.Length)
		{
		case 0:
			break;
		case 1:
			GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x, Helpers[WhichWitch].LinesBaseRect.y  , 0 , 0 ) , Helpers[WhichWitch].Lines[0] , HelpStyler);
			break;
		case 2:
			GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x, Helpers[WhichWitch].LinesBaseRect.y-LinesDiff/2 , 0 , 0 ) , Helpers[WhichWitch].Lines[0] , HelpStyler);
			GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x, Helpers[WhichWitch].LinesBaseRect.y + LinesDiff/2, 0 , 0 ) , Helpers[WhichWitch].Lines[1] , HelpStyler);
			break;
		case 3:
			GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x, Helpers[WhichWitch].LinesBaseRect.y-LinesDiff , 0 , 0 ) , Helpers[WhichWitch].Lines[0] , HelpStyler);
			GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x, Helpers[WhichWitch].LinesBaseRect.y , 0 , 0 ) , Helpers[WhichWitch].Lines[1] , HelpStyler);
			GUI.Label(new Rect(Helpers[WhichWitch].LinesBaseRect.x, Helpers[WhichWitch].LinesBaseRect.y + LinesDiff , 0 , 0 ) , Helpers[WhichWitch].Lines[2] , HelpStyler);
			break;
			
		}
	}
	
	/// <summary>
	/// Options on the main game-over screen.
	/// </summary>
	public enum AtOverStates {
		Continue,
		Load,
		Quit,
	}
	public enum AtQuitStates {
		Yes,
		No,
	}
	/// <summary>
	/// Top-level menu state; Loading disables both input and drawing.
	/// </summary>
	public enum GameOverSelectState {
		AtOver,
		AtQuit,
		Loading,
	}
	/// <summary>
	/// Waits 0.8 seconds, then builds the key from the current file slot. For slot 2 the key is
	/// "File2SaveScene". A non-empty saved scene leads to a quick load; an empty string, which
	/// GetString also returns for a missing key, leads to new-game prefs.
	/// </summary>
	IEnumerator WaitToLoad(){
		yield return new WaitForSeconds(0.8f);
		
		if(PlayerPrefs.GetString("File" + PlayerPrefs.GetInt("CurrentFilePref") + "SaveScene") !=  string.Empty){
			PlayerDataManager.GetComponent<GamePlayerPrefList>().QuickLoadGameFunction();
		}else{
			PlayerDataManager.GetComponent<GamePlayerPrefList>().NewGamePrefSetter();
		}
	}
	/// <summary>
	/// Waits 0.8 seconds, then loads from the checkpoint.
	/// </summary>
	IEnumerator WaitToCheck(){
		yield return new WaitForSeconds(0.8f);
		PlayerDataManager.GetComponent<GamePlayerPrefList>().CheckpointLoadFunction();
	}
	
	/// <summary>
	/// With a checkpoint, Up cycles Continue→Quit→Load→Continue and Down cycles
	/// Continue→Load→Quit→Continue. Without one, both directions toggle between Load and Quit.
	/// </summary>
	void AtGameOverSelectFunction(){
		if(PlayerPrefs.GetInt("ActiveCheckpoint") >0){
			switch(CurrOverGameSelect){
			case AtOverStates.Continue:
				// Arrow keys share the stick latch, so they are ignored while the stick is held
				// past 0.5. After one move in a frame, the other direction is skipped.
				if( Input.GetAxis("Y axis") < 0.5f && Input.GetAxis("Y axis") > -0.5f ) { LimitedStick = false; }
				if (Input.GetAxis("Y axis") >= 0.5f ||  Input.GetKeyDown(KeyCode.UpArrow)) {
					if(!LimitedStick){
						CurrOverGameSelect = AtOverStates.Quit;
						AuSource.PlayOneShot(SelectSound);
						LimitedStick = true;
					}
				}
				if (Input.GetAxis("Y axis") <= -0.5f ||  Input.GetKeyDown(KeyCode.DownArrow)) {
					if(!LimitedStick){
						CurrOverGameSelect = AtOverStates.Load;
						AuSource.PlayOneShot(SelectSound);
						LimitedStick = true;
					}
				}
				// Loading is set first so later frames stop reading menu input while WaitToCheck
				// waits.
				if((Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0")) ){
					CurrGameOverState = GameOverSelectState.Loading;
					AuSource.PlayOneShot(AcceptSound);
					StartCoroutine(WaitToCheck());
				}
				if((Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 0")) ){
					LimitedButton = false;
				}
				break;
			case AtOverStates.Load:
				if( Input.GetAxis("Y axis") < 0.5f && Input.GetAxis("Y axis") > -0.5f ) { LimitedStick = false; }
				if (Input.GetAxis("Y axis") >= 0.5f ||  Input.GetKeyDown(KeyCode.UpArrow)) {
					if(!LimitedStick){
						CurrOverGameSelect = AtOverStates.Continue;
						AuSource.PlayOneShot(SelectSound);
						LimitedStick = true;
					}
				}
				if (Input.GetAxis("Y axis") <= -0.5f ||  Input.GetKeyDown(KeyCode.DownArrow)) {
					if(!LimitedStick){
						CurrOverGameSelect = AtOverStates.Quit;
						AuSource.PlayOneShot(SelectSound);
						LimitedStick = true;
					}
				}
				// Load goes through WaitToLoad, which chooses between a quick load and new-game
				// prefs.
				if((Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0")) ){
					CurrGameOverState = GameOverSelectState.Loading;
					AuSource.PlayOneShot(AcceptSound);
					StartCoroutine(WaitToLoad());
				}
				if((Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 0")) ){
					LimitedButton = false;
				}
				break;
			case AtOverStates.Quit:
				if( Input.GetAxis("Y axis") < 0.5f && Input.GetAxis("Y axis") > -0.5f ) { LimitedStick = false; }
				if (Input.GetAxis("Y axis") >= 0.5f ||  Input.GetKeyDown(KeyCode.UpArrow)) {
					if(!LimitedStick){
						CurrOverGameSelect = AtOverStates.Load;
						AuSource.PlayOneShot(SelectSound);
						LimitedStick = true;
					}
				}
				if (Input.GetAxis("Y axis") <= -0.5f ||  Input.GetKeyDown(KeyCode.DownArrow)) {
					if(!LimitedStick){
						CurrOverGameSelect = AtOverStates.Continue;
						AuSource.PlayOneShot(SelectSound);
						LimitedStick = true;
					}
				}
				// Opens the Yes/No prompt with LimitedButton set, so the joystick confirm there
				// waits for a button release.
				if((Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0")) ){
					AuSource.PlayOneShot(AcceptSound);
					CurrGameOverState = GameOverSelectState.AtQuit;
					LimitedButton = true;
				}
				if((Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 0")) ){
					LimitedButton = false;
				}
				break;
			}
		}else{
			switch(CurrOverGameSelect){
			case AtOverStates.Load:
				if( Input.GetAxis("Y axis") < 0.5f && Input.GetAxis("Y axis") > -0.5f ) { LimitedStick = false; }
				if (Input.GetAxis("Y axis") >= 0.5f ||  Input.GetKeyDown(KeyCode.UpArrow)) {
					if(!LimitedStick){
						CurrOverGameSelect = AtOverStates.Quit;
						AuSource.PlayOneShot(SelectSound);
						LimitedStick = true;
					}
				}
				if (Input.GetAxis("Y axis") <= -0.5f ||  Input.GetKeyDown(KeyCode.DownArrow)) {
					if(!LimitedStick){
						CurrOverGameSelect = AtOverStates.Quit;
						AuSource.PlayOneShot(SelectSound);
						LimitedStick = true;
					}
				}
				if((Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0")) ){
					CurrGameOverState = GameOverSelectState.Loading;
					AuSource.PlayOneShot(AcceptSound);
					StartCoroutine(WaitToLoad());
				}
				if((Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 0")) ){
					LimitedButton = false;
				}
				break;
			case AtOverStates.Quit:
				if( Input.GetAxis("Y axis") < 0.5f && Input.GetAxis("Y axis") > -0.5f ) { LimitedStick = false; }
				if (Input.GetAxis("Y axis") >= 0.5f ||  Input.GetKeyDown(KeyCode.UpArrow)) {
					if(!LimitedStick){
						CurrOverGameSelect = AtOverStates.Load;
						AuSource.PlayOneShot(SelectSound);
						LimitedStick = true;
					}
				}
				if (Input.GetAxis("Y axis") <= -0.5f ||  Input.GetKeyDown(KeyCode.DownArrow)) {
					if(!LimitedStick){
						CurrOverGameSelect = AtOverStates.Load;
						AuSource.PlayOneShot(SelectSound);
						LimitedStick = true;
					}
				}
				if((Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0")) ){
					AuSource.PlayOneShot(AcceptSound);
					CurrGameOverState = GameOverSelectState.AtQuit;
					LimitedButton = true;
				}
				if((Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 0")) ){
					LimitedButton = false;
				}
				break;
			}
		}
	}
	/// <summary>
	/// Yes/No prompt: Up and Down toggle the choice, and Backspace or joystick button 1 returns to
	/// the game-over screen with No reset.
	/// </summary>
	void AtQuitSelectOption(){
	
		switch (CurrQuitGameSelect){
		case AtQuitStates.No:
			if( Input.GetAxis("Y axis") < 0.5f && Input.GetAxis("Y axis") > -0.5f ) { LimitedStick = false; }
			if((Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 0"))){
				LimitedButton = false;
			}
			if((Input.GetKeyDown(KeyCode.Backspace) ||  Input.GetButtonDown("joystick button 1"))){
				AuSource.PlayOneShot(BackSound);
				CurrQuitGameSelect = AtQuitStates.No;
				CurrGameOverState = GameOverSelectState.AtOver;
			}
			if (Input.GetAxis("Y axis") >= 0.5f ||  Input.GetKeyDown(KeyCode.UpArrow)) {
				if(!LimitedStick){
					CurrQuitGameSelect = AtQuitStates.Yes;
					AuSource.PlayOneShot(SelectSound);
					LimitedStick = true;
				}
			}
			if (Input.GetAxis("Y axis") <= -0.5f ||  Input.GetKeyDown(KeyCode.DownArrow)) {
				if(!LimitedStick){
					CurrQuitGameSelect = AtQuitStates.Yes;
					AuSource.PlayOneShot(SelectSound);
					LimitedStick = true;
				}
			}
			// Return confirms at once, but joystick button 0 counts only after LimitedButton has
			// cleared. Confirming No returns to the game-over screen.
			if(Input.GetKeyDown(KeyCode.Return) || (Input.GetButtonDown("joystick button 0") && !LimitedButton)){
				AuSource.PlayOneShot(AcceptSound);
				CurrQuitGameSelect = AtQuitStates.No;
				CurrGameOverState = GameOverSelectState.AtOver;
			}
			
			break;
		case AtQuitStates.Yes:
			if( Input.GetAxis("Y axis") < 0.5f && Input.GetAxis("Y axis") > -0.5f ) { LimitedStick = false; }
			if((Input.GetKeyUp(KeyCode.Return) || Input.GetButtonUp("joystick button 0"))){
				LimitedButton = false;
			}
			if((Input.GetKeyDown(KeyCode.Backspace) ||  Input.GetButtonDown("joystick button 1"))){
				AuSource.PlayOneShot(BackSound);
				CurrQuitGameSelect = AtQuitStates.No;
				CurrGameOverState = GameOverSelectState.AtOver;
			}
			if (Input.GetAxis("Y axis") >= 0.5f ||  Input.GetKeyDown(KeyCode.UpArrow)) {
				if(!LimitedStick){
					CurrQuitGameSelect = AtQuitStates.No;
					AuSource.PlayOneShot(SelectSound);
					LimitedStick = true;
				}
			}
			if (Input.GetAxis("Y axis") <= -0.5f ||  Input.GetKeyDown(KeyCode.DownArrow)) {
				if(!LimitedStick){
					CurrQuitGameSelect = AtQuitStates.No;
					AuSource.PlayOneShot(SelectSound);
					LimitedStick = true;
				}
			}
			if(Input.GetKeyDown(KeyCode.Return) || (Input.GetButtonDown("joystick button 0") && !LimitedButton)){
				AuSource.PlayOneShot(AcceptSound);
				// The scene is loaded by name, so "Main Menu" must be in the build's scene list.
				Application.LoadLevel("Main Menu");
			}
			
			break;
		}
	}
}
