/*
 * Runs the Gray Kid scenes' scripts through the scene test loop. Each test builds its objects with
 * Obj, Box, Add and Rig.Fill and scripts the dialogs through BossRig. It then steps frames with
 * Run, Press and EngineLoop.RunUntil and asserts on manager states, PlayerPrefs and component
 * flags. Kid and MusicBox build the pieces the fight tests share, and MusicBox's SceneType is how
 * a test sees which music mode a manager asked for. The tests cover the night talk, the night
 * fight's stage break, a pogo edge case, the boss fight with Trulla, the night note, and the
 * garbage thrower's pooling.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// J26: the Gray Kid - the night theater talk, the night fight whose stuck kid breaks the stage, the boss fight with Trulla.
public class J26_GrayKidFightTests : SceneTest {
	// the Gray Kid as the scenes hold it, its fight script's divisors set; off till a manager shows it
	static GrayKidFightScript Kid (float x, float y) {
		// The kid is tagged Enemy at (x, y), with no gravity on its body, so only its fight script
		// moves it.
		GameObject k = Obj("Gray Kid", "Enemy", x, y);
		Box(k);
		Add<CapsuleCollider>(k);
		Add<Rigidbody>(k).useGravity = false;
		Add<tk2dSprite>(k);
		Add<tk2dSpriteAnimator>(k);
		Add<AudioSource>(k);
		// Its health is capped at 100 and typed as the Gray Kid boss, and PlayerS is cleared after
		// Rig.Fill has wired the rest.
		Rig.Fill(Add<BossHealthPointsScript>(k, h => { h.MaxHp = 100; h.Boss = BossHealthPointsScript.TypesOfBosses.GrayKid; })).PlayerS = null;
		GrayKidFightScript kid = Rig.Fill(Add<GrayKidFightScript>(k));
		// Indices 14 and 16 both get 4 and index 7 gets 5; the pogo test sets indices 17 and 5 on
		// top of these.
		kid.Values[14].ParamValue = kid.Values[16].ParamValue = 4;
		kid.Values[7].ParamValue = 5;
		return kid;
	}

	/// <summary>
	/// Builds the music box tagged MusicBox with its script filled but disabled, then activates the
	/// object and returns the script through GetComponent.
	/// </summary>
	static MusicBoxScript MusicBox () {
		GameObject mb = Obj("Music Box", "MusicBox");
		Add<AudioSource>(mb);
		Rig.Fill(Add<MusicBoxScript>(mb)).enabled = false;
		mb.SetActive(true);
		return mb.GetComponent<MusicBoxScript>();
	}

	[Fact]
	public void TheNightTalkFadesThePlayerToSleepAndWritesTheRoundTwoPrefs () {
		Explore_Movement p = Rig.Player();
		GameObject c = Obj("Night Cutscene", "Untagged", 0, 1);
		Box(c, 2, true);
		NightCutscenemanagerScr night = Rig.Fill(Add<NightCutscenemanagerScr>(c, n => { n.SleepPos = new Vector2(3, 1); n.DoorColl = Box(new GameObject("Door") { transform = { position = new Vector3(20, 1, 0) } }); }));
		BossRig.OneLineEach(night.Dialogs);
		night.NoteObjt.SetActive(false);
		DialogScript talk = BossRig.Talker(c);
		Run(3);
		Press(KeyCode.Return);
		Assert.Equal(NightCutscenemanagerScr.Staters.FirstTalk, night.CurrState);
		BossRig.End(talk);
		// FirstWait is given up to 120 frames, and the face-plant below up to 800.
		Assert.True(EngineLoop.RunUntil(() => night.CurrState == NightCutscenemanagerScr.Staters.FirstWait, 120));
		Assert.Equal(3, p.transform.position.x, 3);
		Assert.True(night.NoteObjt.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => p.Over_State == Explore_Movement.Player_States.FacePlanting, 800));
		// At most six Space presses; the loop stops as soon as the player leaves FacePlanting.
		for (int i = 0; i < 6 && p.Over_State == Explore_Movement.Player_States.FacePlanting; i++)
			Press(KeyCode.Space, 15);
		Run(3);
		Assert.Equal(NightCutscenemanagerScr.Staters.SecondTalk, night.CurrState);
		BossRig.End(talk);
		Run(2);
		// The default of 5 makes the check fail unless the key was really written as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("NightTimeCutSceneOn", 5));
		Assert.Equal(1, PlayerPrefs.GetInt("GrayKidRound2"));
		Assert.False(night.DoorColl.enabled);
	}

	[Fact]
	public void TheNightTalkWaitsForTheInteractKeyInItsTrigger () {
		Rig.Player();
		GameObject c = Obj("Night Cutscene", "Untagged", 10, 1);
		Box(c, 2, true);
		NightCutscenemanagerScr night = Rig.Fill(Add<NightCutscenemanagerScr>(c));
		BossRig.OneLineEach(night.Dialogs);
		DialogScript talk = BossRig.Talker(c);
		Run(3);
		Press(KeyCode.Return);
		Assert.Equal(NightCutscenemanagerScr.Staters.Awaiting, night.CurrState);
		Assert.False(talk.enabled);
		Assert.False(night.ActionIcon.activeSelf);
	}

	[Fact]
	public void TheStuckKidBreaksTheStageAndMutesTheMusic () {
		Explore_Movement p = Rig.Player(-3);
		Character_Follow cam = Camera.main.GetComponent<Character_Follow>();
		MusicBoxScript music = MusicBox();
		// Round two is flagged before the kid and the manager exist; the test then waits for the
		// fight to clear the pref to 0.
		PlayerPrefs.SetInt("GrayKidRound2", 1);
		GrayKidFightScript kid = Kid(2, 4);
		GameObject m = Obj("Night Fight", "Untagged", -3, 1);
		Box(m, 2, true);
		NightFightManagerScr fight = Rig.Fill(Add<NightFightManagerScr>(m, f => f.GrayKid = kid.gameObject));
		// CameraMan is set by name through BossRig.Set, not in the Add initializer.
		BossRig.Set(fight, "CameraMan", cam);
		Add<tk2dSprite>(fight.StageObjt);
		fight.AuxFloor.AddComponent<BoxCollider>();
		BossRig.OneLineEach(fight.Dialogs);
		DialogScript talk = BossRig.Talker(m);
		Run(3);
		Press(KeyCode.Return);
		// Return alone shows the kid, before the talk is ended.
		Assert.True(kid.gameObject.activeSelf);
		BossRig.End(talk);
		Run(1);
		Assert.Equal(NightFightManagerScr.Staters.Fighting, fight.CurrState);

		kid.CurrMode = GrayKidFightScript.AttackModes.SkyDive;	// the top of its high jump: it dives at the floor
		Assert.True(EngineLoop.RunUntil(() => PlayerPrefs.GetInt("GrayKidRound2") == 0, 100));
		NoErrors();
		Assert.Equal("Theater 2 broken Stage", fight.StageObjt.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(MusicBoxScript.SceneTypes.Muted, music.SceneType);
		// The player is left in Interacting after the stage breaks.
		Assert.Equal(Explore_Movement.Player_States.Interacting, p.Over_State);
		Assert.False(fight.AuxFloor.collider.enabled);
	}

	// Speed-ups add a half to its pogo count (1.5): after the pogo thrusts it lands on the floor and moves on.
	[Fact]
	public void APogoCountSpedUpToAHalfStillEndsThePogoOnTheFloor () {
		Rig.Player(-10);
		GrayKidFightScript kid = Kid(0, 1.5f);
		// Index 17 carries the 1.5 pogo count.
		kid.Values[17].ParamValue = 1.5f;
		kid.Values[5].ParamValue = 4;
		// The kid is set Inactive before its object is activated and given two frames; PogoJump
		// then starts from an idle script.
		kid.CurrMode = GrayKidFightScript.AttackModes.Inactive;
		kid.gameObject.SetActive(true);
		Run(2);
		kid.CurrMode = GrayKidFightScript.AttackModes.PogoJump;
		// The test passes once the kid reaches Moving within 200 frames, showing the fractional
		// count did not leave it stuck in the pogo.
		Assert.True(EngineLoop.RunUntil(() => kid.CurrMode == GrayKidFightScript.AttackModes.Moving, 200));
		NoErrors();
	}

	[Fact]
	public void TrullaComesTheBossFightEndsAndItsDefeatPrefsAreWritten () {
		Explore_Movement p = Rig.Player();
		PlayerExperienceTracker xp = Rig.Fill(Add<PlayerExperienceTracker>(p.gameObject, e => e.RequiredEXP = 1000));
		MusicBoxScript music = MusicBox();
		GrayKidFightScript kid = Kid(4, 1);
		Rig.Fill(Add<AlexandriaHealthGuiScr>(kid.gameObject)).enabled = false;
		GameObject m = Obj("Gray Kid Fight Manager", "Untagged", 3, 1);
		Box(m, 2, true);
		GrayKidFightManager man = Rig.Fill(Add<GrayKidFightManager>(m, f => { f.GrayKid = kid.gameObject; f.EndDialogNumbers = new[] { 0, 1, 2 }; }));
		man.PrefOnDefeat = new List<PrefsBuilderScript> { new PrefsBuilderScript("GrayKidDefeated", 1), new PrefsBuilderScript("TheaterOpen", 2) };
		man.FollowingOthers = new GameObject[5];
		man.Platforms = new GameObject[4];
		for (int i = 0; i < 5; i++)
			man.FollowingOthers[i] = new GameObject("Follow " + i);
		// The four platforms stand at x 0, 3, 6, 9 and y 20, well above the fight. PlatformScripts
		// and PlatformsColls are only sized to 4 and left empty.
		for (int i = 0; i < 4; i++)
			man.Platforms[i] = Rig.Hold(new GameObject("Platform " + i) { transform = { position = new Vector3(i * 3, 20, 0) } }, true, typeof(BoxCollider), typeof(PlatformScript));
		man.PlatformScripts = new PlatformScript[4];
		man.PlatformsColls = new BoxCollider[4];
		BossRig.OneLineEach(man.Dialogs, 3);
		GameObject t = Obj("Trulla", "Untagged", -10, 1);
		// Trulla starts at x -10, heads for (-5, 0, 0) at speed 10, and is linked to the manager.
		GrayKidTrullaMover trulla = Rig.Fill(Add<GrayKidTrullaMover>(t, c => { c.Manager = man; c.TargetPos = new Vector3(-5, 0, 0); c.Speed = 10; }));
		trulla.GarbageObjt.SetActive(false);
		t.SetActive(true);
		DialogScript talk = BossRig.Talker(m);
		Run(3);
		Assert.True(kid.gameObject.activeSelf);
		// Holding the right arrow walks the player into the manager's trigger at x 3 until
		// FirstTalk begins; the key is released afterwards.
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => man.CurrManage == GrayKidFightManager.GrayManagerStates.FirstTalk, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.True(xp.Retained);
		BossRig.End(talk);
		Run(2);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.Figting, man.CurrManage);
		Assert.True(kid.GetComponent<AlexandriaHealthGuiScr>().enabled);
		Assert.True(man.NoEscapeCubes.activeSelf);
		Assert.True(trulla.GarbageObjt.activeSelf);

		kid.GetComponent<BossHealthPointsScript>().CurrentHp = 0;	// the player's last hit
		Run(3);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.SecondTalk, man.CurrManage);
		// The kid's fight script is disabled once the second talk starts.
		Assert.False(kid.enabled);
		BossRig.End(talk);
		Run(2);
		Assert.Equal(GrayKidFightManager.GrayManagerStates.Done, man.CurrManage);
		Assert.Equal(1, PlayerPrefs.GetInt("GrayKidDefeated"));
		Assert.Equal(2, PlayerPrefs.GetInt("TheaterOpen"));
		Assert.Equal(MusicBoxScript.SceneTypes.Muted, music.SceneType);
		Assert.Equal(Explore_Movement.Player_States.Exploring, p.Over_State);
		Assert.False(man.NoEscapeCubes.activeSelf);
		Assert.False(trulla.GarbageObjt.activeSelf);
		// After Done, Trulla's x keeps falling over five frames: it leaves to the left.
		float x = t.transform.position.x;
		Run(5);
		Assert.True(t.transform.position.x < x);
	}

	[Fact]
	public void TheNightNoteIsReadWithTheInteractKeyThenOpensTheDoorAndGoes () {
		Explore_Movement p = Rig.Player(-10);
		GameObject n = Obj("Night Note", "Untagged", 0, 1);
		Box(n, 2, true);
		Add<tk2dSprite>(n);
		NightNoteScr note = Rig.Fill(Add<NightNoteScr>(n, c => c.DoorColl = Box(new GameObject("Door"))));
		note.DoorColl.enabled = false;
		DialogScript talk = BossRig.Talker(n);
		talk.Dialogs = new List<DialogBuilder> { new DialogBuilder { Name = "Note", Line1 = "Come to the stage.", Line2 = "", Line3 = "" } };
		Run(3);
		Press(KeyCode.Return);	// not at the note
		Assert.False(talk.enabled);
		// This puts the player on the note at (0, 1).
		p.transform.position = new Vector3(0, 1, 0);
		Run(3);
		Assert.True(note.Icon.activeSelf);
		Press(KeyCode.Return);
		Assert.True(talk.enabled);
		Assert.False(n.GetComponent<tk2dSprite>().enabled);
		Assert.Equal(Explore_Movement.Player_States.Interacting, p.Over_State);
		Assert.False(note.DoorColl.enabled);
		BossRig.End(talk);
		Run(2);
		Assert.True(note.DoorColl.enabled);
		Assert.False(n.activeSelf);
	}

	[Fact]
	public void TrullasGarbageIsThrownFromItsPoolBouncesOnTheFloorAndGoesBack () {
		Rig.Player(-20);
		Rig.Floor(0, 0);
		GameObject g = Obj("Garbage");
		Box(g, 0.4f);
		Add<Rigidbody>(g);
		TrullasGarbageFabScr fab = Rig.Fill(Add<TrullasGarbageFabScr>(g, c => c.Direction = TrullasGarbageFabScr.Dirs.Left));
		float[] fv = { 0, 3, 3, 4, 4, 0.5f, 0.5f, 100, 1, 0, 2, 2, 0.5f };	// [1,2] life, [3,4] throw, [5,6] size, [7,8] slowing, [10,11] bounces, [12] bounce
		for (int i = 0; i < fv.Length; i++)
			fab.Values[i].ParamValue = fv[i];
		// The garbage becomes an asset here, so the thrower's ThrashFabs entry is spawned from
		// rather than used in place.
		EngineLoop.MakeAsset(g);
		GameObject t = Obj("Trullas Garbage", "Untagged", 0, 1);
		TrullasGarbageObjtScr thrower = Rig.Fill(Add<TrullasGarbageObjtScr>(t, c => c.ThrashFabs = new Component[] { g.transform }));
		thrower.Values[0].ParamValue = 0.1f;
		thrower.Values[3].ParamValue = thrower.Values[4].ParamValue = 10;	// then none for 10 s
		t.SetActive(true);
		Run(8);
		// Single requires exactly one active piece after eight frames.
		GameObject piece = GameObject.FindObjectsOfType<TrullasGarbageFabScr>().Single(f => f.gameObject.activeInHierarchy).gameObject;
		// A scale of 0.5 is the value both ends of fv's size range hold.
		Assert.Equal(0.5f, piece.transform.localScale.x, 3);
		Assert.True(piece.rigidbody.velocity.x <= 0);
		TrullasGarbageFabScr fall = piece.GetComponent<TrullasGarbageFabScr>();
		// fv gives index 9 a 0, but the thrown piece reports 2, the value both ends of the bounce
		// range hold.
		Assert.Equal(2, fall.Values[9].ParamValue);
		float vx = 0;
		// The x velocity is recorded each frame while the count is still 2, so vx holds the last
		// speed before the floor hit drops the count.
		Assert.True(EngineLoop.RunUntil(() => { if (fall.Values[9].ParamValue == 2) vx = piece.rigidbody.velocity.x; return fall.Values[9].ParamValue < 2; }, 120));	// hits the floor
		NoErrors();
		// For example, a vx of -4 allows -2.01 to -0.01 after the bounce.
		Assert.InRange(piece.rigidbody.velocity.x, vx / 2 - 0.01f, -0.01f);	// gentler, still away from Trulla
		// 0.1 is half the 0.4 box scaled by 0.5.
		Assert.Equal(0.1f, piece.transform.position.y, 2);
		Assert.True(EngineLoop.RunUntil(() => !piece.activeSelf, 150));
		NoErrors();
		Assert.DoesNotContain(GameObject.FindObjectsOfType<TrullasGarbageFabScr>(), f => f.gameObject.activeInHierarchy);
	}
}
