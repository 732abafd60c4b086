/*
 * Runs a one-time cutscene once the player is inside this trigger. A state machine fades a
 * full-screen texture in, lines the player up with the scene switcher and points the camera at
 * MrStitches. It then fades out and boots one SpeechTalkingScr, and waits until every speech
 * object has deactivated itself. Finally it fades in again, writes end-of-speech prefs and loads
 * NextScene. Values is a shared float list read by index: 0 is the current deadline, 1 the
 * per-frame fade step, 2 the first wait length and 3 the wait before loading.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpeechManagerScr : MonoBehaviour
{
	//--Armables--
	public enum Staters{Starting, Idle, FadingIn1, FadingOut1, Speeching, FadingIn2, FadingOut2, Done, FirstWait, SecondWait, NewWait1};
	public Staters CurrState;
	public List<PrefsBuilderScript> SpeechesPreffers = new List<PrefsBuilderScript>();
	public PrefsBuilderScript SpeechPref;
	public GameObject SceneSwitcher;
	public GameObject MrStitches;
	public GameObject BackMrStitches;
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public string NextScene;
	public List<PrefsBuilderScript> GreenEndSpeechPrefs = new List<PrefsBuilderScript>();
	public List<PrefsBuilderScript> BlueEndSpeechPrefs = new List<PrefsBuilderScript>();
	public GameObject[] SpeechObjts;
	/// <summary>
	/// Index of the speech chosen in StartUpM; 0 picks the green end prefs, 1 the blue ones, and
	/// any other value writes neither.
	/// </summary>
	private int NumbererHolder;
	private bool PlayerHere;
	public GameObject DialogObjt;
	public DialogScript Dialogger;
	public GameObject PlayerS;
	public Explore_Movement Explorer;
	public Character_Follow CameraMan;
	public Texture2D Filter;
	private Color Colorer = Color.black;
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

	//-Engine Functions

	void OnTriggerEnter (Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			// Player components are fetched on first contact only; OnTriggerStay repeats the same
			// caching and flag on every physics step.
			if(Explorer == null)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent("Explore_Movement") as Explore_Movement;
			}

			PlayerHere = true;
		}
	}
	
	void OnTriggerStay (Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			if(Explorer == null)
			{
				PlayerS = Detektor.gameObject;
				Explorer = PlayerS.GetComponent("Explore_Movement") as Explore_Movement;
			}
			
			PlayerHere = true;
		}
	}

	void OnTriggerExit (Collider Detektor)
	{
		if(Detektor.gameObject.tag == "Player")
		{
			PlayerHere = false;
		}
	}

	// Use this for initialization
	void Start ()
	{
		// Colorer starts as fully transparent black, and the fades only raise and lower its alpha.
		Colorer.a = 0f;
		CurrState = Staters.Starting;
		Dialogger = DialogObjt.GetComponent("DialogScript") as DialogScript;
		StartUpM();

		// When the speech pref holds its expected value, the switcher is hidden and the trigger
		// waits in Idle. Otherwise the switcher is shown and this whole object is deactivated, so
		// no state runs.
		if(PlayerPrefs.GetInt(SpeechPref.PrefName) == SpeechPref.PrefValue)
		{
			SceneSwitcher.SetActive(false);
			CurrState = Staters.Idle;
		}
		else
		{
			SceneSwitcher.SetActive(true);
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		UberM();

	}

	void OnGUI ()
	{
		// The overlay is drawn in every fade and wait state, even while transparent; Idle,
		// Speeching and Done draw nothing.
		if(CurrState == Staters.FadingIn1 || CurrState == Staters.FadingIn2 || CurrState == Staters.FadingOut1 || CurrState == Staters.FadingOut2 || CurrState == Staters.FirstWait || CurrState == Staters.SecondWait || CurrState == Staters.NewWait1)
		{
			GUI.color = Colorer;
			GUI.depth = 2;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), Filter);
		}
	}

	//-Created Functions

	void UberM()
	{
		switch(CurrState)
		{
		case Staters.Idle :
			IdleM();
			break;
		case Staters.FadingIn1 :
			FadingInM1();
			break;
		case Staters.FirstWait :
			WaitM(Staters.FadingOut1);
			break;
		case Staters.FadingOut1 :
			FadingOutM1();
			break;
		case Staters.Speeching :
			// Interacting is reasserted every frame in this state, in FadingIn2 and in NewWait1,
			// so it holds for the whole speech and the final fade.
			KeepPlayerInteractingM();
			SpeechingM();
			break;
		case Staters.FadingIn2 :
			KeepPlayerInteractingM();
			FadingInM2();
			break;
		case Staters.SecondWait :
			WaitM(Staters.FadingOut2);
			break;
		case Staters.FadingOut2 :
			FadingOutM2();
			break;
		case Staters.NewWait1 :
			KeepPlayerInteractingM();
			NewWaiting1M();
			break;
		}
	}

	void NewWaiting1M ()
	{
		if(Time.time > Values[0].ParamValue)
		{
			Application.LoadLevel(NextScene);
		}
	}

	void FadingOutM2 ()
	{
		if(Colorer.a > 0)
		{
			Colorer.a -= Values[1].ParamValue;
		}
		else
		{
			// Ends the sequence: control returns to the player, the speech pref is cleared and
			// this component disables itself.
			Explorer.Over_State = Explore_Movement.Player_States.Exploring;
			PlayerPrefs.SetInt(SpeechPref.PrefName, 0);
			CurrState = Staters.Done;
			enabled = false;
		}
	}

	void KeepPlayerInteractingM ()
	{
		Explorer.Over_State = Explore_Movement.Player_States.Interacting;
	}

	void FadingInM2 ()
	{
		// The overlay alpha is passed to LerpVolToZeroM on every frame of this fade.
		Trackingtong.LerpVolToZeroM(Colorer.a);

		if(Colorer.a < 1)
		{
			Colorer.a += Values[1].ParamValue;
		}
		else
		{
			switch(NumbererHolder)
			{
			case 0 :
				if(GreenEndSpeechPrefs.Count > 0)
				{
					for(int i = 0; i < GreenEndSpeechPrefs.Count; i ++)
					{
						PlayerPrefs.SetInt(GreenEndSpeechPrefs[i].PrefName, GreenEndSpeechPrefs[i].PrefValue);
					}
				}
				break;
			case 1 :
				if(BlueEndSpeechPrefs.Count > 0)
				{
					for(int i = 0; i < BlueEndSpeechPrefs.Count; i ++)
					{
						PlayerPrefs.SetInt(BlueEndSpeechPrefs[i].PrefName, BlueEndSpeechPrefs[i].PrefValue);
					}
				}
				break;
			}

			// Setting the pref to 0 makes Start deactivate this object on later loads, unless the
			// expected PrefValue is itself 0.
			PlayerPrefs.SetInt(SpeechPref.PrefName, 0);
			PlayerTempprefSaver.PrefSaver();
			PlayerPrefs.SetString("PastScene", Application.loadedLevelName);

			// Values[0] is reused as the NewWait1 deadline, Values[3] seconds from now.
			Values[0].ParamValue = Time.time + Values[3].ParamValue;
			CurrState = Staters.NewWait1;
		}
	}

	void SpeechingM ()
	{
		bool NoSpeeches = true;

		for(int i = 0; i < SpeechObjts.Length; i ++)
		{
			// Speech objects switch themselves off when their dialog closes, so the speech counts
			// as finished once none is active in the hierarchy.
			if(SpeechObjts[i].activeInHierarchy)
			{
				NoSpeeches = false;
				break;
			}
		}

		if(NoSpeeches)
		{
			CurrState = Staters.FadingIn2;
		}
	}

	void FadingOutM1 ()
	{
		if(Colorer.a > 0)
		{
			Colorer.a -= Values[1].ParamValue;
		}
		else
		{
			// The speech is booted only after the screen has cleared, and the dialog object is
			// moved to the player's position.
			TurnSpeechOnM();
			CurrState = Staters.Speeching;
		}
	}

	void TurnSpeechOnM ()
	{
		for(int i = 0; i < SpeechObjts.Length; i ++)
		{
			if(SpeechObjts[i].activeInHierarchy)
			{
				(SpeechObjts[i].GetComponent("SpeechTalkingScr") as SpeechTalkingScr).CurrState = SpeechTalkingScr.Staters.Booting;
				break;
			}
		}
		
		DialogObjt.transform.position = PlayerS.transform.position;
	}

	void WaitM (Staters ToState)
	{
		if(Time.time > Values[0].ParamValue)
		{
			CurrState = ToState;
		}
	}

	void FadingInM1 ()
	{
		// Alpha rises by Values[1] per frame until it reaches 1. With a step of 0.25 it goes 0,
		// 0.25, 0.5, 0.75, 1, and the fifth frame takes the else branch.
		if(Colorer.a < 1)
		{
			Colorer.a += Values[1].ParamValue;
		}
		else
		{
			Vector3 PosHolder = PlayerS.transform.position;
			// Only x changes: the player is lined up with the scene switcher and keeps its height
			// and depth.
			PlayerS.transform.position = new Vector3(SceneSwitcher.transform.position.x, PosHolder.y, PosHolder.z);

			// Sets the deadline that WaitM checks during FirstWait.
			Values[0].ParamValue = Time.time + Values[2].ParamValue;
			CameraMan.OtherToFollow = MrStitches;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			CurrState = Staters.FirstWait;
		}
	}

	void IdleM ()
	{
		if(PlayerHere)
		{
			Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			CameraMan = (GameObject.FindWithTag("MainCamera") as GameObject).GetComponent("Character_Follow") as Character_Follow;
			CurrState = Staters.FadingIn1;
		}
	}

	void StartUpM ()
	{
		for(int i = 0; i < SpeechesPreffers.Count; i ++)
		{
			// SpeechesPreffers[i] pairs with SpeechObjts[i], and only the first matching entry
			// activates its object. If none match, nothing is activated and NumbererHolder stays
			// 0.
			if(PlayerPrefs.GetInt(SpeechesPreffers[i].PrefName) == SpeechesPreffers[i].PrefValue)
			{
				SpeechObjts[i].SetActive(true);
				NumbererHolder = i;
				break;
			}
		}

		CurrState = Staters.Idle;
	}
}
