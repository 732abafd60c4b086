/*
 * These tests cover scripts that tie the world to PlayerPrefs. Some read prefs to show, hide,
 * move, destroy or spawn objects, and others write prefs when the player walks into a zone or when
 * they are enabled. Made builds each object inactive, lets the test add and wire its scripts, then
 * activates it, so the scripts start with the wired fields. Prefs a script reads are set before
 * its object is made. PrefUpdateEnabler and SolidColliderOnObject are checked again after a
 * change, to show they follow it frame by frame.
 */
using UnityEngine;
using Xunit;

public class J07_WorldPrefsTests : SceneTest {
	static GameObject Made (string name, System.Action<GameObject> wire) {
		GameObject go = Obj(name);
		wire(go);
		go.SetActive(true);
		return go;
	}

	[Fact]
	public void PrefsHideAndMoveTheSceneObjectsAndTheGhostZoneWritesTakenByGhost () {
		// GateOpen 0 hides the gate that checks for active. MultiPrefEnabler wants both A and B at
		// 1, and B is 0, so Both is hidden too.
		PlayerPrefs.SetInt("GateOpen", 0);
		PlayerPrefs.SetInt("A", 1);
		PlayerPrefs.SetInt("B", 0);
		// RocksMoved 1 makes the Mover put each object at its target, here the rock at (4, 2, 0).
		PlayerPrefs.SetInt("RocksMoved", 1);
		Explore_Movement m = Rig.Player();
		GameObject gate = Made("Gate", g => Add<PrefEnabler>(g, e => { e.PrefToCheck = "GateOpen"; e.CheckForActive = true; }));
		GameObject both = Made("Both", g => Add<MultiPrefEnabler>(g, e => { e.PrefList = new[] { "A", "B" }; e.ChecksFor = 1; }));
		GameObject rock = Obj("Rock");
		Made("Mover", g => Add<MoveObjectOnPref>(g, e => {
			e.PrefToCheck = "RocksMoved";
			e.ObjectsToMove = new[] { rock };
			e.TargetVectors = new[] { new Vector3(4, 2, 0) };
		}));
		Made("Ghost Zone", g => { Box(g, 3, true); g.transform.position = new Vector3(5, 1, 0); g.AddComponent<SetTakenGhostTrigger>(); });
		Run(2);
		Assert.False(gate.activeSelf);
		Assert.False(both.activeSelf);
		Assert.Equal(new Vector3(4, 2, 0), rock.transform.position);
		// TakenByGhost is still 0 while the player stands at 0. It becomes 1 once 40 frames of
		// walking take him into the zone at x 5.
		Assert.Equal(0, PlayerPrefs.GetInt("TakenByGhost"));
		Press(KeyCode.RightArrow, 40);
		NoErrors();
		Assert.True(m.transform.position.x > 3.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("TakenByGhost"));
	}

	[Fact]
	public void ADeadEnemyWritesItsSpawnPrefAndIsGoneWhenTheSceneLoadsAgain () {
		// Forest1Enemy1 at 1 lets the enemy stay. Once DeadEnemyScript runs, the pref becomes 0
		// and the enemy is hidden.
		PlayerPrefs.SetInt("Forest1Enemy1", 1);
		System.Func<GameObject> enemy = () => Made("Enemy", g => {
			Add<EnemyNoRespawn>(g, e => e.EnemySpawnPref = "Forest1Enemy1");
			Add<DeadEnemyScript>(g).enabled = false;
		});
		GameObject first = enemy();
		Run(3);
		Assert.True(first.activeSelf);
		first.GetComponent<DeadEnemyScript>().enabled = true;
		Run(3);
		Assert.Equal(0, PlayerPrefs.GetInt("Forest1Enemy1"));
		Assert.False(first.activeSelf);
		Application.LoadLevel("Forest Scene 1");
		Run(1);
		// Loading a level destroys the first enemy. One made afterwards with the same pref at 0 is
		// destroyed within two frames.
		Assert.True(first == null);
		GameObject again = enemy();
		Run(2);
		Assert.True(again == null);
	}

