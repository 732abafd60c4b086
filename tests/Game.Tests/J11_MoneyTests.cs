using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds its objects by hand, runs frames, and checks purse money, PlayerPrefs and
/// object state. The keys of prefs the tests never set read 0.
/// </summary>
public class J11_MoneyTests : SceneTest {
	// A group of world coins numbered from StartNumber (none for start < 0), as the scenes lay them: coin i at x = 0.3 + 3 i.
	static CoinMoneyYieldScript[] Coins (int start, int count, int cash) {
		GameObject group = Obj("Coins");
		// A negative start adds no CoinsPrefSettingScr, so the coins are not numbered and, per the
		// unnumbered test, ignore their own pref.
		if (start >= 0)
			Add<CoinsPrefSettingScr>(group).StartNumber = start;
		for (int i = 0; i < count; i++) {
			GameObject coin = Obj("Coin", x: 0.3f + 3 * i, y: 1);
			coin.transform.parent = group.transform;
			Box(coin, 0.3f);
			Add<Rigidbody>(coin).useGravity = false;
			Add<MeshRenderer>(coin);
			Add<AudioSource>(coin);
			Add<tk2dSpriteAnimator>(coin);
			Add<CoinMoneyYieldScript>(coin, c => { Rig.Fill(c); c.CashAmount = cash; c.Pref = new PrefsBuilderScript("", 1); });
			coin.SetActive(true);
		}
		group.SetActive(true);
		// Passing true includes inactive coins, which a reload test needs, since a coin already
		// taken starts hidden.
		return group.GetComponentsInChildren<CoinMoneyYieldScript>(true);
	}

