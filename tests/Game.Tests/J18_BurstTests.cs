using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Battle = Explore_Movement.PlayerBattleStates;

public class J18_BurstTests : SceneTest {
	// a fight-ready player (J16 Fighter) allowed to burst (pref "CanUseBurst") with the burst prompt's sprite, 100 burst energy at most, a hit on the enemy
	// worth 12.5 times its share of the enemy's HP; the burst meter (an Image with BurstMeterFillerScr) and the burst start
	// prefab (PlayerBurstFlashFabScr slowing time to 0.25 for 0.3 s), wired as the scene holds them
	static Explore_Movement BurstFighter (out Image meter) {
		PlayerPrefs.SetInt("CanUseBurst", 1);
		Explore_Movement m = J16_FieldCombatTests.Fighter();
		m.MaxBurstEnergy = 100;
		m.BurstInputObjt.AddComponent<tk2dSprite>();
		m.Values[46].ParamValue = 0.3f;
		PlayerBurstEnergyManagerScr energy = m.GetComponent<PlayerBurstEnergyManagerScr>();
		energy.BurstAddingSpeed = 5;
		energy.DamageOnEnemyMult = 12.5f;
		GameObject bar = energy.MeterObjt;
		bar.SetActive(false);
		meter = bar.AddComponent<Image>();
		typeof(BurstMeterFillerScr).GetField("Explorer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Rig.Fill(bar.AddComponent<BurstMeterFillerScr>()), m);
		bar.SetActive(true);
		GameObject fab = new GameObject("Burst Start");
		fab.SetActive(false);
		PlayerBurstFlashFabScr flash = Rig.Fill(fab.AddComponent<PlayerBurstFlashFabScr>());
		flash.SlowTimeMeasure = 0.25f;
		flash.SlowDownTime = 0.3f;
		m.BurstStartFab = EngineLoop.MakeAsset(fab).transform;
		return m;
	}

	[Fact]
	public void HitsFillTheMeterThenQAndEBurstSlowingTimeAndStunningTheEnemy () {
		Image meter;
		Explore_Movement m = BurstFighter(out meter);
		EnemyHealthPointsScript en = J16_FieldCombatTests.Enemy(3, 50);
		en.StunTimes = new[] { 2f, 2f };
		J16_FieldCombatTests.Engage(en);
		Run(20);
		Assert.Equal(0, meter.fillAmount);
		J16_FieldCombatTests.Strike(m, en);
		Run(5);
		Assert.InRange(m.CurrBurstEnergy, 5, 95);
		Assert.Equal(m.CurrBurstEnergy / 100, meter.fillAmount, 3);
		Assert.True(EngineLoop.RunUntil(() => m.CurrBurstEnergy >= 100, 30));
		Assert.True(EngineLoop.RunUntil(() => m.Fight_States == Explore_Movement.Fighting_States.Selecting, 60));
		Run(2);
		Assert.Equal(1, meter.fillAmount);
		Assert.True(m.BurstInputObjt.activeSelf);
		Input.SetKey(KeyCode.Q, true);
		Input.SetKey(KeyCode.E, true);
		Run(1);
		Input.SetKey(KeyCode.Q, false);
		Input.SetKey(KeyCode.E, false);
		Run(1);
		Assert.Equal(Battle.Bursting, m.CurrBattleState);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Stunned, en.CurrCombatState);
		Assert.Equal(0.25f, Time.timeScale);
		Assert.True(EngineLoop.RunUntil(() => Time.timeScale == 1, 100));
		NoErrors();
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Stunned, en.CurrCombatState);
	}

	[Fact]
	public void BlowsTakenFillTheMeterButQAndEWithoutFullStaminaDoNotBurst () {
		Image meter;
		Explore_Movement m = BurstFighter(out meter);
		m.GetComponent<PlayerBurstEnergyManagerScr>().DamageOnEnemyMult = 0;
		EnemyHealthPointsScript en = J16_FieldCombatTests.Enemy(3, 50);
		J16_FieldCombatTests.Engage(en);
		J16_FieldCombatTests.Strike(m, en);
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 150));
		Run(10);
		Assert.Equal(100f * (life.MaxHealth - life.CurrentHealth) / life.MaxHealth, m.CurrBurstEnergy, 3);
		Assert.Equal(m.CurrBurstEnergy / 100, meter.fillAmount, 3);
		m.CurrBurstEnergy = 100;
		m.CurrStamina = 50;
		Run(2);
		Assert.False(m.BurstInputObjt.GetComponent<BurstInputOppacityScr>().CanUse);
		Input.SetKey(KeyCode.Q, true);
		Input.SetKey(KeyCode.E, true);
		Run(2);
		Assert.Equal(Battle.Grounded, m.CurrBattleState);
		Assert.Equal(1, Time.timeScale);
	}
}
