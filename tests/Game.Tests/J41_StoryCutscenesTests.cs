/*
 * Exercises the game's story cutscene managers by building each scene's cast in a test scene,
 * stepping engine frames and checking the state machine, the dialog text, the camera mode, the
 * player's state and the PlayerPrefs written. Each fact builds its objects with SceneTest helpers,
 * sets the numbered Values tuning slots to small numbers so the run stays short, then advances
 * with Run or EngineLoop.RunUntil. Dialogs are driven through J40_IntroCutscenesTests.Play or the
 * local TalkTo helper. Shared builders (Thing, Gate, Npc, Gated, FirstLabScene, SecondLabScene,
 * FirstDoor) wire common casts so that a played scene and a seen or disabled scene can be checked
 * against the same setup. Prefs written before a scene is activated decide whether it plays, skips
 * itself or turns itself off.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Every fact builds its own cast, steps frames and asserts on scene states, prefs and camera
/// modes. None of them shares objects with another fact.
/// </summary>
public class J41_StoryCutscenesTests : SceneTest {
	/// <summary>
	/// Builds a named object at (x, y) and passes it through Rig.Hold with the given component
	/// types. Several scenes use it for their walk-on characters, bosses and props.
	/// </summary>
	static GameObject Thing (string name, float x, float y = 1, params System.Type[] parts) {
		return Rig.Hold(Obj(name, x: x, y: y), true, parts);
	}

	// a closed story gate (its pref 1), rising 2 at speed 4 when told
	static StoryGateManagerScr Gate (string pref, float x) {
		// The pref is written before the gate object exists, so the gate reads it as closed from
		// its first frame. The tree hub test later expects the scene to reset this pref to 0.
		PlayerPrefs.SetInt(pref, 1);
		GameObject g = Obj(pref, x: x, y: 3);
		Box(g).size = new Vector3(0.5f, 2, 1);
		// The gate starts at y 3 and rises by Values[0] = 2, so an opened gate is expected near y
		// 5. The tree hub test accepts 5 to 5.2 for this.
		StoryGateManagerScr gate = Add<StoryGateManagerScr>(g, s => { Rig.Fill(s); s.GatePref = pref; s.Values[0].ParamValue = 2; s.Values[1].ParamValue = 4; });
		Add<AudioSource>(g);
		g.SetActive(true);
		return gate;
	}

	[Fact]
	public void TheTreeHubSceneRunsItsTalksOpensBothGatesAndIsNotPlayedAgain () {
		PlayerPrefs.SetInt("TreeHubAble", 1);
		Explore_Movement m = Rig.Player();
		GameObject talker = Obj("Tree Hub Dialog");
		DialogScript talk = J40_IntroCutscenesTests.Talker(talker, "-");
		talker.SetActive(true);
		// The two gates sit on opposite sides of the hub, at x -12 and x 12. Both start closed,
		// and the scene opens them one after the other.
		StoryGateManagerScr shield = Gate("ShieldGate", -12), sling = Gate("SlingGate", 12);
		GameObject man = Obj("Tree Hub Scene", x: 3, y: 1.5f);
		Box(man, trigger: true);
		TreeHubSceneManagerScr hub = Add<TreeHubSceneManagerScr>(man, h => {
			Rig.Fill(h);
			h.AblingPref = "TreeHubAble";
			h.TimPref = "TimInTreeHub";
			// Tim's object starts hidden. The test expects the first talk to show him and expects
			// him hidden again by the time the shield gate is awaited.
			h.TimObjt = Thing("Tim", 5);
			h.TimObjt.SetActive(false);
			h.TimBeatenObjt = Thing("Tim Beaten", 7);
			h.AntBoss = Thing("Ant Rover", 9, 1, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
			h.MothBoss = Thing("Moth Queen", -9);
			h.AntLeavePos = new Vector3(10, 1, 0);
			h.MothLeavePos = new Vector3(-10, 1, 0);
			h.DialogObjt = talker;
			h.ShieldGate = shield;
			h.SlingGate = sling;
			h.Dialogs = new List<DialogPrefChooserScript>();
			// Seven talks are prepared and named Talk 0 to Talk 6, so the first one shows up as
			// "Talk 0" on the shared talker.
			for (int i = 0; i < 7; i++)
				h.Dialogs.Add(new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("Talk " + i) });
			h.Values[3].ParamValue = 1;		// camera arrival margin
			// All seven wait slots are set to 0.2 seconds, which keeps every pause in the scene
			// short enough for the frame caps below.
			foreach (int wait in new[] { 4, 5, 7, 8, 9, 11, 12 })
				h.Values[wait].ParamValue = 0.2f;
			h.Values[6].ParamValue = h.Values[13].ParamValue = h.Values[14].ParamValue = 2;	// leaving speeds
			h.Values[10].ParamValue = 0.1f;	// fade step
			h.Values[16].ParamValue = 0.5f;	// camera speed for the bosses
		});
		man.SetActive(true);
		// The player has not yet entered the trigger at (3, 1.5), so after six frames the scene
		// must still be waiting for him.
		Run(6);
		Assert.Equal(TreeHubSceneManagerScr.Staters.AwaitingPlayer, hub.CurrState);
		// Moving the player to (3, 3) puts him in the scene's trigger box, and that starts the
		// cutscene.
		m.transform.position = new Vector3(3, 3, 0);
		// RunUntil stops after 100 frames and returns false if the dialog never opens, and the
		// assert then fails the test.
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		NoErrors();
		Assert.Equal(TreeHubSceneManagerScr.Staters.ElizabethTalking1, hub.CurrState);
		Assert.True(hub.TimObjt.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		Assert.Equal("Talk 0", talk.Dialogs[0].Line1);
		// The dialog is played until the scene waits on the shield gate. At that point only the
		// shield gate is rising, while the sling gate is still closed.
		J40_IntroCutscenesTests.Play(() => hub.CurrState == TreeHubSceneManagerScr.Staters.AwaitingShieldGate, talk);
		Assert.False(hub.TimObjt.activeSelf);
		Assert.Equal(StoryGateManagerScr.Staters.Rising, shield.CurrState);
		Assert.Equal(StoryGateManagerScr.Staters.Closed, sling.CurrState);
		// The scene object deactivates itself when the whole sequence ends, so playing the dialog
		// until then covers both gates and the bosses leaving.
		J40_IntroCutscenesTests.Play(() => !man.activeSelf, talk);
		Assert.Equal(0, PlayerPrefs.GetInt("TreeHubAble"));
		Assert.Equal(1, PlayerPrefs.GetInt("TimInTreeHub"));
		foreach (StoryGateManagerScr gate in new[] { shield, sling }) {
			Assert.Equal(StoryGateManagerScr.Staters.Open, gate.CurrState);
			Assert.Equal(0, PlayerPrefs.GetInt(gate.GatePref));
			// Each gate started at y 3 and rose by 2, so y should land between 5 and 5.2.
			Assert.InRange(gate.transform.position.y, 5, 5.2f);
		}
		// Both bosses leave toward AntLeavePos and MothLeavePos and must be hidden at the end. The
		// camera and the player's control must also be handed back.
		Assert.False(hub.AntBoss.activeSelf || hub.MothBoss.activeSelf);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
	}

	[Fact]
	public void WithoutItsAblingPrefTheTreeHubSceneTurnsItselfOff () {
		Rig.Player();
		GameObject man = Obj("Tree Hub Scene");
		// This fact writes no TreeHubAble pref. The scene has to deactivate its own object within
		// two frames.
		Add<TreeHubSceneManagerScr>(man, h => { Rig.Fill(h); h.AblingPref = "TreeHubAble"; });
		man.SetActive(true);
		Run(2);
		Assert.False(man.activeSelf);
	}

	[Fact]
	public void TheFinaleTalksWalksThePlayerOutShowsTheEndTextUntilAKeyIsPressedAndLoadsTheNextScene () {
		Explore_Movement m = Rig.Player();
		// A movement speed is given so the finale has a pace for walking the player out to
		// Values[6] = 3.
		m.Movement_Speed = 3;
		GameObject talker = Obj("Finale Dialog");
		DialogScript talk = J40_IntroCutscenesTests.Talker(talker, "Thank you.");
		talker.SetActive(true);
		GameObject man = Obj("Finale");
		FinaleSceneManagerScr fin = Add<FinaleSceneManagerScr>(man, f => {
			Rig.Fill(f);
			f.DialogObjt = talker;
			f.PlayerS = null;	// it finds the player
			f.NextScene = Resources.Load<Texture2D>("Credits");	// the scene asset, loaded by its name
			f.FinText.ParamText = "Fin";
			f.Values[3].ParamValue = f.Values[4].ParamValue = 0.2f;	// holds before and after the talk
			f.Values[5].ParamValue = 2;		// fade speed
			f.Values[6].ParamValue = 3;		// where the player walks out
		});
		man.SetActive(true);
		// The finale has no trigger box. It starts its talk by itself, without the player moving.
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		// The dialog is played until the scene reaches FinHolding. By then the player object has
		// been deactivated after walking out.
		J40_IntroCutscenesTests.Play(() => fin.CurrState == FinaleSceneManagerScr.Staters.FinHolding, talk);
		Assert.False(m.gameObject.activeSelf);
		// Thirty more frames pass without input. The scene must stay in FinHolding and keep
		// drawing "Fin" at full alpha, so only a key press can move it on.
		Run(30);
		Assert.Equal(FinaleSceneManagerScr.Staters.FinHolding, fin.CurrState);
		Assert.Contains(GUI.DrawList, d => d.Text == "Fin" && d.Color.a >= 1);
		Press(KeyCode.Space);
		// After Space, the scene loads the level named by NextScene. The loaded list must hold
		// only "Credits", the name of the loaded asset.
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 100));
		NoErrors();
		Assert.Equal(new[] { "Credits" }, Application.LoadedLevels);
	}
	// an NPC as the lab scenes hold it: sprite, animator, talk trigger, its dialog and its (filled) conversation with a talk icon
	static GameObject Npc (string name, float x, bool active, params System.Type[] more) {
		// The NPC stands at y 1 with a trigger box. Its DialogScript is built through J40's Talker
		// with a single "Hello" page.
		GameObject npc = Obj(name, x: x, y: 1);
		Box(npc, trigger: true);
		J40_IntroCutscenesTests.Talker(npc, "Hello");
		Rig.Hold(npc, false, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(NpcConversationScript));
		// Any extra component types are added and filled one by one, for example TheTimsAnimsScr
		// for Tim.
		foreach (System.Type t in more)
			Rig.Fill((MonoBehaviour)npc.AddComponent(t));
		// The conversation's talk icon gets its own sprite and input icon changer. The ice scene
		// later checks that this icon is shown again.
		Rig.Hold(npc.GetComponent<NpcConversationScript>().TalkIcon, true, typeof(tk2dSprite), typeof(ActionIconChangerOnInput));
		// The active flag lets each test choose who is on stage at the start, for example a hidden
		// Tim in the first lab scene.
		npc.SetActive(active);
		return npc;
	}

	static MainLabFirstSceneManager FirstLabScene (out DialogScript talk) {
		// Shared by the played and the seen first-lab tests. It builds a shared talker, a trigger
		// at y 1, a hidden Timothy at x -3 and a visible Frankie at x 3.
		GameObject talker = Obj("Lab Dialog");
		talk = J40_IntroCutscenesTests.Talker(talker, "-");
		talker.SetActive(true);
		GameObject man = Obj("Lab First Scene", y: 1);
		Box(man, 2, trigger: true);
		MainLabFirstSceneManager lab = Add<MainLabFirstSceneManager>(man, l => {
			Rig.Fill(l);
			// The cutscene pref LabSceneSeen is written as 1 when the scene finishes. If it is
			// already 1 at start, the scene skips itself.
			l.CutscenePref = new PrefsBuilderScript("LabSceneSeen", 1);
			l.CameraMan = Camera.main.GetComponent<Character_Follow>();
			l.DialogObjt = talker;
			l.Timothy = Npc("Timothy", -3, false, typeof(TheTimsAnimsScr));
			l.Frankie = Npc("Frankie", 3, true);
			// The first talk has two pages and the final talk has one. Values[9] = 1 makes Tim
			// come in on the first talk's second page.
			l.Dialogs = new List<DialogPrefChooserScript> {
				new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("Hi Frankie", "Where is Tim?") },
				new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("Here I am") } };
			l.Values[3].ParamValue = 5;		// camera distance
			l.Values[7].ParamValue = 1;		// Tim walks to x 1
			l.Values[8].ParamValue = 4;		// at speed 4
			l.Values[9].ParamValue = 1;		// he comes in at the second line
		});
		man.SetActive(true);
		return lab;
	}

	[Fact]
	public void TheFirstLabSceneTalksBringsTimToHisConsoleTalksAgainAndWritesItsCutscenePref () {
		Explore_Movement m = Rig.Player();
		MainLabFirstSceneManager lab = FirstLabScene(out DialogScript talk);
		// Three frames are enough for the scene to start talking without the player being moved.
		Run(3);
		Assert.Equal(MainLabFirstSceneManager.Staters.FirstTalking, lab.CurrState);
		Assert.True(talk.enabled);
		Assert.Equal("Hi Frankie", talk.Dialogs[0].Line1);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		// During the first talk, none of the three Tim objects may be visible. The camera must
		// already be following someone other than the player.
		Assert.False(lab.PreSceneTimothy.activeSelf || lab.PostSceneTimothy.activeSelf || lab.Timothy.activeSelf);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, lab.CameraMan.CurrentStates);
		J40_IntroCutscenesTests.Play(() => lab.CurrState == MainLabFirstSceneManager.Staters.FinalTalking, talk);
		Assert.True(lab.Timothy.activeSelf);
		Assert.True(lab.Timothy.transform.position.x >= 1);
		Assert.Equal("Here I am", talk.Dialogs[0].Line1);
		Run(1);
		// One frame into the final talk, Tim's animation script must be in its talking idle state.
		Assert.Equal(TheTimsAnimsScr.OverStaters.TalkingIdle, lab.Timothy.GetComponent<TheTimsAnimsScr>().CurrOverState);	// Tim talks along
		// The pref is still 0 during the final talk, so it is only written once the scene reaches
		// Done.
		Assert.Equal(0, PlayerPrefs.GetInt("LabSceneSeen"));
		J40_IntroCutscenesTests.Play(() => lab.CurrState == MainLabFirstSceneManager.Staters.Done, talk);
		Run(3);
		Assert.Equal(1, PlayerPrefs.GetInt("LabSceneSeen"));
		// Both NPCs get their own conversations back when the scene ends, and the camera returns
		// to the player.
		Assert.True(lab.Timothy.GetComponent<NpcConversationScript>().enabled && lab.Frankie.GetComponent<NpcConversationScript>().enabled);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, lab.CameraMan.CurrentStates);
	}

	[Fact]
	public void ASeenFirstLabSceneHidesItselfAndThePreSceneTim () {
		// The scene is marked as seen before it is built, so it must skip itself.
		PlayerPrefs.SetInt("LabSceneSeen", 1);
		Rig.Player();
		MainLabFirstSceneManager lab = FirstLabScene(out DialogScript talk);
		Run(3);
		Assert.Equal(MainLabFirstSceneManager.Staters.Done, lab.CurrState);
		// A seen scene deactivates its own object and the pre-scene Tim, and it never opens the
		// talk.
		Assert.False(lab.gameObject.activeSelf || lab.PreSceneTimothy.activeSelf);
		Assert.False(talk.enabled);
	}
	// Mr Stitches' speech: the won side's speech (its pref 1) plays after a fade; the end writes that side's prefs and loads NextScene.
	[Theory]
	[InlineData("GreenWon", "GreenEnd")]
	[InlineData("BlueWon", "BlueEnd")]
	public void TheSpeechOfTheWonSidePlaysThenWritesThatSidesEndPrefsAndLoadsTheNextScene (string won, string endPref) {
		// SpeechOn enables the speech. The won pref picks which side's speech plays and which end
		// prefs get written.
		PlayerPrefs.SetInt("SpeechOn", 1);
		PlayerPrefs.SetInt(won, 1);
		// Level marks "Speech Hall" as the current level. The final asserts expect it both as the
		// first loaded level and as PastScene.
		J05_SaveLoadTests.Level("Speech Hall");
		Explore_Movement m = J05_SaveLoadTests.SavingPlayer();
		// A health of 7 is set so the test can check that the scene saves it into TempCurrHealth
		// before leaving.
		m.GetComponent<PlayerHeatlhScript>().CurrentHealth = 7;
		GameObject talker = Obj("Speech Dialog");
		DialogScript talk = J40_IntroCutscenesTests.Talker(talker, "-");
		talker.SetActive(true);
		GameObject stitches = Thing("Mr Stitches", 6, 1, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		GameObject man = Obj("Speech Manager", y: 1);
		Box(man, 2, trigger: true);
		SpeechManagerScr speech = Add<SpeechManagerScr>(man, s => {
			Rig.Fill(s);
			s.SpeechPref = new PrefsBuilderScript("SpeechOn", 1);
			// The order matters. Index 0, GreenWon, pairs with SpeechObjts[0] ("Speech 0"), and
			// index 1, BlueWon, pairs with "Speech 1".
			s.SpeechesPreffers = new List<PrefsBuilderScript> { new PrefsBuilderScript("GreenWon", 1), new PrefsBuilderScript("BlueWon", 1) };
			s.GreenEndSpeechPrefs = new List<PrefsBuilderScript> { new PrefsBuilderScript("GreenEnd", 1) };
			s.BlueEndSpeechPrefs = new List<PrefsBuilderScript> { new PrefsBuilderScript("BlueEnd", 1) };
			// The scene switcher is placed at x 2. Once the scene reaches FirstWait, the player is
			// expected to stand at that x.
			s.SceneSwitcher.transform.position = new Vector3(2, 1, 0);
			s.MrStitches = stitches;
			s.DialogObjt = talker;
			s.NextScene = "Town After Speech";
			s.SpeechObjts = new GameObject[2];
			for (int i = 0; i < 2; i++) {
				// Each speech part starts inactive under the manager, and the scene shows the one
				// that matches the won pref. Every part points at the same Mr Stitches object.
				GameObject part = new GameObject("Speech " + i);
				part.SetActive(false);
				part.transform.parent = man.transform;
				SpeechTalkingScr said = part.AddComponent<SpeechTalkingScr>();
				said.MrStitches = stitches;
				said.Speech = J40_IntroCutscenesTests.Pages("Speech " + i);
				s.SpeechObjts[i] = part;
			}
			s.Values[1].ParamValue = 0.25f;		// fade step
			s.Values[2].ParamValue = s.Values[3].ParamValue = 0.2f;	// holds
		});
		man.SetActive(true);
		// Within 20 frames the scene must reach FirstWait. It hides the scene switcher and points
		// the camera at Mr Stitches.
		Assert.True(EngineLoop.RunUntil(() => speech.CurrState == SpeechManagerScr.Staters.FirstWait, 20));
		Assert.False(speech.SceneSwitcher.activeSelf);
		Assert.Equal(2, m.transform.position.x, 2);
		Assert.Same(stitches, Camera.main.GetComponent<Character_Follow>().OtherToFollow);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		Assert.Equal(won == "GreenWon" ? "Speech 0" : "Speech 1", talk.Dialogs[0].Line1);
		// "Speech Hall" is already the first entry, so a second loaded level means the speech has
		// finished and moved on.
		J40_IntroCutscenesTests.Play(() => Application.LoadedLevels.Count > 1, talk);
		Assert.Equal(new[] { "Speech Hall", "Town After Speech" }, Application.LoadedLevels);
		Assert.Equal(1, PlayerPrefs.GetInt(endPref));
		// Only the won side's end prefs are written, so the other side's pref stays 0. SpeechOn is
		// cleared to 0.
		Assert.Equal(0, PlayerPrefs.GetInt(endPref == "GreenEnd" ? "BlueEnd" : "GreenEnd"));
		Assert.Equal(0, PlayerPrefs.GetInt("SpeechOn"));
		Assert.Equal("Speech Hall", PlayerPrefs.GetString("PastScene"));
		Assert.Equal(7, PlayerPrefs.GetInt("TempCurrHealth"));
		// The player is still in the Interacting state when the next scene is loaded.
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
	}

	[Fact]
	public void WithoutItsSpeechPrefTheSpeechLeavesTheSceneSwitcherOnAndTurnsItselfOff () {
		Rig.Player();
		GameObject man = Obj("Speech Manager", y: 1);
		// No SpeechOn pref is written in this fact, so the speech must not play.
		SpeechManagerScr speech = Add<SpeechManagerScr>(man, s => { Rig.Fill(s); s.SpeechPref = new PrefsBuilderScript("SpeechOn", 1); });
		speech.SceneSwitcher.SetActive(false);
		man.SetActive(true);
		Run(2);
		Assert.True(speech.SceneSwitcher.activeSelf);
		Assert.False(man.activeSelf);
	}
	[Fact]
	public void TheIceStoneSceneTalksMakesTheStoneAppearWithAFlashGivesItAndWritesItsPrefs () {
		Explore_Movement m = Rig.Player();
		GameObject second = Rig.Wired("Secondary Au Source", "Untagged", typeof(AudioSource));
		GameObject talker = Obj("Ice Dialog");
		DialogScript talk = J40_IntroCutscenesTests.Talker(talker, "-");
		talker.SetActive(true);
		GameObject spawner = Obj("Player Spawner");
		ScenePlayerSpawner fade = Add<ScenePlayerSpawner>(spawner);
		fade.GuiColor.a = 1;
		GameObject flash = Obj("Flash");
		EngineLoop.MakeAsset(flash);
		GameObject stone = Obj("Ice Stone", x: 8, y: 3);
		Add<TransformLerperScr>(stone, l => { l.Speed = 0.5f; l.enabled = false; });
		GameObject man = Obj("Ice Stone Scene");
		IceStoneCutsceneManagerScr ice = Add<IceStoneCutsceneManagerScr>(man, c => {
			Rig.Fill(c);
			c.SpawnerScr = fade;
			c.TheStoneObjt = stone;
			c.FlashFab = flash.transform;
			c.DialogObjt = talker;
			c.AfterStitches = Npc("Stitches", -2, true);
			c.AfterTBur = Npc("TBur", 2, true);
			c.AfterStitches.GetComponent<NpcConversationScript>().enabled = c.AfterTBur.GetComponent<NpcConversationScript>().enabled = false;
			c.PlayerStartPos = new Vector3(4, 1, 0);
			c.Dialogs = new List<DialogPrefChooserScript> { new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("Look!", "A stone of ice.", "Take it.") } };
			c.PrefToSetList = new List<PrefsBuilderScript> { new PrefsBuilderScript("GotIceStone", 1) };
			c.Values[3].ParamValue = 0.2f;	// wait before the talk
			c.Values[6].ParamValue = 1;		// the stone appears at the second line
			c.Values[7].ParamValue = 2;		// and is given at the third
		});
		man.SetActive(true);
		Run(5);
		Assert.Equal(IceStoneCutsceneManagerScr.Staters.AwaitingFade, ice.CurrState);
		Assert.Equal(4, m.transform.position.x, 2);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		fade.GuiColor.a = 0;
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 30));
		Assert.Equal("Look!", talk.Dialogs[0].Line1);
		Assert.False(stone.activeSelf);
		// CurrentDialog 2 is the third page. The stone is set to appear at index 1 (Values[6]) and
		// is given at index 2 (Values[7]).
		J40_IntroCutscenesTests.Play(() => talk.CurrentDialog == 2, talk);
		Run(2);
		Assert.True(stone.activeSelf && stone.GetComponent<TransformLerperScr>().enabled);
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Flash(Clone)" && t.gameObject.activeSelf);
		Assert.Contains(ice.Sounds[0].Clip, second.audio.OneShots);
		// The stone started at x 8. Lerping at speed 0.5 has to carry it below x 7 by now.
		Assert.True(stone.transform.position.x < 7);
		J40_IntroCutscenesTests.Play(() => !talk.enabled, talk);
		Run(10);
		// After the talk ends, the scene waits in AwaitingStone until the stone object goes
		// inactive.
		Assert.Equal(IceStoneCutsceneManagerScr.Staters.AwaitingStone, ice.CurrState);
		// Deactivating the stone is what the scene reads as the player taking it. That moves it to
		// FinalFading and writes GotIceStone.
		stone.SetActive(false);	// the player takes it
		Run(2);
		Assert.Equal(IceStoneCutsceneManagerScr.Staters.FinalFading, ice.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("GotIceStone"));
		foreach (GameObject npc in new[] { ice.AfterStitches, ice.AfterTBur }) {
			NpcConversationScript conv = npc.GetComponent<NpcConversationScript>();
			Assert.True(conv.enabled && conv.TalkIcon.activeSelf);
			Assert.Equal(NpcConversationScript.OffDialogBoxMode.Normal, conv.OffMode);
		}
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		// A few more frames run after FinalFading, so any error in the fading state is still
		// reached.
		Run(3);
	}

	[Fact]
	public void TheIceTextFloatsUpAndGoesBackToItsPoolAfterItsTime () {
		GameObject fab = Obj("Ice Text");
		// The text rises at speed 2 and lives for 0.3 seconds.
		Add<IceTextDisper>(fab, d => { d.Speed = 2; d.Timert = 0.3f; });
		EngineLoop.MakeAsset(fab);
		IceTextDisper text = ObjectPool.Spawn(fab.GetComponent<IceTextDisper>(), Vector3.zero);
		EngineLoop.RunSeconds(0.2f);
		// After 0.2 seconds at speed 2, the text should have risen about 0.4. The test accepts 0.3
		// to 0.5.
		Assert.InRange(text.transform.position.y, 0.3f, 0.5f);
		Assert.True(text.gameObject.activeSelf);
		EngineLoop.RunSeconds(0.2f);
		NoErrors();
		// By 0.4 seconds the 0.3 second lifetime is over, so the text is inactive and back in its
		// pool.
		Assert.False(text.gameObject.activeSelf);
		Assert.Same(text, ObjectPool.Spawn(fab.GetComponent<IceTextDisper>(), Vector3.zero));
	}

	// Puzzle Man leaving the hallway (as EndsHallwayIntroManagerScr makes him): to the hole at x 38.5, down it, gone.
	[Fact]
	public void PuzzleManLeavesTheHallwayDownTheHoleAndIsGone () {
		GameObject pm = Obj("Puzzle Man", x: 30, y: 1);
		// The two Values are given as 10 and 0.3. The test only relies on where he stops and where
		// he ends up.
		HallwayPuzzleManScr man = Add<HallwayPuzzleManScr>(pm, h => { Rig.Fill(h); h.Values[0].ParamValue = 10; h.Values[1].ParamValue = 0.3f; });
		pm.SetActive(true);
		Run(5);
		// While he is not leaving, Puzzle Man keeps his start x of 30.
		Assert.Equal(30, pm.transform.position.x);
		// Setting OverStates to Leaving starts the walk to the hole, as the comment above says
		// EndsHallwayIntroManagerScr does.
		man.OverStates = HallwayPuzzleManScr.OverStaters.Leaving;
		Assert.True(EngineLoop.RunUntil(() => man.LeaveState == HallwayPuzzleManScr.LeaveStaters.DownTheHole, 100));
		// He stops near x 38.5 with y unchanged at 1 before going down the hole.
		Assert.InRange(pm.transform.position.x, 38.2f, 38.8f);
		Assert.Equal(1, pm.transform.position.y, 2);
		Assert.True(EngineLoop.RunUntil(() => !pm.activeSelf, 100));
		NoErrors();
		// He deactivates once he has dropped to around y -8.
		Assert.InRange(pm.transform.position.y, -8.3f, -7.7f);
	}

	// The glitch camera: behind the player facing its given side, or behind the followed object's back, looking at them.
	[Fact]
	public void TheGlitchCameraFollowsThePlayerFromItsSideAndAnotherFromBehindLookingAtThem () {
		Explore_Movement m = Rig.Player();
		GameObject camObj = Obj("Glitch Camera", y: 5);
		GlitchCutsceneCameraScr cam = Add<GlitchCutsceneCameraScr>(camObj, c => {
			Rig.Fill(c);
			c.PlayerObjt = null;	// it finds the player
			c.Values[0].ParamValue = 0.5f;	// lerp
			c.Values[2].ParamValue = 0.05f;	// close enough
			c.Values[4].ParamValue = 1;		// above the player
			c.Values[5].ParamValue = 6;		// from the player
			c.Values[6].ParamValue = 4;		// from the other
		});
		camObj.SetActive(true);
		Run(3);
		Assert.Equal(new Vector3(0, 5, 0), camObj.transform.position);
		// Following the player and looking Forward places the camera behind him, 1 above and 6
		// back. The test expects it to settle near (0, 2, -6), facing him within 1 degree.
		cam.CameraFollow = GlitchCutsceneCameraScr.CameraStaters.FollowingPlayer;
		cam.LookingDir = GlitchCutsceneCameraScr.LookArDirs.Forward;
		Run(30);
		// PlayerObjt was left null, so the camera must have found the player object by itself.
		Assert.Same(m.gameObject, cam.PlayerObjt);
		Assert.True(Vector3.Distance(camObj.transform.position, new Vector3(0, 2, -6)) < 0.1f);
		Assert.True(Vector3.Angle(camObj.transform.forward, m.transform.position - camObj.transform.position) < 1);
		GameObject other = new GameObject("Other");
		other.transform.position = new Vector3(10, 1, 0);
		// The other object stands at (10, 1, 0) facing +x. Four units behind its back gives (6, 1,
		// 0), with the camera looking along +x at it.
		other.transform.rotation = Quaternion.LookRotation(Vector3.right);
		cam.OtherObjt = other;
		cam.CameraFollow = GlitchCutsceneCameraScr.CameraStaters.FollowingOther;
		cam.LookAtState = GlitchCutsceneCameraScr.LookingAtStates.FollowedForward;
		Run(30);
		Assert.True(Vector3.Distance(camObj.transform.position, new Vector3(6, 1, 0)) < 0.1f);
		Assert.True(Vector3.Angle(camObj.transform.forward, Vector3.right) < 1);
	}
	// The angry mob stops the player, shouts, walks up, lifts him over their heads, shouts again and carries him off left.
	[Fact]
	public void TheAngryMobStopsThePlayerTalksLiftsHimAndCarriesHimOff () {
		Explore_Movement m = Rig.Player();
		GameObject mob = Obj("Angry Mob", x: -6, y: 1);
		Add<AudioSource>(mob);
		DialogScript talk = J40_IntroCutscenesTests.Talker(mob, "-");
		// The anchor mobber is a child at the mob's origin, so moving the mob carries the anchor
		// along with it.
		GameObject anchor = Rig.Hold(new GameObject("Mobber"), true, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		anchor.transform.parent = mob.transform;
		anchor.transform.localPosition = Vector3.zero;
		AngryMobManager angry = Add<AngryMobManager>(mob, a => {
			Rig.Fill(a);
			a.AnchorMobber = anchor;
			// TestMobF is set true as the scene exposes it.
			a.TestMobF = true;
			a.Dialogs = new List<DialogPrefChooserScript> {
				new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("Get her!") },
				new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("To the dungeon!") } };
			// The mob walks until its anchor reaches x 0. It lifts the player when within 1 and
			// holds him 1.5 above the anchor.
			a.Values[0].ParamValue = 0;		// the mob walks until its anchor is at x 0
			a.Values[1].ParamValue = 1;		// near enough to lift
			a.Values[2].ParamValue = 1.5f;	// held this high
			a.Values[3].ParamValue = a.Values[4].ParamValue = 3;	// walk and lift speeds
			a.Values[6].ParamValue = 0.2f;	// wait before the shout
		});
		mob.SetActive(true);
		// Within 60 frames the mob must stop the player and open the first shout.
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 60));
		NoErrors();
		Assert.Equal(AngryMobManager.StatesKidn.Theathing, angry.CurrState);
		Assert.Equal("Get her!", talk.Dialogs[0].Line1);
		// Stopping the player means zero movement speed and the Other state, not Interacting.
		Assert.Equal(0, m.Movement_Speed);
		Assert.Equal(Explore_Movement.Player_States.Other, m.Over_State);
		// Playing until Leaving covers the walk up, the lift and the second talk being loaded. The
		// camera now follows the anchor, which is at x 0 to 0.2.
		J40_IntroCutscenesTests.Play(() => angry.CurrState == AngryMobManager.StatesKidn.Leaving, talk);
		Assert.Same(anchor, Camera.main.GetComponent<Character_Follow>().OtherToFollow);
		Assert.InRange(anchor.transform.position.x, 0, 0.2f);
		Assert.Equal("To the dungeon!", talk.Dialogs[0].Line1);
		// The player is held 1.5 above the anchor, so his y must be within 0.05 of anchor y plus
		// 1.5.
		Assert.InRange(m.transform.position.y, anchor.transform.position.y + 1.45f, anchor.transform.position.y + 1.55f);
		J40_IntroCutscenesTests.Play(() => !talk.enabled, talk);
		float from = mob.transform.position.x;
		Run(20);
		// Twenty frames of 0.02 seconds at walk speed 3 move the mob 1.2 to the left. The check is
		// to one decimal place.
		Assert.Equal(from - 20 * 0.02f * 3, mob.transform.position.x, 1);
		// One frame at speed 3 and 0.02 seconds covers 0.06, so a player carried one frame behind
		// lags the anchor by no more than 0.07.
		Assert.InRange(m.transform.position.x - anchor.transform.position.x, 0, 0.07f);	// carried, a frame behind
		// Both the player's and the anchor's sprites are flipped while being carried off to the
		// left.
		Assert.True(m.GetComponent<tk2dSprite>().FlipX && anchor.GetComponent<tk2dSprite>().FlipX);
		Assert.Equal(Explore_Movement.Player_States.Other, m.Over_State);
	}
	// a story scene gated by its pref (1): a trigger at x 3 the player is moved into once the scene found him, and its dialog
	static T Gated<T> (string pref, out DialogScript talk, System.Action<T> wire) where T : MonoBehaviour {
		// Shared by the sling, shield intro, gang and tree hub end tests. It writes the abling
		// pref and builds a talker and a trigger at (3, 1.5).
		PlayerPrefs.SetInt(pref, 1);
		GameObject talker = Obj(pref + " Dialog");
		talk = J40_IntroCutscenesTests.Talker(talker, "-");
		talker.SetActive(true);
		GameObject man = Obj(pref, x: 3, y: 1.5f);
		Box(man, trigger: true);
		// The caller's wire runs after Rig.Fill, so the scene-specific fields it sets are not
		// overwritten by the fill.
		T scene = Add<T>(man, t => { Rig.Fill(t); wire(t); });
		// The shared fields are set by reflection. GetField returns null when T has no public
		// field of that name, and the call then throws, so each scene type used here needs
		// AblingPref, DialogObjt, Values and Dialogs.
		typeof(T).GetField("AblingPref").SetValue(scene, pref);
		typeof(T).GetField("DialogObjt").SetValue(scene, talker);
		List<FloatsBuilder> values = (List<FloatsBuilder>)typeof(T).GetField("Values").GetValue(scene);
		// This runs after wire, so it replaces any Values[3] a caller set. The tree hub end scene
		// also uses this 1 as Tim's walk target.
		values[3].ParamValue = 1;	// camera arrival margin
		List<DialogPrefChooserScript> dialogs = (List<DialogPrefChooserScript>)typeof(T).GetField("Dialogs").GetValue(scene);
		// The filled dialog list is cleared and replaced by six talks named Talk 0 to Talk 5.
		dialogs.Clear();
		for (int i = 0; i < 6; i++)
			dialogs.Add(new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("Talk " + i) });
		man.SetActive(true);
		Run(3);
		// After three frames, the scene must not yet have taken control, because the player is
		// still outside its trigger.
		Assert.Equal(Explore_Movement.Player_States.Exploring, GameObject.FindWithTag("Player").GetComponent<Explore_Movement>().Over_State);
		// Moving the player to (3, 1, 0) puts him inside the trigger, and the scene starts from
		// there.
		GameObject.FindWithTag("Player").transform.position = new Vector3(3, 1, 0);
		return scene;
	}

	static void TalkTo (DialogScript talk, string line) {
		// The dialog may open only after long camera moves or waits, so up to 300 frames are
		// allowed.
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 300));
		NoErrors();
		Assert.Equal(line, talk.Dialogs[0].Line1);
		// Play stops when the dialog closes or when its first line changes. That lets the next
		// TalkTo pick up a following talk loaded into the same DialogScript.
		J40_IntroCutscenesTests.Play(() => !talk.enabled || talk.Dialogs[0].Line1 != line, talk);
	}

	[Fact]
	public void TheSlingSceneShowsTheMothTalksWatchesItRiseAwayTalksAgainAndClearsItsPref () {
		Explore_Movement m = Rig.Player();
		// The moth leg starts hidden at x -6, and the scene is expected to show it.
		GameObject moth = Thing("Moth Leg", -6, 1);
		moth.SetActive(false);
		SlingSceneCutsceneManagerScr sling = Gated<SlingSceneCutsceneManagerScr>("SlingScene", out DialogScript talk, c => {
			c.MothObjt = moth;
			// The moth waits 0.2 seconds and then rises for 0.4 seconds at speed 3.
			c.Values[4].ParamValue = 0.2f;	// wait before it rises
			c.Values[5].ParamValue = 0.4f;	// rising time
			c.Values[6].ParamValue = 3;		// its speed
		});
		Character_Follow cam = Camera.main.GetComponent<Character_Follow>();
		Assert.True(EngineLoop.RunUntil(() => sling.CurrState == SlingSceneCutsceneManagerScr.Staters.MovingToMoth, 50));
		Assert.True(moth.activeSelf);
		Assert.Same(moth, cam.OtherToFollow);
		// The player at x 3 faces left, toward the moth.
		Assert.True(m.left);
		TalkTo(talk, "Talk 0");
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => sling.CurrState == SlingSceneCutsceneManagerScr.Staters.MovingToPlayer, 100));
		// The moth started at y 1, so y above 2 shows that it rose. The camera is back on the
		// player for the second talk.
		Assert.True(moth.transform.position.y > 2);
		Assert.Same(m.gameObject, cam.OtherToFollow);
		TalkTo(talk, "Talk 1");
		Run(2);
		// At the end both the moth and the scene object are hidden, the SlingScene pref is cleared
		// and the camera follows the player.
		Assert.False(moth.activeSelf || sling.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("SlingScene"));
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cam.CurrentStates);
	}

	[Fact]
	public void TheShieldIntroShowsTheAntsTalksSendsThemOffInLineTalksAndFreesTheAminoMan () {
		Explore_Movement m = Rig.Player();
		GameObject[] ants = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// The three ants stand at x -5, -4 and -3, hidden until the scene shows them in their
			// idle clip.
			ants[i] = Thing("Ant " + i, -5 + i, 1, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
			ants[i].SetActive(false);
		}
		// The amino man's health script is off. Only the end of the intro may turn it on.
		EnemyHealthPointsScript amino = Add<EnemyHealthPointsScript>(Obj("Amino Man"));
		amino.enabled = false;
		ShieldSceneIntroCutsceneManagerScr intro = Gated<ShieldSceneIntroCutsceneManagerScr>("ShieldIntro", out DialogScript talk, c => {
			c.AntObjts = ants;
			c.AminoMan = amino;
			c.AntsIdleAnim = "Ant Idle";
			c.AntsMovingAnim = "Ant Walk";
			c.Values[4].ParamValue = 0.2f;	// wait before they leave
			c.Values[5].ParamValue = 0.5f;	// leaving time
			c.Values[6].ParamValue = 4;		// their speed
			// The ants leave in line, spaced 1 apart. A Values[8] of -100 means none of them
			// climbs.
			c.Values[7].ParamValue = 1;		// spacing in line
			c.Values[8].ParamValue = -100;	// no climbing
		});
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == ShieldSceneIntroCutsceneManagerScr.Staters.MovingToAnts, 50));
		Assert.True(System.Array.TrueForAll(ants, a => a.activeSelf && a.GetComponent<tk2dSpriteAnimator>().CurrentClip.name == "Ant Idle"));
		TalkTo(talk, "Talk 0");
		// After the first talk, the ants switch to the walk clip as they leave.
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == ShieldSceneIntroCutsceneManagerScr.Staters.AntsLeaving, 50));
		Assert.Equal("Ant Walk", ants[2].GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Run(10);
		// Ant 0 started at x -5 and has moved left past -5.5. Ants 1 and 2 trail at offsets of 1
		// and 2, within 0.1.
		Assert.True(ants[0].transform.position.x < -5.5f);
		for (int i = 1; i < 3; i++)
			Assert.InRange(ants[i].transform.position.x - ants[0].transform.position.x, i - 0.1f, i + 0.1f);
		// Before the second talk, the amino man is still disabled.
		Assert.False(amino.enabled);
		TalkTo(talk, "Talk 1");
		Run(2);
		// At the end all ants and the intro are hidden, the amino man is enabled and ShieldIntro
		// is cleared to 0.
		Assert.False(System.Array.Exists(ants, a => a.activeSelf) || intro.gameObject.activeSelf);
		Assert.True(amino.enabled);
		Assert.Equal(0, PlayerPrefs.GetInt("ShieldIntro"));
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
	}

	// The ant gang: their boss talks, the ants turn to the player, Elizabeth talks, the boss again, a heil, ... then the race starts.
	[Fact]
	public void TheAntGangSceneRunsItsSixTalksTurningTheAntsAndStartsTheRace () {
		Explore_Movement m = Rig.Player();
		GameObject second = Rig.Wired("Secondary Au Source", "Untagged", typeof(AudioSource));
		GameObject boss = Thing("Boss Ant", -6);
		// The race manager starts inactive. The gang scene turns it on as its last step.
		GameObject race = new GameObject("Race Manager");
		race.SetActive(false);
		GameObject[] ants = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// The background ants stand at x -3 and -1. Their four animation names are given in
			// the order L Idle, R Idle, L Heil, R Heil.
			ants[i] = Thing("Bg Ant " + i, -3 + 2 * i, 1, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(BgAntRoverScr));
			BgAntRoverScr rover = ants[i].GetComponent<BgAntRoverScr>();
			for (int a = 0; a < 4; a++)
				rover.Anims[a].Text = new[] { "L Idle", "R Idle", "L Heil", "R Heil" }[a];
		}
		ShieldSceneGangCutsceneManagerScr gang = Gated<ShieldSceneGangCutsceneManagerScr>("GangScene", out DialogScript talk, c => {
			c.TheBossAnt = boss;
			c.BgAntObjts = ants;
			c.RaceManager = race;
			c.Values[4].ParamValue = 0.2f;	// heil wait
		});
		Assert.True(EngineLoop.RunUntil(() => gang.CurrState == ShieldSceneGangCutsceneManagerScr.Staters.MovingToBoss1, 50));
		// The camera first goes to the boss ant at x -6.
		Assert.Same(boss, Camera.main.GetComponent<Character_Follow>().OtherToFollow);
		TalkTo(talk, "Talk 0");
		Assert.True(EngineLoop.RunUntil(() => gang.CurrState == ShieldSceneGangCutsceneManagerScr.Staters.AntsTurning1, 100));
		// The anchor is placed halfway between the boss at (-6, 1) and the player at (3, 1), which
		// is (-1.5, 1, 0).
		Assert.True(Vector3.Distance(new Vector3(-1.5f, 1, 0), gang.AnchorObjt.transform.position) < 0.05f);	// between boss and player
		Run(3);
		// Three frames after AntsTurning1 starts, every background ant must look at the player.
		// Ant 0 at x -3 plays its R Idle clip.
		Assert.True(System.Array.TrueForAll(ants, a => a.GetComponent<BgAntRoverScr>().LookAtObjt == m.gameObject));
		Assert.Equal("R Idle", ants[0].GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		TalkTo(talk, "Talk 1");
		TalkTo(talk, "Talk 2");
		// After the third talk, the heil sound is played on the secondary source, and ant 1 plays
		// its special L Heil clip.
		Assert.Contains(gang.HeilSound, second.audio.OneShots);
		Assert.Equal(BgAntRoverScr.Staters.SpecificSpecialAnim, ants[1].GetComponent<BgAntRoverScr>().CurrState);
		Assert.Equal("L Heil", ants[1].GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		foreach (string line in new[] { "Talk 3", "Talk 4", "Talk 5" })
			TalkTo(talk, line);
		// Two frames after the sixth talk, the race has started and the gang scene has hidden
		// itself.
		Run(2);
		Assert.True(race.activeSelf);
		Assert.False(gang.gameObject.activeSelf);
	}

	[Theory]
	[InlineData(typeof(SlingSceneCutsceneManagerScr))]
	[InlineData(typeof(ShieldSceneIntroCutsceneManagerScr))]
	[InlineData(typeof(ShieldSceneGangCutsceneManagerScr))]
	[InlineData(typeof(TreeHubEndCutsceneManager))]
	public void WithoutItsAblingPrefAnAntOrMothSceneTurnsItselfOffAndTheShieldIntroFreesTheAminoMan (System.Type scene) {
		Rig.Player();
		GameObject man = Obj("Scene");
		// The scene type comes from the theory data and is filled in place. Its abling pref is
		// named "ScenePref", which this fact never writes.
		MonoBehaviour c = Rig.Fill((MonoBehaviour)man.AddComponent(scene), typeof(EnemyHealthPointsScript));
		scene.GetField("AblingPref").SetValue(c, "ScenePref");
		// For the shield intro only, the amino man is disabled and one ant is given. This lets the
		// fact check that a skipped intro still frees the amino man and hides the ants.
		ShieldSceneIntroCutsceneManagerScr intro = c as ShieldSceneIntroCutsceneManagerScr;
		if (intro != null) {
			intro.AminoMan.enabled = false;
			intro.AntObjts = new[] { new GameObject("Ant") };
		}
		man.SetActive(true);
		Run(2);
		// Two frames are enough for each of these scene types to turn itself off.
		Assert.False(man.activeSelf);
		if (intro != null)
			Assert.True(intro.AminoMan.enabled && !intro.AntObjts[0].activeSelf);
	}
	// The factory's big door: it opens, Tim and the gray kid talk, Tim walks off and fades, the kid walks off and fades,
	// the door closes during the last talk and, closed, gives the player back.
	[Fact]
	public void TheFactoryBigDoorSceneOpensTheDoorSendsTimAndTheKidOffAndClosesItBehindThem () {
		Explore_Movement m = Rig.Player();
		GameObject talker = Obj("Door Dialog");
		DialogScript talk = J40_IntroCutscenesTests.Talker(talker, "-");
		talker.SetActive(true);
		// The big door stands at x 6. Its LabDoorsScr uses the BigDoorOpen pref and is expected to
		// be disabled for the duration of the scene.
		GameObject door = Obj("Big Door", x: 6, y: 1);
		Box(door, 2, trigger: true);
		Add<tk2dSpriteAnimator>(door);
		Add<LabDoorsScr>(door, d => { Rig.Fill(d); d.DoorPref = "BigDoorOpen"; });
		door.SetActive(true);
		GameObject man = Obj("Big Door Scene");
		FactoryBigDoorCutsceneScr big = Add<FactoryBigDoorCutsceneScr>(man, f => {
			Rig.Fill(f);
			f.CameraMan = Camera.main.GetComponent<Character_Follow>();
			f.DialogObjt = talker;
			f.DoorObjt = door;
			f.Timothy = Npc("Timothy", 4, true, typeof(TheTimsAnimsScr));
			f.GrayKid = Npc("Gray Kid", 5, true);
			for (int i = 0; i < 5; i++)
				f.Anims[i].Text = new[] { "Gray Idle", "Door Close", "-", "Door Open", "Gray Walk" }[i];
			f.Dialogs = new List<DialogPrefChooserScript> {
				new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("We open it.") },
				new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("Bye.") } };
			// Fading happens at speed 4. Tim walks to x 8 and the kid walks back to x 2, both at
			// speed 5.
			f.Values[3].ParamValue = 4;		// fade speed
			f.Values[4].ParamValue = 8;		// Tim walks to x 8
			f.Values[5].ParamValue = f.Values[7].ParamValue = 5;	// walk speeds
			f.Values[6].ParamValue = 2;		// the kid walks to x 2
		});
		// Three frames run before the scene object is activated, so the scene takes control on
		// activation, not on entering a trigger.
		Run(3);
		man.SetActive(true);
		// Right after activation, with no frame run, the player is already Interacting. Tim's
		// conversation, the kid's collider and the door script are all off.
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		Assert.False(big.Timothy.GetComponent<NpcConversationScript>().enabled || big.GrayKid.collider.enabled);
		Assert.False(door.GetComponent<LabDoorsScr>().enabled);
		Run(1);
		// One frame later, the door plays its open clip.
		Assert.Equal("Door Open", door.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		Run(1);
		// During the first talk, Tim's animation script shows him talking.
		Assert.Equal(TheTimsAnimsScr.OverStaters.TalkingIdle, big.Timothy.GetComponent<TheTimsAnimsScr>().CurrOverState);	// Tim talks along
		TalkTo(talk, "We open it.");
		Assert.True(EngineLoop.RunUntil(() => big.CurrState == FactoryBigDoorCutsceneScr.Staters.TimFading, 100));
		// By TimFading, Tim has reached x 8 or beyond. He is then expected to fade and deactivate.
		Assert.True(big.Timothy.transform.position.x >= 8);
		Assert.True(EngineLoop.RunUntil(() => !big.Timothy.activeSelf, 100));
		Assert.True(EngineLoop.RunUntil(() => big.CurrState == FactoryBigDoorCutsceneScr.Staters.GreyFading, 100));
		// The kid started at x 5 and has walked to x 2 or less. He is back in his idle clip when
		// his fade begins.
		Assert.True(big.GrayKid.transform.position.x <= 2);
		Assert.Equal("Gray Idle", big.GrayKid.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		TalkTo(talk, "Bye.");
		Assert.False(big.GrayKid.activeSelf);
		// During the last talk, the kid is gone and the door plays its close clip.
		Assert.Equal("Door Close", door.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Run(3);
		// Once closed, the scene disables itself and re-enables the door script, the player's
		// control and the player camera.
		Assert.False(big.enabled);
		Assert.True(door.GetComponent<LabDoorsScr>().enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
	}
	// After the tree hub: Elizabeth talks, Tim walks up and talks, dives off the ledge, falls, Elizabeth talks, the pref is cleared.
	[Fact]
	public void TheTreeHubEndSceneSendsTimDivingDownAndClearsItsPref () {
		Explore_Movement m = Rig.Player();
		GameObject second = Rig.Wired("Secondary Au Source", "Untagged", typeof(AudioSource));
		// Tim starts at x -2 as an NPC with his animation script. The scene turns off his
		// conversation and talk icon.
		GameObject tim = Npc("Tim", -2, true, typeof(TheTimsAnimsScr));
		TreeHubEndCutsceneManager end = Gated<TreeHubEndCutsceneManager>("TreeHubEnd", out DialogScript talk, c => {
			c.TimObjt = tim;
			c.TimboldtAnim = "Timboldt Walk";
			c.TimAnim = "Tim Dive";
			c.EndDivePos = new Vector3(4, 3, 0);
			c.Values[4].ParamValue = 4;		// Tim's walk to x 1 (Values[3])
			c.Values[5].ParamValue = 0.2f;	// wait before the dive
			c.Values[7].ParamValue = 0.3f;	// dive time
			c.Values[11].ParamValue = -3;	// fallen below this
		});
		// During the first talk, Tim loses his conversation and icon and starts his walk clip.
		TalkTo(talk, "Talk 0");
		Assert.False(tim.GetComponent<NpcConversationScript>().enabled || tim.GetComponent<NpcConversationScript>().TalkIcon.activeSelf);
		Assert.Equal("Timboldt Walk", tim.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		// Tim walks toward x 1 (Values[3]) at speed 4 and must be past x 1 when the second talk
		// opens, with the camera on him.
		Assert.True(tim.transform.position.x > 1);
		Assert.Same(tim, Camera.main.GetComponent<Character_Follow>().OtherToFollow);
		TalkTo(talk, "Talk 1");
		// Tim's own animation script is switched off so the scene's dive clip can play.
		Assert.False(tim.GetComponent<TheTimsAnimsScr>().enabled);
		Assert.Equal("Tim Dive", tim.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(EngineLoop.RunUntil(() => end.CurrState == TreeHubEndCutsceneManager.Staters.TimFalling, 100));
		// By TimFalling, Tim is within 0.3 of the dive end at (4, 3, 0). Gravity is on and the
		// drop sound is played on the secondary source.
		Assert.True(Vector3.Distance(tim.transform.position, new Vector3(4, 3, 0)) < 0.3f);
		Assert.True(tim.rigidbody.useGravity);
		Assert.Contains(end.TimDropSound, second.audio.OneShots);
		TalkTo(talk, "Talk 2");
		// The last talk only finishes after Tim has fallen below y -3, the limit in Values[11].
		Assert.True(tim.transform.position.y < -3);
		Run(2);
		Assert.False(tim.activeSelf || end.gameObject.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("TreeHubEnd"));
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
	}
	/// <summary>
	/// Shared by the played and the seen second-lab tests. It builds the return door, two cutscene
	/// monitors, the cutscene cast and six talks.
	/// </summary>
	static MainLabSecondSceneManager SecondLabScene (out DialogScript talk) {
		GameObject talker = Obj("Lab 2 Dialog");
		talk = J40_IntroCutscenesTests.Talker(talker, "-");
		talker.SetActive(true);
		// The return door at x -8 uses the ReturnDoorOpen pref. Its LabDoorsScr is handed to the
		// scene, which locks it during the cutscene.
		GameObject door = Obj("Return Door", x: -8, y: 1);
		Box(door, 2, trigger: true);
		Add<tk2dSpriteAnimator>(door);
		LabDoorsScr labDoor = Add<LabDoorsScr>(door, d => { Rig.Fill(d); d.DoorPref = "ReturnDoorOpen"; });
		door.SetActive(true);
		TBurMonitorScr[] monitors = new TBurMonitorScr[2];
		for (int i = 0; i < 2; i++)
			monitors[i] = Rig.Hold(Obj("Monitor " + i, x: i, y: 4), true, typeof(tk2dSprite), typeof(TBurMonitorScr)).GetComponent<TBurMonitorScr>();
		foreach (TBurMonitorScr mon in monitors) {
			mon.MonitorType = TBurMonitorScr.MonitorTypes.CutScene;
			mon.IdleSprites = new[] { "Monitor Idle" };
			mon.Values[7].ParamValue = mon.Values[9].ParamValue = 0.2f;	// turning on and off
			mon.Values[8].ParamValue = 0.5f;
		}
		GameObject man = Obj("Lab Second Scene", y: 1);
		Box(man, 2, trigger: true);
		MainLabSecondSceneManager lab = Add<MainLabSecondSceneManager>(man, l => {
			Rig.Fill(l);
			l.CutscenePref = new PrefsBuilderScript("LabScene2Seen", 1);
			l.CameraMan = Camera.main.GetComponent<Character_Follow>();
			l.DialogObjt = talker;
			l.ReturnDoor = labDoor;
			l.Monitors = monitors;
			// The cast stands at x 3, 5, 6 and 7. Elizabeth gets a move vector of (-3, 0, 0) for
			// her walk.
			l.CutsceneCereza = Npc("Cereza", 3, true);
			l.CutsceneHero = Npc("Hero", 5, true);
			l.CutsceneLiza = Npc("Liza", 6, true, typeof(TBurElizabethScr));
			l.CutsceneLiza.GetComponent<TBurElizabethScr>().MoveVect = new Vector3(-3, 0, 0);
			l.CutsceneHandy = Npc("Cutscene Handy", 7, true);
			l.LizaNpcScr = l.CutsceneLiza.GetComponent<NpcConversationScript>();
			l.HandyNpcScr = l.CutsceneHandy.GetComponent<NpcConversationScript>();
			// The tube gets an animator, and the seen test checks that it plays Anims[1].
			Add<tk2dSpriteAnimator>(l.TheTube.gameObject);
			l.Dialogs = new List<DialogPrefChooserScript>();
			for (int i = 0; i < 6; i++)
				l.Dialogs.Add(new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("Talk " + i) });
			// Besides its cutscene pref, the scene writes CerezaUnmasked when it is done.
			l.PrefOnDone = new List<PrefsBuilderScript> { new PrefsBuilderScript("CerezaUnmasked", 1) };
			l.Values[7].ParamValue = 5;		// fade speed
			l.Values[8].ParamValue = 0.2f;	// held black
			l.Values[9].ParamValue = -1;	// the player's place after the fade
			l.Values[10].ParamValue = 2;	// Cereza's
			l.Values[11].ParamValue = 2;	// Elizabeth walks this far off
		});
		man.SetActive(true);
		return lab;
	}

	[Fact]
	public void TheSecondLabSceneRunsItsTalksMonitorsAndUnmaskingThenWritesItsPrefsAndFreesTheDoor () {
		Explore_Movement m = J05_SaveLoadTests.SavingPlayer();
		GameObject.Find("Mr Handy Manager").GetComponent<MrHandyManagerScript>().MrHandy.transform.position = new Vector3(-2, 2, 0);
		MainLabSecondSceneManager lab = SecondLabScene(out DialogScript talk);
		// During the first talk, the return door is locked and the later characters are still
		// hidden.
		TalkTo(talk, "Talk 0");
		Assert.False(lab.ReturnDoor.enabled);
		Assert.False(lab.CutsceneHero.activeSelf || lab.CutsceneLiza.activeSelf || lab.PostSceneCereza.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => lab.CurrState == MainLabSecondSceneManager.Staters.FadeHolding, 60));
		// While the fade is held, the scene draws its Filtert texture over the screen.
		Assert.Contains(GUI.DrawList, d => d.Texture == lab.Filtert);
		// Once the hero appears, the player has been placed at x -1 and Cereza at x 2 (Values[9]
		// and Values[10]).
		Assert.True(EngineLoop.RunUntil(() => lab.CutsceneHero.activeSelf, 60));
		Assert.Equal(-1, m.transform.position.x, 2);
		Assert.Equal(2, lab.CutsceneCereza.transform.position.x, 2);
		TalkTo(talk, "Talk 1");
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		Assert.True(System.Array.TrueForAll(lab.Monitors, mon => mon.CurrState == TBurMonitorScr.Staters.On && mon.transform.localScale == Vector3.one));
		TalkTo(talk, "Talk 2");
		Assert.True(lab.CutsceneLiza.activeSelf);
		Assert.Equal(TBurElizabethScr.Staters.Moving, lab.CutsceneLiza.GetComponent<TBurElizabethScr>().CurrState);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		// Elizabeth walks off until she is more than 2 (Values[11]) away from the player, and only
		// then does the next talk open.
		Assert.True(m.transform.position.x - lab.CutsceneLiza.transform.position.x > 2);
		TalkTo(talk, "Talk 3");
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		Assert.True(System.Array.TrueForAll(lab.Monitors, mon => mon.CurrState == TBurMonitorScr.Staters.Off));
		TalkTo(talk, "Talk 4");
		TalkTo(talk, "Talk 5");
		Run(2);
		// Two frames after the sixth talk, the scene is Done. Both prefs are written and every
		// cutscene NPC has its conversation back.
		Assert.Equal(MainLabSecondSceneManager.Staters.Done, lab.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("LabScene2Seen"));
		Assert.Equal(1, PlayerPrefs.GetInt("CerezaUnmasked"));
		Assert.True(lab.CutsceneHandy.activeSelf);
		Assert.Equal(new Vector3(-2, 2, 0), lab.CutsceneHandy.transform.position);
		Assert.True(lab.ReturnDoor.enabled);
		foreach (GameObject npc in new[] { lab.CutsceneCereza, lab.CutsceneHero, lab.CutsceneLiza, lab.CutsceneHandy })
			Assert.True(npc.GetComponent<NpcConversationScript>().enabled);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, lab.CameraMan.CurrentStates);
	}

	[Fact]
	public void ASeenSecondLabSceneShowsThePostSceneCastAndTheDoneTube () {
		// With the scene marked as seen, the cutscene cast is hidden and the post-scene cast is
		// shown instead.
		PlayerPrefs.SetInt("LabScene2Seen", 1);
		Rig.Player();
		MainLabSecondSceneManager lab = SecondLabScene(out DialogScript talk);
		Run(5);
		Assert.False(lab.CutsceneCereza.activeSelf || lab.CutsceneHero.activeSelf || lab.CutsceneLiza.activeSelf || lab.CutsceneHandy.activeSelf);
		Assert.True(lab.PostSceneCereza.activeSelf && lab.PostSceneHero.activeSelf && lab.PostSceneLiza.activeSelf && lab.PostSceneHandy.activeSelf);
		Assert.Equal(lab.Anims[1].Text, lab.TheTube.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		// A seen scene does not deactivate itself. It stays in AwaitingPlayer without opening the
		// talk.
		Assert.Equal(MainLabSecondSceneManager.Staters.AwaitingPlayer, lab.CurrState);
		Assert.False(talk.enabled);
	}
	// The factory's first door: the player lands by the gray kid and talks, Tim shows up and walks to his console, works, talks,
	// the door opens, Tim walks off and fades, the kid talks, walks off and fades, and the door closes during the last talk.
	static FactoryFirstDoorCutsceneManager FirstDoor (out DialogScript talk) {
		// Shared by the played and the seen first-door tests. The door stands at x 9 with the
		// FirstDoorOpen pref.
		GameObject talker = Obj("Door Dialog");
		talk = J40_IntroCutscenesTests.Talker(talker, "-");
		talker.SetActive(true);
		GameObject door = Obj("First Door", x: 9);
		Box(door, 2, trigger: true);
		Add<tk2dSpriteAnimator>(door);
		Add<LabDoorsScr>(door, d => { Rig.Fill(d); d.DoorPref = "FirstDoorOpen"; });
		door.SetActive(true);
		GameObject man = Obj("First Door Scene", y: 1);
		Box(man, 2, trigger: true);
		FactoryFirstDoorCutsceneManager first = Add<FactoryFirstDoorCutsceneManager>(man, f => {
			Rig.Fill(f);
			f.CutscenePref = new PrefsBuilderScript("FirstDoorScene", 1);
			f.CameraMan = Camera.main.GetComponent<Character_Follow>();
			f.DialogObjt = talker;
			f.DoorObjt = door;
			// Tim starts hidden at x 1, while the kid is visible at x 3.
			f.Timothy = Npc("Timothy", 1, false, typeof(TheTimsAnimsScr));
			f.GrayKid = Npc("Gray Kid", 3, true);
			for (int i = 0; i < 6; i++)
				f.Anims[i].Text = new[] { "Gray Idle", "-", "Tim Walk", "Door Open", "Gray Walk", "Door Close" }[i];
			// Four talks, one page each, in the order the scene plays them.
			f.Dialogs = new List<DialogPrefChooserScript>(System.Array.ConvertAll(new[] { "Here we are.", "Let me work.", "Go on.", "Bye." },
				l => new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages(l) }));
			float[] v = { 0, 0, 0, 6, 1, 0, 0, 0, 4, 5, 0.2f, 8, 4, 6, 5 };	// 8 console x, 9 Tim speed, 10 work time, 11 leave x, 12 fade, 13 kid's x, 14 his speed
			for (int i = 0; i < v.Length; i++)
				f.Values[i].ParamValue = v[i];
		});
		man.SetActive(true);
		return first;
	}

	[Fact]
	public void TheFactoryFirstDoorSceneBringsTimToHisConsoleOpensTheDoorSendsBothOffAndClosesItWritingItsPrefs () {
		Explore_Movement m = Rig.Player();
		FactoryFirstDoorCutsceneManager first = FirstDoor(out DialogScript talk);
		Character_Follow cam = Camera.main.GetComponent<Character_Follow>();
		// During the first talk, Tim is already shown, the camera keeps a distance of 6 from the
		// followed object and the player is Interacting.
		TalkTo(talk, "Here we are.");
		Assert.Equal(6, cam.OtherDistance);
		Assert.True(first.Timothy.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => first.CurrState == FactoryFirstDoorCutsceneManager.Staters.TimAtWork, 100));
		// Tim walks from x 1 to his console at x 4 at speed 5. He works for 0.2 seconds while the
		// camera follows him.
		Assert.True(first.Timothy.transform.position.x >= 4);
		Assert.Same(first.Timothy, cam.OtherToFollow);
		TalkTo(talk, "Let me work.");
		Assert.True(EngineLoop.RunUntil(() => first.CurrState == FactoryFirstDoorCutsceneManager.Staters.TimFading, 100));
		// When he leaves, Tim's animation script is disabled and the scene plays Tim Walk until he
		// reaches x 8.
		Assert.Equal("Tim Walk", first.Timothy.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.False(first.Timothy.GetComponent<TheTimsAnimsScr>().enabled);
		Assert.True(first.Timothy.transform.position.x >= 8);
		TalkTo(talk, "Go on.");
		Assert.False(first.Timothy.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => first.CurrState == FactoryFirstDoorCutsceneManager.Staters.GreyFading, 100));
		// The kid walks from x 3 to x 6 or beyond at speed 5 before his fade.
		Assert.True(first.GrayKid.transform.position.x >= 6);
		TalkTo(talk, "Bye.");
		Assert.False(first.GrayKid.activeSelf);
		Run(3);
		Assert.False(first.enabled);
		// Both the door's pref and the scene's own pref are written as 1, and the door script is
		// enabled again.
		Assert.Equal(1, PlayerPrefs.GetInt("FirstDoorOpen"));
		Assert.Equal(1, PlayerPrefs.GetInt("FirstDoorScene"));
		Assert.True(first.DoorObjt.GetComponent<LabDoorsScr>().enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cam.CurrentStates);
	}

	[Fact]
	public void ASeenFactoryFirstDoorSceneHidesItselfAndTheKid () {
		// A seen first-door scene hides itself and the kid and leaves the player in Exploring.
		PlayerPrefs.SetInt("FirstDoorScene", 1);
		Explore_Movement m = Rig.Player();
		FactoryFirstDoorCutsceneManager first = FirstDoor(out DialogScript talk);
		Run(5);
		Assert.False(first.gameObject.activeSelf || first.GrayKid.activeSelf || talk.enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
	}

	// Tim talks, walks off unseen and comes back further along for a second talk; then the scene's prefs are written.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TimsReturnAfterHisTalkComesBackAheadTalksAgainAndWritesItsPrefsUnlessSeen (bool seen) {
		// The seen case writes TimsBack as 1, and the scene is then expected to deactivate within
		// three frames.
		PlayerPrefs.SetInt("TimsBack", seen ? 1 : 0);
		Explore_Movement m = Rig.Player();
		GameObject tim = Npc("Tim", 0.5f, true);
		tim.GetComponent<NpcConversationScript>().DialogsArray.ForEach(d => d.Dialogs = J40_IntroCutscenesTests.Pages("I must go."));
		GameObject other = Obj("Second Dialog");
		// A second talker holds the after-return talk, which is set through AfterTimDialog.
		DialogScript talk2 = J40_IntroCutscenesTests.Talker(other, "-");
		other.SetActive(true);
		GameObject g = Obj("Tims Returning");
		TimsReturningManagerScr back = Add<TimsReturningManagerScr>(g, t => {
			Rig.Fill(t);
			t.CutscenePref = new PrefsBuilderScript("TimsBack", 1);
			t.Dialogger = tim.GetComponent<DialogScript>();
			t.Dialogger2 = talk2;
			t.TheTims = tim;
			t.AfterTimDialog = new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("I'm back.") };
			// PrefOnDone writes TimsBack, which is also the cutscene pref, and TimAway with the
			// value 2.
			t.PrefOnDone = new List<PrefsBuilderScript> { new PrefsBuilderScript("TimsBack", 1), new PrefsBuilderScript("TimAway", 2) };
			t.Values[0].ParamValue = 10;
			t.Values[1].ParamValue = 3;
		});
		g.SetActive(true);
		Run(3);
		Assert.Equal(!seen, g.activeSelf);
		if (seen)
			return;
		// Pressing Return opens Tim's own DialogScript. The scene moves into FirstTalking from
		// that.
		Press(KeyCode.Return);
		Assert.True(tim.GetComponent<DialogScript>().enabled);
		Assert.Equal(TimsReturningManagerScr.Staters.FirstTalking, back.CurrState);
		J40_IntroCutscenesTests.Play(() => back.CurrState == TimsReturningManagerScr.Staters.TimGoing, tim.GetComponent<DialogScript>());
		// While Tim is away he is hidden, and the player stays Interacting.
		Assert.False(tim.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => back.CurrState == TimsReturningManagerScr.Staters.SecondTalking, 100));
		// Tim comes back at x 3 or beyond, and the player is turned to face right toward him.
		Assert.True(tim.activeSelf && tim.transform.position.x >= 3 && m.right);
		Assert.Equal("I'm back.", talk2.Dialogs[0].Line1);
		J40_IntroCutscenesTests.Play(() => back.CurrState == TimsReturningManagerScr.Staters.Done, talk2);
		// Both done prefs are written only after the second talk ends.
		Assert.Equal(1, PlayerPrefs.GetInt("TimsBack"));
		Assert.Equal(2, PlayerPrefs.GetInt("TimAway"));
	}

	// The cheering: from black, a wait, the talk (the camera turning to the one cheering), a wait, to white, the prefs, the next scene.
	[Fact]
	public void TheCheeringFadesInTalksTurnsTheCameraFadesOutWritesItsPrefsAndLoadsTheNextScene () {
		Rig.Player();
		GameObject talker = Obj("Cheer Dialog");
		// The cheering talk has two pages. The DialogMover with DialogNumber 1 turns the camera to
		// the fan once page index 1 is reached.
		DialogScript talk = J40_IntroCutscenesTests.Talker(talker, "Hooray!", "Again!");
		talker.SetActive(true);
		GameObject fan = Obj("Fan", x: 5);
		fan.SetActive(true);
		GameObject g = Obj("Cheering");
		CheeringDialogManagerScr cheer = Add<CheeringDialogManagerScr>(g, c => {
			Rig.Fill(c);
			c.DialogObjt = talker;
			c.CameraMan = Camera.main.GetComponent<Character_Follow>();
			c.NextScene = new GameObject("Next Town");
			c.Preffers = new List<PrefsBuilderScript> { new PrefsBuilderScript("Cheered", 1) };
			c.DialogMovers = new List<DialogSwitcherAdditBuilder> { new DialogSwitcherAdditBuilder { DialogNumber = 1, SwitchToObjt = fan } };
			c.Values[3].ParamValue = 0.1f;	// wait before the talk
			c.Values[4].ParamValue = 5;		// fade speed
			c.Values[5].ParamValue = 0.1f;	// wait after it
		});
		g.SetActive(true);
		Run(2);
		// The scene starts from black, so after two frames its filter is still drawn at over half
		// alpha.
		Assert.Contains(GUI.DrawList, d => d.Texture == cheer.Filter && d.Color.a > 0.5f);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 60));
		Assert.True(cheer.GuiColor.a <= 0);
		// On the first page the camera is not yet on the fan.
		Assert.NotEqual(Character_Follow.CameraStates.FollowingOther, cheer.CameraMan.CurrentStates);
		J40_IntroCutscenesTests.Play(() => talk.CurrentDialog == 1, talk);
		Run(1);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, cheer.CameraMan.CurrentStates);
		Assert.Same(fan, cheer.CameraMan.OtherToFollow);
		J40_IntroCutscenesTests.Play(() => cheer.CurrState == CheeringDialogManagerScr.Staters.FadingIn, talk);
		// At FadingIn the fade colour is white. No level is loaded yet and the Cheered pref is
		// still 0.
		Assert.Equal(Color.white.r, cheer.GuiColor.r);
		Assert.Empty(Application.LoadedLevels);
		Assert.Equal(0, PlayerPrefs.GetInt("Cheered"));
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 60));
		NoErrors();
		Assert.Equal(new[] { "Next Town" }, Application.LoadedLevels);
		// The prefs are written only when the fade ends and the next level loads.
		Assert.Equal(1, PlayerPrefs.GetInt("Cheered"));
	}

	[Fact]
	public void TheFinalGlitchWallGrowsToItsSizeAndStops () {
		GameObject g = Obj("Glitch Wall");
		// The wall starts at 0.1 by 0.1 and grows by lerp toward 4 by 10. It stops once it is
		// within the 0.05 detect offset.
		g.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		FinalGlitchWallScr wall = Add<FinalGlitchWallScr>(g, w => {
			w.FinalSizer = new Vector3(4, 10, 1); w.WidthLerpSpeed = 5; w.HeighLerpSpeed = 5; w.DetectOffset = 0.05f; });
		g.SetActive(true);
		Run(5);
		Assert.Equal(FinalGlitchWallScr.Staters.Growing, wall.CurrState);
		// After five frames the wall is still growing, with its height somewhere between 1 and 9.
		Assert.InRange(g.transform.localScale.y, 1, 9);
		Assert.True(EngineLoop.RunUntil(() => wall.CurrState == FinalGlitchWallScr.Staters.Done, 300));
		Vector3 done = g.transform.localScale;
		Run(5);
		// Once Done, the scale no longer changes, and the height is within 0.05 of 10.
		Assert.Equal(done, g.transform.localScale);
		Assert.InRange(done.y, 9.95f, 10.05f);
	}
	// The glitched transition: a white hold, the world zooms out, slows and glitches (screenshots torn into coloured pieces and
	// binary strings), beats twice, turns 3D behind the spinning player, then Puzzle Man talks, walks off and everyone talks.
	[Fact]
	public void TheGlitchedTransitionGlitchesTheSlowedWorldTurnsIt3DAroundTheSpinningPlayerThenPuzzleManTalksAndLeaves () {
		Explore_Movement m = Rig.Player();
		Rig.Fill(Add<PlayerExperienceTracker>(m.gameObject, e => e.RequiredEXP = 1000));
		foreach (System.Type t in new[] { typeof(HudAlphaManager), typeof(GuiCharacterElements2), typeof(GuiCharacterElements3) })
			Rig.Fill((MonoBehaviour)m.gameObject.AddComponent(t));
		GameObject main = Camera.main.gameObject;
		// The main camera gets a glitch camera with no player set. At the end it is expected to be
		// following the player.
		Rig.Fill(Add<GlitchCutsceneCameraScr>(main)).PlayerObjt = null;
		GameObject talker = Obj("Glitch Dialog");
		DialogScript talk = J40_IntroCutscenesTests.Talker(talker, "-");
		talker.SetActive(true);
		GameObject g = Obj("Glitched Transition");
		TheGlitchedTransitionScr glitch = Add<TheGlitchedTransitionScr>(g, c => {
			Rig.Fill(c);
			c.PlayerS = m.gameObject;
			c.MainCamera = main;
			c.DialogObjt = talker;
			c.PuzzleMan = Thing("Puzzle Man", 5, 1, typeof(tk2dSpriteAnimator));
			c.MrStitches = Thing("Mr Stitches", -3, 1);
			c.CameraCopier = Thing("Camera Copy", 0, 0, typeof(Camera)).camera;
			c.CameraPooser = new Vector3(0, 2, -8);
			c.Dialogs = new List<DialogPrefChooserScript> {
				new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("What was that?") },
				new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("Everyone, look!") } };
			float[] v = { 0, 0, 0, 0.1f, 0.1f, 20, 0.1f, 0, 0.5f, 2, 4, 0, 0, 10, 10, 0.2f, 0, 1, 3, 5, 2, 4, 1, 2, 2, 1, 3,
				0.05f, 0.1f, 0.1f, 0.2f, 2, 100, 50, 0.1f, 0, 720, 3600, 0.1f, 0.05f, 0.1f, 0, 0.2f, 100, 5, 0.1f, 0, 10, 3 };
			for (int i = 0; i < v.Length; i++)
				c.Values[i].ParamValue = v[i];
		});
		g.SetActive(true);
		Run(1);
		Assert.False(m.GetComponent<HudAlphaManager>().enabled);
		Assert.Equal(0, m.GetComponent<GuiCharacterElements2>().ActColor.a);
		// After one frame the white filter is drawn fully opaque.
		Assert.Contains(GUI.DrawList, d => d.Texture == glitch.WhiteFilter && d.Color.a >= 1);
		Assert.True(EngineLoop.RunUntil(() => glitch.CurrState == TheGlitchedTransitionScr.Staters.BigWorldHolding, 30));
		// In the zoomed-out hold, the follow camera keeps a distance of 20 from the followed
		// object.
		Assert.Equal(20, main.GetComponent<Character_Follow>().OtherDistance);
		// Among the glitch pieces, an eight-character string of only 0s and 1s is drawn on screen.
		Assert.True(EngineLoop.RunUntil(() => GUI.DrawList.Exists(d => d.Text != null && System.Text.RegularExpressions.Regex.IsMatch(d.Text, "^[01]{8}$")), 60));
		Assert.Equal(0.5f, Time.timeScale);
		// While glitching, time runs at half speed, and the screenshot texture is as wide as the
		// screen.
		Assert.Equal(Screen.width, glitch.ScreenImager.width);	// the screen read back, not a file
		Assert.True(EngineLoop.RunUntil(() => glitch.CurrState == TheGlitchedTransitionScr.Staters.HeartBeatWorld, 200));
		Assert.True(EngineLoop.RunUntil(() => glitch.CurrState == TheGlitchedTransitionScr.Staters.FinalHeartBeat, 300));
		Run(1);
		// One frame into FinalHeartBeat, the extra cameras and the follow camera are off. The main
		// camera becomes a perspective camera at CameraPooser.
		Assert.False(glitch.SecondCamera.activeSelf || glitch.ThirdCamera.activeSelf || main.GetComponent<Character_Follow>().enabled);
		Assert.False(main.camera.orthographic);
		Assert.Equal(glitch.CameraPooser, main.transform.position);
		Assert.True(EngineLoop.RunUntil(() => glitch.CurrState == TheGlitchedTransitionScr.Staters.PlayerSpinHolding, 300));
		// While the player spins, his rotation is no longer identity.
		Assert.NotEqual(Quaternion.identity, m.transform.rotation);
		Assert.True(EngineLoop.RunUntil(() => glitch.CurrState == TheGlitchedTransitionScr.Staters.PuzzlemanTalking, 1000));
		NoErrors();
		Assert.Equal(1, Time.timeScale);
		// When Puzzle Man talks, time is back to normal speed. The player faces 90 degrees around
		// y, with Puzzle Man at his x.
		Assert.True(Quaternion.Angle(Quaternion.Euler(0, 90, 0), m.transform.rotation) < 1);
		Assert.Equal(m.transform.position.x, glitch.PuzzleMan.transform.position.x, 3);
		TalkTo(talk, "What was that?");
		Assert.True(EngineLoop.RunUntil(() => glitch.CurrState == TheGlitchedTransitionScr.Staters.EveryOneTalking, 100));
		// After the first talk, Puzzle Man has walked more than 3 away. The player now moves in
		// 3D, turned Left90.
		Assert.True(Vector3.Distance(m.transform.position, glitch.PuzzleMan.transform.position) > 3);
		Assert.True(m.Moving3D);
		Assert.Equal(Explore_Movement.PlayerRotts.Left90, m.CurrRott);
		TalkTo(talk, "Everyone, look!");
		Run(1);
		// One frame after the last talk the scene is Done, and the glitch camera follows the
		// player.
		Assert.Equal(TheGlitchedTransitionScr.Staters.Done, glitch.CurrState);
		Assert.Equal(GlitchCutsceneCameraScr.CameraStaters.FollowingPlayer, main.GetComponent<GlitchCutsceneCameraScr>().CameraFollow);
	}
}
