/*
 * Checks the player's HUD by what it leaves in GUI.DrawList and in its components' colour and
 * state fields. HudPlayer is the setup for the health, alpha and employee card tests, and the
 * gauge and prompt tests build their own objects on a bare Rig player. Each test runs frames,
 * presses keys or sets fields, then reads the draw list. That list holds only recent draws, since
 * text drawn earlier is later asserted to be absent.
 */
using UnityEngine;
using Xunit;
using States = Explore_Movement.Player_States;

public class J15_HudTests : SceneTest {
	// the player with the HUD pieces the scenes give it beside the Rig's (bars, numbers, alpha, experience)
	static Explore_Movement HudPlayer () {
		Explore_Movement m = Rig.Player();
		foreach (System.Type t in new[] { typeof(GuiCharacterElements2), typeof(GuiCharacterElements3), typeof(HudAlphaManager), typeof(PlayerExperienceTracker) })
			Rig.Fill((MonoBehaviour)m.gameObject.AddComponent(t));
		PlayerExperienceTracker exp = m.GetComponent<PlayerExperienceTracker>();
		// Level 4 gives the "4" that the health and card tests look for, and the card test's "80"
		// rests on RequiredEXP 100 and LevelEXP 20.
		exp.PlayerLevel = 4;
		exp.RequiredEXP = 100;
		exp.LevelEXP = 20;
		return m;
	}

	static bool Drawn (string text) { return GUI.DrawList.Exists(d => d.Text == text); }

	[Fact]
	public void HudDrawsHealthLevelStatusAndABarOfTheHealthLeftAndHidesWhenDead () {
		Explore_Movement m = HudPlayer();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		GuiCharacterElements portrait = m.GetComponent<GuiCharacterElements>();
		GuiCharacterElements2 bar = m.GetComponent<GuiCharacterElements2>();
		// With a 200-wide bar, 20 of 50 health should draw it 200 × 20 / 50 = 80 wide, which the
		// width check after the hit asserts.
		bar.HealthBarSizeX = 200;
		Run(3);
		Assert.True(Drawn("50/50") && Drawn("4") && Drawn("Normal"));
		Assert.Equal(portrait.Mask1, portrait.DisplayMask);
		// A 30-point hit with Poisoned status takes health from 50 to 20, so the text turns into
		// "20/50" and the status from "Normal" to "Poisoned".
		new PlayerTrackingFunctions().PlayerDamageAndToss(m.gameObject, 30, Vector3.left, 0, PlayerHeatlhScript.Statuses.Poisoned, 100);
		Run(1);
		NoErrors();
		Assert.True(Drawn("20/50") && Drawn("Poisoned") && !Drawn("Normal"));
		Assert.Contains(GUI.DrawList, d => d.Texture == bar.HealthBar && d.Rect.width == 80);
		Assert.Contains(GUI.DrawList, d => d.Texture == portrait.Mask3);
		// Health set to 0 directly, with no hit, must still make the player Dead and drop the
		// health text, the bar and Mask5.
		life.CurrentHealth = 0;
		Run(1);
		NoErrors();
		Assert.False(Drawn("0/50") || GUI.DrawList.Exists(d => d.Texture == bar.HealthBar || d.Texture == portrait.Mask5));
		Assert.Equal(States.Dead, m.Over_State);
	}

	[Fact]
	public void HudAlphaIsZeroInTheCastleIntroHallwayAndFadesOutWhileExploringUntilE () {
		Application.LoadLevel("Castle Intro Hallway");
		EngineLoop.RunFrame();
		Explore_Movement m = HudPlayer();
		HudAlphaManager hud = m.GetComponent<HudAlphaManager>();
		hud.Values[1].ParamValue = 0.5f;
		hud.Values[2].ParamValue = 0.1f;
		Run(3);
		// Leaving Exploring drops the HUD alpha to 0, yet the health text is still drawn, only
		// with a transparent colour.
		m.Over_State = States.Other;
		Run(1);
		Assert.Equal(0, hud.AlphaColor.a);
		Assert.Equal(0, m.GetComponent<GuiCharacterElements3>().ActColor.a);
		Assert.Contains(GUI.DrawList, d => d.Text == "50/50" && d.Color.a == 0);
		m.Over_State = States.Exploring;
		Run(2);
		Assert.Equal(1, m.GetComponent<GuiCharacterElements>().ActColor.a);
		Run(40);
		Assert.Equal(0, m.GetComponent<GuiCharacterElements2>().ActColor.a, 3);
		Press(KeyCode.E);
		NoErrors();
		Assert.Equal(1, m.GetComponent<GuiCharacterElements3>().ActColor.a);
	}

