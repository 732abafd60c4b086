/*
 * Exercises the locks, gates, consoles and doors that stand between rooms. Each test builds a
 * player with Rig.Player, builds the lock or door objects with Obj, Box and Add and wires their
 * fields through Rig.Fill lambdas, then switches them on with Activate. It then drives input with
 * Press, Type and held keys, steps frames, and checks states, PlayerPrefs, inventory, positions
 * and sounds. PlayerPrefs are the saved record each lock reads at start and writes when opened, so
 * many tests set a pref before Activate to choose a locked or already-open start.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using States = Explore_Movement.Player_States;

public class J12_LocksAndGatesTests : SceneTest {
	/// <summary>
	/// A single clip instance shared by the trigger gates and the evil lock as their moving sound,
	/// so assertions can compare against it by reference.
	/// </summary>
	static readonly AudioClip Moving = new AudioClip { name = "Gate Moving", samples = 44100 };

	/// <summary>
	/// Objects are built inactive and only switched on here. The five frames let their start-up
	/// code (reading prefs, hiding themselves, choosing sprites) run before a test's first
	/// assertion.
	/// </summary>
	static void Activate (params GameObject[] all) {
		foreach (GameObject go in all)
			go.SetActive(true);
		Run(5);
	}

	/// <summary>
	/// Feeds one character per frame through the input string, so "k7b" takes three frames and each
	/// character reaches the console in order.
	/// </summary>
	static void Type (string text) {
		foreach (char c in text) {
			Input.SetInputString(c.ToString());
			EngineLoop.RunFrame();
		}
	}

	// the player's inventory holding just these items
	static PlayerInventory Give (Explore_Movement m, params int[] ids) {
		PlayerInventory inv = m.GetComponent<PlayerInventory>();
		// Cleared first so items from Rig.Player don't count: Give(m, 7, 8) leaves exactly ids 7
		// and 8, named "Item 7" and "Item 8".
		inv.Inventory.Clear();
		foreach (int id in ids)
			inv.Inventory.Add(new ItemAspects { ItemID = id, ItemName = "Item " + id });
		return inv;
	}

	/// <summary>
	/// A size-2 trigger box at y 1 with a sprite and an animator; the caller adds the lock's script
	/// and activates it.
	/// </summary>
	static GameObject Lock (string name, float x = 0) {
		GameObject l = Obj(name, x: x, y: 1);
		Box(l, 2, trigger: true);
		Add<tk2dSprite>(l);
		Add<tk2dSpriteAnimator>(l);
		return l;
	}

	// a dialog as a scene wires it (icon, box, one page), off until its caller enables it
	static DialogScript Talk (GameObject go) {
		return J08_DialogTests.Talker(go, "Gate", "Locked.");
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
		// The console and the door share the pref "LabDoor1"; only the console writes it, once
		// "k7a" is entered.
		FactoryDoorConsoleScr scr = Rig.Fill(Add<FactoryDoorConsoleScr>(console, c => { c.DoorPref = "LabDoor1"; c.Password = "k7a"; c.Door = door; }));
		Activate(door, console);
		// While locked, the door's collider stays off and the console shows its action icon.
		Assert.True(lab.CurrDoorState == LabDoorsScr.DoorStaters.Locked && !door.collider.enabled && scr.ActionIcon.activeSelf);
		Press(KeyCode.Return);
		Assert.True(scr.CurrState == FactoryDoorConsoleScr.Staters.Using && m.Over_State == States.Interacting);
		// A wrong password sends the console back to Idle and the player back to exploring, and
		// leaves the pref at 0.
		Type("k7b");
		Press(KeyCode.Return);
		NoErrors();
		Assert.True(scr.CurrState == FactoryDoorConsoleScr.Staters.Idle && m.Over_State == States.Exploring);
		Assert.Equal(0, PlayerPrefs.GetInt("LabDoor1"));
		// Return re-enters the same console, so it can be retried after a wrong entry.
		Press(KeyCode.Return);
		Type("k7a");
		Assert.Contains(GUI.DrawList, d => d.Text == "Password Locked");
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("LabDoor1"));
		// On the right password the console goes Inactive and drops its collider, and the door's
		// collider comes on.
		Assert.True(scr.CurrState == FactoryDoorConsoleScr.Staters.Inactive && m.Over_State == States.Exploring && door.collider.enabled && !console.collider.enabled);
		// The door sits at x 5, so holding right walks the player into it until it reports Opened
		// within 200 frames.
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
		// Item 7 is a distractor in both cases; only item 1 is the key, and item 8 stands in its
		// place when hasKey is false.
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
		// With the key, the lock takes item 1 and the player is free again. Without it, the lock
		// falls back to its dialog and the player stays interacting.
		Assert.Equal(hasKey ? States.Exploring : States.Interacting, m.Over_State);
		Assert.True(!inv.CheckIfInventoryContains(1) && inv.CheckIfInventoryContains(7) && talk.enabled != hasKey);
		// The RunUntil result must equal hasKey, so the gate opens within 200 frames only when the
		// key was used.
		Assert.Equal(hasKey, EngineLoop.RunUntil(() => gate.CurrState == StoryGateManagerScr.Staters.Open, 200));
		NoErrors();
		// The gate pref starts at 1 and flips to 0 when opened. The gate climbs from 1.5 to 3.5,
		// and the lock hides itself.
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
		// The manager is switched on here because Activate only covers the lock and door objects.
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
			// The key id 3 matches the single item Give puts in the inventory.
			d.IdDeLlave = 3;
			d.NextScene = "Forest Depths";
			d.ClosedDoor = "Tree Door 1";
			d.DoorAnimation = "Tree Door Opening";
			d.FadeFraction = 10;
		}));
		door.PlayerP = null;
		Activate(lk, tree, leaves);
		// With "TreeDoor1" at 1, the door starts on its closed sprite.
		Assert.Equal("Tree Door 1", leaves.GetComponent<tk2dSprite>().CurrentSprite.name);
		Press(KeyCode.Return);
		NoErrors();
		// One Return consumes item 3, writes 0 to the pref and starts the golden lock's opening,
		// all in the same frame.
		Assert.True(PlayerPrefs.GetInt("TreeDoor1") == 0 && !inv.CheckIfInventoryContains(3) && golden.CurrState == GoldenLockScr.Staters.Opening);
		Assert.True(EngineLoop.RunUntil(() => door.CurrState == DungeonDoorManager.Staters.Open, 200));
		NoErrors();
		// Opening the door loads nothing; only the second Return at the open door loads NextScene.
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
			// Two gates at x 4 and 8, both resting at y 3.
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
		// Shuts is true, so walking into this trigger drops gate 0 only.
		Rig.Fill(Add<TriggerGateShutterTrigger>(shutter, t => { t.Gate = gates[0]; t.Gater = g0; t.Shuts = true; t.DescendTime = 0.5f; t.ShuttingBoom = boom; }));
		GameObject queen = Obj("Queen", x: 2, y: 1);
		DialogScript talk = Talk(queen);
		QueenAfterBattleGates after = Add<QueenAfterBattleGates>(queen, q => { q.Gates = gates; q.Timer = 1; });
		Activate(shutter, queen);
		Run(5);
		// Five frames in, gate 0 is falling and playing its moving clip.
		Assert.True(gates[0].Falling && gates[0].AuPlayer.isPlaying);
		Run(30);
		// Thirty frames later gate 0 rests at y 2 (checked to one decimal), its sound is stopped,
		// the trigger's collider is off, and the boom clip has played at a point. Gate 1 is still
		// at 3.
		Assert.Equal(2, gates[0].transform.position.y, 1);
		Assert.False(gates[0].Falling || gates[0].AuPlayer.isPlaying || shutter.collider.enabled);
		Assert.Contains(boom, AudioSource.ClipsPlayedAtPoint);
		Assert.Equal(3, gates[1].transform.position.y, 3);
		// Enabling the queen's dialog is what lets QueenAfterBattleGates act. Two frames later
		// item 45 is gone, item 6 remains, and gate 1 is rising.
		talk.enabled = true;
		Run(2);
		Assert.True(!inv.CheckIfInventoryContains(45) && inv.CheckIfInventoryContains(6));
		Assert.True(gates[1].Rising && gates[1].AuPlayer.isPlaying);
		Run(60);
		NoErrors();
		// Both gates end 2 above where they started the rise: gate 0 from 2 to 4 and gate 1 from 3
		// to 5. The after-battle script then disables itself.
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
		// The evil lock is a Monitor-type enemy with 5 HP.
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
		// The pref flips from 1 to 0 once the lock is dealt with, not on the key press itself.
		// Forty more frames let the enemy be destroyed and the gate finish near y 3.5.
		Assert.True(EngineLoop.RunUntil(() => PlayerPrefs.GetInt("EvilGate1") == 0, 100));
		Run(40);
		Assert.True(evil == null);
		Assert.Equal(3.5, gate.transform.position.y, 0.1);
		// Afterwards the lock shows no icon, has no collider and plays no sound.
		Assert.False(scr.ActionIcon.activeSelf || l.collider.enabled || l.audio.isPlaying);
	}

	static CastleSideDoorScr SideDoor (float x) {
		GameObject d = Lock("Side Door", x);
		CastleSideDoorScr door = Rig.Fill(Add<CastleSideDoorScr>(d));
		// An unlinked side door, built inactive at x.
		door.OtherDoor = null;
		return door;
	}

	[Fact]
	public void SideDoorLockTakesItsKeyBlowsUpAndFreesTheCastleSideDoor () {
		Explore_Movement m = Rig.Player();
		PlayerInventory inv = Give(m, 4);
		CastleSideDoorScr door = SideDoor(4);
		GameObject l = Lock("Side Door Lock");
		SideDoorLockScr scr = Rig.Fill(Add<SideDoorLockScr>(l, k => {
			k.LockPref = new PrefsBuilderScript("SideLock1", 1);
			k.ItemId = 4;
			k.IdleAnim = "Lock Idle";
			k.BoomAnim = "Lock Boom";
			k.DoorObjt = door.gameObject;
		}));
		Activate(door.gameObject, l);
		// Until its lock is blown, the side door's script and collider are off and it sits
		// Inactive.
		Assert.True(!door.enabled && !door.collider.enabled && door.CurrState == CastleSideDoorScr.TeleporterStates.Inactive && scr.ActionIcon.activeSelf);
		Press(KeyCode.Return);
		// The item is taken, "SideLock1" becomes 1 and the lock's collider goes off in the same
		// frame as the Return. The lock then deactivates within 50 frames and the door comes
		// alive, Idling.
		Assert.True(!inv.CheckIfInventoryContains(4) && PlayerPrefs.GetInt("SideLock1") == 1 && !l.collider.enabled);
		Assert.True(EngineLoop.RunUntil(() => !l.activeSelf, 50));
		NoErrors();
		Assert.True(door.enabled && door.collider.enabled && door.CurrState == CastleSideDoorScr.TeleporterStates.Idling && !scr.ActionIcon.activeSelf);
	}

	// without the key the lock stays; once its pref is written it is gone from the start
	[Fact]
	public void SideDoorLockStaysWithoutTheKeyAndIsGoneOnceItsPrefIsWritten () {
		Explore_Movement m = Rig.Player();
		Give(m, 7);
		GameObject[] locks = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			CastleSideDoorScr door = SideDoor(4 + i * 10);
			locks[i] = Lock("Side Door Lock", i * 10);
			// Each lock gets its own pref, "SideLock0" and "SideLock1", and the same key id 4. The
			// player holds only item 7.
			Rig.Fill(Add<SideDoorLockScr>(locks[i], k => { k.LockPref = new PrefsBuilderScript("SideLock" + i, 1); k.ItemId = 4; k.DoorObjt = door.gameObject; }));
			door.gameObject.SetActive(true);
		}
		// Written after building but before Activate, so lock 1 reads it at start and hides
		// itself.
		PlayerPrefs.SetInt("SideLock1", 1);
		Activate(locks);
		Press(KeyCode.Return);
		Run(10);
		// Without item 4, lock 0 stays active and collidable and writes nothing.
		Assert.True(locks[0].activeSelf && locks[0].collider.enabled && PlayerPrefs.GetInt("SideLock0") == 0);
		Assert.False(locks[1].activeSelf);
	}

	// two passwords in a row; Backspace deletes a letter, and on an empty field leaves the console
	[Fact]
	public void SecondConsoleAsksEachPasswordInTurnThenWritesDoorPref () {
		Explore_Movement m = Rig.Player();
		GameObject door = Lock("Lab Door", 5);
		LabDoorsScr lab = Rig.Fill(Add<LabDoorsScr>(door, d => d.DoorPref = "LabDoor2"));
		GameObject console = Lock("Second Console");
		// The second console shares its object with a first-console script that is turned off.
		Rig.Fill(Add<FactoryDoorConsoleScr>(console)).enabled = false;
		FactorySecondConsoleScr scr = Rig.Fill(Add<FactorySecondConsoleScr>(console, c => { c.DoorPref = "LabDoor2"; c.Passwords = new[] { "12", "ab" }; c.Door = door; }));
		foreach (RectListBuilder r in scr.Rects)
			r.RectsList = new List<BaseRectsBuilder> { new BaseRectsBuilder(), new BaseRectsBuilder() };
		Activate(door, console);
		Press(KeyCode.Return);
		Type("1");
		Press(KeyCode.Backspace);
		// Backspace after one letter blanks that slot to ' ' and keeps the console in Using.
		Assert.True(scr.CurrState == FactorySecondConsoleScr.Staters.Using && scr.DispCharArrayer[0] == ' ');
		// A second Backspace on the now empty field leaves the console: Idle, and the player
		// exploring.
		Press(KeyCode.Backspace);
		Assert.True(scr.CurrState == FactorySecondConsoleScr.Staters.Idle && m.Over_State == States.Exploring);
		Press(KeyCode.Return);
		// The first password "12" moves on to the second prompt without writing the pref.
		Type("12");
		Press(KeyCode.Return);
		Assert.Contains(GUI.DrawList, d => d.Text == "Input Password Number 2");
		Assert.Equal(0, PlayerPrefs.GetInt("LabDoor2"));
		Type("ab");
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("LabDoor2"));
		// The door is only StandBy, not Opened, because the player never walks into it here.
		Assert.True(scr.CurrState == FactorySecondConsoleScr.Staters.Inactive && m.Over_State == States.Exploring && lab.CurrDoorState == LabDoorsScr.DoorStaters.StandBy);
		Assert.True(door.collider.enabled && !console.collider.enabled);
	}

	// the locked mansion door glows in, holds, fades out and becomes a door to enter; its icon follows
	[Fact]
	public void LockedMansionDoorTransitionUnlocksTheDoorAndSwapsItsIcon () {
		// The player starts at x -20, far from the door at x 3, so the transition runs without
		// interaction.
		Rig.Player(-20);
		GameObject d = Lock("Mansion Door", 3);
		EnterableDoorScript door = Rig.Fill(Add<EnterableDoorScript>(d, e => { e.TypeOfDoor = EnterableDoorScript.DoorTypes.Locked; e.DoorSprites = new[] { "Mansion Door Open" }; }));
		Rig.Hold(door.HandledDoor, true, typeof(tk2dSprite));
		LockedDoorIconsManagerScr icons = Rig.Fill(Add<LockedDoorIconsManagerScr>(d, i => i.DoorScr = door));
		GameObject glow = Lock("Door Glow", 3);
		GameObject lamp = Obj("Lamp");
		Light light = Add<Light>(lamp);
		LockedMansionDorrTransistScr fade = Rig.Fill(Add<LockedMansionDorrTransistScr>(glow, t => { t.DoorScr = door; t.Lights = new[] { light }; }));
		// Each pair is an index and tenths: {7, 4} writes 0.4 to Values[7].
		foreach (int[] v in new[] { new[] { 4, 2 }, new[] { 5, 2 }, new[] { 6, 2 }, new[] { 7, 4 } })
			fade.Values[v[0]].ParamValue = v[1] / 10f;
		Activate(d, lamp, glow);
		// The icons manager first points the door's ActionIcon at the interact icon and hides the
		// enter icon.
		Assert.True(door.ActionIcon == icons.InteractIcon && !icons.EnterIcon.activeSelf);
		Assert.True(fade.CurrState == LockedMansionDorrTransistScr.Staters.FadingIn && light.intensity > 0 && light.intensity < 0.4f);
		Assert.True(EngineLoop.RunUntil(() => fade.CurrState == LockedMansionDorrTransistScr.Staters.Holding, 50));
		Assert.Equal("Mansion Door Open", door.HandledDoor.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.True(EngineLoop.RunUntil(() => !glow.activeSelf, 50));
		Run(2);
		// After the glow object deactivates, the door becomes PressAndEnter and the icons swap.
		// The glow's alpha and the light both end near 0.
		Assert.Equal(EnterableDoorScript.DoorTypes.PressAndEnter, door.TypeOfDoor);
		Assert.True(door.ActionIcon == icons.EnterIcon && !icons.InteractIcon.activeSelf);
		Assert.Equal(0, glow.GetComponent<tk2dSprite>().color.a, 1);
		Assert.Equal(0, light.intensity, 1);
	}

	static StoryGateManagerScr Gate (string pref) {
		GameObject g = Obj("Story Gate", x: 3, y: 1.5f);
		Box(g);
		Add<AudioSource>(g);
		return Rig.Fill(Add<StoryGateManagerScr>(g, s => s.GatePref = pref));
	}

	// with a delay before the boom the lock throws explosions, each one nearer the camera; a lock whose gate is open hides itself
	[Fact]
	public void GateLockExplodesUntilItsBoomAndHidesWhenItsGateIsAlreadyOpen () {
		Explore_Movement m = Rig.Player();
		Give(m, 1);
		PlayerPrefs.SetInt("StoryGate1", 1);
		// "StoryGate2" is never set, so it reads 0 and that gate counts as already open. Its lock,
		// other, hides at start.
		StoryGateManagerScr shut = Gate("StoryGate1"), open = Gate("StoryGate2");
		GameObject l = Lock("Gate Lock"), other = Lock("Gate Lock", 10);
		NewGateLockScr scr = Rig.Fill(Add<NewGateLockScr>(l, k => { k.Gate = shut; k.OpeningAnim = "Lock Opening"; k.BoomAnim = "Lock Boom"; }));
		// Index and tenths again: {3, 5} writes 0.5 to Values[3].
		foreach (int[] v in new[] { new[] { 3, 5 }, new[] { 4, 5 }, new[] { 5, 1 }, new[] { 6, 1 }, new[] { 8, 1 } })
			scr.Values[v[0]].ParamValue = v[1] / 10f;
		Rig.Fill(Add<NewGateLockScr>(other, k => k.Gate = open));
		Activate(shut.gameObject, open.gameObject, l, other);
		Assert.False(other.activeSelf);
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => scr.CurrState == NewGateLockScr.Staters.PreBooming, 20));
		float z = l.transform.position.z;
		EngineLoop.RunSeconds(0.4f);
		// Spawned explosions are found by their prefab's name as a prefix; three to five appear in
		// 0.4 s of PreBooming.
		List<Transform> booms = new List<Transform>(EngineLoop.Active<Transform>()).FindAll(t => t.name.StartsWith(scr.ExplosionFab.name));
		Assert.InRange(booms.Count, 3, 5);
		// No explosion is behind the lock's z, and at least one is more than 0.15 nearer.
		Assert.True(booms.TrueForAll(t => t.position.z <= z) && booms.Exists(t => t.position.z < z - 0.15f));
		Assert.True(EngineLoop.RunUntil(() => shut.CurrState == StoryGateManagerScr.Staters.Open, 200));
		NoErrors();
		Assert.False(l.activeSelf);
	}

	// the shutter trigger dusts both sides of the gate's foot as it slams
	[Fact]
	public void SlammingGateRaisesDustAtBothSidesOfItsFoot () {
		GameObject g = Obj("Gate", x: 4, y: 3);
		Box(g);
		Add<AudioSource>(g);
		TriggerGatesScript gate = Rig.Fill(Add<TriggerGatesScript>(g, t => t.DustOffsetX = 0.5f));
		Activate(g);
		// Called directly, without a shutter trigger; one frame lets the dust objects be placed.
		gate.DustItM();
		Run(1);
		Transform left = null, right = null;
		foreach (Transform t in EngineLoop.Active<Transform>()) {
			if (t.name.StartsWith(gate.LeftDust.name)) left = t;
			if (t.name.StartsWith(gate.RightDust.name)) right = t;
		}
		// With the gate at x 4 and DustOffsetX 0.5, the dust lands at x 3.5 and 4.5.
		Assert.Equal(new Vector3(3.5f, 2.55f, -0.001f), left.position);
		Assert.Equal(new Vector3(4.5f, 2.55f, -0.001f), right.position);
	}

	static DungeonDoorManager TreeDoor (string pref, float x) {
		// The tree and its door sprite share x; the sprite is parented so it moves with the tree.
		GameObject tree = Lock("Tree Door", x), leaves = Lock("Door Sprite", x);
		leaves.transform.parent = tree.transform;
		DialogScript talk = Talk(tree);
		DungeonDoorManager door = Rig.Fill(Add<DungeonDoorManager>(tree, d => { d.Door = leaves; d.DoorPref = pref; d.IdDeLlave = 3; d.ClosedDoor = "Tree Door 1"; d.OpenDoor = "Tree Door 5"; }));
		door.PlayerP = null;
		Rig.Hold(door.GoldenLock, true);
		Rig.Hold(door.LeftDust, true, typeof(tk2dSpriteAnimator));
		Rig.Hold(door.RightDust, true, typeof(tk2dSpriteAnimator));
		// Only the sprite is switched on here; the tree waits for Activate so it reads its pref
		// then.
		leaves.SetActive(true);
		return door;
	}

	// without the golden key the tree door talks; a door whose pref is 0 starts open; each opening frame raises dust
	[Fact]
	public void TreeDoorTalksWithoutTheKeyStartsOpenOnceUnlockedAndDustsAsItOpens () {
		Explore_Movement m = Rig.Player();
		Give(m, 7);
		PlayerPrefs.SetInt("TreeDoor1", 1);
		DungeonDoorManager shut = TreeDoor("TreeDoor1", 0), open = TreeDoor("TreeDoor2", 10);
		Activate(shut.gameObject, open.gameObject);
		// A door whose pref reads 0 starts Open, shows OpenDoor's sprite and hides its golden
		// lock.
		Assert.True(open.CurrState == DungeonDoorManager.Staters.Open && open.Open && !open.GoldenLock.activeSelf);
		Assert.Equal("Tree Door 5", open.Door.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal("Tree Door 1", shut.Door.GetComponent<tk2dSprite>().CurrentSprite.name);
		Press(KeyCode.Return);
		NoErrors();
		// Without item 3, Return only enables the door's dialog. The door stays Idle and the pref
		// stays 1.
		Assert.True(shut.GetComponent<DialogScript>().enabled && m.Over_State == States.Interacting && shut.CurrState == DungeonDoorManager.Staters.Idle);
		Assert.Equal(1, PlayerPrefs.GetInt("TreeDoor1"));
		// Setting the opening sprite by hand is enough: one frame later both dust animators play
		// their clips.
		shut.Door.GetComponent<tk2dSprite>().SetSprite("Tree Door 2");
		Run(1);
		Assert.True(shut.LeftDust.GetComponent<tk2dSpriteAnimator>().IsPlaying("Door Dust L") && shut.RightDust.GetComponent<tk2dSpriteAnimator>().IsPlaying("Door Dust R"));
	}
}
