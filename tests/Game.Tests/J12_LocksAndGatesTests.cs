using System.Collections.Generic;
using UnityEngine;
using Xunit;
using States = Explore_Movement.Player_States;

public class J12_LocksAndGatesTests : SceneTest {
	static readonly AudioClip Moving = new AudioClip { name = "Gate Moving", samples = 44100 };

	static void Activate (params GameObject[] all) {
		foreach (GameObject go in all)
			go.SetActive(true);
		Run(5);
	}

	static void Type (string text) {
		foreach (char c in text) {
			Input.SetInputString(c.ToString());
			EngineLoop.RunFrame();
		}
	}

	// the player's inventory holding just these items
	static PlayerInventory Give (Explore_Movement m, params int[] ids) {
		PlayerInventory inv = m.GetComponent<PlayerInventory>();
		inv.Inventory.Clear();
		foreach (int id in ids)
			inv.Inventory.Add(new ItemAspects { ItemID = id, ItemName = "Item " + id });
		return inv;
	}

	static GameObject Lock (string name, float x = 0) {
		GameObject l = Obj(name, x: x, y: 1);
		Box(l, 2, trigger: true);
		Add<tk2dSprite>(l);
		Add<tk2dSpriteAnimator>(l);
		return l;
	}

	// a dialog as a scene wires it (icon, box, one page), off until its caller enables it
	static DialogScript Talk (GameObject go) {
		Rig.Fill(Add<DialogIconScript>(go)).enabled = false;
		Rig.Fill(Add<DialogBoxScript>(go)).enabled = false;
		DialogScript talk = Rig.Fill(Add<DialogScript>(go));
		talk.Dialogs = new List<DialogBuilder> { new DialogBuilder { Name = "Gate", Line1 = "Locked.", Line2 = "", Line3 = "", Sounds = new AudioClip[0] } };
		talk.enabled = false;
		return talk;
	}

