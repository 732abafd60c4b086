/*
 * Drives field enemies and their projectiles through the scene harness, one test at a time. Most
 * tests first build a player, often through Fighter, which leaves him in a fight selecting moves.
 * They then build an enemy or a projectile prefab through Obj, Add, Projectile, Engaged or
 * DuroWalls, spawn it or switch it on, and step the engine until a state is reached or a frame
 * budget runs out. Assertions then compare health, shield durability, stamina chunks and player
 * states against the numbers each test set. NoErrors follows each run of frames, so a logged error
 * fails the test even when the outcome matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Battle = Explore_Movement.PlayerBattleStates;

/// <summary>
/// Obj, Add, Box, Run, Press and NoErrors are called unqualified, so they come from SceneTest.
/// PlayerPrefs and the held keys of Input are shared, so each test sets the keys it needs before
/// running frames.
/// </summary>
public class J20_FieldEnemiesTests : SceneTest {
	// the player choosing moves in a fight (music box playing), with stamina, combat jumps and a basic shield of 20 (LeftShift) that
	// counters for counterTime after it comes up, and the stamina manager that takes the chunks a dodge earns
	static Explore_Movement Fighter (float counterTime = 0) {
		// These prefs are written before Rig.Player runs, so the player is built with them already
		// in place.
		foreach (string pref in new[] { "CanUseJump", "CanUseShield", "UnbrokenShield", "ShieldLevelPref 0" })
			PlayerPrefs.SetInt(pref, 1);
		// A temporary durability of 20 matches the level-0 durability set on the shield a few
		// lines below.
		PlayerPrefs.SetInt("TempShieldDurability", 20);
		Explore_Movement m = Rig.Player();
		J24_MothQueenTests.MusicBox();
		// The stamina manager is added and filled here so that dodges have somewhere to put the
		// chunks the tests count.
		PlayerStaminaManagerScr stamina = Rig.Fill(m.gameObject.AddComponent<PlayerStaminaManagerScr>());
		// One letter prefab, registered as an asset like the projectile prefabs.
		stamina.LetterFabs = new Component[] { EngineLoop.MakeAsset(new GameObject("Letter")).transform };
		PlayerShieldScr shield = m.PlayerShield.GetComponent<PlayerShieldScr>();
		// Level 0 is the level the ShieldLevelPref 0 pref selects; 20 keeps it equal to
		// TempShieldDurability.
		shield.ShieldLevelsDarability[0].ParamValue = 20;
		shield.Explorer = m;
		// Block and counter effects get a Light and a ParticleSystem through Rig.Hold, so the
		// shield's effect code finds those components.
		foreach (GameObject fx in new[] { shield.BlockEffects, shield.CounterEffects })
			Rig.Hold(fx, true, typeof(Light), typeof(ParticleSystem));
		m.PlayerShield.SetActive(true); // its Awake puts it away again, as at scene load
		// Stamina starts full at 100, the base the Blowie test subtracts from.
		m.CurrStamina = m.MaxStamina = 100;
		m.Values[68].ParamValue = 6;
		// With the default window of 0, raising the shield only defends; the rover test passes 5
		// to get a countering shield.
		m.CounterTimeWindow = counterTime;
		foreach (GameObject hit in new[] { m.SwordParticleObjt, m.HammerParticleObjt, m.SlingParticleObjt })
			Rig.Hold(hit, false, typeof(ParticleSystem));
		// Two frames let start-up run, including the shield putting itself away, before the fight
		// states are forced.
		Run(2);
		// Both states are set after the run, so nothing during start-up can change them first.
		m.Over_State = Explore_Movement.Player_States.Fighting;
		m.Fight_States = Explore_Movement.Fighting_States.Selecting;
		return m;
	}

	// a prefab (asset) of a projectile: sprite, rigidbody, a trigger box (solid for Monkan's, which hits by collision),
	// the extra components and its script, filled
	static T Projectile<T> (string name, Action<T> wire, params Type[] extra) where T : MonoBehaviour {
		// The object stays inactive while components are added, so none of its scripts wake before
		// wire has set their fields.
		GameObject go = new GameObject(name);
		go.SetActive(false);
		// Extra components are added before the script, so they are already present when the
		// script is added.
		foreach (Type t in extra)
			go.AddComponent(t);
		go.AddComponent<tk2dSprite>();
		go.AddComponent<tk2dSpriteAnimator>();
		go.AddComponent<Rigidbody>().useGravity = false;
		Box(go, 0.3f, trigger: typeof(T) != typeof(MonkanProjectileScr));
		// Rig.Fill supplies the script's references first, then wire sets the numbers each test
		// cares about.
		T p = Rig.Fill(go.AddComponent<T>());
		wire(p);
		// The prefab becomes an asset only once wired, so every spawn from it starts from the
		// finished setup.
		EngineLoop.MakeAsset(go);
		return p;
	}

	/// <summary>
	/// Stances for the rover rock test: no input, shield held, shield held with a counter window,
	/// and jumping.
	/// </summary>
	public enum Stance { Standing, Defending, Countering, Jumping }

	/// <summary>
	/// Each stance expects one outcome: Standing loses the rock's 3 health and ends Damaged,
	/// Defending loses 3 shield durability, Countering sends the rock back for 3 off the rover's 20
	/// HP, and Jumping lets it pass for one stamina chunk.
	/// </summary>
	[Theory]
	[InlineData(Stance.Standing)]
	[InlineData(Stance.Defending)]
	[InlineData(Stance.Countering)]
	[InlineData(Stance.Jumping)]
	public void AntRoverRockHurtsAStandingPlayerWearsTheShieldFliesBackWhenCounteredOrGivesStaminaWhenDodged (Stance stance) {
		// Only the countering stance gets a counter window of 5; the other three keep 0.
		Explore_Movement m = Fighter(stance == Stance.Countering ? 5 : 0);
		// The rover stands at x 5, beyond the rock's spawn point at x 3 as seen from the player.
		GameObject rover = Obj("Ant Rover", "Enemy", x: 5, y: 1);
		EnemyHealthPointsScript foe = J21_ArenaTests.Foe(rover);
		foe.HP = 20;
		rover.SetActive(true);
		Run(2);
		foe.InCombat = true;
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		PlayerShieldScr shield = m.PlayerShield.GetComponent<PlayerShieldScr>();
		int life = hp.CurrentHealth;
		// The shield key is held only for Defending and Countering, and two frames pass so the
		// shield is up before the rock exists.
		Input.SetKey(KeyCode.LeftShift, stance == Stance.Defending || stance == Stance.Countering);
		Run(2);
		Assert.Equal(stance == Stance.Defending || stance == Stance.Countering, m.Defending);
		Assert.Equal(stance == Stance.Countering, m.Countering);
		// Durability is read after the shield is up, so the comparison below sees only the rock's
		// wear.
		int wall = shield.ShieldDuability;
		// Both possible vects point the same way, and min and max size match, so whichever pick
		// the rock makes, its path and size are the same.
		AntRoverRockScr rock = Projectile<AntRoverRockScr>("Ant Rover Rock", r => {
			r.Damage = 3;
			r.StaminaRecovery = 5;
			r.Speed = 250;
			r.LifeTime = r.GravityTime = 5;
			r.PossibleVects = new[] { Vector3.right, Vector3.right };
			r.MinSizer = r.MaxSizer = Vector3.one;
		});
		AntRoverRockScr thrown = ObjectPool.Spawn(rock, new Vector3(3, 1, 0));
		// Jump is held from the spawn on, and only for the Jumping stance.
		Input.SetKey(KeyCode.Space, stance == Stance.Jumping);
		// The wait ends when the rock has gone back to the pool or has passed x -1 behind the
		// player, within 300 frames.
		Assert.True(EngineLoop.RunUntil(() => !thrown.gameObject.activeSelf || thrown.transform.position.x < -1, 300));
		NoErrors();
		Assert.Equal(stance == Stance.Standing ? life - 3 : life, hp.CurrentHealth);
		Assert.Equal(stance == Stance.Defending ? wall - 3 : wall, shield.ShieldDuability);
		List<PlayerStaminaChinksBuilder> chunks = m.GetComponent<PlayerStaminaManagerScr>().Chunks;
		// Only a dodge by jumping earns a chunk; blocking, countering and being hit give none.
		Assert.Equal(stance == Stance.Jumping ? 1 : 0, chunks.Count);
		// A countered rock deals its own Damage to the rover: 20 - 3 = 17.
		Assert.Equal(stance == Stance.Countering ? 17 : 20, foe.HP);
		if (stance == Stance.Standing)
			Assert.Equal(Battle.Damaged, m.CurrBattleState);
	}

	/// <summary>
	/// Checks that a damage frame spanning many updates still costs exactly the bite's 4 health,
	/// not 4 for each update it shows.
	/// </summary>
	[Fact]
	public void AnAntRoverBiteHurtsTheStandingPlayerOnceThoughItsDamageFrameLastsSeveralUpdates () {
		Explore_Movement m = Fighter();
		GameObject rover = Obj("Ant Rover", "Enemy", x: 2, y: 1);
		EnemyHealthPointsScript foe = J21_ArenaTests.Foe(rover);
		foe.TypeOfEnemy = EnemyHealthPointsScript.TypesOfEnemies.AntRovers;
		foe.HP = 20;
		// Only the first attack is tuned: Damage 4, damage on frame 1, and it hits only a grounded
		// player.
		EnemyAttacksBuilder bite = foe.Attacks[0];
		bite.Damage = 4;
		bite.AnimDamageFrame = 1;
		bite.AreasOfHit = new[] { Battle.Grounded };
		// Both facing clips get the same three-frame clip that plays once, so the result does not
		// depend on which way the rover faces.
		rover.GetComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation { clips = new[] { bite.AttackAnimLeft, bite.AttackAnimRight }.Select(n =>
			new tk2dSpriteAnimationClip { name = n, frames = new tk2dSpriteAnimationFrame[3], fps = 5, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once }).ToArray() };	// 10 updates a frame
		rover.SetActive(true);
		Run(2);
		foe.InCombat = true;
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		int life = hp.CurrentHealth;
		// The player is forced Grounded to match AreasOfHit, and the rover is put in Hinting so it
		// moves on to Attacking by itself.
		m.CurrBattleState = Battle.Grounded;
		foe.CurrCombatState = EnemyHealthPointsScript.CombatStates.Hinting;
		// First wait for the attack to begin, then for it to end, so the whole clip, long damage
		// frame included, has played.
		Assert.True(EngineLoop.RunUntil(() => foe.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking, 50));
		Assert.True(EngineLoop.RunUntil(() => foe.CurrCombatState != EnemyHealthPointsScript.CombatStates.Attacking, 100));
		NoErrors();
		Assert.Equal(life - 4, hp.CurrentHealth);
	}

	/// <summary>
	/// One spider starting combat must pull the whole nest and the player's bookkeeping into the
	/// fight.
	/// </summary>
	[Fact]
	public void OneItzyEngagedMakesEverySpiderOfTheNestFight () {
		Explore_Movement m = Fighter();
		// An experience tracker with a high RequiredEXP is added so the test can check that it is
		// Retained once the fight starts.
		Rig.Fill(m.gameObject.AddComponent<PlayerExperienceTracker>()).RequiredEXP = 1000;
		GameObject nest = Obj("Itzy Nest");
		// Spiders is sized here and filled in the loop before the nest is activated, so the
		// manager sees all three when it wakes.
		MultiItzyManagerScr itzies = Add<MultiItzyManagerScr>(nest, n => n.Spiders = new GameObject[3]);
		for (int i = 0; i < 3; i++) {
			// Spiders stand at x 3, 4 and 5, all at y 2.
			itzies.Spiders[i] = Obj("Itzy " + i, "Enemy", x: 3 + i, y: 2);
			EnemyHealthPointsScript spider = J21_ArenaTests.Foe(itzies.Spiders[i]);
			spider.TypeOfEnemy = EnemyHealthPointsScript.TypesOfEnemies.ItzySpider;
			spider.HP = 10;
			itzies.Spiders[i].SetActive(true);
		}
		nest.SetActive(true);
		// Five frames with no fight must leave the manager Idle.
		Run(5);
		Assert.Equal(MultiItzyManagerScr.Staters.Idle, itzies.CurrState);
		EnemyHealthPointsScript first = itzies.Spiders[1].GetComponent<EnemyHealthPointsScript>();
		// The middle spider starts the fight, so spiders on both sides of it in the array must
		// join.
		first.GeneralCombatStarter();
		Run(2);
		Assert.Equal(MultiItzyManagerScr.Staters.InCombat, itzies.CurrState);
		Assert.True(Array.TrueForAll(itzies.Spiders, s => s.GetComponent<EnemyHealthPointsScript>().InCombat));
		// Starting the fight also marks experience as retained and gives the player a touched
		// enemy.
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
			// PoisonChance is 100, and the test expects the Poisoned status on every run.
			s.PoisonChance = 100;
			s.HitAreas = new[] { Battle.Grounded };
			s.FabType = ItzySpitFabScr.Typers.Poison;
		}, typeof(MeshRenderer), typeof(ParticleSystem));
		// Spawned at x 3, y 2, right of the player; the wait ends when the spit is back in the
		// pool, and the health check shows it hit rather than expired.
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
		// TouchedEnemy is set by hand to the Monkan, the enemy the player is fighting.
		m.TouchedEnemy = monkan;
		// The splatter prefab is built inactive and filled, with one 1x1 texture serving as both
		// splash and key.
		GameObject splatGo = new GameObject("Dung Splatter");
		splatGo.SetActive(false);
		ShitOnScreenScr splat = Rig.Fill(splatGo.AddComponent<ShitOnScreenScr>());
		splat.SplashTexs = splat.KeyTexs = new[] { new Texture2D(1, 1) };
		// With MinSplashes 2 and MaxSplashes 3, the test expects exactly two splashes.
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
		// The splatter is found by type, because the projectile creates it from ShitAuxFab.
		ShitOnScreenScr onScreen = UnityEngine.Object.FindObjectOfType<ShitOnScreenScr>();
		Assert.NotNull(onScreen);
		Assert.Equal(Explore_Movement.Fighting_States.OtherFigthing, m.Fight_States);
		Assert.Equal(2, onScreen.Splashes.Count);
		// Up to six presses, stopping as soon as the splatter has gone inactive.
		for (int press = 0; press < 6 && onScreen.gameObject.activeSelf; press++)
			Press(KeyCode.UpArrow);
		NoErrors();
		// Three more frames let the player's fight state return to Selecting.
		Run(3);
		Assert.False(onScreen.gameObject.activeSelf);
		Assert.Equal(Explore_Movement.Fighting_States.Selecting, m.Fight_States);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ABoomFishOrALarvaBlowsUpOnThePlayerTossesAndHurtsHimAndIsGone (bool larva) {
		// Uses Rig.Player alone, without Fighter's stamina and shield setup.
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		Run(2);
		// Both start at x 0.8, close to the player; the larva is higher, at y 3, the fish at y
		// 1.5.
		GameObject go = Obj(larva ? "Fuzzy Larvie" : "Boom Fish", "Enemy", 0.8f, larva ? 3 : 1.5f);
		Add<tk2dSprite>(go);
		Add<tk2dSpriteAnimator>(go);
		Add<AudioSource>(go);
		Add<Rigidbody>(go).useGravity = false;
		Add<SphereCollider>(go).radius = 0.4f;
		if (larva) {
			// Damage 9 is the unit the loss check at the end divides by.
			FuzzyLarvieScr l = Rig.Fill(Add<FuzzyLarvieScr>(go, f => { f.Damage = 9; f.ExplosionRadious = 2; f.IdleAnim = "Crawl"; f.ExplodingAnim = "Pop"; }));
			l.Values[1].ParamValue = 10;
			l.Values[6].ParamValue = l.Values[7].ParamValue = 4;	// drops from the ceiling
			// The larva is made an asset and a copy is spawned from the pool, so go now refers to
			// the spawned copy that the last wait watches.
			EngineLoop.MakeAsset(go);
			go = ObjectPool.Spawn(go.transform, go.transform.position).gameObject;
		} else {
			BoomFishScript fish = Rig.Fill(Add<BoomFishScript>(go));
			fish.CurrState = BoomFishScript.FishStates.Idle;
			fish.Stringers[0].Text = fish.Stringers[1].Text = "Boom";	// its blast frame
			fish.Values[2].ParamValue = 2;
			fish.Values[4].ParamValue = 9;
			// The fish is switched on directly rather than spawned from the pool.
			go.SetActive(true);
		}
		// Waits for the first damage, then checks that the player was tossed before the enemy is
		// gone.
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 100));
		Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => !go.activeSelf, 50));
		NoErrors();
		int lost = life.MaxHealth - life.CurrentHealth;
		Assert.True(lost > 0 && lost % 9 == 0, "lost " + lost);
	}

	[Fact]
	public void ABoomFishBlastHurtsThePlayerOnceThoughItsBlastFrameShowsForMoreThanOneFrame () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		Run(2);
		GameObject go = Obj("Boom Fish", "Enemy", 0.8f, 1.5f);
		tk2dSprite body = Add<tk2dSprite>(go);
		// The clip's only frame uses a sprite named Boom, added to the body's own collection, so
		// the fish's frame-name check can match it.
		Add<tk2dSpriteAnimator>(go).Library = new tk2dSpriteAnimation { clips = new[] { new tk2dSpriteAnimationClip { name = "Blast", fps = 10,
			wrapMode = tk2dSpriteAnimationClip.WrapMode.Once, frames = new[] { new tk2dSpriteAnimationFrame { spriteCollection = body.Collection, spriteId = body.Collection.FindOrAddSprite("Boom") } } } } };
		Add<AudioSource>(go);
		Add<Rigidbody>(go).useGravity = false;
		Add<SphereCollider>(go).radius = 0.4f;
		BoomFishScript fish = Rig.Fill(Add<BoomFishScript>(go));
		fish.CurrState = BoomFishScript.FishStates.Idle;
		fish.Stringers[0].Text = "Blast";	// one frame at 10 fps, "Boom", shown for five frames of the game
		fish.Stringers[1].Text = "Boom";
		fish.Values[2].ParamValue = 2;
		fish.Values[4].ParamValue = 9;
		go.SetActive(true);
		// The wait for the fish to vanish covers the whole blast clip.
		Assert.True(EngineLoop.RunUntil(() => !go.activeSelf, 150));
		NoErrors();
		Assert.Equal(life.MaxHealth - 9, life.CurrentHealth);
	}

	[Fact]
	public void AStoneKnocksAPartyGhostsHatOffAndThePickUpGhostBringsItBackOnTop () {
		Explore_Movement m = Rig.Player();
		GameObject ghost = Obj("Party Ghost", "Enemy", 8, 1);
		EnemyHealthPointsScript ghostLife = J21_ArenaTests.Foe(ghost);
		ghostLife.HP = 10;
		ghost.SetActive(true);
		// The Counting 1 tag on the hat prefab is how the test finds the hat the manager spawns.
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
		// PartyHatFab is assigned after Rig.Fill, so it is the value the manager keeps.
		man.GetComponent<PartyGhostHatsManagerScr>().PartyHatFab = hatFab;
		man.SetActive(true);
		// Three frames let the manager put the hat on the ghost.
		Run(3);
		PartyGhostHatScr hat = GameObject.FindWithTag("Counting 1").GetComponent<PartyGhostHatScr>();
		Assert.Equal(PartyGhostHatScr.Staters.OnTop, hat.CurrState);

		GameObject stoneGo = Obj("Sling Stone");
		Add<Rigidbody>(stoneGo).useGravity = false;
		Add<SphereCollider>(stoneGo).radius = 0.2f;
		SlingStoneScr stone = Rig.Fill(Add<SlingStoneScr>(stoneGo, st => { st.Speed = 8; st.LifeTime = st.GravityTime = 5; }));
		EngineLoop.MakeAsset(stoneGo);
		m.StoneLaunchVect = Vector3.left;	// thrown from beyond, so it meets the hat before the ghost
		// Spawned one unit right of the hat and flying left along StoneLaunchVect.
		SlingStoneScr thrown = ObjectPool.Spawn(stone, hat.transform.position + new Vector3(1, 0, 0));
		// Within 20 frames the hat must be Grounded, and the stone must be back in the pool.
		Assert.True(EngineLoop.RunUntil(() => hat.CurrState == PartyGhostHatScr.Staters.Grounded, 20));
		Assert.False(thrown.gameObject.activeSelf);
		// The pick-up ghost must go Bringing, then the hat OnTop again, then the ghost reset, in
		// that order.
		Assert.True(EngineLoop.RunUntil(() => pick.CurrState == PickUpGhostScr.Staters.Bringing, 200));
		Assert.True(EngineLoop.RunUntil(() => hat.CurrState == PartyGhostHatScr.Staters.OnTop, 300));
		Assert.True(EngineLoop.RunUntil(() => pick.CurrState == PickUpGhostScr.Staters.ResetAwaitnigPickUp, 300));
		NoErrors();
		Assert.True(Vector3.Distance(new Vector3(0, 6, 0), picker.transform.position) < 0.02f);	// back where it waits
		Assert.Equal(PartyGhostHatsManagerScr.Staters.AllOk, man.GetComponent<PartyGhostHatsManagerScr>().CurrState);
	}
	[Fact]
	public void AnItzyWebJointCatchesASpiderAndBouncesItOffOneOfItsVectsButLetsOtherEnemiesBy () {
		Rig.Player();
		GameObject joint = Obj("Web Joint", x: 2, y: 3);
		Box(joint, 0.5f, true);
		Add<ItzyWebJointScr>(joint, w => w.PossibleVects = new[] { Vector3.up, Vector3.left });
		// Both start slightly off the joint's centre, so a snapped position is easy to tell from
		// the start.
		GameObject spider = Obj("Itzy", "Enemy", 2.2f, 3.1f), other = Obj("Aminowana", "Enemy", 2.1f, 3.1f);
		foreach (GameObject e in new[] { spider, other }) {
			// Each enemy gets a Feet child with its own trigger box at the same spot.
			GameObject feet = Obj("Feet", x: e.transform.position.x, y: e.transform.position.y);
			Box(feet, 0.2f, true);
			feet.transform.parent = e.transform;
			feet.SetActive(true);
			J21_ArenaTests.Foe(e).TypeOfEnemy = e == spider ? EnemyHealthPointsScript.TypesOfEnemies.ItzySpider : EnemyHealthPointsScript.TypesOfEnemies.Aminowanas;
			e.collider.enabled = false;	// the web meets their feet
		}
		joint.SetActive(true);
		spider.SetActive(true);
		other.SetActive(true);
		Run(3);
		// Snapped exactly to the joint's (2, 3).
		Assert.Equal(new Vector3(2, 3, 0), spider.transform.position);
		Assert.Contains(spider.GetComponent<EnemyHealthPointsScript>().MothLaunchVect, new[] { Vector3.up, Vector3.left });
		Assert.Equal(new Vector3(2.1f, 3.1f, 0), other.transform.position);
		Assert.Equal(Vector3.zero, other.GetComponent<EnemyHealthPointsScript>().MothLaunchVect);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void PvtSaltySpitSticksOnAGroundedPlayerOrGivesStaminaWhenItFliesUnderAJump (bool jumping) {
		Explore_Movement m = Fighter();
		PvtSaltySpitProjectileScr spit = Projectile<PvtSaltySpitProjectileScr>("Salty Spit", s => {
			s.StaminaRecovery = 5;
			s.StartSpeed = 4;
			s.LaunchVect = Vector3.right;
			s.LifeTime = 3;
		});
		Input.SetKey(KeyCode.Space, jumping);
		// The jump gets three frames to leave the ground before the spit is spawned; the grounded
		// case spawns at once.
		Run(jumping ? 3 : 0);
		PvtSaltySpitProjectileScr shot = ObjectPool.Spawn(spit, new Vector3(3, 1, 0));
		// Spawned at x 3, right of the player, the spit must report GoingLeft.
		Assert.Equal(PvtSaltySpitProjectileScr.Directions.GoingLeft, shot.GoingWhere);
		Assert.True(EngineLoop.RunUntil(() => !shot.gameObject.activeSelf || shot.transform.position.x < -1, 200));
		NoErrors();
		Assert.Equal(jumping ? 1 : 0, m.GetComponent<PlayerStaminaManagerScr>().Chunks.Count);
		Assert.Equal(jumping ? Explore_Movement.Fighting_States.Selecting : Explore_Movement.Fighting_States.OtherFigthing, m.Fight_States);
		if (!jumping)
			Assert.Equal(Explore_Movement.OtherCombatStates.SpitStuck, m.CurrOtherCombatState);
	}

	[Fact]
	public void MrProjectileTossesThePlayerOnceThenShrinksAway () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		Run(2);
		GameObject go = Obj("Mr Projectile", x: 0.5f, y: 1);
		Add<tk2dSprite>(go);
		Add<tk2dSpriteAnimator>(go);
		Box(go, 0.5f, true);
		MrProjectileScr p = Add<MrProjectileScr>(go, s => { s.Damage = 6; s.PushForce = 2; s.Sizer = Vector3.one; s.ProjectileType = MrProjectileScr.ProjectileTypes.Static; });
		go.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => p.CurrState == MrProjectileScr.Staters.Shrinking, 10));
		Assert.Equal(hp.MaxHealth - 6, hp.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => !go.activeSelf, 300));
		NoErrors();
		// Health is checked again after it is gone, and it is still only one hit.
		Assert.Equal(hp.MaxHealth - 6, hp.CurrentHealth);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AGhostFistFliesAtThePlayerHurtsAndPushesHimOrWearsHisShieldThenFadesBackToThePool (bool defending) {
		Explore_Movement m = Fighter();
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		PlayerShieldScr shield = m.PlayerShield.GetComponent<PlayerShieldScr>();
		Input.SetKey(KeyCode.LeftShift, defending);
		Run(2);
		int life = hp.CurrentHealth, wall = shield.ShieldDuability;
		GhostFistFabScript fist = Projectile<GhostFistFabScript>("Ghost Fist", f => {
			f.Damage = 4; f.Speed = 20; f.LifeTime = 5; f.Pushes = true; f.ImpactForce = 1; f.StatusChance = -1;
			f.FlyingAnim = "Fist Fly";
		}, typeof(AudioSource), typeof(MeshRenderer));
		GhostFistFabScript shot = ObjectPool.Spawn(fist, new Vector3(4, 1, 0));
		Assert.True(shot.GetComponent<tk2dSprite>().FlipX);
		// The wait ends when the fist's collider turns off, which the test treats as the impact.
		Assert.True(EngineLoop.RunUntil(() => !shot.collider.enabled, 100));
		Assert.Equal(defending ? life : life - 4, hp.CurrentHealth);
		Assert.Equal(defending ? wall - 4 : wall, shield.ShieldDuability);
		if (!defending)
			Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => !shot.gameObject.activeSelf, 400));
		NoErrors();
		Assert.Equal(Explore_Movement.Player_States.Fighting, m.Over_State);
	}
	// an enemy the player is fighting, its own script off (its fields are set by hand)
	static EnemyHealthPointsScript Engaged (Explore_Movement m, string name, EnemyHealthPointsScript.TypesOfEnemies type) {
		GameObject go = Obj(name, "Enemy", 4, 1);
		EnemyHealthPointsScript foe = J21_ArenaTests.Foe(go);
		foe.TypeOfEnemy = type;
		// EnemLights holds a fresh held light and the player's own light.
		foe.EnemLights = new[] { Rig.Hold(new GameObject("Light"), true, typeof(Light)).light, m.LightObject.light };
		go.SetActive(true);
		// One frame lets the enemy start up before its fields are forced and its script is turned
		// off, so its own update cannot change them afterwards.
		Run(1);
		foe.InCombat = foe.PlayerLeft = true;
		foe.enabled = false;
		// Sets the player's TouchedEnemy to it, as starting a fight does in the Itzy test.
		m.TouchedEnemy = go;
		return foe;
	}

	[Fact]
	public void AnEnemyShieldGrowsFloatsCracksByItsHpAndBreaksBackToThePool () {
		Explore_Movement m = Fighter();
		EnemyHealthPointsScript foe = Engaged(m, "Aminowana", EnemyHealthPointsScript.TypesOfEnemies.Aminowanas);
		foe.HP = 20;
		// The enemy's script is turned back on after Engaged switched it off.
		foe.enabled = true;
		ShieldScript fab = Projectile<ShieldScript>("Enemy Shield", sh => {
			sh.MaxHp = 9;
			// Values are given in tenths: 2 becomes 0.2, 5 becomes 0.5 and 10 becomes 1.0.
			foreach (int[] v in new[] { new[] { 3, 2 }, new[] { 4, 2 }, new[] { 5, 10 }, new[] { 6, 10 }, new[] { 7, 10 }, new[] { 8, 10 }, new[] { 13, 5 }, new[] { 15, 1 }, new[] { 16, 1 } })
				sh.Values[v[0]].ParamValue = v[1] / 10f;
		});
		fab.Player = fab.Enemy = null;	// it finds them
		ShieldScript shield = ObjectPool.Spawn(fab, new Vector3(3, 1.5f, 0));
		Assert.True(EngineLoop.RunUntil(() => shield.CurrState == ShieldScript.Staters.Floating, 30));
		NoErrors();
		Assert.True(shield.collider.enabled && shield.PlayerLeft);
		// Fully grown, it reaches scale one.
		Assert.Equal(Vector3.one, shield.transform.localScale);
		// Hp 5 of MaxHp 9 must crack it to Half, and Hp 0 must kill it.
		shield.Hp = 5;
		Run(2);
		Assert.Equal(ShieldScript.ShieldStaters.Half, shield.CurrShieldState);
		shield.Hp = 0;
		Run(1);
		Assert.Equal(ShieldScript.Staters.Dead, shield.CurrState);
		Assert.True(EngineLoop.RunUntil(() => !shield.gameObject.activeSelf, 100));
		NoErrors();
	}

	[Fact]
	public void AnEnemyShieldWhoseEnemyIsGoneBreaksBackToThePool () {
		Explore_Movement m = Fighter();
		EnemyHealthPointsScript foe = Engaged(m, "Aminowana", EnemyHealthPointsScript.TypesOfEnemies.Aminowanas);
		foe.HP = 20;
		foe.enabled = true;
		ShieldScript fab = Projectile<ShieldScript>("Enemy Shield", sh => {
			sh.MaxHp = 9;
			foreach (int[] v in new[] { new[] { 3, 2 }, new[] { 4, 2 }, new[] { 5, 10 }, new[] { 6, 10 }, new[] { 7, 10 }, new[] { 8, 10 }, new[] { 13, 5 }, new[] { 15, 1 }, new[] { 16, 1 } })
				sh.Values[v[0]].ParamValue = v[1] / 10f;
		});
		fab.Player = fab.Enemy = null;
		ShieldScript shield = ObjectPool.Spawn(fab, new Vector3(3, 1.5f, 0));
		Assert.True(EngineLoop.RunUntil(() => shield.CurrState == ShieldScript.Staters.Floating, 30));
		// Destroying the enemy while the shield floats must also send the shield Dead and back to
		// the pool.
		UnityEngine.Object.Destroy(foe.gameObject);
		Assert.True(EngineLoop.RunUntil(() => !shield.gameObject.activeSelf, 100));
		NoErrors();
		Assert.Equal(ShieldScript.Staters.Dead, shield.CurrState);
	}

	[Fact]
	public void BlowieSucksStaminaPiecesOffThePlayerUntilItsBarIsFullThenPrepsItsAttack () {
		Explore_Movement m = Fighter();
		EnemyHealthPointsScript blowie = Engaged(m, "David Blowie", EnemyHealthPointsScript.TypesOfEnemies.DavidBlowie);
		// The helper reads Blowie's Values by index: 30 for its current stamina, 31 for a cap of
		// 10, 32 for 3 per piece. 3, 6 and 9 leave the bar short of 10, so at least a fourth piece
		// is needed.
		blowie.Values[31].ParamValue = 10;
		blowie.Values[32].ParamValue = 3;
		BlowieSuckedStaminaPieceScr piece = Projectile<BlowieSuckedStaminaPieceScr>("Stamina Piece", p => {
			p.MinSizer = p.MaxSizer = 0.5f;
			foreach (int[] v in new[] { new[] { 0, 2 }, new[] { 1, 1 }, new[] { 2, 3 }, new[] { 3, 3 } })
				p.Values[v[0]].ParamValue = v[1] / 10f;
		});
		// Blowie is turned off while the helper is added, so the helper wakes with its fields
		// already set when Blowie is turned back on.
		blowie.gameObject.SetActive(false);
		BlowieSuckingHelperScr suck = Rig.Fill(Add<BlowieSuckingHelperScr>(blowie.gameObject, h => {
			h.EnemScr = blowie;
			h.StaminaPieceScr = piece;
			h.CurrStaminaIndex = 30; h.MaxStaminaIndex = 31; h.StaminaModderIndex = 32;
		}));
		// Textert is the TextMesh held on the stamina bar object.
		suck.Textert = Rig.Hold(suck.StaminaBarObjt, false, typeof(TextMesh)).GetComponent<TextMesh>();
		suck.Values[2].ParamValue = suck.Values[3].ParamValue = 0.2f;
		suck.Values[4].ParamValue = 1;
		blowie.gameObject.SetActive(true);
		// Sucking starts as soon as Blowie is active again, before any frame runs.
		Assert.Equal(BlowieSuckingHelperScr.Staters.Sucking, suck.CurrState);
		Assert.True(EngineLoop.RunUntil(() => suck.CurrState == BlowieSuckingHelperScr.Staters.Filled, 300));
		Run(2);
		Assert.True(suck.StaminaBarObjt.activeSelf);
		Assert.Equal("10", suck.Textert.text);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Prepping, blowie.CurrCombatState);
		Assert.True(m.CurrStamina <= 100 - 3 * 4 && (100 - m.CurrStamina) % 3 == 0, "stamina " + m.CurrStamina);	// 3 a piece, 4 pieces or more
		// Pieces still in flight must also be gone before the helper is shut down.
		Assert.True(EngineLoop.RunUntil(() => UnityEngine.Object.FindObjectOfType<BlowieSuckedStaminaPieceScr>() == null, 100));
		// DeactivatorM turns off both the bar and the helper.
		suck.DeactivatorM();
		Assert.False(suck.StaminaBarObjt.activeSelf || suck.enabled);
		NoErrors();
	}

	[Fact]
	public void ElDurosEyeBallKeepsBeforeHimOpenToHitsOnlyWhileHePrepsAnAttackAllAndGoesWithHim () {
		Explore_Movement m = Fighter();
		EnemyHealthPointsScript duro = Engaged(m, "El Duro", EnemyHealthPointsScript.TypesOfEnemies.ElDuro);
		duro.gameObject.SetActive(false);
		// The dead-enemy and conversation scripts are added switched off while El Duro is
		// inactive; the dead script is turned on at the end so the eye goes with him.
		Add<DeadEnemyScript>(duro.gameObject).enabled = false;
		Rig.Fill(Add<NpcConversationScript>(duro.gameObject)).enabled = false;
		duro.gameObject.SetActive(true);
		duro.CurrCombatState = EnemyHealthPointsScript.CombatStates.Prepping;
		duro.AttackingAll = true;
		GameObject eyeGo = Obj("Eye Ball");
		eyeGo.transform.parent = duro.transform;
		Box(eyeGo, 0.3f, true).enabled = false;
		ElDuroEyeBallScr eye = Add<ElDuroEyeBallScr>(eyeGo, e => e.Offset = new Vector3(1, 2, 0));
		// EnemScr is not public, so reflection points it at El Duro.
		typeof(ElDuroEyeBallScr).GetField("EnemScr", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(eye, duro);
		eyeGo.SetActive(true);
		Run(2);
		Assert.Null(eyeGo.transform.parent);
		Assert.Equal(new Vector3(5, 3, 0), eyeGo.transform.position);
		Assert.True(eye.collider.enabled);
		duro.CurrCombatState = EnemyHealthPointsScript.CombatStates.Attacking;
		duro.PlayerLeft = false;
		Run(1);
		Assert.False(eye.collider.enabled);
		Assert.Equal(new Vector3(3, 3, 0), eyeGo.transform.position);
		// MakeElDuroFallM must leave El Duro Tired.
		eye.MakeElDuroFallM();
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Tired, duro.CurrCombatState);
		duro.GetComponent<DeadEnemyScript>().enabled = true;
		Run(1);
		Assert.False(eyeGo.activeSelf);
	}
	// El Duro's walls prefab: the manager 2 either side of the player and 0.5 below him, its two walls rising at 5 to El Duro's
	// height, pushed at 6 after 0.2 s, Damage 7, 4 stamina when missed, 3 to 5 hits to break
	static ElDuroWallsManagerFabScr DuroWalls () {
		GameObject go = Obj("El Duro Walls");
		ElDuroWallsManagerFabScr man = Rig.Fill(Add<ElDuroWallsManagerFabScr>(go));
		man.Values[3].ParamValue = 2;
		man.Values[4].ParamValue = 0.5f;
		// Each wall is made inactive before its components are added, and its script gets the side
		// of the manager field it came from.
		foreach (GameObject wall in new[] { man.LeftWall, man.RightWall }) {
			wall.SetActive(false);
			wall.AddComponent<tk2dSprite>();
			wall.AddComponent<tk2dSpriteAnimator>();
			wall.AddComponent<Rigidbody>().useGravity = false;
			Box(wall, 0.4f);
			DuroWallScr w = Rig.Fill(wall.AddComponent<DuroWallScr>());
			w.Side = wall == man.LeftWall ? DuroWallScr.WallSides.LeftSide : DuroWallScr.WallSides.RightSide;
			w.Damage = 7;
			w.StaminaOnMiss = 4;
			w.MinHealth = 3;
			w.MaxHealth = 6;
			w.Values[3].ParamValue = 5;
			w.Values[5].ParamValue = 6;
			w.Values[6].ParamValue = 0.2f;
		}
		// Made an asset once both walls are set, so each spawn starts with the same walls.
		EngineLoop.MakeAsset(go);
		return man;
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ElDurosWallsRiseToHisEyesThenArePushedIntoThePlayerOrBreakUnderHisBlows (bool broken) {
		Explore_Movement m = Fighter();
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		EnemyHealthPointsScript duro = Engaged(m, "El Duro", EnemyHealthPointsScript.TypesOfEnemies.ElDuro);
		ElDuroWallsManagerFabScr walls = ObjectPool.Spawn(DuroWalls());
		Assert.True(duro.Charging);
		Assert.True(EngineLoop.RunUntil(() => walls.CurrState == ElDuroWallsManagerFabScr.Staters.HoldingWalls, 100));
		NoErrors();
		// Only walls that came up are checked, and there must be at least one.
		DuroWallScr[] up = Array.FindAll(new[] { walls.LeftWall, walls.RightWall }, w => w.activeSelf).Select(w => w.GetComponent<DuroWallScr>()).ToArray();
		Assert.NotEmpty(up);
		foreach (DuroWallScr w in up) {
			Assert.Equal(DuroWallScr.Staters.Holding, w.CurrState);
			Assert.True(w.collider.enabled);
			// The walls' y must be between 1 and 1.2, around El Duro's y of 1.
			Assert.InRange(w.transform.position.y, 1, 1.2f);
			Assert.Equal(w.Side == DuroWallScr.WallSides.LeftSide ? -2 : 2, w.transform.position.x);
		}
		int life = hp.CurrentHealth;
		if (broken) {
			foreach (DuroWallScr w in up)
				for (int i = 0; i < 6; i++) {
					w.HurtTheWall(1);
					Run(3);
				}
			Assert.True(EngineLoop.RunUntil(() => !walls.gameObject.activeSelf, 50));
			Assert.False(duro.Charging);
		} else {
			duro.Charging = false;
			duro.CurrCombatState = EnemyHealthPointsScript.CombatStates.SecondMoveOut;
			Assert.True(EngineLoop.RunUntil(() => !walls.gameObject.activeSelf, 200));
		}
		NoErrors();
		// 7 per wall that came up, so two walls cost 14.
		Assert.Equal(broken ? life : life - 7 * up.Length, hp.CurrentHealth);
		Assert.True(Array.TrueForAll(up, w => !w.gameObject.activeSelf));
	}
	[Fact]
	public void ABrokenWallDropsItsRocksAlongItsHeight () {
		Explore_Movement m = Fighter();
		Engaged(m, "El Duro", EnemyHealthPointsScript.TypesOfEnemies.ElDuro);
		ElDuroWallsManagerFabScr walls = ObjectPool.Spawn(DuroWalls());
		Assert.True(EngineLoop.RunUntil(() => walls.CurrState == ElDuroWallsManagerFabScr.Staters.HoldingWalls, 100));
		DuroWallScr w = new[] { walls.LeftWall, walls.RightWall }.First(g => g.activeSelf).GetComponent<DuroWallScr>();
		// Bounds are read before the wall is destroyed.
		Bounds box = w.collider.bounds;
		w.DestroyTheWallM();
		NoErrors();
		foreach (Component rock in new[] { w.RockFabs1, w.RockFabs2, w.RockFabs3 })
			Assert.InRange(GameObject.Find(rock.name + "(Clone)").transform.position.y, box.min.y, box.max.y);
	}

	[Fact]
	public void APolaDroidBombFallsRollsToThePlayerFiresItsLasersThatHurtHimThenBlowsUpAndLetsThePolaDroidCharge () {
		Explore_Movement m = Fighter();
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		EnemyHealthPointsScript pola = Engaged(m, "PolaDroid", EnemyHealthPointsScript.TypesOfEnemies.PolaDroid);
		PoladroidBombFabScr fab = Projectile<PoladroidBombFabScr>("PolaDroid Bomb", b => {
			b.ShootingPoints = new GameObject[4];
			for (int i = 0; i < 4; i++) {
				GameObject point = b.ShootingPoints[i] = new GameObject("Shooting Point " + i);
				point.SetActive(false);
				point.transform.parent = b.transform;
				point.transform.localRotation = Quaternion.Euler(0, 0, i * 90);	// up, left, down, right
				// Each laser point is filled and its Ray turned off before the point goes active.
				Rig.Fill(point.AddComponent<PoladroidBombLaserPointScr>(), typeof(PoladroidBombLaserPointScr)).Ray.SetActive(false);
				PoladroidBombLaserPointScr laser = point.GetComponent<PoladroidBombLaserPointScr>();
				laser.ChargeTime = 0.1f; laser.ShootTime = 0.2f; laser.Range = 5; laser.Width = 0.6f; laser.Damage = 5; laser.PushForce = 1;
				point.SetActive(true);
			}
			// Values are given in tenths again: 1 becomes 0.1, 5 becomes 0.5 and 20 becomes 2.0.
			foreach (int[] v in new[] { new[] { 3, 1 }, new[] { 4, 5 }, new[] { 5, 20 }, new[] { 7, 2 }, new[] { 8, 2 } })
				b.Values[v[0]].ParamValue = v[1] / 10f;
		});
		// Gravity on and the trigger off, unlike the Projectile default, so the bomb falls and
		// lands.
		fab.GetComponent<Rigidbody>().useGravity = true;
		fab.collider.isTrigger = false;
		int life = hp.CurrentHealth;
		PoladroidBombFabScr bomb = ObjectPool.Spawn(fab, new Vector3(1.5f, 2, 0));
		Assert.Equal(PoladroidBombFabScr.Directions.GoingLeft, bomb.Going);
		Assert.True(EngineLoop.RunUntil(() => bomb.CurrState == PoladroidBombFabScr.Staters.Rolling, 100));
		// While the bomb rolls, the PolaDroid moves in.
		Assert.Equal(EnemyHealthPointsScript.CombatStates.MovingIn, pola.CurrCombatState);
		Assert.True(EngineLoop.RunUntil(() => bomb.CurrState == PoladroidBombFabScr.Staters.Arrived, 100));
		NoErrors();
		Assert.InRange(bomb.transform.position.x, 0, 0.5f);
		bomb.transform.rotation = Quaternion.identity;	// its first laser points up, at the player
		Assert.True(EngineLoop.RunUntil(() => bomb.CurrState == PoladroidBombFabScr.Staters.Shooting, 30));
		PoladroidBombLaserPointScr up = bomb.ShootingPoints[0].GetComponent<PoladroidBombLaserPointScr>();
		Assert.Equal(PoladroidBombLaserPointScr.Staters.Charging, up.CurrState);
		Assert.True(EngineLoop.RunUntil(() => up.Ray.activeSelf, 10));
		// The damage must land within five frames of the ray appearing.
		Assert.True(EngineLoop.RunUntil(() => hp.CurrentHealth < life, 5));
		Assert.Equal(life - 5, hp.CurrentHealth);
		Assert.True(up.PlayerInRange);
		Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => !bomb.gameObject.activeSelf, 100));
		NoErrors();
		// Health is unchanged after the bomb is gone, so it was one hit.
		Assert.Equal(life - 5, hp.CurrentHealth);
		Assert.False(up.Ray.activeSelf);
		Assert.True(pola.Charging);
	}
	[Fact]
	public void DuritosHopToBesideThePlayerAndLeapAtHimEitherClingingOnTillShakenOffOrFlyingPastForStamina () {
		Explore_Movement m = Fighter();
		DuritoScr fab = Projectile<DuritoScr>("Durito", d => {
			d.RayMask = Physics.DefaultRaycastLayers;
			// All three launch vects are the same, so the chosen height does not change the path.
			d.LowLaunchVect = d.MidLaunchVect = d.TopLaunchVect = new Vector3(8, 0, 0);
			d.KilledVect = new Vector3(3, 0, 0);
			foreach (float[] v in new float[][] { new[] { 3, 1f }, new[] { 6, 0.2f }, new[] { 7, 0.2f }, new[] { 10, 0.1f }, new[] { 11, 0.1f }, new[] { 12, 2f },
				new[] { 13, 1f }, new[] { 16, 1f }, new[] { 17, 1f }, new[] { 18, 1f }, new[] { 19, 1f }, new[] { 22, 4f } })
				d.Values[(int)v[0]].ParamValue = v[1];
		});
		PlayerStaminaManagerScr stamina = m.GetComponent<PlayerStaminaManagerScr>();
		HashSet<DuritoScr.Staters> seen = new HashSet<DuritoScr.Staters>();
		for (int i = 0; i < 8 && seen.Count < 2; i++) {
			DuritoScr d = ObjectPool.Spawn(fab, new Vector3(2.5f, 0.5f, 0));
			Assert.Equal(DuritoScr.Directions.GoingLeft, d.Going);
			Assert.True(EngineLoop.RunUntil(() => d.CurrState == DuritoScr.Staters.AtOffset, 200));
			// Checked to one decimal place.
			Assert.Equal(2, d.transform.position.x, 1);
			Assert.True(EngineLoop.RunUntil(() => d.CurrState != DuritoScr.Staters.AtOffset, 20));
			int chunks = stamina.Chunks.Count;
			Assert.True(EngineLoop.RunUntil(() => d.CurrState == DuritoScr.Staters.Grabbed || !d.gameObject.activeSelf, 50));
			NoErrors();
			bool grabbed = d.CurrState == DuritoScr.Staters.Grabbed;
			seen.Add(grabbed ? DuritoScr.Staters.Grabbed : DuritoScr.Staters.OverShot);
			Assert.Equal(grabbed, d.TargetHeigh != DuritoScr.LaunchedPooser.ToHigh);	// the player stands
			Assert.Equal(grabbed ? chunks : chunks + 1, stamina.Chunks.Count);
			if (grabbed) {
				Run(5);
				Assert.Equal(DuritoScr.Staters.Grabbed, d.CurrState);
				// Up to three 20-frame jump presses, stopping once the durito lets go.
				for (int k = 0; k < 3 && d.CurrState == DuritoScr.Staters.Grabbed; k++)
					Press(KeyCode.Space, 20);	// shaken off by jumping
				Assert.True(EngineLoop.RunUntil(() => !d.gameObject.activeSelf, 50));
				NoErrors();
			}
			// Ten frames pass between duritos.
			Run(10);
		}
		Assert.Equal(2, seen.Count);
	}

	[Fact]
	public void AFastDuritoStopsBesideThePlayerThoughItsStepIsWiderThanItsStopWindow () {
		Fighter();
		DuritoScr fab = Projectile<DuritoScr>("Durito", d => {
			d.RayMask = Physics.DefaultRaycastLayers;
			foreach (float[] v in new float[][] { new[] { 3, 1f }, new[] { 6, 1.3f }, new[] { 7, 1.3f }, new[] { 10, 0.1f }, new[] { 11, 0.1f }, new[] { 12, 2f } })
				d.Values[(int)v[0]].ParamValue = v[1];
		});
		DuritoScr durito = ObjectPool.Spawn(fab, new Vector3(2.5f, 0.5f, 0));	// 0.026 a frame to x 2
		Assert.True(EngineLoop.RunUntil(() => durito.CurrState == DuritoScr.Staters.AtOffset, 100));
		NoErrors();
		Assert.Equal(2, durito.transform.position.x, 2);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ANewGhostFistHurtsAStandingPlayerOrFliesUnderHisJumpGivingStaminaThenFadesBackToThePool (bool jumping) {
		Explore_Movement m = Fighter();
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		Input.SetKey(KeyCode.Space, jumping);
		Run(3);
		// The jump state is checked before the fist exists.
		Assert.Equal(jumping ? Battle.Airborne : Battle.Grounded, m.CurrBattleState);
		int life = hp.CurrentHealth;
		NewGhostFistFabScr fist = Projectile<NewGhostFistFabScr>("New Ghost Fist", f => {
			f.Damage = 4; f.StartSpeed = 5; f.LifeTime = 3; f.FadeTime = 0.2f; f.StatusChance = -1; f.StaminaRegen = 5;
			f.GroundedDetectOffset = 0.2f; f.FlyingAnim = "Fist Fly"; f.ImpactAnim = "Fist Hit";
		}, typeof(AudioSource));
		NewGhostFistFabScr shot = ObjectPool.Spawn(fist, new Vector3(4, 1, 0));
		Assert.False(shot.GetComponent<tk2dSprite>().FlipX);
		Assert.Equal(NewGhostFistFabScr.Directions.GoingLeft, shot.CurrDir);
		Assert.Equal("Fist Fly", shot.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(EngineLoop.RunUntil(() => !shot.collider.enabled, 200));
		NoErrors();
		Assert.Equal(jumping ? life : life - 4, hp.CurrentHealth);
		Assert.Equal(jumping ? 1 : 0, m.GetComponent<PlayerStaminaManagerScr>().Chunks.Count);
		Assert.Equal("Fist Hit", shot.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		if (jumping)
			Assert.True(shot.transform.position.x < -2);
		else
			Assert.Equal(Explore_Movement.Fighting_States.Hurting, m.Fight_States);
		Run(5);
		// Alpha between 0.01 and 0.9 shows the fade is under way but not done.
		Assert.InRange(shot.GetComponent<tk2dSprite>().color.a, 0.01f, 0.9f);
		Assert.True(EngineLoop.RunUntil(() => !shot.gameObject.activeSelf, 20));
		NoErrors();
	}

	[Fact]
	public void AnEnemysBackSmokePuffsDustBehindItTheWayItFaces () {
		GameObject go = Obj("Smoky", "Enemy");
		tk2dSpriteAnimator anim = Add<tk2dSpriteAnimator>(go);
		EnemyBackSmoke smoke = Rig.Fill(Add<EnemyBackSmoke>(go));
		smoke.LeftIdle = "L Idle"; smoke.LeftRun = "L Run"; smoke.RightIdle = "R Idle"; smoke.RightRun = "R Run";
		tk2dSpriteAnimator left = Rig.Hold(smoke.LeftSmoke, true, typeof(tk2dSpriteAnimator)).GetComponent<tk2dSpriteAnimator>();
		tk2dSpriteAnimator right = Rig.Hold(smoke.RightSmoke, true, typeof(tk2dSpriteAnimator)).GetComponent<tk2dSpriteAnimator>();
		// Four looping clips named as the smoke script's idle and run fields.
		anim.Library = new tk2dSpriteAnimation { clips = new[] { "L Idle", "L Run", "R Idle", "R Run" }.Select(n => new tk2dSpriteAnimationClip {
			name = n, frames = new tk2dSpriteAnimationFrame[4], wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop }).ToArray() };
		go.SetActive(true);
		Run(2);
		Assert.Null(left.CurrentClip);
		Assert.Null(right.CurrentClip);
		anim.Play("L Run");
		Run(1);
		Assert.True(right.IsPlaying("Door Dust L"));
		Assert.Null(left.CurrentClip);
		anim.Play("R Idle");
		Run(1);
		Assert.True(left.IsPlaying("Door Dust R"));
	}
}
