using UnityEngine;
using Xunit;

public class J39_GravityWindWavesTests : SceneTest {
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
		Run(1);
		Assert.Equal(-3, Physics.gravity.y);
		Run(49);
		Assert.Equal(-3, crate.rigidbody.velocity.y, 3);	// after 1 s
		GameObject normalizer = Zone("Gravity Normalizer", 3);
		Add<GravityNormalizerScript>(normalizer);
		normalizer.SetActive(true);
		Run(2);
		Assert.Equal(-3, Physics.gravity.y);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => m.transform.position.x > 2, 100));
		NoErrors();
		Assert.Equal(new Vector3(0, -0.92f, 0), Physics.gravity);
	}

	[Fact]
	public void TheFactoryBeltCarriesThePlayerAndTheConveyorOnlyWhileHeStandsOnItsPlatform () {
		Explore_Movement m = Rig.Player();
		GameObject belt = Zone("Factory Belt", 0, 2);
		Add<FactoryBeltMoverScr>(belt, b => b.MoveSpeed = 1.5f);
		belt.SetActive(true);
		Run(6);
		float x = m.transform.position.x;
		Run(10);
		Assert.Equal(x + 10 * 1.5f * Time.deltaTime, m.transform.position.x, 2);
		belt.SetActive(false);

		GameObject plat = Obj("Conveyor Platform", x: 6, y: 2.4f);
		Box(plat).size = new Vector3(4, 0.2f, 1);
		PlatformScript on = Add<PlatformScript>(plat);
		GameObject conveyor = Obj("Conveyor", x: 6, y: 3);
		conveyor.transform.parent = plat.transform;
		Box(conveyor, 1, trigger: true).size = new Vector3(4, 1, 1);
		Add<ConveyorBeltMoverScr>(conveyor, c => c.MoveSpeed = -1);
		plat.SetActive(true);
		conveyor.SetActive(true);
		Run(3);
		m.transform.position = new Vector3(6, 4, 0);
		Assert.True(EngineLoop.RunUntil(() => on.PlayerOnThis, 100));
		Run(5);
		x = m.transform.position.x;
		Run(10);
		NoErrors();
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
		Component splash = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>().WaterSplasherFab;
		Run(3);
		Assert.Equal(-5, water.transform.position.x);
		Assert.False(water.GetComponent<tk2dSpriteAnimator>().IsPlaying("Water Splash Enter"));
		m.transform.position = new Vector3(1, 1, 0);
		Run(2);
		NoErrors();
		Assert.Equal(1, water.transform.position.x);
		Assert.Equal("Water Splash Enter", water.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == splash.name + "(Clone)" && t.position == new Vector3(1, 1.5f, 0));
	}

	[Fact]
	public void AWaveRisesThenFallsAndGoesBackToItsPoolAndTheSpawnerRecyclesItselfAfterItsWaves () {
		Rig.Player();
		GameObject wave = Obj("Wave");
		Add<WavesScr>(wave, w => w.Speed = 0.25f);
		EngineLoop.MakeAsset(wave);
		GameObject spawner = Obj("Wall Waves Spawner", x: 3);
		Add<WallWavesSpawnerScr>(spawner, s => { s.WavesFab = wave.transform; s.MinWaves = s.MaxWaves = 2; s.MinWaitTime = s.MaxWaitTime = 0.1f; });
		spawner.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => Object.FindObjectOfType<WavesScr>() != null, 20));
		WavesScr first = Object.FindObjectOfType<WavesScr>();
		Assert.Equal(new Vector3(3, 0, 0), first.transform.position);
		Assert.True(first.transform.localScale.y < 1);
		Assert.True(EngineLoop.RunUntil(() => first.CurrState == WavesScr.Staters.Falling, 10));
		Assert.True(EngineLoop.RunUntil(() => !first.gameObject.activeSelf, 10));
		Run(5);
		NoErrors();
		Assert.True(spawner == null || !spawner.activeSelf);	// not from a pool: destroyed
		Assert.Same(first, ObjectPool.Spawn(wave.transform).GetComponent<WavesScr>());	// the wave waits in its pool
	}
}
