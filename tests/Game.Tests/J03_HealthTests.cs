/*
 * Checks the player's health component: status damage over time, the low-health warning, death
 * with its game-over menu, and healing from a coffee table and a life drop. Each test takes the
 * health component from a fresh rig player, sets fields or statuses directly, and advances frames
 * or seconds before reading CurrentHealth and the components around it.
 */
using UnityEngine;
using Xunit;

public class J03_HealthTests : SceneTest {
	static PlayerHeatlhScript Life () { return Rig.Player().GetComponent<PlayerHeatlhScript>(); }

	[Fact]
	public void PoisonLowersHealthByItsDamageEveryWaitTimeUntilCured () {
		PlayerHeatlhScript life = Life();
		// Builder slot 1 is set up for poison, and the status itself is switched on only after two
		// frames have run.
		StatusesBuilder poison = life.StatusBuilders[1];
		poison.Status = PlayerHeatlhScript.Statuses.Poisoned;
		poison.StatusDamage = 3;
		poison.StatusWaitTime = 0.5f;
		poison.StatusColor = Color.green;
		Run(2);
		life.CurrStatus = PlayerHeatlhScript.Statuses.Poisoned;
		// 1.1 s at a 0.5 s wait gives two ticks of 3, hence MaxHealth - 6; curing must stop any
		// further tick and turn the particles off.
		EngineLoop.RunSeconds(1.1f);
		NoErrors();
		Assert.Equal(life.MaxHealth - 6, life.CurrentHealth);
		Assert.True(poison.StatusParticles.activeSelf);
		Assert.Equal(Color.green, life.GetComponent<tk2dSprite>().color);
		life.CurrStatus = PlayerHeatlhScript.Statuses.Normal;
		Run(60);
		Assert.Equal(life.MaxHealth - 6, life.CurrentHealth);
		Assert.False(poison.StatusParticles.activeSelf);
	}

	[Fact]
	public void BurnTakingOverFromPoisonStopsThePoisonDamage () {
		PlayerHeatlhScript life = Life();
		StatusesBuilder poison = life.StatusBuilders[1];
		poison.Status = PlayerHeatlhScript.Statuses.Poisoned;
		poison.StatusDamage = 3;
		poison.StatusWaitTime = 0.5f;
		StatusesBuilder burn = life.StatusBuilders[2];
		burn.Status = PlayerHeatlhScript.Statuses.Burnt;
		burn.StatusDamage = 2;
		burn.StatusWaitTime = 0.5f;
		Run(2);
		life.CurrStatus = PlayerHeatlhScript.Statuses.Poisoned;
		// 0.6 s of poison is one tick of 3; after the switch, 1.1 s of burn is two ticks of 2, so
		// the total loss is 3 + 4, with no poison tick in between.
		EngineLoop.RunSeconds(0.6f);
		Assert.Equal(life.MaxHealth - 3, life.CurrentHealth);
		life.CurrStatus = PlayerHeatlhScript.Statuses.Burnt;
		EngineLoop.RunSeconds(1.1f);
		NoErrors();
		Assert.Equal(life.MaxHealth - 3 - 4, life.CurrentHealth);
		Assert.True(burn.StatusParticles.activeSelf);
		Assert.False(poison.StatusParticles.activeSelf);
	}

	[Fact]
	public void LowHealthTurnsTheWarningOnAndHealingTurnsItOff () {
		PlayerHeatlhScript life = Life();
		Run(2);
		// Integer division sets the threshold; one below it must turn the warning on, and full
		// health must turn it off.
		life.CurrentHealth = life.MaxHealth / life.FractionDanger - 1;
		Run(2);
		LowHealthScript warning = life.GetComponent<LowHealthScript>();
		Assert.True(warning.enabled);
		life.CurrentHealth = life.MaxHealth;
		Run(2);
		Assert.False(warning.enabled);
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void DeathBoomsThenTheMenuOffersContinueOnlyPastACheckpointAndYesQuitsToTheMainMenu (int checkpoint, bool continues) {
		// The checkpoint pref is written before the player exists; 0 hides Continue and 1 shows
		// it.
		PlayerPrefs.SetInt("ActiveCheckpoint", checkpoint);
		PlayerHeatlhScript life = Life();
		Run(2);
		life.CurrentHealth = 0;
		Run(2);
		Explore_Movement m = life.GetComponent<Explore_Movement>();
		Assert.Equal(Explore_Movement.Player_States.Dead, m.Over_State);
		Assert.False(m.enabled);
		Assert.Equal("Death Boom", life.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		GameOverPlayerScript menu = life.GetComponent<GameOverPlayerScript>();
		// The menu is still off after 90 frames and on by 96.
		Run(90);
		Assert.False(menu.enabled);
		Run(6);
		Assert.True(menu.enabled);
		Assert.Equal(continues, GUI.DrawList.Exists(d => d.Text == "Continue"));
		Assert.Contains(GUI.DrawList, d => d.Text == "Quit?");
		// The first Up and Return reach the AtQuit confirmation; the second pair confirms it, and
		// Main Menu must be the only level loaded.
		Press(KeyCode.UpArrow);
		Press(KeyCode.Return);
		Assert.Equal(GameOverPlayerScript.GameOverSelectState.AtQuit, menu.CurrGameOverState);
		Press(KeyCode.UpArrow);
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(new[] { "Main Menu" }, Application.LoadedLevels);
	}

	[Fact]
	public void CoffeeTableRefillsHealthOnTheInteractKeyAndALifeDropOnTouch () {
		PlayerHeatlhScript life = Life();
		GameObject table = Obj("Coffe Table", x: 1, y: 1);
		Box(table, 2, trigger: true);
		Rig.Hold(table, true, typeof(AudioSource), typeof(CoffeTableScript));
		Run(3);
		// Health is lowered once the table is active; Return holds the player in Other, and after
		// 1.8 s health is full and Exploring is back.
		life.CurrentHealth = 10;
		Press(KeyCode.Return);
		Assert.Equal(Explore_Movement.Player_States.Other, life.GetComponent<Explore_Movement>().Over_State);
		EngineLoop.RunSeconds(1.8f);
		NoErrors();
		Assert.Equal(life.MaxHealth, life.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Exploring, life.GetComponent<Explore_Movement>().Over_State);
		life.CurrentHealth = 10;
		GameObject drop = Obj("Life Drop", x: -1, y: 1);
		Box(drop, trigger: true);
		// The drop at x -1 restores 5, so 10 becomes 15; it counts as used whether destroyed,
		// which Unity's == reports as null, or deactivated.
		Rig.Hold(drop, true, typeof(LifeDropScr)).GetComponent<LifeDropScr>().RestoreAmount = 5;
		Run(3);
		Assert.Equal(15, life.CurrentHealth);
		Assert.True(drop == null || !drop.activeSelf);
	}
}
