using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Battle = Explore_Movement.PlayerBattleStates;

public class J20_FieldEnemiesTests : SceneTest {
	// the player choosing moves in a fight (music box playing), with stamina, combat jumps and a basic shield of 20 (LeftShift) that
	// counters for counterTime after it comes up, and the stamina manager that takes the chunks a dodge earns
	static Explore_Movement Fighter (float counterTime = 0) {
		foreach (string pref in new[] { "CanUseJump", "CanUseShield", "UnbrokenShield", "ShieldLevelPref 0" })
			PlayerPrefs.SetInt(pref, 1);
		PlayerPrefs.SetInt("TempShieldDurability", 20);
		Explore_Movement m = Rig.Player();
		J24_MothQueenTests.MusicBox();
		PlayerStaminaManagerScr stamina = Rig.Fill(m.gameObject.AddComponent<PlayerStaminaManagerScr>());
		stamina.LetterFabs = new Component[] { EngineLoop.MakeAsset(new GameObject("Letter")).transform };
		PlayerShieldScr shield = m.PlayerShield.GetComponent<PlayerShieldScr>();
		shield.ShieldLevelsDarability[0].ParamValue = 20;
		shield.Explorer = m;
		foreach (GameObject fx in new[] { shield.BlockEffects, shield.CounterEffects })
			Rig.Hold(fx, true, typeof(Light), typeof(ParticleSystem));
		m.PlayerShield.SetActive(true); // its Awake puts it away again, as at scene load
		m.CurrStamina = m.MaxStamina = 100;
		m.Values[68].ParamValue = 6;
		m.CounterTimeWindow = counterTime;
		foreach (GameObject hit in new[] { m.SwordParticleObjt, m.HammerParticleObjt, m.SlingParticleObjt })
			Rig.Hold(hit, false, typeof(ParticleSystem));
		Run(2);
		m.Over_State = Explore_Movement.Player_States.Fighting;
		m.Fight_States = Explore_Movement.Fighting_States.Selecting;
		return m;
	}

	// a prefab (asset) of a projectile: sprite, rigidbody, a trigger box (solid for Monkan's, which hits by collision),
	// the extra components and its script, filled
	static T Projectile<T> (string name, Action<T> wire, params Type[] extra) where T : MonoBehaviour {
		GameObject go = new GameObject(name);
		go.SetActive(false);
		foreach (Type t in extra)
			go.AddComponent(t);
		go.AddComponent<tk2dSprite>();
		go.AddComponent<tk2dSpriteAnimator>();
		go.AddComponent<Rigidbody>().useGravity = false;
		Box(go, 0.3f, trigger: typeof(T) != typeof(MonkanProjectileScr));
		T p = Rig.Fill(go.AddComponent<T>());
		wire(p);
		EngineLoop.MakeAsset(go);
		return p;
	}

	public enum Stance { Standing, Defending, Countering, Jumping }

	[Theory]
	[InlineData(Stance.Standing)]
	[InlineData(Stance.Defending)]
	[InlineData(Stance.Countering)]
	[InlineData(Stance.Jumping)]
	public void AntRoverRockHurtsAStandingPlayerWearsTheShieldFliesBackWhenCounteredOrGivesStaminaWhenDodged (Stance stance) {
		Explore_Movement m = Fighter(stance == Stance.Countering ? 5 : 0);
		GameObject rover = Obj("Ant Rover", "Enemy", x: 5, y: 1);
		EnemyHealthPointsScript foe = J21_ArenaTests.Foe(rover);
		foe.HP = 20;
		rover.SetActive(true);
		Run(2);
		foe.InCombat = true;
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		PlayerShieldScr shield = m.PlayerShield.GetComponent<PlayerShieldScr>();
		int life = hp.CurrentHealth;
		Input.SetKey(KeyCode.LeftShift, stance == Stance.Defending || stance == Stance.Countering);
		Run(2);
		Assert.Equal(stance == Stance.Defending || stance == Stance.Countering, m.Defending);
		Assert.Equal(stance == Stance.Countering, m.Countering);
		int wall = shield.ShieldDuability;
		AntRoverRockScr rock = Projectile<AntRoverRockScr>("Ant Rover Rock", r => {
			r.Damage = 3;
			r.StaminaRecovery = 5;
			r.Speed = 250;
			r.LifeTime = r.GravityTime = 5;
			r.PossibleVects = new[] { Vector3.right, Vector3.right };
			r.MinSizer = r.MaxSizer = Vector3.one;
		});
		AntRoverRockScr thrown = ObjectPool.Spawn(rock, new Vector3(3, 1, 0));
		Input.SetKey(KeyCode.Space, stance == Stance.Jumping);
		Assert.True(EngineLoop.RunUntil(() => !thrown.gameObject.activeSelf || thrown.transform.position.x < -1, 300));
		NoErrors();
		Assert.Equal(stance == Stance.Standing ? life - 3 : life, hp.CurrentHealth);
		Assert.Equal(stance == Stance.Defending ? wall - 3 : wall, shield.ShieldDuability);
		List<PlayerStaminaChinksBuilder> chunks = m.GetComponent<PlayerStaminaManagerScr>().Chunks;
		Assert.Equal(stance == Stance.Jumping ? 1 : 0, chunks.Count);
		Assert.Equal(stance == Stance.Countering ? 17 : 20, foe.HP);
		if (stance == Stance.Standing)
			Assert.Equal(Battle.Damaged, m.CurrBattleState);
	}