	[Fact]
	public void CoinTouchedAddsItsCashWritesItsWorldPrefAndStaysGoneOnReload () {
		Explore_Movement player = Rig.Player();
		PlayerPurseScript purse = player.GetComponent<PlayerPurseScript>();
		// Starting at 4 rather than 0 shows the coin adds to the purse: 4 + 5 = 9.
		purse.PlayerMoney = 4;
		CoinMoneyYieldScript[] coins = Coins(3, 2, 5);
		Run(3);
		Assert.Equal(9, purse.PlayerMoney);
		Assert.False(coins[0].collider.enabled);
		// The world pref is still 0 just after the pickup and is only 1 once about 2 s have run.
		Assert.Equal(0, PlayerPrefs.GetInt("WorldPickUpCoin3"));
		EngineLoop.RunSeconds(2.1f);
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("WorldPickUpCoin3"));
		Assert.Equal(0, PlayerPrefs.GetInt("WorldPickUpCoin4"));
		// Unity's overloaded == reports a destroyed object as null, so this checks the taken coin
		// was destroyed, not just hidden.
		Assert.True(coins[0] == null);
		Assert.True(coins[1].gameObject.activeSelf);
		// Moving the player away means the rebuilt coins are never touched, so their state comes
		// from the prefs alone.
		player.transform.position = new Vector3(-10, 1, 0);
		// The same numbers, 3 and 4, stand for the scene loading again. Coin 3 was written as
		// taken and starts inactive, and coin 4 was not.
		CoinMoneyYieldScript[] again = Coins(3, 2, 5);
		Run(2);
		Assert.False(again[0].gameObject.activeSelf);
		Assert.True(again[1].gameObject.activeSelf);
	}

	// a coin outside a numbered group shows even when its pref says taken; it shows its worth's colour, pays and goes
	[Fact]
	public void UnnumberedCoinIgnoresItsPrefPaysAndGoes () {
		Explore_Movement player = Rig.Player();
		// The pref is set to 1 before the coin exists, so a coin that honoured it would start
		// hidden and pay nothing.
		PlayerPrefs.SetInt("LoneCoin", 1);
		CoinMoneyYieldScript coin = Coins(-1, 1, 25)[0];
		coin.Pref.PrefName = "LoneCoin";
		Run(3);
		// The clip follows the coin's worth: a 25 coin plays "CoinAnims 4" and a 5 coin from the
		// chest plays "CoinAnims 2".
		Assert.Equal("CoinAnims 4", coin.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.Equal(25, player.GetComponent<PlayerPurseScript>().PlayerMoney);
		EngineLoop.RunSeconds(2.1f);
		NoErrors();
		Assert.True(coin == null);
	}

	// a gold chest (its pref 1 while full) that throws coins worth 5, 4 of them; the coins' colliders come on after 0.5 s
	static CoinsChestScript Chest (string pref, float x = 0) {
		GameObject coin = Obj("Chest Coin");
		// The thrown coin's collider starts off and comes on after ColliderTime, so a coin cannot
		// pay the instant it spawns.
		Box(coin, 0.3f).enabled = false;
		Add<Rigidbody>(coin).useGravity = false;
		Add<MeshRenderer>(coin);
		Add<AudioSource>(coin);
		Add<tk2dSpriteAnimator>(coin);
		Add<CoinMoneyChestScript>(coin, c => { Rig.Fill(c); c.ColliderTime = 0.5f; });
		GameObject chest = Obj("Gold Chest", x: x, y: 1);
		Box(chest, 2, trigger: true);
		Add<tk2dSprite>(chest);
		Add<AudioSource>(chest);
		// CoinDrop is an asset, so the chest throws copies of it and the template itself never
		// pays.
		CoinsChestScript scr = Rig.Fill(Add<CoinsChestScript>(chest, c => { c.PrefGetter = pref; c.CoinsValue = 5; c.AmountOfCoins = 4; c.CoinDrop = EngineLoop.MakeAsset(coin).transform; }));
		chest.SetActive(true);
		return scr;
	}

	[Fact]
	public void CoinChestOpensOnTheInteractKeyWritesItsPrefAndThrowsItsCoinsThatPayThePlayer () {
		Explore_Movement player = Rig.Player();
		PlayerPurseScript purse = player.GetComponent<PlayerPurseScript>();
		// A pref of 1 means the chest is still full, and opening it writes 0 at once, on the key
		// press.
		PlayerPrefs.SetInt("GoldChest1", 1);
		CoinsChestScript chest = Chest("GoldChest1");
		Run(3);
		Assert.True(chest.Useable && chest.ActionIcon.activeSelf);
		Press(KeyCode.Return);
		Assert.Equal(0, PlayerPrefs.GetInt("GoldChest1"));
		Assert.Equal("Gold Chest 2", chest.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(chest.Useable || chest.collider.enabled || chest.ActionIcon.activeSelf);
		EngineLoop.RunSeconds(1);
		// Filtering on activeSelf picks a coin actually thrown rather than any inactive copy.
		CoinMoneyChestScript first = Array.Find(UnityEngine.Object.FindObjectsOfType<CoinMoneyChestScript>(), c => c.gameObject.activeSelf);
		Assert.Equal(5, first.CashAmount);
		Assert.Equal("CoinAnims 2", first.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		EngineLoop.RunSeconds(3);
		NoErrors();
		// a coin every 3/4 s while it drops for 3 s: at 50 frames a second the 4th falls due (3.04 s) after the dropping ends
		Assert.Equal(15, purse.PlayerMoney);
		EngineLoop.RunSeconds(2);
		NoErrors();
		// The paid coin is deactivated, not destroyed, and FindObjectsOfType skips inactive
		// objects, which is why the next check finds none.
		Assert.True(first != null && !first.gameObject.activeSelf);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<CoinMoneyChestScript>());
	}

	// a chest opened before shows open from the start and gives nothing
	[Fact]
	public void OpenedCoinChestStaysShutToTheInteractKey () {
		Explore_Movement player = Rig.Player();
		// "GoldChest2" is never set, so it reads 0, the opened state.
		CoinsChestScript chest = Chest("GoldChest2");
		Run(3);
		Press(KeyCode.Return);
		EngineLoop.RunSeconds(4);
		NoErrors();
		Assert.False(chest.Useable || chest.collider.enabled || chest.ActionIcon.activeSelf);
		Assert.Equal("Gold Chest 2", chest.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<CoinMoneyChestScript>());
		Assert.Equal(0, player.GetComponent<PlayerPurseScript>().PlayerMoney);
	}

	static EvilStoreManagerScript Store () {
		GameObject go = Obj("Evil Store", x: 1, y: 1);
		Box(go, 2, trigger: true);
		Add<AudioSource>(go);
		EvilStoreManagerScript store = Rig.Fill(Add<EvilStoreManagerScript>(go));
		foreach (GameObject item in new[] { store.PotionReplenish, store.PotionUpgrade, store.HealthUpgrade, store.EscapeReplenish,
			store.EscapeUpgrade, store.AttackUpgrade, store.ColorItem1, store.ColorItem2, store.ColorItem3 })
			Rig.Hold(item, true, typeof(tk2dSprite));
		foreach (GameObject text in new[] { store.PriceString, store.ItemName, store.ItemLine1, store.ItemLine2, store.ItemLine3, store.ItemLine4 })
			Rig.Hold(text, true, typeof(TextMesh), typeof(MeshRenderer));
		Rig.Hold(store.PlayerCoin, true, typeof(tk2dSpriteAnimator));
		store.AttackPref = new[] { "StoreAttack1", "StoreAttack2" };
		// Only the first attack level is priced. The two prefs above are the two levels, and a
		// sale of level 1 writes "StoreAttack1".
		store.AttackUpgradeSetting.BasePrice = 10;
		go.SetActive(true);
		return store;
	}

	// The attack upgrade costs 10 for its first level; with too few coins its price shows in the second colour and nothing is sold.
	[Theory]
	[InlineData(25, true)]
	[InlineData(9, false)]
	public void StoreSellsTheAttackUpgradeOnReturnOnlyForMoreCoinsThanItsPrice (int money, bool sold) {
		Explore_Movement player = Rig.Player();
		foreach (Type hud in new[] { typeof(GuiCharacterElements2), typeof(GuiCharacterElements3) })
			((Behaviour)player.gameObject.AddComponent(hud)).enabled = false;
		player.GetComponent<PlayerPurseScript>().PlayerMoney = money;
		int power = player.PlayerPower;
		EvilStoreManagerScript store = Store();
		Run(3);
		Press(KeyCode.Return);
		Assert.Equal(Explore_Movement.Player_States.Other, player.Over_State);
		Assert.False(player.GetComponent<GuiCharacterElements>().enabled);
		Assert.Equal(money.ToString(), store.PlayerMoneyN.text);
		// From where the store opens, Down then Left lands on the attack upgrade. Another layout
		// needs other keys.
		Press(KeyCode.DownArrow);
		Press(KeyCode.LeftArrow);
		Assert.Equal(EvilStoreManagerScript.ObjectSelections.AttackUpgrade, store.CurrSelection);
		Assert.Equal("10", store.PriceString.GetComponent<TextMesh>().text);
		// Material 0 shows an affordable price and material 1 one the purse can't cover: 25 ≥ 10
		// but 9 < 10.
		Assert.Same(store.LettersMats[sold ? 0 : 1], store.PriceString.renderer.material);
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(sold ? money - 10 : money, player.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.Equal(sold ? power + 1 : power, player.PlayerPower);
		Assert.Equal(sold ? 1 : 0, PlayerPrefs.GetInt("StoreAttack1"));
		// On a failed sale "TempPlayerPower" is never written and reads 0, not the current power.
		Assert.Equal(sold ? power + 1 : 0, PlayerPrefs.GetInt("TempPlayerPower"));
		// Clip 3 plays on a sale and clip 4 on a refusal.
		Assert.Same(store.AuClips[sold ? 3 : 4].Clip, store.audio.LastOneShot);
	}

	// With the first shield level owned, the shield upgrade (10 a level) sells the second level and sets the shield to its durability.
	[Fact]
	public void StoreSellsTheNextShieldLevelWithItsDurability () {
		Explore_Movement player = Rig.Player();
		foreach (Type hud in new[] { typeof(GuiCharacterElements2), typeof(GuiCharacterElements3) })
			((Behaviour)player.gameObject.AddComponent(hud)).enabled = false;
		player.GetComponent<PlayerPurseScript>().PlayerMoney = 25;
		// With level 1 owned, the next level sold is 2 and its pref is "CanUseShield2".
		PlayerPrefs.SetInt("CanUseShield1", 1);
		PlayerShieldScr shield = player.PlayerShield.GetComponent<PlayerShieldScr>();
		for (int i = 0; i < 4; i++)
			shield.ShieldLevelsDarability[i].ParamValue = 10 * (i + 1);
		EvilStoreManagerScript store = Store();
		// The shield upgrade sits on the Color2 selection, and its price of 10 leaves 25 - 10 =
		// 15.
		store.Color2Setting.BasePrice = 10;
		Run(3);
		Press(KeyCode.Return);
		Press(KeyCode.RightArrow);
		Press(KeyCode.UpArrow);
		Assert.Equal(EvilStoreManagerScript.ObjectSelections.Color2, store.CurrSelection);
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(15, player.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseShield2"));
		Assert.Equal(20, shield.ShieldMaxDura);
		Assert.Equal(20, PlayerPrefs.GetInt("TempShieldDurability"));
	}

	// The player with 10 coins, bribe coins to throw and the bribe GUI (shown when "CanUseBribe" is 1), and the camera's fight effects.
	static Explore_Movement Briber () {
		Explore_Movement player = Rig.Player();
		foreach (int[] v in new[] { new[] { 40, 3 }, new[] { 41, 6 }, new[] { 72, 2 }, new[] { 81, 12 } })
			player.Values[v[0]].ParamValue = v[1] / 2f;
		GameObject coin = Obj("Bribe Coin");
		Add<Rigidbody>(coin).useGravity = false;
		Add<BribeCoinScr>(coin, c => { Rig.Fill(c); c.Values[4].ParamValue = c.Values[5].ParamValue = 0.2f; });
		player.BribeCoins = EngineLoop.MakeAsset(coin).transform;
		foreach (Type t in new[] { typeof(PlayerExperienceTracker), typeof(BribeGuiManagerScr) })
			Rig.Fill((MonoBehaviour)player.gameObject.AddComponent(t));
		player.GetComponent<PlayerExperienceTracker>().RequiredEXP = 100;
		BribeGuiManagerScr gui = player.GetComponent<BribeGuiManagerScr>();
		gui.AblingPref = "CanUseBribe";
		gui.InactiveOppacity = 0.5f;
		gui.Values[0].ParamValue = gui.Values[1].ParamValue = 0.1f;
		player.GetComponent<PlayerPurseScript>().PlayerMoney = 10;
		GameObject cam = Camera.main.gameObject;
		// Unity doesn't run Awake on components added to an inactive object, so the camera is off
		// while the effects get their WordsArray.
		cam.SetActive(false);
		Texture2D[] letters = { new Texture2D(1, 1) };
		var word = new List<Textures2DListBuilder> { new Textures2DListBuilder { UpperTextures = letters, LowerTextures = letters } };
		Rig.Fill(cam.AddComponent<CombatStarterEffectScr>()).WordsArray = word;
		Rig.Fill(cam.AddComponent<CombatEnderEffectScr>()).WordsArray = word;
		// Both effects start disabled, so seeing the ender enabled after a bribe shows the fight
		// ended through it.
		cam.GetComponent<CombatStarterEffectScr>().enabled = cam.GetComponent<CombatEnderEffectScr>().enabled = false;
		cam.SetActive(true);
		return player;
	}

	// An Aminowana that 3 bribe coins buy, with its fight dialog, 3 to the right of the player.
	static EnemyBribeScr Aminowana (bool unbribeable = false) {
		PlayerPrefs.SetInt("Aminowana3", 1);
		GameObject enemy = Obj("Aminowana", "Enemy", x: 3, y: 1);
		enemy.AddComponent<BoxCollider>();
		enemy.AddComponent<CapsuleCollider>().isTrigger = true;
		Add<Rigidbody>(enemy).useGravity = false;
		Add<tk2dSprite>(enemy);
		Add<tk2dSpriteAnimator>(enemy);
		Add<AudioSource>(enemy);
		J08_DialogTests.Talker(enemy, "Aminowana", "Grr");
		Type[] own = { typeof(EnemyHealthPointsScript), typeof(DeadEnemyScript), typeof(BonusValues), typeof(EnemyNoRespawn), typeof(NpcConversationScript), typeof(EnemyBribeScr) };
		foreach (Type t in own)
			Rig.Fill((MonoBehaviour)enemy.AddComponent(t), own);
		enemy.GetComponent<DeadEnemyScript>().enabled = false;
		enemy.GetComponent<DeadEnemyScript>().GivenEXP = 20;
		enemy.GetComponent<EnemyNoRespawn>().EnemySpawnPref = "Aminowana3";
		Rig.Hold(enemy.GetComponent<NpcConversationScript>().TalkIcon, true, typeof(tk2dSprite), typeof(ActionIconChangerOnInput));
		EnemyHealthPointsScript en = enemy.GetComponent<EnemyHealthPointsScript>();
		en.Player = null;
		en.HP = 10;
		en.AttackTimes = new float[] { 5, 5 };
		EnemyBribeScr bribe = enemy.GetComponent<EnemyBribeScr>();
		bribe.BribeAmount = 3;
		bribe.UnBribeable = unbribeable;
		enemy.SetActive(true);
		return bribe;
	}

	// walks right into the enemy until the fight is on; a provoked enemy gets ready to attack (as the bribe tutorial makes it)
	static bool Fight (Explore_Movement player, bool provoke = false) {
		Input.SetKey(KeyCode.RightArrow, true);
		// This gives up after 100 frames and returns false, which the reload test relies on when
		// no fight should start.
		bool fighting = EngineLoop.RunUntil(() => player.Over_State == Explore_Movement.Player_States.Fighting, 100);
		Input.SetKey(KeyCode.RightArrow, false);
		// Runs some frames after the fight starts so it settles before the test throws coins.
		Run(20);
		if (provoke)
			player.TouchedEnemy.GetComponent<EnemyHealthPointsScript>().MakeAminoPrepM();
		return fighting;
	}

	// A fight is started by walking into an Aminowana; each bribe coin the player throws (as the bribe tutorial throws them) adds one.
	[Fact]
	public void FullBribeWritesTheBribedPrefEndsTheFightAndMakesTheEnemyATalkableNpc () {
		PlayerPrefs.SetInt("CanUseBribe", 1);
		Explore_Movement player = Briber();
		EnemyBribeScr bribe = Aminowana();
		GameObject enemy = bribe.gameObject;
		Assert.True(Fight(player));
		for (int i = 0; i < 3; i++) {
			// The bribed pref stays 0 until the third coin of BribeAmount 3 arrives.
			Assert.Equal(0, PlayerPrefs.GetInt("Aminowana3Bribed"));
			player.PublicCombatBribeInputPressM();
			int paid = i + 1;
			Assert.True(EngineLoop.RunUntil(() => bribe.BribeSoFar == paid, 60));
		}
		Run(1);
		// 10 - 3 coins = 7. Each coin leaves the purse as it is thrown.
		Assert.Equal(7, player.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.Equal(1, PlayerPrefs.GetInt("Aminowana3Bribed"));
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.True(Camera.main.GetComponent<CombatEnderEffectScr>().enabled);
		Assert.Equal(7, player.GetComponent<PlayerExperienceTracker>().LevelEXP);
		Assert.Equal("Untagged", enemy.tag);
		Assert.False(enemy.GetComponent<EnemyHealthPointsScript>().enabled);
		NpcConversationScript npc = enemy.GetComponent<NpcConversationScript>();
		Assert.True(npc.enabled);
		// The bribed enemy talks with its own fight dialog, gated on the bribed pref.
		Assert.Same(enemy.GetComponent<DialogScript>().Dialogs, npc.DialogsArray[0].Dialogs);
		Assert.Equal(new[] { "Aminowana3Bribed" }, npc.PrefListToCheck);
		Assert.True(EngineLoop.RunUntil(() => player.GetComponent<BribeGuiManagerScr>().CurrState == BribeGuiManagerScr.Staters.Inactive, 40));
		NoErrors();
	}

	// B or Escape in a fight throws one coin; the bribe GUI fades in on the fight and turns active with the first coin
	[Theory]
	[InlineData(KeyCode.B)]
	[InlineData(KeyCode.Escape)]
	public void BribeKeyThrowsOneCoinAtTheEnemyAndTheBribeGuiShowsIt (KeyCode key) {
		PlayerPrefs.SetInt("CanUseBribe", 1);
		Explore_Movement player = Briber();
		BribeGuiManagerScr gui = player.GetComponent<BribeGuiManagerScr>();
		EnemyBribeScr bribe = Aminowana();
		Assert.True(Fight(player, true));
		Assert.Equal(BribeGuiManagerScr.Staters.StandBy, gui.CurrState);
		// Standing by, the GUI shows at InactiveOppacity, 0.5.
		Assert.Equal(0.5f, gui.GuiColor1.a, 3);
		Assert.Contains(GUI.DrawList, d => d.Text == "10");
		Press(key);
		// The coin is paid on the key press, before it reaches the enemy and counts in BribeSoFar.
		Assert.Equal(9, player.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.True(EngineLoop.RunUntil(() => bribe.BribeSoFar == 1, 60));
		Assert.True(EngineLoop.RunUntil(() => gui.CurrState == BribeGuiManagerScr.Staters.Active, 40));
		NoErrors();
		Assert.Contains(GUI.DrawList, d => d.Text == "9");
		Assert.Equal(Explore_Movement.Player_States.Fighting, player.Over_State);
	}

	// no coin leaves the purse for an enemy that can't be bribed, before bribing is learnt, with an empty purse, or to a still friendly enemy
	[Theory]
	[InlineData(true, 1, 10, true, BribeGuiManagerScr.Staters.BlockedStandBy)]
	[InlineData(false, 0, 10, true, BribeGuiManagerScr.Staters.CombatInactive)]
	[InlineData(false, 1, 0, true, BribeGuiManagerScr.Staters.StandBy)]
	[InlineData(false, 1, 10, false, BribeGuiManagerScr.Staters.StandBy)]
	public void BribeKeyPaysNothingWhenTheEnemyIsIncorruptibleBribingIsLockedThePurseIsEmptyOrTheEnemyFriendly (bool unbribeable, int canUse, int money, bool provoke, BribeGuiManagerScr.Staters shown) {
		// The rows are an unbribeable enemy, bribing not learnt ("CanUseBribe" 0), an empty purse,
		// and an enemy never provoked. Each one keeps the purse and shows its own GUI state.
		PlayerPrefs.SetInt("CanUseBribe", canUse);
		Explore_Movement player = Briber();
		player.GetComponent<PlayerPurseScript>().PlayerMoney = money;
		EnemyBribeScr bribe = Aminowana(unbribeable);
		Assert.True(Fight(player, provoke));
		Press(KeyCode.B);
		Run(30);
		Assert.Equal(money, player.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.Equal(0, bribe.BribeSoFar);
		Assert.Equal(shown, player.GetComponent<BribeGuiManagerScr>().CurrState);
		Assert.Equal(Explore_Movement.Player_States.Fighting, player.Over_State);
	}

	// an enemy bribed before is a talkable NPC when the scene loads again: no fight
	[Fact]
	public void BribedEnemyIsAPeacefulNpcOnReload () {
		PlayerPrefs.SetInt("Aminowana3Bribed", 1);
		Explore_Movement player = Briber();
		EnemyBribeScr bribe = Aminowana();
		// With "Aminowana3Bribed" already 1, walking into it never starts a fight within the 100
		// frames.
		Assert.False(Fight(player));
		Assert.True(bribe.Currstate == EnemyBribeScr.Staters.Bribed && bribe.tag == "Untagged" && bribe.GetComponent<NpcConversationScript>().enabled);
		Assert.False(bribe.GetComponent<EnemyHealthPointsScript>().enabled);
	}

	// a bribe coin thrown with no enemy in touch (as a tutorial may throw it) goes straight back to its pool, still paid for
	[Fact]
	public void BribeCoinWithNoEnemyGoesBackToItsPool () {
		Explore_Movement player = Briber();
		Run(3);
		player.PublicCombatBribeInputPressM();
		player.PublicCombatBribeInputPressM();
		Run(3);
		// 10 - 2 = 8. Both throws are paid even though no enemy takes the coins.
		Assert.Equal(8, player.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<BribeCoinScr>());
	}
}
