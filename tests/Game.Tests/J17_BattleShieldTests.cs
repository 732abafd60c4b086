/*
 * Tests the battle shield. Held Shift raises it, each blow wears its durability down until it
 * breaks, a late Shift parries, and a broken shield stays away. ShieldedFighter wires the shield
 * on the J16 fighter, and BlockingFight starts a one-enemy fight and holds Shift. Each test then
 * waits frame by frame on shield and enemy state. The shield's saved state lives in PlayerPrefs,
 * which the tests seed and read back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Shield = PlayerShieldScr;

public class J17_BattleShieldTests : SceneTest {
	/// <summary>The player in a fight-ready scene (J16 Fighter) whose shield is wired as the scene holds it: levels by prefs
	/// "Shield Lv 0..3" (durabilities 6, 12, 18, 24), the HUD's shield button, block and counter effects with a light and
	/// particles, the player's PlayerStaminaManagerScr; the shield object active at load, so that its Awake reads the prefs
	/// and puts it away. Prefs: "UnbrokenShield" and "TempShieldDurability" as given, "CanUseShield" 1, levels 0 and 1 owned.</summary>
	static Shield ShieldedFighter (int durability, int unbroken = 1) {
		PlayerPrefs.SetInt("UnbrokenShield", unbroken);
		PlayerPrefs.SetInt("TempShieldDurability", durability);
		PlayerPrefs.SetInt("CanUseShield", 1);
		PlayerPrefs.SetInt("Shield Lv 0", 1);
		PlayerPrefs.SetInt("Shield Lv 1", 1);
		Explore_Movement m = J16_FieldCombatTests.Fighter();
		// The player is off while PlayerStaminaManagerScr is added, so Rig.Fill sets its fields
		// before Unity runs its Awake on reactivation.
		m.gameObject.SetActive(false);
		Rig.Fill(m.gameObject.AddComponent<PlayerStaminaManagerScr>());
		m.gameObject.SetActive(true);
		Shield s = m.PlayerShield.GetComponent<Shield>();
		s.Explorer = m;
		s.ShieldLevelPref = Enumerable.Range(0, 4).Select(i => new StringsBuilder { Text = "Shield Lv " + i }).ToList();
		// Entry i holds 6 × (i + 1), and owning levels 0 and 1 gives the asserted Sturdy level
		// with a maximum of 12.
		s.ShieldLevelsDarability = Enumerable.Range(1, 4).Select(i => new FloatsBuilder { ParamValue = 6 * i }).ToList();
		s.ShieldHudScr = Rig.Hold(new GameObject("Shield Button"), true, typeof(BattleHudButtonManagerScr)).GetComponent<BattleHudButtonManagerScr>();
		s.ShieldHudScr.PerCase = BattleHudButtonManagerScr.SpecialCases.ShieldNormal;
		Rig.Hold(s.BlockEffects, true, typeof(Light), typeof(ParticleSystem));
		Rig.Hold(s.CounterEffects, true, typeof(Light), typeof(ParticleSystem));
		Rig.Hold(s.CoverSpriteObjt, false, typeof(tk2dSprite));
		m.PlayerShield.SetActive(true);
		return s;
	}

	// into the fight with an Aminowana, struck once so that it fights back, then Shift held down (late: once it hints its attack)
	static EnemyHealthPointsScript BlockingFight (Shield s, bool late = false) {
		EnemyHealthPointsScript en = J16_FieldCombatTests.Enemy(3, 50);
		J16_FieldCombatTests.Engage(en);
		J16_FieldCombatTests.Strike(s.Explorer, en);
		// Blocking waits until the player is Selecting again. The late variant also waits for the
		// enemy's hint, so that Shift comes just before the blow.
		Assert.True(EngineLoop.RunUntil(() => s.Explorer.Fight_States == Explore_Movement.Fighting_States.Selecting, 60));
		if (late)
			Assert.True(EngineLoop.RunUntil(() => en.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hinting, 150));
		Input.SetKey(KeyCode.LeftShift, true);
		return en;
	}

	[Fact]
	public void HeldShiftShowsTheShieldWhoseDurabilityAttacksCrackThenBreak () {
		Shield s = ShieldedFighter(12);
		Assert.False(s.gameObject.activeSelf);
		Assert.Equal(12, s.ShieldDuability);
		Assert.Equal(12, s.ShieldMaxDura);
		Assert.Equal(Shield.ShieldLevels.Sturdy, s.ShieldLevel);
		Assert.Equal(Shield.OverStates.Useable, s.OverState);
		BlockingFight(s);
		Run(3);
		Assert.True(s.gameObject.activeSelf && s.Explorer.Defending);
		int health = s.Explorer.GetComponent<PlayerHeatlhScript>().CurrentHealth;
		// The first blow takes 5 of 12, leaving 7, which already counts as LessHalf. The second
		// blow brings Critical and the third breaks the shield.
		Assert.True(EngineLoop.RunUntil(() => s.ShieldDuability < 12, 150));
		Run(30);
		Assert.Equal(7, s.ShieldDuability);
		Assert.Equal(Shield.ShieldStates.LessHalf, s.ShieldState);
		Assert.True(EngineLoop.RunUntil(() => s.ShieldDuability < 7, 150));
		Run(30);
		Assert.Equal(Shield.ShieldStates.Critical, s.ShieldState);
		Assert.Equal("P Shield Critical 2", s.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(EngineLoop.RunUntil(() => !s.gameObject.activeSelf, 150));
		NoErrors();
		Assert.Equal(health, s.Explorer.GetComponent<PlayerHeatlhScript>().CurrentHealth);
		Assert.Equal(Shield.OverStates.Broken, s.OverState);
		// Breaking zeroes both saved shield prefs and flags the HUD button as broken.
		Assert.Equal(0, PlayerPrefs.GetInt("UnbrokenShield"));
		Assert.Equal(0, PlayerPrefs.GetInt("TempShieldDurability"));
		Assert.True(s.ShieldHudScr.BrokenShield);
	}

	[Fact]
	public void ShiftJustBeforeTheBlowParriesItStunningTheEnemyWithTheCounterEffects () {
		Shield s = ShieldedFighter(12);
		s.Explorer.CounterTimeWindow = 0.3f;
		s.CounterIntent = 3;
		s.FilterTimer = 0.5f;
		EnemyHealthPointsScript en = BlockingFight(s, late: true);
		en.StunTimes = new[] { 1f, 1f };
		Assert.True(EngineLoop.RunUntil(() => en.CurrCombatState != EnemyHealthPointsScript.CombatStates.Hinting, 20));
		Run(2);
		Assert.True(s.Explorer.Countering);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Stunned, en.CurrCombatState);
		// A parry spares the shield, so durability stays 12, and the counter light takes
		// CounterIntent's 3 as intensity.
		Assert.Equal(12, s.ShieldDuability);
		Assert.Equal(3, s.CounterEffects.GetComponent<Light>().intensity);
		Assert.Contains(GUI.DrawList, d => d.Texture == s.Filter);
	}

	[Fact]
	public void ABrokenShieldStaysAwayAndTheBlowHurts () {
		// With UnbrokenShield 0 the shield is Broken from load, so Shift neither shows it nor
		// spends its durability, and the blow lands on health.
		Shield s = ShieldedFighter(12, unbroken: 0);
		Assert.Equal(Shield.OverStates.Broken, s.OverState);
		int health = s.Explorer.GetComponent<PlayerHeatlhScript>().CurrentHealth;
		BlockingFight(s);
		Assert.True(EngineLoop.RunUntil(() => s.Explorer.GetComponent<PlayerHeatlhScript>().CurrentHealth < health, 150));
		NoErrors();
		Assert.False(s.gameObject.activeSelf);
		Assert.Equal(12, s.ShieldDuability);
	}
}
