/*
 * Drives a quiz show scene and a sky scene through the engine loop and checks what they leave
 * behind. The first test builds the player, a shared dialog object, the Puzzle Man stand, a stall
 * with a name text and a quiz manager holding two questions. It then drops the player onto the
 * stall, talks through every dialog with Drive and answers with the arrow keys and Return. Finally
 * it checks the coins spawned, the coin dialog, the loaded scene and the TakenByGhost pref. The
 * second test samples the skybox tint and a cloud's colour for 150 frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Q = QuizzManagerScr.Staters;
using A = QuizzQuestionsBuilder.Answers;

public class J32_QuizShowTests : SceneTest {
	/// <summary>
	/// Wraps one line as a single-entry dialog list spoken by Puzzle Man, with empty second and
	/// third lines; every intro, answer, coin and end dialog in this file is built this way.
	/// </summary>
	static List<DialogBuilder> Says (string line) {
		return new List<DialogBuilder> { new DialogBuilder { Name = "Puzzle Man", Line1 = line, Line2 = "", Line3 = "" } };
	}

	/// <summary>
	/// The question text q is also the prefix of each answer string, so answer B of question "One"
	/// reads "One AnswerB", which the first test looks for in GUI.DrawList; only right is listed as
	/// correct, it pays 3 cash, and each answer dialog just says its letter.
	/// </summary>
	static QuizzQuestionsBuilder Question (string q, A right) {
		Func<A, QuizzAnswersBuilder> answer = a => new QuizzAnswersBuilder { Answer = a, AnswerString = q + " " + a };
		return new QuizzQuestionsBuilder { IntroDialog = Says(q), QuestionLine1 = q, QuestionLine2 = "", CorrectAnswers = new[] { right }, CorrectAnswerCash = 3,
			AnswerA = answer(A.AnswerA), AnswerB = answer(A.AnswerB), AnswerC = answer(A.AnswerC), AnswerD = answer(A.AnswerD),
			AnswerDialogA = Says("A"), AnswerDialogB = Says("B"), AnswerDialogC = Says("C"), AnswerDialogD = Says("D") };
	}

	// runs the frames, talking through every dialog with Return, until the condition holds
	static bool Drive (DialogScript talk, Func<bool> until, int frames = 2000) {
		// The condition is checked before each frame, so one already true returns at once without
		// pressing or running anything; a frame is spent on Press while the dialog is enabled and
		// on Run(1) otherwise.
		for (int f = 0; f < frames; f++) {
			if (until())
				return true;
			if (talk.enabled)
				Press(KeyCode.Return);
			else
				Run(1);
		}
		// Giving up after frames iterations, 2000 by default, lets the caller's Assert.True fail
		// instead of looping forever.
		return false;
	}

	[Fact]
	public void LandingOnTheStallStartsTheQuizzitoAndARightAnswerPaysCoinsBeforeTheGhostTakesThePlayer () {
		// Save file 1 is named Alexa, and the stall's name text is later expected to read Alexa.
		PlayerPrefs.SetInt("CurrentFilePref", 1);
		PlayerPrefs.SetString("FileName1", "Alexa");
		Explore_Movement m = Rig.Player();
		// Each added player component is passed through Rig.Fill before the quiz starts.
		foreach (Type t in new[] { typeof(HudAlphaManager), typeof(GuiCharacterElements2), typeof(GuiCharacterElements3), typeof(PlayerExperienceTracker), typeof(PotionHandlerScript) })
			Rig.Fill((MonoBehaviour)m.gameObject.AddComponent(t));
		m.GetComponent<PlayerExperienceTracker>().RequiredEXP = 100;
		GameObject handy = Rig.Hold(new GameObject("Mr Handy"), false, typeof(MrHandyCharacterScript));
		GameObject handyMan = Rig.Hold(new GameObject("Mr Handy Manager"), false, typeof(MrHandyManagerScript));
		// The manager is linked to its character before it is activated.
		handyMan.GetComponent<MrHandyManagerScript>().MrHandy = handy;
		handyMan.SetActive(true);

		GameObject talkObj = Rig.Hold(new GameObject("Quizz Dialog"), false, typeof(DialogIconScript), typeof(DialogBoxScript), typeof(DialogScript));
		DialogScript talk = talkObj.GetComponent<DialogScript>();
		// The dialog is disabled before its object is activated, so nothing is spoken until the
		// quiz enables it, and Drive keys off talk.enabled.
		talk.enabled = false;
		talkObj.SetActive(true);
		GameObject stand = Obj("Puzzle Man Stand", x: 8, y: 1);
		Add<tk2dSprite>(stand);
		Add<tk2dSpriteAnimator>(stand);
		Rig.Fill(Add<ImpromptuPuzzleManScript>(stand, p => { p.DialogObjt = talkObj; p.AppearingAnim = "Puzzle Man Appear"; p.IdleAnim = "Puzzle Man Talk"; p.ChasquidoTime = 1000; }));
		GameObject name = Obj("Player Name");
		Add<UnityEngine.UI.Text>(name);
		Add<QuizzNameGetterScr>(name);
		GameObject stallObj = Obj("Quizz Stall", x: 4, y: 0.2f);
		Box(stallObj).size = new Vector3(1, 0.4f, 1);
		QuizzStallScr stall = Add<QuizzStallScr>(stallObj, s => { s.NameObjt = name; s.OffsetY = 1.5f; });
		// Coll is a non-public field, so it is set through reflection to the stall's own box
		// collider.
		typeof(QuizzStallScr).GetField("Coll", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(stall, stallObj.GetComponent<BoxCollider>());
		Rig.Hold(Rig.Fill(stall).StageObjt, true, typeof(tk2dSpriteAnimator));
		stallObj.SetActive(true);
		GameObject quizObj = Obj("Quizz Manager");
		QuizzManagerScr quiz = Add<QuizzManagerScr>(quizObj, q => {
			q.ToLoadScene = "Ghost Scene";
			q.PlayerStall = stall;
			q.PuzzleManStand = stand;
			q.DialogObjt = talkObj;
			q.IntroDialog = Says("Welcome to the Quizzito!");
			q.Questions = new List<QuizzQuestionsBuilder> { Question("One", A.AnswerB), Question("Two", A.AnswerC) };
			q.EndDialog = Says("Off you go");
			q.WonCoinsDialog = Says("Coins!");
			q.NoCoinsDialog = Says("No coins");
		});
		Rig.Fill(quiz);
		// Each value is written into quiz.Values by index, so this array's order must match the
		// order of Values.
		float[] values = { 0, 0, 50, 10, 0.1f, 10, 0.05f, 0.3f, 0.3f, 0, 0.1f, 0.1f, 0.2f, 0.1f, 1 };	// screen 50 down by 10s, waits, blinks, fades, coins 0.1 s apart
		for (int i = 0; i < values.Length; i++)
			quiz.Values[i].ParamValue = values[i];
		quizObj.SetActive(true);
		Run(3);

		// The player starts above the stall at x 4 and lands on it within 60 frames; afterwards it
		// sits at y 0.2 + OffsetY 1.5 = 1.7.
		m.transform.position = new Vector3(4, 2.5f, 0);
		Assert.True(EngineLoop.RunUntil(() => stall.Used, 60));
		Run(2);
		NoErrors();
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		Assert.Equal(new Vector2(4, 1.7f), (Vector2)m.transform.position);
		Assert.Equal("Alexa", name.GetComponent<UnityEngine.UI.Text>().text);
		Assert.True(stand.activeSelf);
		// Drive talks through the intro until Questioning, after which the first question's answer
		// B text has been drawn.
		Assert.True(Drive(talk, () => quiz.CurrState == Q.Questioning));
		NoErrors();
		Assert.Contains(GUI.DrawList, d => d.Text == "One AnswerB");
		// RightArrow moves the selection from A to B and Return confirms it, B being the right
		// answer to "One".
		Press(KeyCode.RightArrow);
		Press(KeyCode.Return);
		Assert.Equal(A.AnswerB, quiz.CurrSelection);
		// Drive talks through the answer dialog and waits for question Two to reach Selecting; the
		// Return that follows confirms A, while C is correct.
		Assert.True(Drive(talk, () => quiz.CurrState == Q.Questioning && quiz.QuestionState == QuizzManagerScr.QuestionStates.Selecting));
		Press(KeyCode.Return);	// A: wrong
		// The success talk follows the coins, and its dialog is the WonCoinsDialog line "Coins!".
		Assert.True(Drive(talk, () => quiz.CurrState == Q.PosCoinsSuccessTalk));
		Assert.Equal(3, UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == "CoinsFab(Clone)"));	// the first answer's 3
		Assert.Equal("Coins!", talk.Dialogs[0].Line1);
		// The run to the scene load gets 4000 frames, twice Drive's default; the load goes to
		// ToLoadScene and leaves TakenByGhost at 1.
		Assert.True(Drive(talk, () => Application.LoadedLevels.Count > 0, 4000));
		NoErrors();
		Assert.Equal("Ghost Scene", Application.LoadedLevels[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("TakenByGhost"));
	}

	[Fact]
	public void TheSkyTintDriftsBetweenItsColoursAndTheCloudsFollowTheOtherColour () {
		// The tint is read back from RenderSettings.skybox every frame, so a skybox material must
		// exist first.
		RenderSettings.skybox = new Material((Shader)null);
		GameObject sky = Obj("SkyBox Color Modder Scr");
		QuizzSceneSkyColorChangerScr mod = Add<QuizzSceneSkyColorChangerScr>(sky, c => {
			c.Colors = new[] { Color.red, Color.blue, Color.green };
			c.OtherColors = new[] { Color.yellow, Color.cyan, Color.black };
			c.LerpSpeed = 0.2f;
			c.MinColorTime = c.MaxColorTime = 0.3f;
		});
		sky.SetActive(true);
		GameObject cloud = Obj("Quizz Cloud");
		tk2dSprite sprite = Add<tk2dSprite>(cloud);
		// This 0.5 alpha is asserted unchanged after 150 frames, so the colourer must touch only
		// the colour channels.
		sprite.color = new Color(1, 1, 1, 0.5f);
		QuizzCloudColorerScr colorer = Rig.Fill(Add<QuizzCloudColorerScr>(cloud));
		colorer.Values[2].ParamValue = colorer.Values[3].ParamValue = 0.2f;
		colorer.Values[5].ParamValue = colorer.Values[6].ParamValue = 0.5f;
		cloud.SetActive(true);
		List<Color> tints = new List<Color>();
		for (int f = 0; f < 150; f++) {
			Run(1);
			tints.Add(RenderSettings.skybox.GetColor("_Tint"));
		}
		// More than ten distinct tints means intermediate colours were drawn, not only the three
		// listed.
		Assert.True(tints.Distinct().Count() > 10);
		Assert.All(tints, t => Assert.True(t.g == 0 && t.r + t.b > 0.99f, t.ToString()));	// between red and blue: the last colour is never drawn
		Assert.Equal(0.5f, sprite.color.a);
		// The cloud's red and blue differ from the changer's OtherCurrColor by less than 0.2
		// combined.
		Assert.True(Mathf.Abs(sprite.color.r - mod.OtherCurrColor.r) + Mathf.Abs(sprite.color.b - mod.OtherCurrColor.b) < 0.2f);
	}
}
