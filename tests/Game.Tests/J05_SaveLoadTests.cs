/*
 * Saving and loading are tested by setting PlayerPrefs and scene objects, driving keys frame by
 * frame with Press, Run and EngineLoop, then reading back the prefs, states and GUI draw calls the
 * game scripts produce. Level and SavingPlayer are shared with the scene transition tests. Level
 * must come first when a test needs a scene name, since the savers read that name when they act.
 * Most objects are built inactive, wired, then activated, so their scripts start with the test's
 * values. Keys never written read back as 0 or "", and several asserts rely on that.
 */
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
		// The four components go on the player's own object, so savers and exits that call
		// GetComponent on the player find them beside its health and purse.
		foreach (Type t in new[] { typeof(PlayerExperienceTracker), typeof(PotionHandlerScript), typeof(GuiCharacterElements2), typeof(GuiCharacterElements3) })
			Rig.Fill((MonoBehaviour)m.gameObject.AddComponent(t), typeof(PlayerInventory));
		m.GetComponent<PlayerExperienceTracker>().RequiredEXP = 100;
		// Mr Handy is held inactive and only referenced by the manager. The manager is activated
		// after its MrHandy field is set, so it starts with the reference in place.
		GameObject handy = Rig.Hold(new GameObject("Mr Handy"), false, typeof(MrHandyCharacterScript));
		GameObject manager = Obj("Mr Handy Manager");
		manager.AddComponent<MrHandyManagerScript>().MrHandy = handy;
		manager.SetActive(true);
		return m;
	}

	static GameObject Station (string name, params Type[] components) {
		GameObject go = Obj(name, y: 1);
		// The station sits at y 1 like SavingPlayer's default player, so a player at the origin is
		// already inside its box and only needs the interact key.
		Box(go, 2, true);
		// Hold returns the object still inactive. Callers set fields on its scripts and then call
		// SetActive(true), so each script starts with those values.
		return Rig.Hold(go, false, components);
	}

	[Fact]
	public void TheSaveStationSavesTheSceneAndHealthIntoTheCurrentFileOnTheInteractKey () {
		Level("Castle Save Room");
		// The file number is part of each key the station writes: slot 2 gives File2SaveScene and
		// TempCurrHealthFile2.
		PlayerPrefs.SetInt("CurrentFilePref", 2);
		Explore_Movement m = SavingPlayer();
		m.GetComponent<PlayerHeatlhScript>().CurrentHealth = 33;
		Station("Save Station", typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(AudioSource), typeof(SaveStationScript)).SetActive(true);
		// Five frames in the box without the key must write nothing, which the empty scene key
		// checks.
		Run(5);
		Assert.Equal("", PlayerPrefs.GetString("File2SaveScene"));
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal("Castle Save Room", PlayerPrefs.GetString("File2SaveScene"));
		Assert.Equal(33, PlayerPrefs.GetInt("TempCurrHealthFile2"));
		// After saving, the player is expected to be back in Exploring within five frames.
		Run(5);
		Assert.Equal(States.Exploring, m.Over_State);
	}

	[Theory]
	[InlineData(10)]
	[InlineData(2)]
	public void PayingTheBoothTaxWritesItsPrefAndOpensTheSaveStationOnlyWithEnoughCoins (int money) {
		Explore_Movement m = SavingPlayer();
		// Tax is 5. With 10 coins the booth writes 1 to CastleBoothTax, enables the station
		// collider, leaves 5 coins and picks Succesful. With 2 coins it writes 0, leaves the
		// collider off and the 2 coins, and picks Failed.
		m.GetComponent<PlayerPurseScript>().PlayerMoney = money;
		BoxCollider station = Box(Rig.Wired("Save Station", "Untagged"), 1, true);
		// The station's collider starts off, so its being enabled afterwards can only come from
		// the paid tax.
		station.enabled = false;
		GameObject go = Station("Save Booth", typeof(AudioSource), typeof(DialogIconScript), typeof(DialogBoxScript), typeof(DialogScript), typeof(SaveBoothDialogManager));
		go.GetComponent<DialogScript>().enabled = false;
		SaveBoothDialogManager booth = go.GetComponent<SaveBoothDialogManager>();
		booth.BoothTaxPref = "CastleBoothTax";
		booth.TaxAmount = 5;
		go.SetActive(true);
		Run(5);
		Press(KeyCode.Return);
		// The first key opens the dialog. The second is pressed only once the booth reports
		// Bounced, waiting at most 200 frames, and it leads to Choosing, where the third key
		// confirms.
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
		// ForestTotem1 at 1 makes the totem usable. Using it sets the pref to 0 and disables both
		// the script and the collider, so it cannot be used again.
		PlayerPrefs.SetInt("ForestTotem1", 1);
		Explore_Movement m = SavingPlayer();
		m.GetComponent<PlayerHeatlhScript>().CurrentHealth = 21;
		GameObject go = Station("Checkpoint Totem", typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(AudioSource), typeof(CheckpointScript));
		// The totem stands at x 4 and the player starts at 0, so 40 frames of the right arrow walk
		// him into it.
		go.transform.position = new Vector3(4, 1, 0);
		CheckpointScript totem = go.GetComponent<CheckpointScript>();
		totem.CheckpointPref = "ForestTotem1";
		totem.SpawnPointString = "Totem 1";
		totem.DataLister = GameObject.Find("Data Manager").GetComponent<GamePlayerPrefList>();
		go.SetActive(true);
		Run(2);
		// ActiveCheckpoint stays 0 until the player reaches the totem.
		Assert.Equal(0, PlayerPrefs.GetInt("ActiveCheckpoint"));
		Press(KeyCode.RightArrow, 40);
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("ActiveCheckpoint"));
		// The scene comes from the level loaded above, the spawn point from SpawnPointString and
		// the health from the player's 21.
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
		// Only a non-empty name is written, so the "" case leaves File1SaveScene as a
		// never-written slot.
		if (saved != "")
			PlayerPrefs.SetString("File1SaveScene", saved);
		Explore_Movement m = SavingPlayer();
		// Zero health sets off game over. The test waits up to 200 frames for GameOverPlayerScript
		// to be enabled before pressing Return.
		m.GetComponent<PlayerHeatlhScript>().CurrentHealth = 0;
		Assert.True(EngineLoop.RunUntil(() => m.GetComponent<GameOverPlayerScript>().enabled, 200));
		Run(2);
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 300));
		NoErrors();
		// A saved slot loads its scene and leaves TempMaxHealth unwritten at 0. An empty one loads
		// Prologue Scene and writes 40 as a new game's max health.
		Assert.Equal(saved == "" ? "Prologue Scene" : saved, Application.LoadedLevels[0]);
		Assert.Equal(saved == "" ? 40 : 0, PlayerPrefs.GetInt("TempMaxHealth"));
	}

	// a gossip booth has its tax paid and no dialog icon: its black box (still, or cycling its frames) shows while it talks
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AGossipBoothShowsItsBlackBoxWhileItTalksAndHidesItWhenDone (bool animated) {
		Explore_Movement m = SavingPlayer();
		GameObject.Find("Item Database").GetComponent<DialogCurveHolder>().BounceTime = 0.2f;
		GameObject go = Station("Gossip Pig", typeof(AudioSource), typeof(DialogScript), typeof(RandomGossipScript), typeof(SaveBoothBlackBox), typeof(SaveBoothDialogManager));
		go.GetComponent<DialogScript>().enabled = false;
		SaveBoothBlackBox box = go.GetComponent<SaveBoothBlackBox>();
		box.enabled = false;
		// BoxX and BoxSizeX let the draw-call filter below pick out the box by its rect x 100 and
		// width 300.
		box.BoxX = 100;
		box.BoxSizeX = 300;
		// Two textures make the box cycle between NewBoxes 0 and 1. An empty array leaves it
		// drawing its still BlackBox texture.
		box.NewBoxes = animated ? new[] { box.NewBoxes[0], box.NewBoxes[1] } : new Texture2D[0];
		RandomGossipScript pig = go.GetComponent<RandomGossipScript>();
		pig.Opt1Line1 = pig.Opt2Line1 = pig.Opt3Line1 = "Oink oink";
		SaveBoothDialogManager booth = go.GetComponent<SaveBoothDialogManager>();
		// With the tax already paid, the first Return starts the gossip talk instead of the paying
		// dialog.
		booth.PayedTax = true;
		go.SetActive(true);
		Run(5);
		Assert.False(box.enabled);
		Press(KeyCode.Return);
		Assert.True(box.enabled);
		Assert.Equal(SaveBoothDialogManager.BoothStates.Talking, booth.BoothCurState);
		System.Collections.Generic.HashSet<string> drawn = new System.Collections.Generic.HashSet<string>();
		// Over 40 frames every texture drawn in the box's rect is collected by name. The names are
		// then sorted, so the set compares equal whatever order the frames gave.
		for (int i = 0; i < 40; i++) {
			Run(1);
			foreach (GUI.DrawCall d in GUI.DrawList)
				if (d.Kind == "DrawTexture" && d.Rect.x == 100 && d.Rect.width == 300)
					drawn.Add(d.Texture.name);
		}
		Assert.Equal(animated ? new[] { "NewBoxes 0", "NewBoxes 1" } : new[] { "BlackBox" }, System.Linq.Enumerable.OrderBy(drawn, n => n));
		// Two more presses close the talk. After 15 frames the box is off, the booth is Normal and
		// the player explores again.
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Run(15);
		Assert.False(box.enabled);
		Assert.Equal(SaveBoothDialogManager.BoothStates.Normal, booth.BoothCurState);
		Assert.Equal(States.Exploring, m.Over_State);
	}

	[Fact]
	public void TheNewGameExampleWritesTheStartingStatsAndOnlyTheSoundVolumesNeverSet () {
		// SFXVolume is preset to 2 and must survive, while MusicVolume was never set and gets 5.
		// BarmanDialog2 is reset from 1 to 0 with the other new-game prefs.
		PlayerPrefs.SetFloat("SFXVolume", 2);
		PlayerPrefs.SetInt("BarmanDialog2", 1);
		Rig.Wired("New Game", "Untagged", typeof(NewGameScriptExample));
		Run(1);
		Assert.Equal(50, PlayerPrefs.GetInt("TempMaxHealth"));
		Assert.Equal(80, PlayerPrefs.GetInt("TempRequiredExp"));
		Assert.Equal(1, PlayerPrefs.GetInt("ForestScene4Gate"));
		Assert.Equal(0, PlayerPrefs.GetInt("BarmanDialog2"));
		Assert.Equal(2, PlayerPrefs.GetFloat("SFXVolume"));
		Assert.Equal(5, PlayerPrefs.GetFloat("MusicVolume"));
	}

	[Fact]
	public void ThePrefTestSetterWritesEachPrefAsItsType () {
		GameObject go = Obj("Pref Tester");
		// Each entry's Value string is parsed as its Typer says: "3" as int 3, "2.5" as float 2.5,
		// and the scene name stored as it is.
		Add<PrefTestSetter>(go).ListOfPref.AddRange(new[] {
			new PrefTestSetterBuilder { Pref = "CurrentFilePref", Value = "3", Typer = PrefTestSetterBuilder.Typers.Int },
			new PrefTestSetterBuilder { Pref = "MusicVolume", Value = "2.5", Typer = PrefTestSetterBuilder.Typers.Float },
			new PrefTestSetterBuilder { Pref = "PastScene", Value = "Forest Scene 2", Typer = PrefTestSetterBuilder.Typers.String }
		});
		go.SetActive(true);
		Run(1);
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentFilePref"));
		Assert.Equal(2.5f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal("Forest Scene 2", PlayerPrefs.GetString("PastScene"));
	}

	// the "Saved" sign is a pooled prefab: it fades in, holds, fades out and goes back to its pool, and fades in anew when spawned again
	[Fact]
	public void TheSavedSignFadesInHoldsFadesOutAndGoesBackToItsPool () {
		GameObject fab = Obj("Check Save Sign");
		GuiCheckSaveScr sign = Rig.Fill(Add<GuiCheckSaveScr>(fab));
		sign.Text = "Saved";
		// Only Values[3] to [7] are set. The label is drawn at x Values[5] = 100 and y Values[6] =
		// 50, where alpha looks for it, and its first-frame alpha equals Values[3] = 0.25.
		float[] values = { 0, 0, 0, 0.25f, 0.1f, 100, 50, 0.5f };
		for (int i = 3; i < values.Length; i++)
			sign.Values[i].ParamValue = values[i];
		// Once made an asset, the sign can be cloned by ObjectPool.Spawn, and the spawned clone is
		// the one whose state and drawing are checked.
		EngineLoop.MakeAsset(fab);
		GuiCheckSaveScr shown = ObjectPool.Spawn(sign, Vector3.zero);
		System.Func<float> alpha = () => GUI.DrawList.Find(d => d.Text == "Saved" && d.Rect.x == 100 && d.Rect.y == 50).Color.a;
		Run(1);
		Assert.Equal(0.25f, alpha(), 3);
		Run(4);
		Assert.Equal(GuiCheckSaveScr.Staters.Holding, shown.CurrState);
		Assert.Equal(1, alpha(), 3);
		Run(6);
		Assert.Equal(GuiCheckSaveScr.Staters.FadingOut, shown.CurrState);
		// Going back to the pool deactivates the clone, which is checked within 10 frames.
		Assert.True(EngineLoop.RunUntil(() => !shown.gameObject.activeSelf, 10));
		NoErrors();
		// Spawning again returns that same instance, restarted in FadingIn with its alpha back at
		// 0.25 after one frame.
		Assert.Equal(shown, ObjectPool.Spawn(sign, Vector3.zero));
		Assert.Equal(GuiCheckSaveScr.Staters.FadingIn, shown.CurrState);
		Run(1);
		Assert.Equal(0.25f, alpha(), 3);
	}
}
