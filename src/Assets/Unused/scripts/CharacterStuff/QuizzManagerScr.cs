using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the quiz as a per-frame state machine. Values, Sounds, Recters, Screens and Anims are read
/// by fixed index, so each inspector list must reach the highest index used here.
/// </summary>
public class QuizzManagerScr : MonoBehaviour {

	public enum Staters {
		Inactive,
		AppearingMan,
		IntroDialog,
		DawningScreen,
		QuestionDialogging,
		AwatingQuestion,
		Questioning,
		QuestionPostDialogging,
		UppingScreen,
		EndingDialogging,
		Fading,
		Chasquing,
		FeedingCoins,
		PosCoinsSuccessTalk
	}

	public enum QuestionStates {
		Selecting,
		Blinking,
		Answering
	}

	public enum ScreenStates {
		Off,
		On,
		Highlight
	}

	public string ToLoadScene;
	public QuizzStallScr PlayerStall;
	public GameObject PuzzleManStand;
	private tk2dSprite PuzzleSpritter;
	private tk2dSpriteAnimator PuzzleMinator;
	public GameObject Dusters;
	public GameObject DialogObjt;
	private DialogScript Dialogger;
	public GameObject AnchorObjt;
	private Character_Follow CameraMan;
	public List<StringsBuilder> Anims = new List<StringsBuilder>();
	public List<DialogBuilder> IntroDialog = new List<DialogBuilder>();
	public List<QuizzQuestionsBuilder> Questions = new List<QuizzQuestionsBuilder>();
	public List<DialogBuilder> EndDialog = new List<DialogBuilder>();
	public List<DialogBuilder> WonCoinsDialog = new List<DialogBuilder>();
	public List<DialogBuilder> NoCoinsDialog = new List<DialogBuilder>();
	public List<IconAndRectBuild> Recters = new List<IconAndRectBuild>();
	public List<Texture2D> Screens = new List<Texture2D>();
	/// <summary>
	/// Values[0] and Values[1] are reused as timers by most states. Values[0] usually holds the
	/// next deadline in Time.time seconds, and Values[1] holds a start time or a second deadline.
	/// </summary>
	public List<FloatsBuilder> Values = new List<FloatsBuilder>();
	public List<AudioClipsBuilder> Sounds = new List<AudioClipsBuilder>();
	private PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();
	private int QuestionCounter;
	private int NumberOfCoins;
	private int CoinsCounter;
	public Rect BaseRect;
	private Matrix4x4 Matrixt;
	public GUIStyle QuestionsStyle;
	public GUIStyle AnswersStyle;
	public Color GuiColor;
	public Texture2D Filter;
	public Component CoinsFab;
	public ParticleSystem ConfettiParts;
	public Staters CurrState;
	public QuestionStates QuestionState;
	public QuizzQuestionsBuilder.Answers CurrSelection;
	public ScreenStates ScreenStater;
	

	//Blinker switches visibility of the selected asnwer in blinking state
	private bool Blinker;
	/// <summary>
	/// Set when the answer is revealed. It drives the screen highlight and decides whether cash is
	/// awarded after the answer dialog.
	/// </summary>
	private bool Success;
	/// <summary>
	/// Latch so that a held stick moves the cursor only one step. It clears once the stick is back
	/// inside the dead zone.
	/// </summary>
	private bool LimitedStick;
	private bool LimitedPress;

	// Use this for initialization
	void Start () {
		// Starts fully opaque. UppingM drops alpha to 0 and FadingM raises it again to fade in
		// Filter.
		GuiColor.a = 1;
		CurrState = Staters.Inactive;
		CurrSelection = QuizzQuestionsBuilder.Answers.AnswerA;
		PuzzleSpritter = PuzzleManStand.GetComponent<tk2dSprite>();
		PuzzleMinator = PuzzleManStand.GetComponent<tk2dSpriteAnimator>();
		Dialogger = DialogObjt.GetComponent<DialogScript>();
		// The pool must exist before FeedingCoinsM spawns coins from it.
		ObjectPool.CreatePool(CoinsFab);
		QuestionCounter = 0;
		NumberOfCoins = 0;
	}

	void Update () {
		UberM();
	}

	//---------------- ON GUI, DRAWING ----------------//
	void OnGUI () {
		UberGUIM();
	}

