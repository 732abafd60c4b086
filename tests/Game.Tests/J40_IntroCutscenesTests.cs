/*
 * Scene tests for the intro cutscene managers, each driven through its states with a rigged player
 * and short timing values. Shared helpers build dialogs through the J08 dialog test helpers, run a
 * cutscene while pressing Return on any open dialog, add the HUD parts an intro switches back on,
 * and place doors and bare actors. Each test activates its manager and waits on CurrState or on
 * objects turning on and off. It ends by checking the handover: player state, HUD, camera follow
 * mode, final objects, or the level that loads.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J40_IntroCutscenesTests : SceneTest {
	// A dialog wired on an inactive object as the cutscenes hold it: icon, box and DialogScript, off until the cutscene enables it.
	internal static DialogScript Talker (GameObject go, params string[] lines) {
		return J08_DialogTests.Talker(go, "Talker", lines);
	}

	/// <summary>
	/// Builds dialog pages for the same speaker, used where a manager holds its own dialog lists,
	/// as the needle room's AminoDialogs and LordDialogs do.
	/// </summary>
	internal static List<DialogBuilder> Pages (params string[] lines) {
		return J08_DialogTests.Pages("Talker", lines);
	}

	// runs a cutscene until done, the player reading with Return every dialog it opens
	internal static void Play (System.Func<bool> done, params DialogScript[] talks) {
		// Each pass runs 8 frames, then presses Return if any of the given dialogs is enabled and
		// otherwise runs 2 more frames; f only caps the loop at 200 passes.
		for (int f = 0; f < 2000 && !done(); f += 10) {
			EngineLoop.RunFrames(8);
			if (System.Array.Exists(talks, t => t.enabled))
				Press(KeyCode.Return);
			else
				EngineLoop.RunFrames(2);
		}
		NoErrors();
		// If the cap is reached before done holds, the test fails here instead of running on.
		Assert.True(done());
	}

	// the HUD parts the Rig's player lacks, off as the intro holds them
	internal static void WithHudParts (Explore_Movement m) {
		// The tracker gets RequiredEXP 100, the Rig's first GUI set is switched off, and the
		// second and third sets are added switched off, so a test can see the intro turn
		// GuiCharacterElements2 back on.
		Rig.Fill(m.gameObject.AddComponent<PlayerExperienceTracker>()).RequiredEXP = 100;
		m.GetComponent<GuiCharacterElements>().enabled = false;
		Rig.Fill(m.gameObject.AddComponent<GuiCharacterElements2>()).enabled = false;
		Rig.Fill(m.gameObject.AddComponent<GuiCharacterElements3>()).enabled = false;
	}

	[Fact]
	public void TheFirstIntroFadesInOpensThePortalRunsTheHeroInClosesItAndGivesHimControlAfterTheTalk () {
		Explore_Movement hero = Rig.Player(x: 6);
		hero.Movement_Speed = 3;
		hero.Over_State = Explore_Movement.Player_States.Other;	// the intro drives him
		WithHudParts(hero);
		GameObject door = Obj("Side Door", x: 9, y: 1);
		Add<tk2dSprite>(door);
		Add<tk2dSpriteAnimator>(door);
		// The door's box starts disabled; the intro enables it when the door closes, as checked
		// after the walk.
		Box(door).enabled = false;
		door.SetActive(true);
		GameObject man = Obj("First Intro Manager");
		DialogScript talk = Talker(man, "Welcome, hero.");
		FirstIntroManager intro = Add<FirstIntroManager>(man, f => {
			Rig.Fill(f);
			f.Hero = hero.gameObject;
			f.FirstDoor = door;
			f.Values[0].ParamValue = 0.2f;	// wait before the portal opens
			f.Values[1].ParamValue = 2;		// where the hero stops
			f.Values[2].ParamValue = 0.2f;	// wait before he runs
		});
		man.SetActive(true);
		// Activating the manager already marks the hero as IsHero and facing left, before any
		// frame runs.
		Assert.True(hero.IsHero && hero.left);
		Run(5);
		// The manager's Filter texture is drawn at the start: the fade-in.
		Assert.Contains(GUI.DrawList, d => d.Texture == intro.Filter);
		tk2dSpriteAnimator doorAnim = door.GetComponent<tk2dSpriteAnimator>();
		// The door's first clip appears only after the Values[0] wait: the portal opening.
		Assert.True(EngineLoop.RunUntil(() => doorAnim.CurrentClip != null, 300));
		Assert.Equal("Side Door Open", doorAnim.CurrentClip.name);
		Assert.Equal(FirstIntroManager.ManagerStates.Starting, intro.CurrState);
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == FirstIntroManager.ManagerStates.MovingHero, 20));
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == FirstIntroManager.ManagerStates.Talking, 200));
		NoErrors();
		// Running left from x = 6, he stops near Values[1] = 2, between 1.8 and 2.
		Assert.InRange(hero.transform.position.x, 1.8f, 2);
		Assert.Equal("Side Door Close", doorAnim.CurrentClip.name);
		// Closing the door enables its collider again and opens the talk.
		Assert.True(door.collider.enabled && talk.enabled);
		Run(10);
		// During the talk the hero stays where he stopped.
		Assert.InRange(hero.transform.position.x, 1.8f, 2);
		Play(() => !talk.enabled, talk);
		Run(2);
		// When the talk ends, the manager disables itself and gives back the HUD, camera following
		// and control.
		Assert.False(intro.enabled);
		Assert.True(hero.GetComponent<GuiCharacterElements2>().enabled);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		Assert.Equal(Explore_Movement.Player_States.Exploring, hero.Over_State);
	}

	[Fact]
	public void TheFourthIntroShowsTheSwordPickedUpThenTheAminowanaComesTalksLeavesAndTheCastleLoads () {
		Explore_Movement m = Rig.Player();
		GameObject amino = Obj("Aminowana", x: -6, y: 1);
		Add<tk2dSprite>(amino);
		Add<tk2dSpriteAnimator>(amino);
		Add<AudioSource>(amino);
		GameObject terribles = Obj("Los Terrybles");
		// Los Terrybles starts active, and the intro hides it.
		terribles.SetActive(true);
		DialogScript sword = Talker(Obj("Sword"), "You got a sword!"), first = Talker(Obj("Who"), "Who's there?"), second = Talker(Obj("Amino"), "Follow me.");
		foreach (DialogScript d in new[] { sword, first, second })
			d.gameObject.SetActive(true);
		GameObject man = Obj("Fourth Intro Manager");
		FourthIntroManager intro = Add<FourthIntroManager>(man, f => {
			Rig.Fill(f);
			f.PlayerS = m.gameObject;
			f.TheAminowana = amino;
			f.LosTerrybles = terribles;
			f.SwordDialogger = sword;
			f.FirstDiag = first;
			f.SecondDiag = second;
			f.AminowanaSpeed = 4;
			f.AminowanaTargetX = -2;
			f.FadeSpeed = 0.1f;
			f.Line1 = "Sword";
			f.Values[3].ParamValue = 100;	// where the box stops
			f.Values[4].ParamValue = 5;		// box speed
			f.Values[5].ParamValue = 0.3f;	// how long it shows
			f.Values[6].ParamValue = -100;	// where it leaves to
		});
		man.SetActive(true);
		Run(6);
		sword.enabled = true;	// the player picks the sword up
		Run(2);
		// Two frames after the pickup, the Aminowana shows, Los Terrybles hides and the player is
		// held in Other.
		Assert.True(amino.activeSelf);
		Assert.False(terribles.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Other, m.Over_State);
		Play(() => !sword.enabled, sword);
		Assert.True(EngineLoop.RunUntil(() => GUI.DrawList.Exists(d => d.Text == "Sword"), 30));	// the box of the picked up weapon
		// Either of the two talks may be the open one, and Play presses through whichever is
		// enabled.
		Play(() => intro.CurrState == FourthIntroManager.ManagerStates.TalkingAmino, first, second);
		// She walked right from -6 at speed 4 and stopped near AminowanaTargetX = -2.
		Assert.InRange(amino.transform.position.x, -2, -1.9f);
		// The remaining talks end with her walking off past -2.5 and the castle intro level
		// loading.
		Play(() => Application.LoadedLevels.Count > 0, first, second);
		Assert.Equal(new[] { "Castle Intro Main Room" }, Application.LoadedLevels);
		Assert.True(amino.transform.position.x < -2.5f);
	}

	[Fact]
	public void TheThirdIntroDropsTheChandelierOnTheHeroThenThePlayerAppearsAndTalks () {
		Explore_Movement hero = Rig.Player();
		hero.Over_State = Explore_Movement.Player_States.Interacting;	// he landed after his entrance
		WithHudParts(hero);
		hero.gameObject.AddComponent<AudioListener>();
		// The hero is made inactive before Instantiate, so the clone, the Player, also starts
		// inactive.
		hero.gameObject.SetActive(false);
		GameObject player = Object.Instantiate(hero.gameObject);	// the Player, waiting off screen
		player.name = "Main Character(Clone)";	// both go by the name dialogs find
		player.transform.position = new Vector3(-10, 1, 0);
		hero.gameObject.SetActive(true);
		GameObject music = Obj("Music Box", "MusicBox");
		Add<AudioSource>(music);
		Rig.Fill(Add<MusicBoxScript>(music)).enabled = false;
		music.SetActive(true);
		GameObject minion = Obj("Minion", "Enemy", 20, 1);
		// The minion's health and death scripts are off; the chandelier's fall removes it, as
		// asserted after the fall.
		Rig.Fill(Add<EnemyHealthPointsScript>(minion)).enabled = false;
		Add<DeadEnemyScript>(minion).enabled = false;
		DialogScript taunt = Talker(minion, "Get him!");
		minion.SetActive(true);
		GameObject chand = Obj("Chandellier", x: 0, y: 4);
		// The chandelier hangs at y = 4 with gravity off; ChandellY 0.5 is where it must come to
		// rest.
		Add<Rigidbody>(chand).useGravity = false;
		Box(chand, trigger: true);
		TheChandellierScr falling = Add<TheChandellierScr>(chand);
		Rig.Hold(Obj("Candles"), true, typeof(tk2dSprite), typeof(tk2dSpriteAnimator)).transform.parent = chand.transform;
		GameObject chain = Obj("Chain Piece");
		chain.transform.parent = chand.transform;
		chain.SetActive(true);
		chand.SetActive(true);
		GameObject man = Obj("Third Intro Manager", x: -6, y: 1);
		Box(man, 2, true);
		DialogScript talk = Talker(man, "What happened here?");
		ThirdIntroManager intro = Add<ThirdIntroManager>(man, t => {
			Rig.Fill(t);
			t.Hero = hero.gameObject; t.Player = player; t.Chandellier = falling;
			t.Minions = new[] { minion }; t.ChandellY = 0.5f;
			// ChainLocker starts shown, while HeroCorpse, the blood, FinalObj and Los Terrybles
			// start hidden; the cutscene flips each of these later.
			Rig.Hold(t.ChainLocker, true, typeof(tk2dSprite));
			Rig.Hold(t.HeroCorpse, false, typeof(tk2dSprite));
			t.HeroBlood.SetActive(false); t.FinalObj.SetActive(false); t.LosTerrybles.SetActive(false);
		});
		man.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == ThirdIntroManager.ManagerStates.InCombat, 30));
		// In combat the manager disables the hero's movement script.
		Assert.False(hero.enabled);
		Play(() => intro.CurrState != ThirdIntroManager.ManagerStates.InCombat, taunt);	// the taunt, two blows, then it falls
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == ThirdIntroManager.ManagerStates.Fell, 100));
		NoErrors();
		// After the fall the chandelier reports Killed and Feel and rests at ChandellY.
		Assert.True(falling.Killed && falling.Feel);
		Assert.Equal(0.5f, chand.transform.position.y, 3);
		// The chain, the manager's Chainer and the hero's collider are all turned off by the fall.
		Assert.False(chain.activeSelf || intro.Chainer.activeSelf || hero.collider.enabled);
		Assert.Equal("Hero Death", hero.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(intro.HeroBlood.activeSelf);
		Run(3);
		Assert.False(minion);	// the minions died under it too
		// Once the hero is dead, the waiting Player is switched on in Interacting and becomes the
		// camera's target.
		Assert.True(EngineLoop.RunUntil(() => player.activeSelf, 300));
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.GetComponent<Explore_Movement>().Over_State);
		Assert.Equal(player, Camera.main.GetComponent<Character_Follow>().PlayerObject);
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == ThirdIntroManager.ManagerStates.AwaitingPlayer, 250));
		NoErrors();
		// The hero is swapped for his corpse, placed exactly where he fell.
		Assert.False(hero.gameObject.activeSelf);
		Assert.True(intro.HeroCorpse.activeSelf);
		Assert.Equal(hero.transform.position, intro.HeroCorpse.transform.position);
		Input.SetKey(KeyCode.RightArrow, true);	// he walks up to the manager's trigger
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 200));
		Input.SetKey(KeyCode.RightArrow, false);
		// The last talk ends the manager and shows FinalObj and Los Terrybles.
		Play(() => !intro.enabled, talk);
		Assert.True(intro.FinalObj.activeSelf && intro.LosTerrybles.activeSelf);
	}
	// a side door up the wall, its box solid, and its animator
	static GameObject Door (string name, float x) {
		GameObject door = Obj(name, x: x, y: 3.5f);
		Add<tk2dSprite>(door);
		Add<tk2dSpriteAnimator>(door);
		Box(door, 0.2f);
		door.SetActive(true);
		return door;
	}

	[Fact]
	public void TheSecondIntroOnTheInteractKeyOpensTheDoorRunsTheHeroThroughFadesToTheMinionsTalkThenLetsHimGoOnPastTheThirdDoor () {
		Explore_Movement hero = Rig.Player(x: 6);
		hero.Movement_Speed = 3;
		WithHudParts(hero);
		GameObject second = Door("Second Door", 5), third = Door("Third Door", 2);
		GameObject[] kids = { Obj("Kid 1", x: 0), Obj("Kid 2", x: -1) };
		foreach (GameObject kid in kids) {
			Add<tk2dSpriteAnimator>(kid);
			kid.SetActive(true);
		}
		GameObject man = Obj("Second Intro Manager", x: 6, y: 1);
		Box(man, 2, true);
		DialogScript talk = Talker(man, "Hey, a hero!", "Run!");
		SecondIntroManager intro = Add<SecondIntroManager>(man, f => {
			Rig.Fill(f);
			f.Hero = hero.gameObject; f.SecondDoor = second; f.ThirdDoor = third;
			f.SimpleMinions = kids;
			f.ActMinions = new[] { Obj("Minion") };
			// Each pair is (index, tenths), giving Values[0] = 4, [1] = 0.1, [2] = 0.2, [3] = 0,
			// [4] = 1 and [5] = 1.
			foreach (int[] v in new[] { new[] { 0, 40 }, new[] { 1, 1 }, new[] { 2, 2 }, new[] { 3, 0 }, new[] { 4, 10 }, new[] { 5, 10 } })
				f.Values[v[0]].ParamValue = v[1] / 10f;
		});
		man.SetActive(true);
		Run(5);
		// The action icon shows and the state is Idle while the hero stands in the manager's
		// 2-wide trigger at x = 6.
		Assert.True(intro.ActionIcon.activeSelf);
		Assert.Equal(SecondIntroManager.ManagerStates.Idle, intro.CurrState);
		// Return held for a single frame counts as the interact key, and the state moves to
		// OpeningSecond at once.
		Input.SetKey(KeyCode.Return, true);
		Run(1);
		Input.SetKey(KeyCode.Return, false);
		Assert.Equal(SecondIntroManager.ManagerStates.OpeningSecond, intro.CurrState);
		Assert.Equal("Side Door Open", second.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		// The open second door has its collider disabled so that the hero can pass through.
		Assert.False(second.collider.enabled);
		Assert.Equal(Explore_Movement.Player_States.Other, hero.Over_State);
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == SecondIntroManager.ManagerStates.FirstFading, 200));
		// Running left from 6 through the door at x = 5, he stops between 3.8 and 4, and the
		// action icon hides.
		Assert.InRange(hero.transform.position.x, 3.8f, 4);
		Assert.False(intro.ActionIcon.activeSelf);
		Assert.Equal("Side Door Close", second.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		NoErrors();
		Assert.Equal(SecondIntroManager.ManagerStates.MinionsTalking, intro.CurrState);
		// After the fade he stands at 2.3, the HUD is off, and the camera follows another object
		// while the minions talk.
		Assert.Equal(2.3f, hero.transform.position.x, 3);
		Assert.False(hero.GetComponent<GuiCharacterElements2>().enabled);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		Play(() => intro.CurrState == SecondIntroManager.ManagerStates.SecondFading, talk);
		Assert.True(kids[0].transform.position.x > 0);	// the kids run off
		Assert.True(EngineLoop.RunUntil(() => !intro.enabled, 300));
		NoErrors();
		// At the end the kids and SimbolPlayer are gone, the acting minion is shown, and the third
		// door is closed and solid again.
		Assert.False(kids[0].activeSelf || intro.SimbolPlayer.activeSelf);
		Assert.True(intro.ActMinions[0].activeSelf && third.collider.enabled);
		Assert.Equal("Side Door Close", third.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		// The hero has moved on past the third door at x = 2 and stopped between 0.8 and 1, and
		// control is handed back.
		Assert.InRange(hero.transform.position.x, 0.8f, 1);
		Assert.True(hero.GetComponent<GuiCharacterElements2>().enabled);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		Assert.Equal(Explore_Movement.Player_States.Exploring, hero.Over_State);
		Assert.True(hero.left);
	}
	/// <summary>
	/// Builds an object at (x, y), adds each given component by type, and leaves it active or
	/// inactive as asked.
	/// </summary>
	static GameObject Actor (string name, float x, float y, bool active, params System.Type[] parts) {
		GameObject go = Obj(name, x: x, y: y);
		foreach (System.Type t in parts)
			go.AddComponent(t);
		go.SetActive(active);
		return go;
	}

	[Fact]
	public void TheNeedleRoomsAminowanaComesTalksThenTheLordsShowTheCageTheKillerAndTheStonesAndTheCastleHubLoads () {
		Explore_Movement m = Rig.Player();
		J24_MothQueenTests.MusicBox();
		GameObject amino = Obj("Aminowana", x: 4, y: 1);
		Box(amino, 2, true);
		Add<tk2dSpriteAnimator>(amino);
		Add<AudioSource>(amino);
		// The Aminowana and the princess each get a dialog of their own, separate from the
		// manager's.
		Talker(amino, "Hello there.");
		Rig.Fill(Add<PlayerDetektorScript>(amino));
		amino.SetActive(true);
		GameObject princess = Obj("Princess", x: 3, y: 1);
		Add<tk2dSpriteAnimator>(princess);
		Add<AudioSource>(princess);
		Add<Rigidbody>(princess).useGravity = false;
		Talker(princess, "Help!");
		// The princess's talk icon is held active with a sprite and an ActionIconChangerOnInput.
		Rig.Hold(Rig.Fill(Add<NpcConversationScript>(princess)).TalkIcon, true, typeof(tk2dSprite), typeof(ActionIconChangerOnInput));
		princess.SetActive(true);
		// The green stone starts inactive with its lerper disabled; the lerper turning on is what
		// the test waits for.
		GameObject stone = Actor("Green Stone", 0, 4, false, typeof(ShieldFloatScript), typeof(TransformLerperScr));
		stone.GetComponent<TransformLerperScr>().enabled = false;
		GameObject man = Obj("Needle Room Manager");
		// The manager's dialog has no lines of its own; its AminoDialogs and LordDialogs are
		// filled with pages below.
		DialogScript talk = Talker(man);
		NeddleRoOmIntroManager intro = Add<NeddleRoOmIntroManager>(man, n => {
			Rig.Fill(n);
			n.PlayerS = m.gameObject; n.TheAminowana = amino; n.Princess = princess; n.GreenStone = stone;
			n.Cage = Actor("Cage", 3, 1, true, typeof(tk2dSpriteAnimator));
			n.Cage.GetComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation { clips = new[] { new tk2dSpriteAnimationClip {
				name = "Princess Cage Open", frames = new[] { new tk2dSpriteAnimationFrame() }, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once } } };
			n.HiddenLord = Actor("Hidden Lord", 0, 5, true);
			n.CageLord = Actor("Cage Lord", 0, 5, true);
			n.KillerLord = Actor("Killer Lord", 1, 1, false, typeof(AudioSource));
			n.SittingLord = Actor("Sitting Lord", 1, 1, false);
			n.BlueStone.SetActive(false);
			n.RedStone.SetActive(false);
			n.HiddersPos = new List<Vector3> { new Vector3(0, 5, 0), new Vector3(0, 5, 0), new Vector3(0, 5, 0) };	// the lords are in place
			n.AminoDialogs[0].Dialogs = Pages("I'll show you.");
			// Six lord dialogs, each with three pages.
			for (int i = 0; i < 6; i++)
				n.LordDialogs[i].Dialogs = Pages("Lord " + i, "More " + i, "End " + i);
			// Pairs of (index into Vals, value); indexes 2, 4, 6 and 15 keep whatever they held.
			foreach (float[] v in new float[][] { new[] { 0, 1f }, new[] { 1, 5f }, new[] { 3, 0.1f }, new[] { 5, 0.1f }, new[] { 7, 0f }, new[] { 8, 5f }, new[] { 9, 5f },
				new[] { 10, 0.25f }, new[] { 11, 0.1f }, new[] { 12, 3f }, new[] { 13, -1f }, new[] { 14, 1f }, new[] { 16, 1f }, new[] { 17, 2f } })
				n.Vals[(int)v[0]].ParamValue = v[1];
		});
		man.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == NeddleRoOmIntroManager.ManagerStates.AminoAtPos, 100));
		NoErrors();
		// She walks from x = 4 to rest between 0.8 and 1, and her detector sees the player.
		Assert.InRange(amino.transform.position.x, 0.8f, 1);
		Assert.True(amino.GetComponent<PlayerDetektorScript>().HeIsHere);
		Press(KeyCode.Return);	// he talks to the Aminowana
		Assert.Equal(NeddleRoOmIntroManager.ManagerStates.StartTalk, intro.CurrState);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		// The talk ends with the cage transition, and the princess has gone by then.
		Play(() => intro.CurrState == NeddleRoOmIntroManager.ManagerStates.CageTrans1, talk);
		Assert.False(princess.activeSelf);	// she ran off through the cage
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		// Next the killer lord appears and the Aminowana leaves; after that the sitting lord
		// replaces the killer lord.
		Play(() => intro.KillerLord.activeSelf, talk);
		Assert.False(amino.activeSelf);
		Play(() => intro.SittingLord.activeSelf, talk);
		Assert.False(intro.KillerLord.activeSelf);
		// The stone's lerper turns on together with the red and blue stones appearing.
		Play(() => stone.GetComponent<TransformLerperScr>().enabled, talk);
		Assert.True(intro.RedStone.activeSelf && intro.BlueStone.activeSelf);
		stone.SetActive(false);	// the player takes it
		Play(() => Application.LoadedLevels.Count > 0, talk);
		// After the last talk, the castle hub is the only level loaded.
		Assert.Equal(new[] { "Castle Main HUB" }, Application.LoadedLevels);
	}
}
