using System;
using UnityEngine;
using Xunit;
using States = Explore_Movement.Player_States;

public class J05_SaveLoadTests : SceneTest {
	// the scene the test plays in (Application.loadedLevelName), loaded before its objects are made
	internal static void Level (string name) {
		Application.LoadLevel(name);
		EngineLoop.RunFrame();
	}

	// Rig.Player plus what saving and leaving a scene read: experience, potions, the GUI pieces and the "Mr Handy Manager"
	internal static Explore_Movement SavingPlayer (float x = 0, float y = 1) {
		Explore_Movement m = Rig.Player(x, y);
		foreach (Type t in new[] { typeof(PlayerExperienceTracker), typeof(PotionHandlerScript), typeof(GuiCharacterElements2), typeof(GuiCharacterElements3) })
			Rig.Fill((MonoBehaviour)m.gameObject.AddComponent(t), typeof(PlayerInventory));
		m.GetComponent<PlayerExperienceTracker>().RequiredEXP = 100;
		GameObject handy = Rig.Hold(new GameObject("Mr Handy"), false, typeof(MrHandyCharacterScript));
		GameObject manager = Obj("Mr Handy Manager");
		manager.AddComponent<MrHandyManagerScript>().MrHandy = handy;
		manager.SetActive(true);
		return m;
	}

	static GameObject Station (string name, params Type[] components) {
		GameObject go = Obj(name, y: 1);
		Box(go, 2, true);
		return Rig.Hold(go, false, components);
	}

	[Fact]
	public void TheSaveStationSavesTheSceneAndHealthIntoTheCurrentFileOnTheInteractKey () {
		Level("Castle Save Room");
		PlayerPrefs.SetInt("CurrentFilePref", 2);
		Explore_Movement m = SavingPlayer();
		m.GetComponent<PlayerHeatlhScript>().CurrentHealth = 33;
		Station("Save Station", typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(AudioSource), typeof(SaveStationScript)).SetActive(true);
		Run(5);
		Assert.Equal("", PlayerPrefs.GetString("File2SaveScene"));
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal("Castle Save Room", PlayerPrefs.GetString("File2SaveScene"));
		Assert.Equal(33, PlayerPrefs.GetInt("TempCurrHealthFile2"));
		Run(5);
		Assert.Equal(States.Exploring, m.Over_State);
	}

	[Theory]
	[InlineData(10)]
	[InlineData(2)]
	public void PayingTheBoothTaxWritesItsPrefAndOpensTheSaveStationOnlyWithEnoughCoins (int money) {
		Explore_Movement m = SavingPlayer();
		m.GetComponent<PlayerPurseScript>().PlayerMoney = money;
		BoxCollider station = Box(Rig.Wired("Save Station", "Untagged"), 1, true);
		station.enabled = false;
		GameObject go = Station("Save Booth", typeof(AudioSource), typeof(DialogIconScript), typeof(DialogBoxScript), typeof(DialogScript), typeof(SaveBoothDialogManager));
		go.GetComponent<DialogScript>().enabled = false;
		SaveBoothDialogManager booth = go.GetComponent<SaveBoothDialogManager>();
		booth.BoothTaxPref = "CastleBoothTax";
		booth.TaxAmount = 5;
		go.SetActive(true);
		Run(5);
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => booth.Bounced, 200));
		Press(KeyCode.Return);
		Assert.Equal(SaveBoothDialogManager.PayingStates.Choosing, booth.CurrentPayingState);
		Press(KeyCode.Return);
		NoErrors();
		bool paid = money >= 5;
		Assert.Equal(paid ? 1 : 0, PlayerPrefs.GetInt("CastleBoothTax"));
		Assert.Equal(paid, station.enabled);
		Assert.Equal(paid ? 5 : 2, m.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.Equal(paid ? SaveBoothDialogManager.PayingDialogs.Succesful : SaveBoothDialogManager.PayingDialogs.Failed, booth.DialogChooser);
	}

	[Fact]
	public void ASingleUseCheckpointRemembersTheSceneAndThePlayerAndIsUsedUp () {
		Level("Forest Scene 4");
		PlayerPrefs.SetInt("ForestTotem1", 1);
		Explore_Movement m = SavingPlayer();
		m.GetComponent<PlayerHeatlhScript>().CurrentHealth = 21;
		GameObject go = Station("Checkpoint Totem", typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(AudioSource), typeof(CheckpointScript));
		go.transform.position = new Vector3(4, 1, 0);
		CheckpointScript totem = go.GetComponent<CheckpointScript>();
		totem.CheckpointPref = "ForestTotem1";
		totem.SpawnPointString = "Totem 1";
		totem.DataLister = GameObject.Find("Data Manager").GetComponent<GamePlayerPrefList>();
		go.SetActive(true);
		Run(2);
		Assert.Equal(0, PlayerPrefs.GetInt("ActiveCheckpoint"));
		Press(KeyCode.RightArrow, 40);
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("ActiveCheckpoint"));
		Assert.Equal("Forest Scene 4", PlayerPrefs.GetString("CheckPointScene"));
		Assert.Equal("Totem 1", PlayerPrefs.GetString("CheckSpawnPoint"));
		Assert.Equal(21, PlayerPrefs.GetInt("CheckCurrHealth"));
		Assert.Equal(0, PlayerPrefs.GetInt("ForestTotem1"));
		Assert.False(totem.enabled || go.collider.enabled);
	}

	// Game over, Load: a written save slot loads its scene; a slot never written starts a new game instead
	[Theory]
	[InlineData("Forest Scene 3")]
	[InlineData("")]
	public void LoadingAfterGameOverTakesTheSavedSceneOrStartsANewGame (string saved) {
		PlayerPrefs.SetInt("CurrentFilePref", 1);
		if (saved != "")
			PlayerPrefs.SetString("File1SaveScene", saved);
		Explore_Movement m = SavingPlayer();
		m.GetComponent<PlayerHeatlhScript>().CurrentHealth = 0;
		Assert.True(EngineLoop.RunUntil(() => m.GetComponent<GameOverPlayerScript>().enabled, 200));
		Run(2);
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 300));
		NoErrors();
		Assert.Equal(saved == "" ? "Prologue Scene" : saved, Application.LoadedLevels[0]);
		Assert.Equal(saved == "" ? 40 : 0, PlayerPrefs.GetInt("TempMaxHealth"));
	}
}
