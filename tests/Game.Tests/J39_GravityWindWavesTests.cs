/*
 * Scene tests for the level's physics and ambience scripts: gravity set and reset, belts and
 * conveyors that carry the player, the water surface and its splash, rising waves and their
 * spawners, drag, inverse gravity, wind, and the hood zone that pushes a glide down. Each test
 * builds its objects with the SceneTest helpers and adds the script under test. It then steps the
 * engine loop a fixed number of frames, or until a condition holds, and checks positions,
 * velocities, clips and sounds. Where a result depends on frame time, the expected value is
 * written in terms of Time.deltaTime or Time.fixedDeltaTime.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class J39_GravityWindWavesTests : SceneTest {
	/// <summary>
	/// Builds a named object at height 1.5 with a trigger box of the given size; callers add their
	/// script and only then SetActive it.
	/// </summary>
	static GameObject Zone (string name, float x, float size = 1) {
		GameObject z = Obj(name, x: x, y: 1.5f);
		Box(z, size, trigger: true);
		return z;
	}

	[Fact]
	public void TheLevelsGravityPullsLooseBodiesAndTheNormalizerZoneSetsItBackWhenThePlayerEnters () {
		Explore_Movement m = Rig.Player();
		GameObject level = Obj("Gravity");
		Add<GravityFallScript>(level, g => g.GravityPull = 3);
		level.SetActive(true);
		GameObject crate = Obj("Crate", x: -20, y: 50);
		Add<Rigidbody>(crate);
		crate.SetActive(true);
		// One frame lets the gravity script apply its pull, so GravityPull 3 already reads as a
		// gravity y of -3.
		Run(1);
		Assert.Equal(-3, Physics.gravity.y);
		// These 49 frames plus the first make the 50 frames that the comment below counts as one
		// second, so the crate's vertical speed is -3 × 1.
		Run(49);
		Assert.Equal(-3, crate.rigidbody.velocity.y, 3);	// after 1 s
		GameObject normalizer = Zone("Gravity Normalizer", 3);
		Add<GravityNormalizerScript>(normalizer);
		normalizer.SetActive(true);
		// The normalizer at x = 3 does nothing until the player enters, so gravity stays at the
		// level's -3.
		Run(2);
		Assert.Equal(-3, Physics.gravity.y);
		Input.SetKey(KeyCode.RightArrow, true);
		// Holding right walks the player past x = 2, into the zone's box, which is 1 wide and
		// centred at x = 3.
		Assert.True(EngineLoop.RunUntil(() => m.transform.position.x > 2, 100));
		NoErrors();
		// On entry the zone sets gravity to exactly (0, -0.92, 0), not back to the pull that was
		// in force before.
		Assert.Equal(new Vector3(0, -0.92f, 0), Physics.gravity);
	}

	[Fact]
	public void TheFactoryBeltCarriesThePlayerAndTheConveyorOnlyWhileHeStandsOnItsPlatform () {
		Explore_Movement m = Rig.Player();
		GameObject belt = Zone("Factory Belt", 0, 2);
		Add<FactoryBeltMoverScr>(belt, b => b.MoveSpeed = 1.5f);
		belt.SetActive(true);
		// Six frames let the player settle inside the belt's 2-wide trigger before the reference x
		// is read.
		Run(6);
		float x = m.transform.position.x;
		Run(10);
		// Expected drift is 10 frames × MoveSpeed 1.5 × deltaTime; for example, 0.02 s frames give
		// 0.3.
		Assert.Equal(x + 10 * 1.5f * Time.deltaTime, m.transform.position.x, 2);
		// The belt is switched off so that it no longer pushes during the conveyor half of the
		// test.
		belt.SetActive(false);

		GameObject plat = Obj("Conveyor Platform", x: 6, y: 2.4f);
		Box(plat).size = new Vector3(4, 0.2f, 1);
		PlatformScript on = Add<PlatformScript>(plat);
		GameObject conveyor = Obj("Conveyor", x: 6, y: 3);
		// The conveyor is parented to the platform and sits above it as a 4×1 trigger, while the
		// PlatformScript on the parent reports PlayerOnThis.
		conveyor.transform.parent = plat.transform;
		Box(conveyor, 1, trigger: true).size = new Vector3(4, 1, 1);
		Add<ConveyorBeltMoverScr>(conveyor, c => c.MoveSpeed = -1);
		plat.SetActive(true);
		conveyor.SetActive(true);
		Run(3);
		// The player is dropped above the platform, and the wait holds until he has landed on it.
		m.transform.position = new Vector3(6, 4, 0);
		Assert.True(EngineLoop.RunUntil(() => on.PlayerOnThis, 100));
		Run(5);
		x = m.transform.position.x;
		Run(10);
		NoErrors();
		// MoveSpeed -1 moves him left by one deltaTime per frame, so 10 frames give x -
		// 10·deltaTime.
		Assert.Equal(x - 10 * Time.deltaTime, m.transform.position.x, 2);
	}

	[Fact]
	public void TheWaterSurfaceFollowsThePlayerAndSplashesWithAPooledSplashWhenHeJumpsIn () {
		Explore_Movement m = Rig.Player(x: -8);
		GameObject water = Obj("Water Splash", y: 2.5f);
		Box(water, 2, trigger: true);
		Add<tk2dSprite>(water);
		Add<tk2dSpriteAnimator>(water);
		Add<AudioSource>(water);
		Add<WaterSplashScript>(water, w => { w.MinHorizontalClamp = -5; w.MaxHorizontalClamp = 5; w.SplashSound = Resources.Load<AudioClip>("Splash"); });
		water.SetActive(true);
		// The splash prefab is taken from the spawner on the Item Database object; the name of its
		// clone is checked at the end.
		Component splash = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().WaterSplasherFab;
		Run(3);
		// The surface follows the player's x clamped to [-5, 5], so the player's x = -8 gives -5,
		// and no enter clip has started yet.
		Assert.Equal(-5, water.transform.position.x);
		Assert.False(water.GetComponent<tk2dSpriteAnimator>().IsPlaying("Water Splash Enter"));
		// Moving him to x = 1 puts him inside the clamps and into the water's trigger, which
		// starts the enter clip and spawns one splash.
		m.transform.position = new Vector3(1, 1, 0);
		Run(2);
		NoErrors();
		Assert.Equal(1, water.transform.position.x);
		Assert.Equal("Water Splash Enter", water.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		// The splash clone is found by name and must stand at (1, 1.5, 0), at the player's x.
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == splash.name + "(Clone)" && t.position == new Vector3(1, 1.5f, 0));
	}

	[Fact]
	public void AWaveRisesThenFallsAndGoesBackToItsPoolAndTheSpawnerRecyclesItselfAfterItsWaves () {
		Rig.Player();
		GameObject wave = Obj("Wave");
		Add<WavesScr>(wave, w => w.Speed = 0.25f);
		// The wave becomes an asset that is handed to the spawner as WavesFab, so the spawner
		// spawns copies of it from the pool.
		EngineLoop.MakeAsset(wave);
		GameObject spawner = Obj("Wall Waves Spawner", x: 3);
		// Equal minimum and maximum values fix the count at two waves and the wait at 0.1 s.
		Add<WallWavesSpawnerScr>(spawner, s => { s.WavesFab = wave.transform; s.MinWaves = s.MaxWaves = 2; s.MinWaitTime = s.MaxWaitTime = 0.1f; });
		spawner.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<WavesScr>() != null, 20));
		WavesScr first = Object.FindObjectOfType<WavesScr>();
		// The first wave appears at the spawner's x = 3 and begins flattened (y scale below 1) as
		// it rises.
		Assert.Equal(new Vector3(3, 0, 0), first.transform.position);
		Assert.True(first.transform.localScale.y < 1);
		Assert.True(EngineLoop.RunUntil(() => first.CurrState == WavesScr.Staters.Falling, 10));
		// After falling, the wave deactivates itself instead of being destroyed.
		Assert.True(EngineLoop.RunUntil(() => !first.gameObject.activeSelf, 10));
		Run(5);
		NoErrors();
		Assert.True(spawner == null || !spawner.activeSelf);	// not from a pool: destroyed
		Assert.Same(first, ObjectPool.Spawn(wave.transform).GetComponent<WavesScr>());	// the wave waits in its pool
	}

	[Fact]
	public void WaterDragSlowsBodiesAlwaysOrOnlyOnGroundAndTheInverseGravityBlockFallsUpward () {
		Rig.Floor(y: 0);
		// Each tuple is (apply type, height): AllTimes in the air, Grounded in the air, and
		// Grounded at 0.5 resting on the floor at y = 0.
		Rigidbody[] bodies = new[] { (LerpSpeedToZeroScr.Typers.AllTimes, 10f), (LerpSpeedToZeroScr.Typers.Grounded, 10f), (LerpSpeedToZeroScr.Typers.Grounded, 0.5f) }
			.Select(t => {
				GameObject b = Obj("Drag Body " + t, y: t.Item2);
				Box(b);
				// Gravity is off on every drag body, so each keeps its height and only the drag
				// script changes its speed.
				Rigidbody r = Add<Rigidbody>(b, body => body.useGravity = false);
				Add<LerpSpeedToZeroScr>(b, l => { l.LerpSpeed = 0.5f; l.ApplyType = t.Item1; });
				b.SetActive(true);
				r.velocity = new Vector3(4, 0, 0);
				return r;
			}).ToArray();
		GameObject block = Obj("Inverse Block", x: 20, y: 20);
		Add<Rigidbody>(block, r => r.useGravity = false).velocity = new Vector3(0, 1, 0);
		Add<InverseGravityScr>(block);
		block.SetActive(true);
		Run(4);
		// LerpSpeed 0.5 halves the speed in each of the 4 frames: 4 × 0.5⁴ = 0.25.
		Assert.Equal(4 * Mathf.Pow(0.5f, 4), bodies[0].velocity.x, 4);
		Assert.Equal(4, bodies[1].velocity.x);	// in the air
		Assert.Equal(4 * Mathf.Pow(0.5f, 4), bodies[2].velocity.x, 4);	// its bottom on the floor
		// The block starts at 1 upward and gains -g·dt each frame; for example, g = -9.81 and dt =
		// 0.02 give 1 + 0.785 ≈ 1.785.
		Assert.Equal(1 - 4 * Physics.gravity.y * Time.fixedDeltaTime, block.rigidbody.velocity.y, 4);	// gravity pulls it up
		Assert.True(block.transform.position.y > 20.03f);
	}

	[Fact]
	public void TheWindBlowsAgainAtARandomSpotEachTimeItsAnimationEnds () {
		GameObject wind = Obj("Wind");
		Add<tk2dSprite>(wind);
		Add<tk2dSpriteAnimator>(wind);
		AudioSource au = Add<AudioSource>(wind);
		Vector3[] spots = { new Vector3(5, 5, 0), new Vector3(-5, 3, 0) };
		Add<WindRandomScript>(wind, w => { w.Vectors = spots; w.TimeTillNext = 0.5f; w.WindSound = Resources.Load<AudioClip>("Wind Blow"); });
		wind.SetActive(true);
		// In the first two frames the wind blows once: one shot and the Wind clip.
		Run(2);
		Assert.Single(au.OneShots);
		Assert.Equal("Wind", wind.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Run(20);
		Assert.Single(au.OneShots);	// waits
		// Two more blows follow after the waits, and the object ends on one of the two given
		// spots.
		Assert.True(EngineLoop.RunUntil(() => au.OneShots.Count == 3, 100));
		NoErrors();
		Assert.Contains(wind.transform.position, spots);
		Assert.All(au.OneShots, c => Assert.Equal("Wind Blow", c.name));
	}

	[Fact]
	public void TheWindzoneShiftsItsSpeedToARandomTargetAndSoundsTheGust () {
		// The gust sounds are played on this separate object, whose AudioSource records the
		// one-shots.
		GameObject secondary = Obj("Secondary Au Source");
		AudioSource au = Add<AudioSource>(secondary);
		secondary.SetActive(true);
		GameObject zone = Obj("Windzone");
		WindzoneController w = Add<WindzoneController>(zone, c => {
			// Equal bounds pin the target speed at 4, the shift rate at 10 and the wait at 0.5 s.
			c.MinSpeed = c.MaxSpeed = 4; c.MinShifter = c.MaxShifter = 10; c.MinTime = c.MaxTime = 0.5f;
			c.UppingWindSound = Resources.Load<AudioClip>("Wind Up"); c.LowingWindSound = Resources.Load<AudioClip>("Wind Down");
		});
		zone.SetActive(true);
		// Starting from 0, five frames at 0.4 each give the 2 checked below.
		Run(5);
		Assert.Equal(2, w.WindMain, 3);	// 0.4 a frame
		Run(30);
		NoErrors();
		// After 35 frames the speed has reached 4 and stays within 0.4 of it.
		Assert.InRange(w.WindMain, 3.6f, 4.4f);
		Assert.Equal(new[] { "Wind Up", "Wind Up" }, au.OneShots.Select(c => c.name));	// at start and again after 0.5 s: not lower
	}

	[Fact]
	public void TheWavesSpawnerKeepsAtMostMaxWavesAroundThePlayer () {
		Rig.Player(x: 10);
		// The wave is tagged ForestLeaves, so the spawned copies can be counted by that tag.
		GameObject wave = Obj("Leaf Wave", "ForestLeaves");
		EngineLoop.MakeAsset(wave);
		GameObject sp = Obj("Waves Spawner", y: 0);
		// z = 2 is set directly on the spawner, and every wave must keep it.
		sp.transform.position = new Vector3(0, 0, 2);
		// OffsetX 2 around the player at x = 10 gives the x range 8 to 12, and MinY and MaxY give
		// the y range 1 to 4.
		Add<WavesSpawnerScr>(sp, s => { s.WavesFabs = new Component[] { wave.transform }; s.MaxWaves = 3; s.MinY = 1; s.MaxY = 4; s.OffsetX = 2; s.HoldTime = 0.1f; });
		sp.SetActive(true);
		// Even after 60 frames of HoldTime 0.1 the count must stay at MaxWaves.
		Run(60);
		NoErrors();
		GameObject[] waves = GameObject.FindGameObjectsWithTag("ForestLeaves");
		Assert.Equal(3, waves.Length);
		Assert.All(waves, w => {
			Assert.InRange(w.transform.position.x, 8, 12);
			Assert.InRange(w.transform.position.y, 1, 4);
			Assert.Equal(2, w.transform.position.z);
		});
	}

	[Fact]
	public void ThePlayerHittingTheWaveWallRaisesOneWaveSpawnerPerHit () {
		Explore_Movement m = Rig.Player();
		GameObject spawner = Obj("Wall Waves Spawner");
		EngineLoop.MakeAsset(spawner);
		GameObject wall = Obj("Wave Wall", y: 1);
		Box(wall).size = new Vector3(1, 4, 1);
		Add<WavesWallerScr>(wall, w => w.WavesSpawner = spawner.transform);
		wall.SetActive(true);
		// Counts only active clones of the spawner, so pooled or disabled ones are left out.
		System.Func<int> spawned = () => Object.FindObjectsOfType<Transform>().Count(t => t.name == "Wall Waves Spawner(Clone)" && t.gameObject.activeSelf);
		Run(10);
		// The player placed by the Rig already touches the wall's box, which gives the first
		// spawner.
		Assert.Equal(1, spawned());
		Transform first = Object.FindObjectsOfType<Transform>().First(t => t.name == "Wall Waves Spawner(Clone)");
		// The spawner is tipped 90° about x and turned to the player's yaw plus 90°.
		Assert.Equal(Quaternion.Euler(90, m.transform.rotation.eulerAngles.y + 90, 0), first.rotation);
		// Walking away to x = 6 and back makes a second contact, and so a second spawner.
		m.transform.position = new Vector3(6, 1, 0);
		Run(3);
		m.transform.position = new Vector3(0, 1, 0);
		Run(3);
		NoErrors();
		Assert.Equal(2, spawned());
	}

	// jumps, lets go, then holds the jump key while falling: the glide; the player's height after 15 frames of it
	static float GlideIn (float downerSpeed) {
		Explore_Movement m = Rig.Player();
		m.Animatrix.Library = new tk2dSpriteAnimation { clips = new[] { 86, 87 }.Select(i => new tk2dSpriteAnimationClip {	// the glide loops
			name = m.Anims[i].Text, frames = new[] { new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame() } }).ToArray() };
		// The 40-wide hood zone covers the whole jump, so the glide happens inside it.
		GameObject hood = Zone("Hoody Downer", 0, 40);
		Add<HoodyDownerScr>(hood, h => h.DownerSpeed = downerSpeed);
		hood.SetActive(true);
		Run(5);
		// Space is pressed for 5 frames to jump and then released; holding it again once Falling
		// is what starts the glide.
		Press(KeyCode.Space, 5);
		Assert.True(EngineLoop.RunUntil(() => m.Falling, 100));
		Input.SetKey(KeyCode.Space, true);
		Run(3);
		// The glide plays the clip of either m.Anims[86] or m.Anims[87].
		Assert.True(m.Animatrix.IsPlaying(m.Anims[86].Text) || m.Animatrix.IsPlaying(m.Anims[87].Text));
		float y = m.transform.position.y;
		Run(15);
		// A positive result is how far the player sank during the 15 frames.
		return y - m.transform.position.y;
	}

	[Fact]
	public void TheHoodyZonePushesTheGlidingPlayerDown () {
		// The glide with DownerSpeed 0 is the baseline; Reset clears the scene so that the second
		// run starts fresh.
		float free = GlideIn(0);
		EngineLoop.Reset();
		// With DownerSpeed 0.1 he must sink more than 0.1 further than in the baseline.
		Assert.True(GlideIn(0.1f) > free + 0.1f);
	}
}
