/*
 * Exercises the splash, credits, prologue, pause, end-of-demo and main menu flows. Each test
 * builds the objects a scene needs, fills fields through Add callbacks and Rig.Fill, then drives
 * frames and key presses. It asserts on states, GUI.DrawList, PlayerPrefs and
 * Application.LoadedLevels. A level load shows up as an entry in LoadedLevels, so the tests wait
 * on that list with RunUntil and then call NoErrors. Logo and MainMenu build the logo and
 * menu-scene fixtures, and MainMenu runs until the file list is drawn, so every menu test starts
 * from the same point.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J14_MenusTests : SceneTest {
	[Fact]
	public void ControlsSplashFadesInWaitsAndLoadsMainMenu () {
		GameObject splash = Obj("Controls Splasher");
		ControlsSplasher splasher = Add<ControlsSplasher>(splash, s => {
			// A 1×1 texture serves as the fade filter; with FadeSpeed 0.1 the asserts expect the
			// fade-in to be over and the splasher Waiting after 12 frames.
			s.Filter = new Texture2D(1, 1);
			s.FadeSpeed = 0.1f;
			s.WaitTime = 1;
			s.Spritters = new tk2dSprite[] { Add<tk2dSprite>(new GameObject("Controls")) };
		});
		splash.SetActive(true);
		Run(12);
		Assert.Equal(ControlsSplasher.Staters.Waiting, splasher.CurrState);
		Assert.Empty(Application.LoadedLevels);
		// After WaitTime the splasher loads Main Menu and is destroyed, which the == null check
		// below detects.
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 200));
		NoErrors();
		Assert.Equal("Main Menu", Application.LoadedLevels[0]);
		Assert.True(splasher == null);
	}

	[Fact]
	public void ReturnSkipsTheCreditsWhichThenLoadTheEndScene () {
		Rig.Wired("Music Box", "MusicBox", typeof(AudioSource), typeof(SpectrumDetektor), typeof(MusicBoxScript));
		GameObject roll = Obj("Demo Credits");
		CreditsObjtsManagerScr[] credits = new CreditsObjtsManagerScr[2];
		for (int i = 0; i < 2; i++) {
			// Each credit line starts one unit below the last (y 0 and -1) and rises at Speed 1
			// toward y 100.
			GameObject line = Obj("Credit " + i, y: -i);
			line.transform.parent = roll.transform;
			credits[i] = Rig.Fill(Add<CreditsObjtsManagerScr>(line, c => {
				c.Texters = new[] { Add<TextMesh>(line) };
				c.Speed = 1;
				c.TargetY = 100;
				c.AlphaLerpSpeed = 0.2f;
				c.AlphaZeroOffset = 0.01f;
			}));
			line.SetActive(true);
		}
		DemoCreditsManagerScr demo = Add<DemoCreditsManagerScr>(roll);
		GameObject scene = Obj("Credits Scene");
		CreditsSceneScr scr = Rig.Fill(Add<CreditsSceneScr>(scene, s => {
			s.TheEndScene = new Object { name = "The End Scene" };
			s.DemoCreditsScr = demo;
		}));
		// FloatVals 0 and 2 are set to short values so the scene reaches WaitingCredits within the
		// 40 frames below.
		scr.FloatVals[0].ParamValue = 0.5f;
		scr.FloatVals[2].ParamValue = 0.05f;
		roll.SetActive(true);
		scene.SetActive(true);
		Run(40);
		Assert.Equal(CreditsSceneScr.States.WaitingCredits, scr.CurrState);
		// The second line is still Rising and has moved above its start of -1 when Return is
		// pressed.
		Assert.True(credits[1].transform.position.y > -1 && credits[1].CurrState == CreditsObjtsManagerScr.Staters.Rising);
		// Return cuts the credits short: every line ends in Done, and the scene loads the level
		// named by TheEndScene.
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 200));
		NoErrors();
		Assert.Equal("The End Scene", Application.LoadedLevels[0]);
		Assert.All(credits, c => Assert.Equal(CreditsObjtsManagerScr.Staters.Done, c.CurrState));
	}

	[Theory]
	[InlineData(0, "Hero Idle")]
	[InlineData(1, "Player Idle")]
	public void MenuCharacterShowsTheHeroUnlessTheVillainPrefIsSet (int villain, string clip) {
		// Pref 0 expects the Hero Idle clip, and pref 1 expects the Player Idle clip with
		// CharacterDisplay set to Player.
		PlayerPrefs.SetInt("DisplayVillainOnMainMenu", villain);
		GameObject hero = Obj("Menu Character");
		Add<tk2dSprite>(hero);
		tk2dSpriteAnimator anim = Add<tk2dSpriteAnimator>(hero);
		MainMenuCharacterScript menu = Add<MainMenuCharacterScript>(hero, m => {
			m.HeroIdle = "Hero Idle";
			m.PlayerIdle = "Player Idle";
		});
		hero.SetActive(true);
		Run(1);
		Assert.True(anim.IsPlaying(clip));
		Assert.Equal(villain == 1, menu.CharacterDisplay == MainMenuCharacterScript.CharacterChose.Player);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PrologueAdvancesOnReturnToTheNextSceneAndTheTesterScreenSkipsIt (bool skip) {
		// File 2 is current and MetTheKing is 1, the only pref in the Data Manager's list, so a
		// skip is expected to copy it as MetTheKingFile2.
		PlayerPrefs.SetInt("CurrentFilePref", 2);
		PlayerPrefs.SetInt("MetTheKing", 1);
		Explore_Movement m = Rig.Player();
		GamePlayerPrefList data = GameObject.Find("Data Manager").GetComponent<GamePlayerPrefList>();
		data.PrefList = new List<PrefsBuilderScript> { new PrefsBuilderScript("MetTheKing", 1) };
		GameObject go = Obj("Prologue");
		DemoProgScr prologue = Rig.Fill(Add<DemoProgScr>(go, p => {
			p.Explorer = m;
			p.DataLister = data;
			p.Testing = skip;
			p.NextScene = "Castle Intro Hallway";
			p.SkipScene = "Downstairs Save Scene";
			p.Sliders = new List<PrologueSlidersBuilder> { new PrologueSlidersBuilder() };
			p.Sliders[0].Texters.Add(new PrologueSliderTextBuilder { TextLines = new[] { "Long ago." } });
		}));
		// These Vals entries are set to short values so the prologue reaches its text within 30
		// frames.
		foreach (int i in new[] { 3, 8, 10 })
			prologue.Vals[i].ParamValue = 0.1f;
		prologue.Vals[9].ParamValue = 0.5f;
		go.SetActive(true);
		Run(30);
		// With Testing on, the prologue waits on the tester screen, where Backspace skips to
		// SkipScene.
		Assert.Equal(skip ? DemoProgScr.States.AwaitingTester : DemoProgScr.States.Prologuing, prologue.CurrState);
		Assert.Equal(DemoProgScr.ProloguingStates.WritingText, prologue.CurrProgState);
		if (skip)
			Press(KeyCode.Backspace);
		else {
			// The text is written a letter at a time: after 30 frames only L shows, and Return
			// completes the line at once.
			Assert.Equal("L", prologue.Stringers[0]);
			Press(KeyCode.Return);
			Assert.Equal("Long ago.", prologue.Stringers[0]);
			Run(30);
			Assert.Equal(DemoProgScr.ProloguingStates.AwaitingTextPress, prologue.CurrProgState);
			Assert.Contains(GUI.DrawList, d => d.Text == "Long ago.");
			// A second Return, once the line waits for a press, moves on to NextScene.
			Press(KeyCode.Return);
		}
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 200));
		NoErrors();
		Assert.Equal(skip ? "Downstairs Save Scene" : "Castle Intro Hallway", Application.LoadedLevels[0]);
		// A skip records Skipped Scene as PastScene, saves SkipScene as file 2's scene and copies
		// the listed pref with the file suffix; the normal path writes none of these.
		Assert.Equal(skip ? "Skipped Scene" : "", PlayerPrefs.GetString("PastScene"));
		Assert.Equal(skip ? "Downstairs Save Scene" : "", PlayerPrefs.GetString("File2SaveScene"));
		Assert.Equal(skip ? 1 : 0, PlayerPrefs.GetInt("MetTheKingFile2"));
	}

	[Fact]
	public void PauseGuiFromEscapeShowsResumeAndQuitAndQuitLoadsTheMainMenu () {
		Explore_Movement m = Rig.Player();
		PauseMenuScript pause = m.GetComponent<PauseMenuScript>();
		// the inventory's screen is another object's (the player's own is the pause and game-over screen)
		m.GetComponent<PlayerInventory>().WhiteScreen = Rig.Wired("White Screen", "Untagged", typeof(MenuBlackScreenScript)).GetComponent<MenuBlackScreenScript>();
		Run(3);
		Press(KeyCode.Escape);
		// Escape enables the pause menu and the player's own screen and puts the player in Paused.
		Assert.True(pause.enabled && m.GetComponent<MenuBlackScreenScript>().enabled);
		Assert.Equal(Explore_Movement.Player_States.Paused, m.Over_State);
		Assert.Contains(GUI.DrawList, d => d.Text == "Resume");
		Assert.Contains(GUI.DrawList, d => d.Text == "Quit");
		// Down moves the selection from Resume to Quit, and nothing loads until Return confirms
		// it.
		Press(KeyCode.DownArrow);
		Assert.Equal(PauseMenuScript.StartMenuOptions.Quit, pause.MenuSelection);
		Assert.Empty(Application.LoadedLevels);
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal("Main Menu", Application.LoadedLevels[0]);
	}

	[Fact]
	public void EndOfDemoWalksStitchesInTalksShowsTheThanksInTurnAndLeavesForTheMenuOnlyOnEscape () {
		Rig.Player();
		MusicBoxScript box = Rig.Wired("Music Box", "MusicBox", typeof(AudioSource), typeof(SpectrumDetektor), typeof(MusicBoxScript)).GetComponent<MusicBoxScript>();
		// The box starts in Fighting so the end scene's switch to Exploring and LowerNormal can be
		// seen.
		box.CurrState = MusicBoxScript.BoxesState.Fighting;
		box.audio.clip = new AudioClip { name = "End Theme", samples = 44100 * 120 };
		GameObject roll = Obj("Demo Credits");
		DemoCreditsManagerScr credits = Add<DemoCreditsManagerScr>(roll);
		GameObject line = Obj("Credit");
		line.transform.parent = roll.transform;
		CreditsObjtsManagerScr credit = Rig.Fill(Add<CreditsObjtsManagerScr>(line, c => {
			c.Texters = new[] { Add<TextMesh>(line) }; c.Speed = 0.1f; c.TargetY = 100; c.AlphaLerpSpeed = 0.2f; c.AlphaZeroOffset = 0.01f;
		}));
		line.SetActive(true);
		GameObject stitches = Obj("Stitches");
		GameObject go = Obj("End Demo");
		// Talker builds the dialog on the End Demo object with Stitches saying one line.
		DialogScript talk = J08_DialogTests.Talker(go, "Stitches", "Thanks for playing");
		EndDemoScr end = Rig.Fill(Add<EndDemoScr>(go, e => { e.Stitches = stitches; e.StitchesPos = new Vector3(1, 2, 0); e.DemoCreditsScr = credits; }));
		// FloatVals set to short values so each timed phase finishes within the frame limits
		// below.
		end.FloatVals[0].ParamValue = 0.5f;
		end.FloatVals[1].ParamValue = 2;
		end.FloatVals[2].ParamValue = 0.25f;
		// Every sprite and text starts fully transparent, so the final fade-in to alpha 1 can be
		// checked.
		List<tk2dSprite> sprites = new List<tk2dSprite>();
		foreach (GameObject s in new[] { end.GreenLightObjt, end.GreenInputObjt, end.KickerObjt, end.KickerInputObjt, end.PressEndObjt })
			sprites.Add(Add<tk2dSprite>(s, k => k.color = new Color(1, 1, 1, 0)));
		TextMesh[] texts = { end.TankYou, end.ArmyText, end.ArmyText2, end.MinionText, end.MinionText2 };
		foreach (TextMesh t in texts)
			t.color = new Color(1, 1, 1, 0);
		foreach (GameObject o in new[] { roll, stitches, go })
			o.SetActive(true);
		Run(6);
		Assert.Equal(EndDemoScr.States.WaitingStitches, end.CurrState);
		// While waiting for Stitches, the full-screen filter is drawn at alpha 0 or below.
		Assert.Contains(GUI.DrawList, d => d.Texture == end.Filter && d.Color.a <= 0 && d.Rect.width == Screen.width);
		Assert.True(EngineLoop.RunUntil(() => end.CurrState == EndDemoScr.States.Talking, 100));
		NoErrors();
		Assert.Equal(MusicBoxScript.BoxesState.Exploring, box.CurrState);
		Assert.Equal(MusicBoxScript.SceneTypes.LowerNormal, box.SceneType);
		// Stitches ends at or just past (1, 2), less than 0.1 above it.
		Assert.True(stitches.transform.position.x >= 1 && stitches.transform.position.y >= 2 && stitches.transform.position.y < 2.1f);
		Assert.True(talk.enabled);
		// Up to six presses page through the dialog, and the loop stops as soon as the dialog is
		// disabled.
		for (int i = 0; i < 6 && talk.enabled; i++)
			Press(KeyCode.Return);
		Assert.False(talk.enabled);
		Run(10);
		Assert.Equal(EndDemoScr.States.WaitingCredits, end.CurrState);
		Assert.Equal(CreditsObjtsManagerScr.Staters.Rising, credit.CurrState);
		// Return during WaitingCredits takes the credit out of Rising, and the scene then reaches
		// Done with every sprite and text faded in.
		Press(KeyCode.Return);
		Assert.NotEqual(CreditsObjtsManagerScr.Staters.Rising, credit.CurrState);
		Assert.True(EngineLoop.RunUntil(() => end.CurrState == EndDemoScr.States.Done, 100));
		NoErrors();
		Assert.All(sprites, k => Assert.Equal(1, k.color.a, 3));
		Assert.All(texts, t => Assert.Equal(1, t.color.a, 3));
		// In Done, Return leaves the state as it is, and only Escape loads Main Menu.
		Press(KeyCode.Return);
		Assert.Equal(EndDemoScr.States.Done, end.CurrState);
		Press(KeyCode.Escape);
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 20));
		NoErrors();
		Assert.Equal("Main Menu", Application.LoadedLevels[0]);
	}

	[Fact]
	public void MenuLogoBouncesInThenGlidesAndShrinksToTheMenuAndBackAndTheEarthBallTurnsOnlyWhileRotting () {
		MainMenuLogoScr logo = Logo();
		GameObject go = logo.gameObject;
		tk2dSprite sprite = go.GetComponent<tk2dSprite>();
		// The cast gives the first ball state 1 and the second state 0; only the first is expected
		// to turn.
		GameObject[] balls = { Obj("Earth Ball"), Obj("Still Ball") };
		for (int i = 0; i < 2; i++)
			Add<EarthBallMenuScr>(balls[i], b => { b.RottSpeed = 90; b.CurrState = (EarthBallMenuScr.Staters)(1 - i); }).gameObject.SetActive(true);
		go.SetActive(true);
		Run(1);
		// Two frames after StartMeM the logo is still near its start, between 2.8 and 3.
		logo.StartMeM();
		Run(2);
		Assert.Equal(MainMenuLogoScr.Staters.Appearing, logo.CurrState);
		Assert.InRange(go.transform.position.y, 2.8f, 3);
		EngineLoop.RunSeconds(0.5f);
		Assert.Equal(MainMenuLogoScr.Staters.StartPressHolding, logo.CurrState);
		Assert.Equal(new Vector3(0, 2, 0), go.transform.position);
		// Setting CurrState directly starts the glide; after three frames the scale is partway
		// between 1 and 0.5.
		logo.CurrState = MainMenuLogoScr.Staters.TrasitioningToMenu;
		Run(3);
		Assert.InRange(go.transform.localScale.x, 0.51f, 0.99f);
		Assert.True(EngineLoop.RunUntil(() => logo.CurrState == MainMenuLogoScr.Staters.MenuHolding, 40));
		Assert.Equal(new Vector3(-3, 4, 0), go.transform.position);
		Assert.True(go.transform.localScale.x < 0.52f);
		logo.CurrState = MainMenuLogoScr.Staters.TrasitioningToLogo;
		Assert.True(EngineLoop.RunUntil(() => logo.CurrState == MainMenuLogoScr.Staters.StartPressHolding, 40));
		Assert.Equal(new Vector3(0, 2, 0), go.transform.position);
		Assert.Equal(1, sprite.color.a);
		// Faded drops the sprite alpha to 0 on the next frame.
		logo.CurrState = MainMenuLogoScr.Staters.Faded;
		Run(1);
		Assert.Equal(0, sprite.color.a);
		float turned = balls[0].transform.eulerAngles.z;
		EngineLoop.RunSeconds(1);
		// RottSpeed 90 turns the first ball by -90 degrees in one second, and DeltaAngle keeps the
		// check right when the angle wraps past 0 or 360.
		Assert.Equal(-90, Mathf.DeltaAngle(turned, balls[0].transform.eulerAngles.z), 1);
		Assert.Equal(Quaternion.identity, balls[1].transform.rotation);
	}

	// the menu logo, off: it bounces in for 0.5 s from 1 above (0, 2), and glides to (-3, 4) at half size
	static MainMenuLogoScr Logo () {
		GameObject go = Obj("Logo");
		Add<tk2dSprite>(go);
		MainMenuLogoScr logo = Rig.Fill(Add<MainMenuLogoScr>(go, l => {
			l.LogoPos = new Vector3(0, 2, 0); l.MenuPos = new Vector3(-3, 4, 0);
			l.LogoSizer = Vector3.one; l.MenuSizer = Vector3.one * 0.5f;
			l.BounceCurve = AnimationCurve.Linear(0, 1, 1, 0);
		}));
		// Values 0 to 2 keep what Rig.Fill gave them, and entries 3 to 6 get 0.5, 1, 0.01 and 0.3.
		float[] vals = { 0, 0, 0, 0.5f, 1, 0.01f, 0.3f };
		for (int i = 3; i < vals.Length; i++)
			logo.Values[i].ParamValue = vals[i];
		return logo;
	}

	// the "Main Menu" scene: the menu character, the Data Manager, the logo and the Menu Manager; runs until the file list shows
	static MainMenuScript MainMenu () {
		// Loading Main Menu first makes it the current level, so a later wait on loadedLevelName
		// only succeeds once another scene loads.
		Application.LoadLevel("Main Menu");
		EngineLoop.RunFrame();
		GameObject hero = Obj("Menu Character");
		Add<tk2dSprite>(hero);
		Add<tk2dSpriteAnimator>(hero);
		Add<MainMenuCharacterScript>(hero, c => { c.HeroIdle = "Hero Idle"; c.HeroRun = "Hero Run"; });
		// The Data Manager holds the menu character, which is later expected to switch to Hero Run
		// when a saved file loads.
		GamePlayerPrefList data = Add<GamePlayerPrefList>(Obj("Data Manager"), d => d.Character = hero);
		MainMenuLogoScr logo = Logo();
		GameObject go = logo.gameObject;
		MainMenuScript menu = Rig.Fill(Add<MainMenuScript>(Obj("Menu Manager"), m => { m.DataManager = data; m.Logo = logo; }));
		foreach (GameObject o in new[] { hero, data.gameObject, go, menu.gameObject })
			o.SetActive(true);
		// The menu is reached as a player would: wait for the logo to hold, press Return, wait for
		// the glide to the menu, then give one frame for the file list to draw.
		Assert.True(EngineLoop.RunUntil(() => logo.CurrState == MainMenuLogoScr.Staters.StartPressHolding, 100));
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => logo.CurrState == MainMenuLogoScr.Staters.MenuHolding, 100));
		Run(1);
		return menu;
	}

	[Fact]
	public void MainMenuNamesANewGameInAnEmptyFileAndStartsThePrologue () {
		MainMenuScript menu = MainMenu();
		// With no saved files, all three slots show Empty File.
		Assert.Equal(3, GUI.DrawList.FindAll(d => d.Text == "Empty File").Count);
		// Down moves from file 1 to file 2, and CurrentFilePref follows the selection.
		Press(KeyCode.DownArrow);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentFilePref"));
		Press(KeyCode.Return);
		Assert.Equal(MainMenuLogoScr.Staters.MenuHolding, menu.Logo.CurrState);
		// The typed text is appended to the name, and Backspace drops the trailing x, leaving Ann.
		Input.SetInputString("Annx");
		Run(1);
		Press(KeyCode.Backspace);
		Assert.Contains(GUI.DrawList, d => d.Text == "Ann");
		// Return confirms the name, fades the logo and starts the load; the Up press after it
		// leaves the chosen file at 2.
		Press(KeyCode.Return);
		Assert.Equal(MainMenuLogoScr.Staters.Faded, menu.Logo.CurrState);
		Press(KeyCode.UpArrow);
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentFilePref"));
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Prologue Scene", 200));
		NoErrors();
		Assert.Equal("Ann", PlayerPrefs.GetString("FileName2"));
		// File 1's name stays empty.
		Assert.Equal("", PlayerPrefs.GetString("FileName1"));
	}

	[Fact]
	public void MainMenuDeletesASavedFileGoesBackToTheLogoAndLoadsAnotherSavedFile () {
		// Files 1 and 3 are saved, and file 3 also has a per-file CanUseJump flag.
		PlayerPrefs.SetString("File1SaveScene", "Castle Tower");
		PlayerPrefs.SetString("FileName1", "Old");
		PlayerPrefs.SetString("File3SaveScene", "Forest Scene 3");
		PlayerPrefs.SetString("FileName3", "Kid");
		PlayerPrefs.SetInt("CanUseJumpFile3", 1);
		MainMenuScript menu = MainMenu();
		Assert.Contains(GUI.DrawList, d => d.Text == "Old");
		Assert.Contains(GUI.DrawList, d => d.Text == "Kid");
		// Delete on the selected file 1 clears its save scene and redraws its slot as Empty File.
		Press(KeyCode.Delete);
		Assert.Equal("", PlayerPrefs.GetString("File1SaveScene"));
		Assert.Equal("Empty File", GUI.DrawList.Find(d => d.Rect == menu.FileRects[0]).Text);
		// Backspace returns to the logo, and Return then brings the menu back.
		Press(KeyCode.Backspace);
		Assert.True(EngineLoop.RunUntil(() => menu.Logo.CurrState == MainMenuLogoScr.Staters.StartPressHolding, 100));
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => menu.Logo.CurrState == MainMenuLogoScr.Staters.MenuHolding, 100));
		// Up lands on file 3, as CurrentFilePref shows.
		Press(KeyCode.UpArrow);
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentFilePref"));
		Press(KeyCode.Return);
		Assert.Equal(MainMenuLogoScr.Staters.Faded, menu.Logo.CurrState);
		Assert.True(GameObject.Find("Menu Character").GetComponent<tk2dSpriteAnimator>().CurrentClip.name == "Hero Run");
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Forest Scene 3", 200));
		NoErrors();
		// Loading file 3 copies its CanUseJumpFile3 flag to the unsuffixed CanUseJump.
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseJump"));
	}
}
