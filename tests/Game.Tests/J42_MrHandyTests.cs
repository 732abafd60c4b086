/*
 * Scene tests for Mr Handy, the floating candle companion. Each test builds a small scene through
 * the MrHandy helper, which sets the save prefs and then adds the manager that reads them. The
 * tests then run engine frames and check how the candle burns, how the companion follows the
 * player, and how lamps, cutscenes, the stopper, blower particles and the pooled room-change
 * effect change Mr Handy's state and the saved prefs.
 */
using UnityEngine;
using Xunit;
using Handy = MrHandyCharacterScript;

public class J42_MrHandyTests : SceneTest {
	// Mr Handy with his flame, and his manager bringing him in as the prefs say
	static Handy MrHandy (int life, int active = 1) {
		// The prefs are written before any object is created, so the manager added below reads the
		// values this helper was given. An active value of 0 makes the tests expect Mr Handy to
		// stay hidden.
		PlayerPrefs.SetInt("ActiveMrHandy", active);
		PlayerPrefs.SetInt("MrHandyLife", life);
		GameObject h = Obj("Mr Handy", x: -5, y: 4);
		Box(h, 0.5f, trigger: true);
		Add<Rigidbody>(h).isKinematic = true;
		GameObject fire = Obj("Candle Fire");
		fire.transform.parent = h.transform;
		// The X part of FollowOffset is mirrored by the player's facing. The first test checks
		// this by computing the spot behind the player with -1 or +1 in X and 1.5 in Y.
		Handy handy = Add<Handy>(h, s => { s.MaxCandleLife = 500; s.FollowOffset = new Vector3(1, 1.5f, 0); s.Fire = fire; });
		GameObject man = Obj("Mr Handy Manager");
		Add<MrHandyManagerScript>(man, s => s.MrHandy = h);
		man.SetActive(true);
		return handy;
	}

	[Fact]
	public void MrHandyComesBackAsSavedFollowsThePlayerAndHisCandleBurnsDownUntilAKillerZoneBlowsItOut () {
		Explore_Movement m = Rig.Player();
		Handy handy = MrHandy(300);
		Assert.True(handy.gameObject.activeSelf);
		Assert.Equal(Handy.MrHandyStates.Following, handy.CurrHandyState);
		// The candle was saved with 300 left. After 60 frames the test expects 240, which is one
		// unit burned per frame.
		Assert.Equal(new Vector3(0, 1, 0), handy.transform.position);
		Run(60);
		Assert.Equal(240, handy.CandleLifeTime);
		Assert.True(handy.Fire.activeSelf);
		Vector3 behind = m.transform.position + new Vector3(m.right ? -1 : 1, 1.5f, 0);
		Assert.True((handy.transform.position - behind).magnitude < 0.1f);
		GameObject killer = Obj("Handy Killer", x: 6, y: 2.5f);
		Box(killer, 2, trigger: true);
		Add<MrHandyKillerTrigger>(killer);
		killer.SetActive(true);
		Input.SetKey(KeyCode.RightArrow, true);
		// Holding right walks the player into the killer box at X 6. The candle must reach 0
		// within 200 frames, while Mr Handy is still near the zone, between 4 and 8 in X.
		Assert.True(EngineLoop.RunUntil(() => handy.CandleLifeTime == 0, 200));
		NoErrors();
		Assert.InRange(handy.transform.position.x, 4, 8);
		Run(1);
		Assert.False(handy.Fire.activeSelf);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ALitMrHandyLightsAGhostLampAndTheLastLampOfTheFloorStartsATalk (bool othersLit) {
		// Lamp 4 starts unlit in both cases. When othersLit is true every other lamp from 1 to 10
		// is saved as lit, so lighting lamp 4 completes the floor.
		for (int i = 1; i <= 10; i++)
			PlayerPrefs.SetInt("GhostLamp" + i, othersLit && i != 4 ? 1 : 0);
		Explore_Movement m = Rig.Player();
		Handy handy = MrHandy(100);
		GameObject lamp = Obj("Ghost Lamp", x: 4, y: 1.5f);
		Box(lamp, 2, trigger: true);
		lamp.AddComponent<SphereCollider>().radius = 2;
		GameObject fire = Obj("Lamp Fire", x: 4, y: 3);
		fire.transform.parent = lamp.transform;
		DialogScript talk = J40_IntroCutscenesTests.Talker(lamp, "All the lamps are lit!");
		GhostLampScript ghost = Add<GhostLampScript>(lamp, g => { g.LampPref = "GhostLamp4"; g.LampFire = fire; g.DiffForLit = 0.1f; });
		lamp.SetActive(true);
		// The player is not near the lamp yet. After three frames the lamp fire must be hidden and
		// the lamp must still be Off.
		Run(3);
		Assert.False(fire.activeSelf);
		Assert.Equal(GhostLampScript.LampStates.Off, ghost.CurrLampState);
		// The player is moved to X 4, inside the lamp's trigger, which should send Mr Handy from
		// Following to LittingCandles.
		m.transform.position = new Vector3(4, 1, 0);
		Run(2);
		Assert.Equal(Handy.MrHandyStates.LittingCandles, handy.CurrHandyState);
		Assert.Equal(new Vector3(4, 2.9f, 0.092f), handy.LittinVector);
		Assert.True(EngineLoop.RunUntil(() => ghost.CurrLampState == GhostLampScript.LampStates.On, 100));
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("GhostLamp4"));
		Assert.True(fire.activeSelf);
		Assert.Equal(Handy.MrHandyStates.Following, handy.CurrHandyState);
		// Lighting a lamp is expected to refill the candle to MaxCandleLife, which is 500 from the
		// helper.
		Assert.Equal(handy.MaxCandleLife, handy.CandleLifeTime);
		Run(1);
		// One frame after the lamp turns on, its box trigger is switched off while the sphere
		// stays on. The final talk is copied onto the player and starts only when othersLit is
		// true.
		Assert.False(lamp.GetComponent<BoxCollider>().enabled);
		Assert.True(lamp.GetComponent<SphereCollider>().enabled);
		DialogScript playerTalk = m.GetComponent<DialogScript>();
		Assert.Equal(othersLit, playerTalk.enabled);
		Assert.Equal(othersLit ? Explore_Movement.Player_States.Interacting : Explore_Movement.Player_States.Exploring, m.Over_State);
		if (othersLit)
			Assert.Same(talk.Dialogs, playerTalk.Dialogs);
	}