	[Theory]
	[InlineData("Downstairs Save Scene", "Castle (Home)")]
	[InlineData("", "Haven't Saved")]
	public void EmployeeCardShowsTheSaveLocationAndReturnPutsItAway (string saveScene, string shown) {
		// The card reads the save of the file in CurrentFilePref, and an empty save scene shows
		// "Haven't Saved" in place of a location.
		PlayerPrefs.SetInt("CurrentFilePref", 1);
		PlayerPrefs.SetString("File1SaveScene", saveScene);
		PlayerPrefs.SetString("FileName1", "Dante");
		Explore_Movement m = HudPlayer();
		PlayerCardScript card = m.GetComponent<PlayerCardScript>();
		Run(3);
		new UsingItemFunctions().UseEmployeeCardM(m.gameObject);
		Run(1);
		Assert.True(Drawn(shown) && Drawn("Dante") && Drawn("4") && Drawn("80"));
		Press(KeyCode.Return);
		Assert.True(card.CanDrawCard);
		Press(KeyCode.Return);
		NoErrors();
		Assert.False(card.CanDrawCard || Drawn(shown));
		Assert.Equal(States.Exploring, m.Over_State);
	}

	[Fact]
	public void GlitchGaugeGrowsWithTheCharge () {
		Rig.Player();
		GameObject arena = Obj("Battle Arena", y: 1);
		Box(arena, 20, trigger: true);
		arena.SetActive(true);
		GameObject go = Obj("Tri Pos Handler");
		PlayerTriPosHandler handler = Add<PlayerTriPosHandler>(go, h => { h.BattleArena = arena; h.Mode = PlayerTriPosHandler.Modes.FreeMove; h.ChargeSpeed = 0.02f; });
		GlitchGuiScr gauge = Rig.Fill(Add<GlitchGuiScr>(go, g => { g.GuageRect = new Rect(100, 20, 300, 10); g.GuageMinX = 40; g.GuageMaxX = 100; }));
		go.SetActive(true);
		Run(20);
		float charge = handler.CurrGlitcher;
		Assert.InRange(charge, 0.3f, 0.5f);
		GUI.DrawCall bar = GUI.DrawList.Find(d => d.Texture == gauge.Guage);
		// Width is 300 × charge and x is lerped from 40 to 100, so a charge of 0.4 gives 120 wide
		// at x 64. At charge 1 both reach GuageRect, 300 wide at x 100, as the last check asserts.
		Assert.Equal(300 * charge, bar.Rect.width, 3);
		Assert.Equal(Mathf.Lerp(40, 100, charge), bar.Rect.x, 3);
		Run(40);
		NoErrors();
		Assert.Equal(1, handler.CurrGlitcher);
		Assert.Equal(PlayerTriPosHandler.Staters.Useable, handler.CurrState);
		Assert.Contains(GUI.DrawList, d => d.Texture == gauge.Guage && d.Rect == gauge.GuageRect);
	}

	[Theory]
	[InlineData(Explore_Movement.InputType.MouseAndKey, "Enter Key")]
	[InlineData(Explore_Movement.InputType.PcController, "A Button")]
	public void InputPromptsShowTheKeyOrButtonOfTheInputInUse (Explore_Movement.InputType input, string sprite) {
		if (input == Explore_Movement.InputType.PcController)
			Input.Joysticks.Add("Controller (XBOX 360 For Windows)");
		Rig.Player();
		GameObject prompt = Obj("Prompt");
		tk2dSprite still = Add<tk2dSprite>(prompt);
		Add<SetSpriteInputStart>(prompt, s => { s.KeySpritte = "Enter Key"; s.ControllerSprite = "A Button"; });
		GameObject icon = Obj("Action Icon");
		tk2dSprite moving = Add<tk2dSprite>(icon);
		Add<ActionIconChangerOnInput>(icon, a => { a.KeyboardSprite = "Enter Key"; a.ControllerSprite = "A Button"; });
		prompt.SetActive(true);
		icon.SetActive(true);
		Run(3);
		Assert.Equal(sprite, still.CurrentSprite.name);
		// SetSpriteInputStart sets its sprite once and turns itself off, while the action icon
		// keeps switching from its " 1" sprite to its " 2" sprite.
		Assert.False(prompt.GetComponent<SetSpriteInputStart>().enabled);
		Assert.Equal(sprite + " 1", moving.CurrentSprite.name);
		Run(12);
		NoErrors();
		Assert.Equal(sprite + " 2", moving.CurrentSprite.name);
	}
}
