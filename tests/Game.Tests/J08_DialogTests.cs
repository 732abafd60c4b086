/*
 * Tests the dialog components by building objects with Obj, Box and the Talker and Pages helpers,
 * activating them, and stepping the engine with Run, Press or EngineLoop. Each test then checks
 * what GUI.DrawList, PlayerPrefs, the player's state and the camera show. Prefs and wiring are set
 * before the object's SetActive(true) call. Pages and Talker are internal static so the
 * story-dialog tests reuse them to build their talkers. Drawn matches only whole drawn strings, so
 * a line still being typed does not count as drawn.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J08_DialogTests : SceneTest {
	// One page per line, spoken by `name`, as the inspector holds them (empty lines are "").
	internal static List<DialogBuilder> Pages (string name, params string[] lines) {
		// ConvertAll keeps the order of lines, so page i holds lines[i] in Line1. The other lines
		// are "" and Sounds is an empty array. Passing no lines gives an empty list, as the radio
		// talker below does.
		return new List<DialogBuilder>(System.Array.ConvertAll(lines, l => new DialogBuilder { Name = name, Line1 = l, Line2 = "", Line3 = "", Sounds = new AudioClip[0] }));
	}

	// Wires the talking parts onto an inactive object: DialogScript (off until its caller enables it) with its icon and box.
	internal static DialogScript Talker (GameObject go, string name, params string[] lines) {
		// Dialogs is replaced after Rig.Talker returns, and the same list stays open to AddRange,
		// as the pose test uses to add a second speaker's page.
		DialogScript talk = Rig.Talker(go);
		talk.Dialogs = Pages(name, lines);
		return talk;
	}

	/// <summary>
	/// Matches an entry's Text exactly, so a prefix of a line being typed does not count, while a
	/// whole line or a speaker name does.
	/// </summary>
	static bool Drawn (string text) { return GUI.DrawList.Exists(d => d.Text == text); }

	[Fact]
	public void NpcTalksWithTheLinesOfItsLastSetPrefTypesThemFollowsItAndGivesThePlayerBackOnReturn () {
		// Speed 1 is the faster typing the theory test checks, which lets six steps show a line
		// only part typed.
		PlayerPrefs.SetInt("DialogsLetterSpeed", 1);
		// MetTim and HelpedTim are 1 and LeftTim is unset, so the last set pref in PrefListToCheck
		// is index 1. The talk therefore takes DialogsArray[1], "Thanks a lot" then "Bye", and the
		// Talker's "Unused" page never shows.
		PlayerPrefs.SetInt("MetTim", 1);
		PlayerPrefs.SetInt("HelpedTim", 1);
		Explore_Movement player = Rig.Player();
		GameObject npc = Obj("Tim", x: 1, y: 1);
		Box(npc, 2, trigger: true);
		DialogScript talk = Talker(npc, "Tim", "Unused");
		GameObject door = new GameObject("Door");
		door.SetActive(false);
		Add<NpcConversationScript>(npc, c => {
			Rig.Fill(c);
			Rig.Hold(c.TalkIcon, true, typeof(tk2dSprite), typeof(ActionIconChangerOnInput));
			c.PrefListToCheck = new[] { "MetTim", "HelpedTim", "LeftTim" };
			c.DialogsArray = new List<DialogPrefChooserScript> {
				new DialogPrefChooserScript { Dialogs = Pages("Tim", "First") },
				new DialogPrefChooserScript { Dialogs = Pages("Tim", "Thanks a lot", "Bye"), SetsPref = true, PrefToSet = "TimThanked", PrefValue = 1,
					EnableDetect = DialogScript.SoundDetectTypes.AtEnd, EnableObjts = new[] { door } },
				new DialogPrefChooserScript { Dialogs = Pages("Tim", "Last") } };
		});
		Add<DialogCameraMoverScr>(npc, m => {
			m.Dialogger = talk;
			m.UseType = DialogCameraMoverScr.Typers.MultiUse;
			m.Characters.Add(new DialogCameraNamesBldr { Name = "Tim", MovesTo = true, SwitchObjt = npc });
		});
		npc.SetActive(true);
		Run(3);
		Press(KeyCode.Return);
		Assert.True(talk.enabled);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		// The chosen entry's pref is written as soon as the talk opens, before any page has been
		// read.
		Assert.Equal(1, PlayerPrefs.GetInt("TimThanked"));
		Run(6);
		Assert.True(Drawn("Tim"));
		// A non-empty prefix of "Thanks a lot" that is not the whole line proves the text is typed
		// letter by letter.
		Assert.Contains(GUI.DrawList, d => !string.IsNullOrEmpty(d.Text) && "Thanks a lot".StartsWith(d.Text) && d.Text != "Thanks a lot");
		Character_Follow cam = Camera.main.GetComponent<Character_Follow>();
		// MovesTo for the speaker "Tim" points the camera at SwitchObjt, the NPC itself.
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, cam.CurrentStates);
		Assert.Same(npc, cam.OtherToFollow);
		// The first Return completes the typing of "Thanks a lot"; the next one turns to page 1.
		Press(KeyCode.Return);
		Assert.True(Drawn("Thanks a lot"));
		Press(KeyCode.Return);
		Assert.Equal(1, talk.CurrentDialog);
		EngineLoop.RunSeconds(0.5f);
		Assert.True(Drawn("Bye"));
		// With EnableDetect AtEnd the door stays off while the last page shows, and only comes on
		// once the talk closes.
		Assert.False(door.activeSelf);
		// This Return closes the talk, and the player, camera and door are checked three steps
		// later.
		Press(KeyCode.Return);
		Run(3);
		Assert.False(talk.enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cam.CurrentStates);
		Assert.True(door.activeSelf);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void TheLetterSpeedPrefTypesFasterWhenSetToOne (int speed, bool typedInTime) {
		// Ten letters are fully drawn within 0.7 s at speed 1 but not at speed 0, so typedInTime
		// follows the pref alone.
		PlayerPrefs.SetInt("DialogsLetterSpeed", speed);
		Rig.Player();
		GameObject box = Obj("Sign");
		DialogScript talk = Talker(box, "Sign", "abcdefghij");
		box.SetActive(true);
		Run(2);
		// The talk is opened by enabling the DialogScript directly, with no trigger or key.
		talk.enabled = true;
		EngineLoop.RunSeconds(0.7f);
		NoErrors();
		Assert.Equal(typedInTime, Drawn("abcdefghij"));
	}

	[Fact]
	public void AutoDialogTypesEachPageThenTurnsItAndClosesByItself () {
		Rig.Player();
		GameObject radio = Obj("Radio");
		Talker(radio, "Radio");
		AutoDialogScript auto = Add<AutoDialogScript>(radio, a => {
			Rig.Fill(a);
			a.Dialogs = Pages("Radio", "One", "Two");
			a.DialogWaitTime = 0.5f;
			// Kept off so the test switches it on after the scene has run two steps.
			a.enabled = false;
		});
		radio.SetActive(true);
		Run(2);
		auto.enabled = true;
		// No key is pressed anywhere: each page and the closing must happen within 50 steps on
		// their own, and at the end the DialogBoxScript is off too.
		Assert.True(EngineLoop.RunUntil(() => Drawn("One"), 50));
		Assert.True(EngineLoop.RunUntil(() => Drawn("Two"), 50));
		Assert.True(EngineLoop.RunUntil(() => !auto.enabled, 50));
		NoErrors();
		Assert.False(radio.GetComponent<DialogBoxScript>().enabled);
	}

	// A strolling NPC wired as the scenes have it: capsule on the floor, body without gravity, sprite, animator and its own talk.
	static NpcMoverScript Stroller (NpcMoverScript.TypesOfMovement type) {
		GameObject npc = Obj("Villager", x: 0, y: 1);
		npc.AddComponent<CapsuleCollider>().height = 2;
		Add<Rigidbody>(npc).useGravity = false;
		Add<tk2dSprite>(npc);
		Add<tk2dSpriteAnimator>(npc);
		Talker(npc, "Villager", "Nice day.");
		NpcMoverScript mover = Add<NpcMoverScript>(npc, n => {
			// Bounds -1..1 at speed 3; the stroll and flip arrays have two entries each.
			n.TypeOfMover = type; n.MinX = -1; n.MaxX = 1; n.Speed = 3; n.WaitTime = 0.2f; n.MovingAnim = "Walk"; n.IdleAnim = "Idle";
			n.StrollingTimes = new[] { 0.2f, 0.2f }; n.StrollFlips = new[] { 2, 2 }; n.FlipTime = 0.1f;
		});
		npc.SetActive(true);
		return mover;
	}

	[Fact]
	public void StrollingNpcWalksBetweenItsBoundsTurnsFacingItsWayAndStandsStillWhileTalking () {
		// The player stands at x = -5, away from the villager at x = 0.
		Rig.Player(x: -5);
		NpcMoverScript mover = Stroller(NpcMoverScript.TypesOfMovement.StraightShooter);
		Run(2);
		NpcMoverScript.MovingStates first = mover.State;
		// Whichever way the first walk goes, the sprite is flipped exactly when that way is Left.
		Assert.Equal(first == NpcMoverScript.MovingStates.Left, mover.GetComponent<tk2dSprite>().FlipX);
		Assert.Equal("Walk", mover.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(EngineLoop.RunUntil(() => mover.State == NpcMoverScript.MovingStates.Looking, 100));
		// It reaches Looking only past a bound (|x| > 1) and stands with zero velocity while
		// looking.
		Assert.True(Mathf.Abs(mover.transform.position.x) > 1);
		Assert.Equal(Vector3.zero, mover.rigidbody.velocity);
		Assert.True(EngineLoop.RunUntil(() => mover.State != NpcMoverScript.MovingStates.Looking, 20));
		// After looking it walks the other way, and three steps on its flip has swapped to match.
		Assert.NotEqual(first, mover.State);
		Run(3);
		Assert.Equal(first != NpcMoverScript.MovingStates.Left, mover.GetComponent<tk2dSprite>().FlipX);
		// Enabling its DialogScript stops it: x is the same five steps later, all constraints are
		// frozen and Idle plays.
		mover.GetComponent<DialogScript>().enabled = true;
		Run(3);
		float x = mover.transform.position.x;
		Run(5);
		Assert.Equal(x, mover.transform.position.x);
		Assert.Equal(RigidbodyConstraints.FreezeAll, mover.rigidbody.constraints);
		Assert.Equal("Idle", mover.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
	}

	[Fact]
	public void StopperNpcStopsAfterAStrollLooksAroundThenWalksOn () {
		Rig.Player(x: -5);
		NpcMoverScript mover = Stroller(NpcMoverScript.TypesOfMovement.Stopper);
		// Bounds of ±100 keep it far from any edge, so the stop seen here comes from the Stopper
		// stroll and not from a bound.
		mover.MinX = -100;
		mover.MaxX = 100;
		Run(2);
		Assert.True(EngineLoop.RunUntil(() => mover.State == NpcMoverScript.MovingStates.Flipping, 30));
		// The flip is read as Flipping begins; after Flipping ends it is the same again.
		bool flip = mover.GetComponent<tk2dSprite>().FlipX;
		Run(2);
		Assert.Equal(Vector3.zero, mover.rigidbody.velocity);
		Assert.Equal("Idle", mover.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(EngineLoop.RunUntil(() => mover.State != NpcMoverScript.MovingStates.Flipping, 30));
		NoErrors();
		Assert.Equal(flip, mover.GetComponent<tk2dSprite>().FlipX);
		Run(2);
		// Then it walks on with nonzero x velocity and the Walk clip.
		Assert.NotEqual(0, mover.rigidbody.velocity.x);
		Assert.Equal("Walk", mover.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
	}

	// Around a talk: NPCs face the player, the player takes a special pose, and the helper swaps sounds and icon for the
	// speaker it names ("yo" names the player's save-file name).
	[Fact]
	public void DuringATalkNpcsFaceThePlayerThePlayerPosesAndThePlayersLinesGetTheirOwnSoundsAndIcon () {
		// CurrentFilePref 2 points at FileName2, so the "yo" target becomes "Ana", which the
		// assert on HelperList[0] confirms.
		PlayerPrefs.SetInt("CurrentFilePref", 2);
		PlayerPrefs.SetString("FileName2", "Ana");
		Explore_Movement player = Rig.Player();
		GameObject[] npcs = { Obj("Looks Left", x: 2), Obj("Looks Right", x: 2) };
		for (int i = 0; i < 2; i++) {
			Add<tk2dSprite>(npcs[i]);
			// Casting i gives NPC 0 the first LookingDirs value and NPC 1 the second.
			Add<NpcFlipperUnflipper>(npcs[i], f => f.SpriteLooks = (NpcFlipperUnflipper.LookingDirs)i);
			npcs[i].SetActive(true);
		}
		GameObject sign = Obj("Sign");
		DialogScript talk = Talker(sign, "Tim", "Hello");
		talk.Dialogs.AddRange(Pages("Ana", "Hi Tim"));
		List<AbcSoundArray> anaSounds = new List<AbcSoundArray> { new AbcSoundArray { Letter = "a", Sound = new AudioClip() } };
		Add<SpecialDiagsHelper>(sign, h => {
			h.Helpers = new[] { SpecialDiagsHelper.HelpingActions.ChangesSounds, SpecialDiagsHelper.HelpingActions.ChangesRects };
			h.HelperList.Add(new DiagsHelpBuilder { TargetName = "yo", HelpIconRect = new Rect(5, 6, 70, 80), LetterSounds = anaSounds });
		});
		Add<ChangeInterToOther>(sign, c => { c.Dialogger = talk; c.SpecialAnim = new[] { "Pose Left", "Pose Right" }; });
		sign.SetActive(true);
		Run(3);
		Assert.Equal(new[] { false, true }, new[] { npcs[0].GetComponent<tk2dSprite>().FlipX, npcs[1].GetComponent<tk2dSprite>().FlipX });
		// With the player at x = 4, right of both NPCs at x = 2, each NPC's flip reverses.
		player.transform.position = new Vector3(4, 1, 0);
		Run(2);
		Assert.Equal(new[] { true, false }, new[] { npcs[0].GetComponent<tk2dSprite>().FlipX, npcs[1].GetComponent<tk2dSprite>().FlipX });
		Assert.Equal("Ana", sign.GetComponent<SpecialDiagsHelper>().HelperList[0].TargetName);
		player.right = true;
		player.left = false;
		talk.enabled = true;
		Assert.True(EngineLoop.RunUntil(() => player.Over_State == Explore_Movement.Player_States.Other, 5));
		// Facing right picks "Pose Right", the second SpecialAnim entry.
		Assert.Equal("Pose Right", player.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Run(2);
		Assert.Equal(Explore_Movement.Player_States.Other, player.Over_State);
		// On Tim's page the talk keeps its own sounds; after two Returns it is on Ana's page and
		// uses the very anaSounds list.
		Assert.NotSame(anaSounds, talk.LetterSounds);
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Run(2);
		Assert.Equal(1, talk.CurrentDialog);
		Assert.Same(anaSounds, talk.LetterSounds);
		DialogIconScript icon = sign.GetComponent<DialogIconScript>();
		// The icon takes HelpIconRect's x, y, width and height: 5, 6, 70, 80.
		Assert.Equal(new[] { 5f, 6, 70, 80 }, new[] { icon.IconPosX, icon.IconPosY, icon.IconSizeX, icon.IconSizeY });
	}
}