	[Fact]
	public void TheGhostInTheMirrorRoomTalksFliesIntoThePlayerAndBecomesMrHandyWithAFullCandle () {
		Explore_Movement m = Rig.Player();
		// The candle is empty and not active, so Mr Handy must stay hidden until the cutscene
		// brings him in.
		Handy handy = MrHandy(0, 0);
		GameObject ghost = Obj("Ghost Handy", x: 3, y: 3);
		Add<tk2dSprite>(ghost);
		Add<HandyWanderScr>(ghost, w => { Rig.Fill(w); w.WanderTime = 1; });
		ghost.SetActive(true);
		GameObject man = Obj("Handy Mirror Cutscene", y: 1.5f);
		Box(man, 2, trigger: true);
		DialogScript talk = J40_IntroCutscenesTests.Talker(man, "-");
		HandyMirrorCutSceneManager scene = Add<HandyMirrorCutSceneManager>(man, c => {
			c.Handy = ghost;
			c.Dialogs.Add(new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("Who are you?") });
			c.Dialogs.Add(new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("I'll light your way.") });
		});
		man.SetActive(true);
		Run(3);
		Assert.False(handy.gameObject.activeSelf);
		Assert.True(talk.enabled);
		Assert.Equal(HandyMirrorCutSceneManager.Staters.Talking1, scene.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		// Once the first talk starts, the ghost must stop wandering.
		Assert.False(ghost.GetComponent<HandyWanderScr>().Wander);
		J40_IntroCutscenesTests.Play(() => scene.CurrState == HandyMirrorCutSceneManager.Staters.Talking2, talk);
		Assert.False(ghost.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseMrHandy"));
		Assert.True(handy.gameObject.activeSelf);
		// The candle must be refilled close to full. A margin of 20 frames below MaxCandleLife
		// allows for burning while the rest of the talk plays.
		Assert.True(handy.CandleLifeTime > handy.MaxCandleLife - 20);
		// After the first talk ends, the second dialog page must be loaded into the same talker.
		Assert.Equal("I'll light your way.", talk.Dialogs[0].Line1);
		J40_IntroCutscenesTests.Play(() => !man.activeSelf, talk);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
	}
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void TheStopperBlowsOutTheChasingHandyThenItsTalkGivesItemFiveAndBringsBackMrHandy (bool blownBefore) {
		// When blownBefore is true, the chaser starts at X 8 instead of 3. Either way the test
		// expects it at X 3 after setup.
		PlayerPrefs.SetInt("ChaseLight", blownBefore ? 1 : 0);
		PlayerPrefs.SetInt("HandyChase", 1);
		Explore_Movement m = Rig.Player();
		// Item 5 in the database gets ID 5, so the inventory check after the talk can find it by
		// that ID.
		GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>().ItemsCompendium[5].ItemID = 5;
		Handy home = MrHandy(0, 0);
		GameObject chase = Obj("Chase Handy", x: blownBefore ? 8 : 3, y: 2);
		Box(chase, 0.5f);
		Add<Rigidbody>(chase).isKinematic = true;
		// The chaser starts with 100 candle. The stopper must bring this down to 0, make the
		// chaser Still, and save ChaseLight as 1.
		Handy chaser = Add<Handy>(chase, h => { h.CandleLifeTime = 100; h.FollowOffset = Vector3.one; });
		chase.SetActive(true);
		GameObject g = Obj("Handy Stopper", x: 3, y: 1.5f);
		Box(g, 2, trigger: true);
		DialogScript talk = J40_IntroCutscenesTests.Talker(g, "You blew me out!");
		GameObject shown = Obj("Shown On Talk");
		HandyStopperScript stop = Rig.Fill(Add<HandyStopperScript>(g, s => {
			s.ChaseHandyObject = chase; s.ChaseLightOff = "ChaseLight"; s.ChasePref = "HandyChase"; s.MrHandyUsePref = "CanUseMrHandy"; }));
		stop.Enables = new[] { shown };
		g.SetActive(true);
		Run(3);
		Assert.Equal(HandyStopperScript.TriggerStates.WaitingPlayer, stop.CurrTriggerState);
		Assert.Equal(Handy.MrHandyStates.Still, chaser.CurrHandyState);
		Assert.Equal(0, chaser.CandleLifeTime);
		Assert.Equal(1, PlayerPrefs.GetInt("ChaseLight"));
		Assert.Equal(3, chase.transform.position.x, 3);
		// Return is pressed while the player is far from the stopper, so the talk must not open.
		Press(KeyCode.Return);
		Assert.False(talk.enabled);	// the player is not there yet
		// X 2.5 puts the player inside the stopper's two-unit trigger at X 3. This shows the talk
		// icon, and on Return the player must face right, toward the stopper.
		m.transform.position = new Vector3(2.5f, 1, 0);
		Run(2);
		Assert.True(stop.TalkIcon.activeSelf);
		Press(KeyCode.Return);
		Assert.True(talk.enabled && shown.activeSelf && m.right);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		J40_IntroCutscenesTests.Play(() => stop.CurrTriggerState == HandyStopperScript.TriggerStates.Off, talk);
		// When the talk ends, the stopper must give item 5, clear HandyChase, set CanUseMrHandy,
		// hide the chaser, and make the home Mr Handy active.
		Assert.True(m.GetComponent<PlayerInventory>().CheckIfInventoryContains(5));
		Assert.Equal(0, PlayerPrefs.GetInt("HandyChase"));
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseMrHandy"));
		Assert.False(chase.activeSelf);
		Assert.True(home.gameObject.activeSelf);
	}

	[Fact]
	public void BlowerParticlesPutOutOnlyMrHandyAndTheRoomChangeEffectGlowsDimsAndGoesBackToThePool () {
		Handy handy = MrHandy(300);
		GameObject other = Obj("Not Handy");
		Handy notHandy = Add<Handy>(other, h => h.CurrHandyState = Handy.MrHandyStates.Still);
		GameObject b = Obj("Blower");
		avidBlowirParticlesScript blow = Add<avidBlowirParticlesScript>(b);
		b.SetActive(true);
		Run(1);
		// The value is set after the first frame, so the check later reads this 50 and not a value
		// from setup.
		notHandy.CandleLifeTime = 50;
		EngineLoop.CallMessage(blow, "OnParticleCollision", other);
		// Particles hit both objects, but only Mr Handy's candle must drop to 0. The other Handy,
		// whose state is Still, must keep its 50.
		EngineLoop.CallMessage(blow, "OnParticleCollision", handy.gameObject);
		Assert.Equal(50, notHandy.CandleLifeTime);
		Assert.Equal(0, handy.CandleLifeTime);

		GameObject fab = Obj("Room Change");
		Add<Light>(fab);
		ParticleSystem ps = Add<ParticleSystem>(fab, p => { p.loop = false; p.duration = 0.5f; p.startLifetime = 0.5f; });
		Add<AttackLightKiller2>(fab, k => k.LightKillSpeed = 0.1f);
		HandyRoomChangeFabScr room = Add<HandyRoomChangeFabScr>(fab, r => r.LughtIntent = 2);
		// The effect becomes a prefab asset, so the spawner has to make an instance of it rather
		// than move this object.
		EngineLoop.MakeAsset(fab);
		GameObject h = Obj("Handy Chase Parts");
		HandyChasePartsHolder parts = Add<HandyChasePartsHolder>(h, c => c.MoverFab = room);
		h.SetActive(true);
		Run(1);
		parts.SpawnThemAtM(new Vector3(2, 3, 0));
		HandyRoomChangeFabScr made = Object.FindObjectOfType<HandyRoomChangeFabScr>();
		Assert.Equal(new Vector3(2, 3, 0), made.transform.position);
		Assert.Equal(2, made.light.intensity, 3);
		Assert.True(made.particleSystem.isPlaying);
		Run(5);
		// The light starts at LughtIntent 2 and loses LightKillSpeed 0.1 per frame. After five
		// frames it is at 1.5.
		Assert.Equal(1.5f, made.light.intensity, 3);
		Assert.True(EngineLoop.RunUntil(() => !made.gameObject.activeSelf, 100));
		NoErrors();
		Assert.False(made.particleSystem.IsAlive());
		parts.SpawnThemAtM(Vector3.zero);
		// The effect must become inactive once its particles are done. The next spawn must reuse
		// that same instance with its light back at 2.
		Assert.True(made.gameObject.activeSelf);	// the same one, back from the pool, glowing again
		Assert.Equal(2, made.light.intensity, 3);
	}
}
