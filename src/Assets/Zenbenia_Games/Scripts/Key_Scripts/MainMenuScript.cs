/*
 * Drives the main menu from the logo's state. Start stores the current file pref and, one frame
 * later, starts the logo. Update turns Return at StartPressHolding into the transition, then in
 * MenuHolding alone handles choosing a file, typing a name, going back, loading, starting a new
 * game and deleting through GamePlayerPrefList. A file counts as saved when its "File<n>SaveScene"
 * pref is not empty. OnGUI draws the three file labels and the cursor in MenuHolding, using the
 * Matrixt that Update refreshes.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour
{
	///  The "Menu Manager" of the Main Menu: Return at the logo brings the three save files, Up/Down choose one
	///  (CurrentFilePref), an empty file takes a name and starts a new game, a saved one loads with Return or goes with Delete.
	
	public string NameInput;
	public GamePlayerPrefList DataManager;
	public MainMenuLogoScr Logo;
	public int CurrFile = 1;
	
	public int GuiDepth;
	public GUIStyle LettersStyle;
	public Rect[] FileRects = new Rect[3];
	public string EmptyFileLabel = "Empty File";
	public Texture2D CursorArrow;
	public Vector2 CursorSize;
	
	Matrix4x4 Matrixt;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	IEnumerator Start () {
		PlayerPrefs.SetInt("CurrentFilePref", CurrFile);
		//the logo's own Start puts it back to Inactive
		yield return null;
		Logo.StartMeM();
	}
	
	void Update () {
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		if(Logo.CurrState == MainMenuLogoScr.Staters.StartPressHolding && (Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0"))){
			Logo.CurrState = MainMenuLogoScr.Staters.TrasitioningToMenu;
		}
		if(Logo.CurrState != MainMenuLogoScr.Staters.MenuHolding){
			return;
		}
		if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow)){
			// Cycles through files 1 to 3. Up (+1) goes from 1 to (1+1)%3+1 = 3, then 3 to 2, then
			// 2 to 1. Down (+3) goes 1 to 2, 2 to 3 and 3 to 1. If both keys are pressed in one
			// frame, Up wins.
			CurrFile = (CurrFile + (Input.GetKeyDown(KeyCode.UpArrow) ? 1 : 3)) % 3 + 1;
			PlayerPrefs.SetInt("CurrentFilePref", CurrFile);
		}
		bool Saved = PlayerPrefs.GetString("File" + CurrFile + "SaveScene") != string.Empty;
		// Letters go only into an unsaved file, and never on frames where Return or Backspace is
		// held, so those keys add no characters. Control characters are dropped.
		if(!Saved && !Input.GetKey(KeyCode.Return) && !Input.GetKey(KeyCode.Backspace)){
			foreach(char Letterer in Input.inputString){
				if(!char.IsControl(Letterer)){
					NameInput += Letterer;
				}
			}
		}
		if(Input.GetKeyDown(KeyCode.Backspace) || Input.GetButtonDown("joystick button 1")){
			// Backspace removes the last letter while there is one. On a saved file, or when there
			// is nothing to remove, it goes back to the logo.
			if(!Saved && NameInput.Length > 0){
				NameInput = NameInput.Substring(0, NameInput.Length - 1);
			}else{
				Logo.CurrState = MainMenuLogoScr.Staters.TrasitioningToLogo;
			}
		}else if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0")){
			// Return on an unsaved file with no name typed does nothing.
			if(Saved){
				Logo.CurrState = MainMenuLogoScr.Staters.Faded;
				DataManager.LoadGameFunction();
			}else if(NameInput.Length > 0){
				Logo.CurrState = MainMenuLogoScr.Staters.Faded;
				DataManager.NewGamePrefSetter();
			}
		}else if(Saved && Input.GetKeyDown(KeyCode.Delete)){
			DataManager.FileDeleteFunction();
		}
	}
	
	void OnGUI () {
		if(Logo.CurrState != MainMenuLogoScr.Staters.MenuHolding){
			return;
		}
		GUI.depth = GuiDepth;
		GUI.matrix = Matrixt;
		for(int i = 1; i <= FileRects.Length; i++){
			// A saved file shows its stored name, the chosen unsaved file shows the name being
			// typed, and the rest show EmptyFileLabel.
			string Filer = PlayerPrefs.GetString("File" + i + "SaveScene") != string.Empty ? PlayerPrefs.GetString("FileName" + i) : (i == CurrFile && NameInput.Length > 0 ? NameInput : EmptyFileLabel);
			GUI.Label(FileRects[i - 1], Filer, LettersStyle);
		}
		if(CursorArrow != null){
			// CurrFile runs from 1, while the rects are indexed from 0.
			Rect Selected = FileRects[CurrFile - 1];
			GUI.DrawTexture(new Rect(Selected.x - CursorSize.x, Selected.y, CursorSize.x, CursorSize.y), CursorArrow);
		}
	}
}
