/*
 * Exercises the race area: a shield race against an ant, the lava billboard, a save booth shut by
 * a volcano disabler and a countdown stopper. ShieldRace builds the gate, ant, sliders and
 * manager, and the race tests wait on the manager's states in turn with EngineLoop.RunUntil. They
 * go from CountingDown to Racing and then to AfterRacing, AwaitingPlayerToEnd or the post-race
 * states, while LeftArrow is held to run toward the finish at x -10. The fight test borrows the
 * field combat and combat tutorial helpers to beat a boss ant and pick up the silver key. It then
 * checks the gate pref, the gate state, the inventory and the ShieldRaceDone pref.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using States = Explore_Movement.Player_States;
using Race = ShieldRaceManagerScr.Staters;

public class J33_RacesTests : SceneTest {
	/// <summary>
	/// Writes v into values by index from 0; entries past v's length keep their values, and a v
	/// longer than values throws ArgumentOutOfRangeException.
	/// </summary>
	static void Set (System.Collections.Generic.List<FloatsBuilder> values, params float[] v) {
		for (int i = 0; i < v.Length; i++)
			values[i].ParamValue = v[i];
	}

	// the shield race: the gate behind the start, the ant beside the player, both finishing at x -10
	static ShieldRaceManagerScr ShieldRace (float antSpeed) {
		// The gate stands at x 3, behind the start at x 0, with a box 4 high; its pref
		// ShieldRaceGate reads 1 once the race has closed it.
		GameObject g = Obj("Block Gate", x: 3, y: 2);
		Box(g).size = new Vector3(1, 4, 1);
		Add<AudioSource>(g);
		StoryGateManagerScr gate = Rig.Fill(Add<StoryGateManagerScr>(g, w => w.GatePref = "ShieldRaceGate"));
		Set(gate.Values, 4, 20);
		g.SetActive(true);
		GameObject a = Obj("Race Ant", y: 1);
		Add<Rigidbody>(a).useGravity = false;
		Add<tk2dSpriteAnimator>(a);
		// The first ant value is the speed passed in; the second, -10, matches the finish named
		// above.
		Set(Rig.Fill(Add<AntRacerScr>(a)).Values, antSpeed, -10, -2, 0.2f);
		a.SetActive(true);
		GameObject sliders = Rig.Hold(new GameObject("Race Sliders"), true, typeof(RaceSlidersDrawerScr));
		sliders.GetComponent<RaceSlidersDrawerScr>().enabled = false;
		GameObject r = Obj("Shield Race Manager");
		ShieldRaceManagerScr race = Add<ShieldRaceManagerScr>(r, w => {
			w.RaceAntObjt = a;
			w.BlockGate = gate;
			w.SlidersObjt = sliders;
			w.RaceStartPos = new Vector3(0, 1, 0);
		});
		// Race values by index; the -10 at index 6 matches the ant's finish x.
		Set(Rig.Fill(race, typeof(DialogScript)).Values, 0, 0, 0, 0.25f, 0.1f, 0.1f, -10, 0.5f, 1, 1, 3, 4, 1);
		r.SetActive(true);
		return race;
	}

	[Fact]
	public void TheGateClosesTheCountdownRunsAndReachingTheFinishFirstWinsTheShieldRace () {
		Explore_Movement m = Rig.Player();
		// At ant speed 2, a player holding LeftArrow reaches the finish first.
		ShieldRaceManagerScr race = ShieldRace(2);
		StoryGateManagerScr gate = race.BlockGate;
		AntRacerScr ant = race.RaceAntObjt.GetComponent<AntRacerScr>();
		Run(2);
		// Two frames after setup, the manager already holds the player in Interacting, before the
		// countdown.
		Assert.Equal(States.Interacting, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => race.CurrState == Race.CountingDown, 200));
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("ShieldRaceGate"));
		Assert.Equal(StoryGateManagerScr.Staters.Closed, gate.CurrState);
		Assert.Equal(AntRacerScr.Staters.AtStart, ant.CurrState);
		Assert.True(EngineLoop.RunUntil(() => race.CurrState == Race.Racing, 200));
		NoErrors();
		// Names of every live transform, in the order FindObjectsOfType returns them.
		string[] spawned = Object.FindObjectsOfType<Transform>().Select(t => t.name).ToArray();
		Assert.Equal(new[] { "NumberFabs 3(Clone)", "NumberFabs 2(Clone)", "NumberFabs 1(Clone)" }, spawned.Where(n => n.StartsWith("NumberFabs")));	// "3", "2", "1"
		Assert.Contains("StartFab(Clone)", spawned);
		// Once Racing begins, the player is released to Exploring and the ant is Racing.
		Assert.Equal(States.Exploring, m.Over_State);
		Assert.Equal(AntRacerScr.Staters.Racing, ant.CurrState);
		// LeftArrow stays held from here to the end of the test, driving the player toward x -10.
		Input.SetKey(KeyCode.LeftArrow, true);
		Assert.True(EngineLoop.RunUntil(() => race.CurrState != Race.Racing, 600));
		NoErrors();
		Assert.True(race.Won);
		Assert.Equal(Race.AfterRacing, race.CurrState);
		// When the player wins, the ant has not yet reached x -10.
		Assert.True(ant.transform.position.x > -10);
	}

	[Fact]
	public void AfterTheWonRaceTheAntsFightGivesTheSilverKeyThatOpensTheGate () {
		// Fighter, Enemy, Engage and Strike come from the field combat tests; Talker, Lines and
		// TalkThrough come from the combat tutorial tests.
		Explore_Movement m = J16_FieldCombatTests.Fighter();
		m.GetComponent<PlayerInventory>().MaxItemsPosible = 20;
		// Item slot 1 becomes a key item named Silver Key, the ID the key pickup carries.
		GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>().ItemsCompendium[1] = new ItemAspects("Silver Key", 1, "", 0, 0, 0, 0, ItemAspects.ItemType.KeyItem);
		ShieldRaceManagerScr race = ShieldRace(2);
		EnemyHealthPointsScript ant = J16_FieldCombatTests.Enemy(-15, 4);	// past the finish
		race.BossAnt = ant;
		race.CombatAntObt = ant.gameObject;
		// The end position at x -11 lies just past the finish at -10.
		race.RaceEndPos = new Vector3(-11, 1, 0);
		race.DialogObjt = J19_CombatTutorialsTests.Talker().gameObject;
		race.Dialogs = J19_CombatTutorialsTests.Lines(5);
		race.Preffer = new PrefsBuilderScript("ShieldRaceDone", 1);
		// The key gets a 0.3 trigger box and pickup ID 1 and starts hidden; the race reveals it
		// after the fight.
		Box(race.SilverKey, 0.3f, trigger: true);
		race.SilverKey.AddComponent<ItemPickUpScript>().ItemID = 1;
		race.SilverKey.SetActive(false);
		DialogScript talk = race.DialogObjt.GetComponent<DialogScript>();
		talk.CombatDialog = false;
		Assert.True(EngineLoop.RunUntil(() => race.CurrState == Race.Racing, 400));
		Input.SetKey(KeyCode.LeftArrow, true);
		Assert.True(EngineLoop.RunUntil(() => race.CurrState == Race.AwaitingEndLanding, 600));
		// LeftArrow is released once the race waits for the end landing, so the player stops
		// before the dialogs.
		Input.SetKey(KeyCode.LeftArrow, false);
		J19_CombatTutorialsTests.TalkThrough(talk);	// the victory
		Assert.True(EngineLoop.RunUntil(() => race.CurrState == Race.AwaitingAntsDialog, 400));
		J19_CombatTutorialsTests.TalkThrough(talk);	// the ants' lines
		// Engage with LeftArrow starts the fight, and one frame later the race is InCombat.
		J16_FieldCombatTests.Engage(ant, KeyCode.LeftArrow);
		Run(1);
		Assert.Equal(Race.InCombat, race.CurrState);
		J16_FieldCombatTests.Strike(m, ant);
		J19_CombatTutorialsTests.TalkThrough(talk);
		Run(1);
		Assert.Equal(Race.AwaitingKeyPickUp, race.CurrState);
		Assert.True(race.SilverKey.activeSelf);
		// The gate pref still reads 1 while the key lies on the ground; picking it up clears the
		// pref to 0, opens the gate and sets ShieldRaceDone to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("ShieldRaceGate"));
		Assert.True(EngineLoop.RunUntil(() => race.CurrState == Race.Done, 300));
		NoErrors();
		Assert.True(m.GetComponent<PlayerInventory>().CheckIfInventoryContains(1));
		Assert.Equal(0, PlayerPrefs.GetInt("ShieldRaceGate"));
		Assert.Equal(StoryGateManagerScr.Staters.Open, race.BlockGate.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("ShieldRaceDone"));
	}

	[Fact]
	public void StandingStillLetsTheAntWin () {
		Rig.Player();
		// At ant speed 8 and with no key held, the ant finishes first; the race then waits in
		// AwaitingPlayerToEnd with Won false and the ant Done.
		ShieldRaceManagerScr race = ShieldRace(8);
		Assert.True(EngineLoop.RunUntil(() => race.CurrState == Race.Racing, 400));
		Assert.True(EngineLoop.RunUntil(() => race.CurrState == Race.AwaitingPlayerToEnd, 600));
		NoErrors();
		Assert.False(race.Won);
		Assert.Equal(AntRacerScr.Staters.Done, race.RaceAntObjt.GetComponent<AntRacerScr>().CurrState);
	}

	[Fact]
	public void TheLavaBoardTakesTheGroundedPlayerOnTheInteractKey () {
		Explore_Movement m = Rig.Player();
		GameObject b = Obj("Volcano Top Billboard", x: 1, y: 1);
		Box(b, 2, trigger: true);
		Add<tk2dSprite>(b);
		GameObject blocker = Obj("Final Blocker");
		blocker.SetActive(true);
		Rig.Fill(Add<VolcanoTopBillboardScr>(b, w => { w.UsedSprite = "Billboard used"; w.FinalBlocker = blocker; }));
		b.SetActive(true);
		Run(5);
		// Return, pressed after five frames, uses the billboard: the player enters LavaBoarding
		// going left, the blocker hides, the sprite becomes UsedSprite and the camera follows the
		// billboard.
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(States.LavaBoarding, m.Over_State);
		Assert.Equal(Explore_Movement.SkatingDirections.GoingLeft, m.SkateDirection);
		Assert.False(blocker.activeSelf);
		Assert.Equal("Billboard used", b.GetComponent<tk2dSprite>().CurrentSprite.name);
		Character_Follow cam = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Assert.Equal(b, cam.OtherToFollow);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, cam.CurrentStates);
	}

	[Theory]
	[InlineData("CameraCountdownDone", true)]
	[InlineData("", false)]
	public void TheSaveBoothIsClosedWhileTheVolcanoCountdownRuns (string pref, bool closed) {
		Rig.Scene();
		// An empty pref sets nothing, so that case runs without CameraCountdownDone and finds the
		// booth open.
		if (pref != "")
			PlayerPrefs.SetInt(pref, 1);
		GameObject booth = Obj("Save Booth");
		Box(booth, 2, trigger: true);
		Add<tk2dSprite>(booth).SetSprite("secretary");
		Add<tk2dSpriteAnimator>(booth);
		Rig.Fill(Add<DialogScript>(booth)).enabled = false;
		Rig.Fill(Add<SaveBoothDialogManager>(booth));
		booth.SetActive(true);
		GameObject d = Obj("Volcano Save Disabler");
		// The disabler stays active only when it closes the booth; otherwise it ends inactive, as
		// the first assert checks.
		Add<VolcanoSaveDisabler>(d, w => w.SaveBooth = booth);
		d.SetActive(true);
		Assert.Equal(closed, d.activeSelf);
		Assert.Equal(!closed, booth.GetComponent<SaveBoothDialogManager>().enabled);
		Assert.Equal(!closed, booth.collider.enabled);
		// Closing the booth swaps the secretary sprite for "secretary brb" and disables both the
		// dialog manager and the collider.
		Assert.Equal(closed ? "secretary brb" : "secretary", booth.GetComponent<tk2dSprite>().CurrentSprite.name);
	}

	[Fact]
	public void TheCountdownStopperHaltsTheCameraCountdownOfTheScene () {
		GameObject cam = Obj("Countdown Camera");
		CameraCountDownScr counter = Add<CameraCountDownScr>(cam, c => c.CountdownTime = 30);
		cam.SetActive(true);
		Run(10);
		float left = PlayerPrefs.GetFloat("CameraCountdownVal");
		// Ten frames off a 30-second countdown leave between 29.7 and 29.9 in CameraCountdownVal.
		Assert.InRange(left, 29.7f, 29.9f);
		GameObject stopper = Obj("Countdown Stopper");
		Add<CountdownStopperScr>(stopper, s => s.Counter = counter);
		stopper.SetActive(true);
		// Twenty frames after the stopper is activated, the counter is disabled and
		// CameraCountdownDone has never been set.
		Run(20);
		Assert.False(counter.enabled);
		Assert.Equal(left, PlayerPrefs.GetFloat("CameraCountdownVal"), 3);	// one frame at most before the stopper's Start
		Assert.Equal(0, PlayerPrefs.GetInt("CameraCountdownDone"));
	}
}
