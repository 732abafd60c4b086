using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J09_StoryDialogsTests : SceneTest {
	static void TalkThrough (DialogScript talk) {
		while (talk.enabled && Time.time < 60) {
			Press(KeyCode.Return);
			EngineLoop.RunFrames(3);
		}
		NoErrors();
	}

	[Fact]
	public void StoryZoneTalksOnceThenWritesItsPrefsEnablesItsObjectsAndGoes () {
		PlayerPrefs.SetInt("GateTalk", 1);
		Explore_Movement player = Rig.Player();
		Character_Follow cam = Camera.main.GetComponent<Character_Follow>();
		GameObject zone = Obj("Gate Talk", x: 1, y: 1);
		Box(zone, 2, trigger: true);
		DialogScript talk = J08_DialogTests.Talker(zone, "Tim", "The gate is shut.", "Find the key.");
		GameObject gate = new GameObject("Gate");
		gate.SetActive(false);
		Add<StoryDialogPromptScript>(zone, z => {
			Rig.Fill(z);
			z.DialogPref = "GateTalk";
			z.SetsPref = true;
			z.Preffers = new List<PrefTestSetterBuilder> {
				new PrefTestSetterBuilder { Pref = "GateShut", Value = "1", Typer = PrefTestSetterBuilder.Typers.Int },
				new PrefTestSetterBuilder { Pref = "LastTalker", Value = "Tim", Typer = PrefTestSetterBuilder.Typers.String } };
			z.Enables = true;
			z.EnableObjects = new[] { gate };
		});
		zone.SetActive(true);
		Run(3);
		Assert.True(talk.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("GateTalk"));
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, cam.CurrentStates);
		Assert.Equal(0, PlayerPrefs.GetInt("GateShut"));
		TalkThrough(talk);
		Run(2);
		Assert.Equal(1, PlayerPrefs.GetInt("GateShut"));
		Assert.Equal("Tim", PlayerPrefs.GetString("LastTalker"));
		Assert.True(gate.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cam.CurrentStates);
		Assert.True(zone == null);
	}

	[Fact]
	public void StoryZoneAlreadyTalkedHidesAtStart () {
		Rig.Player();
		GameObject zone = Obj("Gate Talk", x: 1, y: 1);
		Box(zone, 2, trigger: true);
		DialogScript talk = J08_DialogTests.Talker(zone, "Tim", "The gate is shut.");
		Add<StoryDialogPromptScript>(zone, z => { Rig.Fill(z); z.DialogPref = "GateTalk"; });
		zone.SetActive(true);
		Run(5);
		Assert.False(zone.activeSelf);
		Assert.False(talk.enabled);
	}

	// The chilli NPC after the first talk: a chilli in the bag is taken; the wanted one clears it and it walks off.
	[Theory]
	[InlineData(7, true)]
	[InlineData(8, false)]
	public void ChilliNpcTakesAChilliAndOnlyTheWantedOneClearsItAndSendsItOff (int given, bool cleared) {
		PlayerPrefs.SetInt("ChilliMet", 1);
		Explore_Movement player = Rig.Player();
		PlayerInventory bag = J10_ItemsTests.Bag(player);
		J10_ItemsTests.Item(7, "Red Chilli", ItemAspects.ItemType.Chilli);
		J10_ItemsTests.Item(8, "Green Chilli", ItemAspects.ItemType.Chilli);
		GameObject npc = Obj("Chilli Monkan", x: 1, y: 1);
		Box(npc, 2, trigger: true);
		Add<tk2dSpriteAnimator>(npc);
		DialogScript talk = J08_DialogTests.Talker(npc, "Monkan", "Unused");
		ChilliNpcScr chilli = Add<ChilliNpcScr>(npc, c => {
			Rig.Fill(c);
			c.ClearedPref = new PrefsBuilderScript("ChilliCleared", 1);
			c.FirstTalkPref = new PrefsBuilderScript("ChilliMet", 1);
			c.IdOfWant = 7;
			c.Dialogs = new List<DialogPrefChooserScript>();
			foreach (string line in new[] { "Hi", "No chilli?", "Not this one", "Yummy" })
				c.Dialogs.Add(new DialogPrefChooserScript { Dialogs = J08_DialogTests.Pages("Monkan", line) });
			Rig.Hold(c.OverheadHighlight, false, typeof(tk2dSprite));
			Rig.Hold(c.LeaveMaker, false, typeof(ChilliNpcLeaverScr));
			ChilliNpcLeaverScr leaver = c.LeaveMaker.GetComponent<ChilliNpcLeaverScr>();
			leaver.Dialogger = talk;
			leaver.ChilliMonkan = npc;
			leaver.CuverX = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
			leaver.Values[3].ParamValue = leaver.Values[6].ParamValue = 1;
			leaver.Values[4].ParamValue = 4;
		});
		npc.SetActive(true);
		Run(3);
		bag.InventoryAdderMethod(given);
		Press(KeyCode.Return);
		Assert.True(talk.enabled);
		Assert.Equal(cleared ? "Yummy" : "Not this one", talk.Dialogs[0].Line1);
		Assert.Empty(bag.Inventory);
		Assert.Equal(cleared ? 1 : 0, PlayerPrefs.GetInt("ChilliCleared"));
		Assert.Equal(cleared, !chilli.Blocker.activeSelf);
		TalkThrough(talk);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		EngineLoop.RunSeconds(0.5f);
		Assert.Equal(cleared, npc.transform.position.x > 1.5f);
		EngineLoop.RunSeconds(1);
		Assert.Equal(!cleared, npc.activeSelf);
		NoErrors();
	}

	[Fact]
	public void CandleIsLitByThePlayerAndBroBlowieBlowsOutTheThreeCandlesWritingTheirPrefs () {
		PlayerPrefs.SetInt("BlowieFree", 1);
		PlayerPrefs.SetInt("Candle2", 1);
		PlayerPrefs.SetInt("Candle3", 1);
		Explore_Movement player = Rig.Player();
		GameObject candle = Obj("Candle", x: 0.5f, y: 1);
		Box(candle, 1, trigger: true);
		Add<AudioSource>(candle);
		CinematicCandleScript lit = Add<CinematicCandleScript>(candle, c => { Rig.Fill(c); c.CandlePref = "Candle1"; });
		candle.SetActive(true);
		Run(3);
		Assert.Equal(1, PlayerPrefs.GetInt("Candle1"));
		Assert.True(lit.CandleFire.activeSelf);
		GameObject talker = Obj("Bro Talk");
		DialogScript talk = J08_DialogTests.Talker(talker, "Bro", "Unused");
		talker.SetActive(true);
		GameObject bro = Rig.Wired("Bro Blowie", "Untagged", typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		GameObject room = Obj("Blowie Room", x: -3, y: 1);
		Box(room, 2, trigger: true);
		BroBlowieManagerScr manager = Add<BroBlowieManagerScr>(room, m => {
			Rig.Fill(m);
			m.EnablerPref = new PrefsBuilderScript("BlowieFree", 1);
			m.FirstCandlePref = new PrefsBuilderScript("Candle1", 0);
			m.SecondCandlePref = new PrefsBuilderScript("Candle2", 0);
			m.ThirdCandlePref = new PrefsBuilderScript("Candle3", 0);
			m.FirstCandle = lit.CandleFire;
			m.BroBlowie = bro;
			m.DialogObjt = talker;
			m.Dialogs = new List<DialogPrefChooserScript> {
				new DialogPrefChooserScript { Dialogs = J08_DialogTests.Pages("Bro", "Watch this") },
				new DialogPrefChooserScript { Dialogs = J08_DialogTests.Pages("Bro", "Done, bye") } };
			m.Poosers = new List<Vector3> { new Vector3(0.5f, 1, 0), new Vector3(2, 1, 0), new Vector3(4, 1, 0) };
			float[] values = { 0, 0, 0.5f, 0.1f, 0.1f, 0.1f, 0.2f, 0.2f };
			for (int i = 2; i < values.Length; i++)
				m.Values[i].ParamValue = values[i];
		});
		room.SetActive(true);
		Run(2);
		player.transform.position = new Vector3(-3, 1, 0);
		Run(3);
		Assert.True(talk.enabled);
		Assert.Equal(BroBlowieManagerScr.Staters.FirstTalking, manager.CurrState);
		TalkThrough(talk);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 300));
		Assert.Equal("Done, bye", talk.Dialogs[0].Line1);
		Assert.Equal(new[] { 0, 0, 0 }, new[] { "Candle1", "Candle2", "Candle3" }.Select(PlayerPrefs.GetInt).ToArray());
		Assert.False(lit.CandleFire.activeSelf || manager.SecondCandle.activeSelf || manager.ThirdCandle.activeSelf);
		TalkThrough(talk);
		Assert.True(EngineLoop.RunUntil(() => !room.activeSelf, 60));
		NoErrors();
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
	}

	// A zone handing Elizabeth (the player's own talk) her lines: the last of its prefs set to 1 picks them, and they may set a pref.
	static GameObject ElizabethZone (string name, float x, params string[] lines) {
		GameObject zone = Obj(name, x: x, y: 1);
		Box(zone, 2, trigger: true);
		Add<PlayerDialogSwitcher>(zone, s => {
			for (int i = 0; i < lines.Length; i++) {
				s.DialoggersPref.Add(new StringsBuilder { Text = name + i });
				s.Dialoggers.Add(new DialogPrefChooserScript { Dialogs = J08_DialogTests.Pages("Elizabeth", lines[i]), SetsPref = true, PrefToSet = "Heard" + name, PrefValue = i + 1 });
			}
		});
		zone.SetActive(true);
		return zone;
	}

	static void Talk (string button) {
		Input.SetKey(button, true);
		EngineLoop.RunFrame();
		Input.SetKey(button, false);
		Run(2);
	}

	[Theory]
	[InlineData("z")]
	[InlineData("joystick button 5")]
	public void ElizabethTalksOnZOrPadButtonFiveWithTheLinesHerZoneAndItsPrefsChose (string button) {
		if (button != "z")
			Input.Joysticks.Add("Controller (XBOX 360 For Windows)");
		PlayerPrefs.SetInt("Gate Hall1", 1);
		Explore_Movement player = Rig.Player();
		GameObject zone = ElizabethZone("Gate Hall", 0, "A big gate.", "The gate again.", "Use the key!");
		Run(3);
		Assert.Same(zone.GetComponent<PlayerDialogSwitcher>().Dialoggers, player.GetComponent<PlayerDialogHolder>().Dialogs);
		Talk(button);
		DialogScript talk = player.GetComponent<DialogScript>();
		Assert.True(talk.enabled);
		Assert.Equal("The gate again.", talk.Dialogs[0].Line1);
		Assert.Equal(2, PlayerPrefs.GetInt("HeardGate Hall"));
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		TalkThrough(talk);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
	}

	[Fact]
	public void ElizabethKeepsQuietWhileThePlayerRuns () {
		Explore_Movement player = Rig.Player();
		ElizabethZone("Gate Hall", 0, "A big gate.");
		Run(3);
		Input.SetKey(KeyCode.RightArrow, true);
		Run(5);
		Assert.True(player.rigidbody.velocity.x > 0.1f);
		Talk("z");
		Assert.False(player.GetComponent<DialogScript>().enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.Equal(0, PlayerPrefs.GetInt("HeardGate Hall"));
	}

	// Elizabeth's lines before Mr Handy's NPC leaves come from one zone, after it from another.
	[Fact]
	public void WhenTheHandyNpcLeavesElizabethsLinesSwitchToTheAfterHandyZone () {
		Explore_Movement player = Rig.Player();
		GameObject npc = new GameObject("Mr Handy NPC");
		GameObject before = ElizabethZone("Before Handy", 0, "Who is that ghost?");
		GameObject after = ElizabethZone("After Handy", 0, "He went away.");
		Add<ElizabethHandyDialogSwitcher>(Obj("Handy Switcher"), s => { s.HandyNpc = npc; s.PreHandyObjt = before; s.PostHandyObjt = after; }).gameObject.SetActive(true);
		Run(3);
		Assert.False(after.activeSelf);
		Talk("z");
		Assert.Equal("Who is that ghost?", player.GetComponent<DialogScript>().Dialogs[0].Line1);
		TalkThrough(player.GetComponent<DialogScript>());
		npc.SetActive(false);
		Run(3);
		Assert.True(after.activeSelf && !before.activeSelf);
		Talk("z");
		Assert.Equal("He went away.", player.GetComponent<DialogScript>().Dialogs[0].Line1);
	}
}
