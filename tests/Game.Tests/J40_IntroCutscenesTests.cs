using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J40_IntroCutscenesTests : SceneTest {
	// A dialog wired on an inactive object as the cutscenes hold it: icon, box and DialogScript, off until the cutscene enables it.
	internal static DialogScript Talker (GameObject go, params string[] lines) {
		Rig.Fill(Add<DialogIconScript>(go)).enabled = false;
		Rig.Fill(Add<DialogBoxScript>(go)).enabled = false;
		DialogScript talk = Rig.Fill(Add<DialogScript>(go));
		talk.Dialogs = Pages(lines);
		talk.enabled = false;
		return talk;
	}

	internal static List<DialogBuilder> Pages (params string[] lines) {
		return new List<DialogBuilder>(System.Array.ConvertAll(lines, l => new DialogBuilder { Name = "Talker", Line1 = l, Line2 = "", Line3 = "", Sounds = new AudioClip[0] }));
	}

	// runs a cutscene until done, the player reading with Return every dialog it opens
	internal static void Play (System.Func<bool> done, params DialogScript[] talks) {
		for (int f = 0; f < 2000 && !done(); f += 10) {
			EngineLoop.RunFrames(8);
			if (System.Array.Exists(talks, t => t.enabled))
				Press(KeyCode.Return);
			else
				EngineLoop.RunFrames(2);
		}
		NoErrors();
		Assert.True(done());
	}

	// the HUD parts the Rig's player lacks, off as the intro holds them
	internal static void WithHudParts (Explore_Movement m) {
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
		Assert.True(hero.IsHero && hero.left);
		Run(5);
		Assert.Contains(GUI.DrawList, d => d.Texture == intro.Filter);
		tk2dSpriteAnimator doorAnim = door.GetComponent<tk2dSpriteAnimator>();
		Assert.True(EngineLoop.RunUntil(() => doorAnim.CurrentClip != null, 300));
		Assert.Equal("Side Door Open", doorAnim.CurrentClip.name);
		Assert.Equal(FirstIntroManager.ManagerStates.Starting, intro.CurrState);
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == FirstIntroManager.ManagerStates.MovingHero, 20));
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == FirstIntroManager.ManagerStates.Talking, 200));
		NoErrors();
		Assert.InRange(hero.transform.position.x, 1.8f, 2);
		Assert.Equal("Side Door Close", doorAnim.CurrentClip.name);
		Assert.True(door.collider.enabled && talk.enabled);
		Run(10);
		Assert.InRange(hero.transform.position.x, 1.8f, 2);
		Play(() => !talk.enabled, talk);
		Run(2);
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
		Assert.True(amino.activeSelf);
		Assert.False(terribles.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Other, m.Over_State);
		Play(() => !sword.enabled, sword);
		Assert.True(EngineLoop.RunUntil(() => GUI.DrawList.Exists(d => d.Text == "Sword"), 30));	// the box of the picked up weapon
		Play(() => intro.CurrState == FourthIntroManager.ManagerStates.TalkingAmino, first, second);
		Assert.InRange(amino.transform.position.x, -2, -1.9f);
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
		Rig.Fill(Add<EnemyHealthPointsScript>(minion)).enabled = false;
		Add<DeadEnemyScript>(minion).enabled = false;
		DialogScript taunt = Talker(minion, "Get him!");
		minion.SetActive(true);
		GameObject chand = Obj("Chandellier", x: 0, y: 4);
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
			Rig.Hold(t.ChainLocker, true, typeof(tk2dSprite));
			Rig.Hold(t.HeroCorpse, false, typeof(tk2dSprite));
			t.HeroBlood.SetActive(false); t.FinalObj.SetActive(false); t.LosTerrybles.SetActive(false);
		});
		man.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == ThirdIntroManager.ManagerStates.InCombat, 30));
		Assert.False(hero.enabled);
		Play(() => intro.CurrState != ThirdIntroManager.ManagerStates.InCombat, taunt);	// the taunt, two blows, then it falls
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == ThirdIntroManager.ManagerStates.Fell, 100));
		NoErrors();
		Assert.True(falling.Killed && falling.Feel);
		Assert.Equal(0.5f, chand.transform.position.y, 3);
		Assert.False(chain.activeSelf || intro.Chainer.activeSelf || hero.collider.enabled);
		Assert.Equal("Hero Death", hero.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Assert.True(intro.HeroBlood.activeSelf);
		Run(3);
		Assert.False(minion);	// the minions died under it too
		Assert.True(EngineLoop.RunUntil(() => player.activeSelf, 300));
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.GetComponent<Explore_Movement>().Over_State);
		Assert.Equal(player, Camera.main.GetComponent<Character_Follow>().PlayerObject);
		Assert.True(EngineLoop.RunUntil(() => intro.CurrState == ThirdIntroManager.ManagerStates.AwaitingPlayer, 250));
		NoErrors();
		Assert.False(hero.gameObject.activeSelf);
		Assert.True(intro.HeroCorpse.activeSelf);
		Assert.Equal(hero.transform.position, intro.HeroCorpse.transform.position);
		Input.SetKey(KeyCode.RightArrow, true);	// he walks up to the manager's trigger
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 200));
		Input.SetKey(KeyCode.RightArrow, false);
		Play(() => !intro.enabled, talk);
		Assert.True(intro.FinalObj.activeSelf && intro.LosTerrybles.activeSelf);
	}
}
