using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Sw = PuzzleSwitchScr.Staters;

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
}
