/*
 * Scene tests for the Von Greg boss fight and its pieces. `Arena` builds the manager with Zombie
 * Greg active, Ghost Greg and Grand Greg hidden, and a player whose experience tracker the fight
 * holds. The first two tests walk the manager's `FightStates` from talk to the zombie and ghost
 * phases, and from Grand Greg's head falling to `Over`. The rest build single pieces and check
 * what they do to the player, to Mr Handy and to one another: the fire shooter, fire rain, ghost
 * summoner and ghosts, falling fireballs, stomp shockwaves and their lighters, sprite-offset
 * lights, reflections and the dialog switchers. Pooled prefabs come from `Fab` and are counted by
 * tag with `Clones`, which counts only clones that are active in the hierarchy.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Fight = VonGregFightManager.FightStates;

public class J22_VonGregTests : SceneTest {
	/// <summary>
	/// The components `Greg` puts on each Greg body. Later lines read back the health script, the
	/// sprite and the life bar.
	/// </summary>
	static readonly Type[] Body = { typeof(AudioSource), typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(CapsuleCollider), typeof(BoxCollider),
		typeof(BossHealthPointsScript), typeof(AlexandriaHealthGuiScr) };

	// a Greg as the scene holds him: his body, life and fight script, the life bar off until the fight shows it
	static T Greg<T> (GameObject go, bool active, BossHealthPointsScript.TypesOfBosses kind) where T : MonoBehaviour {
		// Every field is set before `go.SetActive(active)` at the end. If the held object is
		// inactive, its scripts then wake with those fields already in place.
		Rig.Hold(go, false, Body);
		go.AddComponent<Rigidbody>().useGravity = false;
		go.GetComponent<AlexandriaHealthGuiScr>().enabled = false;
		// Each Greg starts on the sprite named after his object plus " Idle".
		go.GetComponent<tk2dSprite>().SetSprite(go.name + " Idle");
		BossHealthPointsScript life = go.GetComponent<BossHealthPointsScript>();
		life.PlayerS = null;
		// Every Greg gets 20 hit points. The tests end a phase by writing `CurrentHp` directly
		// instead of fighting.
		life.MaxHp = 20;
		life.Boss = kind;
		T fight = (T)Rig.Hold(go, false, typeof(T)).GetComponent<T>();
		go.SetActive(active);
		return fight;
	}

	// the Von Greg arena: the manager's trigger at x = 4, Zombie Greg on it, Ghost Greg and Grand Greg hidden
	static VonGregFightManager Arena (out Explore_Movement m, out DialogScript talk) {
		m = Rig.Player();
		// The fight is expected to set `Retained` on this tracker when the zombie phase starts,
		// and the end test expects it cleared at `Over`.
		Rig.Fill(m.gameObject.AddComponent<PlayerExperienceTracker>()).RequiredEXP = 1000;
		J24_MothQueenTests.MusicBox();
		GameObject go = Obj("Von Greg Fight Manager", x: 4, y: 1);
		Box(go, 2, trigger: true);
		go.AddComponent<AudioSource>();
		VonGregFightManager fight = Add<VonGregFightManager>(go, f => Rig.Fill(f));
		talk = J21_ArenaTests.Talker(go, fight.Dialogs);
		ZombGregFightScript zomb = Greg<ZombGregFightScript>(fight.ZombieGreg, true, BossHealthPointsScript.TypesOfBosses.ZombieKnight);
		// Each Greg's platform is held active, and its `GregBladePlatSetter` points back at that
		// Greg's object.
		Rig.Hold(zomb.PlatformObject, true, typeof(BoxCollider), typeof(PlatformScript), typeof(MovingPlatformScript), typeof(GregBladePlatSetter));
		zomb.PlatformObject.GetComponent<GregBladePlatSetter>().Gregory = fight.ZombieGreg;
		zomb.StopingPrits = new[] { "Varon Von Gregory Stop" };
		zomb.Anims[2].Text = "Varon Von Gregory Swing 2";
		// Each pair is {index, value}. For example, {3, 5} sets `zomb.Values[3].ParamValue` to 5.
		foreach (int[] v in new[] { new[] { 0, 2 }, new[] { 2, 1 }, new[] { 3, 5 }, new[] { 4, 1 }, new[] { 7, 2 } })
			zomb.Values[v[0]].ParamValue = v[1];
		GhostGregFightScript ghost = Greg<GhostGregFightScript>(fight.GhostGreg, false, BossHealthPointsScript.TypesOfBosses.GhostKnight);
		Rig.Hold(ghost.PlatformObject, true, typeof(BoxCollider), typeof(PlatformScript), typeof(MovingPlatformScript), typeof(GregBladePlatSetter));
		ghost.PlatformObject.GetComponent<GregBladePlatSetter>().Gregory = fight.GhostGreg;
		ghost.LampStarters = new[] { (LightStarterScript)Rig.Hold(new GameObject("Lamp"), true, typeof(Light), typeof(LightStarterScript)).GetComponent<LightStarterScript>() };
		ghost.LampStarters[0].RiseIntent = 0.1f;
		fight.GrandGreg.SetActive(false);
		// `Rig.Fill` is given the Grand Greg piece types. Only the head is fitted out afterwards:
		// it gets a sprite and a health script with no player reference, like the Gregs.
		GrandGregFightScript grand = Rig.Fill(fight.GrandGreg.AddComponent<GrandGregFightScript>(),
			typeof(GranGregHead), typeof(GranGregTorso), typeof(GranGregArm), typeof(GranGregLeg), typeof(GranGregLance));
		Rig.Hold(grand.Pieces.GregHeadObj, true, typeof(tk2dSprite), typeof(BossHealthPointsScript));
		grand.Pieces.GregHeadObj.GetComponent<BossHealthPointsScript>().PlayerS = null;
		fight.Values[0].ParamValue = 2;
		fight.Values[1].ParamValue = 3;
		go.SetActive(true);
		return fight;
	}

	[Fact]
	public void TalkStartsZombieGregAndHisDefeatBringsGhostGreg () {
		VonGregFightManager fight = Arena(out Explore_Movement m, out DialogScript talk);
		// The manager's trigger is at x = 4, so the player walks right until its dialog opens.
		Run(3);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		NoErrors();
		// The fight waits in `WaitTransition` while the opening dialog is open, and reaches
		// `ZombFighting` two frames after it closes.
		Assert.Equal(Fight.WaitTransition, fight.CurrFightState);
		J21_ArenaTests.ReadOut(talk);
		Run(2);
		Assert.Equal(Fight.ZombFighting, fight.CurrFightState);
		Assert.True(m.GetComponent<PlayerExperienceTracker>().Retained);
		Assert.Equal(ZombGregFightScript.ZombieGregStates.Walking, fight.ZombieGreg.GetComponent<ZombGregFightScript>().CurrGregState);
		Assert.True(fight.ZombieGreg.GetComponent<AlexandriaHealthGuiScr>().enabled);
		// he walks up to the player and slashes: 5 damage and a toss
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		int life = hp.CurrentHealth;
		// The player is not moving, so this hit can only come from Zombie Greg walking up. The
		// exact 5 damage and the `Tossed` state are checked next.
		Assert.True(EngineLoop.RunUntil(() => hp.CurrentHealth < life, 200));
		NoErrors();
		Assert.Equal(life - 5, hp.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		Run(30);
		// Setting the zombie's health to 0 moves the manager to `ZombEnded` within two frames.
		fight.ZombieGreg.GetComponent<BossHealthPointsScript>().CurrentHp = 0;
		Run(2);
		Assert.Equal(Fight.ZombEnded, fight.CurrFightState);
		J21_ArenaTests.ReadOut(talk);
		// Walking left reopens the dialog in `ZombTrasition`. By then the zombie is hidden and
		// Ghost Greg is shown.
		Input.SetKey(KeyCode.LeftArrow, true);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 150));
		Input.SetKey(KeyCode.LeftArrow, false);
		NoErrors();
		Assert.Equal(Fight.ZombTrasition, fight.CurrFightState);
		Assert.False(fight.ZombieGreg.activeSelf);
		Assert.True(fight.GhostGreg.activeSelf);
		J21_ArenaTests.ReadOut(talk);
		Run(20);
		Assert.Equal(Fight.GhostFighting, fight.CurrFightState);
		Assert.Equal(GhostGregFightScript.OverStates.GhostMode, fight.GhostGreg.GetComponent<GhostGregFightScript>().OverGregState);
		BossHealthPointsScript ghostLife = fight.GhostGreg.GetComponent<BossHealthPointsScript>();
		// In `GhostMode` Ghost Greg is defending, so the player cannot hurt him.
		Assert.True(ghostLife.Defending);
		// Mr Handy's candle makes Ghost Greg solid (hittable) once he stops drifting, until it burns out
		GameObject handy = Obj("Mr Handy");
		MrHandyCharacterScript candle = Add<MrHandyCharacterScript>(handy, h => h.CandleLifeTime = 400);
		handy.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => !ghostLife.Defending, 300));
		NoErrors();
		Run(2);
		Assert.Equal(GhostGregFightScript.OverStates.ZombieMode, fight.GhostGreg.GetComponent<GhostGregFightScript>().OverGregState);
		// Once the 400-frame candle reaches 0, two frames are enough for Ghost Greg to be
		// defending and in `GhostMode` again.
		Assert.True(EngineLoop.RunUntil(() => candle.CandleLifeTime == 0, 400));
		Run(2);
		Assert.True(ghostLife.Defending);
		Assert.Equal(GhostGregFightScript.OverStates.GhostMode, fight.GhostGreg.GetComponent<GhostGregFightScript>().OverGregState);
	}

	[Fact]
	public void GrandGregsHeadDownEndsTheFightOpensThePortalAndWritesTheEndPrefs () {
		VonGregFightManager fight = Arena(out Explore_Movement m, out DialogScript talk);
		// The earlier phases are skipped by setting `CurrFightState` directly. `EndPrefs` is
		// replaced with one int pref, and the portal, lamp and final NPC start off so the test can
		// check that the end switches them on.
		fight.EndPrefs.Clear();
		fight.EndPrefs.Add(new PrefTestSetterBuilder { Pref = "VonGregBeaten", Value = "1", Typer = PrefTestSetterBuilder.Typers.Int });
		fight.Portal.SetActive(false);
		fight.GhostLamp.SetActive(false);
		fight.FinalNpcObjt.SetActive(false);
		m.GetComponent<PlayerExperienceTracker>().Retained = true;
		BossHealthPointsScript head = fight.GrandGreg.GetComponent<GrandGregFightScript>().Pieces.GregHeadObj.GetComponent<BossHealthPointsScript>();
		// The head starts at 20 hit points, so the manager stays in `GrandFighting` until the test
		// sets it to 0.
		head.CurrentHp = 20;
		Run(3);
		fight.CurrFightState = Fight.GrandFighting;
		Run(3);
		Assert.Equal(Fight.GrandFighting, fight.CurrFightState);
		head.CurrentHp = 0;
		Run(2);
		Assert.Equal(Fight.GrandDefeated, fight.CurrFightState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		J21_ArenaTests.ReadOut(talk);
		Run(2);
		// Closing the defeat dialog leads to `Over`. That turns on all three objects, writes the
		// pref, releases the experience tracker and returns the player to `Exploring`.
		Assert.Equal(Fight.Over, fight.CurrFightState);
		Assert.True(fight.Portal.activeSelf && fight.GhostLamp.activeSelf && fight.FinalNpcObjt.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("VonGregBeaten"));
		Assert.False(m.GetComponent<PlayerExperienceTracker>().Retained);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
	}

	// a pooled prefab (asset) tagged for counting its clones, returned as the component the scripts pool
	static Component Fab (string tag, params Type[] comps) {
		// The prefab's name and tag are both `tag`. It is active before it becomes an asset, so
		// its clones start active. The transform is returned because the scripts' prefab fields
		// take a `Component`.
		GameObject go = Obj(tag, tag);
		foreach (Type t in comps)
			go.AddComponent(t);
		go.SetActive(true);
		EngineLoop.MakeAsset(go);
		return go.transform;
	}

	static GameObject[] Clones (string tag) {
		// Deactivated pooled clones still carry the tag; the active-in-hierarchy filter leaves
		// them out of the count.
		return Array.FindAll(GameObject.FindGameObjectsWithTag(tag), g => g.activeInHierarchy);
	}

	[Fact]
	public void TheShooterThenTheRainThenTheSummonedGhostsEachHandGhostGregHisMoveBack () {
		PlayerPrefs.SetFloat("SFXVolume", 0.5f);
		GameObject g = Obj("Ghost Greg");
		GhostGregFightScript greg = Add<GhostGregFightScript>(g, s => { s.CurrFade = GhostGregFightScript.GhostMovingStates.Unfading; s.CurrGhostState = GhostGregFightScript.GhostGregStates.SummoningRain; });
		GameObject rain = Obj("Fire Rain", x: 0, y: 5);
		// Each drop's x comes from the range -2 to 2 and its y from 3 to 4, which the check on
		// `Firedrop` positions below confirms.
		FireFallerScript faller = Add<FireFallerScript>(rain, f => { f.FireFab = Fab("Firedrop", typeof(AudioSource)); f.Drops = 4; f.SpawnXs = new[] { -2f, 2f };
			f.SpawnYs = new[] { 3f, 4f }; f.WaitTime = 0.5f; f.Greg = greg; });
		GameObject gun = Obj("Fire Shooter", x: 1, y: 2);
		Add<AudioSource>(gun);
		Add<FireShooterMethod>(gun, f => { f.FireFab = Fab("Fireball"); f.Shots = 3; f.FallingFireManager = rain; f.ShootingSound = new AudioClip(); });
		gun.SetActive(true);
		Run(3);
		// After three frames the shooter has fired all three balls from its own position, (1, 2,
		// 0), and the rain is still off.
		Assert.Equal(3, Clones("Fireball").Length);
		Assert.All(Clones("Fireball"), c => Assert.Equal(new Vector3(1, 2, 0), c.transform.position));
		Assert.False(rain.activeSelf);
		Run(5);
		Assert.False(gun.activeSelf);
		// With `SFXVolume` set to 0.5, the drop prefab's `AudioSource` volume is expected to be
		// 0.05.
		Assert.Equal(0.05f, faller.FireFab.GetComponent<AudioSource>().volume, 4);
		Assert.Equal(4, Clones("Firedrop").Length);
		Assert.All(Clones("Firedrop"), c => Assert.True(Mathf.Abs(c.transform.position.x) <= 2 && c.transform.position.y >= 3 && c.transform.position.y <= 4));
		// Ghost Greg stays `Unfading` while the rain falls. When the rain switches itself off he
		// is handed back to `Fading` and `Moving`.
		Assert.Equal(GhostGregFightScript.GhostMovingStates.Unfading, greg.CurrFade);
		Assert.True(EngineLoop.RunUntil(() => !rain.activeSelf, 40));
		NoErrors();
		Assert.Equal(GhostGregFightScript.GhostMovingStates.Fading, greg.CurrFade);
		Assert.Equal(GhostGregFightScript.GhostGregStates.Moving, greg.CurrGhostState);
		// the summoner sends MaxGhost ghosts across, each stopping once or twice to throw a fist, gone at the far side
		greg.CurrFade = GhostGregFightScript.GhostMovingStates.Unfading;
		GameObject ghost = Obj("Ghost", "Ghost");
		Add<tk2dSprite>(ghost);
		Add<tk2dSpriteAnimator>(ghost);
		Add<Rigidbody>(ghost).useGravity = false;
		Add<GregFightGhostScript>(ghost, s => { s.FistFab = Fab("Fist"); s.MovingAnim = "Ghost Fly"; s.ShootingAnim = "Ghost Punch"; s.Speed = 6; });
		ghost.SetActive(true);
		// The ghost is turned into a prefab only after its `GregFightGhostScript` is set up, so
		// every clone carries these settings.
		EngineLoop.MakeAsset(ghost);
		GameObject call = Obj("Ghost Summoner", x: 0, y: 1);
		Add<GregGhostSummoner>(call, s => { s.GhostsFab = ghost.GetComponent<GregFightGhostScript>(); s.MaxGhost = 2; s.OffsetX = 3; s.SpawnYs = new[] { 2f, 2f }; s.GhostTime = 0.1f; s.Greg = greg; });
		call.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => Clones("Ghost").Length > 0, 10));
		GregFightGhostScript first = Clones("Ghost")[0].GetComponent<GregFightGhostScript>();
		// A ghost faces its direction of travel: `FlipX` is true exactly when its target lies to
		// its left.
		Assert.Equal(first.TargetPos.x < first.transform.position.x, first.GetComponent<tk2dSprite>().FlipX);
		Assert.True(EngineLoop.RunUntil(() => !call.activeSelf, 100));
		// The summoner switches off first. Every ghost is then gone within 200 frames, but the
		// fists they threw stay active and are counted.
		Assert.True(EngineLoop.RunUntil(() => Clones("Ghost").Length == 0, 200));
		NoErrors();
		Assert.Equal(GhostGregFightScript.GhostMovingStates.Fading, greg.CurrFade);
		Assert.InRange(Clones("Fist").Length, 2, 4);
	}

	[Fact]
	public void AGhostSummonedAgainFromItsPoolCrossesToItsNewFarSide () {
		GameObject g = Obj("Ghost Greg");
		GhostGregFightScript greg = Add<GhostGregFightScript>(g, s => s.CurrFade = GhostGregFightScript.GhostMovingStates.Unfading);
		GameObject ghost = Obj("Ghost", "Ghost");
		Add<tk2dSprite>(ghost);
		Add<tk2dSpriteAnimator>(ghost);
		Add<Rigidbody>(ghost).useGravity = false;
		Add<GregFightGhostScript>(ghost, s => { s.FistFab = Fab("Fist"); s.MovingAnim = "Ghost Fly"; s.ShootingAnim = "Ghost Punch"; s.Speed = 6; });
		ghost.SetActive(true);
		EngineLoop.MakeAsset(ghost);
		GameObject call = Obj("Ghost Summoner", x: 0, y: 1);
		Add<GregGhostSummoner>(call, s => { s.GhostsFab = ghost.GetComponent<GregFightGhostScript>(); s.MaxGhost = 1; s.OffsetX = 3; s.SpawnYs = new[] { 2f, 2f }; s.GhostTime = 0.1f; s.Greg = greg; });
		// A fixed seed makes the six summons repeatable. The test expects them to start on both
		// sides, at x = 3 and x = -3, given `OffsetX` = 3.
		UnityEngine.Random.InitState(7);
		List<float> starts = new List<float>();
		for (int i = 0; i < 6; i++) {
			// The summoner switches itself off after each ghost, so it is switched on again for
			// every pass.
			call.SetActive(true);
			Assert.True(EngineLoop.RunUntil(() => Clones("Ghost").Length > 0, 10));
			GameObject sent = Clones("Ghost")[0];
			starts.Add(sent.transform.position.x);
			Assert.True(EngineLoop.RunUntil(() => !sent.activeSelf, 200));
			NoErrors();
			// A start at x = 3 must end near x = -3, compared after rounding to 0 decimals.
			Assert.Equal(-starts[i], sent.transform.position.x, 0);	// it crossed to the other side
			Assert.True(EngineLoop.RunUntil(() => !call.activeSelf, 20));
		}
		Assert.Contains(3f, starts);
		Assert.Contains(-3f, starts);
	}

	// a falling fireball as Ghost Greg's rain drops it: its small fire sphere, the larger one Mr Handy lights from, its light
	static GregFireBallScript FireBall (float x, float y, float chance) {
		GameObject go = Obj("Fire Ball", x: x, y: y);
		Add<AudioSource>(go);
		Add<ParticleSystem>(go);
		Add<Rigidbody>(go).useGravity = false;
		GameObject light = Obj("Fire Light");
		Add<Light>(light).intensity = 1;
		// The light's killer starts disabled. The burst test expects the fireball to enable it
		// when it bursts.
		Add<AttackLightKiller2>(light, k => k.LightKillSpeed = 0.1f).enabled = false;
		light.SetActive(true);
		Add<LightBackPositionerScript>(go, l => l.LightObject = light);
		// Two spheres: the small solid one burns the player, and the larger trigger is the one Mr
		// Handy lights his candle from.
		SphereCollider fire = go.AddComponent<SphereCollider>();
		fire.radius = 0.2f;
		SphereCollider handy = go.AddComponent<SphereCollider>();
		handy.radius = 1.5f;
		handy.isTrigger = true;
		GameObject parts = Obj("Sparks");
		parts.transform.parent = go.transform;
		parts.SetActive(true);
		GregFireBallScript ball = Add<GregFireBallScript>(go, b => { b.FireColl = fire; b.HandyColl = handy; b.SecParts = Add<ParticleSystem>(parts, p => p.startLifetime = 0.5f);
			// The tests pass `chance` = -1 where the ball must burst on the floor and 100 where it
			// must stay lit there.
			b.Speeds = new[] { 4f, 4f }; b.VectorXs = new[] { 0f, 0f }; b.Damage = 4; b.DispTime = 1; b.GroundTime = 3; b.FireChance = chance; b.FireMode = GregFireBallScript.Modes.Falling; });
		go.SetActive(true);
		return ball;
	}

	[Fact]
	public void AFallingFireballBurnsAndTossesThePlayerItHitsThenBurstsOnTheFloor () {
		Explore_Movement m = Rig.Player(0, 1);
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		Run(3);
		int life = hp.CurrentHealth;
		// The ball starts just left of the player, at (-0.2, 4), and falls onto him at (0, 1). The
		// burn equals `Damage`, 4.
		GregFireBallScript ball = FireBall(-0.2f, 4, -1);
		Assert.True(EngineLoop.RunUntil(() => hp.CurrentHealth < life, 100));
		NoErrors();
		Assert.Equal(life - 4, hp.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		// Bursting disables the fire collider, stops the ball, plays its sparks and turns on its
		// light's killer.
		Assert.True(EngineLoop.RunUntil(() => !ball.FireColl.enabled, 100));
		NoErrors();
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		Assert.True(ball.SecParts.isPlaying);
		Assert.True(ball.GetComponent<LightBackPositionerScript>().LightObject.GetComponent<AttackLightKiller2>().enabled);
		Run(20);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		// `ball == null` uses Unity's equality, which is true once the object is destroyed.
		Assert.True(EngineLoop.RunUntil(() => ball == null, 40));
		NoErrors();
	}

	[Fact]
	public void AFireballLeftBurningOnTheFloorRelightsMrHandysCandleWhenThePlayerComesNear () {
		Explore_Movement m = Rig.Player(-4, 1);
		GameObject h = Obj("Mr Handy", x: -5, y: 3);
		MrHandyCharacterScript handy = Add<MrHandyCharacterScript>(h, s => s.MaxCandleLife = 500);
		h.SetActive(true);
		Run(3);
		GregFireBallScript ball = FireBall(0, 3, 100);
		// With `chance` 100 the ball lands in `Litting`. It stays stopped and solid, and its Handy
		// trigger stays on.
		Assert.True(EngineLoop.RunUntil(() => ball.FireMode == GregFireBallScript.Modes.Litting, 100));
		Run(2);
		NoErrors();
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		Assert.False(ball.FireColl.isTrigger);
		Assert.True(ball.HandyColl.enabled);
		Assert.Equal(MrHandyCharacterScript.MrHandyStates.Following, handy.CurrHandyState);
		int life = m.GetComponent<PlayerHeatlhScript>().CurrentHealth;
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => handy.CurrHandyState == MrHandyCharacterScript.MrHandyStates.LittingCandles, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		// Walking right brings the player toward the ball, and Mr Handy switches to
		// `LittingCandles`. The candle is then relit from 0 to near its maximum of 500; the lower
		// bound of 495 leaves room for a few frames of burning.
		Assert.True(EngineLoop.RunUntil(() => handy.CandleLifeTime > 0, 200));
		NoErrors();
		Assert.Equal(MrHandyCharacterScript.MrHandyStates.Following, handy.CurrHandyState);
		Assert.True(handy.CandleLifeTime >= 495);
		// The player was not burned on the way, because the test only checks that health is
		// unchanged after the relight.
		Assert.Equal(life, m.GetComponent<PlayerHeatlhScript>().CurrentHealth);
		Assert.True(EngineLoop.RunUntil(() => ball == null, 250));
		NoErrors();
	}

	[Fact]
	public void AFireballThatBurstComesBackFromItsPoolAndBurnsThePlayerAgain () {
		Explore_Movement m = Rig.Player(0, 1);
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		Run(3);
		GregFireBallScript fab = FireBall(-0.2f, 4, -1);
		// Here the fireball object is the pool's asset, so the bursting clone is deactivated
		// instead of destroyed.
		EngineLoop.MakeAsset(fab.gameObject);
		GregFireBallScript ball = ObjectPool.Spawn(fab, new Vector3(-0.2f, 4, 0));
		int life = hp.CurrentHealth;
		Assert.True(EngineLoop.RunUntil(() => hp.CurrentHealth < life, 100));
		Assert.True(EngineLoop.RunUntil(() => !ball.gameObject.activeSelf, 100));
		// Waiting for `Exploring` lets the second hit toss and burn the player from a normal
		// state.
		Assert.True(EngineLoop.RunUntil(() => m.Over_State == Explore_Movement.Player_States.Exploring, 40));
		NoErrors();
		life = hp.CurrentHealth;
		// The second `Spawn` must hand back the same deactivated instance, and it must still deal
		// its full 4 damage.
		Assert.Same(ball, ObjectPool.Spawn(fab, new Vector3(-0.2f, 4, 0)));
		Assert.True(EngineLoop.RunUntil(() => hp.CurrentHealth < life, 100));
		NoErrors();
		Assert.Equal(life - 4, hp.CurrentHealth);
	}

	static List<FloatsBuilder> Vals (params float[] v) {
		// The list keeps the order of `v`, so `Vals(a, b)[1].ParamValue` is b.
		return new List<FloatsBuilder>(Array.ConvertAll(v, f => new FloatsBuilder { ParamValue = f }));
	}

	// Mr Handy and his manager as the castle holds them: following, his candle out
	static MrHandyCharacterScript Handy () {
		// The pref is set to 1, and Mr Handy starts at (-2, 3) with the manager pointing at him.
		PlayerPrefs.SetInt("ActiveMrHandy", 1);
		GameObject h = Obj("Mr Handy", x: -2, y: 3);
		MrHandyCharacterScript handy = Add<MrHandyCharacterScript>(h, s => s.MaxCandleLife = 500);
		Add<MrHandyManagerScript>(Obj("Mr Handy Manager"), s => s.MrHandy = h).gameObject.SetActive(true);
		return handy;
	}

	// a shockwave lighter: grows in and lights up, holds, shrinks and bursts (0.2 s each), hurting 5 within 1
	static GameObject Lighter (float x) {
		GameObject go = Obj("Lighter", "Lighter", x, 1);
		Add<ParticleSystem>(go);
		Add<CapsuleCollider>(go).isTrigger = true;
		Add<SphereCollider>(go).isTrigger = true;
		GameObject l = Obj("Glow");
		l.transform.parent = go.transform;
		Light glow = Add<Light>(l);
		l.SetActive(true);
		Add<GregShockwaveLighterScr>(go, s => { s.Lighters = new[] { glow }; s.ExplodeFab = Fab("Boom");
			// Fifteen values, read by index. The relight test raises indices 8 and 9 to 3.
			s.Values = Vals(0, 0, 0, 0, 0, 0.2f, 0.2f, 2, 0.2f, 0.2f, 0.2f, 0.2f, 5, 1, 1); });
		return go;
	}

	[Fact]
	public void TheStopImpactHurtsThePlayerNearAndItsShockwaveDropsLightersThatShineThenBurst () {
		Explore_Movement m = Rig.Player(0, 1);
		Handy();
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		GameObject lighter = Lighter(0);
		lighter.SetActive(true);
		// The lighter is set up before it becomes an asset, so every lighter the shockwave drops
		// is a working copy.
		EngineLoop.MakeAsset(lighter);
		GameObject wave = Obj("Wave", "Wave");
		Add<Rigidbody>(wave).useGravity = false;
		Box(wave, 0.5f, trigger: true);
		Add<GregStompShockwaveScr>(wave, w => { w.Damage = 2; w.ExplRadius = 1; w.CrashParticles = Fab("Crash"); w.LighterFab = lighter.transform; w.MoveVect = Vector3.right;
			w.Values = Vals(0, 0, 0, 0, 0.6f, 0.1f, 0.1f, 1, 1, 100, 0, 4, 4, 0.3f); });
		wave.SetActive(true);
		EngineLoop.MakeAsset(wave);
		Run(3);
		int life = hp.CurrentHealth;
		GameObject stop = Obj("Stop Impact", x: 1.5f, y: 1);
		// The impact is at x = 1.5 with radius 2, so the player at x = 0 is within reach. Within
		// one frame he loses `Damager` = 3 and is tossed, the impact object is destroyed, and one
		// crash and one wave are spawned.
		Add<GregStopImpactFabScr>(stop, s => { s.Damager = 3; s.ExplRadius = 2; s.ExplForce = 1; s.ParticlerFab = Fab("Crash"); s.FireShockwaves = new Component[] { wave.transform }; });
		stop.SetActive(true);
		Run(1);
		Assert.Equal(life - 3, hp.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		Assert.True(stop == null);
		Assert.Single(Clones("Crash"));
		GameObject w1 = Assert.Single(Clones("Wave"));
		Run(5);
		// `MoveVect` is right, so after five frames the wave has moved past x = 1.7, away from the
		// player.
		Assert.True(w1.transform.position.x > 1.7f);
		Light shine = null;
		// Some dropped lighter's glow must rise above intensity 1 while its scale is above 0.5.
		Assert.True(EngineLoop.RunUntil(() => (shine = Array.Find(Array.ConvertAll(Clones("Lighter"), c => c.GetComponentInChildren<Light>()), g => g.intensity > 1)) != null, 40));
		Assert.True(shine.transform.parent.localScale.x > 0.5f);
		Assert.True(EngineLoop.RunUntil(() => !w1.activeSelf, 40));
		NoErrors();
		// When the wave ends it spawns a second crash.
		Assert.Equal(2, Clones("Crash").Length);
		Assert.True(EngineLoop.RunUntil(() => Clones("Lighter").Length == 0, 100));
		NoErrors();
		Assert.InRange(Clones("Boom").Length, 3, 7);
		// The player's health is still `life - 3`: neither the wave's 2 nor the lighters' 5
		// reached him.
		Assert.Equal(life - 3, hp.CurrentHealth);
	}

	[Fact]
	public void AShockwaveLighterReachingThePlayerSendsMrHandyToRelightHisCandleThenBurstsOnThePlayer () {
		Explore_Movement m = Rig.Player(0, 1);
		MrHandyCharacterScript handy = Handy();
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		Run(3);
		int life = hp.CurrentHealth;
		GameObject lighter = Lighter(0.9f);
		// Both values are raised to 3, leaving time for Mr Handy to relight before the lighter
		// bursts on the player.
		lighter.GetComponent<GregShockwaveLighterScr>().Values[8].ParamValue = lighter.GetComponent<GregShockwaveLighterScr>().Values[9].ParamValue = 3;
		lighter.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => handy.CurrHandyState == MrHandyCharacterScript.MrHandyStates.LittingCandles, 30));
		Assert.True(EngineLoop.RunUntil(() => handy.CandleLifeTime > 0, 150));
		NoErrors();
		Assert.Equal(MrHandyCharacterScript.MrHandyStates.Following, handy.CurrHandyState);
		// The relight happens before any damage; the 5 damage and the single `Boom` come only when
		// the lighter is destroyed.
		Assert.Equal(life, hp.CurrentHealth);
		Assert.True(EngineLoop.RunUntil(() => lighter == null, 200));
		NoErrors();
		Assert.Equal(life - 5, hp.CurrentHealth);
		Assert.Single(Clones("Boom"));
	}

	[Fact]
	public void LightsAndMarksFollowGregsSpriteOffsetsFadeNearTheirTargetAndTheDialogSwitchersFollowThePhase () {
		GameObject g = Obj("Greg", x: 2, y: 1);
		tk2dSprite sprite = Add<tk2dSprite>(g);
		sprite.SetSprite("Greg Swing");
		g.SetActive(true);
		GameObject lamp = Obj("Face Light", x: 0, y: 0);
		lamp.transform.position = new Vector3(0, 0, -1);
		lamp.SetActive(true);
		List<FloatsBuilder> xs = Vals(0.5f, 0.3f), ys = Vals(0.2f, 0.4f);
		xs[0].ParamName = "Greg Idle";
		xs[1].ParamName = "Greg Swing";
		// Offsets are matched by sprite name in `xs`, and the same index is used in `ys`. For
		// "Greg Swing" at index 1 that gives x 0.3 and y 0.4.
		Add<GregFaceLightScript>(Obj("Face Lights"), f => { f.Gregory = g; f.Lights = new[] { lamp }; f.OffsetsX = xs; f.OffsetsY = ys; }).gameObject.SetActive(true);
		GameObject mark = Obj("Mark");
		Add<FollowSpriteOffsets>(mark, f => { f.Gregory = g; f.OffsetsX = xs; f.OffsetsY = ys; });
		mark.SetActive(true);
		Run(1);
		// Not flipped, the x offset is subtracted: 2 - 0.3 = 1.7, and y = 1 + 0.4 = 1.4. The lamp
		// keeps its z of -1, and the mark stays at z 0.
		Assert.Equal(new Vector3(1.7f, 1.4f, -1), lamp.transform.position);
		Assert.Equal(new Vector3(1.7f, 1.4f, 0), mark.transform.position);
		sprite.FlipX = true;
		sprite.SetSprite("Greg Idle");
		Run(1);
		// Flipped, the x offset is added. For "Greg Idle": 2 + 0.5 = 2.5, and y = 1 + 0.2 = 1.2.
		Assert.Equal(new Vector3(2.5f, 1.2f, -1), lamp.transform.position);
		Assert.Equal(new Vector3(2.5f, 1.2f, 0), mark.transform.position);
		sprite.SetSprite("Greg Walk");
		g.transform.position = new Vector3(5, 5, 0);
		Run(1);
		// "Greg Walk" has no offset entry, so the mark stays where it was even though Greg moved
		// to (5, 5).
		Assert.Equal(new Vector3(2.5f, 1.2f, 0), mark.transform.position);
		// a piece's reflection: full light from MaxDistance on, dimmer as it nears its target, out when the target goes
		GameObject refl = Obj("Reflect", x: 5, y: 1);
		Light front = Add<Light>(Obj("Front")), back = Add<Light>(Obj("Back"));
		front.intensity = 2;
		back.intensity = 1;
		GregPieceLightReflectScr r = Add<GregPieceLightReflectScr>(refl, f => { f.TargetObjt = g; f.MaxDistance = 8; f.FrontLight = front; f.BackLight = back; });
		refl.SetActive(true);
		Run(1);
		// The reflection at (5, 1) is 4 from Greg at (5, 5). With `MaxDistance` 8 both lights are
		// halved: 2 becomes 1, and 1 becomes 0.5.
		Assert.Equal(1, front.intensity, 3);
		Assert.Equal(0.5f, back.intensity, 3);
		refl.transform.position = new Vector3(5, 20, 0);
		Run(1);
		// At (5, 20) the distance is 15, beyond 8, so the front light is back at its full 2.
		Assert.Equal(2, front.intensity, 3);
		g.SetActive(false);
		Run(1);
		// Hiding the target switches the reflection off and sets both lights to 0.
		Assert.False(refl.activeSelf);
		Assert.Equal(0, front.intensity + back.intensity);
		// the talk switchers: one per phase, and the post portrait once the portrait faded
		GameObject[] sw = Array.ConvertAll(new[] { "Pre", "Zombie", "Ghost", "Grand", "Post", "PrePortrait", "PostPortrait" }, n => Obj(n));
		// The manager has no filled fields. The switchers only read its `CurrFightState`, which
		// the loop below sets.
		VonGregFightManager fight = Add<VonGregFightManager>(Obj("Fight"));
		PortraitManagerScript portrait = Add<PortraitManagerScript>(Obj("Portrait"));
		Add<GregDialogSwitchersManager>(Obj("Switchers"), d => { d.PortraitScr = portrait; d.GregManagerScr = fight; d.PreFight = sw[0]; d.ZombiePhase = sw[1]; d.GhostPhase = sw[2];
			d.GrandPhase = sw[3]; d.PostFight = sw[4]; d.PrePortrait = sw[5]; d.PostPortrait = sw[6]; }).gameObject.SetActive(true);
		sw[5].SetActive(true);
		var phases = new[] { VonGregFightManager.FightStates.Waiting, VonGregFightManager.FightStates.ZombFighting, VonGregFightManager.FightStates.GhostFighting,
			VonGregFightManager.FightStates.GrandFighting, VonGregFightManager.FightStates.Over };
		// Phase i shows only switcher i among the first five. For example, `GrandFighting` at
		// index 3 shows only "Grand".
		for (int i = 0; i < phases.Length; i++) {
			fight.CurrFightState = phases[i];
			Run(1);
			for (int k = 0; k < 5; k++)
				Assert.Equal(k == i, sw[k].activeSelf);
		}
		fight.CurrFightState = VonGregFightManager.FightStates.ZombEnded;
		Run(1);
		// `ZombEnded` is not in the list above, and it shows the post-fight switcher while the
		// pre-portrait one stays on.
		Assert.True(sw[4].activeSelf && sw[5].activeSelf && !sw[6].activeSelf);
		portrait.CurrMode = PortraitManagerScript.Modes.Fading;
		Run(1);
		// Once the portrait is `Fading`, the pre-portrait switcher is turned off and the
		// post-portrait one on.
		Assert.True(!sw[5].activeSelf && sw[6].activeSelf);
	}
}
