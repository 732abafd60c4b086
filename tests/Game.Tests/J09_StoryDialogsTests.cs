/*
 * Tests the story scripts built on dialogs: zones, NPCs and cutscene helpers that start a
 * DialogScript, wait for it to end, then write PlayerPrefs, switch objects on or off, move the
 * camera, or turn off or destroy themselves. Talkers come from J08_DialogTests.Talker and Pages,
 * and bags and items come from J10_ItemsTests. TalkThrough drives any talk to its end by pressing
 * Return. ElizabethZone and Talk cover the player's own talk, and BroNpc builds the Bro Blowie NPC
 * shared by two tests.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J09_StoryDialogsTests : SceneTest {
	static void TalkThrough (DialogScript talk) {
		// Each round presses Return and runs three frames while the talk is still on. The
		// Time.time < 60 check ends the loop if the talk never closes, and NoErrors runs after it
		// either way.
		while (talk.enabled && Time.time < 60) {
			Press(KeyCode.Return);
			EngineLoop.RunFrames(3);
		}
		NoErrors();
	}

	[Fact]
	public void StoryZoneTalksOnceThenWritesItsPrefsEnablesItsObjectsAndGoes () {
		// GateTalk at 1 lets the zone talk. It is set to 0 as soon as the talk opens, while the
		// Preffers are written only after it ends.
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
			// Each builder writes its Value as its Typer says: "1" as the int 1, "Tim" as a
			// string.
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
		// zone == null uses Unity's overloaded equality, which is true once the object has been
		// destroyed.
		Assert.True(zone == null);
	}

	[Fact]
	public void StoryZoneAlreadyTalkedHidesAtStart () {
		Rig.Player();
		GameObject zone = Obj("Gate Talk", x: 1, y: 1);
		Box(zone, 2, trigger: true);
		DialogScript talk = J08_DialogTests.Talker(zone, "Tim", "The gate is shut.");
		// GateTalk is never set and reads 0, so the zone turns itself off at start without opening
		// its talk.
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
		// Given 7, which equals IdOfWant, the talk shows "Yummy", ChilliCleared becomes 1 and the
		// Blocker goes off. Given 8 the chilli is still taken from the bag, but the talk shows
		// "Not this one" and nothing is cleared.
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
			// CuverX is flat at 1 over its whole range.
			leaver.CuverX = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
			leaver.Values[3].ParamValue = leaver.Values[6].ParamValue = 1;
			leaver.Values[4].ParamValue = 4;
		});
		npc.SetActive(true);
		Run(3);
		// The chilli is added after the NPC has started, and the single Return opens the talk and
		// empties the bag.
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
		// When cleared, the NPC is past x = 1.5 half a second later and inactive after another
		// second; otherwise it stays active.
		Assert.Equal(cleared, npc.transform.position.x > 1.5f);
		EngineLoop.RunSeconds(1);
		Assert.Equal(!cleared, npc.activeSelf);
		NoErrors();
	}

	[Fact]
	public void CandleIsLitByThePlayerAndBroBlowieBlowsOutTheThreeCandlesWritingTheirPrefs () {
		PlayerPrefs.SetInt("BlowieFree", 1);
		// Candle2 and Candle3 start at 1 and Candle1 is unset. Within three steps of activation
		// the candle sets Candle1 to 1 and lights its fire.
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
			// Three positions, the first at the lit candle's own spot (0.5, 1).
			m.Poosers = new List<Vector3> { new Vector3(0.5f, 1, 0), new Vector3(2, 1, 0), new Vector3(4, 1, 0) };
			float[] values = { 0, 0, 0.5f, 0.1f, 0.1f, 0.1f, 0.2f, 0.2f };
			// Only entries from index 2 on are written; the first two values in the array are
			// never used.
			for (int i = 2; i < values.Length; i++)
				m.Values[i].ParamValue = values[i];
		});
		room.SetActive(true);
		Run(2);
		// Moving the player to the room's centre at x = -3 opens the first talk.
		player.transform.position = new Vector3(-3, 1, 0);
		Run(3);
		Assert.True(talk.enabled);
		Assert.Equal(BroBlowieManagerScr.Staters.FirstTalking, manager.CurrState);
		TalkThrough(talk);
		// Between the talks Bro acts without input until the second talk opens within 300 steps.
		// By then all three candle prefs are 0 and all three fires are off.
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 300));
		Assert.Equal("Done, bye", talk.Dialogs[0].Line1);
		Assert.Equal(new[] { 0, 0, 0 }, new[] { "Candle1", "Candle2", "Candle3" }.Select(PlayerPrefs.GetInt).ToArray());
		Assert.False(lit.CandleFire.activeSelf || manager.SecondCandle.activeSelf || manager.ThirdCandle.activeSelf);
		TalkThrough(talk);
		// After the second talk the room turns itself off.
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
				// Pref names are the zone name plus the index, so "Gate Hall" uses "Gate Hall0",
				// "Gate Hall1" and "Gate Hall2". Page i sets "HeardGate Hall" to i + 1.
				s.DialoggersPref.Add(new StringsBuilder { Text = name + i });
				s.Dialoggers.Add(new DialogPrefChooserScript { Dialogs = J08_DialogTests.Pages("Elizabeth", lines[i]), SetsPref = true, PrefToSet = "Heard" + name, PrefValue = i + 1 });
			}
		});
		zone.SetActive(true);
		return zone;
	}

	static void Talk (string button) {
		// Holds the key for a single frame and releases it, then runs two more steps.
		Input.SetKey(button, true);
		EngineLoop.RunFrame();
		Input.SetKey(button, false);
		Run(2);
	}

	[Theory]
	[InlineData("z")]
	[InlineData("joystick button 5")]
	public void ElizabethTalksOnZOrPadButtonFiveWithTheLinesHerZoneAndItsPrefsChose (string button) {
		// For the pad case a controller name is added to Input.Joysticks before the player is
		// built.
		if (button != "z")
			Input.Joysticks.Add("Controller (XBOX 360 For Windows)");
		// Only "Gate Hall1" is 1, so the second line, "The gate again.", is picked and HeardGate
		// Hall becomes 2.
		PlayerPrefs.SetInt("Gate Hall1", 1);
		Explore_Movement player = Rig.Player();
		GameObject zone = ElizabethZone("Gate Hall", 0, "A big gate.", "The gate again.", "Use the key!");
		Run(3);
		// The zone hands the player's PlayerDialogHolder its own Dialoggers list, the same
		// instance, before any key is pressed.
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
		// Five steps of RightArrow give an x velocity above 0.1. A z press then opens nothing and
		// writes no pref.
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
		// Both zones sit at x = 0, so only which of them is active decides Elizabeth's lines.
		Add<ElizabethHandyDialogSwitcher>(Obj("Handy Switcher"), s => { s.HandyNpc = npc; s.PreHandyObjt = before; s.PostHandyObjt = after; }).gameObject.SetActive(true);
		Run(3);
		// While the Handy NPC is active the after zone is off; once the NPC is deactivated the
		// zones swap, and z gives the after line.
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
	[Fact]
	public void WhenTheFirstTorchIsLitTheGroundedPlayerTalksAtItsDialog () {
		Explore_Movement player = Rig.Player(x: 2);
		GameObject fire = new GameObject("Torch Fire");
		fire.SetActive(false);
		GameObject talker = Obj("Torch Talk");
		DialogScript talk = J08_DialogTests.Talker(talker, "Elizabeth", "A light!");
		talker.SetActive(true);
		FirstTorchDialogScr torch = Add<FirstTorchDialogScr>(Obj("First Torch"), t => { t.TorchFire = fire; t.DialogObjt = talker; });
		torch.gameObject.SetActive(true);
		Run(5);
		// The talk stays off while the fire is inactive. Once the fire is on, the talk opens, the
		// script turns itself off and the talker is moved onto the player.
		Assert.False(talk.enabled);
		fire.SetActive(true);
		Run(2);
		Assert.True(talk.enabled && !torch.enabled);
		Assert.Equal(player.transform.position, talker.transform.position);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
	}

	// Mr Stitches peeks out of his hiding place once while the pref is 1, then hides for good; a lit candle stays lit.
	[Fact]
	public void SneakStitchesPeeksOutOnceThenItsPrefIsClearedAndALitCandleStaysLit () {
		PlayerPrefs.SetInt("SneakOn", 1);
		// The candle's fire is switched off by hand, yet with Candle1 at 1 it is back on and in
		// OnCandle after three steps.
		PlayerPrefs.SetInt("Candle1", 1);
		Rig.Player();
		GameObject stitches = Obj("Sneak Stitches", x: 5);
		SneakStitchesScr sneak = Add<SneakStitchesScr>(stitches, s => {
			Rig.Fill(s);
			s.HiddenPos = new Vector3(5, -2, 0);
			s.OutsidePos = new Vector3(5, 1, 0);
			s.Values[2].ParamValue = 0.3f;	// swing
			s.Values[3].ParamValue = 0.05f;	// arrival offset
			s.Values[4].ParamValue = 0.3f;	// hold
		});
		stitches.SetActive(true);
		GameObject zone = Obj("Sneak Zone", x: 0.5f, y: 1);
		Box(zone, 2, trigger: true);
		Add<SneakStitchesOnceScr>(zone, o => { o.ActivePref = "SneakOn"; o.Sneaker = sneak; });
		GameObject candle = Obj("Candle", x: 0.5f, y: 1);
		Box(candle, 1, trigger: true);
		CinematicCandleScript lit = Add<CinematicCandleScript>(candle, c => { Rig.Fill(c); c.CandlePref = "Candle1"; });
		lit.CandleFire.SetActive(false);
		zone.SetActive(true);
		candle.SetActive(true);
		Run(3);
		Assert.Equal(CinematicCandleScript.CandleStates.OnCandle, lit.CurrState);
		Assert.True(lit.CandleFire.activeSelf);
		// Stitches goes Unhidding, then Holding near y = 1 (OutsidePos), then Done back near y =
		// -2 (HiddenPos). After that the zone is off and SneakOn is 0.
		Assert.Equal(SneakStitchesScr.Staters.Unhidding, sneak.CurrState);
		Assert.True(EngineLoop.RunUntil(() => sneak.CurrState == SneakStitchesScr.Staters.Holding, 100));
		Assert.InRange(stitches.transform.localPosition.y, 0.9f, 1.1f);
		Assert.True(EngineLoop.RunUntil(() => !zone.activeSelf, 200));
		NoErrors();
		Assert.Equal(SneakStitchesScr.Staters.Done, sneak.CurrState);
		Assert.InRange(stitches.transform.localPosition.y, -2.1f, -1.9f);
		Assert.Equal(0, PlayerPrefs.GetInt("SneakOn"));
	}

	[Fact]
	public void SneakZoneWithItsPrefClearedTurnsOffAtStart () {
		Rig.Player();
		GameObject zone = Obj("Sneak Zone", y: 1);
		Box(zone, 2, trigger: true);
		// SneakOn is unset and reads 0, so the zone turns off and its Stitches stays Hidden.
		Add<SneakStitchesOnceScr>(zone, o => { o.ActivePref = "SneakOn"; o.Sneaker = Rig.Wired("Stitches", "Untagged", typeof(SneakStitchesScr)).GetComponent<SneakStitchesScr>(); });
		zone.SetActive(true);
		Run(3);
		Assert.False(zone.activeSelf);
		Assert.Equal(SneakStitchesScr.Staters.Hidden, zone.GetComponent<SneakStitchesOnceScr>().Sneaker.CurrState);
	}

	[Fact]
	public void HiddenStitchesComesOutWhileHisDialogRunsAndHidesAfter () {
		Rig.Player();
		GameObject npc = Obj("Hidden Stitches");
		DialogScript talk = J08_DialogTests.Talker(npc, "Stitches", "Boo!");
		HiddenStitchesNpcScr hid = Add<HiddenStitchesNpcScr>(npc, h => {
			h.HidePos = new Vector2(0, -2); h.OutsidePos = new Vector2(0, 1); h.Speed = 10; h.Offset = 0.05f; h.Dialogger = talk;
		});
		npc.SetActive(true);
		Run(3);
		// He starts at HidePos y = -2. Opening the talk brings him out to about y = 1, and ending
		// it sends him back.
		Assert.Equal(-2, npc.transform.localPosition.y);
		talk.enabled = true;
		Assert.True(EngineLoop.RunUntil(() => hid.CurrState == HiddenStitchesNpcScr.Staters.Outside, 100));
		Assert.InRange(npc.transform.localPosition.y, 0.95f, 1.05f);
		TalkThrough(talk);
		Assert.True(EngineLoop.RunUntil(() => hid.CurrState == HiddenStitchesNpcScr.Staters.Hidden, 100));
		NoErrors();
		Assert.InRange(npc.transform.localPosition.y, -2.05f, -1.95f);
	}
	// The radio plays its intro, Los Terrybles says one line, he goes, the outro plays, and the wait starts again.
	[Fact]
	public void PublicAnnouncementPlaysIntroThenLosTerryblesTalksThenOutroAndWaitsAgain () {
		Rig.Player();
		GameObject second = Rig.Wired("Secondary Au Source", "Untagged", typeof(AudioSource));
		GameObject radio = Obj("Terrybles Talk");
		J08_DialogTests.Talker(radio, "Terrybles");
		Add<AutoDialogScript>(radio, a => { Rig.Fill(a); a.DialogWaitTime = 0.2f; a.enabled = false; });
		radio.SetActive(true);
		GameObject los = Obj("Los Terrybles");
		LosTerryblesBossScr boss = Add<LosTerryblesBossScr>(los, b => {
			Rig.Fill(b);
			b.DiagObjt = radio;
			b.Anchors = new[] { new GameObject("Anchor A"), new GameObject("Anchor B") };
			b.Dialogs = new List<DialogPrefChooserScript> { new DialogPrefChooserScript { Dialogs = J08_DialogTests.Pages("Terrybles", "Obey!") } };
			b.Vals[0].ParamValue = b.Vals[1].ParamValue = 0.1f;
		});
		GameObject man = Obj("Announcements");
		PublicAnnouncementManagerScr pa = Add<PublicAnnouncementManagerScr>(man, m => {
			Rig.Fill(m);
			m.LosTerryblesObjt = los;
			m.Values[3].ParamValue = m.Values[4].ParamValue = 0.2f;	// wait between announcements
		});
		man.SetActive(true);
		Run(2);
		Assert.Equal(PublicAnnouncementManagerScr.Staters.Awaiting, pa.CurrState);
		Assert.True(EngineLoop.RunUntil(() => pa.CurrState == PublicAnnouncementManagerScr.Staters.PlayingIntro, 20));
		// The intro is checked as the last one-shot of this secondary source.
		Assert.Same(pa.Sounds[0].Clip, second.audio.LastOneShot);
		// The auto dialog's page "Obey!" comes from the boss's Dialogs, since the radio's
		// AutoDialogScript was given none.
		Assert.True(EngineLoop.RunUntil(() => radio.GetComponent<AutoDialogScript>().enabled, 50));
		Assert.True(los.activeSelf);
		Assert.Equal("Obey!", radio.GetComponent<AutoDialogScript>().Dialogs[0].Line1);
		// PlayingOuttro comes only after Los Terrybles has gone. The cycle then returns to
		// Awaiting, with the boss Waiting.
		Assert.True(EngineLoop.RunUntil(() => pa.CurrState == PublicAnnouncementManagerScr.Staters.PlayingOuttro, 200));
		Assert.False(los.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => pa.CurrState == PublicAnnouncementManagerScr.Staters.Awaiting, 50));
		NoErrors();
		Assert.Equal(LosTerryblesBossScr.States.Waiting, boss.CurrState);
	}

	[Fact]
	public void FloodedTreePromptTalksWhenTheFallenPlayerGetsUpThenClearsItsPrefAndEnablesItsObjects () {
		PlayerPrefs.SetInt("FloodedTalk", 1);
		Explore_Movement player = Rig.Player();
		GameObject talker = Obj("Flood Talk");
		DialogScript talk = J08_DialogTests.Talker(talker, "Elizabeth", "Unused");
		talker.SetActive(true);
		GameObject bridge = new GameObject("Bridge");
		bridge.SetActive(false);
		GameObject prompt = Obj("Flooded Prompt");
		FloodedTreeTalkPromptScr fl = Add<FloodedTreeTalkPromptScr>(prompt, f => {
			f.AblingPref = "FloodedTalk";
			f.DialogObjt = talker;
			f.Dialogs.Add(new DialogPrefChooserScript { Dialogs = J08_DialogTests.Pages("Elizabeth", "Ouch, water!") });
			f.ToEnable = new[] { bridge };
			f.EnablesOnFinish = true;
		});
		prompt.SetActive(true);
		Run(3);
		// While the player is FacePlanting the talk does not start; it opens once he is back to
		// Exploring.
		player.Over_State = Explore_Movement.Player_States.FacePlanting;
		Run(2);
		Assert.False(talk.enabled);
		player.Over_State = Explore_Movement.Player_States.Exploring;
		Run(2);
		Assert.True(talk.enabled);
		Assert.Equal("Ouch, water!", talk.Dialogs[0].Line1);
		Assert.Equal(FloodedTreeTalkPromptScr.Staters.Talking, fl.CurrState);
		TalkThrough(talk);
		Run(2);
		// When the talk ends, FloodedTalk is 0, the bridge is on and the prompt is off.
		Assert.Equal(0, PlayerPrefs.GetInt("FloodedTalk"));
		Assert.True(bridge.activeSelf);
		Assert.False(prompt.activeSelf);
	}

	// At its throw line the player throws the stone item: it leaves the bag, flies off his facing side, lands and stops.
	[Fact]
	public void AtTheThrowLineTheStoneLeavesTheBagFliesAndStopsOnTheFloor () {
		Explore_Movement player = Rig.Player();
		PlayerInventory bag = J10_ItemsTests.Bag(player);
		J10_ItemsTests.Item(4, "Stone", ItemAspects.ItemType.KeyItem);
		GameObject second = Rig.Wired("Secondary Au Source", "Untagged", typeof(AudioSource));
		GameObject stone = Obj("Stone");
		Box(stone, 0.3f);
		Add<Rigidbody>(stone).useGravity = true;
		ThrowedStoneScr landing = Add<ThrowedStoneScr>(stone, t => { Rig.Fill(t); t.LerpSpeed = 0.5f; });
		GameObject talker = Obj("Stone Talk");
		DialogScript talk = J08_DialogTests.Talker(talker, "Elizabeth", "Watch this.", "Hup!", "There.");
		talker.SetActive(true);
		StoneThrowDialogScr thrower = Add<StoneThrowDialogScr>(Obj("Stone Thrower"), t => {
			Rig.Fill(t);
			// ThrowDialog 1 is a page index: the throw happens when CurrentDialog reaches 1, the
			// "Hup!" page.
			t.Stone = stone; t.IdToRemove = 4; t.Dialogger = talk; t.ThrowDialog = 1; t.ThrowVect = new Vector2(1, 1); t.ThrowForce = 4;
		});
		thrower.gameObject.SetActive(true);
		// Facing right sends the stone toward positive x, which the x > 0.1 check relies on.
		player.right = true;
		Run(3);
		bag.InventoryAdderMethod(4);
		talk.enabled = true;
		Run(3);
		Assert.Equal(StoneThrowDialogScr.States.WaitingThrow, thrower.CurrState);
		// The stone stays inactive while the thrower waits for its page.
		Assert.False(stone.activeSelf);
		// Return is pressed until page 1 is reached, capped at 20 seconds of game time.
		while (talk.CurrentDialog < 1 && Time.time < 20) {
			Press(KeyCode.Return);
			Run(3);
		}
		Assert.Equal(StoneThrowDialogScr.States.Done, thrower.CurrState);
		Assert.True(stone.activeSelf);
		Assert.Empty(bag.Inventory);
		Assert.True(stone.transform.position.x > 0.1f);
		Assert.Same(thrower.ThrowSound, second.audio.LastOneShot);
		// The landing sound plays within 300 steps, and 20 steps later the x velocity is within
		// ±0.01.
		Assert.True(EngineLoop.RunUntil(() => second.audio.LastOneShot == landing.LandSound, 300));
		Run(20);
		Assert.InRange(stone.rigidbody.velocity.x, -0.01f, 0.01f);
	}

	[Fact]
	public void TimTakesTheLinesOfWhicheverWatchedDialogIsOpen () {
		Rig.Player();
		GameObject tim = Rig.Wired("Tim", "Untagged", typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(TheTimsAnimsScr));
		DialogScript first = J08_DialogTests.Talker(Obj("Talk A"), "Tim", "A"), second = J08_DialogTests.Talker(Obj("Talk B"), "Tim", "B");
		first.gameObject.SetActive(true);
		second.gameObject.SetActive(true);
		TheTimsAnimsScr anims = tim.GetComponent<TheTimsAnimsScr>();
		Add<TimAnimsDialogChangerScr>(Obj("Tim Changer"), c => { c.TimScr = anims; c.Dialoggers = new[] { first, second }; }).gameObject.SetActive(true);
		Run(2);
		// Dialogger2 is null until a watched talk opens. Enabling the second talk sets it to that
		// talk and puts Tim in TalkingIdle.
		Assert.Null(anims.Dialogger2);
		second.enabled = true;
		Run(2);
		Assert.Same(second, anims.Dialogger2);
		Assert.Equal(TheTimsAnimsScr.OverStaters.TalkingIdle, anims.CurrOverState);
	}

	[Fact]
	public void WhenItsDialogEndsTheCutsceneKeepsThePlayerAndCameraThenLetsGo () {
		Explore_Movement player = Rig.Player();
		Character_Follow cam = Camera.main.GetComponent<Character_Follow>();
		GameObject talker = Obj("Cutscene Talk");
		DialogScript talk = J08_DialogTests.Talker(talker, "Tim", "Follow me.");
		CutsceneStartDialogEnd end = Add<CutsceneStartDialogEnd>(talker);
		talker.SetActive(true);
		Run(2);
		talk.enabled = true;
		Run(2);
		// After the talk ends the player stays Interacting, the camera stays on another target,
		// and the component turns itself off.
		Assert.True(end.StartedDialog);
		TalkThrough(talk);
		Run(3);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, cam.CurrentStates);
		Assert.False(end.enabled);
	}

	[Fact]
	public void GroundedOnlyStoryZoneWaitsForTheFallingPlayerToLandAndTogglesItsObjects () {
		PlayerPrefs.SetInt("LandTalk", 1);
		Explore_Movement player = Rig.Player();
		// The player starts at y = 6. While he is not Grounded the talk stays off, and it opens
		// only after he lands near y = 1.
		player.transform.position = new Vector3(0, 6, 0);
		GameObject zone = Obj("Land Talk", y: 3);
		Box(zone, 8, trigger: true);
		DialogScript talk = J08_DialogTests.Talker(zone, "Elizabeth", "Nice landing.");
		GameObject sign = new GameObject("Sign"), wall = new GameObject("Wall");
		sign.SetActive(false);
		Add<StoryDialogPromptScript>(zone, z => {
			Rig.Fill(z);
			z.DialogPref = "LandTalk";
			z.AdditReqs = StoryDialogPromptScript.Addits.MustBeGrounded;
			z.EnablesAtStart = true;
			z.EnableAtStartObjects = new[] { sign };
			z.Disables = true;
			z.DisableObjects = new[] { wall };
		});
		zone.SetActive(true);
		Run(3);
		Assert.NotEqual(Explore_Movement.Exploring_States.Grounded, player.Exp_State);
		Assert.False(talk.enabled);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 300));
		NoErrors();
		Assert.InRange(player.transform.position.y, 0.9f, 1.2f);
		// The sign from EnableAtStartObjects is on while the talk is open. The wall is still on
		// then and goes off only after the talk ends.
		Assert.True(sign.activeSelf && wall.activeSelf);
		TalkThrough(talk);
		Run(2);
		Assert.False(wall.activeSelf);
	}

	// The falling scene's zone: hidden once talked; else the player landing in it starts its talk, which follows him, then enables its objects.
	[Fact]
	public void FallingSceneZoneTalksWhenThePlayerComesFollowsHimAndEnablesItsObjectsAfter () {
		PlayerPrefs.SetInt("FallTalk", 1);
		Explore_Movement player = Rig.Player(x: -3);
		GameObject done = Obj("Old Fall Talk");
		J08_DialogTests.Talker(done, "Elizabeth", "Again?");
		// OldFallTalk is unset and reads 0, so this zone hides at start.
		Add<FallingSceneDialogScr>(done, f => f.DialogPref = "OldFallTalk");
		GameObject exit = new GameObject("Exit");
		exit.SetActive(false);
		GameObject zone = Obj("Fall Talk", x: 1, y: 1);
		Box(zone, 2, trigger: true);
		DialogScript talk = J08_DialogTests.Talker(zone, "Elizabeth", "What a fall.", "Where am I?");
		Add<FallingSceneDialogScr>(zone, f => { f.DialogPref = "FallTalk"; f.Enables = true; f.EnableObjects = new[] { exit }; });
		done.SetActive(true);
		zone.SetActive(true);
		Run(3);
		Assert.False(done.activeSelf);
		Assert.False(talk.enabled);
		// Walking right from x = -3 brings the player into the zone at x = 1 and opens its talk.
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		Run(3);
		Assert.Equal(0, PlayerPrefs.GetInt("FallTalk"));
		// Once the talk is open, FallTalk is 0 and the zone's x matches the player's.
		Assert.Equal(player.transform.position.x, zone.transform.position.x);
		Assert.False(exit.activeSelf);
		TalkThrough(talk);
		Run(2);
		// The exit comes on only after the talk, and the zone is then destroyed.
		Assert.True(exit.activeSelf);
		Assert.True(zone == null);
	}

	// A fade over the screen with the player held, facing its side; after it a dialog at the player starts, or he is let go.
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FadeInHoldAndOutThenStartsItsDialogAtThePlayerOrLetsHimGo (bool enables) {
		Explore_Movement player = Rig.Player(x: 2);
		player.right = true;
		GameObject talker = Obj("Fade Talk");
		DialogScript talk = J08_DialogTests.Talker(talker, "Elizabeth", "Morning already?");
		talker.SetActive(true);
		GameObject bed = new GameObject("Bed");
		bed.SetActive(false);
		GameObject fader = Obj("Fade");
		FadeInAndOutFabScr fade = Add<FadeInAndOutFabScr>(fader, f => {
			Rig.Fill(f);
			for (int i = 0; i < 5; i++)
				f.Values.Add(new FloatsBuilder());
			f.Values[3].ParamValue = 0.2f;
			f.Values[4].ParamValue = 0.25f;
			f.Enablest = enables;
			f.ToEnablers = new[] { bed };
			f.Dialogger = talk;
			f.LookAt = FadeInAndOutFabScr.LookAtDirs.Left;
		});
		fader.SetActive(true);
		Run(3);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		// LookAt Left turns the player from facing right to facing left.
		Assert.True(player.left && !player.right);
		// Mid-fade the filter texture is drawn with alpha above 0.4 and below 1.
		Assert.Contains(GUI.DrawList, d => d.Texture == fade.Filtert && d.Color.a > 0.4f && d.Color.a < 1);
		Assert.True(EngineLoop.RunUntil(() => fade.CurrState == FadeInAndOutFabScr.Staters.Holding, 10));
		Run(5);
		Assert.Equal(FadeInAndOutFabScr.Staters.Holding, fade.CurrState);
		Assert.True(EngineLoop.RunUntil(() => !fader.activeSelf, 30));
		Run(2);
		// After the fader turns off, Enablest true opens the talk at the player's position and
		// turns the bed on. With it false, the player goes back to Exploring and the bed stays
		// off.
		Assert.Equal(enables, talk.enabled);
		Assert.Equal(enables, bed.activeSelf);
		Assert.Equal(enables ? Explore_Movement.Player_States.Interacting : Explore_Movement.Player_States.Exploring, player.Over_State);
		if (enables)
			Assert.Equal(player.transform.position, talker.transform.position);
	}

	static BroBlowieNpcScr BroNpc () {
		GameObject bro = Obj("Bro Blowie NPC", x: 1, y: 1);
		Box(bro, 2, trigger: true);
		Add<tk2dSprite>(bro);
		Add<tk2dSpriteAnimator>(bro);
		J08_DialogTests.Talker(bro, "Bro", "Help my brothers!");
		BroBlowieNpcScr npc = Add<BroBlowieNpcScr>(bro, b => {
			Rig.Fill(b);
			b.EnablingPref = new PrefsBuilderScript("BroFree", 1);
			b.RequestedHelpPref = new PrefsBuilderScript("BroAsked", 1);
			b.FadingAnim = "Bro Fade";
			b.FadeTime = 0.5f;
			// Both lights start at 2 so the fade can be measured against that.
			b.FrontLight.intensity = b.BackLight.intensity = 2;
		});
		bro.SetActive(true);
		return npc;
	}

	[Fact]
	public void BroBlowieAsksForHelpOnTheInteractKeyThenFadesAwayWithHisLights () {
		PlayerPrefs.SetInt("BroFree", 1);
		Explore_Movement player = Rig.Player();
		BroBlowieNpcScr bro = BroNpc();
		DialogScript talk = bro.GetComponent<DialogScript>();
		Run(3);
		Assert.True(bro.TalkIcon.activeSelf);
		Press(KeyCode.Return);
		Assert.True(talk.enabled);
		Assert.Equal(1, PlayerPrefs.GetInt("BroAsked"));
		Assert.True(player.right && bro.GetComponent<tk2dSprite>().FlipX);
		TalkThrough(talk);
		Assert.Equal(BroBlowieNpcScr.Staters.Fading, bro.CurrState);
		Assert.Equal("Bro Fade", bro.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		EngineLoop.RunSeconds(0.25f);
		// A quarter second into FadeTime 0.5 is halfway: alpha is between 0.3 and 0.7 and the
		// front light near half of 2.
		Assert.InRange(bro.GetComponent<tk2dSprite>().color.a, 0.3f, 0.7f);
		Assert.InRange(bro.FrontLight.intensity, 0.6f, 1.4f);
		Assert.True(EngineLoop.RunUntil(() => !bro.gameObject.activeSelf, 30));
		NoErrors();
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 1)]
	public void BroBlowieIsGoneWhenNotFreedOrAlreadyAsked (int free, int asked) {
		// Not freed (0, 0) or already asked (1, 1): either way he is inactive after three steps.
		PlayerPrefs.SetInt("BroFree", free);
		PlayerPrefs.SetInt("BroAsked", asked);
		Rig.Player();
		BroBlowieNpcScr bro = BroNpc();
		Run(3);
		Assert.False(bro.gameObject.activeSelf);
	}

	// The maze block: at its fall line the grass falls back and the way through shows; once done it stays so.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void JungleMazeGrassFallsAtItsDialogLineAndStaysDown (bool done) {
		if (done)
			PlayerPrefs.SetInt("MazeOpen", 1);
		Rig.Player();
		GameObject talker = Obj("Maze Talk");
		DialogScript talk = J08_DialogTests.Talker(talker, "Tim", "Look!", "It falls!", "Go on.");
		talker.SetActive(true);
		GameObject way = new GameObject("Way"), grass = Obj("Grass");
		Add<SpriteFallBackScr>(grass, f => { f.MaxSpeed = 20; f.SpeedAdder = 400; f.enabled = false; });
		grass.SetActive(true);
		JungleMazeBlockManager maze = Add<JungleMazeBlockManager>(Obj("Maze Block"), m => {
			m.Dialogger = talk; m.FallDialogNumber = 1; m.CheckPref = new PrefsBuilderScript("MazeOpen", 1); m.TransistObjt = way; m.GrassObjt = grass;
		});
		maze.gameObject.SetActive(true);
		Run(2);
		Assert.Equal(done, way.activeSelf);
		Assert.Equal(!done, grass.activeSelf);
		Assert.Equal(!done, maze.enabled);
		if (done)
			return;
		talk.enabled = true;
		Run(3);
		Assert.Equal(JungleMazeBlockManager.Staters.Talking, maze.CurrState);
		Assert.False(way.activeSelf);
		// Two Returns reach page 1, FallDialogNumber: the way shows, the manager is Done, and the
		// grass then falls until it turns off.
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Run(2);
		Assert.True(way.activeSelf);
		Assert.Equal(JungleMazeBlockManager.Staters.Done, maze.CurrState);
		Assert.True(EngineLoop.RunUntil(() => !grass.activeSelf, 100));
		NoErrors();
	}

	[Fact]
	public void WhenEveryQuestBlowieIsFoundTheFinalBlowieTakesTheStartOnesPlace () {
		GameObject start = new GameObject("Start Blowie"), final = new GameObject("Final Blowie"), b1 = new GameObject("Blowie 1"), b2 = new GameObject("Blowie 2");
		final.SetActive(false);
		b2.SetActive(false);
		GameObject swapper = Obj("Blowie Swapper");
		Add<QuestBlowieSwapper>(swapper, q => { q.StartBlowie = start; q.FinalBlowie = final; q.QuestBlowies = new[] { b1, b2 }; });
		swapper.SetActive(true);
		Run(3);
		// Blowie 2 is still off, so nothing swaps. Once every quest blowie is active, start goes
		// off, final comes on and the swapper turns itself off.
		Assert.True(start.activeSelf && !final.activeSelf && swapper.activeSelf);
		b2.SetActive(true);
		Run(1);
		Assert.True(!start.activeSelf && final.activeSelf && !swapper.activeSelf);
	}

	[Fact]
	public void AfterTheKidnappersFirstTalkTheCameraLooksBetweenThePlayerAndThePuzzleMan () {
		Explore_Movement player = Rig.Player();
		Character_Follow cam = Camera.main.GetComponent<Character_Follow>();
		GameObject talker = Obj("Kidnapper Talk");
		DialogScript talk = J08_DialogTests.Talker(talker, "Puzzle Man", "You are mine!");
		talker.SetActive(true);
		GameObject anchor = new GameObject("Anchor"), puzzleMan = new GameObject("Puzzle Man");
		puzzleMan.transform.position = new Vector3(6, 3, 0);
		PuzzleManKidnapperStartScr start = Add<PuzzleManKidnapperStartScr>(Obj("Kidnapper Start"), k => { k.AnchorObjt = anchor; k.PuzzleMan = puzzleMan; k.FirstTalker = talk; });
		start.gameObject.SetActive(true);
		Run(3);
		talk.enabled = true;
		Run(2);
		Assert.Equal(PuzzleManKidnapperStartScr.Staters.FirstTalking, start.CurrState);
		TalkThrough(talk);
		Assert.Equal(PuzzleManKidnapperStartScr.Staters.PuzzleTakeOver, start.CurrState);
		// The anchor sits halfway between the player and the puzzle man at (6, 3, 0), and the
		// camera follows it.
		Assert.Equal(Vector3.Lerp(player.transform.position, puzzleMan.transform.position, 0.5f), anchor.transform.position);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, cam.CurrentStates);
		Assert.Same(anchor, cam.OtherToFollow);
	}

	// Little Tim talks by himself, the HUD hidden meanwhile; after it he plays his last anim, walks off, the HUD and camera come
	// back, then his sound, the objects he enables, the player let go, and he is gone.
	[Fact]
	public void LittleTimTalksWithTheHudHiddenThenWalksOffAndGivesThePlayerBack () {
		Explore_Movement player = J05_SaveLoadTests.SavingPlayer();
		Character_Follow cam = Camera.main.GetComponent<Character_Follow>();
		GameObject door = new GameObject("Door");
		door.SetActive(false);
		GameObject tim = Obj("Little Tim", x: 2, y: 1);
		Add<tk2dSpriteAnimator>(tim);
		Add<AudioSource>(tim);
		DialogScript talk = J08_DialogTests.Talker(tim, "Tim", "Hi sis!");
		LittleTimDialogsAnim anim = Add<LittleTimDialogsAnim>(tim, t => {
			Rig.Fill(t);
			t.TargetPosition = new Vector3(6, 1, 0); t.Speed = 2; t.FinalAnimation = "Tim Run"; t.Disappears = true; t.ObjectsToEnable = new[] { door };
		});
		tim.SetActive(true);
		Run(3);
		// GuiCharacterElements and GuiCharacterElements3 are off before the talk; after Tim walks
		// off, GuiCharacterElements2 is on.
		Assert.False(player.GetComponent<GuiCharacterElements>().enabled || player.GetComponent<GuiCharacterElements3>().enabled);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 40));
		Run(2);
		Assert.Equal("Tim Tim Idle", tim.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		// The camera is set to FollowingOther by hand so that its return to FollowingPlayer can be
		// checked.
		cam.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		TalkThrough(talk);
		Assert.Equal("Tim Run", tim.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		EngineLoop.RunSeconds(0.6f);
		Assert.True(tim.transform.position.x > 3);
		Assert.True(player.GetComponent<GuiCharacterElements2>().enabled);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cam.CurrentStates);
		Assert.False(door.activeSelf);
		// The AudioSource is kept before Tim is destroyed so its last one-shot can still be read
		// afterwards.
		AudioSource au = tim.audio;
		Assert.True(EngineLoop.RunUntil(() => tim == null, 150));
		NoErrors();
		Assert.Same(anim.HitsSound, au.LastOneShot);
		Assert.True(door.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
	}

	// After an NPC's talk (or at once) it plays its leaving anim, then it is gone and leaves an item where it stood.
	[Theory]
	[InlineData(MakePlayAndDispAfterTalk.TypeOfMakePlay.PlayAfterTalk, MakePlayAndDispAfterTalk.AdditionalActions.Both)]
	[InlineData(MakePlayAndDispAfterTalk.TypeOfMakePlay.PlayOnWake, MakePlayAndDispAfterTalk.AdditionalActions.SpawnItem)]
	public void NpcPlaysItsLeavingAnimThenIsGoneLeavingAnItem (MakePlayAndDispAfterTalk.TypeOfMakePlay type, MakePlayAndDispAfterTalk.AdditionalActions extra) {
		Rig.Player();
		GameObject npc = Obj("Ghost Kid", x: 4, y: 1);
		Add<tk2dSpriteAnimator>(npc);
		DialogScript talk = J08_DialogTests.Talker(npc, "Kid", "Bye!");
		NpcConversationScript conv = Add<NpcConversationScript>(npc, c => { Rig.Fill(c); Rig.Hold(c.TalkIcon, true, typeof(tk2dSprite), typeof(ActionIconChangerOnInput)); });
		npc.SetActive(true);
		GameObject key = Obj("Key Fab");
		EngineLoop.MakeAsset(key);
		GameObject gate = new GameObject("Gate"), path = new GameObject("Path");
		path.SetActive(false);
		GameObject maker = Obj("Kid Leaver");
		Add<AudioSource>(maker);
		Add<MakePlayAndDispAfterTalk>(maker, m => {
			Rig.Fill(m);
			m.TargetObject = npc; m.AnimToPlay = "Kid Vanish"; m.TypeOfPlay = type; m.ExtraAction = extra; m.SpawnItem = key.transform;
			m.EnableObjects = new[] { path }; m.DisableObjects = new[] { gate };
		});
		maker.SetActive(true);
		Run(1);
		// After one step the NPC's conversation and talk icon are off in both cases.
		Assert.False(conv.enabled || conv.TalkIcon.activeSelf);
		if (type == MakePlayAndDispAfterTalk.TypeOfMakePlay.PlayAfterTalk) {
			Run(5);
			Assert.True(maker.audio.isPlaying && maker.audio.loop);
			Assert.True(npc.activeSelf);
			talk.enabled = true;
			Run(2);
			TalkThrough(talk);
		}
		Assert.True(EngineLoop.RunUntil(() => !maker.activeSelf, 20));
		NoErrors();
		Assert.False(npc.activeSelf);
		GameObject item = GameObject.Find("Key Fab(Clone)");
		// The item is spawned at the NPC's spot (4, 1), with z at -0.091.
		Assert.Equal(new Vector3(4, 1, -0.091f), item.transform.position);
		bool both = extra == MakePlayAndDispAfterTalk.AdditionalActions.Both;
		// Both turns the path on and the gate off; SpawnItem alone leaves both as they were.
		Assert.True(path.activeSelf == both && gate.activeSelf == !both);
	}
}
