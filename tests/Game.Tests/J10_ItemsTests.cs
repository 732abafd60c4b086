/*
 * Tests item handling in a scene: picking potions and keys into the inventory, using items from
 * the inventory screen, chests, the escape item, thrown items, scene items and the chilli tree.
 * Each test builds a player with Rig.Player, resets the inventory with Bag, writes the items it
 * needs into the scene's ItemDatabase with Item, and places tagged objects with Obj and Box. It
 * then steps frames with Run or the EngineLoop helpers and presses keys with Press, before
 * checking object state, PlayerPrefs and GUI draws. PlayerPrefs are set before the objects that
 * read them are built and activated.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J10_ItemsTests : SceneTest {
	// Lists an item in the scene's ItemDatabase at its ID, as the inspector holds them.
	internal static ItemAspects Item (int id, string name, ItemAspects.ItemType type) {
		ItemAspects item = new ItemAspects(name, id, name + " description", 0, 0, 0, 0, type);
		GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>().ItemsCompendium[id] = item;
		return item;
	}

	// The player's inventory as a new game holds it: empty, 20 slots of 5 x 4 per tab.
	internal static PlayerInventory Bag (Explore_Movement player) {
		PlayerInventory bag = player.GetComponent<PlayerInventory>();
		// Both lists are cleared so nothing from the component's own setup counts toward capacity;
		// 5 x 4 gives 20 slots, matching MaxItemsPosible.
		bag.Inventory.Clear();
		bag.Slots.Clear();
		bag.MaxItemsPosible = 20;
		bag.SlotsX = 5;
		bag.SlotsY = 4;
		return bag;
	}

	/// <summary>
	/// Adds a potion handler to the player and fills its references with Rig.Fill. The overhead
	/// sprite gets a tk2dSprite because tests read its CurrentSprite name. Both caps are set to 3
	/// by a chained assignment; the over-the-max test lowers MaxPotions to 1 afterwards.
	/// </summary>
	static PotionHandlerScript Potions (Explore_Movement player) {
		PotionHandlerScript potions = Rig.Fill(Add<PotionHandlerScript>(player.gameObject));
		Rig.Hold(potions.OverheadSprite, false, typeof(tk2dSprite));
		potions.MaxPotions = potions.MaxRunners = 3;
		return potions;
	}

	[Fact]
	public void PotionIsPickedUpIntoTheInventoryAndDrunkFromItForHalfTheMaxHealth () {
		Explore_Movement player = Rig.Player();
		PlayerInventory bag = Bag(player);
		PotionHandlerScript potions = Potions(player);
		// Item 0 has to be in the database before the pickup, since the overhead sprite is
		// expected to show its name.
		Item(0, "Small Potion", ItemAspects.ItemType.Consumable);
		GameObject potion = Obj("Potion", "Potion", x: 0.3f, y: 1);
		Box(potion, 0.3f);
		// With gravity off, the potion stays at the player's height, so the player touches it
		// within three frames instead of it dropping away.
		Add<Rigidbody>(potion).useGravity = false;
		potion.SetActive(true);
		Run(3);
		Assert.False(potion.activeSelf);
		Assert.Contains(bag.Inventory, i => i.ItemID == 0);
		Assert.True(potions.OverheadSprite.activeSelf);
		Assert.Equal("Small Potion", potions.OverheadSprite.GetComponent<tk2dSprite>().CurrentSprite.name);
		PlayerHeatlhScript life = player.GetComponent<PlayerHeatlhScript>();
		// Health is set after the pickup, so the expected value depends only on drinking; with
		// MaxHealth 20 the check expects 10 + 10 = 20.
		life.CurrentHealth = 10;
		Press(KeyCode.I);
		Assert.True(bag.DisplayInventory);
		Assert.Equal(Explore_Movement.Player_States.Paused, player.Over_State);
		// Opening the inventory pauses the player; the screen runs three frames before Return uses
		// the selected item.
		Run(3);
		Press(KeyCode.Return);
		Assert.Equal(10 + life.MaxHealth / 2, life.CurrentHealth);
		Assert.DoesNotContain(bag.Inventory, i => i.ItemID == 0);
		NoErrors();
	}

	[Fact]
	public void ASilverKeyTouchedWithAFullInventoryStaysLyingUntilASlotIsFree () {
		Explore_Movement player = Rig.Player();
		PlayerInventory bag = Bag(player);
		Potions(player);
		Item(1, "Silver Key", ItemAspects.ItemType.KeyItem);
		ItemAspects stone = Item(3, "Forest Stone", ItemAspects.ItemType.Consumable);
		// Twenty references to the same stone fill every slot, so the key has nowhere to go.
		for (int i = 0; i < bag.MaxItemsPosible; i++)
			bag.Inventory.Add(stone);
		GameObject key = Obj("Silver Key", "Silver Key", x: 0.3f, y: 1);
		Box(key, 0.3f);
		Add<Rigidbody>(key).useGravity = false;
		key.SetActive(true);
		Run(3);
		Assert.True(key.activeSelf);
		Assert.False(bag.CheckIfInventoryContains(1));
		// Freeing one slot is not enough on its own. The player is moved to x -5 for two frames
		// and then back, so the key is touched afresh, and only then is it expected to be taken.
		bag.RemoveItem(3);
		player.transform.position = new Vector3(-5, 1, 0);
		Run(2);
		player.transform.position = new Vector3(0, 1, 0);
		Run(3);
		Assert.False(key.activeSelf);
		Assert.True(bag.CheckIfInventoryContains(1));
	}

	[Fact]
	public void MagicAnvilUsedFromTheInventoryMendsTheShieldForGood () {
		Explore_Movement player = Rig.Player();
		PlayerInventory bag = Bag(player);
		bag.Inventory.Add(Item(44, "Magic Anvil", ItemAspects.ItemType.Consumable));
		PlayerShieldScr shield = player.PlayerShield.GetComponent<PlayerShieldScr>();
		// The shield values are set after the first frames, so they are the ones in place when the
		// anvil is used.
		Run(3);
		shield.ShieldMaxDura = 10;
		shield.ShieldDuability = 3;
		Press(KeyCode.I);
		Run(3);
		Press(KeyCode.Return);
		NoErrors();
		// Durability is restored to the maximum, 3 becomes 10. Both the unbroken flag and the
		// mended value are stored in PlayerPrefs, and the anvil is used up.
		Assert.Equal(10, shield.ShieldDuability);
		Assert.Equal(1, PlayerPrefs.GetInt("UnbrokenShield"));
		Assert.Equal(10, PlayerPrefs.GetInt("TempShieldDurability"));
		Assert.Empty(bag.Inventory);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void PotionOverTheMaxIsDrunkAtOnceWhenHurtElseLeftLying (bool hurt) {
		Explore_Movement player = Rig.Player();
		PlayerInventory bag = Bag(player);
		Potions(player).MaxPotions = 1;
		bag.Inventory.Add(Item(0, "Small Potion", ItemAspects.ItemType.Consumable));
		PlayerHeatlhScript life = player.GetComponent<PlayerHeatlhScript>();
		life.CurrentHealth = hurt ? 10 : life.MaxHealth;
		GameObject potion = Obj("Potion", "Potion", x: 0.3f, y: 1);
		Box(potion, 0.3f);
		Add<Rigidbody>(potion).useGravity = false;
		potion.SetActive(true);
		Run(3);
		Assert.Single(bag.Inventory);
		Assert.Equal(!hurt, potion.activeSelf);
		Assert.Equal(hurt ? 10 + life.MaxHealth / 2 : life.MaxHealth, life.CurrentHealth);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void ChestOpensOnTheInteractKeyOnlyWhileItsPrefIsOneAndItsKeyIsPickedUp (int pref) {
		// The pref is set before the chest exists. With 0, the chest shows "Chest 2" from the
		// start, meaning it is already open.
		PlayerPrefs.SetInt("Chest3", pref);
		Explore_Movement player = Rig.Player();
		PlayerInventory bag = Bag(player);
		Item(1, "Silver Key", ItemAspects.ItemType.KeyItem);
		GameObject key = Obj("Key");
		Box(key, 0.3f, trigger: true);
		// The key object becomes an asset, so the chest drops a copy of it rather than this
		// object.
		Add<ItemPickUpScript>(key).ItemID = 1;
		EngineLoop.MakeAsset(key);
		GameObject chest = Obj("Chest", x: 0.5f, y: 1);
		Box(chest, 1.5f, trigger: true);
		Add<tk2dSprite>(chest).SetSprite("Chest 1");
		Add<AudioSource>(chest);
		Add<ChestDropScript>(chest, c => {
			Rig.Fill(c);
			c.PrefGetter = "Chest3";
			c.DropsKey = true;
			c.DropOrLoot = key.transform;
			c.UpDiff = 0.5f;
		});
		chest.SetActive(true);
		Run(3);
		Assert.Equal(pref == 0 ? "Chest 2" : "Chest 1", chest.GetComponent<tk2dSprite>().CurrentSprite.name);
		Press(KeyCode.Return);
		Run(3);
		Assert.Equal("Chest 2", chest.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("Chest3"));
		// Both rows end with the chest open and pref 0, but the key lands in the bag only when the
		// chest was still closed. No pickup script is left active afterwards.
		Assert.Equal(pref == 1, bag.CheckIfInventoryContains(1));
		Assert.Empty(EngineLoop.Active<ItemPickUpScript>());
	}

	[Theory]
	[InlineData("Forest Scene 3", 0, "Forest Scene 2")]
	[InlineData("Forest Scene 8", 1, "Forest Save Point 1")]	// the flooded tree sends back to its save point
	[InlineData("Castle Main HUB", 0, null)]	// no escape from here: the item comes back
	public void TheEscapeItemFadesOutToTheCurrentFilesSaveScene (string level, int flooded, string target) {
		J05_SaveLoadTests.Level(level);
		PlayerPrefs.SetInt("CurrentFilePref", 2);
		PlayerPrefs.SetString("File2SaveScene", "Forest Scene 2");
		PlayerPrefs.SetInt("FloodedForestTree", flooded);
		Explore_Movement player = J05_SaveLoadTests.SavingPlayer();
		Rig.Fill(Add<EscapeItemScr>(player.gameObject)).FadeSpeed = 0.25f;
		player.GetComponent<PlayerHeatlhScript>().CurrentHealth = 21;
		PlayerInventory bag = Bag(player);
		bag.Inventory.Add(Item(2, "Run Away", ItemAspects.ItemType.Consumable));
		Run(3);
		Press(KeyCode.I);
		Run(3);
		Press(KeyCode.Return);
		// A second loaded level within 30 steps means the fade finished and a scene load started;
		// index 1 is that new scene.
		bool left = EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 1, 30);
		NoErrors();
		Assert.Equal(target != null, left);
		if (left) {
			Assert.Equal(target, Application.LoadedLevels[1]);
			// The health of 21 set earlier is carried over in TempCurrHealth.
			Assert.Equal(21, PlayerPrefs.GetInt("TempCurrHealth"));
			Assert.Equal(0, PlayerPrefs.GetInt("TempInventorySlots"));
		} else {
			Assert.True(bag.CheckIfInventoryContains(2));
			Assert.False(bag.DisplayInventory);
			Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		}
	}

	// a prefab (asset) with the given parts, wired before it is stored
	static GameObject Fab (string name, params System.Type[] parts) {
		// Parts are added in the given order before MakeAsset, so every spawned clone carries
		// them. With no parts, for example "Splash", it is a bare object used only as a marker.
		GameObject go = Obj(name);
		foreach (System.Type t in parts)
			go.AddComponent(t);
		EngineLoop.MakeAsset(go);
		return go;
	}

	/// <summary>
	/// Builds one clip per name, each with the given number of distinct empty frames at 10 fps. For
	/// example, 4 frames play for 0.4 seconds. Clips whose name contains "Coins" loop; all others
	/// play once and stop.
	/// </summary>
	static tk2dSpriteAnimation Clips (int frames, params string[] names) {
		return new tk2dSpriteAnimation { clips = System.Array.ConvertAll(names, n => new tk2dSpriteAnimationClip {
			name = n, frames = new tk2dSpriteAnimationFrame[frames].Select(f => new tk2dSpriteAnimationFrame()).ToArray(), fps = 10,
			wrapMode = n.Contains("Coins") ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once }) };
	}

	[Fact]
	public void KeyItemsFillAFreeSlotOrANewOneOwnedItemsLeaveTheSceneAndTheOverheadItemGrowsHoldsAndShrinksAway () {
		Explore_Movement player = Rig.Player();
		// The handler starts with one empty key slot, so the first key fills it and the second
		// must grow the array.
		KeyItemsHandler keys = Add<KeyItemsHandler>(player.gameObject, k => k.KeyItems = new GameObject[1]);
		PlayerInventory bag = Bag(player);
		bag.Inventory.Add(Item(1, "Silver Key", ItemAspects.ItemType.KeyItem));
		GameObject[] lying = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// Lying items at x 6 and 7 are out of reach; only the in-inventory check acts on them.
			// ID 1 is owned and its object is deactivated. ID 2 is not owned, so the object stays
			// and its disabler component turns itself off.
			lying[i] = Obj("Lying " + i, x: 6 + i, y: 1);
			Add<ItemPickUpScript>(lying[i]).ItemID = 1 + i;
			Add<CheckIfInInvDisabler>(lying[i]);
			lying[i].SetActive(true);
		}
		Run(2);
		Assert.False(lying[0].activeSelf);
		Assert.True(lying[1].activeSelf && !lying[1].GetComponent<CheckIfInInvDisabler>().enabled);
		for (int i = 0; i < 2; i++) {
			GameObject key = Obj("Gate Key " + i, "Key Item", x: 0.2f, y: 1);
			Box(key, 0.3f);
			key.SetActive(true);
			Run(2);
			Assert.False(key.activeSelf);
			// For i = 0 the existing empty slot is filled and the length stays 1; for i = 1 the
			// key is appended and the length becomes 2.
			Assert.Equal(i + 1, keys.KeyItems.Length);
			Assert.Same(key, keys.KeyItems[i]);
		}
		PotionHandlerScript potions = Potions(player);
		OverheadspriteDisabler over = Add<OverheadspriteDisabler>(potions.OverheadSprite, o => {
			o.StartSize = Vector3.zero;
			o.MaxSize = Vector3.one;
			// Eight values, the first four 0 and the rest 0.2, drive the overhead sprite's timing.
			o.Values = Enumerable.Range(0, 8).Select(v => new FloatsBuilder { ParamValue = v < 4 ? 0 : 0.2f }).ToList();
		});
		Run(1);
		// The overhead sprite grows from zero toward scale one, holds at exactly one, shrinks, and
		// finally deactivates itself. Each phase is checked after the given frames or seconds.
		potions.SetOverheadSprite(1);
		Run(5);
		Assert.Equal(OverheadspriteDisabler.Staters.Growing, over.CurrState);
		Assert.InRange(over.transform.localScale.x, 0.3f, 0.7f);
		EngineLoop.RunSeconds(0.2f);
		Assert.Equal(OverheadspriteDisabler.Staters.Holding, over.CurrState);
		Assert.Equal(Vector3.one, over.transform.localScale);
		EngineLoop.RunSeconds(0.3f);
		Assert.Equal(OverheadspriteDisabler.Staters.Shrinking, over.CurrState);
		Assert.True(over.transform.localScale.x < 1 || over.transform.localScale.y < 1);
		EngineLoop.RunSeconds(0.2f);
		NoErrors();
		Assert.False(potions.OverheadSprite.activeSelf);
	}

	[Theory]
	[InlineData(ThrowedItemScr.Typers.DisappearsOnLand)]
	[InlineData(ThrowedItemScr.Typers.DisappearsOnTime)]
	[InlineData(ThrowedItemScr.Typers.Remains)]
	public void AThrownItemFliesTheWayThePlayerFacesAndGoesByItsType (ThrowedItemScr.Typers type) {
		Explore_Movement player = Rig.Player();
		// The throw offset lives on the database object and is mirrored in x for a left throw.
		GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().ItemThrowOffset = new Vector3(0.5f, 1, 0);
		GameObject splash = Fab("Splash");
		GameObject fab = Fab("Pint", typeof(BoxCollider), typeof(Rigidbody), typeof(ThrowedItemScr));
		fab.GetComponent<BoxCollider>().size = Vector3.one * 0.3f;
		ThrowedItemScr item = fab.GetComponent<ThrowedItemScr>();
		item.ItemTyper = type;
		item.ThrowVect = new Vector2(1, 1);
		item.ThrowSpeed = 3;
		item.TorqueModder = 1;
		item.LerpSpeed = 1;
		item.LifeTime = 0.3f;
		item.GroundImpactFab = splash.transform;
		// The DisappearsOnLand row faces left, so the left mirroring is covered too.
		bool left = type == ThrowedItemScr.Typers.DisappearsOnLand;
		Run(3);
		player.left = left;
		player.right = !left;
		new PlayerTrackingFunctions().SpawnThrowFab(item);
		ThrowedItemScr thrown = EngineLoop.Active<ThrowedItemScr>().Single();
		Assert.Equal(left ? ThrowedItemScr.Directions.Left : ThrowedItemScr.Directions.Right, thrown.ThrowDirr);
		// The expected spawn point (±0.5, 2, 0) is the offset (0.5, 1, 0) added to the player's
		// position, with x negated when facing left.
		Assert.True((new Vector3(left ? -0.5f : 0.5f, 2, 0) - thrown.transform.position).magnitude < 1e-3f);
		// Velocity is ThrowVect (1, 1) times ThrowSpeed 3, with x negated when facing left: (3, 3,
		// 0) or (-3, 3, 0).
		Assert.Equal(new Vector3(left ? -3 : 3, 3, 0), thrown.rigidbody.velocity);
		Run(10);
		Assert.True(thrown.gameObject.activeSelf);
		Assert.True(thrown.transform.position.y > 2 && (thrown.transform.position.x < -0.5f) == left);
		// A splash clone appears when the item lands. The DisappearsOnTime item, with a LifeTime
		// of 0.3 seconds, is gone before it lands, so no splash appears. Only Remains keeps the
		// object, which then comes nearly to rest.
		bool landed = EngineLoop.RunUntil(() => EngineLoop.Active<Transform>().Any(t => t.name == "Splash(Clone)"), 100);
		NoErrors();
		Assert.Equal(type != ThrowedItemScr.Typers.DisappearsOnTime, landed);
		Assert.Equal(type == ThrowedItemScr.Typers.Remains, thrown.gameObject.activeSelf);
		if (landed)
			Assert.InRange(EngineLoop.Active<Transform>().Single(t => t.name == "Splash(Clone)").position.y, -0.5f, 0.5f);
		Run(3);
		if (type == ThrowedItemScr.Typers.Remains)
			Assert.True(thrown.rigidbody.velocity.magnitude < 0.5f, thrown.rigidbody.velocity.ToString());
	}

	[Theory]
	[InlineData(SceneItemPickUp.TypesAndStates.PressAndPick, 1)]
	[InlineData(SceneItemPickUp.TypesAndStates.PressAndTalk, 1)]
	[InlineData(SceneItemPickUp.TypesAndStates.PressAndPick, 0)]	// picked up in an earlier visit
	public void ASceneItemIsTakenOnReturnOrAfterItsTalkAndItsPickUpLinesDropInAndLeave (SceneItemPickUp.TypesAndStates mode, int open) {
		PlayerPrefs.SetInt("ShovelHere", open);
		PlayerPrefs.SetInt("ShovelShown", open);
		Explore_Movement player = Rig.Player();
		PlayerInventory bag = Bag(player);
		PotionHandlerScript potions = Potions(player);
		ItemDatabase data = GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>();
		// The four trailing strings are the pickup lines; two non-empty lines make the liner a
		// TwoLiner.
		data.ItemsCompendium[5] = new ItemAspects("Shovel", 5, "Digs", 0, 0, 0, 0, ItemAspects.ItemType.KeyItem, "You found", "a shovel.", "", "");
		PickUpLinersFabScr liner = Fab("Pick Up Liner", typeof(PickUpLinersFabScr)).GetComponent<PickUpLinersFabScr>();
		// The list holds 13 default entries, overwritten in order by vals.
		liner.Stringers = new List<string> { "", "", "", "" };
		liner.Values = Enumerable.Range(0, 13).Select(v => new FloatsBuilder()).ToList();
		float[] vals = { 0, 0, 0, -40, 0, 0.5f, 0.5f, -40, 0.2f, 0.2f, 0.05f, 20, 0 };
		for (int v = 0; v < vals.Length; v++)
			liner.Values[v].ParamValue = vals[v];
		liner.BoxTextures = new[] { new Texture2D(1, 1) { name = "Box 0" }, new Texture2D(1, 1) { name = "Box 1" } };
		liner.MainRect = new Rect(800, 600, 200, 50);
		liner.LettersStyle = new GUIStyle();
		data.PickUpLinersFab = liner.transform;
		GameObject prop = Obj("Shovel Prop");
		// The prop starts in the opposite state to the one expected, so the first check shows the
		// script set it from ObjectPref.
		prop.SetActive(open == 0);
		GameObject door = Obj("Shed Door");
		GameObject pick = Obj("Shovel", x: 0.5f, y: 1);
		Box(pick, 1.5f, trigger: true);
		DialogScript talk = mode == SceneItemPickUp.TypesAndStates.PressAndTalk ? J08_DialogTests.Talker(pick, "Sign", "A shovel!") : null;
		SceneItemPickUp item = Rig.Fill(Add<SceneItemPickUp>(pick, c => {
			c.SceneObject = prop; c.PickUpPref = "ShovelHere"; c.ObjectPref = "ShovelShown"; c.ItemID = 5; c.TypeStater = mode;
			c.Disappears = c.Enables = true; c.ObjectsToEnable = new[] { door };
		}));
		pick.SetActive(true);
		Run(3);
		Assert.Equal(open == 1, pick.activeSelf);
		Assert.Equal(open == 1, prop.activeSelf);
		if (open == 0) {
			Press(KeyCode.Return);
			Assert.Empty(bag.Inventory);
			Assert.Equal(0, PlayerPrefs.GetInt("ShovelHere"));
			return;
		}
		Assert.True(item.ActionIcon.activeSelf);
		Press(KeyCode.Return);
		// In talk mode, Return starts the dialog first: the item goes to Talking and the player to
		// Interacting. Up to six more presses step through the dialog until it closes, and only
		// then is the item taken.
		if (talk != null) {
			Assert.True(talk.enabled && pick.activeSelf);
			Assert.Equal(SceneItemPickUp.TypesAndStates.Talking, item.TypeStater);
			Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
			for (int p = 0; p < 6 && talk.enabled; p++)
				Press(KeyCode.Return);
			Run(1);
		}
		NoErrors();
		Assert.False(pick.activeSelf || prop.activeSelf);
		Assert.True(door.activeSelf);
		// Taking the shovel clears both prefs, hides the pickup and its prop, enables the door,
		// and shows the shovel overhead.
		Assert.Equal(new[] { 0, 0 }, new[] { PlayerPrefs.GetInt("ShovelHere"), PlayerPrefs.GetInt("ShovelShown") });
		Assert.True(bag.CheckIfInventoryContains(5));
		Assert.Equal("Shovel", potions.OverheadSprite.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		PickUpLinersFabScr shown = EngineLoop.Active<PickUpLinersFabScr>().Single();
		Assert.Equal(PickUpLinersFabScr.LineTypers.TwoLiner, shown.LineTyper);
		Assert.True(EngineLoop.RunUntil(() => shown.CurrState == PickUpLinersFabScr.Staters.Holding, 60));
		Run(1);
		// Each line is drawn once while the liner holds, one about 20 pixels below the other, over
		// a single box texture. The liner then deactivates itself.
		Assert.InRange(GUI.DrawList.Single(d => d.Text == "You found").Rect.y, 264, 266);
		Assert.InRange(GUI.DrawList.Single(d => d.Text == "a shovel.").Rect.y, 284, 286);
		Assert.Single(GUI.DrawList, d => d.Texture != null && d.Texture.name.StartsWith("Box"));
		Assert.True(EngineLoop.RunUntil(() => !shown.gameObject.activeSelf, 100));
		NoErrors();
	}

	[Theory]
	[InlineData(NeoChestScr.ChestType.SingleSpawn, 1)]
	[InlineData(NeoChestScr.ChestType.MoneyChest, 1)]
	[InlineData(NeoChestScr.ChestType.SingleSpawn, 0)]	// opened in an earlier visit
	public void AStoryChestOpensOnTheInteractKeyLightsUpDropsItsLootOrCoinsAndStaysOpen (NeoChestScr.ChestType type, int unused) {
		PlayerPrefs.SetInt("StoryChest1", unused);
		Explore_Movement player = Rig.Player();
		GameObject loot = Fab("Loot");
		GameObject go = Obj("Story Chest", x: 1, y: 1);
		Box(go, 2, trigger: true);
		Add<tk2dSprite>(go);
		Add<tk2dSpriteAnimator>(go).Library = Clips(4, "Closed", "Opening", "Coins", "Closing", "Open");
		NeoChestScr chest = Rig.Fill(Add<NeoChestScr>(go, c => {
			c.ChestUsePref = "StoryChest1"; c.TypeOfChest = type; c.LootFab = loot.transform; c.SpawnOffset = new Vector3(0, 1, 0);
		}));
		chest.PlayerS = null;	// the player is spawned, the trigger finds him
		string[] anims = { "Closed", "Opening", "Coins", "Closing", "Open" };
		for (int a = 0; a < anims.Length; a++)
			chest.Anims[a].Text = anims[a];
		float[] vals = { 0, 0, 0, 2, 0.05f, 0.05f, 2 };
		for (int v = 0; v < vals.Length; v++)
			chest.Values[v].ParamValue = vals[v];
		go.SetActive(true);
		Run(3);
		Assert.Equal(unused == 1, chest.ActionIcon.activeSelf);
		Press(KeyCode.Return);
		if (unused == 0) {
			Assert.False(chest.enabled || go.collider.enabled);
			Assert.True(go.GetComponent<tk2dSpriteAnimator>().CurrentClip.name == "Open");
			Assert.DoesNotContain(EngineLoop.Active<Transform>(), t => t.name == "Loot(Clone)");
			return;
		}
		Assert.Equal(NeoChestScr.Staters.Opening, chest.CurrState);
		Assert.False(chest.ActionIcon.activeSelf || go.collider.enabled);
		float peak = 0;
		// The light's highest intensity is tracked on every step until the chest disables itself
		// after opening.
		Assert.True(EngineLoop.RunUntil(() => { peak = Mathf.Max(peak, chest.OpenLight.intensity); return !chest.enabled; }, 200));
		NoErrors();
		// The light must peak at 2, to three decimal places, and fade back to 0.
		Assert.Equal(2, peak, 3);
		Assert.Equal(0, chest.OpenLight.intensity, 3);
		Assert.Equal(NeoChestScr.Staters.OpenIdle, chest.CurrState);
		Assert.Equal("Open", go.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.Equal(0, PlayerPrefs.GetInt("StoryChest1"));
		Transform[] drops = EngineLoop.Active<Transform>().Where(t => t.name == "Loot(Clone)").ToArray();
		Assert.Equal(type == NeoChestScr.ChestType.MoneyChest ? 3 : 1, drops.Length);
		// The loot appears at the chest's position (1, 1, 0) plus SpawnOffset (0, 1, 0); a money
		// chest drops three, a single spawn one.
		Assert.Equal(new Vector3(1, 2, 0), drops[0].position);
	}

	[Fact]
	public void AChilliTreeShakesUnderThePlayersBlowsUntilTheChilliFalls () {
		// The player starts away from the tree and is moved into its trigger only after the shake
		// clips are set.
		Explore_Movement player = Rig.Player(x: -4);
		tk2dSpriteAnimator anim = player.GetComponent<tk2dSpriteAnimator>();
		GameObject chilli = Obj("Chilli", x: 2, y: 3);
		// With its collider off and gravity off, the chilli hangs in place; its fall is detected
		// by gravity being switched on.
		Box(chilli, 0.3f).enabled = false;
		Add<Rigidbody>(chilli).useGravity = false;
		chilli.SetActive(true);
		GameObject tree = Obj("Chilli Tree", x: 1, y: 1);
		Box(tree, 2, trigger: true);
		ChilliTreeScr scr = Rig.Fill(Add<ChilliTreeScr>(tree));
		// The chilli tree's settings are private fields, so they are set by reflection. The
		// constant curve of 1 keeps every shake at the full 0.2 offset.
		typeof(ChilliTreeScr).GetField("Chilli", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(scr, chilli);
		foreach (var f in new (string, object)[] { ("PlayerAnimName", "Shake"), ("Shakes", 2), ("ShakeOffset", 0.2f), ("ShakeTime", 0.2f), ("ShakeCurve", AnimationCurve.Linear(0, 1, 1, 1)) })
			typeof(ChilliTreeScr).GetField(f.Item1, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(scr, f.Item2);
		tree.SetActive(true);
		Run(3);
		anim.Library = Clips(4, "R Shake", "L Shake", "L Idle", "R Idle");
		player.transform.position = new Vector3(0, 1, 0);
		Run(2);
		Assert.True(scr.Icon.activeSelf);
		Press(KeyCode.Return);
		Assert.Equal(Explore_Movement.Player_States.Other, player.Over_State);
		// Return locks the player into the Other state, plays the "R Shake" clip built on
		// PlayerAnimName "Shake", and hides the icon.
		Assert.Equal("R Shake", anim.CurrentClip.name);
		Assert.False(scr.Icon.activeSelf);
		bool shook = false;
		// A shake is recorded when the tree passes x 1.1, beyond half the 0.2 offset from its rest
		// at 1. Afterwards the tree must be back at exactly x 1, the chilli's collider on, and the
		// player exploring.
		Assert.True(EngineLoop.RunUntil(() => { shook |= tree.transform.position.x > 1.1f; return chilli.rigidbody.useGravity; }, 300));
		NoErrors();
		Assert.True(shook);
		Assert.True(chilli.collider.enabled);
		Assert.Equal(1, tree.transform.position.x);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
	}
}