	//Switches between states for drawing of all static screens.
	void UberGUIM () {

		GUI.color = GuiColor;

		if (CurrState != Staters.Fading) {
			Matrixt = Trackingtong.ScreenMatrixAdjuster(Matrixt);
			GUI.matrix = Matrixt;
			GUI.depth = 11;
			ScreenDrawM();
			QuestionDrawerM();
		}
		else {
			// Identity matrix so Filter covers the real screen in pixels, not the adjusted GUI
			// space.
			GUI.matrix = Matrix4x4.identity;
			GUI.depth = 11;
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height), Filter);
		}
	}

	//Renders main screen textures.
	void ScreenDrawM () {
		// All three go through RectMaker, so they move together when BaseRect.y slides in or out.
		GUI.DrawTexture(RectMaker(Recters[0].Recter), Recters[0].Texturer);
		GUI.DrawTexture(RectMaker(Recters[1].Recter), Recters[1].Texturer);
		GUI.DrawTexture(RectMaker(Recters[2].Recter), Recters[2].Texturer);
	}
	//Sets the screen state.
	void ScreensStateSetterM () {
		// Recomputed every frame from CurrState before the state logic runs. The texture can
		// therefore trail a state change by one frame.
		if (CurrState == Staters.AppearingMan || CurrState == Staters.DawningScreen) {
			ScreenStater = ScreenStates.Off;
		}
		else if (CurrState == Staters.QuestionPostDialogging){
			if (Success) { ScreenStater = ScreenStates.Highlight; }
			else { ScreenStater = ScreenStates.Off; }
		}
		else {
			ScreenStater = ScreenStates.On;
		}
		ScreenTextSetterM();
	}
	//sets the screens based on screen state.
	void ScreenTextSetterM () {
		switch (ScreenStater) {

			case ScreenStates.Off:
				Recters[2].Texturer = Screens[0];
				break;

			case ScreenStates.On:
				Recters[2].Texturer = Screens[1];
				break;

			case ScreenStates.Highlight:
				// Values[9] holds the next swap time and Values[10] the interval. For example,
				// 0.25 swaps Screens[2] and Screens[3] four times a second. Any other texture is
				// first replaced by Screens[2].
				if (Time.time > Values[9].ParamValue) {
					if (Recters[2].Texturer != Screens[2] && Recters[2].Texturer != Screens[3]) {
						Recters[2].Texturer = Screens[2];
					}
					else if (Recters[2].Texturer == Screens[2]) {
						Recters[2].Texturer = Screens[3];
					}
					else if (Recters[2].Texturer == Screens[3]) {
						Recters[2].Texturer = Screens[2];
					}
					Values[9].ParamValue = Time.time + Values[10].ParamValue;
				}
				break;
		}
	}
	//When doing the question state, will render out most elements:
	//Question
	//Answers
	//Cursor
	//And will prerender the countdown.
	void QuestionDrawerM () {
		if (CurrState == Staters.Questioning) {

			GUI.Label(Questions[QuestionCounter].Line1Rect,Questions[QuestionCounter].QuestionLine1,QuestionsStyle);
			GUI.Label(Questions[QuestionCounter].Line2Rect,Questions[QuestionCounter].QuestionLine2,QuestionsStyle);
			DrawAnswerM(Questions[QuestionCounter].AnswerA,CurrSelection);
			DrawAnswerM(Questions[QuestionCounter].AnswerC,CurrSelection);
			DrawAnswerM(Questions[QuestionCounter].AnswerB,CurrSelection);
			DrawAnswerM(Questions[QuestionCounter].AnswerD,CurrSelection);
			if (QuestionState == QuestionStates.Selecting) {
				// Remaining answer time rounded to whole seconds, so 4.6 s left shows "5".
				GUI.Label(Recters[4].Recter,Mathf.RoundToInt(Values[0].ParamValue-Time.time).ToString(),AnswersStyle);
			}
		}
		else if (CurrState == Staters.QuestionPostDialogging){
			DrawAnswerM(Questions[QuestionCounter].AnswerA,CurrSelection);
			DrawAnswerM(Questions[QuestionCounter].AnswerC,CurrSelection);
			DrawAnswerM(Questions[QuestionCounter].AnswerB,CurrSelection);
			DrawAnswerM(Questions[QuestionCounter].AnswerD,CurrSelection);
			if (QuestionState == QuestionStates.Selecting) {
				GUI.Label(Recters[4].Recter,Mathf.RoundToInt(Values[0].ParamValue-Time.time).ToString(),AnswersStyle);
			}
		}
	}
	//Goes through different states tesselating coloured answers.
	void DrawAnswerM (QuizzAnswersBuilder Answer, QuizzQuestionsBuilder.Answers CurrSelect) {

		switch (QuestionState) {
			
			case QuestionStates.Selecting:

				GUI.color = Color.white;
				GUI.Label(Answer.Rect4Answer, Answer.AnswerString, AnswersStyle);
				if (Answer.Answer == CurrSelect) {
					GUI.DrawTexture(new Rect(Answer.Pos4Cursor.x,
					                         Answer.Pos4Cursor.y,
					                         Recters[3].Recter.width, 
					                         Recters[3].Recter.height), Recters[3].Texturer);
				}
				break;

			case QuestionStates.Blinking:
				
				// While Blinker is true the selected answer is not drawn, so toggling Blinker
				// makes it flash.
				if (!Blinker) {
					GUI.color = Color.white;
					GUI.Label(Answer.Rect4Answer, Answer.AnswerString, AnswersStyle);
				}
				else if (Answer.Answer != CurrSelect) {
					GUI.color = Color.white;
					GUI.Label(Answer.Rect4Answer, Answer.AnswerString, AnswersStyle);
				}
				break;

			case QuestionStates.Answering:

				// Correct answers show green and all others red. With no correct answers listed,
				// every answer is red.
				if (Questions[QuestionCounter].CorrectAnswers.Length > 0) {
					bool anni = false;
					for (int i = 0; i < Questions[QuestionCounter].CorrectAnswers.Length; ++i) {
						if (Answer.Answer == Questions[QuestionCounter].CorrectAnswers[i]) {
							anni = true;
							break;
						}
					}
					if (anni) {
						GUI.color = Color.green;
						GUI.Label(Answer.Rect4Answer, Answer.AnswerString, AnswersStyle);	
					}
					else {
						GUI.color = Color.red;
						GUI.Label(Answer.Rect4Answer, Answer.AnswerString, AnswersStyle);
					}
				}
				else {
					GUI.color = Color.red;
					GUI.Label(Answer.Rect4Answer, Answer.AnswerString, AnswersStyle);
				}
				// Reset so that later draws in this GUI pass are not tinted.
				GUI.color = Color.white;
				break;
		}
	}
	//---------------- UBER MANAGING, UPDATE CALLS ----------------//

	
	//builds the rect for drawing the screens based on the base rect and local offsets.
	Rect RectMaker (Rect ModRect) {
		// Offsets add to every field, size included. For example, base (100,50,400,300) plus
		// (10,20,-50,0) gives (110,70,350,300).
		Rect ActualRect = new Rect(BaseRect.x + ModRect.x, 
		                           BaseRect.y + ModRect.y, 
		                           BaseRect.width + ModRect.width, 
		                           BaseRect.height + ModRect.height);
		return ActualRect;
	}

	//------------------------------------- UBER MANAGER, CALLS EVERYTHING.
	
	void UberM () {

		ScreensStateSetterM();

		switch (CurrState) {

		case Staters.Inactive:
			InactiveM();
			break;

		case Staters.AppearingMan: 
			AppearingM();
			break;
			
		case Staters.IntroDialog:
			IntroDialogM();
			break;

		case Staters.DawningScreen:
			DawnningM();
			break;

		case Staters.QuestionDialogging:
			QuestionTalkM();
			break;

		case Staters.AwatingQuestion:
			AwaitingQuestionM();
			break;

		case Staters.Questioning:
			QuestioningM();
			break;

		case Staters.QuestionPostDialogging:
			PostDialoggingM();
			break;
		
		case Staters.FeedingCoins:
			FeedingCoinsM();
			break;

		case Staters.PosCoinsSuccessTalk:
			CoinsTalkingM();
			break;

		case Staters.UppingScreen:
			UppingM();
			break;

		case Staters.EndingDialogging:
			EndDialoggingM();
			break;

		case Staters.Chasquing:
			ChasquingM();
			break;

		case Staters.Fading:
			FadingM();
			break;			
		}
	}

	void FadingM () {
		Trackingtong.LerpVolToZeroM(GuiColor.a);
		// Alpha grows by Values[11] per frame, so the fade depends on frame rate. For example,
		// 0.02 takes 50 frames to go from 0 to 1.
		if (GuiColor.a < 1) {
			GuiColor.a += Values[11].ParamValue;
		}
		else {
			PlayerTempprefSaver.PrefSaver();
			PlayerPrefs.SetInt("TakenByGhost",1);			
			Application.LoadLevel(ToLoadScene);
		}
	}

	//waits for time to pass then will go to fading
	void ChasquingM () {
		if(Time.time > Values[0].ParamValue) {
			CurrState = Staters.Fading;
		}
	}

	//waits until dialog ends, then will turn off talking state, play the leaving animation and set on chasquing.
	void EndDialoggingM () {
		if (!Dialogger.enabled) {
			PlayerStall.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			// ChasquingM waits on Values[0], which is passed here by reference.
			Trackingtong.TimeMakerM(ref Values[1].ParamValue, ref Values[0].ParamValue, Values[12].ParamValue);
			PuzzleManStand.GetComponent<ImpromptuPuzzleManScript>().enabled = false;
			PuzzleMinator.Play(Anims[1].Text);
			if (Sounds.Count > 0) { Trackingtong.PlayOneShotOnSecondary(Sounds[1].Clip); }
			CurrState = Staters.Chasquing;
		}
	}

	//when going up, will raise the screen up until its off screen, then make it silent.
	//will play the massive success victory sound.
	//will restart music to normal.
	//set the dialog and bern it on
	void UppingM () {
		// Moves up by Values[3] per frame until the screen is above -200, then hands over to the
		// end dialog.
		if (BaseRect.y > -200) {
			BaseRect.y -= Values[3].ParamValue;
		}
		else {
			Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.Normal);
			Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
			Trackingtong.PlayOneShotOnSecondary(Sounds[9].Clip);
			Trackingtong.AuSourceStopper(PlayerStall.PlayerS.audio);
			// Hides the whole GUI, screens included, until FadingM raises alpha again.
			GuiColor.a = 0;
			Dialogger.Dialogs = EndDialog;
			Dialogger.enabled = true;			
			CurrState = Staters.EndingDialogging;
		}
	}

	//after the coins dialog ends, will play a cheer and set the screen up state.
	void CoinsTalkingM () {
		if (!Dialogger.enabled) {
			PlayerStall.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
			CurrState = Staters.UppingScreen;
		}
	}


	void FeedingCoinsM () {
		float CurrTime = Time.time;
		// One coin every Values[13] seconds, spawned Values[14] above the player. The first coin
		// comes at once because Values[0] still holds the already passed blinking deadline.
		if (CurrTime > Values[0].ParamValue) {
			if (CoinsCounter > 0) {
				--CoinsCounter;
				Vector3 Pozzy = Trackingtong.PlayerFindingMethod3().transform.position;
				ObjectPool.Spawn(CoinsFab, new Vector3(Pozzy.x,Pozzy.y+Values[14].ParamValue,Pozzy.z));
				Values[1].ParamValue = CurrTime;
				Values[0].ParamValue = Values[1].ParamValue + Values[13].ParamValue;
			}
			else {
				// Reached only once CoinsCounter is zero. NumberOfCoins still holds the total and
				// picks the won or no-coins dialog.
				if (NumberOfCoins > 0) {
					Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
					Trackingtong.PlayOneShotOnSecondary(Sounds[9].Clip);
					Dialogger.Dialogs = WonCoinsDialog;
				}
				else {
					Dialogger.Dialogs = NoCoinsDialog;
				}
				Dialogger.enabled = true;
				CurrState = Staters.PosCoinsSuccessTalk;
			}
		}
	}

	//when answer is over, will set communicate that to dialog screen.
	//will see if the counter is not eh last question and switch to dialog if needed.
	//will switch to coin feeding if last question was answered.
	void PostDialoggingM() {
		if (!Dialogger.enabled) {
			PlayerStall.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			// Cash is added only for a correct answer, and only once per question, because this
			// state is left in the same frame.
			if (Success) { NumberOfCoins += Questions[QuestionCounter].CorrectAnswerCash; }
			
			// The last valid index is Count - 1, so the counter stops there and the quiz moves on
			// to coins.
			if (QuestionCounter < Questions.Count - 1) {
				++QuestionCounter;
				Dialogger.Dialogs = Questions[QuestionCounter].IntroDialog;
				Dialogger.enabled = true;
				CurrState = Staters.QuestionDialogging;
			}
			else {
				// CoinsCounter counts the spawns down, while NumberOfCoins keeps the total.
				CoinsCounter = NumberOfCoins;
                ConfettiParts.loop = true;
				ConfettiParts.Play();
				if (NumberOfCoins <= 0) { Trackingtong.PlayOneShotOnSecondary(Sounds[8].Clip); }
				CurrState = Staters.FeedingCoins;
			}
		}
	}

	//Switches through question mechanics.
	//Selecting will read the input and simply select, can only switch to four selections meanwhile answer time runs out.
	//Blinking will wait an specific time amount and blink a few times.
	//Answering switches val to selected answer and declares if it was correct or not. concludes with burning a question
	//based on correct selection.
	void QuestioningM () {
		float CurrTime = Time.time;

		switch (QuestionState) {
			case QuestionStates.Selecting:
				
				switch (CurrSelection) {
					// Answers sit in a 2x2 grid, A B over C D. Up and down both jump to the other
					// row, and left and right both jump to the other column.
					case QuizzQuestionsBuilder.Answers.AnswerA:
						SelectSwitchingM(QuizzQuestionsBuilder.Answers.AnswerC,
										 QuizzQuestionsBuilder.Answers.AnswerC,
										 QuizzQuestionsBuilder.Answers.AnswerB,
										 QuizzQuestionsBuilder.Answers.AnswerB);
					break;

					case QuizzQuestionsBuilder.Answers.AnswerB:
						SelectSwitchingM(QuizzQuestionsBuilder.Answers.AnswerD,
						                 QuizzQuestionsBuilder.Answers.AnswerD,
						                 QuizzQuestionsBuilder.Answers.AnswerA,
						                 QuizzQuestionsBuilder.Answers.AnswerA);
						break;
					case QuizzQuestionsBuilder.Answers.AnswerC:
						SelectSwitchingM(QuizzQuestionsBuilder.Answers.AnswerA,
						                 QuizzQuestionsBuilder.Answers.AnswerA,
						                 QuizzQuestionsBuilder.Answers.AnswerD,
						                 QuizzQuestionsBuilder.Answers.AnswerD);
						break;
					case QuizzQuestionsBuilder.Answers.AnswerD:
						SelectSwitchingM(QuizzQuestionsBuilder.Answers.AnswerB,
						                 QuizzQuestionsBuilder.Answers.AnswerB,
						                 QuizzQuestionsBuilder.Answers.AnswerC,
						                 QuizzQuestionsBuilder.Answers.AnswerC);
						break;
				}
				// Runs after navigation, so a move and a press in the same frame confirm the new
				// selection.
				SelectM();
				break;

			case QuestionStates.Blinking:
				// Values[0] is the end of blinking. When it passes, Values[1] becomes the reveal
				// time Values[8] later, and the right or wrong sound plays at once.
				if (CurrTime > Values[0].ParamValue) {
					Values[1].ParamValue = CurrTime + Values[8].ParamValue;
					bool anni = false;
					for (int i = 0; i < Questions[QuestionCounter].CorrectAnswers.Length; ++i) {
						if (CurrSelection == Questions[QuestionCounter].CorrectAnswers[i]) {
						 		anni = true;
							break;
						}
					}
					if (anni) { Trackingtong.PlayOneShotOnSecondary(Sounds[10].Clip); }
					else { Trackingtong.PlayOneShotOnSecondary(Sounds[11].Clip); }
					QuestionState = QuestionStates.Answering;
				}

				// Until then, Values[1] toggles Blinker every Values[6] seconds. On the frame that
				// switches to Answering, Values[1] has just moved ahead, so no extra toggle
				// happens.
				if (CurrTime > Values[1].ParamValue) {
					Blinker = !Blinker;
					Trackingtong.PlayOneShotOnSecondary(Sounds[7].Clip);
					Values[1].ParamValue = CurrTime + Values[6].ParamValue;
				}
				break;

			case QuestionStates.Answering:
				// Values[1] here is the reveal deadline set when blinking ended.
				if (CurrTime > Values[1].ParamValue) {
					if (Questions[QuestionCounter].CorrectAnswers.Length > 0) {
						bool anni = false;
						for (int i = 0; i < Questions[QuestionCounter].CorrectAnswers.Length; ++i) {
							if (CurrSelection == Questions[QuestionCounter].CorrectAnswers[i]) {
						 		anni = true;
								break;
							}
						}
						if (anni) {
							ConfettiParts.Play();
							Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
							Trackingtong.PlayOneShotOnSecondary(Sounds[9].Clip);
							Success = true;
						}
						else {
							Trackingtong.PlayOneShotOnSecondary(Sounds[8].Clip);
							Success = false;
						}
					}
					else {
						Trackingtong.PlayOneShotOnSecondary(Sounds[8].Clip);
						Success = false;
					}
					// The dialog follows the chosen answer, not whether it was correct.
					switch (CurrSelection) {
						case QuizzQuestionsBuilder.Answers.AnswerA:
							Dialogger.Dialogs = Questions[QuestionCounter].AnswerDialogA;
							break;
						case QuizzQuestionsBuilder.Answers.AnswerB:
							Dialogger.Dialogs = Questions[QuestionCounter].AnswerDialogB;
							break;
						case QuizzQuestionsBuilder.Answers.AnswerC:
							Dialogger.Dialogs = Questions[QuestionCounter].AnswerDialogC;
							break;
						case QuizzQuestionsBuilder.Answers.AnswerD:
							Dialogger.Dialogs = Questions[QuestionCounter].AnswerDialogD;
							break;
					}
					Dialogger.enabled = true;
					CurrState = Staters.QuestionPostDialogging;
				}
				break;
		}
	}
	
	//Enacts the selecting method, with 0 timeout wait will pass to press method method.
	void SelectM () {
		switch (PlayerStall.Explorer.CurrentInput) {
			case Explore_Movement.InputType.MouseAndKey:
				if (Input.GetKeyDown(KeyCode.Return)) { SelectPressM(); }
				break;

			case Explore_Movement.InputType.PcController:
				if (Input.GetButtonDown("joystick button 0")) { SelectPressM(); }
				break;
		}
		float CurrTime = Time.time;
		// When answer time runs out, the current selection is confirmed as if pressed.
		if (CurrTime > Values[0].ParamValue) { SelectPressM(); }
	}

	//advises of a selection press, chaonging to blinking state.
	void SelectPressM () {
		float CurrTime = Time.time;
		// Values[0] becomes the end of blinking, and Values[1] the first blink toggle.
		Values[0].ParamValue = CurrTime + Values[7].ParamValue;
		Values[1].ParamValue = CurrTime + Values[6].ParamValue;
		Trackingtong.PlayOneShotOnSecondary(Sounds[6].Clip);
		QuestionState = QuestionStates.Blinking;
	}

	//switches through options based on the direction button pressed.
	void SelectSwitchingM (QuizzQuestionsBuilder.Answers Up,
	                       QuizzQuestionsBuilder.Answers Down,
	                       QuizzQuestionsBuilder.Answers Left,
	                       QuizzQuestionsBuilder.Answers Right) {

		switch (PlayerStall.Explorer.CurrentInput) {
			case Explore_Movement.InputType.MouseAndKey:
				if (Input.GetKeyDown(KeyCode.UpArrow)) {
					CurrSelection = Up;
					Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);
				}
				else if (Input.GetKeyDown(KeyCode.DownArrow)) {
					CurrSelection = Down;
					Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);
				}
				else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
					CurrSelection = Left;
					Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);
				}
				else if (Input.GetKeyDown(KeyCode.RightArrow)) {
					CurrSelection = Right;
					Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);
				}
				break;

			case Explore_Movement.InputType.PcController:
				float StickX = Input.GetAxis("X axis");
				float StickY = Input.GetAxis("Y axis");
				// Dead zone of ±0.5 on both axes. Vertical is checked first, so a diagonal counts
				// as up or down.
				if (StickX >= -0.5f && StickX <= 0.5f && StickY >= -0.5f && StickY <= 0.5f) {
					if (LimitedStick) { LimitedStick = false; }	
				}
				else if (StickY > 0.5f && !LimitedStick) {
					CurrSelection = Up;
					Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);
					LimitedStick = true;
				}
				else if (StickY < -0.5f && !LimitedStick) {
					CurrSelection = Down;
					Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);
					LimitedStick = true;
				}
				else if (StickX < -0.5f && !LimitedStick) {
					CurrSelection = Left;
					Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);
					LimitedStick = true;
				}
				else if (StickX > 0.5f && !LimitedStick) {
					CurrSelection = Right;
					Trackingtong.PlayOneShotOnSecondary(Sounds[5].Clip);
					LimitedStick = true;
				}
				break;
		}
	}

	//wait for wait time before beging the questioning period.
	void AwaitingQuestionM () {
		float CurrTime = Time.time;
		// Values[0] was set Values[4] after the question dialog ended. Answer time then runs for
		// Values[5] seconds.
		if (CurrTime > Values[0].ParamValue) {
			Values[1].ParamValue = CurrTime;
			Values[0].ParamValue = Values[1].ParamValue + Values[5].ParamValue;
			Trackingtong.PlayOneShotOnSecondary(Sounds[4].Clip);
			QuestionState = QuestionStates.Selecting;
			CurrState = Staters.Questioning;
		}
	}

	//when dialoging finishes, the Awaiting question state starts and reset vars
	void QuestionTalkM () {
		if (!Dialogger.enabled) {
			PlayerStall.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			// Each question starts with A selected and the stick latch cleared.
			CurrSelection = QuizzQuestionsBuilder.Answers.AnswerA;
			LimitedStick = false;
			LimitedPress = false;
			Values[1].ParamValue = Time.time;
			Values[0].ParamValue = Values[1].ParamValue + Values[4].ParamValue;
			CurrState = Staters.AwatingQuestion;
		}
	}

	//when dawning state, will deploy the screen ande when above an specific point will switch to question dialog.
	void DawnningM () {
		// Slides down by Values[3] per frame until BaseRect.y reaches Values[2].
		if (BaseRect.y < Values[2].ParamValue) {
			BaseRect.y += Values[3].ParamValue;
		}
		else {
			Trackingtong.MakeSceneTypeM(MusicBoxScript.SceneTypes.LowerNormal);
			Trackingtong.AuSourceStopper(PlayerStall.PlayerS.audio);
			Dialogger.Dialogs = Questions[QuestionCounter].IntroDialog;
			Dialogger.enabled = true;
			CurrState = Staters.QuestionDialogging;
		}	
	}

	//after intro dilaog finishes, will dawn the question state.
	void IntroDialogM () {
		if (!Dialogger.enabled) {
			PlayerStall.Explorer.Over_State = Explore_Movement.Player_States.Interacting;
			Trackingtong.PlayOneShotOnSecondary(Sounds[3].Clip);
			Trackingtong.PlayOneShotOnSecondary(Sounds[9].Clip);
			Trackingtong.PlayOneShotOnSecondary(Sounds[2].Clip);
			CurrState = Staters.DawningScreen;
		}
	}

	//after the animation ends change to intro dialog.
	void AppearingM () {
		// Plain assignment, so repeating it every frame keeps a single handler instead of stacking
		// them.
		PuzzleMinator.AnimationCompleted = AppearingDelgator;
	}

	//delegating func used when animation ends to switch the next state, 
	//being dialog while the man is enacting his slightly looped animation.
	void AppearingDelgator (tk2dSpriteAnimator Amminator, tk2dSpriteAnimationClip Clipper) {
		// The handler stays attached, so later clips that complete, such as the leaving animation,
		// also call it. This check keeps them from restarting the intro.
		if (CurrState == Staters.AppearingMan) {
			PuzzleManStand.GetComponent<ImpromptuPuzzleManScript>().CurrentState = ImpromptuPuzzleManScript.ImpromptuStates.Talking;
			PuzzleMinator.Play(Anims[0].Text);
			DialogObjt.transform.position = PlayerStall.PlayerS.transform.position;
			Dialogger.Dialogs = IntroDialog;
			Dialogger.enabled = true;
			CurrState = Staters.IntroDialog;
		}
	}

	//will wait for stall to be used, when the stall tells us the player used then will activate the sand screen
	//will set the main girl state to Interacting
	//will set the switch over of the camera to a stationary point.
	//And set the quiz master states up for appearing state.
	void InactiveM () {
		if (PlayerStall.CurrState != QuizzStallScr.Staters.Inactive) {
			CameraMan = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
			// The camera anchor is the midpoint between the quiz master and the stall.
			AnchorObjt.transform.position = Vector3.Lerp(PuzzleManStand.transform.position,PlayerStall.transform.position,0.5f);
			CameraMan.OtherToFollow = AnchorObjt;
			CameraMan.CurrentStates = Character_Follow.CameraStates.FollowingOther;
			Dusters.SetActive(true);
			PuzzleManStand.SetActive(true);
            if (Sounds.Count > 0) { Trackingtong.PlayOneShotOnSecondary(Sounds[0].Clip); }
			PlayerStall.PlayerS.GetComponent<HudAlphaManager>().MakeDispM();
			CurrState = Staters.AppearingMan;
		}
	}
}
