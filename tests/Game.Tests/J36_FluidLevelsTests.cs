/*
 * Exercises the fluid-level puzzles. Stomp switches move local lava and factory fluid between
 * three levels, a timer cycles the lava, a main lab switch lowers its lava once, a flood scene
 * runs its sequence, and single lava switches rearm each other. Helpers build each piece from
 * plain objects and set non-public Manager fields through reflection. The tests drop the player
 * onto a switch by setting his position, then wait frame by frame for the manager's state to
 * change. Levels are indices into a list of heights, and several tests check the PlayerPrefs keys
 * the scripts write.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using States = Explore_Movement.Player_States;

public class J36_FluidLevelsTests : SceneTest {
	/// <summary>
	/// Wraps each float in a FloatsBuilder and keeps their order, so Floats(-3, -1, 1) gives levels
	/// 0, 1 and 2 at those heights.
	/// </summary>
	static List<FloatsBuilder> Floats (params float[] v) => v.Select(f => new FloatsBuilder { ParamValue = f }).ToList();

	// a stomp switch on the floor at x: big and small BoxCollider, the sprite it shows, the script with its manager wired
	static GameObject StompSwitch<T> (string name, float x, string sprite, Component manager, System.Action<T> wire = null) where T : MonoBehaviour {
		GameObject s = Obj(name, x: x, y: 0.2f);
		// Two boxes of different heights on one object. GetComponents returns them in the order
		// they were added, which the single switch test relies on when it expects [true, false].
		Box(s).size = new Vector3(1, 0.4f, 1);
		Box(s).size = new Vector3(1, 0.2f, 1);
		Add<tk2dSprite>(s).SetSprite(sprite);
		T scr = Add<T>(s, wire);
		// Manager is read as a non-public instance field of T. If a type lacks it, GetField
		// returns null and SetValue throws.
		typeof(T).GetField("Manager", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(scr, manager);
		s.SetActive(true);
		return s;
	}

	/// <summary>
	/// Places the player 2.5 above the floor at x, so he falls onto whatever switch stands there.
	/// </summary>
	static void LandOn (Explore_Movement m, float x) => m.transform.position = new Vector3(x, 2.5f, 0);

	// the local lava at levels -3, -1, 1, its up switch at x 4 and down switch at -4, the platforms riding it
	static LocalLavaManager LocalLava (float wait, float speed, params GameObject[] platforms) {
		GameObject lava = new GameObject("Local Lava");
		// The lava starts at -3, the height of level 0.
		lava.transform.position = new Vector3(0, -3, 0);
		GameObject man = Obj("Lava Manager");
		LocalLavaManager lm = Add<LocalLavaManager>(man, l => {
			l.LavaObject = lava;
			l.Platforms = platforms;
			l.SalsaLevels = Floats(-3, -1, 1);
			// Vals holds the wait and then the speed, in the order the callers pass them.
			l.Vals = Floats(wait, speed);
		});
		lm.UpperSwitch = StompSwitch<LocalLavaSwitchScr>("Lava Up Switch", 4, "Local lava switch 1", lm, s => s.Direction = LocalLavaSwitchScr.Directions.Upper);
		// The down switch keeps its default Direction; only the up switch is set to Upper.
		lm.DownerSwitch = StompSwitch<LocalLavaSwitchScr>("Lava Down Switch", -4, "Local lava switch 1", lm);
		man.SetActive(true);
		return lm;
	}

	[Fact]
	public void StompingTheUpSwitchRaisesTheLavaOneLevelWithItsPlatformsAndTheDownSwitchLowersIt () {
		Explore_Movement m = Rig.Player();
		// The platform starts 0.5 above the lava at -3, the same gap the riding check expects
		// later.
		GameObject plat = Obj("Lava Platform", x: -8, y: -2.5f);
		LocalLavaManager lm = LocalLava(0.5f, 4, plat);
		GameObject lava = lm.LavaObject, down = lm.DownerSwitch;
		LavaPlatBeahaviour platScr = Add<LavaPlatBeahaviour>(plat, p => p.LavaObject = lava);
		plat.SetActive(true);
		Run(3);
		Assert.Equal("Local lava switch 2", down.GetComponent<tk2dSprite>().CurrentSprite.name);	// at the bottom the down switch is spent

		LandOn(m, 4);
		// Landing on the up switch first starts the manager counting, with the player held in
		// Interacting, and only then starts the ascent.
		Assert.True(EngineLoop.RunUntil(() => lm.Counting, 100));
		NoErrors();
		Assert.Equal(States.Interacting, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => lm.CurrSalsaState == LocalLavaManager.SalsaStates.Ascending, 40));
		// CurrSalsaLevel already holds the target level, 1, while the lava is still rising from -3
		// toward -1.
		Assert.Equal(1, lm.CurrSalsaLevel);
		Assert.Equal(LavaPlatBeahaviour.LavaPlatStates.Moving, platScr.CurrState);
		Run(10);
		Assert.InRange(lava.transform.position.y, -3, -1);
		Assert.InRange(plat.transform.position.y - lava.transform.position.y, 0.4f, 0.5f);	// the platform rides the lava (a frame behind at most)
		Assert.True(EngineLoop.RunUntil(() => lm.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 100));
		Run(1);
		Assert.InRange(lava.transform.position.y, -1.01f, -0.9f);	// stops within a step past the level
		Assert.Equal(LavaPlatBeahaviour.LavaPlatStates.Floating, platScr.CurrState);
		// Level 1 is at -1, so the floating platform rests about 0.5 above, near -0.5.
		Assert.InRange(plat.transform.position.y, -0.51f, -0.4f);
		Assert.Equal(States.Exploring, m.Over_State);
		Assert.Equal("Local lava switch 1", down.GetComponent<tk2dSprite>().CurrentSprite.name);

		LandOn(m, -4);
		// The down switch, spent at the bottom, works again at level 1 and lowers the lava back to
		// level 0 at -3.
		Assert.True(EngineLoop.RunUntil(() => lm.CurrSalsaState == LocalLavaManager.SalsaStates.Descending, 100));
		Assert.Equal(0, lm.CurrSalsaLevel);
		Assert.True(EngineLoop.RunUntil(() => lm.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 100));
		Run(1);
		Assert.InRange(lava.transform.position.y, -3.1f, -2.99f);
		Assert.InRange(plat.transform.position.y, -2.6f, -2.49f);
	}

	[Fact]
	public void TheFactoryFluidStartsAtTheSavedLevelAndAStompedSwitchSavesTheNewOne () {
		// The pref is written before the manager starts, so it begins at level 1 and not at the
		// fluid's own y of -5.
		PlayerPrefs.SetInt("Fluid 1", 1);
		Explore_Movement m = Rig.Player();
		GameObject fluid = Obj("Fluid", y: -5);
		fluid.SetActive(true);
		GameObject man = Obj("Fluid Manager");
		FactoryWorldWaterManager fm = Add<FactoryWorldWaterManager>(man, f => {
			f.FluidObject = fluid;
			f.FluidLevels = Floats(-3, -1, 1);
			// One pref name per level. After a move the test expects only the current level's key
			// to be 1 and the rest 0.
			f.FluidLevelsPref = new[] { "Fluid 0", "Fluid 1", "Fluid 2" }.Select(t => new StringsBuilder { Text = t }).ToList();
			f.Vals = Floats(0.3f, 4);
			f.UseableSprite = "Fluid switch on";
			f.PressedSprite = "Fluid switch off";
		});
		// Both switches get the same sprite names as the manager; the up switch also gets
		// Direction Upper.
		System.Action<FactoryFluidSwitchScr> wire = s => { s.UseableSprite = "Fluid switch on"; s.PressedSprite = "Fluid switch off"; };
		fm.DownerSwitches = new[] { StompSwitch<FactoryFluidSwitchScr>("Fluid Down Switch", -4, "Fluid switch on", fm, wire) };
		fm.UpperSwitches = new[] { StompSwitch<FactoryFluidSwitchScr>("Fluid Up Switch", 4, "Fluid switch on", fm, s => { wire(s); s.Direction = FactoryFluidSwitchScr.Directions.Upper; }) };
		man.SetActive(true);
		Run(3);
		Assert.Equal(1, fm.CurrFluidLevel);
		// Level 1 is -1 in FluidLevels, so the fluid is moved there from -5 at start.
		Assert.Equal(-1, fluid.transform.position.y);
		LandOn(m, 4);
		Assert.True(EngineLoop.RunUntil(() => fm.CurrFluidState == FactoryWorldWaterManager.SalsaStates.Ascending, 100));
		Assert.True(EngineLoop.RunUntil(() => fm.CurrFluidState == FactoryWorldWaterManager.SalsaStates.Idle, 100));
		NoErrors();
		Assert.Equal(2, fm.CurrFluidLevel);
		// Going from level 1 to level 2 moves the fluid from -1 to 1; the range allows a small
		// overshoot.
		Assert.InRange(fluid.transform.position.y, 0.99f, 1.1f);
		Assert.Equal(new[] { 0, 0, 1 }, new[] { "Fluid 0", "Fluid 1", "Fluid 2" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.Equal("Fluid switch off", fm.UpperSwitches[0].GetComponent<tk2dSprite>().CurrentSprite.name);	// spent at the top
		Assert.Equal(States.Exploring, m.Over_State);
	}

	[Fact]
	public void TheTimedLavaGoesUpToTheTopThenBackDownToTheBottomAndUpAgain () {
		Rig.Player();
		// No platforms, with a short wait and a high speed, so a whole cycle fits in the frame
		// limit.
		LocalLavaManager lm = LocalLava(0.1f, 10);
		Run(2);
		GameObject timer = Obj("Lava Timer");
		Add<LavaTimedUpperDowner>(timer, t => { t.Manager = lm; t.WaitTime = 0.2f; });
		timer.SetActive(true);
		// Records each new level in the order it is reached, starting from the current one. The
		// loop stops at six entries or after 400 frames.
		List<int> levels = new List<int> { lm.CurrSalsaLevel };
		for (int f = 0; f < 400 && levels.Count < 6; f++) {
			Run(1);
			if (lm.CurrSalsaLevel != levels[levels.Count - 1])
				levels.Add(lm.CurrSalsaLevel);
		}
		// Up one level at a time to the top index 2, down to 0, then up again.
		Assert.Equal(new[] { 0, 1, 2, 1, 0, 1 }, levels);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void TheMainLabLavaSwitchPullsTheLavaDownOnceAndWritesLavaPrefZero (int lavaUp) {
		// Runs twice. With the pref at 1 the switch is live and landing puts the player in
		// Interacting. With 0 the big collider starts off and no interaction begins. Both cases
		// end with the pref at 0 and the pressed sprite shown.
		PlayerPrefs.SetInt("MainLabLava", lavaUp);
		Explore_Movement m = Rig.Player();
		GameObject s = Obj("Main Lava Switch", x: 4, y: 0.2f);
		Box(s).size = new Vector3(1, 0.4f, 1);
		Box(s).size = new Vector3(1, 0.2f, 1);
		Add<tk2dSprite>(s);
		Rig.Fill(Add<MainLavaSwitchScr>(s, w => w.LavaPref = "MainLabLava"));
		// Vals is changed after Rig.Fill has filled the list; only indices 0 and 2 are set.
		s.GetComponent<MainLavaSwitchScr>().Vals[0].ParamValue = s.GetComponent<MainLavaSwitchScr>().Vals[2].ParamValue = 0.3f;
		s.SetActive(true);
		Run(2);
		// The first BoxCollider is the 0.4-high box, added before the smaller one.
		Assert.Equal(lavaUp == 1, s.GetComponents<BoxCollider>()[0].enabled);
		LandOn(m, 4);
		Assert.Equal(lavaUp == 1, EngineLoop.RunUntil(() => m.Over_State == States.Interacting, 50));
		NoErrors();
		Assert.Equal(0, PlayerPrefs.GetInt("MainLabLava"));
		Assert.Equal("Main lava switch 2", s.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.True(EngineLoop.RunUntil(() => m.Over_State == States.Exploring, 60));
		NoErrors();
	}

	[Fact]
	public void TheFloodStartsOnItsPrefWhenThePlayerComesThenFloodsTheTreeAndLoadsTheNextScene () {
		// Makes "Forest Scene 4" the current scene, which the flood later saves as PastScene.
		J05_SaveLoadTests.Level("Forest Scene 4");
		// With the pref at 0 the flood first waits in StandingBy.
		PlayerPrefs.SetInt("FloodStart", 0);
		Explore_Movement m = J05_SaveLoadTests.SavingPlayer();
		// An unusual health value, so a saved TempCurrHealth of 17 can only come from this player.
		m.GetComponent<PlayerHeatlhScript>().CurrentHealth = 17;
		GameObject box = Obj("Music Box", "MusicBox");
		Add<AudioSource>(box);
		Add<MusicBoxScript>(box).enabled = false;
		box.SetActive(true);
		GameObject f = Obj("Flood", x: -5, y: 1);
		Box(f, 1, trigger: true);
		Add<AudioSource>(f);
		DialogScript talk = J08_DialogTests.Talker(f, "Tim", "The keg!", "Run!");
		FloodManagerScr flood = Rig.Fill(Add<FloodManagerScr>(f, w => { w.StartPref = "FloodStart"; w.NextScene = "Forest Tree Flooded"; w.HoseFallNumb = 1; }), typeof(TriggerGatesScript));
		Rig.Hold(flood.TheTims, false, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		Rig.Hold(flood.TheKeg, true, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		Rig.Hold(flood.TheHose, true, typeof(Rigidbody)).rigidbody.useGravity = false;
		foreach (int v in new[] { 11, 19 })
			flood.FloatVals[v].ParamValue = 0.2f;
		flood.FloatVals[12].ParamValue = 100;
		flood.FloatVals[14].ParamValue = 0.25f;
		f.SetActive(true);
		Run(3);
		Assert.Equal(FloodManagerScr.FloodStates.StandingBy, flood.CurrState);
		// Setting the pref while the scene runs moves the flood to AwaitingPlayer within two
		// frames, showing the Tims and hiding the cellar gate.
		PlayerPrefs.SetInt("FloodStart", 1);
		Run(2);
		Assert.Equal(FloodManagerScr.FloodStates.AwaitingPlayer, flood.CurrState);
		Assert.True(flood.TheTims.activeSelf && !flood.CellarGate.gameObject.activeSelf);
		// Putting the player inside the flood's trigger at (-5, 1) starts the dialog.
		m.transform.position = new Vector3(-5, 1, 0);
		Run(2);
		Assert.True(talk.enabled);
		// Presses Return every eight frames while the dialog is on, giving up after twenty
		// presses.
		for (int i = 0; i < 20 && talk.enabled; i++) {
			Run(8);
			Press(KeyCode.Return);
		}
		// Once the talk ends, the hose is released to fall under gravity.
		Assert.True(flood.TheHose.rigidbody.useGravity);
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Contains("Forest Tree Flooded"), 200));
		NoErrors();
		// Along with loading the next scene, the flood saves these prefs and the player's health.
		Assert.Equal(1, PlayerPrefs.GetInt("FloodedForestTree"));
		Assert.Equal(1, PlayerPrefs.GetInt("TakenByGhost"));
		Assert.Equal("Forest Scene 4", PlayerPrefs.GetString("PastScene"));
		Assert.Equal(17, PlayerPrefs.GetInt("TempCurrHealth"));
	}

	[Fact]
	public void ASingleLavaSwitchSendsTheLavaToItsLevelAndRearmsTheSwitchesItActivates () {
		Explore_Movement m = Rig.Player();
		LocalLavaManager lm = LocalLava(0.2f, 8);
		// B starts on the spent sprite and is built first, so that A can list it in Activates. A
		// makes level 2 and rearms B.
		GameObject b = StompSwitch<LocalLavaSingleSwitchScr>("Lava Switch B", -8, "Local lava switch 2", lm, s => { s.LevelToMake = 1; s.Activates = new LocalLavaSingleSwitchScr[0]; });
		GameObject a = StompSwitch<LocalLavaSingleSwitchScr>("Lava Switch A", 8, "Local lava switch 1", lm, s => { s.LevelToMake = 2; s.Activates = new[] { b.GetComponent<LocalLavaSingleSwitchScr>() }; });
		Run(3);
		LandOn(m, -8);	// B is spent
		// Forty frames on the spent B: the manager never starts counting and the level stays at 0.
		Run(40);
		Assert.False(lm.Counting);
		Assert.Equal(0, lm.CurrSalsaLevel);
		LandOn(m, 8);
		Assert.True(EngineLoop.RunUntil(() => lm.CurrSalsaState == LocalLavaManager.SalsaStates.Ascending, 100));
		// The level jumps straight to A's target, 2, without stopping at 1.
		Assert.Equal(2, lm.CurrSalsaLevel);
		Assert.Equal(States.Exploring, m.Over_State);
		Assert.Equal("Local lava switch 2", a.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("Local lava switch 1", b.GetComponent<tk2dSprite>().CurrentSprite.name);
		// B is rearmed: its big collider is on and its small one off, in the order the helper
		// added them.
		Assert.Equal(new[] { true, false }, b.GetComponents<BoxCollider>().Select(c => c.enabled));
		Assert.True(EngineLoop.RunUntil(() => lm.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 100));
		Assert.InRange(lm.LavaObject.transform.position.y, 1, 1.2f);
		// B now sends the lava down to its own level, 1, and goes back to the spent sprite.
		LandOn(m, -8);
		Assert.True(EngineLoop.RunUntil(() => lm.CurrSalsaState == LocalLavaManager.SalsaStates.Descending, 100));
		Assert.True(EngineLoop.RunUntil(() => lm.CurrSalsaState == LocalLavaManager.SalsaStates.Idle, 100));
		NoErrors();
		Assert.Equal(1, lm.CurrSalsaLevel);
		Assert.InRange(lm.LavaObject.transform.position.y, -1.2f, -1);
		Assert.Equal("Local lava switch 2", b.GetComponent<tk2dSprite>().CurrentSprite.name);
	}
}
