/*
 * Runs the pause menu while the component is enabled. Update reads the arrow keys, Backspace,
 * Return and joystick buttons to switch between the two options. It plays a sound through the
 * Explore_Movement's AuSource2, then either resumes or loads the "Main Menu" level. OnGUI draws
 * both labels, a cursor arrow left of the chosen one and the helper entry matching the selection.
 * OnEnable turns on the MenuBlackScreenScript on the same object and resets to Selecting and
 * Resume, and ResumeM undoes all of it. Update refreshes Matrixt before its early return, so OnGUI
 * gets a current matrix even after Quit.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseMenuScript : MonoBehaviour {
	
	///  Enabled by Explore_Movement when the pause key is pressed (Over_State is Paused then).
	///  Resume gives back the state the player had before the pause, Quit goes to the Main Menu.
	
	public enum OverPauseMenuStates {
		/// <summary>
		/// Selecting accepts input; Leaving makes Update return early after Quit, so later key
		/// presses do nothing while the level loads.
		/// </summary>
		Selecting,
		Leaving,
	}
	public OverPauseMenuStates PauseState;
	public enum StartMenuOptions {
		Resume,
		Quit,
	}
	public StartMenuOptions MenuSelection;
	
	public int GuiDepth;
	public GUIStyle LettersStyle;
	public Rect ResumeRect;
	public Rect QuitRect;
	public Texture2D CursorArrow;
	public Vector2 CursorSize;
	public GUIStyle HelpStyler;
	public float LinesDiff;
	public List<PauseGUiBuilderScr> Helpers = new List<PauseGUiBuilderScr>();
	
	public AudioClip Selectioner;
	public AudioClip Accept;
	public AudioClip Back;
	
	Explore_Movement Explorer;
	Matrix4x4 Matrixt;
	PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	void OnEnable () {
		Explorer = GetComponent<Explore_Movement>();
		GetComponent<MenuBlackScreenScript>().enabled = true;
		PauseState = OverPauseMenuStates.Selecting;
		MenuSelection = StartMenuOptions.Resume;
	}
	
	void Update () {
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		if(PauseState != OverPauseMenuStates.Selecting){
			return;
		}
		if(Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.DownArrow)){
			// With only two options, either arrow key flips the selection, so Up and Down act the
			// same.
			MenuSelection = (MenuSelection == StartMenuOptions.Resume) ? StartMenuOptions.Quit : StartMenuOptions.Resume;
			PlayM(Selectioner);
		}
		// Back resumes whatever is selected, and it is checked before Return, so a frame with both
		// pressed resumes.
		if(Input.GetKeyDown(KeyCode.Backspace) || Input.GetButtonDown("joystick button 1")){
			PlayM(Back);
			ResumeM();
		}else if(Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("joystick button 0")){
			PlayM(Accept);
			if(MenuSelection == StartMenuOptions.Resume){
				ResumeM();
			}else{
				PauseState = OverPauseMenuStates.Leaving;
				Application.LoadLevel("Main Menu");
			}
		}
	}
	
	void OnGUI () {
		GUI.depth = GuiDepth;
		GUI.matrix = Matrixt;
		GUI.Label(ResumeRect, "Resume", LettersStyle);
		GUI.Label(QuitRect, "Quit", LettersStyle);
		Rect Selected = (MenuSelection == StartMenuOptions.Resume) ? ResumeRect : QuitRect;
		if(CursorArrow != null){
			GUI.DrawTexture(new Rect(Selected.x - CursorSize.x, Selected.y, CursorSize.x, CursorSize.y), CursorArrow);
		}
		// The enum value is the index into Helpers: Resume is 0 and Quit is 1. A shorter list just
		// draws no helper.
		int Helped = (int)MenuSelection;
		if(Helped < Helpers.Count){
			PauseGUiBuilderScr Helper = Helpers[Helped];
			if(Helper.DrawIcon != null){
				GUI.DrawTexture(Helper.IconRect, Helper.DrawIcon);
			}
			for(int i = 0; Helper.Lines != null && i < Helper.Lines.Length; i++){
				// The lines are centred on LinesBaseRect.y. With 3 lines and LinesDiff 20 the
				// offsets are -20, 0 and 20; with 2 lines they are -10 and 10.
				float LineY = Helper.LinesBaseRect.y + LinesDiff * (i - (Helper.Lines.Length - 1) / 2f);
				GUI.Label(new Rect(Helper.LinesBaseRect.x, LineY, 0, 0), Helper.Lines[i], HelpStyler);
			}
		}
	}
	
	void ResumeM () {
		Explorer.Over_State = Explorer.PrevState;
		PauseState = OverPauseMenuStates.Selecting;
		MenuSelection = StartMenuOptions.Resume;
		GetComponent<MenuBlackScreenScript>().enabled = false;
		// Disabling comes last and stops Update and OnGUI until the component is enabled again,
		// when OnEnable sets everything up afresh.
		enabled = false;
	}
	
	void PlayM (AudioClip Clip) {
		// A missing clip or audio source just skips the sound.
		if(Clip != null && Explorer.AuSource2 != null){
			Explorer.AuSource2.PlayOneShot(Clip);
		}
	}
}
