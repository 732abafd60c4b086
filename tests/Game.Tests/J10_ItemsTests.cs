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
		bag.Inventory.Clear();
		bag.Slots.Clear();
		bag.MaxItemsPosible = 20;
		bag.SlotsX = 5;
		bag.SlotsY = 4;
		return bag;
	}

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
		Item(0, "Small Potion", ItemAspects.ItemType.Consumable);
		GameObject potion = Obj("Potion", "Potion", x: 0.3f, y: 1);
		Box(potion, 0.3f);
		Add<Rigidbody>(potion).useGravity = false;
		potion.SetActive(true);
		Run(3);
		Assert.False(potion.activeSelf);
		Assert.Contains(bag.Inventory, i => i.ItemID == 0);
		Assert.True(potions.OverheadSprite.activeSelf);
		Assert.Equal("Small Potion", potions.OverheadSprite.GetComponent<tk2dSprite>().CurrentSprite.name);
		PlayerHeatlhScript life = player.GetComponent<PlayerHeatlhScript>();
		life.CurrentHealth = 10;
		Press(KeyCode.I);
		Assert.True(bag.DisplayInventory);
		Assert.Equal(Explore_Movement.Player_States.Paused, player.Over_State);
		Run(3);
		Press(KeyCode.Return);
		Assert.Equal(10 + life.MaxHealth / 2, life.CurrentHealth);
		Assert.DoesNotContain(bag.Inventory, i => i.ItemID == 0);
		NoErrors();
	}

	[Fact]
	public void MagicAnvilUsedFromTheInventoryMendsTheShieldForGood () {
		Explore_Movement player = Rig.Player();
		PlayerInventory bag = Bag(player);
		bag.Inventory.Add(Item(44, "Magic Anvil", ItemAspects.ItemType.Consumable));
		PlayerShieldScr shield = player.PlayerShield.GetComponent<PlayerShieldScr>();
		Run(3);
		shield.ShieldMaxDura = 10;
		shield.ShieldDuability = 3;
		Press(KeyCode.I);
		Run(3);
		Press(KeyCode.Return);
		NoErrors();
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
		PlayerPrefs.SetInt("Chest3", pref);
		Explore_Movement player = Rig.Player();
		PlayerInventory bag = Bag(player);
		Item(1, "Silver Key", ItemAspects.ItemType.KeyItem);
		GameObject key = Obj("Key");
		Box(key, 0.3f, trigger: true);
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
		bool left = EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 1, 30);
		NoErrors();
		Assert.Equal(target != null, left);
		if (left) {
			Assert.Equal(target, Application.LoadedLevels[1]);
			Assert.Equal(21, PlayerPrefs.GetInt("TempCurrHealth"));
			Assert.Equal(0, PlayerPrefs.GetInt("TempInventorySlots"));
		} else {
			Assert.True(bag.CheckIfInventoryContains(2));
			Assert.False(bag.DisplayInventory);
			Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		}
	}
}
