/*
 * Scene transitions are tested by building each exit, spawner, door, portal or level switcher with
 * Door<T>, moving the player with held or pressed keys, and checking what Application records as
 * loaded and which PastScene, Temp and other prefs are written on the way. Level and SavingPlayer
 * come from the save tests, so a test that needs the leaving scene's name loads it first. Door<T>
 * builds its object inactive and adds the extra components before T. It then fills and wires T and
 * activates it, so T starts with the wired values and can already find its sibling components.
 * Same-scene doors are checked through their state fields, the player's state and the follow
 * camera.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;
using States = Explore_Movement.Player_States;

public class J06_SceneTransitionsTests : SceneTest {
	/// <summary>
	/// The object is named after T and placed at x on the player's height, with the same box as the
	/// save stations. The extra types go on first so wire can reach them through GetComponent, as
	/// the key door's DialogScript and the exit's SceneSelectorOnPref do.
	/// </summary>
	static T Door<T> (float x, System.Action<T> wire, params System.Type[] more) where T : MonoBehaviour {
		GameObject go = Obj(typeof(T).Name, x: x, y: 1);
		Box(go, 2, true);
		Rig.Hold(go, false, more);
		T c = Rig.Fill(go.AddComponent<T>());
		wire(c);
		go.SetActive(true);
		return c;
	}

	[Fact]
	public void WalkingIntoAnExitSavesTheStatsAndPastSceneThenLoadsTheNextSceneOnce () {
		J05_SaveLoadTests.Level("Forest Scene 2");
		Explore_Movement m = J05_SaveLoadTests.SavingPlayer();
		m.GetComponent<PlayerHeatlhScript>().CurrentHealth = 27;
		m.GetComponent<PlayerPurseScript>().PlayerMoney = 12;
		// The exit stands at x 4, so holding the right arrow walks the player from 0 into it.
		Door<BoxSceneSwitcher>(4, b => b.NextScene = "Forest Scene 3");
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Forest Scene 3", 300));
		NoErrors();
		// Exactly two recorded levels shows the exit loaded its scene once, not once for each
		// frame the player stayed in it.
		Assert.Equal(new[] { "Forest Scene 2", "Forest Scene 3" }, Application.LoadedLevels);
		Assert.Equal("Forest Scene 2", PlayerPrefs.GetString("PastScene"));
		Assert.Equal(27, PlayerPrefs.GetInt("TempCurrHealth"));
		Assert.Equal(12, PlayerPrefs.GetInt("TempPlayerMoney"));
		// The load destroys the old player, and a destroyed Unity object compares equal to null.
		Assert.True(m == null);
	}

	// the game's Resources folder holds the player prefab the spawner loads: here the rigged player, made an asset and named
	// so that its clone is the "Main Character(Clone)" the scene's scripts find
	static void PlayerPrefabInResources (Explore_Movement m) {
		m.name = "Main Character";
		EngineLoop.MakeAsset(m.gameObject);
		Resources.Put("Prefabs/Main Character(Clone)", typeof(Component), m.transform);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void ThePlayerArrivesAtTheSpawnPointOfThePastSceneOrFacePlantsWhenTakenByTheGhost (int ghost) {
		// PastScene matches Scene2Alternative, so the spawner uses SpawnPosition2 at x 8. With
		// TakenByGhost 1 it uses PlantingSpawn at x 2 instead, puts the player FacePlanting and
		// resets the flag to 0.
		PlayerPrefs.SetString("PastScene", "Forest Scene 3");
		PlayerPrefs.SetInt("TakenByGhost", ghost);
		Explore_Movement m = J05_SaveLoadTests.SavingPlayer();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		life.CurrentHealth = 31;
		m.GetComponent<PlayerInventory>().Inventory.Clear();
		Run(2);
		// The player's stats are saved with health 31, then live health is raised to max. The
		// spawned clone having 31 shows it read the saved prefs and not the prefab's value.
		PlayerTempprefSaver.PrefSaver();
		life.CurrentHealth = life.MaxHealth;
		PlayerPrefabInResources(m);
		GameObject back = Obj("Way Back");
		// Way Back compares against the same PastScene, so it is expected to stay active.
		Add<EnablerOnPastScene>(back, e => e.CompareSceneName = "Forest Scene 3");
		back.SetActive(true);
		Door<ScenePlayerSpawner>(0, s => {
			s.Scene1Alternative = "Forest Scene 1";
			s.SpawnPosition1 = new Vector3(-8, 1, 0);
			s.Scene2Alternative = "Forest Scene 3";
			s.SpawnPosition2 = new Vector3(8, 1, 0);
			s.PlantingSpawn = new Vector3(2, 1, 0);
		});
		Run(3);
		// The spawned player is found by tag, since m itself became the prefab asset.
		GameObject p = GameObject.FindWithTag("Player");
		Assert.Equal(ghost == 1 ? 2 : 8, p.transform.position.x, 1);
		Assert.Equal(ghost == 1 ? States.FacePlanting : States.Exploring, p.GetComponent<Explore_Movement>().Over_State);
		Assert.Equal(0, PlayerPrefs.GetInt("TakenByGhost"));
		Assert.Equal(31, p.GetComponent<PlayerHeatlhScript>().CurrentHealth);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.True(back.activeSelf);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AKeyDoorTakesTheKeyWritesLockPrefZeroAndThenLeadsOn (bool hasKey) {
		J05_SaveLoadTests.Level("Castle Hall");
		// CastleDoorLock starts at 1. Only the key case must write 0 and take item 7 from the bag.
		PlayerPrefs.SetInt("CastleDoorLock", 1);
		Explore_Movement m = J05_SaveLoadTests.SavingPlayer();
		List<ItemAspects> bag = m.GetComponent<PlayerInventory>().Inventory;
		bag.Clear();
		if (hasKey)
			bag.Add(new ItemAspects { ItemID = 7 });
		EnterableDoorScript door = Door<EnterableDoorScript>(0, d => {
			d.TypeOfDoor = EnterableDoorScript.DoorTypes.NeedsKey;
			d.LockPref = "CastleDoorLock";
			d.KeyID = 7;
			d.HandledDoor = d.gameObject;
			d.PlayerS = null;
			d.DoorSprites = new[] { "Door Open", "Door Locked" };
			d.LoadScene = "Castle Tower";
			d.GetComponent<DialogScript>().enabled = false;
		}, typeof(tk2dSprite), typeof(AudioSource), typeof(DialogIconScript), typeof(DialogBoxScript), typeof(DialogScript));
		Run(5);
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(hasKey ? 0 : 1, PlayerPrefs.GetInt("CastleDoorLock"));
		// The bag was emptied beforehand, so only the key case shows anything here: the key was
		// taken out.
		Assert.Empty(bag);
		// Without the key the door's dialog is switched on. With the key it stays off.
		Assert.Equal(!hasKey, door.GetComponent<DialogScript>().enabled);
		if (!hasKey)
			return;
		// After 60 frames the unlocked door has become a PressAndEnter door. A second Return then
		// loads Castle Tower with Castle Hall as PastScene.
		Run(60);
		Assert.Equal(EnterableDoorScript.DoorTypes.PressAndEnter, door.TypeOfDoor);
		Assert.Equal(States.Exploring, m.Over_State);
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Castle Tower", 100));
		NoErrors();
		Assert.Equal("Castle Hall", PlayerPrefs.GetString("PastScene"));
	}

	[Fact]
	public void ThePortalLiftsThePlayerOnTheInteractKeyThenFadesAndTakesHimOnWritingItsPref () {
		J05_SaveLoadTests.Level("Castle Roof");
		Explore_Movement m = J05_SaveLoadTests.SavingPlayer();
		Rig.Wired("Music Box", "MusicBox", typeof(AudioSource));
		BossPortalScript portal = Door<BossPortalScript>(3, p => {
			p.PortalPref = new PrefsBuilderScript("RoofPortalUsed", 1);
			p.NextScene = "Boss Room";
			p.FloatVals[0].ParamValue = 1;	// rising time
			p.FloatVals[1].ParamValue = 1;	// rising speed
			p.FloatVals[2].ParamValue = 2;	// height over the portal
			p.FloatVals[7].ParamValue = 0.1f;	// fade step
		}, typeof(ParticleSystem), typeof(AudioSource));
		Run(3);
		// The portal at x 3 is out of reach at first. The right arrow is held only until its
		// ActionIcon shows, then released.
		Assert.False(portal.ActionIcon.activeSelf);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => portal.ActionIcon.activeSelf, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		Run(10);
		Press(KeyCode.Return);
		Assert.Equal(States.Teleporting, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => portal.CurrState == BossPortalScript.PortalStates.Done, 100));
		// The player started at y 1 and rose toward the portal's y 1 plus the height 2 set above,
		// so his y is checked between 1.5 and 3.
		Assert.InRange(m.transform.position.y, 1.5f, 3);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Boss Room", 100));
		NoErrors();
		// On the way out the portal writes its PortalPref, RoofPortalUsed at 1, and the scene it
		// left as PastScene.
		Assert.Equal(1, PlayerPrefs.GetInt("RoofPortalUsed"));
		Assert.Equal("Castle Roof", PlayerPrefs.GetString("PastScene"));
	}

	[Fact]
	public void TheLevelSwitcherFadesShowsTheLevelTitleThenLoadsOnWithItsSpecialPastSceneAndGhostFlag () {
		J05_SaveLoadTests.Level("Water Level 1");
		Explore_Movement m = J05_SaveLoadTests.SavingPlayer();
		Rig.Wired("Music Box", "MusicBox", typeof(AudioSource)).audio.clip = Resources.Load<AudioClip>("Water Song");
		LevelSwitcherScript2 title = null;
		Door<LevelSwitcherScript>(4, l => {
			// SetsSpecialPastScene makes the switcher write SpecialPastScene instead of the
			// current scene, and SetsPlanter writes TakenByGhost 1, as the asserts below check.
			l.NextScene = "Water Level 2"; l.FractionOf1 = 10; l.SetsPlanter = true; l.SetsSpecialPastScene = true; l.SpecialPastScene = "Water Top";
			title = l.GetComponent<LevelSwitcherScript2>();
			// The title script starts disabled, so the "Level 2" text being drawn later shows the
			// switcher turned it on.
			title.Texter = "Level 2"; title.Sets = true; title.FractionOf1 = 10; title.Timertorter = 0.5f; title.enabled = false;
		}, typeof(LevelSwitcherScript2));
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => m.Over_State == States.Teleporting, 300));
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.Equal("Water Top", PlayerPrefs.GetString("PastScene"));
		Assert.Equal(1, PlayerPrefs.GetInt("TakenByGhost"));
		// PastSong holds the name of the clip on the Music Box object.
		Assert.Equal("Water Song", PlayerPrefs.GetString("PastSong"));
		Assert.True(EngineLoop.RunUntil(() => GUI.DrawList.Exists(d => d.Text == "Level 2"), 30));
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Water Level 2", 200));
		NoErrors();
		Assert.Equal(new[] { "Water Level 1", "Water Level 2" }, Application.LoadedLevels);
	}

	static CastleSideDoorScr SideDoor (float x, CastleSideDoorScr.DoorSides side, System.Action<CastleSideDoorScr> wire) {
		return Door<CastleSideDoorScr>(x, d => {
			d.DoorSide = side; d.FadeFraction = 10; d.WaitTimeFade = 0.2f; d.Values[1].ParamValue = 0.3f;
			// The door's animator gets a one-frame clip named by DoorAnims[0].Text, so playing
			// that name finds a clip.
			d.GetComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation { clips = new[] {	// the closed door's idle loops
				new tk2dSpriteAnimationClip { name = d.DoorAnims[0].Text, frames = new[] { new tk2dSpriteAnimationFrame() } } } };
			wire(d);
		}, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(AudioSource));
	}

	[Fact]
	public void ACastleSideDoorClosesOnArrivalThenTakesThePlayerInAndLoadsItsScene () {
		J05_SaveLoadTests.Level("Castle Hall");
		Explore_Movement m = J05_SaveLoadTests.SavingPlayer();
		MeshRenderer look = m.gameObject.AddComponent<MeshRenderer>();
		CastleSideDoorScr door = SideDoor(0, CastleSideDoorScr.DoorSides.LeftDoor, d => {
			d.Type = CastleSideDoorScr.SameSceneTransitioners.SceneSwitcherDoor; d.LoadScene = "Castle Library"; d.OtherDoor = null; });
		Run(3);
		// After three frames the door is Idling and answers the interact key.
		Assert.Equal(CastleSideDoorScr.TeleporterStates.Idling, door.CurrState);
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => door.CurrState == CastleSideDoorScr.TeleporterStates.FadingIn, 100));
		Assert.InRange(m.transform.position.x, -3, -0.5f);	// walked in, to the left
		// The player's MeshRenderer is turned off once he is inside the door.
		Assert.False(look.enabled);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Castle Library", 100));
		NoErrors();
		Assert.Equal("Castle Hall", PlayerPrefs.GetString("PastScene"));
	}

	[Fact]
	public void TwoCastleSideDoorsTakeThePlayerInOneAndOutTheOtherThenGiveTheCameraBack () {
		Explore_Movement m = Rig.Player();
		m.gameObject.AddComponent<MeshRenderer>();
		Character_Follow cam = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		GameObject lamp = Rig.Wired("Lamp", "Untagged");
		lamp.SetActive(false);
		GameObject wall = Rig.Wired("Wall", "Untagged");
		CastleSideDoorScr a = SideDoor(0, CastleSideDoorScr.DoorSides.LeftDoor, d => {
			d.MoveMode = CastleSideDoorScr.PosModes.UseOtherPos; d.EnableOnUse = new[] { lamp }; d.DisableOnUse = new[] { wall }; });
		CastleSideDoorScr b = SideDoor(10, CastleSideDoorScr.DoorSides.RightDoor, d => { });
		// The doors are linked only after both exist, each pointing at the other's object.
		a.OtherDoor = b.gameObject;
		b.OtherDoor = a.gameObject;
		Run(3);
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => a.CurrState == CastleSideDoorScr.TeleporterStates.Waiting, 100));
		// UseOtherPos moves the player to door b, at x 10 plus 0.009, while b stays Inactive. At
		// the same time a's EnableOnUse and DisableOnUse lists are applied.
		Assert.Equal(10.009f, m.transform.position.x, 3);
		Assert.Equal(CastleSideDoorScr.TeleporterStates.Inactive, b.CurrState);
		Assert.True(lamp.activeSelf && !wall.activeSelf);
		// When a returns to Idling, the player has walked out of b to the left and is exploring.
		// Door b is Idling too, and the camera follows him again at speed 0.2.
		Assert.True(EngineLoop.RunUntil(() => a.CurrState == CastleSideDoorScr.TeleporterStates.Idling, 200));
		NoErrors();
		Assert.InRange(m.transform.position.x, 7, 9.9f);	// walked out, to the left
		Assert.Equal(States.Exploring, m.Over_State);
		Assert.Equal(CastleSideDoorScr.TeleporterStates.Idling, b.CurrState);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cam.CurrentStates);
		Assert.Equal(0.2f, cam.spped);
	}

	[Theory]
	[InlineData(1, "Forest Scene 4")]
	[InlineData(0, "Forest Scene 5")]
	public void AnExitChoosesItsSceneByPref (int pref, string scene) {
		// With ForestBridgeDown 1 the exit goes to PrefOnScene, Forest Scene 4, and with 0 to
		// PrefOffScene, Forest Scene 5. NextScene is not loaded in either case.
		PlayerPrefs.SetInt("ForestBridgeDown", pref);
		J05_SaveLoadTests.SavingPlayer();
		Door<BoxSceneSwitcher>(4, b => {
			b.NextScene = "Forest Scene 3";
			SceneSelectorOnPref s = b.GetComponent<SceneSelectorOnPref>();
			s.PrefToCheck = "ForestBridgeDown"; s.PrefOnScene = "Forest Scene 4"; s.PrefOffScene = "Forest Scene 5";
		}, typeof(SceneSelectorOnPref));
		Input.SetKey(KeyCode.RightArrow, true);
		// The wait ends on any loaded scene, so a wrong choice is caught by the next assert rather
		// than by a timeout.
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName != "", 300));
		NoErrors();
		Assert.Equal(scene, Application.loadedLevelName);
	}

	[Fact]
	public void AClimberIsCarriedUpIntoTheExitAboveAndItWritesItsSpecialPastScene () {
		Explore_Movement m = J05_SaveLoadTests.SavingPlayer();
		Run(2);
		// The climbing state is set after two frames of settling, and the exit is placed above the
		// player at y 2.9.
		m.Over_State = States.Climbing;
		Door<BoxSceneSwitcher>(0, b => {
			b.NextScene = "Tree Top";
			// Both special-past-scene fields are non-public, so they are set by reflection by
			// name. If either field is renamed, GetField returns null and this line throws.
			typeof(BoxSceneSwitcher).GetField("SpecialPastScene", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(b, true);
			typeof(BoxSceneSwitcher).GetField("SpecialSceneName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(b, "Tree Trunk");
		}).transform.position = new Vector3(0, 2.9f, 0);
		Run(21);
		Assert.InRange(m.transform.position.y, 1.6f, 2);	// Values[4], 2 per s
		// PastScene gets SpecialSceneName instead of the scene being left.
		Assert.Equal("Tree Trunk", PlayerPrefs.GetString("PastScene"));
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Tree Top", 100));
		NoErrors();
	}

	[Fact]
	public void TheFiltersChangerGivesTheIdleDoorsTheBlackFilterAboveItAndTheWhiteOneBelow () {
		Rig.Player();
		Texture2D own = Resources.Load<Texture2D>("Busy Door Filter");
		// The busy door is in Waiting with its own filter, which must be left alone. Only the idle
		// door's filter is changed.
		SameSceneDoorScript busy = Door<SameSceneDoorScript>(20, d => { d.CurrState = SameSceneDoorScript.TeleporterStates.Waiting; d.BlackFilter = own; });
		SameSceneDoorScript idle = Door<SameSceneDoorScript>(30, d => { });
		GameObject go = Obj("Filters Changer", y: 5);
		FiltersChangerScr filters = Rig.Fill(Add<FiltersChangerScr>(go, f => f.Scripters = new[] { busy, idle }));
		go.SetActive(true);
		Run(2);
		// With the player below the changer at y 5, the idle door gets WhiteFilter. Once he is
		// moved to y 8, it gets BlackFilter.
		Assert.Same(filters.WhiteFilter, idle.BlackFilter);
		GameObject.FindWithTag("Player").transform.position = new Vector3(0, 8, 0);
		Run(2);
		Assert.Same(filters.BlackFilter, idle.BlackFilter);
		Assert.Same(own, busy.BlackFilter);
	}

	[Theory]
	[InlineData(SameSceneDoorScript.SameSceneTransitioners.ButtonDoor)]
	[InlineData(SameSceneDoorScript.SameSceneTransitioners.ContactDoor)]
	public void ASameSceneDoorFadesMovesThePlayerBesideItsOtherObjectAndGivesControlBack (SameSceneDoorScript.SameSceneTransitioners type) {
		Explore_Movement m = Rig.Player();
		Character_Follow cam = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		GameObject tube = Rig.Wired("Salsero Tube", "Untagged");
		tube.transform.position = new Vector3(25, 5, 0);
		GameObject lamp = Rig.Wired("Lamp", "Untagged");
		lamp.SetActive(false);
		GameObject wall = Rig.Wired("Wall", "Untagged");
		bool button = type == SameSceneDoorScript.SameSceneTransitioners.ButtonDoor;
		// The button door is placed at the player's x 0 and needs Return. The contact door at x 4
		// is reached by walking right.
		SameSceneDoorScript door = Door<SameSceneDoorScript>(button ? 0 : 4, d => {
			// TargetPosition is (20, 1), but UsesOtherX takes x from the tube at 25 and adds the x
			// offset 1, so the player lands at (26, 1, 0). The tube's y 5 is not used.
			d.Type = type; d.TargetPosition = new Vector2(20, 1); d.FadeFraction = 10; d.WaitTimeFade = 0.2f;
			d.OtherObjt = tube; d.UsesOtherX = true; d.OtherOffsets = new Vector2(1, 0);
			d.EnableOnUse = new[] { lamp }; d.DisableOnUse = new[] { wall }; });
		Run(3);
		if (button)
			Press(KeyCode.Return);
		else
			Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => door.CurrState == SameSceneDoorScript.TeleporterStates.Waiting, 300));
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.Equal(States.Paused, m.Over_State);
		Assert.Equal(new Vector3(26, 1, 0), m.transform.position);
		Assert.True(lamp.activeSelf && !wall.activeSelf);
		// While the door waits, the camera's spped is 40. It goes back to 0.2, following the
		// player, once the door is Idling.
		Assert.Equal(40, cam.spped);
		Assert.True(EngineLoop.RunUntil(() => door.CurrState == SameSceneDoorScript.TeleporterStates.Idling, 100));
		NoErrors();
		Assert.Equal(States.Exploring, m.Over_State);
		Assert.Equal(0.2f, cam.spped);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cam.CurrentStates);
	}

	// a scene tried on its own: TestPastSceneSetter makes it as if the player came from ToSet, for what reads PastScene later
	[Fact]
	public void ThePastSceneTestSetterMakesTheSceneActAsIfEnteredFromItsScene () {
		PlayerPrefs.SetString("PastScene", "Forest Scene 1");
		Rig.Wired("Past Scene Tester", "Untagged", typeof(TestPastSceneSetter)).GetComponent<TestPastSceneSetter>().ToSet = "Forest Scene 3";
		Run(1);
		// Within one frame the setter overwrites PastScene, replacing Forest Scene 1 with its
		// ToSet value.
		Assert.Equal("Forest Scene 3", PlayerPrefs.GetString("PastScene"));
		GameObject back = Obj("Way Back"), on = Obj("Way On");
		Add<EnablerOnPastScene>(back, e => e.CompareSceneName = "Forest Scene 3");
		Add<EnablerOnPastScene>(on, e => e.CompareSceneName = "Forest Scene 1");
		back.SetActive(true);
		on.SetActive(true);
		// The enablers are activated after the setter has run. Way Back, matching Forest Scene 3,
		// stays active, and Way On, matching the old value, is turned off.
		Run(1);
		Assert.True(back.activeSelf);
		Assert.False(on.activeSelf);
	}
}
