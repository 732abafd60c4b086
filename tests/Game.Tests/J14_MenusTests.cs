using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J14_MenusTests : SceneTest {
	[Fact]
	public void ControlsSplashFadesInWaitsAndLoadsMainMenu () {
		GameObject splash = Obj("Controls Splasher");
		ControlsSplasher splasher = Add<ControlsSplasher>(splash, s => {
			s.Filter = new Texture2D(1, 1);
			s.FadeSpeed = 0.1f;
			s.WaitTime = 1;
			s.Spritters = new tk2dSprite[] { Add<tk2dSprite>(new GameObject("Controls")) };
		});
		splash.SetActive(true);
		Run(12);
		Assert.Equal(ControlsSplasher.Staters.Waiting, splasher.CurrState);
		Assert.Empty(Application.LoadedLevels);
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
		scr.FloatVals[0].ParamValue = 0.5f;
		scr.FloatVals[2].ParamValue = 0.05f;
		roll.SetActive(true);
		scene.SetActive(true);
		Run(40);
		Assert.Equal(CreditsSceneScr.States.WaitingCredits, scr.CurrState);
		Assert.True(credits[1].transform.position.y > -1 && credits[1].CurrState == CreditsObjtsManagerScr.Staters.Rising);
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
		foreach (int i in new[] { 3, 8, 10 })
			prologue.Vals[i].ParamValue = 0.1f;
		prologue.Vals[9].ParamValue = 0.5f;
		go.SetActive(true);
		Run(30);
		Assert.Equal(skip ? DemoProgScr.States.AwaitingTester : DemoProgScr.States.Prologuing, prologue.CurrState);
		Assert.Equal(DemoProgScr.ProloguingStates.WritingText, prologue.CurrProgState);
		if (skip)
			Press(KeyCode.Backspace);
		else {
			Assert.Equal("L", prologue.Stringers[0]);
			Press(KeyCode.Return);
			Assert.Equal("Long ago.", prologue.Stringers[0]);
			Run(30);
			Assert.Equal(DemoProgScr.ProloguingStates.AwaitingTextPress, prologue.CurrProgState);
			Assert.Contains(GUI.DrawList, d => d.Text == "Long ago.");
			Press(KeyCode.Return);
		}
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 200));
		NoErrors();
		Assert.Equal(skip ? "Downstairs Save Scene" : "Castle Intro Hallway", Application.LoadedLevels[0]);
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
		Assert.True(pause.enabled && m.GetComponent<MenuBlackScreenScript>().enabled);
		Assert.Equal(Explore_Movement.Player_States.Paused, m.Over_State);
		Assert.Contains(GUI.DrawList, d => d.Text == "Resume");
		Assert.Contains(GUI.DrawList, d => d.Text == "Quit");
		Press(KeyCode.DownArrow);
		Assert.Equal(PauseMenuScript.StartMenuOptions.Quit, pause.MenuSelection);
		Assert.Empty(Application.LoadedLevels);
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal("Main Menu", Application.LoadedLevels[0]);
	}
}
