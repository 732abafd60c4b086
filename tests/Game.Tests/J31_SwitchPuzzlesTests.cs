using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Sw = PuzzleSwitchScr.Staters;
using Ps = Explore_Movement.Player_States;

public class J31_SwitchPuzzlesTests : SceneTest {
	// a floor switch at x on the floor: big and small BoxCollider, showing its usable sprite
	static GameObject FloorSwitch (string name, float x, Transform parent = null) {
		GameObject s = Obj(name, x: x, y: 0.2f);
		s.transform.parent = parent;
		Box(s).size = new Vector3(1, 0.4f, 1);
		Box(s).size = new Vector3(1, 0.2f, 1);
		Add<tk2dSprite>(s).SetSprite("Switch up");
		return s;
	}

	static void LandOn (Explore_Movement m, Transform s) {
		m.transform.position = new Vector3(s == null ? -3 : s.position.x, 2.5f, 0);
		Run(40);
	}

	// the puzzle: switches 1..3 at x 3, 5, 7 under the manager, the gate it opens
	static SwitchesPuzzleManagerScr Puzzle (out GameObject gate) {
		GameObject man = Obj("Switches Puzzle");
		gate = Obj("Puzzle Gate");
		GameObject g = gate;
		SwitchesPuzzleManagerScr p = Add<SwitchesPuzzleManagerScr>(man, w => {
			w.DonePref = "FloorPuzzleDone";
			w.CorrectOrder = new List<int> { 3, 1, 2 };
			w.EnableOnDone = new[] { g };
		});
		for (int i = 1; i <= 3; i++)
			Add<PuzzleSwitchScr>(FloorSwitch("Switch " + i, 1 + 2 * i, man.transform), s => { s.SwitchNumber = i; s.UseableSprite = "Switch up"; s.PressedSprite = "Switch down"; })
				.gameObject.SetActive(true);
		man.SetActive(true);
		return p;
	}

	static Sw[] States (SwitchesPuzzleManagerScr p) {
		return p.GetComponentsInChildren<PuzzleSwitchScr>().Select(s => s.CurrState).ToArray();
	}