	[Fact]
	public void OneItzyEngagedMakesEverySpiderOfTheNestFight () {
		Explore_Movement m = Fighter();
		Rig.Fill(m.gameObject.AddComponent<PlayerExperienceTracker>()).RequiredEXP = 1000;
		GameObject nest = Obj("Itzy Nest");
		MultiItzyManagerScr itzies = Add<MultiItzyManagerScr>(nest, n => n.Spiders = new GameObject[3]);
		for (int i = 0; i < 3; i++) {
			itzies.Spiders[i] = Obj("Itzy " + i, "Enemy", x: 3 + i, y: 2);
			EnemyHealthPointsScript spider = J21_ArenaTests.Foe(itzies.Spiders[i]);
			spider.TypeOfEnemy = EnemyHealthPointsScript.TypesOfEnemies.ItzySpider;
			spider.HP = 10;
			itzies.Spiders[i].SetActive(true);
		}
		nest.SetActive(true);
		Run(5);
		Assert.Equal(MultiItzyManagerScr.Staters.Idle, itzies.CurrState);
		EnemyHealthPointsScript first = itzies.Spiders[1].GetComponent<EnemyHealthPointsScript>();
		first.GeneralCombatStarter();
		Run(2);
		Assert.Equal(MultiItzyManagerScr.Staters.InCombat, itzies.CurrState);
		Assert.True(Array.TrueForAll(itzies.Spiders, s => s.GetComponent<EnemyHealthPointsScript>().InCombat));
		Assert.True(m.GetComponent<PlayerExperienceTracker>().Retained);
		Assert.NotNull(m.TouchedEnemy);
	}

	[Fact]
	public void ItzyPoisonSpitHurtsAndMayPoisonThePlayer () {
		Explore_Movement m = Fighter();
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		int life = hp.CurrentHealth;
		ItzySpitFabScr spit = Projectile<ItzySpitFabScr>("Itzy Spit", s => {
			s.Damage = 4;
			s.Speed = 5;
			s.LifeTime = 3;
			s.PoisonChance = 100;
			s.HitAreas = new[] { Battle.Grounded };
			s.FabType = ItzySpitFabScr.Typers.Poison;
		}, typeof(MeshRenderer), typeof(ParticleSystem));
		ItzySpitFabScr shot = ObjectPool.Spawn(spit, new Vector3(3, 2, 0));
		Assert.True(EngineLoop.RunUntil(() => !shot.gameObject.activeSelf, 100));
		NoErrors();
		Assert.Equal(life - 4, hp.CurrentHealth);
		Assert.Equal(PlayerHeatlhScript.Statuses.Poisoned, hp.CurrStatus);
		Assert.Equal(Battle.Damaged, m.CurrBattleState);
	}

