/*
 * Runs a prologue sequence. A black screen fades away; then each slide fades in a background,
 * types out one or more text pages letter by letter with sounds, waits for a confirm press, and
 * fades the page and then the background out. After the last slide the screen fades back to black
 * and the next scene loads. Update and OnGUI both switch on CurrState, CurrProgState tracks the
 * step inside a slide, and the Vals list carries all timings, fade steps and layout values by
 * index. In Testing mode a title screen first lets the player either watch or skip; skipping
 * writes preset save data and loads SkipScene instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DemoProgScr : MonoBehaviour 
{
	public Explore_Movement Explorer;
	public GamePlayerPrefList DataLister;
	public bool Testing;
	
	public bool Skipped;
	public string NextScene;
	public string SkipScene;
	public Texture2D Filter;
	/// <summary>
	/// Colorer's alpha drives both the background fade and the black-filter fade; Colorer2 is the
	/// text alpha, which fades separately.
	/// </summary>
	private Color Colorer = Color.white;
	private Color Colorer2 = Color.white;
	
	public TextMesh Texter;
	private Matrix4x4 Matrixt;
	
	/// <summary>
	/// Vals by index: 0 is the next-step time, 1 the last-step time, 2 the current time, 3 the
	/// black-filter fade step, 4 a pause in seconds, 5 and 6 the text x and base y, 7 the line
	/// spacing, 8 the background fade step, 9 the per-letter delay, 10 the text fade step, and 11
	/// the tester background interval.
	/// </summary>
	public List<FloatsBuilder>Vals = new List<FloatsBuilder>();
	public List<PrologueSlidersBuilder>Sliders = new List<PrologueSlidersBuilder>();
	private int CurrSlider;
	private int CurrTexter;
	
	/// <summary>
	/// Holds the text typed so far, one entry per line of the current page; each entry is kept a
	/// prefix of its target line.
	/// </summary>
	public List<string>Stringers = new List<string>();
	
	public List<IconAndRectBuild>Recters = new List<IconAndRectBuild>();
	public GUIStyle TextStyler;
	
	public List<Texture2D>BgFilters = new List<Texture2D>();
	private int CurrFilter;
	public AudioClip SelectPressSound;
	
	public List<AbcSoundArray>LetterSounds = new List<AbcSoundArray>();
	
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	
	public enum States{Unfading, Waiting, Fading, Prologuing, AwaitingTester};
	public States CurrState;
	public enum ProloguingStates{FadingBackImgIn, WritingText, AwaitingTextPress, FadingTextOut, FadingBackImgOut};
	public ProloguingStates CurrProgState;
	// Use this for initialization
	void Start () 
	{
		Skipped = false;
		CurrSlider = 0;
		CurrTexter = 0;
		// Starting opaque means the black filter covers the screen and FadingOutM fades it away.
		Colorer.a = 1.0f;
		CurrProgState = ProloguingStates.FadingBackImgIn;
		CurrState = States.Unfading;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(CurrState)
		{
		case States.Unfading:
		{
			FadingOutM();
			break;
		}
		case States.Prologuing:
		{
			ProloguingM();
			break;
		}
		case States.Waiting:
		{
			// Nothing runs here; the WaitToFader coroutine moves the state on.
			break;
		}
		case States.AwaitingTester:
		{
			AwaitingTesterM();
			break;
		}
		case States.Fading:
		{
			FadingInM();
			break;
		}
		}
	}
	
	void OnGUI()
	{
		switch(CurrState)
		{
		case States.Unfading:
		{
			BlackFilterDrawM();
			break;
		}
		case States.Prologuing:
		{
			DrawSlidersM();
			break;
		}
		case States.AwaitingTester:
		{
			TestersGuiM();
			break;
		}
		case States.Fading:
		{
			BlackFilterDrawM();
			break;
		}
		}
	}
	
	/// <summary>
	/// Raises the black filter's alpha by Vals[3] each frame; once it is opaque, either loads
	/// NextScene or, after a skip, writes starting save data first.
	/// </summary>
	private void FadingInM()
	{
		if(Colorer.a < 1.0f)
		{
			Colorer.a += Vals[3].ParamValue;
		}
		else
		{
			if(Skipped == false)
			{
				Application.LoadLevel(NextScene);
			}
			else
			{
				// On skip, these progress flags are reset and a four-slot temporary inventory is
				// filled with fixed values. The save-scene key is built from the current file
				// number; for example, CurrentFilePref 2 gives "File2SaveScene".
				PlayerPrefs.SetInt("IntroHubElevatorTalk", 0);
				PlayerPrefs.SetInt("EmployeeCardActive", 0);
				PlayerPrefs.SetInt("PickupEmployeeCard", 0);
				PlayerPrefs.SetInt("StoreTutDialog", 0);
				PlayerPrefs.SetInt("SavingIntroDialog", 0);
				PlayerPrefs.SetInt("ForestSceneCaveDialog4", 0);
				
				PlayerPrefs.SetInt("TempInventorySlots", 4);
				PlayerPrefs.SetInt("TempInventorySlot0", 41);
				PlayerPrefs.SetInt("TempInventorySlot1", 42);
				PlayerPrefs.SetInt("TempInventorySlot2", 4);
				PlayerPrefs.SetInt("TempInventorySlot3", 45);
				DataLister.GameAfterStartSaveFunction();
				PlayerPrefs.SetString("File" + PlayerPrefs.GetInt("CurrentFilePref").ToString() + "SaveScene", "Downstairs Save Scene");
				PlayerPrefs.SetString("PastScene", "Skipped Scene");
				Application.LoadLevel(SkipScene);
			}
		}
	}
	
	private void TestersGuiM()
	{
		GUI.matrix = Matrixt;
		GUI.color = Colorer;
		// Every filter is drawn at the size of BgFilters[0], in Matrixt's reference space.
		GUI.DrawTexture(new Rect(0.0f, 0.0f, BgFilters[0].width, BgFilters[0].height), BgFilters[CurrFilter]);
		GUI.DrawTexture(Recters[0].Recter, Recters[0].Texturer);
		
		// Hint images follow the active input type: entries 1 and 2 for mouse and keyboard,
		// entries 3 and 4 for a controller.
		switch(Explorer.CurrentInput)
		{
		case Explore_Movement.InputType.MouseAndKey:
		{
			GUI.DrawTexture(Recters[1].Recter, Recters[1].Texturer);
			GUI.DrawTexture(Recters[2].Recter, Recters[2].Texturer);
			break;
		}
		case Explore_Movement.InputType.PcController:
		{
			GUI.DrawTexture(Recters[3].Recter, Recters[3].Texturer);
			GUI.DrawTexture(Recters[4].Recter, Recters[4].Texturer);
			break;
		}
		}
	}
	
	private void AwaitingTesterM()
	{
		// Matrixt is refreshed here each frame before TestersGuiM draws with it.
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		
		Vals[2].ParamValue = Time.time;
		// In this mode Vals[0] serves as the next filter-switch time; at time 10 with Vals[11]
		// equal to 3, the next switch comes at 13. The filter index wraps to 0 after the last one.
		if(Vals[2].ParamValue > Vals[0].ParamValue)
		{
			if(CurrFilter >= BgFilters.Count - 1)
			{
				CurrFilter = 0;
			}
			else
			{
				CurrFilter ++;
			}
			Vals[0].ParamValue = Vals[2].ParamValue + Vals[11].ParamValue;
		}
		
		switch(CurrProgState)
		{
		// The title fades in, then waits for watch (Return or button 0) or skip (Backspace or
		// button 1), then fades out; Skipped decides where WaitToFader goes next.
		case ProloguingStates.FadingBackImgIn:
		{
			if(Colorer.a < 1.0f)
			{
				Colorer.a += Vals[8].ParamValue;
			}
			else
			{
				CurrProgState = ProloguingStates.WritingText;
			}
			break;
		}
		case ProloguingStates.WritingText:
		{
			bool AllWritten = false;
			if(Input.GetKeyDown(KeyCode.Return) == true || Input.GetButtonDown("joystick button 0") == true)
			{
				Skipped = false;
				AllWritten = true;
			}
			else if(Input.GetKeyDown(KeyCode.Backspace) == true || Input.GetButtonDown("joystick button 1") == true)
			{
				Skipped = true;
				AllWritten = true;
			}
			
			if(AllWritten == true)
			{
				Trackingtong.TrySinglePlayOnObjtOrSecond(gameObject, SelectPressSound);
				CurrProgState = ProloguingStates.FadingBackImgOut;
			}
			
			break;
		}
		case ProloguingStates.FadingBackImgOut:
		{
			if(Colorer.a > 0.0f)
			{
				Colorer.a -= Vals[8].ParamValue;
			}
			else
			{
				// The state changes to Waiting in the same frame, so this coroutine is started
				// only once.
				StartCoroutine(WaitToFader());
				
				CurrState = States.Waiting;
			}
			break;
		}
		}
	}
	
	/// <summary>
	/// After Vals[4] seconds, either restarts with a fresh background fade-in or goes straight to
	/// the black fade. Colorer's alpha is at or below zero at this point, so either fade starts
	/// from transparent.
	/// </summary>
	private IEnumerator WaitToFader()
	{
		yield return new WaitForSeconds(Vals[4].ParamValue);
		
		if(Skipped == false)
		{
			CurrProgState = ProloguingStates.FadingBackImgIn;
			CurrState = States.Prologuing;
		}
		else
		{
			CurrState = States.Fading;
		}
	}
	
	private void ProloguingM()
	{
		// The current time is stored first because the typing and fading steps compare their
		// timers against Vals[2].
		Vals[2].ParamValue = Time.time;
		Trackingtong.ScreenMatrixAdjuster(ref Matrixt);
		switch(CurrProgState)
		{
		case ProloguingStates.FadingBackImgIn:
		{
			BgFadeInM();
			break;
		}
		case ProloguingStates.WritingText:
		{
			SliderWritingM();
			break;
		}
		case ProloguingStates.AwaitingTextPress:
		{
			AwaitingPressM();
			break;
		}
		case ProloguingStates.FadingTextOut:
		{
			TextFadingM();
			break;
		}
		case ProloguingStates.FadingBackImgOut:
		{
			BgFadeOutM();
			break;
		}
		}
	}
	
	private void BgFadeOutM()
	{
		if(Colorer.a > 0.0f)
		{
			Colorer.a -= Vals[8].ParamValue;
		}
		else
		{
			// After the last slide the black filter fades in; otherwise the next slide starts with
			// cleared text and a transparent background.
			if(CurrSlider >= Sliders.Count - 1)
			{
				CurrState = States.Fading;
			}
			else
			{
				CurrSlider ++;
				
				PrepSliderTextersM();
				CurrProgState = ProloguingStates.FadingBackImgIn;
			}
		}
	}
	
	private void TextFadingM()
	{
		if(Colorer2.a > 0.0f)
		{
			Colorer2.a -= Vals[10].ParamValue;
		}
		else
		{
			// After the slide's last page, CurrTexter returns to 0 for the next slide and the
			// background fades out. Otherwise the next page is cleared and the letter timer
			// restarts from the current time.
			if(CurrTexter >= Sliders[CurrSlider].Texters.Count - 1)
			{
				CurrTexter = 0;
				CurrProgState = ProloguingStates.FadingBackImgOut;
			}
			else
			{
				CurrTexter ++;
				PrepSliderTextersM2();
				Vals[1].ParamValue = Vals[2].ParamValue;
				Vals[0].ParamValue = Vals[1].ParamValue + Vals[9].ParamValue;
				
				CurrProgState = ProloguingStates.WritingText;
			}
		}
	}
	
	/// <summary>
	/// GetKeyDown is true only in the frame of the press, and the switch to this step happens on a
	/// later frame, so the press that finished the typing cannot also advance this step.
	/// </summary>
	private void AwaitingPressM()
	{
		if(Input.GetKeyDown(KeyCode.Return) == true || Input.GetButtonDown("joystick button 0") == true)
		{
			CurrProgState = ProloguingStates.FadingTextOut;
		}
	}
	
	/// <summary>
	/// Each time the current time passes Vals[0], appends the next letter to the first unfinished
	/// line and plays a letter sound. Once every line matches its target, re-arms the timer and
	/// waits for a press.
	/// </summary>
	private void SliderWritingM()
	{
		bool AllWritten = true;
		if(Vals[2].ParamValue > Vals[0].ParamValue)
		{
			for(int i = 0; i < Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length; i ++)
			{
				if(Stringers[i] != Sliders[CurrSlider].Texters[CurrTexter].TextLines[i])
				{
					AllWritten = false;
					break;
				}
			}
			
			if(AllWritten == true)
			{
				Vals[1].ParamValue = Vals[0].ParamValue;
				Vals[0].ParamValue = Vals[1].ParamValue + Vals[9].ParamValue;
				
				CurrProgState = ProloguingStates.AwaitingTextPress;
			}
			else
			{
				// Because Stringers[i] is always a prefix of its line, the character at index
				// Stringers[i].Length is the next one to type.
				int StringLineAdder = 0;
				for(int i = 0; i < Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length; i ++)
				{
					if(Stringers[i] != Sliders[CurrSlider].Texters[CurrTexter].TextLines[i])
					{
						StringLineAdder = i;
						break;
					}
				}
				Stringers[StringLineAdder] += Sliders[CurrSlider].Texters[CurrTexter].TextLines[StringLineAdder].ToCharArray(Stringers[StringLineAdder].Length, 1)[0].ToString();
				SounderM(Stringers[StringLineAdder].Substring(Stringers[StringLineAdder].Length - 1, 1));
				// The delay is re-armed only when the next letter is not a space, so a space
				// appears on the very next frame. For "a b", the "a" appears, the space follows
				// one frame later, and the "b" comes Vals[9] seconds after that.
				if(Stringers[StringLineAdder].Length < Sliders[CurrSlider].Texters[CurrTexter].TextLines[StringLineAdder].Length)
				{
					if(Sliders[CurrSlider].Texters[CurrTexter].TextLines[StringLineAdder].ToCharArray(Stringers[StringLineAdder].Length, 1)[0].ToString() != " ")
					{
						Vals[1].ParamValue = Vals[2].ParamValue;
						Vals[0].ParamValue = Vals[1].ParamValue + Vals[9].ParamValue;
					}
				}
				else
				{
					// A finished line also re-arms the delay, so the next line begins after one
					// pause.
					Vals[1].ParamValue = Vals[2].ParamValue;
					Vals[0].ParamValue = Vals[1].ParamValue + Vals[9].ParamValue;
				}
			}
		}
		
		// Confirm fills every line at once; the all-written check near the top of this method
		// notices this on a later frame.
		if(Input.GetKeyDown(KeyCode.Return) == true || Input.GetButtonDown("joystick button 0") == true)
		{
			for(int i = 0; i < Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length; i ++)
			{
				Stringers[i] = Sliders[CurrSlider].Texters[CurrTexter].TextLines[i];
			}
		}
	}
	
	private void SounderM(string ToRead)
	{
		// With no letter sounds, nothing plays; the integer Random.Range excludes its upper bound,
		// so any index from 0 to Count-1 can be picked.
		if(LetterSounds.Count > 0)
		{
			Trackingtong.PlayOneShotOnSecondary(LetterSounds[Random.Range(0, LetterSounds.Count)].Sound);
		}
	}
	
	private void BgFadeInM()
	{
		if(Colorer.a < 1.0f)
		{
			Colorer.a += Vals[8].ParamValue;
		}
		else
		{
			PrepSliderTextersM2();
			// Vals[1] takes the old Vals[0], not the current time, so if that time is already
			// past, the first letter can appear at once.
			Vals[1].ParamValue = Vals[0].ParamValue;
			Vals[0].ParamValue = Vals[1].ParamValue + Vals[9].ParamValue;
			CurrProgState = ProloguingStates.WritingText;
		}
	}
	
	private void FadingOutM()
	{
		if(Colorer.a > 0.0f)
		{
			// This uses the same step, Vals[3], as the final fade back to black.
			Colorer.a -= Vals[3].ParamValue;
		}
		else
		{
			if(Testing == false)
			{
				PrepSliderTextersM();
				CurrState = States.Prologuing;
			}
			else
			{
				// In Testing mode the slide is not prepared here; BgFadeInM prepares the page once
				// the prologue starts.
				CurrProgState = ProloguingStates.FadingBackImgIn;
				CurrState = States.AwaitingTester;
			}
		}
	}
	
	/// <summary>
	/// Full reset for a new slide: background transparent, text opaque, and one empty string per
	/// line of the current page. PrepSliderTextersM2 resets only the text, for a new page on the
	/// same slide.
	/// </summary>
	private void PrepSliderTextersM()
	{
		Colorer = Color.white;
		Colorer.a = 0.0f;
		Colorer2 = Color.white;
		Colorer2.a = 1.0f;
		Stringers.Clear();
		
		for(int i = 0; i < Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length; i ++)
		{
			Stringers.Add(string.Empty);
		}
	}
	
	private void PrepSliderTextersM2()
	{
		Stringers.Clear();
		Colorer2 = Color.white;
		Colorer2.a = 1.0f;
		
		for(int i = 0; i < Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length; i ++)
		{
			Stringers.Add(string.Empty);
		}
	}
	
	private void DrawSlidersM()
	{
		// The background is stretched over the real screen with the identity matrix, while the
		// text and prompts use Matrixt and Colorer2.
		GUI.matrix = Matrix4x4.identity;
		GUI.color = Colorer;
		if(Sliders[CurrSlider].BgTexture != null)
		{
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), Sliders[CurrSlider].BgTexture);
		}
		
		GUI.matrix = Matrixt;
		GUI.color = Colorer2;
		if(CurrProgState == ProloguingStates.WritingText ||
			CurrProgState == ProloguingStates.FadingTextOut ||
			CurrProgState == ProloguingStates.AwaitingTextPress)
		{
			// Lines are centred on Vals[6] and spaced Vals[7] apart: two lines sit at -0.5 and
			// +0.5 spacings, three at -1, 0 and +1, and four from -1.5 to +1.5.
			if(Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length == 1)
			{
				GuiLineDrawerM(0.0f, Stringers[0]);
			}
			else if(Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length == 2)
			{
				GuiLineDrawerM(-Vals[7].ParamValue * 0.5f, Stringers[0]);
				GuiLineDrawerM(Vals[7].ParamValue * 0.5f, Stringers[1]);
			}
			else if(Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length == 3)
			{
				GuiLineDrawerM(-Vals[7].ParamValue * 1.0f, Stringers[0]);
				GuiLineDrawerM(0, Stringers[1]);
				GuiLineDrawerM(Vals[7].ParamValue * 1.0f, Stringers[2]);
			}
			else if(Sliders[CurrSlider].Texters[CurrTexter].TextLines.Length == 4)
			{
				GuiLineDrawerM(-Vals[7].ParamValue * 1.5f, Stringers[0]);
				GuiLineDrawerM(-Vals[7].ParamValue * 0.5f, Stringers[1]);
				GuiLineDrawerM(Vals[7].ParamValue * 0.5f, Stringers[2]);
				GuiLineDrawerM(Vals[7].ParamValue * 1.5f, Stringers[3]);
			}
			else
			{
				
			}
			
			// The input prompt is hidden while the text fades out.
			if(CurrProgState == ProloguingStates.WritingText ||
				CurrProgState == ProloguingStates.AwaitingTextPress)
			{
				switch(Explorer.CurrentInput)
				{
				case Explore_Movement.InputType.MouseAndKey:
				{
					GUI.DrawTexture(Recters[5].Recter, Recters[5].Texturer);
					break;
				}
				case Explore_Movement.InputType.PcController:
				{
					GUI.DrawTexture(Recters[6].Recter, Recters[6].Texturer);
					break;
				}
				}
			}
		}
	}
	
	private void GuiLineDrawerM(float AdderForY, string Texter)
	{
		// The 1x1 rect only anchors the label; how the text extends from that point depends on
		// TextStyler.
		GUI.Label(new Rect(Vals[5].ParamValue, Vals[6].ParamValue + AdderForY, 1.0f, 1.0f), Texter, TextStyler);
	}
	
	private void BlackFilterDrawM()
	{
		// The identity matrix makes the filter cover the actual screen size rather than the
		// reference layout.
		GUI.matrix = Matrix4x4.identity;
		GUI.color = Colorer;
		GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), Filter);
	}
}
