/*
 * Door console where the player must type one or more passwords in sequence to unlock a door.
 * Triggers track whether the player is near and cache its movement script. Start borrows GUI
 * styles from FactoryDoorConsoleScr and either goes Inactive, when the door pref is already 1, or
 * turns Passwords into char arrays. In Idle, Return or joystick button 2 enters Using: INputterM
 * fills DispCharArrayer from typed keys and OnGUI draws the slots with a blinking cursor. Each
 * correct password advances PassCounter; after the last one the door pref is saved and the door
 * set to StandBy. A wrong entry or exit returns to Idle.
 */
using UnityEngine;
using System.Collections.Generic;

public class FactorySecondConsoleScr : MonoBehaviour 
{
	public enum Staters
	{
		Idle,
		Using,
		Inactive,
	}
	public List<RectListBuilder> Rects = new List<RectListBuilder>();
    public GameObject ActionIcon;
	private bool PlayerHere;
	public string DoorPref;
	public GameObject Door;
	private LabDoorsScr DoorScr;
	private GameObject PlayerS;
	private Explore_Movement Explorer;
	public string[] Passwords;
	/// <summary>
	/// One char array per entry of Passwords, in the same order.
	/// </summary>
	private List<char[]> PassCharArrayers = new List<char[]>();
	/// <summary>
	/// Spaces mark empty slots; resized to the current password's length.
	/// </summary>
	public char[] DispCharArrayer;
	private int PassCounter;
	private float BlinkTime = 0.6f;
	public Staters CurrState;
	public int GuiLayer;
	public GUIStyle Letters;
	public float OffsetY;
	public GUISkin ConsoleSkin;
	public GUIStyle Letters2;
	public Rect HeaderRect;
	public GUIStyle Letters3;
	public Rect LowerRect;
	public GUIStyle Letters4;
	public Rect SubRect;
	private float TargetTime;
	private Matrix4x4 Matrixter;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private bool Checked;
	
