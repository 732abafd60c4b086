using UnityEngine;
using Xunit;
using States = Explore_Movement.Player_States;

public class J04_HazardsTests : SceneTest {
	static T Hazard<T> (float x, float y, float size, bool trigger, System.Action<T> wire = null) where T : Component {
		GameObject go = Obj(typeof(T).Name, x: x, y: y);
		Box(go, size, trigger);
		T c = Rig.Fill(Add(go, wire));
		go.SetActive(true);
		return c;
	}

	[Fact]
	public void APitTakesAnEleventhOfMaxHealthAndPutsThePlayerBackAtLastPos () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		Hazard<PitfallScript>(3, 1, 1, true, p => p.LastPos = new Vector3(-2, 1.5f, 7));
		Run(3);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.Equal(life.MaxHealth - life.MaxHealth / 11, life.CurrentHealth);
		Run(15);
		Assert.Equal(States.FacePlanting, m.Over_State);
		Assert.Equal(-2, m.transform.position.x, 1);
		Assert.Equal(0, m.transform.position.z);
		Assert.True(m.collider.enabled);
	}

	[Fact]
	public void SpikesTakeDamageEveryTimerSecondsWhileThePlayerStaysOnThem () {
		PlayerHeatlhScript life = Rig.Player().GetComponent<PlayerHeatlhScript>();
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
		if (countdown)
			PlayerPrefs.SetInt("CameraCountdownDone", 1);
		PlayerHeatlhScript life = Rig.Player().GetComponent<PlayerHeatlhScript>();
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
		HorizontalProjectile shot = Hazard<HorizontalProjectile>(4, 1, 0.5f, true, h => {
			h.gameObject.AddComponent<Rigidbody>().useGravity = false;
			h.Directon = HorizontalProjectile.Directions.Left;
			h.Speed = 5;
			h.Damage = 4;
			h.LifeTime = 2;
		});
		Assert.True(EngineLoop.RunUntil(() => shot.Hitted, 100));
		Assert.Equal(States.Tossed, m.Over_State);
		Run(30);
		Assert.Equal(life.MaxHealth - 4, life.CurrentHealth);
		Assert.Equal(States.Exploring, m.Over_State);
		Assert.False(shot.collider.enabled);
		Run(60);
		Assert.True(shot == null);
	}

	[Fact]
	public void TouchingTheOutOfBoundsWallPutsThePlayerAtResetPos () {
		Explore_Movement m = Rig.Player();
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
		for (int touch = 0; touch < 2; touch++) {
			m.transform.position = new Vector3(21.7f, 22.5f, 0);
			Run(1);
			m.transform.position = new Vector3(21.7f, 21, 0);
			Run(1);
		}
		Assert.Equal(FallingLampScript.ChandelierStates.Falling, lamp.CurrState);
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
		Rig.Fill(Add<PitfallScript>(go, p => p.LastPos = new Vector3(-5, 1, 0)));
		MachacabolaScr crusher = Rig.Fill(Add<MachacabolaScr>(go, c => {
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
		Assert.NotNull(GameObject.Find(crusher.RightDust.name + "(Clone)"));
		Assert.True(EngineLoop.RunUntil(() => crusher.CurrState == MachacabolaScr.Staters.Rising, 20));
		Assert.Equal(-5, m.transform.position.x, 1);	// thrown back like a pit does
		Assert.True(EngineLoop.RunUntil(() => crusher.CurrState == MachacabolaScr.Staters.Waiting, 100));
		Assert.InRange(go.transform.position.y, 4, 4.2f);
		Assert.True(EngineLoop.RunUntil(() => crusher.CurrState == MachacabolaScr.Staters.Pressing, 20));	// and again
		NoErrors();
		Assert.Equal(life.MaxHealth - life.MaxHealth / 11, life.CurrentHealth);
	}

	[Fact]
	public void AFactoryTurretFiresOnlyOnceThePlayerWalksIntoItsBoxAndItsLaserHurtsHim () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		GameObject laserGo = Obj("Factory Laser");
		Add<Rigidbody>(laserGo).useGravity = false;
		Box(laserGo, 0.3f, true);
		Add<ParticleSystem>(laserGo);
		Light glow = Add<Light>(laserGo);
		FactoryLaserScr laser = Rig.Fill(Add<FactoryLaserScr>(laserGo, l => { l.Damage = 4; l.Speed = 8; l.ReSizerSpeed = 1; l.DieTime = 3; }));
		laser.Lights = new[] { glow };
		EngineLoop.MakeAsset(laserGo);
		GameObject go = Obj("Factory Turret", x: 9, y: 2);
		FactoryTurrestScr turret = Rig.Fill(Add<FactoryTurrestScr>(go, t => { t.LaserFab = laser; t.StartTime = 0.2f; t.ShotsTime = 0.5f; }));
		turret.SpawnPointTrans.position = new Vector3(8, 1.5f, 0);	// its barrel points left and down
		turret.Anchor.position = new Vector3(8, 1, 0);
		turret.Anchor.gameObject.AddComponent<BoxCollider>().size = new Vector3(6, 4, 1);	// its box: x 5 to 11
		go.SetActive(true);
		Run(30);
		Assert.Equal(FactoryTurrestScr.TurretStates.Idle, turret.CurrTurretState);
		Assert.Null(GameObject.Find("Factory Laser(Clone)"));
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => turret.CurrTurretState != FactoryTurrestScr.TurretStates.Idle, 200));
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.True(m.transform.position.x >= 5);
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 100));
		NoErrors();
		Assert.Equal(FactoryTurrestScr.TurretStates.Firing, turret.CurrTurretState);
		Assert.Equal(life.MaxHealth - 4, life.CurrentHealth);
	}
}