	[Fact]
	public void LabConsolePasswordWritesDoorPrefAndTheLabDoorOpens () {
		Explore_Movement m = Rig.Player();
		GameObject door = Lock("Lab Door", 5);
		GameObject wall = Obj("Blocker", x: 5, y: 1);
		wall.transform.parent = door.transform;
		LabDoorsScr lab = Rig.Fill(Add<LabDoorsScr>(door, d => { d.DoorPref = "LabDoor1"; d.Blocker = Box(wall); }));
		wall.SetActive(true);
		GameObject console = Lock("Door Console");
		FactoryDoorConsoleScr scr = Rig.Fill(Add<FactoryDoorConsoleScr>(console, c => { c.DoorPref = "LabDoor1"; c.Password = "k7a"; c.Door = door; }));
		Activate(door, console);
		Assert.True(lab.CurrDoorState == LabDoorsScr.DoorStaters.Locked && !door.collider.enabled && scr.ActionIcon.activeSelf);
		Press(KeyCode.Return);
		Assert.True(scr.CurrState == FactoryDoorConsoleScr.Staters.Using && m.Over_State == States.Interacting);
		Type("k7b");
		Press(KeyCode.Return);
		NoErrors();
		Assert.True(scr.CurrState == FactoryDoorConsoleScr.Staters.Idle && m.Over_State == States.Exploring);
		Assert.Equal(0, PlayerPrefs.GetInt("LabDoor1"));
		Press(KeyCode.Return);
		Type("k7a");
		Assert.Contains(GUI.DrawList, d => d.Text == "Password Locked");
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("LabDoor1"));
		Assert.True(scr.CurrState == FactoryDoorConsoleScr.Staters.Inactive && m.Over_State == States.Exploring && door.collider.enabled && !console.collider.enabled);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => lab.CurrDoorState == LabDoorsScr.DoorStaters.Opened, 200));
		NoErrors();
		Assert.False(lab.Blocker.enabled);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void SilverKeyOpensTheGateLockAndTheStoryGateRisesWritingGatePref (bool hasKey) {
		Explore_Movement m = Rig.Player();
		PlayerInventory inv = Give(m, 7, hasKey ? 1 : 8);
		PlayerPrefs.SetInt("StoryGate1", 1);
		GameObject g = Obj("Story Gate", x: 3, y: 1.5f);
		Box(g).size = new Vector3(1, 3, 1);
		Add<AudioSource>(g);
		StoryGateManagerScr gate = Rig.Fill(Add<StoryGateManagerScr>(g, s => s.GatePref = "StoryGate1"));
		gate.Values[0].ParamValue = 2;
		gate.Values[1].ParamValue = 4;
		GameObject l = Lock("Gate Lock");
		DialogScript talk = Talk(l);
		Rig.Fill(Add<NewGateLockScr>(l, k => { k.Gate = gate; k.OpeningAnim = "Lock Opening"; k.BoomAnim = "Lock Boom"; }));
		Activate(g, l);
		Assert.Equal(StoryGateManagerScr.Staters.Closed, gate.CurrState);
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(hasKey ? States.Exploring : States.Interacting, m.Over_State);
		Assert.True(!inv.CheckIfInventoryContains(1) && inv.CheckIfInventoryContains(7) && talk.enabled != hasKey);
		Assert.Equal(hasKey, EngineLoop.RunUntil(() => gate.CurrState == StoryGateManagerScr.Staters.Open, 200));
		NoErrors();
		Assert.Equal(hasKey ? 0 : 1, PlayerPrefs.GetInt("StoryGate1"));
		Assert.Equal(hasKey ? 3.5f : 1.5f, g.transform.position.y, 3);
		Assert.Equal(!hasKey, l.activeSelf);
	}

	[Fact]
	public void GoldenKeyBlowsTheTreeDoorLockWritesDoorPrefAndTheOpenDoorLoadsTheNextScene () {
		Explore_Movement m = Rig.Player();
		// what PlayerTempprefSaver reads when the player leaves the scene
		Rig.Fill(m.gameObject.AddComponent<PlayerExperienceTracker>()).RequiredEXP = 100;
		Rig.Fill(m.gameObject.AddComponent<PotionHandlerScript>());
		GameObject handy = Obj("Mr Handy");
		Rig.Fill(Add<MrHandyCharacterScript>(handy));
		Add<MrHandyManagerScript>(Obj("Mr Handy Manager"), h => h.MrHandy = handy).gameObject.SetActive(true);
		PlayerInventory inv = Give(m, 3);
		PlayerPrefs.SetInt("TreeDoor1", 1);
		GameObject lk = Lock("Golden Lock", 0.5f);
		GoldenLockScr golden = Rig.Fill(Add<GoldenLockScr>(lk, g => { g.IdleAnim = "Lock Idle"; g.OpeningAnim = "Lock Opening"; g.BoomAnim = "Lock Boom"; }));
		GameObject tree = Lock("Tree Door");
		GameObject leaves = Lock("Door Sprite");
		leaves.transform.parent = tree.transform;
		DungeonDoorManager door = Rig.Fill(Add<DungeonDoorManager>(tree, d => {
			d.Door = leaves;
			d.GoldenLock = lk;
			d.DoorPref = "TreeDoor1";
			d.IdDeLlave = 3;
			d.NextScene = "Forest Depths";
			d.ClosedDoor = "Tree Door 1";
			d.DoorAnimation = "Tree Door Opening";
			d.FadeFraction = 10;
		}));
		door.PlayerP = null;
		Activate(lk, tree, leaves);
		Assert.Equal("Tree Door 1", leaves.GetComponent<tk2dSprite>().CurrentSprite.name);
		Press(KeyCode.Return);
		NoErrors();
		Assert.True(PlayerPrefs.GetInt("TreeDoor1") == 0 && !inv.CheckIfInventoryContains(3) && golden.CurrState == GoldenLockScr.Staters.Opening);
		Assert.True(EngineLoop.RunUntil(() => door.CurrState == DungeonDoorManager.Staters.Open, 200));
		NoErrors();
		Assert.True(!lk.activeSelf && m.Over_State == States.Exploring && Application.LoadedLevels.Count == 0);
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 100));
		NoErrors();
		Assert.Equal("Forest Depths", Application.LoadedLevels[0]);
	}

	[Fact]
	public void ShutterTriggerSlamsAGateAndTheQueensDialogTakesItem45AndRaisesTheGates () {
		Explore_Movement m = Rig.Player();
		PlayerInventory inv = Give(m, 45, 6);
		TriggerGatesScript[] gates = new TriggerGatesScript[2];
		for (int i = 0; i < 2; i++) {
			GameObject g = Obj("Gate " + i, x: 4 + i * 4, y: 3);
			Box(g);
			Add<AudioSource>(g).clip = Moving;
			gates[i] = Rig.Fill(Add<TriggerGatesScript>(g, t => t.MovementSpeed = 2));
			g.SetActive(true);
		}
		AudioClip boom = new AudioClip { name = "Gate Boom" };
		GameObject g0 = gates[0].gameObject;
		GameObject shutter = Obj("Shutter Trigger", y: 1);
		Box(shutter, 2, trigger: true);
		Rig.Fill(Add<TriggerGateShutterTrigger>(shutter, t => { t.Gate = gates[0]; t.Gater = g0; t.Shuts = true; t.DescendTime = 0.5f; t.ShuttingBoom = boom; }));
		GameObject queen = Obj("Queen", x: 2, y: 1);
		DialogScript talk = Talk(queen);
		QueenAfterBattleGates after = Add<QueenAfterBattleGates>(queen, q => { q.Gates = gates; q.Timer = 1; });
		Activate(shutter, queen);
		Run(5);
		Assert.True(gates[0].Falling && gates[0].AuPlayer.isPlaying);
		Run(30);
		Assert.Equal(2, gates[0].transform.position.y, 1);
		Assert.False(gates[0].Falling || gates[0].AuPlayer.isPlaying || shutter.collider.enabled);
		Assert.Contains(boom, AudioSource.ClipsPlayedAtPoint);
		Assert.Equal(3, gates[1].transform.position.y, 3);
		talk.enabled = true;
		Run(2);
		Assert.True(!inv.CheckIfInventoryContains(45) && inv.CheckIfInventoryContains(6));
		Assert.True(gates[1].Rising && gates[1].AuPlayer.isPlaying);
		Run(60);
		NoErrors();
		Assert.Equal(4, gates[0].transform.position.y, 1);
		Assert.Equal(5, gates[1].transform.position.y, 1);
		Assert.False(gates[1].Rising || gates[1].AuPlayer.isPlaying || after.enabled);
	}

	[Fact]
	public void SilverKeyKillsTheEvilLockWritesPreftoModAndTheGateRises () {
		Explore_Movement m = Rig.Player();
		PlayerInventory inv = Give(m, 1);
		PlayerPrefs.SetInt("EvilGate1", 1);
		GameObject evil = Lock("Evil Lock", 1);
		Rig.Fill(Add<DeadEnemyScript>(evil)).enabled = false;
		Add<Rigidbody>(evil).isKinematic = true;
		Rig.Fill(Add<EnemyHealthPointsScript>(evil, e => { e.TypeOfEnemy = EnemyHealthPointsScript.TypesOfEnemies.Monitor; e.HP = 5; })).Player = null;
		GameObject gate = Obj("Evil Gate", x: 3, y: 1.5f);
		GameObject l = Lock("Gate Evil Lock");
		Add<AudioSource>(l);
		GateEvilLock scr = Rig.Fill(Add<GateEvilLock>(l, k => {
			k.PreftoMod = "EvilGate1";
			k.EvilLock = evil;
			k.Gate = gate;
			k.GateTime = 0.5f;
			k.GateSpeed = 4;
			k.GateMovingSound = Moving;
		}));
		scr.PlayerP = null;
		Activate(evil, gate, l);
		Assert.True(scr.ActionIcon.activeSelf);
		Press(KeyCode.Return);
		Assert.False(inv.CheckIfInventoryContains(1));
		Assert.True(EngineLoop.RunUntil(() => PlayerPrefs.GetInt("EvilGate1") == 0, 100));
		Run(40);
		Assert.True(evil == null);
		Assert.Equal(3.5, gate.transform.position.y, 0.1);
		Assert.False(scr.ActionIcon.activeSelf || l.collider.enabled || l.audio.isPlaying);
	}
}