	[Fact]
	public void AllPrefsMatchingKeepsTheObjectAndItsStartupDisablerHidesItsList () {
		PlayerPrefs.SetInt("A", 1);
		PlayerPrefs.SetInt("B", 1);
		GameObject rubble = Made("Rubble", g => { });
		GameObject both = Obj("Both");
		// The disabler is switched off as it is added, yet with both prefs at 1 the object is kept
		// and the rubble in its list ends up hidden.
		Add<ObjectsDisablerOnStartup>(both, d => { d.ObjectsToDisable.Add(rubble); d.enabled = false; });
		Add<MultiPrefEnabler>(both, e => { e.PrefList = new[] { "A", "B" }; e.ChecksFor = 1; });
		both.SetActive(true);
		Run(2);
		Assert.True(both.activeSelf);
		Assert.False(rubble.activeSelf);
	}

	// Zones the player walks into: a crate in the first one writes nothing; a single-use enabler goes, a multi-use one stays.
	[Fact]
	public void PlayerZonesWritePrefsAndEnableObjectsOnlyForThePlayer () {
		Explore_Movement m = Rig.Player();
		GameObject lamp = new GameObject("Lamp"), bridge = new GameObject("Bridge");
		lamp.SetActive(false);
		bridge.SetActive(false);
		// The three-frame check before walking reads Door1 and TakenByGhost summed, so either one
		// written for the crate would fail it.
		GameObject crate = Made("Crate", g => { Box(g, 0.5f); g.transform.position = new Vector3(3, 1, 0); });
		Made("Pref Zone", g => {
			Box(g, 2, true); g.transform.position = new Vector3(3, 1, 0);
			Add<PrefOnTriggerCollisionSetter>(g, p => { p.ListOfPref.Add(new PrefsBuilderScript("Door1", 1)); p.ListOfPref.Add(new PrefsBuilderScript("Door2", 3)); });
			g.AddComponent<AppearOnFloorTrigger>();
		});
		GameObject once = Made("Once", g => { Box(g, 1, true); g.transform.position = new Vector3(5, 1, 0); Add<OnTriggerEnabler>(g, e => e.ToEnable = new[] { lamp }); });
		// Both enablers sit at x 5, which is why the walk runs until the player is past 5.2.
		GameObject multi = Made("Multi", g => { Box(g, 1, true); g.transform.position = new Vector3(5, 1, 0); Add<OnTriggerEnabler>(g, e => { e.ToEnable = new[] { bridge }; e.Use = OnTriggerEnabler.UseType.MultiUse; }); });
		Run(3);
		Assert.Equal(0, PlayerPrefs.GetInt("Door1") + PlayerPrefs.GetInt("TakenByGhost"));
		Assert.False(lamp.activeSelf);
		Object.Destroy(crate);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => m.transform.position.x > 5.2f, 200));
		NoErrors();
		// The zone wrote each pref in its list, Door1 as 1 and Door2 as 3, and TakenByGhost became
		// 1.
		Assert.Equal(new[] { 1, 3, 1 }, new[] { PlayerPrefs.GetInt("Door1"), PlayerPrefs.GetInt("Door2"), PlayerPrefs.GetInt("TakenByGhost") });
		Assert.True(lamp.activeSelf && bridge.activeSelf);
		Assert.False(once.activeSelf);
		Assert.True(multi.activeSelf);
	}

	// Prefs written on start and enable, objects following prefs every frame (and inversed), gates and tile map layers.
	[Fact]
	public void PrefsAreWrittenOnEnableAndObjectsFollowThemEachFrame () {
		PlayerPrefs.SetInt("Open", 1);
		GameObject door = new GameObject("Door"), wall = new GameObject("Wall"), heavy = new GameObject("Heavy Snow"), light = new GameObject("Light Snow");
		light.SetActive(false);
		GameObject layer0 = new GameObject("Layer 0"), layer1 = new GameObject("Layer 1");
		layer1.SetActive(false);
		Made("TileMap", g => Add<tk2dTileMap>(g, t => t.Layers = new[] { new tk2dRuntime.TileMap.Layer { gameObject = layer0 }, new tk2dRuntime.TileMap.Layer { gameObject = layer1 } }));
		// Layers Off turns tile map layer 0 off in Disables mode, and Layers On turns layer 1 on
		// in the default mode.
		Made("Layers Off", g => Add<TileMapLayerAblerOnPref>(g, t => { t.Layers = new[] { 0 }; t.Modo = TileMapLayerAblerOnPref.LayerModes.Disables; }));
		Made("Layers On", g => Add<TileMapLayerAblerOnPref>(g, t => t.Layers = new[] { 1 }));
		GameObject setter = Made("Setter", g => Add<PrefOnEnable>(g, p => {
			p.ListOfPref.Add(new PrefTestSetterBuilder { Pref = "Lives", Value = "3", Typer = PrefTestSetterBuilder.Typers.Int });
			p.ListOfPref.Add(new PrefTestSetterBuilder { Pref = "Volume", Value = "0.5", Typer = PrefTestSetterBuilder.Typers.Float });
			p.ListOfPref.Add(new PrefTestSetterBuilder { Pref = "Hero", Value = "Tim", Typer = PrefTestSetterBuilder.Typers.String });
		}));
		// With Snowing written as 2, the light snow is shown and the heavy snow hidden.
		Made("Snow", g => Add<TempSnowChangeScr>(g, t => { t.HeavySnow = heavy; t.LightSnow = light; t.SnowPref = new PrefsBuilderScript("Snowing", 2); }));
		Made("Doors", g => Add<PrefUpdateEnabler>(g, u => u.ObjectsList.Add(new ObjectsAndPrefList { ObjectPrefToCheck = "Open", ObjectToEnable = door })));
		// Inverse makes the wall follow Open the other way: Open 1 hides it and Open 0 shows it.
		Made("Walls", g => Add<PrefUpdateEnabler>(g, u => { u.Inverse = true; u.ObjectsList.Add(new ObjectsAndPrefList { ObjectPrefToCheck = "Open", ObjectToEnable = wall }); }));
		// The gate checking the never-set Unset pref is destroyed, while the one checking Open at
		// 1 remains.
		GameObject shut = Made("Shut Gate", g => Add<GatePrefChecker>(g, c => c.PrefToCheck = "Unset"));
		GameObject open = Made("Open Gate", g => Add<GatePrefChecker>(g, c => c.PrefToCheck = "Open"));
		Run(2);
		Assert.Equal(3, PlayerPrefs.GetInt("Lives"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("Volume"));
		Assert.Equal("Tim", PlayerPrefs.GetString("Hero"));
		Assert.Equal(2, PlayerPrefs.GetInt("Snowing"));
		Assert.True(light.activeSelf && !heavy.activeSelf);
		Assert.True(door.activeSelf && !wall.activeSelf);
		Assert.True(shut == null && open != null);
		Assert.True(!layer0.activeSelf && layer1.activeSelf);
		// One frame after Open drops to 0, the door and wall swap. Lives is changed so that
		// re-enabling the setter can be seen writing 3 again at once, with no frame run.
		PlayerPrefs.SetInt("Open", 0);
		PlayerPrefs.SetInt("Lives", 1);
		Run(1);
		Assert.True(!door.activeSelf && wall.activeSelf);
		setter.SetActive(false);
		setter.SetActive(true);
		Assert.Equal(3, PlayerPrefs.GetInt("Lives"));
	}

	// A blocking collider follows its named object (and a second object with it); an object hides once its watched one shows.
	[Fact]
	public void ColliderFollowsItsTargetAndAnObjectHidesWhenItsWatchedOneShows () {
		GameObject apple = Made("Cool Apple", g => { }), rocks = Made("Rock Sprite", g => { }), chest = new GameObject("Chest");
		chest.SetActive(false);
		BoxCollider block = null;
		// The block starts enabled, with the rocks shown, while Cool Apple is active. Turning the
		// apple off disables both, and turning it back on restores them.
		Made("Rock Block", g => { block = Box(g); Add<SolidColliderOnObject>(g, s => { s.TargetName = "Cool Apple"; s.OtherObjt = rocks; }); });
		// The hint stays while the chest is inactive and hides once the chest is shown.
		GameObject hint = Made("Hint", g => Add<CheckIfEnabledDisablerScr>(g, c => c.ToCheck = chest));
		Run(3);
		Assert.True(block.enabled && rocks.activeSelf && hint.activeSelf);
		apple.SetActive(false);
		chest.SetActive(true);
		Run(1);
		Assert.False(block.enabled || rocks.activeSelf || hint.activeSelf);
		apple.SetActive(true);
		Run(1);
		Assert.True(block.enabled && rocks.activeSelf);
	}

	// Objects shown once the player comes near: once for good, or in a loop that re-arms when he leaves the range.
	[Theory]
	[InlineData(ObjtAblerOnProximityScr.DetectionForms.SingleDetect)]
	[InlineData(ObjtAblerOnProximityScr.DetectionForms.LoopDetect)]
	public void ObjectsShowWhenThePlayerComesNear (ObjtAblerOnProximityScr.DetectionForms form) {
		Explore_Movement m = Rig.Player();
		GameObject sign = Made("Sign", g => { });
		ObjtAblerOnProximityScr near = null;
		Made("Near", g => near = Add<ObjtAblerOnProximityScr>(g, n => {
			n.ActivatingObjts = new[] { sign };
			n.DetectForm = form;
			// Five Values entries are added so indexes 3 and 4 exist. The sign shows with the
			// player around x 3, which is 2 short of the object at x 5, the value put in
			// Values[3].
			for (int i = 0; i < 5; i++)
				n.Values.Add(new FloatsBuilder());
			n.Values[3].ParamValue = 2;
			n.Values[4].ParamValue = 0.2f;
			g.transform.position = new Vector3(5, 1, 0);
		}));
		Run(3);
		Assert.False(sign.activeSelf);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => sign.activeSelf, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.InRange(m.transform.position.x, 2.5f, 3.5f);
		Assert.Equal(ObjtAblerOnProximityScr.DetectionStates.Active, near.DetectionState);
		// SingleDetect disables the script once it has fired. LoopDetect stays enabled, goes
		// InactiveInRange after 15 more frames, and returns to Inactive once the player is moved
		// out to x -2.
		Assert.Equal(form == ObjtAblerOnProximityScr.DetectionForms.LoopDetect, near.enabled);
		if (form == ObjtAblerOnProximityScr.DetectionForms.SingleDetect)
			return;
		Run(15);
		Assert.Equal(ObjtAblerOnProximityScr.DetectionStates.InactiveInRange, near.DetectionState);
		m.transform.position = new Vector3(-2, 1, 0);
		Run(2);
		Assert.Equal(ObjtAblerOnProximityScr.DetectionStates.Inactive, near.DetectionState);
	}

	[Fact]
	public void SpawnerMakesItsPrefabOnlyWhenItsPrefMatches () {
		GameObject fab = Obj("Ghost Fab");
		EngineLoop.MakeAsset(fab);
		ObjectSpawnerOnCmdScr spawner = null;
		Made("Ghost Spawner", g => { g.transform.position = new Vector3(2, 3, 0); spawner = Add<ObjectSpawnerOnCmdScr>(g, s => { s.Fabb = fab.transform; s.Preffer = new PrefsBuilderScript("GhostsOut", 1); }); });
		Run(2);
		// With GhostsOut unset, SpawnM makes nothing. After it is set to 1, the clone appears
		// active at the spawner's x 2 and y 3, with z -0.092.
		spawner.SpawnM();
		Run(1);
		Assert.Null(GameObject.Find("Ghost Fab(Clone)"));
		PlayerPrefs.SetInt("GhostsOut", 1);
		spawner.SpawnM();
		Run(1);
		GameObject ghost = GameObject.Find("Ghost Fab(Clone)");
		Assert.True(ghost != null && ghost.activeSelf);
		Assert.Equal(new Vector3(2, 3, -0.092f), ghost.transform.position);
	}
}
