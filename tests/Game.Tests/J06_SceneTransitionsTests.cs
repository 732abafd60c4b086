using System.Collections.Generic;
using UnityEngine;
using Xunit;
using States = Explore_Movement.Player_States;

public class J06_SceneTransitionsTests : SceneTest {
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
		Door<BoxSceneSwitcher>(4, b => b.NextScene = "Forest Scene 3");
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Forest Scene 3", 300));
		NoErrors();
		Assert.Equal(new[] { "Forest Scene 2", "Forest Scene 3" }, Application.LoadedLevels);
		Assert.Equal("Forest Scene 2", PlayerPrefs.GetString("PastScene"));
		Assert.Equal(27, PlayerPrefs.GetInt("TempCurrHealth"));
		Assert.Equal(12, PlayerPrefs.GetInt("TempPlayerMoney"));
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
		PlayerPrefs.SetString("PastScene", "Forest Scene 3");
		PlayerPrefs.SetInt("TakenByGhost", ghost);
		Explore_Movement m = J05_SaveLoadTests.SavingPlayer();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		life.CurrentHealth = 31;
		m.GetComponent<PlayerInventory>().Inventory.Clear();
		Run(2);
		PlayerTempprefSaver.PrefSaver();
		life.CurrentHealth = life.MaxHealth;
		PlayerPrefabInResources(m);
		GameObject back = Obj("Way Back");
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
		Assert.Empty(bag);
		Assert.Equal(!hasKey, door.GetComponent<DialogScript>().enabled);
		if (!hasKey)
			return;
		Run(60);
		Assert.Equal(EnterableDoorScript.DoorTypes.PressAndEnter, door.TypeOfDoor);
		Assert.Equal(States.Exploring, m.Over_State);
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Castle Tower", 100));
		NoErrors();
		Assert.Equal("Castle Hall", PlayerPrefs.GetString("PastScene"));
	}
}