	[Fact]
	public void SteppingOnTheFloorSwitchesInTheRightOrderSolvesThePuzzle () {
		Explore_Movement m = Rig.Player();
		GameObject gate;
		SwitchesPuzzleManagerScr p = Puzzle(out gate);
		Run(2);
		Transform[] sw = p.GetComponentsInChildren<PuzzleSwitchScr>().Select(s => s.transform).ToArray();
		LandOn(m, sw[2]);
		NoErrors();
		Assert.Equal(new[] { Sw.Active, Sw.Active, Sw.Inactive }, States(p));
		Assert.Equal("Switch down", sw[2].GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(sw[2].GetComponents<BoxCollider>()[0].enabled);
		LandOn(m, sw[0]);
		LandOn(m, sw[1]);
		NoErrors();
		Assert.Equal(SwitchesPuzzleManagerScr.Staters.Done, p.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("FloorPuzzleDone"));
		Assert.True(gate.activeSelf);
		Assert.Equal(new[] { Sw.Inactive, Sw.Inactive, Sw.Inactive }, States(p));
	}

	[Fact]
	public void AWrongSwitchBringsThemAllBackUpAndASolvedPuzzleStartsSolved () {
		Explore_Movement m = Rig.Player();
		GameObject gate;
		SwitchesPuzzleManagerScr p = Puzzle(out gate);
		Run(2);
		Transform[] sw = p.GetComponentsInChildren<PuzzleSwitchScr>().Select(s => s.transform).ToArray();
		LandOn(m, sw[2]);
		LandOn(m, sw[1]);
		LandOn(m, null);
		NoErrors();
		Assert.Equal(new[] { Sw.Active, Sw.Active, Sw.Active }, States(p));
		Assert.Equal(0, PlayerPrefs.GetInt("FloorPuzzleDone"));
		Assert.False(gate.activeSelf);

		EngineLoop.Reset();
		PlayerPrefs.SetInt("FloorPuzzleDone", 1);
		Rig.Player();
		p = Puzzle(out gate);
		Run(2);
		NoErrors();
		Assert.Equal(SwitchesPuzzleManagerScr.Staters.Done, p.CurrState);
		Assert.True(gate.activeSelf);
		Assert.Equal(new[] { Sw.Inactive, Sw.Inactive, Sw.Inactive }, States(p));
	}

	[Fact]
	public void TheMirrorRoomFloorSwitchRaisesItsGateAndSavesIt () {
		Explore_Movement m = Rig.Player();
		GameObject g = Obj("Mirror Gate", x: 8, y: 2);
		Box(g).size = new Vector3(1, 5, 1);
		MirrorRoomGatesScr gate = Add<MirrorRoomGatesScr>(g, w => { w.GatePref = new PrefsBuilderScript("MirrorGate1", 1); w.Spped = 0.2f; });
		g.SetActive(true);
		GameObject s = FloorSwitch("Mirror Gate Switch", 4);
		MirrorRoomGatesSwitchScr sw = Add<MirrorRoomGatesSwitchScr>(s, w => { w.UseableSprite = "Switch up"; w.PressedSprite = "Switch down"; });
		typeof(MirrorRoomGatesSwitchScr).GetField("GateScr", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(sw, gate);
		s.SetActive(true);
		Run(2);
		Assert.Equal(MirrorRoomGatesSwitchScr.Staters.Active, sw.CurrState);
		LandOn(m, s.transform);
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("MirrorGate1"));
		Assert.True(EngineLoop.RunUntil(() => gate.CurrState == MirrorRoomGatesScr.Staters.Topped, 100));
		Assert.Equal(6, g.transform.position.y, 1);
		Assert.Equal("Switch down", s.GetComponent<tk2dSprite>().CurrentSprite.name);
	}

	[Fact]
	public void EachBreadCrumbSwitchSavesItsPrefAndBothDownWipeThemAndBringTheSwitchesBackUp () {
		Explore_Movement m = Rig.Player();
		GameObject man = Obj("Bread Crumbs");
		GameObject[] sw = new[] { "Left", "Right" }.Select((side, i) => {
			GameObject s = FloorSwitch(side + " Crumb Switch", i == 0 ? 3 : 7);
			Add<BreadCrumbSwitchScr>(s, w => { w.UseableSprite = "Switch up"; w.PressedSprite = "Switch down"; w.CurrState = BreadCrumbSwitchScr.Staters.Active; });
			s.SetActive(true);
			return s;
		}).ToArray();
		Add<BreadCrumbSwitchManager>(man, w => {
			w.LeftPref = new PrefsBuilderScript("CrumbLeft", 1);
			w.RightPref = new PrefsBuilderScript("CrumbRight", 1);
			w.WaitTime = 1;
			w.LeftSwitch = sw[0];
			w.RightSwitch = sw[1];
		});
		man.SetActive(true);
		Run(2);
		LandOn(m, sw[0].transform);
		Assert.Equal(new[] { 1, 0 }, new[] { PlayerPrefs.GetInt("CrumbLeft"), PlayerPrefs.GetInt("CrumbRight") });
		Assert.Equal("Switch down", sw[0].GetComponent<tk2dSprite>().CurrentSprite.name);
		LandOn(m, sw[1].transform);
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("CrumbLeft"), PlayerPrefs.GetInt("CrumbRight") });
		LandOn(m, null);
		Assert.All(sw, s => Assert.Equal(BreadCrumbSwitchScr.Staters.Active, s.GetComponent<BreadCrumbSwitchScr>().CurrState));
		Assert.All(sw, s => Assert.Equal("Switch up", s.GetComponent<tk2dSprite>().CurrentSprite.name));
		LandOn(m, sw[0].transform);	// back up, the left switch takes a new press
		Assert.Equal(1, PlayerPrefs.GetInt("CrumbLeft"));
	}

	// a lever under "Levers" at x, showing the blue sprite, its gates under gates
	static BandY_LeversScr Lever (float x, GameObject gates) {
		GameObject l = Obj("Lever", x: x, y: 1);
		l.transform.parent = GameObject.Find("Levers").transform;
		Box(l, 1.5f, trigger: true);
		Add<tk2dSprite>(l);
		BandY_LeversScr scr = Rig.Fill(Add<BandY_LeversScr>(l, w => { w.GatesParent = gates; w.YellowSprite = "Lever yellow"; w.BlueSprite = "Lever blue"; w.ShakeTime = 0.2f; }));
		l.SetActive(true);
		return scr;
	}

	static GameObject Blocker (GameObject gates, BlueYellowBlockerScr.Colores color, float x) {
		GameObject b = Obj(color + " Blocker", x: x, y: 5);
		b.transform.parent = gates.transform;
		Add<BlueYellowBlockerScr>(b, w => { w.GateColor = color; w.HideDirection = BlueYellowBlockerScr.HidingDirs.HidesUp; });
		b.SetActive(true);
		return b;
	}

	[Fact]
	public void ABlueYellowLeverTurnsEveryLeverAndSwapsTheHiddenAndStandingBlockers () {
		Explore_Movement m = Rig.Player();
		new GameObject("Ends Holder");
		new GameObject("Levers");
		GameObject gates = new GameObject("Gates");
		GameObject yellow = Blocker(gates, BlueYellowBlockerScr.Colores.Yellow, 4), blue = Blocker(gates, BlueYellowBlockerScr.Colores.Blue, 6);
		BandY_LeversScr here = Lever(0, gates), there = Lever(12, gates);
		Assert.True(EngineLoop.RunUntil(() => yellow.GetComponent<BlueYellowBlockerScr>().CurrState == BlueYellowBlockerScr.Staters.Hidden, 400));
		Assert.Equal(6, yellow.transform.position.y, 1);
		Assert.Equal(5, blue.transform.position.y);
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(Ps.Interacting, m.Over_State);
		Assert.All(new[] { here, there }, l => Assert.Equal("Lever yellow", l.GetComponent<tk2dSprite>().CurrentSprite.name));
		Assert.True(EngineLoop.RunUntil(() => blue.GetComponent<BlueYellowBlockerScr>().CurrState == BlueYellowBlockerScr.Staters.Hidden, 400));
		NoErrors();
		Assert.Equal(6, blue.transform.position.y, 1);
		Assert.Equal(5, yellow.transform.position.y, 1);
		Assert.Equal(Ps.Exploring, m.Over_State);
	}

	// the tree-switch puzzle: Mothy's trigger at x -4, switches 1..4 at x 3, 5, 7, 9, the story gate it raises
	static TreeSwitchesEventManagerScr TreeSwitches (out StoryGateManagerScr gate) {
		PlayerPrefs.SetInt("TreeGate", 1);
		GameObject g = Obj("Tree Gate", x: 14, y: 3);
		Box(g).size = new Vector3(0.5f, 2, 1);
		Add<AudioSource>(g);
		StoryGateManagerScr end = gate = Rig.Fill(Add<StoryGateManagerScr>(g, w => w.GatePref = "TreeGate"));
		end.Values[0].ParamValue = 2;
		end.Values[1].ParamValue = 4;
		g.SetActive(true);
		GameObject man = Obj("Tree Switches Event", x: -4, y: 1);
		Box(man, 1, trigger: true);
		TreeSwitchesEventManagerScr t = Rig.Fill(Add<TreeSwitchesEventManagerScr>(man, w => { w.AblingPref = "TreeSwitchesAble"; w.UsedOncePref = "TreeSwitchesUsed"; w.EndGate = end; }));
		t.Dialogs = Enumerable.Range(0, 4).Select(i => new DialogPrefChooserScript { Dialogs = J08_DialogTests.Pages("Mothy", "Talk " + i) }).ToList();
		J08_DialogTests.Talker(t.DialogObjt, "Mothy");
		Rig.Hold(t.MothyObjt, true, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		t.MothyObjt.transform.position = new Vector3(-6, 1, 0);
		foreach (int v in new[] { 3, 4, 7, 8 })
			t.Values[v].ParamValue = v == 7 ? 0.25f : 0.1f;
		t.Values[5].ParamValue = -8;
		t.Values[6].ParamValue = 20;
		t.CorrectCombo = Enumerable.Repeat(TreeSwitchesEventManagerScr.Switches.Number1, 4).ToList();
		t.CurrInput.Clear();
		for (int i = 0; i < 4; i++) {
			GameObject s = FloorSwitch("Tree Switch " + (i + 1), 3 + 2 * i);
			BoxCollider[] boxes = s.GetComponents<BoxCollider>();
			t.SwitchesArr.Add(Add<TreeSwitchesEventSwitchScr>(s, w => { w.Manager = t; w.Switch = (TreeSwitchesEventManagerScr.Switches)i; w.UnUsedSprite = "Switch up"; w.UsedSprite = "Switch down"; w.BigColl = boxes[0]; w.SmallColl = boxes[1]; }));
			s.SetActive(true);
		}
		man.SetActive(true);
		return t;
	}

	// lands on the switches in the order given, reading every dialog they open with Return, until the puzzle is in state
	static void StepOn (Explore_Movement m, TreeSwitchesEventManagerScr t, int[] order, TreeSwitchesEventManagerScr.Staters until) {
		foreach (int i in order)
			LandOn(m, t.SwitchesArr[i].transform);
		for (int f = 0; f < 100 && t.CurrState != until; f++) {
			if (t.DialogObjt.GetComponent<DialogScript>().enabled)
				Press(KeyCode.Return);
			Run(5);
		}
		LandOn(m, null);
		Assert.Equal(until, t.CurrState);
	}

	[Fact]
	public void TheTreeSwitchesTakeThePatternOnceAndRaiseTheGateWhenItIsRepeatedRight () {
		PlayerPrefs.SetInt("TreeSwitchesAble", 1);
		Explore_Movement m = Rig.Player();
		StoryGateManagerScr gate;
		TreeSwitchesEventManagerScr t = TreeSwitches(out gate);
		Run(3);
		m.transform.position = new Vector3(-4, 1, 0);
		Run(3);
		Assert.Equal(TreeSwitchesEventManagerScr.Staters.IntroductoryDialog, t.CurrState);
		StepOn(m, t, new int[0], TreeSwitchesEventManagerScr.Staters.AwaitingPatternInput);
		int[] pattern = { 2, 0, 3, 1 };
		StepOn(m, t, pattern, TreeSwitchesEventManagerScr.Staters.AwaitingReInput);
		Assert.Equal(pattern, t.CorrectCombo.Select(c => (int)c));
		Assert.All(t.SwitchesArr, s => Assert.Equal(TreeSwitchesEventSwitchScr.Staters.IdleUnUsed, s.CurrState));
		StepOn(m, t, new[] { 0, 2, 3, 1 }, TreeSwitchesEventManagerScr.Staters.AwaitingReInput);	// wrong: the switches come back up
		Assert.Equal(1, PlayerPrefs.GetInt("TreeSwitchesAble"));
		StepOn(m, t, pattern, TreeSwitchesEventManagerScr.Staters.Done);
		NoErrors();
		Assert.Equal(StoryGateManagerScr.Staters.Open, gate.CurrState);
		Assert.Equal(0, PlayerPrefs.GetInt("TreeSwitchesAble"));
		Assert.Equal(0, PlayerPrefs.GetInt("TreeGate"));
		Assert.False(t.gameObject.activeSelf);
	}

	[Fact]
	public void FourMementosPlacedOnThePortraitFadeItOutAndWriteOverPref () {
		Explore_Movement m = Rig.Player();
		PlayerInventory bag = J10_ItemsTests.Bag(m);
		foreach (int id in new[] { 37, 38, 39, 40 })
			bag.Inventory.Add(J10_ItemsTests.Item(id, "Memento " + id, ItemAspects.ItemType.KeyItem));
		GameObject box = Obj("Music Box", "MusicBox");
		Add<MusicBoxScript>(box).enabled = false;
		box.SetActive(true);
		GameObject p = Obj("Portrait", x: 0.5f, y: 1);
		Box(p, 2, trigger: true);
		Add<tk2dSprite>(p);
		J08_DialogTests.Talker(p, "Portrait", "...");
		PortraitManagerScript pm = Add<PortraitManagerScript>(p, w => {
			w.T_BurPref = new PrefsBuilderScript("TBurDefeated", 1);
			foreach (string part in new[] { "Helmet", "Amulet", "Ring", "Hilt" }) {
				GameObject white = Obj(part + " White");
				white.transform.parent = p.transform;
				Add<tk2dSprite>(white);
				white.SetActive(true);
				typeof(PortraitManagerScript).GetField(part + "White").SetValue(w, white.GetComponent<tk2dSprite>());
				typeof(PortraitManagerScript).GetField(part + "Pref").SetValue(w, part + "Placed");
			}
			Rig.Fill(w);
			w.OverPref = "PortraitOver";
			w.Values[4].ParamValue = w.Values[5].ParamValue = 0.1f;
			foreach (GameObject part in new[] { w.HelmetObject, w.AmuletObject, w.RingObject, w.HiltObject })
				Rig.Hold(part, true, typeof(tk2dSprite));
			Rig.Hold(w.AppearParticlerObjt, true, typeof(ParticleSystem));
		});
		p.SetActive(true);
		Run(3);
		Press(KeyCode.Return);
		Assert.Equal(PortraitManagerScript.Modes.Offering, pm.CurrMode);
		foreach (KeyCode key in new[] { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow }) {
			if (pm.CurrMode == PortraitManagerScript.Modes.Idle)
				Press(KeyCode.Return);
			Press(key);
			Press(KeyCode.Return);
			Assert.True(EngineLoop.RunUntil(() => pm.CurrMode != PortraitManagerScript.Modes.AppearingMemento, 100));
			NoErrors();
		}
		Assert.True(EngineLoop.RunUntil(() => !pm.enabled, 200));
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("PortraitOver"));
		Assert.All(new[] { "Helmet", "Amulet", "Ring", "Hilt" }, part => Assert.Equal(1, PlayerPrefs.GetInt(part + "Placed")));
		Assert.Empty(bag.Inventory);
		Assert.True(pm.Transitioner.activeSelf);
		Assert.False(p.GetComponent<BoxCollider>().enabled);
	}

	[Fact]
	public void TheLabBeltLeverTurnsEveryBeltAroundAndSetsTheOtherLeverToo () {
		Explore_Movement m = Rig.Player();
		GameObject other = Rig.Wired("Other Lever", "Untagged", typeof(tk2dSprite));
		GameObject belts = new GameObject("Lab Belts");
		GameObject belt = Obj("Belt", x: 8, y: 0.5f);
		belt.transform.parent = belts.transform;
		Box(belt, trigger: true);
		Add<tk2dSprite>(belt);
		FactoryBeltMoverScr mover = Add<FactoryBeltMoverScr>(belt, b => b.MoveSpeed = 2);
		belt.SetActive(true);
		Rig.Hold(belts, true, typeof(LabBeltsManagerScr));
		GameObject l = Obj("Belts Lever", x: 0.5f, y: 1);
		Box(l, 1.5f, trigger: true);
		Add<tk2dSprite>(l).SetSprite("Lever left");
		Rig.Fill(Add<BeltsPalancaScr>(l, w => { w.SpriteName1 = "Lever left"; w.SpriteName2 = "Lever right"; w.Levers = new[] { other }; w.Belts = new[] { belts }; w.ShakeTime = 0.2f; }));
		l.SetActive(true);
		Run(3);
		for (int turn = 1; turn <= 2; turn++) {
			Press(KeyCode.Return);
			Run(2);
			NoErrors();
			Assert.Equal(turn == 1 ? -2 : 2, mover.MoveSpeed);
			Assert.Equal(turn == 1, belt.GetComponent<tk2dSprite>().FlipX);
			Assert.All(new[] { l, other }, o => Assert.Equal(turn == 1 ? "Lever right" : "Lever left", o.GetComponent<tk2dSprite>().CurrentSprite.name));
			Assert.Equal(Ps.Interacting, m.Over_State);
			Assert.True(EngineLoop.RunUntil(() => m.Over_State == Ps.Exploring, 100));
		}
	}

	[Fact]
	public void TheLabBeltsTakeTurnsOneSetAtATime () {
		GameObject[][] sets = new GameObject[3][];
		for (int i = 0; i < 3; i++)
			sets[i] = new[] { "Top", "Bottom", "String" }.Select(n => new GameObject(n + " Belt " + i)).ToArray();
		GameObject man = Obj("Belts Manager");
		Add<BeltsManagerScr>(man, b => {
			b.ChangeEveryScs = 0.5f;
			b.TopBelts = sets.Select(s => s[0]).ToArray(); b.BottomBelts = sets.Select(s => s[1]).ToArray(); b.StringBelts = sets.Select(s => s[2]).ToArray();
		});
		man.SetActive(true);
		foreach (int on in new[] { 1, 2, 0 }) {
			Assert.True(EngineLoop.RunUntil(() => sets[on][0].activeSelf && !sets[(on + 2) % 3][0].activeSelf, 30));
			NoErrors();
			for (int i = 0; i < 3; i++)
				Assert.All(sets[i], b => Assert.Equal(i == on, b.activeSelf));
		}
	}

	[Fact]
	public void TheMementoTalkOnEnableStopsThePlayerAndSaysTheLinesForTheMementosStillMissing () {
		Explore_Movement m = Rig.Player(x: 2);
		Run(5);
		Assert.True(m.GroundBelow);
		GameObject talk = Rig.Hold(new GameObject("Memento Dialog"), false, typeof(DialogIconScript), typeof(DialogBoxScript), typeof(DialogScript));
		talk.GetComponent<DialogScript>().enabled = false;
		talk.SetActive(true);
		PlayerPrefs.SetInt("HelmetPlaced", 1);
		PlayerPrefs.SetInt("RingPlaced", 1);
		GameObject fab = Obj("Memento Dialogs");
		DialogPrefChooserScript[] lines = Enumerable.Range(1, 4).Select(i => new DialogPrefChooserScript { Dialogs = { new DialogBuilder { Name = "Portrait", Line1 = i + " missing", Line2 = "", Line3 = "" } } }).ToArray();
		MementoDialogsFabScr f = Add<MementoDialogsFabScr>(fab, s => {
			s.Mode = MementoDialogsFabScr.ACtivatingModes.OnEnable;
			s.DialogObjt = talk;
			s.HelmetPref = "HelmetPlaced"; s.RingPref = "RingPlaced"; s.HiltPref = "HiltPlaced"; s.AmuletPref = "AmuletPlaced";
			s.FirstDialog = lines[0]; s.SecondDialog = lines[1]; s.ThirdDialog = lines[2]; s.FourthDialog = lines[3];
		});
		fab.SetActive(true);
		NoErrors();
		Assert.Equal(Ps.Interacting, m.Over_State);
		Assert.Equal(MementoDialogsFabScr.Staters.Active, f.CurrState);
		Assert.Equal(m.transform.position, talk.transform.position);
		Assert.True(talk.GetComponent<DialogScript>().enabled);
		Assert.Equal("2 missing", talk.GetComponent<DialogScript>().Dialogs[0].Line1);
	}

	[Fact]
	public void TheMementoTalkOnEnableWithThePlayerInTheAirStartsOnceHeLandsAndIsGoneAfterIt () {
		Explore_Movement m = Rig.Player(x: 2);
		Run(5);
		GameObject talk = Rig.Hold(new GameObject("Memento Dialog"), false, typeof(DialogIconScript), typeof(DialogBoxScript), typeof(DialogScript));
		talk.GetComponent<DialogScript>().enabled = false;
		talk.SetActive(true);
		GameObject fab = Obj("Memento Dialogs");
		DialogPrefChooserScript lines = new DialogPrefChooserScript { Dialogs = { new DialogBuilder { Name = "Portrait", Line1 = "All missing", Line2 = "", Line3 = "" } } };
		MementoDialogsFabScr f = Add<MementoDialogsFabScr>(fab, s => {
			s.Mode = MementoDialogsFabScr.ACtivatingModes.OnEnable;
			s.DialogObjt = talk;
			s.HelmetPref = "HelmetPlaced"; s.RingPref = "RingPlaced"; s.HiltPref = "HiltPlaced"; s.AmuletPref = "AmuletPlaced";
			s.FourthDialog = lines;
		});
		m.transform.position = new Vector3(2, 4, 0);
		Run(1);
		Assert.False(m.GroundBelow);
		fab.SetActive(true);
		Assert.Equal(MementoDialogsFabScr.Staters.Idle, f.CurrState);
		Assert.True(EngineLoop.RunUntil(() => f.CurrState == MementoDialogsFabScr.Staters.Active, 100));
		NoErrors();
		Assert.True(talk.GetComponent<DialogScript>().enabled);
		Assert.Equal("All missing", talk.GetComponent<DialogScript>().Dialogs[0].Line1);
		talk.GetComponent<DialogScript>().enabled = false;
		Run(2);
		Assert.Equal(MementoDialogsFabScr.Staters.Done, f.CurrState);
		Assert.False(fab.activeSelf);
	}
}
