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
}