	[Fact]
	public void MonkanDungSplattersTheScreenUntilUpArrowIsMashed () {
		Explore_Movement m = Fighter();
		GameObject monkan = Obj("Monkan", "Enemy", x: 5, y: 1);
		J21_ArenaTests.Foe(monkan);
		monkan.SetActive(true);
		m.TouchedEnemy = monkan;
		GameObject splatGo = new GameObject("Dung Splatter");
		splatGo.SetActive(false);
		ShitOnScreenScr splat = Rig.Fill(splatGo.AddComponent<ShitOnScreenScr>());
		splat.SplashTexs = splat.KeyTexs = new[] { new Texture2D(1, 1) };
		splat.MinSplashes = 2;
		splat.MaxSplashes = 3;
		splat.SplashSpeed = 1;
		for (int i = 0; i < 10; i++)
			splat.Values[i].ParamValue = i < 2 ? 3 : 100;
		EngineLoop.MakeAsset(splatGo);
		MonkanProjectileScr dung = Projectile<MonkanProjectileScr>("Monkan Dung", d => {
			d.ProjectileType = MonkanProjectileScr.Typers.Shit;
			d.Speed = 6;
			d.ShitAuxFab = splat;
		});
		MonkanProjectileScr thrown = ObjectPool.Spawn(dung, new Vector3(4, 1.5f, 0));
		Assert.True(EngineLoop.RunUntil(() => !thrown.gameObject.activeSelf, 100));
		NoErrors();
		ShitOnScreenScr onScreen = UnityEngine.Object.FindObjectOfType<ShitOnScreenScr>();
		Assert.NotNull(onScreen);
		Assert.Equal(Explore_Movement.Fighting_States.OtherFigthing, m.Fight_States);
		Assert.Equal(2, onScreen.Splashes.Count);
		for (int press = 0; press < 6 && onScreen.gameObject.activeSelf; press++)
			Press(KeyCode.UpArrow);
		NoErrors();
		Run(3);
		Assert.False(onScreen.gameObject.activeSelf);
		Assert.Equal(Explore_Movement.Fighting_States.Selecting, m.Fight_States);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ABoomFishOrALarvaBlowsUpOnThePlayerTossesAndHurtsHimAndIsGone (bool larva) {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		Run(2);
		GameObject go = Obj(larva ? "Fuzzy Larvie" : "Boom Fish", "Enemy", 0.8f, larva ? 3 : 1.5f);
		Add<tk2dSprite>(go);
		Add<tk2dSpriteAnimator>(go);
		Add<AudioSource>(go);
		Add<Rigidbody>(go).useGravity = false;
		Add<SphereCollider>(go).radius = 0.4f;
		if (larva) {
			FuzzyLarvieScr l = Rig.Fill(Add<FuzzyLarvieScr>(go, f => { f.Damage = 9; f.ExplosionRadious = 2; f.IdleAnim = "Crawl"; f.ExplodingAnim = "Pop"; }));
			l.Values[1].ParamValue = 10;
			l.Values[6].ParamValue = l.Values[7].ParamValue = 4;	// drops from the ceiling
			EngineLoop.MakeAsset(go);
			go = ObjectPool.Spawn(go.transform, go.transform.position).gameObject;
		} else {
			BoomFishScript fish = Rig.Fill(Add<BoomFishScript>(go));
			fish.CurrState = BoomFishScript.FishStates.Idle;
			fish.Stringers[0].Text = fish.Stringers[1].Text = "Boom";	// its blast frame
			fish.Values[2].ParamValue = 2;
			fish.Values[4].ParamValue = 9;
			go.SetActive(true);
		}
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 100));
		Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => !go.activeSelf, 50));
		NoErrors();
		int lost = life.MaxHealth - life.CurrentHealth;
		Assert.True(lost > 0 && lost % 9 == 0, "lost " + lost);
	}

	[Fact]
	public void AStoneKnocksAPartyGhostsHatOffAndThePickUpGhostBringsItBackOnTop () {
		Explore_Movement m = Rig.Player();
		GameObject ghost = Obj("Party Ghost", "Enemy", 8, 1);
		EnemyHealthPointsScript ghostLife = J21_ArenaTests.Foe(ghost);
		ghostLife.HP = 10;
		ghost.SetActive(true);
		GameObject hatGo = Obj("Party Hat", "Counting 1");
		Add<tk2dSprite>(hatGo);
		Add<Rigidbody>(hatGo).useGravity = false;
		Box(hatGo, 0.4f);
		PartyGhostHatScr hatFab = Rig.Fill(Add<PartyGhostHatScr>(hatGo, h => { h.HatSpriteNames = new[] { "Cone Hat" }; h.LandingOffset = 1.2f; }));
		EngineLoop.MakeAsset(hatGo);
		GameObject picker = Obj("Pick Up Ghost", x: 0, y: 6);
		PickUpGhostScr pick = Add<PickUpGhostScr>(picker, g => { g.Speed = 10; g.HatOffset = new Vector3(0, -0.5f, 0); g.DropHeight = 2; });
		picker.SetActive(true);
		GameObject man = Obj("Party Hats Manager");
		Rig.Fill(Add<PartyGhostHatsManagerScr>(man, h => { h.PickUpGhost = picker; h.PartyGhosts = new[] { ghost }; }));
		man.GetComponent<PartyGhostHatsManagerScr>().PartyHatFab = hatFab;
		man.SetActive(true);
		Run(3);
		PartyGhostHatScr hat = GameObject.FindWithTag("Counting 1").GetComponent<PartyGhostHatScr>();
		Assert.Equal(PartyGhostHatScr.Staters.OnTop, hat.CurrState);

		GameObject stoneGo = Obj("Sling Stone");
		Add<Rigidbody>(stoneGo).useGravity = false;
		Add<SphereCollider>(stoneGo).radius = 0.2f;
		SlingStoneScr stone = Rig.Fill(Add<SlingStoneScr>(stoneGo, st => { st.Speed = 8; st.LifeTime = st.GravityTime = 5; }));
		EngineLoop.MakeAsset(stoneGo);
		m.StoneLaunchVect = Vector3.left;	// thrown from beyond, so it meets the hat before the ghost
		SlingStoneScr thrown = ObjectPool.Spawn(stone, hat.transform.position + new Vector3(1, 0, 0));
		Assert.True(EngineLoop.RunUntil(() => hat.CurrState == PartyGhostHatScr.Staters.Grounded, 20));
		Assert.False(thrown.gameObject.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => pick.CurrState == PickUpGhostScr.Staters.Bringing, 200));
		Assert.True(EngineLoop.RunUntil(() => hat.CurrState == PartyGhostHatScr.Staters.OnTop, 300));
		Assert.True(EngineLoop.RunUntil(() => pick.CurrState == PickUpGhostScr.Staters.ResetAwaitnigPickUp, 300));
		NoErrors();
		Assert.True(Vector3.Distance(new Vector3(0, 6, 0), picker.transform.position) < 0.02f);	// back where it waits
		Assert.Equal(PartyGhostHatsManagerScr.Staters.AllOk, man.GetComponent<PartyGhostHatsManagerScr>().CurrState);
	}
}
