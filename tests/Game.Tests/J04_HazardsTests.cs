/*
 * Exercises the player's hazards: pits, spikes, rising salsa, projectiles, factory lasers and
 * turrets, a crusher, bats, lava, meat balls, a saw, scene bounds, continuous damage, vine spikes,
 * chandeliers and a timed scene damager. Hazard builds the common case: an object named after its
 * component, with a box collider and the component wired, filled and activated. Laser and Turret
 * build the factory pair, the laser as an asset that the pool and the turret clone. Tests then
 * hold keys, move the player or run frames, and check health, player state and hazard state; the
 * pooled cases also check that Spawn returns the same instance after it deactivates.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using States = Explore_Movement.Player_States;

public class J04_HazardsTests : SceneTest {
	static T Hazard<T> (float x, float y, float size, bool trigger, System.Action<T> wire = null) where T : Component {
		GameObject go = Obj(typeof(T).Name, x: x, y: y);
		Box(go, size, trigger);
		// Wiring and filling come before SetActive, so the values are in place when the object
		// comes alive; wire may be null.
		T c = Rig.Fill(Add(go, wire));
		go.SetActive(true);
		return c;
	}

	[Fact]
	public void APitTakesAnEleventhOfMaxHealthAndPutsThePlayerBackAtLastPos () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		// LastPos has z 7, yet the player must land at x -2 with z 0.
		Hazard<PitfallScript>(3, 1, 1, true, p => p.LastPos = new Vector3(-2, 1.5f, 7));
		Run(3);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		// The loss is MaxHealth / 11 in integer division; for a MaxHealth of 100 that is 9,
		// leaving 91.
		Assert.Equal(life.MaxHealth - life.MaxHealth / 11, life.CurrentHealth);
		Run(15);
		// Fifteen frames on, the player is face-planting at LastPos with his collider back on.
		Assert.Equal(States.FacePlanting, m.Over_State);
		Assert.Equal(-2, m.transform.position.x, 1);
		Assert.Equal(0, m.transform.position.z);
		Assert.True(m.collider.enabled);
	}

	[Fact]
	public void SpikesTakeDamageEveryTimerSecondsWhileThePlayerStaysOnThem () {
		PlayerHeatlhScript life = Rig.Player().GetComponent<PlayerHeatlhScript>();
		// At 0.02 s a frame, as the 150-frame, 3 s run further down states, a 0.5 s Timer is 25
		// frames: one hit within 2 frames, none more by frame 22, the second by frame 32 and the
		// third by frame 57.
		Hazard<SpikeTimedHazard>(0, 1, 1, true, s => { s.Damage = 3; s.Timer = 0.5f; });
		int full = life.MaxHealth;
		Run(2);
		Assert.Equal(full - 3, life.CurrentHealth);
		Run(20);
		Assert.Equal(full - 3, life.CurrentHealth);
		Run(10);
		Assert.Equal(full - 6, life.CurrentHealth);
		Run(25);
		Assert.Equal(full - 9, life.CurrentHealth);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void KillerSalsaRisesAndKillsOnlyOnceTheCameraCountdownRuns (bool countdown) {
		// The pref is written before the salsa exists; without it the salsa must end inactive with
		// the player unhurt, and with it the player must be dead and the salsa Stopped.
		if (countdown)
			PlayerPrefs.SetInt("CameraCountdownDone", 1);
		PlayerHeatlhScript life = Rig.Player().GetComponent<PlayerHeatlhScript>();
		// Rising is given as the start state, so the climb needs no trigger.
		KillerSalsaScr salsa = Hazard<KillerSalsaScr>(0, -4, 2, true, s => { s.RiseSpeed = 2; s.AfterKillTime = 0.2f; s.CurrState = KillerSalsaScr.Staters.Rising; });
		Run(100);
		Assert.Equal(countdown, salsa.gameObject.activeSelf);
		Assert.Equal(countdown ? 0 : life.MaxHealth, life.CurrentHealth);
		if (countdown)
			Assert.Equal(KillerSalsaScr.Staters.Stopped, salsa.CurrState);
	}

	[Fact]
	public void AProjectileHitsThePlayerOnceTossingHimAndIsGoneAfterItsLifeTime () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		// The shot starts at x 4, moving left at 5, with its own gravity-free Rigidbody.
		HorizontalProjectile shot = Hazard<HorizontalProjectile>(4, 1, 0.5f, true, h => {
			h.gameObject.AddComponent<Rigidbody>().useGravity = false;
			h.Directon = HorizontalProjectile.Directions.Left;
			h.Speed = 5;
			h.Damage = 4;
			h.LifeTime = 2;
		});
		// Hitted turns true on first contact; 30 frames later the toss is over, a single 4-point
		// hit has landed and the collider is off.
		Assert.True(EngineLoop.RunUntil(() => shot.Hitted, 100));
		Assert.Equal(States.Tossed, m.Over_State);
		Run(30);
		Assert.Equal(life.MaxHealth - 4, life.CurrentHealth);
		Assert.Equal(States.Exploring, m.Over_State);
		Assert.False(shot.collider.enabled);
		// After 60 more frames the 2 s LifeTime has passed and the object is destroyed, which
		// Unity's overloaded == reports as null.
		Run(60);
		Assert.True(shot == null);
	}

	[Fact]
	public void APooledProjectileRecycledJustAfterItsHitLetsThePlayerGoAndHitsAgainWhenSpawnedAgain () {
		Explore_Movement m = Rig.Player();
		m.FailSafeTime = 2;
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		GameObject go = Obj("Projectile");
		Box(go, 1, true);
		Add<Rigidbody>(go).useGravity = false;
		HorizontalProjectile fab = Rig.Fill(Add<HorizontalProjectile>(go, h => {
			h.Directon = HorizontalProjectile.Directions.Left;
			h.Speed = 5;
			h.Damage = 4;
			h.LifeTime = 0.3f;
		}));
		// As an asset the projectile is cloned by ObjectPool.Spawn, and its 0.3 s LifeTime sends
		// the clone back to the pool soon after it hits.
		EngineLoop.MakeAsset(go);
		HorizontalProjectile shot = ObjectPool.Spawn(fab, new Vector3(1.2f, 1, 0));
		Assert.True(EngineLoop.RunUntil(() => shot.Hitted, 10));
		Assert.Equal(States.Tossed, m.Over_State);
		// The toss must still end, within 30 frames, after the shot that caused it has gone
		// inactive.
		Assert.True(EngineLoop.RunUntil(() => !shot.gameObject.activeSelf, 20));
		Run(30);
		Assert.Equal(States.Exploring, m.Over_State);
		// The player steps to (0, 1) for ten frames; the respawn must return the same instance and
		// hit again, for 8 in total.
		m.transform.position = new Vector3(0, 1, 0);
		Run(10);
		Assert.Same(shot, ObjectPool.Spawn(fab, new Vector3(1.2f, 1, 0)));
		Assert.True(EngineLoop.RunUntil(() => shot.Hitted, 10));
		Assert.Equal(life.MaxHealth - 8, life.CurrentHealth);
	}

	[Fact]
	public void TouchingTheOutOfBoundsWallPutsThePlayerAtResetPos () {
		Explore_Movement m = Rig.Player();
		// A solid box at x 3: walking into it must teleport the player to exactly (-5, 2, 0), seen
		// as x dropping below 0.
		Hazard<OutOfBoundsRepositionerScr>(3, 1, 1, false, o => o.ResetPos = new Vector3(-5, 2, 0));
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => m.transform.position.x < 0, 100));
		NoErrors();
		Assert.Equal(new Vector3(-5, 2, 0), m.transform.position);
	}

	[Fact]
	public void AChandelierTouchedTwiceFallsAndWritesItsFallenPref () {
		Explore_Movement m = Rig.Player(21.7f, 21);
		// its Start puts the lamp where the falling scene has it, at (21.7, 22.8)
		FallingLampScript lamp = Hazard<FallingLampScript>(0, 0, 1, true, l => {
			l.FallenPref = "CastleLampFallen";
			l.RequiredTouches = 1;
			l.ShakeSpeed = 1;
			l.StandingDiff = 5;
			l.RestTime = 10;
		});
		Run(2);
		Assert.Equal(FallingLampScript.ChandelierStates.Standing, lamp.CurrState);
		// Each pass puts the player at y 22.5, 0.3 under the lamp at 22.8, for one frame and then
		// back at 21, making two separate touches.
		for (int touch = 0; touch < 2; touch++) {
			m.transform.position = new Vector3(21.7f, 22.5f, 0);
			Run(1);
			m.transform.position = new Vector3(21.7f, 21, 0);
			Run(1);
		}
		Assert.Equal(FallingLampScript.ChandelierStates.Falling, lamp.CurrState);
		// Falling must write 1 under the FallenPref key within 100 frames and swap NormalGlass for
		// FallenObjects.
		Assert.True(EngineLoop.RunUntil(() => PlayerPrefs.GetInt("CastleLampFallen") == 1, 100));
		NoErrors();
		Assert.True(lamp.FallenObjects.activeSelf && !lamp.NormalGlass.activeSelf);
	}

	[Fact]
	public void ACrusherWaitsPressesOnTheFloorRisesBackAndCrushesAPlayerUnderIt () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		GameObject go = Obj("Machacabola", x: 0, y: 4);
		Box(go, 2);
		Add<Rigidbody>(go).useGravity = false;
		// The crusher carries a PitfallScript too, and the asserts expect its MaxHealth / 11 hit
		// and its LastPos x of -5 when the player is crushed.
		Rig.Fill(Add<PitfallScript>(go, p => p.LastPos = new Vector3(-5, 1, 0)));
		MachacabolaScr crusher = Rig.Fill(Add<MachacabolaScr>(go, c => {
			// 0.3 s at the top, fall at 10, 0.3 s on the ground and rise at 5; the cycle is
			// followed state by state below.
			c.StartTime = 0.3f; c.FallingSpeed = 10; c.GroundTime = 0.3f; c.RisingSpeed = 5;
			c.RightDustPos = new Vector3(1, -1, 0); c.LeftDustPos = new Vector3(-1, -1, 0); }));
		go.SetActive(true);
		Run(5);
		Assert.Equal(MachacabolaScr.Staters.Waiting, crusher.CurrState);
		Assert.Equal(4, go.transform.position.y, 3);
		Assert.True(EngineLoop.RunUntil(() => crusher.CurrState == MachacabolaScr.Staters.Pressing, 20));
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 30));
		Assert.Equal(life.MaxHealth - life.MaxHealth / 11, life.CurrentHealth);
		Assert.True(EngineLoop.RunUntil(() => crusher.CurrState == MachacabolaScr.Staters.Grounded, 30));
		Assert.Equal(1, go.transform.position.y, 1);	// resting on the floor
		// The right dust is found by Unity's (Clone) suffix on its instantiated copy.
		Assert.NotNull(GameObject.Find(crusher.RightDust.name + "(Clone)"));
		Assert.True(EngineLoop.RunUntil(() => crusher.CurrState == MachacabolaScr.Staters.Rising, 20));
		Assert.Equal(-5, m.transform.position.x, 1);	// thrown back like a pit does
		Assert.True(EngineLoop.RunUntil(() => crusher.CurrState == MachacabolaScr.Staters.Waiting, 100));
		Assert.InRange(go.transform.position.y, 4, 4.2f);
		Assert.True(EngineLoop.RunUntil(() => crusher.CurrState == MachacabolaScr.Staters.Pressing, 20));	// and again
		NoErrors();
		// The second press finds the player away at x -5, so the loss stays at one hit.
		Assert.Equal(life.MaxHealth - life.MaxHealth / 11, life.CurrentHealth);
	}

	// the laser prefab (an asset) the factory's turrets shoot
	static FactoryLaserScr Laser (System.Action<FactoryLaserScr> wire) {
		GameObject go = Obj("Factory Laser");
		Add<Rigidbody>(go).useGravity = false;
		Box(go, 0.3f, true);
		Add<ParticleSystem>(go);
		Light glow = Add<Light>(go, l => l.intensity = 2);
		FactoryLaserScr laser = Rig.Fill(Add<FactoryLaserScr>(go, l => { l.Speed = 8; l.ReSizerSpeed = 1; l.DieTime = 3; }));
		// Defaults are set first and wire runs last, so a test can override any of them, as the
		// fade test does with ReSizerSpeed and IgnoredCollisions.
		laser.Lights = new[] { glow };
		laser.IgnoredCollisions = new bool[0];
		wire(laser);
		// The laser becomes an asset only after every field is set.
		EngineLoop.MakeAsset(go);
		return laser;
	}

	// a turret at (9, 2) whose barrel points left and down, its box x 5 to 11
	static FactoryTurrestScr Turret (FactoryLaserScr laser) {
		GameObject go = Obj("Factory Turret", x: 9, y: 2);
		FactoryTurrestScr turret = Rig.Fill(Add<FactoryTurrestScr>(go, t => { t.LaserFab = laser; t.StartTime = 0.2f; t.ShotsTime = 0.5f; }));
		// The spawn point is at (8, 1.5); the anchor's 6 by 4 box centred at (8, 1) also spans y
		// -1 to 3.
		turret.SpawnPointTrans.position = new Vector3(8, 1.5f, 0);
		turret.Anchor.position = new Vector3(8, 1, 0);
		turret.Anchor.gameObject.AddComponent<BoxCollider>().size = new Vector3(6, 4, 1);
		go.SetActive(true);
		return turret;
	}

	[Fact]
	public void AFactoryTurretFiresOnlyOnceThePlayerWalksIntoItsBoxAndItsLaserHurtsHim () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		FactoryTurrestScr turret = Turret(Laser(l => l.Damage = 4));
		// With the player outside the box, 30 frames pass with the turret Idle and no laser clone
		// in the scene.
		Run(30);
		Assert.Equal(FactoryTurrestScr.TurretStates.Idle, turret.CurrTurretState);
		Assert.Null(GameObject.Find("Factory Laser(Clone)"));
		Input.SetKey(KeyCode.RightArrow, true);
		// Holding right until the turret leaves Idle must leave the player at x 5 or more, inside
		// the box.
		Assert.True(EngineLoop.RunUntil(() => turret.CurrTurretState != FactoryTurrestScr.TurretStates.Idle, 200));
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.True(m.transform.position.x >= 5);
		// The laser's 4 damage must be the whole loss, with the turret still Firing.
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 100));
		NoErrors();
		Assert.Equal(FactoryTurrestScr.TurretStates.Firing, turret.CurrTurretState);
		Assert.Equal(life.MaxHealth - 4, life.CurrentHealth);
	}

	[Theory]
	[InlineData(HazardBattyScr.RandomBatty.NormalBatty)]
	[InlineData(HazardBattyScr.RandomBatty.RandomBatty)]
	public void AHazardBatWaitsForThePlayerUnderItsPathThenSwoopsAtHimToTheOtherSide (HazardBattyScr.RandomBatty type) {
		Explore_Movement m = Rig.Player(12, 1);
		HazardBattyScr bat = Hazard<HazardBattyScr>(-3, 3, 0.5f, true, b => b.BattyType = type);
		bat.Values[1].ParamValue = 6;	// its path: x -3 to 3
		bat.Values[3].ParamValue = 3;	// the player's height band around it
		bat.Values[4].ParamValue = 3;
		bat.Values[6].ParamValue = bat.Values[7].ParamValue = 0.2f;
		// The player starts at x 12, outside the -3 to 3 path, so the bat must stay Idle at its
		// start x of -3.
		Run(30);
		Assert.Equal(HazardBattyScr.Staters.Idle, bat.CurrState);
		Assert.Equal(-3, bat.transform.position.x);
		// Moving the player to x 0, under the path, must start the attack within 30 frames.
		m.transform.position = new Vector3(0, 1, 0);
		Assert.True(EngineLoop.RunUntil(() => bat.CurrState == HazardBattyScr.Staters.Attacking, 30));
		float low = 3;
		// low starts at the bat's height of 3 and keeps the lowest y seen until the bat reports
		// AtRight.
		Assert.True(EngineLoop.RunUntil(() => { low = Mathf.Min(low, bat.transform.position.y); return bat.AtPos == HazardBattyScr.Poosers.AtRight; }, 300));
		NoErrors();
		Assert.True(bat.transform.position.x >= 3);
		Assert.InRange(low, 1, 2.5f);	// dived down at the player's head on the way
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LavaBurnsAndTossesAnExploringPlayerOrDamagesALavaBoardingOne (bool boarding) {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		Run(2);
		// The state is set before the lava exists, so its first contact already sees LavaBoarding.
		if (boarding)
			m.Over_State = States.LavaBoarding;
		// BurnChance 100 lets the exploring case expect Burnt with no chance involved.
		Hazard<LavaboardingPitfallScr>(0, 0.5f, 1, true, l => { l.Damage = 5; l.DamageTime = 1; l.BurnChance = 100; });
		Run(1);
		Assert.Equal(boarding ? States.LavaBoardingDamage : States.Tossed, m.Over_State);
		Assert.True(life.CurrentHealth <= life.MaxHealth - 5);
		Component splash = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().SalsaSplasherFab;
		// The lava's box of size 1 at y 0.5 has its top at 0.5 + 0.5 = 1, the splash clone's
		// expected y.
		Assert.Equal(1, GameObject.Find(splash.name + "(Clone)").transform.position.y, 3);	// on the lava's top
		if (boarding)
			Assert.Equal(1, m.Values[18].ParamValue - m.Values[17].ParamValue, 3);
		else
			Assert.Equal(PlayerHeatlhScript.Statuses.Burnt, life.CurrStatus);
	}

	[Fact]
	public void MeatBallsFallLeftAndRightInTurnHurtThePlayerTheyHitAndGoBackToThePoolAfterTheirLifeTime () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		GameObject ball = Obj("Meat Ball");
		Add<Rigidbody>(ball);
		Box(ball, 0.4f);
		Add<PicaMeatBallScr>(ball, b => { b.Damage = 3; b.LifeTime = 1.8f; });
		// The ball becomes an asset with damage 3 and a 1.8 s life; both spawner waits are 1 s, so
		// the timing is fixed.
		EngineLoop.MakeAsset(ball);
		GameObject go = Obj("Meat Balls Spawner", x: 3, y: 3.5f);
		Add<MeatBallsSpawner>(go, s => { s.MeatBaulls = ball.transform; s.MinWaitTime = s.MaxWaitTime = 1; s.OffsetX = 3;
			s.SpawnType = MeatBallsSpawner.SpawnerTypes.LefterRighter; });
		go.SetActive(true);
		Run(1);
		// LefterRighter with OffsetX 3 around the spawner at x 3 puts the first ball at 3 + 3 = 6,
		// clear of the player, and the next at 3 - 3 = 0, on him; the first also gets z -0.093.
		PicaMeatBallScr first = Assert.Single(EngineLoop.Active<PicaMeatBallScr>());
		Assert.Equal(6, first.transform.position.x);
		Assert.Equal(-0.093f, first.transform.position.z);
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 100));	// the second one, at x 0
		NoErrors();
		Assert.Equal(life.MaxHealth - 3, life.CurrentHealth);
		Assert.Equal(States.Tossed, m.Over_State);
		// The ball that hit is no longer active, so only the first remains.
		Assert.Equal(new[] { first }, EngineLoop.Active<PicaMeatBallScr>());
		// After the first's 1.8 s life it leaves, and the next ball spawned must again be at x 6.
		Assert.True(EngineLoop.RunUntil(() => !first.gameObject.activeSelf, 30));
		Assert.True(EngineLoop.RunUntil(() => EngineLoop.Active<PicaMeatBallScr>().Any(), 30));
		NoErrors();
		Assert.Equal(6, Assert.Single(EngineLoop.Active<PicaMeatBallScr>()).transform.position.x);
	}

	[Fact]
	public void AFallingSceneSawPatrolsBetweenItsBoundsAndHurtsThePlayerOnlyOnce () {
		Explore_Movement m = Rig.Player(2.6f, 1);
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		GameObject.FindWithTag("Item Database").AddComponent<AudioSource>();
		// The player at x 2.6 stands just past MaxX 2, and the saw starts at x 0 moving right at
		// 3, so it reaches him on its first pass.
		FallingSceneHazardsScript saw = Hazard<FallingSceneHazardsScript>(0, 1, 1, false, h => {
			h.gameObject.AddComponent<Rigidbody>().useGravity = false;
			h.TypeOfSpike = FallingSceneHazardsScript.HazardTypes.SidewayMover;
			h.Moving = FallingSceneHazardsScript.MovingStates.Right;
			h.SingleUse = true; h.Damage = 4; h.Speed = 3; h.MinX = -2; h.MaxX = 2; });
		Assert.True(saw.audio.isPlaying && saw.audio.loop);
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 100));
		Assert.Equal(States.Tossed, m.Over_State);
		Assert.False(saw.collider.enabled);
		// 200 frames are 4 s, 12 units at speed 3, more than one 8-unit round trip, so both bounds
		// are reached; SingleUse keeps the loss at one 4-point hit.
		float min = 0, max = 0;
		for (int i = 0; i < 200; i++) {
			Run(1);
			min = Mathf.Min(min, saw.transform.position.x);
			max = Mathf.Max(max, saw.transform.position.x);
		}
		Assert.InRange(max, 2, 2.1f);
		Assert.InRange(min, -2.1f, -2);
		Assert.Equal(life.MaxHealth - 4, life.CurrentHealth);
		Assert.Equal(States.Exploring, m.Over_State);
	}

	[Fact]
	public void TheSceneBoundsReloadTheSceneThePlayerFellOutOf () {
		// Level and save setup come from the save/load tests; though NextScene names another
		// scene, the resetter must reload the one the player is in, logged twice as Falling Scene,
		// and disable itself.
		J05_SaveLoadTests.Level("Falling Scene");
		J05_SaveLoadTests.SavingPlayer();
		GameObject go = Obj("Scene Bounds", x: 4, y: 1);
		Box(go, 2, true);
		Rig.Fill(Add<BoxSceneSwitcher>(go, b => b.NextScene = "Castle Main HUB"));
		SceneBoundsResetterFabScr resetter = Add<SceneBoundsResetterFabScr>(go);
		go.SetActive(true);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count == 2, 300));
		NoErrors();
		Assert.Equal(new[] { "Falling Scene", "Falling Scene" }, Application.LoadedLevels);
		Assert.False(resetter.enabled);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void AContinuousHazardHurtsEveryWaitTimeWhileTouchedAndStopsWhenLeft (bool pushes) {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		// A solid box at x 0.8 touches the player on the first frame; 26 more frames, 0.54 s in
		// all, pass the 0.5 s wait for the second hit, and at x -5 no more come.
		Hazard<ContinousDamageHazard>(0.8f, 1, 1, false, c => { c.Damage = 2; c.WaitTime = 0.5f; c.Pushes = pushes; c.PushVect = new Vector2(1, 0.5f); });
		Run(1);
		Assert.Equal(life.MaxHealth - 2, life.CurrentHealth);
		// With Pushes set, the hit must toss the player; without it he keeps exploring.
		Assert.Equal(pushes ? States.Tossed : States.Exploring, m.Over_State);
		Run(26);
		Assert.Equal(life.MaxHealth - 4, life.CurrentHealth);
		m.transform.position = new Vector3(-5, 1, 0);
		Run(60);
		Assert.Equal(life.MaxHealth - 4, life.CurrentHealth);
	}

	[Fact]
	public void SteppingOffAndBackOnAContinuousHazardStillHurtsOnlyOnceEveryWaitTime () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		Hazard<ContinousDamageHazard>(0.8f, 1, 1, false, c => { c.Damage = 2; c.WaitTime = 0.5f; });
		Run(1);
		Assert.Equal(life.MaxHealth - 2, life.CurrentHealth);
		// Hits land on frame 1, again on the first frame back after 5 frames away, then once more
		// within the next 35 frames.
		m.transform.position = new Vector3(-5, 1, 0);
		Run(5);
		m.transform.position = new Vector3(0, 1, 0);
		Run(1);
		Assert.Equal(life.MaxHealth - 4, life.CurrentHealth);
		Run(35);
		Assert.Equal(life.MaxHealth - 6, life.CurrentHealth);
	}

	[Fact]
	public void VineSpikesHurtOnlyOnTheirSideAndLetAClimberThroughTheirBlock () {
		Explore_Movement m = Rig.Player(-5, 1);
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		GameObject vine = new GameObject("Vine");
		vine.transform.position = new Vector3(1, 1, 0);
		// The block sits far off at (30, 30), so it stands in nobody's way; only its enabled flag
		// is checked.
		BoxCollider block = Box(new GameObject("Spikes Block"));
		block.transform.position = new Vector3(30, 30, 0);
		GameObject go = Obj("Vine Spikes", x: 0, y: 1);
		// Parented under the vine at x 1, the spikes have the vine on their right.
		go.transform.parent = vine.transform;
		Box(go, 1, true);
		VineSpikesScript spikes = Rig.Fill(Add<VineSpikesScript>(go, s => s.BlockColl = block));
		// The asserts show slot 0's 2 as the loss per hit, with a second hit within 29 frames of
		// the first.
		spikes.Values[0].ParamValue = 2;
		spikes.Values[4].ParamValue = 0.5f;
		go.SetActive(true);
		Run(3);
		m.transform.position = new Vector3(-0.3f, 1, 0);
		Run(2);
		Assert.Equal(life.MaxHealth - 2, life.CurrentHealth);
		Run(27);
		Assert.Equal(life.MaxHealth - 4, life.CurrentHealth);
		Assert.True(block.enabled);
		m.transform.position = new Vector3(0.3f, 1, 0);	// past the spikes, on the vine's side
		Run(30);
		Assert.Equal(life.MaxHealth - 4, life.CurrentHealth);
		// Climbing on the left side must switch the block off and bring another 2-point hit within
		// one frame.
		m.Over_State = States.Climbing;
		m.ClimbSide = Explore_Movement.ClimbingSides.Left;
		Run(1);
		Assert.False(block.enabled);
		Assert.Equal(life.MaxHealth - 6, life.CurrentHealth);
	}

	[Fact]
	public void TheSceneDamagerTakesOneHpEveryNineSecondsOnlyWhileThePlayerExplores () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		// Despite Damage 5 and WaitTime 1, the expected loss is one point after nine seconds: 445
		// frames, 8.9 s, show none, 455 frames, 9.1 s, show one, and 450 frames while Paused bring
		// nothing.
		Add<CharacterSceneDamager>(Obj("Scene Damager"), d => { d.Damage = 5; d.WaitTime = 1; }).gameObject.SetActive(true);
		Run(445);
		Assert.Equal(life.MaxHealth, life.CurrentHealth);
		Run(10);
		Assert.Equal(life.MaxHealth - 1, life.CurrentHealth);
		m.Over_State = States.Paused;
		Run(450);
		Assert.Equal(life.MaxHealth - 1, life.CurrentHealth);
	}

	[Fact]
	public void AFactoryLaserPassesItsIgnoredWallsStopsAtTheNextFadesAndGoesBackToThePool () {
		// The laser moves right with one ignored-collision slot; it must pass the wall at x 3,
		// marking that slot, and stop at the one at x 6, between x 5 and 6.5.
		FactoryLaserScr fab = Laser(l => { l.MoveVect = Vector3.right; l.ReSizerSpeed = 0.25f; l.ImpactDrag = 5; l.IgnoredCollisions = new bool[1]; });
		foreach (float x in new[] { 3f, 6f })
			Box(Obj("Wall", x: x, y: 1)).gameObject.SetActive(true);
		FactoryLaserScr laser = ObjectPool.Spawn(fab, new Vector3(0, 1, 0));
		// Faded means particles playing and the light at 0; within 110 more frames the laser
		// deactivates and the pool returns the same instance.
		Assert.True(EngineLoop.RunUntil(() => laser.CurrState == FactoryLaserScr.LaserStates.Faded, 100));
		NoErrors();
		Assert.True(laser.IgnoredCollisions[0]);
		Assert.InRange(laser.transform.position.x, 5, 6.5f);
		Assert.True(laser.particleSystem.isPlaying);
		Assert.Equal(0, laser.Lights[0].intensity);
		Assert.True(EngineLoop.RunUntil(() => !laser.gameObject.activeSelf, 110));
		Assert.Same(laser, ObjectPool.Spawn(fab, new Vector3(0, 1, 0)));
	}

	[Fact]
	public void ATurretKeepsHittingThePlayerWithTheLasersItsPoolGivesBack () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		// Damage 1 makes the health loss a hit count; a 0.5 s ShotsTime allows about six hits in 3
		// s, hence the 5 to 7 range.
		Turret(Laser(l => l.Damage = 1));
		Run(2);	// its box's collider is gone
		m.transform.position = new Vector3(7, 1, 0);
		Run(150);	// 3 s: the first lasers hit, faded and went back to the pool
		Assert.InRange(life.MaxHealth - life.CurrentHealth, 5, 7);
		int before = life.CurrentHealth;
		Run(150);
		NoErrors();
		Assert.InRange(before - life.CurrentHealth, 5, 7);	// one hit every ShotsTime
	}
	[Fact]
	public void AFallingChandelierShakesWhenThePlayerTouchesItThenFallsAndIsGoneBelowItsDisappearY () {
		Rig.Player();
		// A solid box at (3, 1.5), with a flat shake curve at 1 and offset 0.1, so a shaking lamp
		// sits at 1.5 + 0.1 = 1.6; gravity stays off until the fall.
		FallingChandellierScr lamp = Hazard<FallingChandellierScr>(3, 1.5f, 1, false, c => {
			c.gameObject.AddComponent<Rigidbody>().useGravity = false;
			c.ShakeOffset = 0.1f;
			c.ShakeCurveX = c.ShakeCurveY = AnimationCurve.Linear(0, 1, 1, 1);
			c.ShakeTime = 0.5f;
			c.DisappearY = 1;
		});
		Run(3);
		Assert.Equal(FallingChandellierScr.Staters.Idle, lamp.CurrState);
		Assert.Equal(1.5f, lamp.transform.position.y, 3);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => lamp.CurrState == FallingChandellierScr.Staters.Shaking, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		Run(2);
		Assert.Equal(1.6f, lamp.transform.position.y, 3);
		Assert.True(EngineLoop.RunUntil(() => lamp.CurrState == FallingChandellierScr.Staters.Falling, 40));
		Assert.True(lamp.rigidbody.useGravity);
		// The lamp must deactivate once it falls below DisappearY 1, checked through its final y.
		Assert.True(EngineLoop.RunUntil(() => !lamp.gameObject.activeSelf, 200));
		NoErrors();
		Assert.True(lamp.transform.position.y < 1);
	}
}
