using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J11_MoneyTests : SceneTest {
	// A group of world coins numbered from StartNumber, as the scenes lay them: coin i at x = 0.3 + 3 i.
	static CoinMoneyYieldScript[] Coins (int start, int count, int cash) {
		GameObject group = Obj("Coins");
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
		return group.GetComponentsInChildren<CoinMoneyYieldScript>(true);
	}

	[Fact]
	public void CoinTouchedAddsItsCashWritesItsWorldPrefAndStaysGoneOnReload () {
		Explore_Movement player = Rig.Player();
		PlayerPurseScript purse = player.GetComponent<PlayerPurseScript>();
		purse.PlayerMoney = 4;
		CoinMoneyYieldScript[] coins = Coins(3, 2, 5);
		Run(3);
		Assert.Equal(9, purse.PlayerMoney);
		Assert.False(coins[0].collider.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("WorldPickUpCoin3"));
		EngineLoop.RunSeconds(2.1f);
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("WorldPickUpCoin3"));
		Assert.Equal(0, PlayerPrefs.GetInt("WorldPickUpCoin4"));
		Assert.True(coins[0] == null);
		Assert.True(coins[1].gameObject.activeSelf);
		player.transform.position = new Vector3(-10, 1, 0);
		CoinMoneyYieldScript[] again = Coins(3, 2, 5);
		Run(2);
		Assert.False(again[0].gameObject.activeSelf);
		Assert.True(again[1].gameObject.activeSelf);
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
		Press(KeyCode.DownArrow);
		Press(KeyCode.LeftArrow);
		Assert.Equal(EvilStoreManagerScript.ObjectSelections.AttackUpgrade, store.CurrSelection);
		Assert.Equal("10", store.PriceString.GetComponent<TextMesh>().text);
		Assert.Same(store.LettersMats[sold ? 0 : 1], store.PriceString.renderer.material);
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(sold ? money - 10 : money, player.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.Equal(sold ? power + 1 : power, player.PlayerPower);
		Assert.Equal(sold ? 1 : 0, PlayerPrefs.GetInt("StoreAttack1"));
		Assert.Equal(sold ? power + 1 : 0, PlayerPrefs.GetInt("TempPlayerPower"));
		Assert.Same(store.AuClips[sold ? 3 : 4].Clip, store.audio.LastOneShot);
	}

	// A fight is started by walking into an Aminowana; each bribe coin the player throws (as the bribe tutorial throws them) adds one.
	[Fact]
	public void FullBribeWritesTheBribedPrefEndsTheFightAndMakesTheEnemyATalkableNpc () {
		PlayerPrefs.SetInt("CanUseBribe", 1);
		PlayerPrefs.SetInt("Aminowana3", 1);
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
		player.GetComponent<PlayerPurseScript>().PlayerMoney = 10;
		GameObject cam = Camera.main.gameObject;
		cam.SetActive(false);
		Texture2D[] letters = { new Texture2D(1, 1) };
		var word = new List<Textures2DListBuilder> { new Textures2DListBuilder { UpperTextures = letters, LowerTextures = letters } };
		Rig.Fill(cam.AddComponent<CombatStarterEffectScr>()).WordsArray = word;
		CombatEnderEffectScr victory = Rig.Fill(cam.AddComponent<CombatEnderEffectScr>());
		victory.WordsArray = word;
		cam.GetComponent<CombatStarterEffectScr>().enabled = victory.enabled = false;
		cam.SetActive(true);
		GameObject enemy = Obj("Aminowana", "Enemy", x: 3, y: 1);
		enemy.AddComponent<BoxCollider>();
		enemy.AddComponent<CapsuleCollider>().isTrigger = true;
		Add<Rigidbody>(enemy).useGravity = false;
		Add<tk2dSprite>(enemy);
		Add<tk2dSpriteAnimator>(enemy);
		Add<AudioSource>(enemy);
		DialogScript fightTalk = J08_DialogTests.Talker(enemy, "Aminowana", "Grr");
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
		EnemyBribeScr bribe = enemy.GetComponent<EnemyBribeScr>();
		bribe.BribeAmount = 3;
		enemy.SetActive(true);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => player.Over_State == Explore_Movement.Player_States.Fighting, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		Run(20);
		for (int i = 0; i < 3; i++) {
			Assert.Equal(0, PlayerPrefs.GetInt("Aminowana3Bribed"));
			player.PublicCombatBribeInputPressM();
			int paid = i + 1;
			Assert.True(EngineLoop.RunUntil(() => bribe.BribeSoFar == paid, 60));
		}
		Run(1);
		Assert.Equal(7, player.GetComponent<PlayerPurseScript>().PlayerMoney);
		Assert.Equal(1, PlayerPrefs.GetInt("Aminowana3Bribed"));
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.True(victory.enabled);
		Assert.Equal(7, player.GetComponent<PlayerExperienceTracker>().LevelEXP);
		Assert.Equal("Untagged", enemy.tag);
		Assert.False(en.enabled);
		NpcConversationScript npc = enemy.GetComponent<NpcConversationScript>();
		Assert.True(npc.enabled);
		Assert.Same(fightTalk.Dialogs, npc.DialogsArray[0].Dialogs);
		Assert.Equal(new[] { "Aminowana3Bribed" }, npc.PrefListToCheck);
	}
}