	private void OnTriggerEnter( Collider Detektor )
	{
        if (Detektor.gameObject.tag == "Player")
        {
            if (Explorer == null)
            {
                PlayerS = Detektor.gameObject;
                Explorer = PlayerS.GetComponent<Explore_Movement>();
            }
			PlayerHere = true;
		}
	}
	private void OnTriggerStay( Collider Detektor )
	{
		// Does the same as OnTriggerEnter on every frame the player stays inside.
		if(Detektor.gameObject.tag == "Player")
		{
			if(Explorer == null)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent<Explore_Movement>();
			}
			PlayerHere = true;
		}
	}
	private void OnTriggerExit ( Collider Detektor )
	{
		if(Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}
	
	// Use this for initialization
	void Start () 
	{
		FactoryDoorConsoleScr ConsoleScr = GetComponent<FactoryDoorConsoleScr>();
		Letters = ConsoleScr.Letters;
		Letters2 = ConsoleScr.Letters2;
		Letters3 = ConsoleScr.Letters3;
		if(PlayerPrefs.GetInt(DoorPref) == 1)
		{
			collider.enabled = false;
            ActionIcon.SetActive(false);
		    CurrState = Staters.Inactive;
		}
		else
		{
			DoorScr = Door.GetComponent<LabDoorsScr>();
			collider.enabled = true;
			CurrState = Staters.Idle;
			for(int i = 0; i < Passwords.Length; ++i)
			{
				// The placeholder array is overwritten right away, so each list entry holds that
				// password's characters.
				PassCharArrayers.Add(new char[Passwords[i].ToCharArray().Length]);
				PassCharArrayers[i] = Passwords[i].ToCharArray();
			}
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		UberM();
	}
	
	void OnGUI ()
	{
		if(CurrState == Staters.Using)
		{
			// The full-screen filter is drawn with the identity matrix so it covers the real
			// screen; the labels use the adjusted matrix.
			Matrixter = Trackingtong.ScreenMatrixAdjuster(Matrixter);
			GUI.depth = GuiLayer;
			GUI.matrix = Matrix4x4.identity;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), ConsoleSkin.GetStyle("Filter").normal.background);
			GUI.matrix = Matrixter;
			GUI.Label(HeaderRect, "Password Locked", Letters2);
			// PassCounter is zero-based, so the first password is shown as number 1.
			GUI.Label(SubRect, "Input Password Number " + (PassCounter+1).ToString(), Letters4);
			GUI.Label(LowerRect,"Use your Keyboard", Letters3);
			DrawLettersM();
		}
	}
	
	private void UberM()
	{
		switch(CurrState)
		{
			case Staters.Idle:
				Trackingtong.ActionIconEnabler(ActionIcon, PlayerHere);
				IdleM();
				break;
			case Staters.Using:
                Trackingtong.ActionIconEnabler(ActionIcon, false);
				LineBlinkerM();
				INputterM();
				break;
		}
	}
	
	private void INputterM()
	{
		bool FillUper = false;
		// Only the first blank slot takes input, so at most one character goes in per frame, the
		// first of Input.inputString. A typed space counts as no input.
		for(int i = 0; i < DispCharArrayer.Length; ++i)
		{
			if(DispCharArrayer[i] == " ".ToCharArray()[0] && !FillUper)
			{
				FillUper = true;
				char CharHandler = new char();
				CharHandler = " ".ToCharArray()[0];
				if(!Input.GetKey(KeyCode.Return) && !Input.GetKey(KeyCode.Backspace))
				{
					foreach(char c in Input.inputString)
					{
						CharHandler = Input.inputString.ToCharArray()[0];
					}
				}
				if(CharHandler != " ".ToCharArray()[0])
				{
					DispCharArrayer[i] = CharHandler;
					break;
				}
			}
		}
		
		//Delete last letter
		if(Input.GetKeyDown(KeyCode.Backspace))
		{
			if(DispCharArrayer[0] != " ".ToCharArray()[0])
			{
				// Scans from the end and blanks the last filled slot; if the first slot is already
				// blank, Backspace leaves the console instead.
				for(int i = 1; i <= DispCharArrayer.Length; ++i)
				{
					if(DispCharArrayer[DispCharArrayer.Length - i] != " ".ToCharArray()[0])
					{
						DispCharArrayer[DispCharArrayer.Length -i] = " ".ToCharArray()[0];
						break;
					}
				}
			}
			else
			{
				ExitPressM();
			}
		}
		
		//Exit out 
		if(Input.GetButtonDown("joystick button 2"))
		{
			ExitPressM();
		}
		
		// Checked stops the check from repeating while Return is held; key-up clears it.
		if(Input.GetKeyDown(KeyCode.Return) && !Checked)
		{
			Checked = true;
			bool IsCorrect = false;
			//first chekc if the numbef of characters is correct
			if(DispCharArrayer[DispCharArrayer.Length-1] != " ".ToCharArray()[0])
			{
				for(int i = 0; i < DispCharArrayer.Length; ++i)
				{
					// First mismatch exits to Idle; for example, typing 1244 against 1234 fails at
					// index 2.
					if(DispCharArrayer[i] != PassCharArrayers[PassCounter][i])
					{
						WrongPassEnterM();
						break;
					}
					else if(i == DispCharArrayer.Length -1)
					{
						IsCorrect = true;
					}
				}
				if(IsCorrect)
				{
					CorrectPassEnter();
				}
			}
			else
			{
				WrongPassEnterM();
			}
		}
		if(Input.GetKeyUp(KeyCode.Return))
		{
			Checked = false;
		}
	}
	
	private void CorrectPassEnter()
	{
		// With three passwords, correct entries at counters 0 and 1 advance; a correct entry at 2
		// unlocks.
		if(PassCounter < PassCharArrayers.Count -1)
		{
			PassCounter +=1;
			DispCharArrayer = new char[PassCharArrayers[PassCounter].Length];
			ClearDispChars();
		}
		else
		{
			PlayerPrefs.SetInt(DoorPref, 1);
			DoorScr.CurrDoorState = LabDoorsScr.DoorStaters.StandBy;
			Trackingtong.MakeAnimPlay(Door.GetComponent<tk2dSpriteAnimator>(), DoorScr.Anims[0].Text);
			Door.collider.enabled = true;
			collider.enabled = false;
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			CurrState = Staters.Inactive;
		}
	}
	
	private void WrongPassEnterM ()
	{
		Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		CurrState = Staters.Idle;
	}
	
	private void ExitPressM ()
	{
		Explorer.Over_State = Explore_Movement.Player_States.Exploring;
		CurrState = Staters.Idle;
	}
	
	private bool Titiler;
	
	/// <summary>
	/// Flips Titiler every 0.6 seconds, which drives the cursor blink in DrawLettersM.
	/// </summary>
	private void LineBlinkerM()
	{
		if(Time.time > TargetTime)
		{
			Titiler = !Titiler;
			TargetTime = Time.time + BlinkTime;
		}
	}
	
	
	
	private void DrawLettersM()
	{
		bool IsBlinking = false;
		// Positions holding a space in the password get no underscore. The first empty slot gets
		// the blinking underscore, and every later position gets a steady one.
		for(int i = 0; i < PassCharArrayers[PassCounter].Length; ++i)
		{
			GUI.Label(Rects[PassCounter].RectsList[i].IndiRects, DispCharArrayer[i].ToString(), Letters);
			if(PassCharArrayers[PassCounter][i] != " ".ToCharArray()[0])
			{
				if(!IsBlinking)
				{
					if(DispCharArrayer[i] == " ".ToCharArray()[0])
					{
						if(Titiler)
						{
							GUI.Label(new Rect(Rects[PassCounter].RectsList[i].IndiRects.x, Rects[PassCounter].RectsList[i].IndiRects.y - OffsetY, 0, 0), "_", Letters);
						}
						else
						{
						}
						IsBlinking = true;
					}
					else
					{
					}
				}
				else
				{
					GUI.Label(new Rect(Rects[PassCounter].RectsList[i].IndiRects.x, Rects[PassCounter].RectsList[i].IndiRects.y - OffsetY, 0, 0), "_", Letters);
				}
			}
		}
	}
	
	private void IdleM ()
	{
		// Only a grounded, exploring player inside the trigger can open the console.
		if(PlayerHere && Explorer.Over_State == Explore_Movement.Player_States.Exploring && Explorer.Exp_State == Explore_Movement.Exploring_States.Grounded)
		{
			switch(Explorer.CurrentInput)
			{
				case Explore_Movement.InputType.MouseAndKey:
					if(Input.GetKeyDown(KeyCode.Return))
					{
						EnterPressM();
					}
					break;
				case Explore_Movement.InputType.PcController:
					if(Input.GetButtonDown("joystick button 2"))
					{
						EnterPressM();
					}
					break;
			}
		}
	}
	
	private void EnterPressM()
	{
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
		// Turns off FactoryCameraRecScr on the main camera when it is present.
		GameObject CameraHolder = GameObject.FindGameObjectWithTag("MainCamera");
		if(CameraHolder != null)
		{
			FactoryCameraRecScr RecorderScr = CameraHolder.GetComponent<FactoryCameraRecScr>();
			if(RecorderScr)
			{
				RecorderScr.enabled = false;
			}
		}
		// Each use restarts from the first password with blank slots.
		DispCharArrayer = new char[PassCharArrayers[0].Length];
		PassCounter = 0;
		ClearDispChars();
		Checked = false;
		CurrState = Staters.Using;
	}
	
	private void ClearDispChars()
	{
		for(int i = 0; i < DispCharArrayer.Length; ++i)
		{
			DispCharArrayer[i] = " ".ToCharArray()[0];
		}
	}
}
