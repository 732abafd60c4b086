/*
 * Scene tests for the Moth Queen boss. They build the music box and the fight the way the scene
 * holds them, run frames, and assert what happens. That covers the encounter talk that leads to
 * the take-off, the charge, the kill and victory loop, the demo cut-off, pooled larvies, blasts,
 * and the smaller scene pieces: the screech, the slide dust and Elizabeth's talks. The fight tests
 * start from Fight, which hands back the manager disabled, so each test decides when the fight
 * runs. The player comes back through the out parameter for the health and state checks.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Moth = MoothQueenFightManager.MothQueenFightState;

public class J24_MothQueenTests : SceneTest {
	// The scene's music box: the main source, a battle source and the beat source with its detector. (Used by J22 too.)
	internal static MusicBoxScript MusicBox () {
		GameObject box = Obj("Music Box", "MusicBox");
		box.AddComponent<AudioSource>().clip = new AudioClip { name = "Scene Song", length = 60 };
		AudioSource battle = Rig.Hold(new GameObject("Battle Soul"), true, typeof(AudioSource)).audio;
		AudioSource beat = Rig.Hold(new GameObject("Beat Soul"), true, typeof(AudioSource), typeof(SpectrumDetektor)).audio;
		battle.clip = new AudioClip { name = "Scene Battle Song", length = 60 };
		beat.clip = new AudioClip { name = "Scene Beat", length = 60 };
		// MusicBoxScript is filled before BattleSoul and BeatSoul are assigned, and the box is
		// switched on only at the end, once both sources are in place.
		MusicBoxScript music = Add<MusicBoxScript>(box, b => Rig.Fill(b));
		music.BattleSoul = battle;
		music.BeatSoul = beat;
		// DualSoul is cleared after filling, so the box runs with just the battle and beat
		// sources.
		music.DualSoul = null;
		box.SetActive(true);
		return music;
	}

	// The fight as the Moth Queen's scene holds it: the manager off until the fight starts, the flying queen, the
	// sliding (charging) queen, the queen to kill and the music box.
	static MoothQueenFightManager Fight (out Explore_Movement m) {
		m = Rig.Player();
		// A RequiredEXP of 1000 gives the tracker something to hold, so the victory test can see
		// experience Retained during the kill and released when the loop ends.
		Rig.Fill(m.gameObject.AddComponent<PlayerExperienceTracker>()).RequiredEXP = 1000;
		MusicBox();
		GameObject man = Obj("Moth Queen Fight Manager", x: 3, y: 4);
		MoothQueenFightManager fight = Add<MoothQueenFightManager>(man, f => Rig.Fill(f, typeof(AlexaFuzzyLarviesManagerScr)));
		fight.enabled = false;
		fight.FlyingQueen.name = "Flying Moth Queen";
		fight.FlyingQueen.transform.position = new Vector3(3, 6, 0);
		Rig.Hold(fight.FlyingQueen, false, typeof(AudioSource), typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(BoxCollider), typeof(BossHealthPointsScript));
		fight.FlyingQueen.AddComponent<Rigidbody>().useGravity = false;
		BossHealthPointsScript life = fight.FlyingQueen.GetComponent<BossHealthPointsScript>();
		life.PlayerS = null;
		// MaxHp 30 is the base for the health values the tests set: 20 is a third down (30 - 30/3)
		// and 14 is under half (15).
		life.MaxHp = 30;
		life.Boss = BossHealthPointsScript.TypesOfBosses.MothQueen;
		fight.SlidingQueen.name = "Sliding Moth Queen";
		Rig.Hold(fight.SlidingQueen, true, typeof(AudioSource), typeof(tk2dSpriteAnimator), typeof(BoxCollider), typeof(ChargingMothQueenScript));
		// The sliding queen's box is a trigger, so the charge hurts the player by overlapping him
		// rather than by colliding.
		fight.SlidingQueen.GetComponent<BoxCollider>().isTrigger = true;
		ChargingMothQueenScript charge = fight.SlidingQueen.GetComponent<ChargingMothQueenScript>();
		charge.BossManager = fight;
		// There is one charge height of 1, on a lane from x -4 to 8. The charge test starts the
		// queen at x 7, inside that lane, heading left.
		charge.Heighs = new float[] { 1 };
		charge.MinX = -4;
		charge.MaxX = 8;
		Rig.Hold(fight.KillableQueen, false, typeof(tk2dSprite));
		Rig.Hold(fight.Shadow, true, typeof(MothQueenShadowFollow));
		Rig.Hold(fight.ExplosionsManager, false, typeof(BossExplosionsManager));
		// WaitPos is the manager's own spot (3, 4), just below the flying queen at (3, 6).
		fight.WaitPos = man.transform.position;
		fight.VectorDiff = 0.1f;
		fight.SpeedToCenter = 2;
		fight.DemoTime = 1;
		fight.FuzzyFraction = 3;
		man.SetActive(true);
		return fight;
	}

	[Fact]
	public void EncounterTalkStartsTheFightAndTheQueenPicksAnAttack () {
		MoothQueenFightManager fight = Fight(out Explore_Movement m);
		// The take-off object sits at the manager's spot and is disabled, so only the encounter's
		// FightStartingScript can set it going.
		GameObject start = Obj("Moth Queen Taking Off", x: 3, y: 4);
		Add<AudioSource>(start);
		Add<tk2dSpriteAnimator>(start);
		MoothQueenFightStart takeOff = Add<MoothQueenFightStart>(start, s => Rig.Fill(s));
		takeOff.enabled = false;
		start.SetActive(true);
		GameObject meet = Obj("First Encounter", x: 3, y: 1);
		// The encounter's trigger box of size 2 sits at (3, 1).
		Box(meet, 2, trigger: true);
		BoosFirstEncounterDialog encounter = Add<BoosFirstEncounterDialog>(meet, e => Rig.Fill(e));
		encounter.PrefToSetOnTalk = "MetMothQueen";
		encounter.ValueToSet = 1;
		encounter.FightStartingScript = takeOff;
		DialogScript talk = J21_ArenaTests.Talker(meet, encounter.DialogsArray);
		meet.SetActive(true);
		Run(3);
		// Holding right walks the player into the encounter until its dialog turns on. The key is
		// released before any checks so he stops there.
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		NoErrors();
		// Entering the encounter writes MetMothQueen = 1 and turns the camera to follow something
		// other than the player.
		Assert.Equal(1, PlayerPrefs.GetInt("MetMothQueen"));
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		J21_ArenaTests.ReadOut(talk);
		Run(2);
		Assert.True(takeOff.enabled);
		Assert.False(fight.enabled);
		// The take-off runs on its own before handing over. Afterwards the manager is enabled, the
		// flying queen shows, and the take-off object is destroyed, which Unity's overloaded ==
		// null reports.
		Run(105);
		Assert.True(fight.enabled);
		Assert.True(fight.FlyingQueen.activeSelf);
		Assert.True(start == null);
		Assert.Equal(Moth.Flying, fight.CurrentState);
		// The fight opens in Flying; once it leaves that state, PrevAttack holds an attack other
		// than None.
		Assert.True(EngineLoop.RunUntil(() => fight.CurrentState != Moth.Flying, 400));
		Run(30);
		Assert.NotEqual(MoothQueenFightManager.AttackModes.None, fight.PrevAttack);
	}

	[Fact]
	public void ChargingQueenHurtsAndTossesThePlayerThenFliesAgain () {
		MoothQueenFightManager fight = Fight(out Explore_Movement m);
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		int before = hp.CurrentHealth;
		fight.enabled = true;
		// The fight is put straight into Sliding, skipping the take-off, so only the charge is
		// exercised.
		fight.CurrentState = Moth.Sliding;
		ChargingMothQueenScript charge = fight.SlidingQueen.GetComponent<ChargingMothQueenScript>();
		charge.Damage = 3;
		charge.Speed = 10;
		// At x 7, charging left at speed 10, the queen crosses the player well inside 50 runs.
		// Damage 3 is the exact loss checked after the hit.
		charge.transform.position = new Vector3(7, 1, 0);
		charge.LeftCharge = true;
		charge.Active = true;
		Assert.True(EngineLoop.RunUntil(() => hp.CurrentHealth < before, 50));
		NoErrors();
		Assert.Equal(before - 3, hp.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		// The toss lasts less than 20 runs; after that the player is back to Exploring.
		Run(20);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		// The charge ends on its own, and the manager is expected to return to Flying.
		Assert.True(EngineLoop.RunUntil(() => !charge.Active, 200));
		NoErrors();
		Assert.Equal(Moth.Flying, fight.CurrentState);
	}

	[Fact]
	public void DefeatedQueenLandsPlaysTheVictoryLoopAndFreesTheExperience () {
		MoothQueenFightManager fight = Fight(out Explore_Movement m);
		fight.enabled = true;
		Run(3);
		// Setting CurrentHp to 0 is the kill. The flying queen hides and the killable queen shows,
		// and experience stays Retained until the manager turns itself off. At that point
		// NextSceneSpecialSong is 1 and the experience is released.
		fight.FlyingQueen.GetComponent<BossHealthPointsScript>().CurrentHp = 0;
		Assert.True(EngineLoop.RunUntil(() => fight.KillableQueen.activeSelf, 600));
		NoErrors();
		Assert.False(fight.FlyingQueen.activeSelf);
		Assert.True(m.GetComponent<PlayerExperienceTracker>().Retained);
		Assert.True(EngineLoop.RunUntil(() => !fight.enabled, 600));
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("NextSceneSpecialSong"));
		Assert.False(m.GetComponent<PlayerExperienceTracker>().Retained);
	}

	[Fact]
	public void DemoBuildEndsOnceTheQueenIsBelowHalfHealth () {
		MoothQueenFightManager fight = Fight(out Explore_Movement m);
		fight.enabled = true;
		Run(3);
		// 14 is below half of MaxHp 30. The demo build is expected to load End Demo Scene as its
		// first level.
		fight.FlyingQueen.GetComponent<BossHealthPointsScript>().CurrentHp = 14;
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 300));
		NoErrors();
		Assert.Equal("End Demo Scene", Application.LoadedLevels[0]);
	}

	// a library of clips played once at 10 fps, the first played on start
	static void Clips (tk2dSpriteAnimator a, params (string name, int frames)[] clips) {
		// Each clip gets c.frames empty frames. At 10 fps, the 20-frame Larvie Falling lasts 2
		// seconds and a 5-frame Boom lasts half a second.
		a.Library = new tk2dSpriteAnimation { clips = System.Array.ConvertAll(clips, c => new tk2dSpriteAnimationClip { name = c.name, fps = 10,
			wrapMode = tk2dSpriteAnimationClip.WrapMode.Once, frames = System.Array.ConvertAll(new int[c.frames], f => new tk2dSpriteAnimationFrame()) }) };
		a.playAutomatically = true;
	}

	[Fact]
	public void ALarvieFliesAtThePlayerBlowsUpHurtsAndTossesHimAndGoesBackToThePool () {
		MoothQueenFightManager fight = Fight(out Explore_Movement m);
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		int full = hp.CurrentHealth;
		fight.FlyingQueen.GetComponent<BossHealthPointsScript>().CurrentHp = 20;	// hurt enough (30 - 30/3): its larvies bounce
		GameObject l = Obj("Larvie");
		Add<SphereCollider>(l).radius = 0.2f;
		Add<Rigidbody>(l).useGravity = false;
		Add<AudioSource>(l);
		Clips(Add<tk2dSpriteAnimator>(l), ("Larvie Falling", 20), ("Larvie Boom", 5));
		// MinLifeTime equals MaxLifeTime, so the lifetime never varies. ExplosionDamage 4 is the
		// exact loss checked after the blast.
		ProjectileLarvieScript fab = Add<ProjectileLarvieScript>(l, c => { c.Speed = 1; c.MinLifeTime = c.MaxLifeTime = 30; c.ExplosionRadio = 1;
			c.ExplosionPrower = 5; c.ExplosionDamage = 4; c.DisappTime = 0.2f; c.BounceFraction = 3; c.MinBounces = 2; c.MaxBounces = 3; });
		// The larvie is made an asset and a pool is built from it. Getting the same instance back
		// from Spawn at the end shows the used larvie returned to the pool.
		EngineLoop.MakeAsset(l);
		ObjectPool.CreatePool(fab);
		Run(2);
		ProjectileLarvieScript larvie = ObjectPool.Spawn(fab, new Vector3(3, 1, 0));
		// With MinBounces 2 and MaxBounces 3, a fresh spawn is expected to start with 2 bounces
		// left.
		Assert.Equal(2, larvie.BouncesLeft);
		Assert.True(EngineLoop.RunUntil(() => hp.CurrentHealth < full, 200));
		NoErrors();
		Assert.Equal(full - 4, hp.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		Assert.Equal("Larvie Boom", larvie.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		// Once it blows up, the larvie plays Larvie Boom and stands still.
		Assert.Equal(Vector3.zero, larvie.rigidbody.velocity);
		Run(20);
		Assert.Equal(full - 4, hp.CurrentHealth);	// one blast
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		Run(30);
		// After the boom and DisappTime, the larvie is inactive again, ready for reuse.
		Assert.False(larvie.gameObject.activeSelf);
		Assert.Same(larvie, ObjectPool.Spawn(fab, new Vector3(3, 1, 0)));
	}

	[Fact]
	public void ABlastTossesThePlayerFlashesAndHidesOnlyOnceHeIsBack () {
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		int full = hp.CurrentHealth;
		GameObject b = Obj("Blast", "Untagged", 1.5f, 1);
		Clips(Add<tk2dSpriteAnimator>(b), ("Boom", 5));
		AnimExplosionOnEnable blast = Add<AnimExplosionOnEnable>(b, c => { c.ExplosionAnim = "Boom"; c.ExplosionRadius = 1; c.ExplosionForce = 3; c.Damage = 2;
			// Tosses and Flashes are both on. BoomLightIntent 4 is the light intensity checked
			// once the blast goes off.
			c.Tosses = c.Flashes = true; c.FlashTime = 0.1f; c.NumberOfFlashes = 1; c.BoomLight = Add<Light>(b); c.BoomLightIntent = 4; });
		Run(2);
		// Activating the object is what fires the blast; nothing else starts it.
		b.SetActive(true);
		Run(1);
		Assert.Equal(full - 2, hp.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		// The push is expected toward negative x, away from the blast on the player's right.
		Assert.True(m.rigidbody.velocity.x < 0);
		Assert.Equal(4, blast.BoomLight.intensity);
		// The flash draws the white fade texture; 12 runs later it is gone.
		Assert.Contains(GUI.DrawList, d => d.Texture == Resources.Load<Texture2D>("GUI Elements/Fade to white"));
		Run(12);
		Assert.DoesNotContain(GUI.DrawList, d => d.Texture == Resources.Load<Texture2D>("GUI Elements/Fade to white"));
		Run(8);
		// The toss is over by now, but the blast object stays until its 5-frame clip finishes.
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		Assert.True(b.activeSelf);	// till its clip is over
		Run(10);
		Assert.False(b.activeSelf);
		m.transform.position = new Vector3(20, 1, 0);	// out of reach: the next blast only plays and hides
		b.SetActive(true);
		Run(30);
		Assert.Equal(full - 2, hp.CurrentHealth);
		Assert.False(b.activeSelf);
	}

	[Fact]
	public void AShortBlastThatTossesThePlayerHidesOnceHeIsBack () {
		Explore_Movement m = Rig.Player();
		GameObject b = Obj("Blast", "Untagged", 1.5f, 1);
		// The clip is only 2 frames, 0.2 seconds at 10 fps, which is shorter than the toss. The
		// blast must still be off once the player is back to Exploring.
		Clips(Add<tk2dSpriteAnimator>(b), ("Boom", 2));
		Add<AnimExplosionOnEnable>(b, c => { c.ExplosionAnim = "Boom"; c.ExplosionRadius = 1; c.ExplosionForce = 3; c.Damage = 2; c.Tosses = true; });
		Run(2);
		b.SetActive(true);
		Run(1);
		Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		Run(30);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		Assert.False(b.activeSelf);
	}

	[Fact]
	public void TheScreechPlaysOnceTheSlideParticlesFollowTheChargeAndElizabethsTalksFollowTheFight () {
		MoothQueenFightManager fight = Fight(out Explore_Movement m);
		GameObject s = Obj("Screech");
		Clips(Add<tk2dSpriteAnimator>(s), ("Screech", 3));
		// Autoplay is switched back off so that only ScreechPlayerScript starts the clip.
		s.GetComponent<tk2dSpriteAnimator>().playAutomatically = false;
		ScreechPlayerScript screech = Add<ScreechPlayerScript>(s, c => c.PlayClip = "Screech");
		GameObject p = Obj("Slide Particles");
		ParticleSystem dust = Add<ParticleSystem>(p);
		Add<ScriptParticulasSlidingQueenC>(p);
		ChargingMothQueenScript charge = fight.SlidingQueen.GetComponent<ChargingMothQueenScript>();
		charge.enabled = false;	// its charge flags only
		// MothQueenDown = 1 puts the first talker straight into PostFight. The second one checks
		// MothQueenGone, which is unset, so it begins at Intro.
		PlayerPrefs.SetInt("MothQueenDown", 1);
		AlexandriaElizabethDialogsScr[] talks = new AlexandriaElizabethDialogsScr[2];
		for (int i = 0; i < 2; i++)
			talks[i] = Rig.Fill(Add<AlexandriaElizabethDialogsScr>(Obj("Elizabeth Talks " + i), c => { c.CheckPref = new PrefsBuilderScript(i == 0 ? "MothQueenDown" : "MothQueenGone", 1); c.FlyingQueen = fight.FlyingQueen; }));
		foreach (GameObject go in new[] { s, p, talks[0].gameObject, talks[1].gameObject })
			go.SetActive(true);
		Run(2);
		Assert.True(s.GetComponent<tk2dSpriteAnimator>().IsPlaying("Screech"));
		// With no charge active, the slide dust has a start lifetime of 0.
		Assert.Equal(0, dust.startLifetime);
		Assert.Equal(AlexandriaElizabethDialogsScr.Staters.PostFight, talks[0].CurrState);
		Assert.True(talks[0].ThirdObjt.activeSelf && !talks[0].FirstObjt.activeSelf);
		Assert.Equal(AlexandriaElizabethDialogsScr.Staters.Intro, talks[1].CurrState);
		// A left charge gives the dust a lifetime of 200 and turns the particles to y 270. A right
		// charge later turns them to y 90.
		charge.Active = charge.LeftCharge = true;
		// Showing the flying queen moves the second talker to InFight with its SecondObjt.
		fight.FlyingQueen.SetActive(true);
		Run(15);
		// The screech has played its 3-frame clip once and turned its script off.
		Assert.False(screech.enabled);
		Assert.Equal(200, dust.startLifetime);
		Assert.Equal(270, p.transform.eulerAngles.y, 2);
		Assert.Equal(AlexandriaElizabethDialogsScr.Staters.InFight, talks[1].CurrState);
		Assert.True(talks[1].SecondObjt.activeSelf && !talks[1].FirstObjt.activeSelf);
		charge.LeftCharge = false;
		charge.RightCharge = true;
		// Hiding the queen again moves the second talker to PostFight, even though MothQueenGone
		// is still unset.
		fight.FlyingQueen.SetActive(false);
		Run(2);
		Assert.Equal(90, p.transform.eulerAngles.y, 2);
		Assert.Equal(AlexandriaElizabethDialogsScr.Staters.PostFight, talks[1].CurrState);
		Assert.True(talks[1].ThirdObjt.activeSelf && !talks[1].SecondObjt.activeSelf);
	}
}
