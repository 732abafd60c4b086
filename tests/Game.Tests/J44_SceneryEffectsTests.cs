/*
 * Exercises scenery and ambient-effect components in the simulated scene, one test per group of
 * behaviours: movers, blinkers and faders, grass and chains pushed by physics, fireworks, parallax
 * layers, lights, props, sprite trails, beat-driven sprites, a boss fire tracker and pooled cubes.
 * Each test builds inactive objects with Obj and configures components through Add callbacks. It
 * then activates them and advances time with Run, RunSeconds or RunUntil before asserting on
 * positions, colours, sprites, states or recorded sound calls. Where a component picks random
 * values, the test either sets min and max equal or tracks the lowest and highest values across
 * frames and checks that they bracket the configured range.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J44_SceneryEffectsTests : SceneTest {
	[Fact]
	public void AConstantMoverDriftsByItsVectorTimesItsSpeedEverySecond () {
		GameObject cloud = Obj("Cloud", x: 2, y: 5);
		Add<ConstantMoverScr>(cloud, c => { c.MoveVect = new Vector3(-1, 0.5f, 0); c.Speed = 3; });
		cloud.SetActive(true);
		// Two seconds at speed 3 along (-1, 0.5, 0) move the cloud by (-6, 3), from (2, 5) to (-4,
		// 8), within a 0.01 tolerance.
		EngineLoop.RunSeconds(2);
		NoErrors();
		Assert.True((cloud.transform.position - new Vector3(-4, 8, 0)).magnitude < 0.01f, cloud.transform.position.ToString());
	}

	[Fact]
	public void ATitilingRendererBlinksOffAndOnEveryHalfSecond () {
		GameObject sign = Obj("Neon Sign");
		Renderer r = Add<MeshRenderer>(sign);
		Add<RendererTitiler>(sign);
		sign.SetActive(true);
		bool[] seen = new bool[4];
		// Each pass runs 25 frames, sampling after the 24th, so the four samples fall in
		// successive half seconds and must alternate on and off starting from on.
		for (int i = 0; i < 4; i++) {	// just before each half second ends
			EngineLoop.RunFrames(24);
			seen[i] = r.enabled;
			EngineLoop.RunFrames(1);
		}
		NoErrors();
		Assert.Equal(new[] { true, false, true, false }, seen);
	}

	[Fact]
	public void TheBlackScreenFaderTakesTheWholeScreenToBlackInThirtyFrames () {
		GameObject fader = Obj("Black Fader");
		Add<BlackScreenFader>(fader);
		fader.SetActive(true);
		// After one frame the alpha is about a thirtieth, roughly 0.033, which lies inside the
		// asserted range of 0.01 to 0.05.
		Run(1);
		GUI.DrawCall first = GUI.DrawList.Find(d => d.Texture != null);
		Assert.Equal(new Rect(0, 0, Screen.width, Screen.height), first.Rect);
		// The texture name is compared after its last slash, so any folder prefix in the loaded
		// name is ignored.
		Assert.Equal("PureBlackFilter", first.Texture.name.Substring(first.Texture.name.LastIndexOf('/') + 1));
		Assert.InRange(first.Color.a, 0.01f, 0.05f);
		// Thirty more frames must bring the filter to full black.
		Run(30);
		Assert.True(GUI.DrawList.Find(d => d.Texture != null).Color.a >= 1);
	}

	[Fact]
	public void TheRecOverlayShowsTheRunningTimeWithABlinkingDotThenFadesAway () {
		GameObject rec = Obj("Factory Camera");
		FactoryCameraRecScr cam = Add<FactoryCameraRecScr>(rec, c => {
			Rig.Fill(c);
			// Setting both bounds to 2 fixes the disappear delay, so the fading state and the
			// final disable land at predictable times.
			c.MinDisappearTime = c.MaxDisappearTime = 2;
			for (int i = 0; i < 6; i++)
				c.IconDrawers[i].Texturer = Resources.Load<Texture2D>("Rec " + i);	// 0 the filter, 5 the dot
		});
		rec.SetActive(true);
		EngineLoop.RunSeconds(1.5f);
		NoErrors();
		// The overlay is expected to print Time.time rounded to two decimals, so the test rebuilds
		// that exact string to search the draw list.
		string time = (Mathf.Round(Time.time * 100f) / 100f).ToString();
		Assert.Contains(GUI.DrawList, d => d.Text == time);
		Assert.Contains(GUI.DrawList, d => d.Text == System.DateTime.Today.ToString());
		Assert.Contains(GUI.DrawList, d => d.Texture == cam.IconDrawers[0].Texturer && d.Rect.width == Screen.width);
		// The dot's visibility is sampled now and again 0.8 s later; the two samples must differ,
		// showing that it blinked.
		bool dot = GUI.DrawList.Exists(d => d.Texture == cam.IconDrawers[5].Texturer);
		EngineLoop.RunSeconds(0.8f);
		Assert.NotEqual(dot, GUI.DrawList.Exists(d => d.Texture == cam.IconDrawers[5].Texturer));
		Assert.Equal(FactoryCameraRecScr.Staters.Fading, cam.CurrState);
		// By 2.2 s later the overlay has faded to zero alpha and disabled itself.
		EngineLoop.RunSeconds(2.2f);
		NoErrors();
		Assert.False(cam.enabled);
		Assert.True(cam.GuiColor.a <= 0);
	}

	[Fact]
	public void GrassBendsAwayFromThePlayerRunningThroughAndSpringsBackAfterHePasses () {
		Explore_Movement m = Rig.Player(x: -4);
		GameObject grass = Obj("Grass", x: 0, y: 1);
		Box(grass, trigger: true);
		Add<Rigidbody>(grass, r => { r.useGravity = false; r.drag = 4; r.constraints = RigidbodyConstraints.FreezePositionZ; });
		Add<GrassForceScr>(grass, g => { g.Normalizer = true; g.ForceDampener = 0.02f; g.ConstantForcer = 1; g.ReturnForce = 3; });
		grass.SetActive(true);
		// Six frames let the player and the grass settle before the run starts.
		Run(6);
		Input.SetKey(KeyCode.RightArrow, true);
		float most = 0;
		// The player runs right from x -4 until he passes x 5 or 200 frames go by. The loop keeps
		// the grass's largest displacement in either direction.
		for (int f = 0; f < 200 && m.transform.position.x < 5; f++) {
			Run(1);
			most = Mathf.Max(most, Mathf.Abs(grass.transform.position.x));
		}
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.True(most > 0.05f, "not pushed: " + most);
		// Four seconds of ReturnForce against a drag of 4 must bring the grass back within 0.1 of
		// its start.
		EngineLoop.RunSeconds(4);
		NoErrors();
		Assert.InRange(grass.transform.position.x, -0.1f, 0.1f);
	}
	[Fact]
	public void FireworksBurstInTurnAtRandomSpotsTintTheLightAndLetItFadeBack () {
		GameObject second = Obj("Secondary Au Source");
		AudioSource sound = Add<AudioSource>(second);
		second.SetActive(true);
		GameObject[] rockets = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			rockets[i] = Obj("Firework " + i);
			// Rockets don't play on awake, so any rocket found playing was fired by the manager.
			Add<ParticleSystem>(rockets[i]).playOnAwake = false;
			rockets[i].SetActive(true);
		}
		Light sky = Add<Light>(Obj("Over Light"));
		sky.color = Color.white;
		sky.gameObject.SetActive(true);
		GameObject show = Obj("Fireworks");
		Add<FireworksManager>(show, f => {
			f.Fireworks = rockets; f.Particles = new ParticleSystem[4]; f.FireWorksColors = new[] { Color.red };
			// The spawn box is x from -2 to 2, y from 3 to 5 and a fixed z of 5, all checked on
			// the first burst.
			f.SpawnXs = new float[] { -2, 2 }; f.SpawnYs = new float[] { 3, 5 }; f.SpawnZ = 5;
			f.NormalizeSpeed = 0.01f; f.OverLight = sky; f.WaitTimes = new float[] { 1.5f, 1.5f }; f.FireworksSound = new AudioClip { name = "Boom" };
		});
		show.SetActive(true);
		Run(1);
		ParticleSystem first = rockets[0].GetComponent<ParticleSystem>();
		// Only rocket 0 plays after the first frame, so rockets fire in array order.
		Assert.True(first.isPlaying && !rockets[1].GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(Color.red, first.startColor);
		Assert.InRange(rockets[0].transform.position.x, -2, 2);
		Assert.InRange(rockets[0].transform.position.y, 3, 5);
		Assert.Equal(5, rockets[0].transform.position.z);
		Assert.Equal(0.51f, sky.color.g, 3);
		EngineLoop.RunSeconds(1.2f);
		// Within 1.2 s the light's green and blue climb back to within 0.011 of white.
		Assert.True(Mathf.Abs(sky.color.g - 1) <= 0.011f && Mathf.Abs(sky.color.b - 1) <= 0.011f, sky.color.ToString());
		EngineLoop.RunSeconds(0.5f);
		Assert.True(rockets[1].GetComponent<ParticleSystem>().isPlaying);
		EngineLoop.RunSeconds(4.5f);	// the fifth burst is the first rocket's again
		NoErrors();
		// Bursts near 0, 1.5, 3, 4.5 and 6 s all fit in the roughly 6.2 s run, and each plays the
		// sound once, so five one-shots are expected.
		Assert.Equal(5, sound.OneShots.Count);
	}

	[Fact]
	public void CloudsAndChasingCouplesPatrolBetweenTheirBordersAndARotationIsSetOnEnable () {
		GameObject cloud = Obj("Cloud");
		// Righty starts the cloud moving right from x 0. At speed 2 it reaches MaxX 1 after 0.5 s
		// and turns, so it reads Lefty at 0.7 s.
		CloudsMovementScript c = Add<CloudsMovementScript>(cloud, m => { m.MinX = -1; m.MaxX = 1; m.MoveSpeed = 2; m.Righty = true; });
		GameObject couple = Obj("Couple");
		tk2dSpriteAnimator anim = Add<tk2dSpriteAnimator>(couple);
		Add<tk2dSprite>(couple);
		// The couple runs left first at speed 4, reaches -2 after 0.5 s and turns right, and its
		// clip switches to "Run R" to match.
		CouplesChaseScript chase = Add<CouplesChaseScript>(couple, m => { m.PosXs = new float[] { -2, 2 }; m.Speed = 4; m.Anims = new[] { "Run L", "Run R" }; });
		GameObject tilted = Obj("Tilted");
		Add<SetRotationOnEnable>(tilted).Rott = new Vector3(0, 0, 30);
		foreach (GameObject go in new[] { cloud, couple, tilted })
			go.SetActive(true);
		// The rotation is applied during enable, before any frame has run.
		Assert.Equal(30, tilted.transform.eulerAngles.z, 3);
		Run(1);
		Assert.Equal("Run L", anim.CurrentClip.name);
		EngineLoop.RunSeconds(0.7f);
		Assert.True(c.Lefty && !c.Righty);
		Assert.Equal(CouplesChaseScript.GoingTo.Right, chase.Going);
		Assert.Equal("Run R", anim.CurrentClip.name);
		float least = 0, most = 0;
		// Over 150 frames the cloud makes full sweeps, so the lowest and highest x seen must land
		// within 0.05 of its borders at -1 and 1.
		for (int f = 0; f < 150; f++) {
			Run(1);
			least = Mathf.Min(least, cloud.transform.position.x);
			most = Mathf.Max(most, cloud.transform.position.x);
		}
		Assert.InRange(least, -1.05f, -0.95f);
		Assert.InRange(most, 0.95f, 1.05f);
		Assert.InRange(couple.transform.position.x, -2.1f, 2.1f);
	}

	[Fact]
	public void ParticlesPlayOnlyWhileThePlayerIsInTheirRowColumnOrBoxAndAStoreLightCopiesItsOriginal () {
		Explore_Movement m = Rig.Player();
		ParticleSystem[] dust = new ParticleSystem[3];
		ParticlesAblerOnDist.DetectionTypes[] types = { ParticlesAblerOnDist.DetectionTypes.InsideBox, ParticlesAblerOnDist.DetectionTypes.Horizontal, ParticlesAblerOnDist.DetectionTypes.Vertical };
		for (int i = 0; i < 3; i++) {
			GameObject go = Obj(types[i].ToString(), x: 0, y: i == 1 ? 50 : 1);
			dust[i] = Add<ParticleSystem>(go);
			// Only the third system plays on awake, so the first two can only be playing because
			// the script started them.
			dust[i].playOnAwake = i == 2;
			ParticlesAblerOnDist.DetectionTypes type = types[i];
			Add<ParticlesAblerOnDist>(go, p => { p.DetectType = type; p.OffsetX = p.OffsetY = 1; });
			go.SetActive(true);
		}
		GameObject original = Obj("Store Light"), meme = Obj("Store Light Copy");
		meme.SetActive(true);
		Add<SecondaryStoreLightsManagerScr>(Obj("Lights Manager"), l => { l.OriginalObjt = original; l.MemeObjt = meme; }).gameObject.SetActive(true);
		Run(3);
		Assert.True(dust[0].isPlaying && dust[1].isPlaying && dust[2].isPlaying);
		Assert.False(meme.activeSelf);
		// At (5, 20) the player is outside every detection range, so all three systems stop, and
		// the one stopped after playing on awake must also have its particles cleared.
		m.transform.position = new Vector3(5, 20, 0);
		// The copy follows the original's active state: it is hidden after the first frames while
		// the original is inactive, and shown once the original is activated.
		original.SetActive(true);
		Run(1);
		Assert.False(dust[0].isPlaying || dust[1].isPlaying || dust[2].isPlaying);
		Assert.Equal(0, dust[2].particleCount);
		Assert.True(meme.activeSelf);
	}

	[Fact]
	public void TheColdBreathPuffsOnTheSideThePlayerFaces () {
		Explore_Movement m = Rig.Player();
		GameObject puff = Obj("Breath Puff");
		Add<tk2dSprite>(puff);
		Add<IceBreathFlipperScr>(puff);
		// The puff becomes an asset so that the manager can spawn copies of it.
		EngineLoop.MakeAsset(puff);
		GameObject spawner = Obj("Player Cold-Breath Spawner");
		Rig.Fill(Add<PlayerIceBreathManagerScr>(spawner, b => {
			b.BreathFab = puff.transform;
			// The left-facing entry carries Booler true, and the puffs made after the player turns
			// left are the ones expected to be flipped.
			b.AnimsOffsets = new System.Collections.Generic.List<StringAndOffsetBuilder> {
				new StringAndOffsetBuilder { Texter = "L Idle", Offset = new Vector3(-0.3f, 0.5f, 0), Booler = true },
				new StringAndOffsetBuilder { Texter = "R Idle", Offset = new Vector3(0.3f, 0.5f, 0), Booler = false } };
		}));
		PlayerIceBreathManagerScr breath = spawner.GetComponent<PlayerIceBreathManagerScr>();
		breath.Values[3].ParamValue = breath.Values[4].ParamValue = 0.5f;
		spawner.SetActive(true);
		Run(5);
		IceBreathFlipperScr[] puffs = Object.FindObjectsOfType<IceBreathFlipperScr>();
		Assert.Single(puffs);
		Assert.False(puffs[0].GetComponent<tk2dSprite>().FlipX);
		// While the player faces right, the single puff appears at the player's position plus the
		// "R Idle" offset and is not flipped.
		Assert.Equal(m.transform.position + new Vector3(0.3f, 0.5f, 0), puffs[0].transform.position);
		Press(KeyCode.LeftArrow, 2);
		EngineLoop.RunSeconds(0.6f);
		NoErrors();
		Assert.True(breath.Left);
		Assert.Contains(Object.FindObjectsOfType<IceBreathFlipperScr>(), p => p.GetComponent<tk2dSprite>().FlipX);
	}

	[Fact]
	public void ABouncingNpcTurnsBackOffAWallAndAFallingPropKnocksOnlyOnTheFloor () {
		Rig.Floor(0, -10);
		GameObject wall = Obj("Wall", x: 3);
		// A wall 100 units tall at x 3 stands in the npc's path, so it has to bounce.
		Box(wall).size = new Vector3(1, 100, 1);
		wall.SetActive(true);
		GameObject npc = Obj("Npc");
		Add<Rigidbody>(npc).useGravity = false;
		Box(npc, 0.5f);
		NpcBouncingScr bounce = Rig.Fill(Add<NpcBouncingScr>(npc));
		bounce.Values[0].ParamValue = 4;
		bounce.Values[1].ParamValue = 2;
		npc.SetActive(true);
		AudioClip knock = new AudioClip { name = "Knock" };
		AudioSource[] props = new AudioSource[2];
		for (int i = 0; i < 2; i++) {
			// Prop 0 at x -6 falls straight to the floor. Prop 1 at x -10 lands on the crate set
			// under it at y -8.5, and that landing must not count as the floor.
			GameObject prop = Obj(i == 0 ? "Prop" : "Prop On A Crate", x: -6 - i * 4, y: -7);
			props[i] = Add<AudioSource>(prop);
			Add<Rigidbody>(prop);
			Box(prop, 0.5f);
			Add<PropSoundOnFloor>(prop).ImpactSound = knock;
			prop.SetActive(true);
		}
		Box(Obj("Crate", x: -10, y: -8.5f), 1).gameObject.SetActive(true);
		Run(2);
		Assert.True(npc.rigidbody.velocity.x > 0);
		// RunUntil allows up to 200 frames for the horizontal velocity to turn negative, which
		// marks the bounce.
		Assert.True(EngineLoop.RunUntil(() => npc.rigidbody.velocity.x < 0, 200));
		NoErrors();
		Assert.NotEqual(0, npc.rigidbody.angularVelocity.z);
		Assert.True(npc.transform.position.x < 3);
		// Only the landing on the floor plays the knock, and it plays exactly once.
		Assert.Equal(new[] { knock }, props[0].OneShots);
		Assert.Empty(props[1].OneShots);
	}

	[Fact]
	public void ABackgroundAntIdlesAtRandomThenLooksAndActsTowardsItsTarget () {
		GameObject ant = Obj("Bg Ant");
		tk2dSpriteAnimator anim = Add<tk2dSpriteAnimator>(ant);
		Add<tk2dSprite>(ant);
		BgAntRoverScr rover = Rig.Fill(Add<BgAntRoverScr>(ant));
		string[] names = { "Idle L", "Idle R", "Act L", "Act R" };
		for (int i = 0; i < 4; i++)
			rover.Anims[i].Text = names[i];
		for (int i = 3; i < 7; i++)
			rover.Values[i].ParamValue = 0.5f;
		// With the look target at x 5, on the right, specific idles should use the right-facing
		// clip.
		rover.LookAtObjt.transform.position = new Vector3(5, 0, 0);
		ant.SetActive(true);
		Run(2);
		Assert.Contains(anim.CurrentClip.name, new[] { "Idle L", "Idle R" });
		rover.MakeSpecificIdleM();
		EngineLoop.RunSeconds(0.6f);
		Assert.Equal(BgAntRoverScr.Staters.SpecificIdle, rover.CurrState);
		Assert.Equal("Idle R", anim.CurrentClip.name);
		rover.LookAtObjt.transform.position = new Vector3(-5, 0, 0);
		// After the target moves to x -5, the special action must pick the left-facing clip.
		rover.MakeSpecificSpecialM();
		EngineLoop.RunSeconds(0.2f);
		NoErrors();
		Assert.Equal("Act L", anim.CurrentClip.name);
	}
	[Fact]
	public void TheSunSlidesWithTheCameraOnlyWhileThePlayerIsInItsZoneAndLocalParallaxLeansAway () {
		Explore_Movement m = Rig.Player(x: 5);
		GameObject zone = Obj("Sun Zone", x: 5, y: 1);
		Box(zone, 4, trigger: true);
		Rig.Fill(Add<SunParallaxerScr>(zone, z => { z.CameraOffsetX = 4; z.MinBounds = -10; z.MaxBounds = 10; }));
		Transform sun = zone.transform.Find("ThePraised");
		GameObject hill = Obj("Hill");
		Add<LocalParallaxerScr>(hill, l => { l.DetectionVal = 10; l.ParallaxingOffset = 2; });
		zone.SetActive(true);
		hill.SetActive(true);
		Run(5);
		Assert.Equal(3, sun.position.x, 3);
		Assert.True((hill.transform.position - new Vector3(-1, -0.2f, 0)).magnitude < 0.01f, hill.transform.position.ToString());
		// Outside the zone the sun keeps x 3, even though the next asserts show the camera
		// followed the player to -5.
		m.transform.position = new Vector3(-5, 1, 0);
		Run(5);
		Assert.Equal(3, sun.position.x, 3);
		Assert.Equal(-5, GameObject.FindWithTag("MainCamera").transform.position.x, 3);
		// With the player on the far side, the hill leans the other way, moving from x -1 to 1.
		Assert.Equal(1, hill.transform.position.x, 3);
	}

	[Fact]
	public void WaningLightsBreatheInStepWithTheirParticlesAndLightHelpersSetIntensityAndDepth () {
		LightWanerScr[] waners = new LightWanerScr[2];
		ParticleSystem[] sparks = new ParticleSystem[2];
		for (int i = 0; i < 2; i++) {
			GameObject lamp = Obj("Lamp " + i);
			Add<Light>(lamp).intensity = 1;
			sparks[i] = Add<ParticleSystem>(lamp, p => p.emissionRate = 10);
			waners[i] = Add<LightWanerScr>(lamp, w => { w.ModOffset = 0.5f; w.WaneTime = 1; w.WaneCurve = AnimationCurve.Linear(0, 0, 1, 1); w.WaneParticles = new[] { sparks[i] }; });
		}
		GameObject init = Obj("Waners Initializer");
		Add<WanersInitializerScr>(init).SameWaners = waners;
		// The initializer runs on its own enable and gives both waners one shared offset in the
		// range 0 to 1, so they breathe in step.
		init.SetActive(true);
		Assert.Equal(waners[0].Offset, waners[1].Offset);
		Assert.InRange(waners[0].Offset, 0, 1);
		GameObject fixedLamp = Obj("Fixed Lamp", x: 2, y: 3);
		Add<Light>(fixedLamp);
		Add<LightIntentEnableSet>(fixedLamp).TargetIntent = 3;
		LightBackPositionerScript back = Add<LightBackPositionerScript>(fixedLamp, b => { b.LightObject = Obj("Back Light"); b.Diff = 0.5f; b.Disables = true; });
		GameObject wall = Obj("Back Wall");
		wall.transform.position = new Vector3(2, 3, 5);
		Box(wall, 10);
		foreach (GameObject go in new[] { waners[0].gameObject, waners[1].gameObject, fixedLamp, wall })
			go.SetActive(true);
		// LightIntentEnableSet applies TargetIntent as the lamp is enabled, so the intensity is
		// already 3 before any frame runs.
		Assert.Equal(3, fixedLamp.light.intensity);
		float least = 2, most = 0;
		// Each frame, both lamps must show the same intensity and the first lamp's emission rate
		// must follow it from a base of 10; for example, a level of 1.3 gives 10 + 0.3 × 10 = 13.
		for (int f = 0; f < 60; f++) {
			Run(1);
			float level = waners[0].light.intensity;
			least = Mathf.Min(least, level);
			most = Mathf.Max(most, level);
			Assert.Equal(level, waners[1].light.intensity, 4);
			Assert.Equal(10 + (level - 1) * 10, sparks[0].emissionRate, 3);
		}
		// A ModOffset of 0.5 above a base intensity of 1 keeps the level between 1 and 1.5. A
		// swing of more than 0.4 proves the light actually waned.
		Assert.True(least >= 1 && most <= 1.5f && most - least > 0.4f, least + " " + most);
		// The back light ends at z 4.5, half a unit short of the wall's centre at 5, and the
		// positioner has disabled itself because Disables is set.
		Assert.Equal(new Vector3(2, 3, 4.5f), back.LightObject.transform.position);
		Assert.False(back.enabled);
	}

	[Fact]
	public void SmallPropHelpersSizeNameAndPinTheirObjectsKeepAnimationsGoingAndRecycleLandedLeaves () {
		Rig.Floor();
		GameObject prop = Obj("Prop");
		// Each scale axis is drawn between MinSizer and MaxSizer, so x ends between 1 and 2 and y
		// between 2 and 3.
		Add<SizerRandomizerOnEnable>(prop, z => { z.MinSizer = new Vector3(1, 2, 1); z.MaxSizer = new Vector3(2, 3, 1); });
		Add<NamesChangerScript>(prop).Name = "Renamed Prop";
		GameObject pinned = Obj("Pinned", x: 3);
		pinned.transform.parent = prop.transform;
		// The pinned child starts at x 3 under its parent, and KeepAtParentZero must pull it back
		// to local zero.
		Add<KeepAtParentZero>(pinned);
		tk2dSpriteAnimator[] anims = new tk2dSpriteAnimator[2];
		for (int i = 0; i < 2; i++) {
			GameObject go = Obj(i == 0 ? "Random Frame Prop" : "Continuous Prop");
			Add<tk2dSprite>(go);
			anims[i] = Add<tk2dSpriteAnimator>(go);
			// An 8-frame clip at 20 fps played once lasts 0.4 s.
			anims[i].DefaultClip = new tk2dSpriteAnimationClip { name = "Sway", frames = new tk2dSpriteAnimationFrame[8], fps = 20, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
			// The random-frame starter must start partway into the clip, asserted as frame 0 to 6.
			// MakeContinuosPlay must keep its clip playing well past 0.4 s, checked after 1.5 s.
			if (i == 0) Add<RandomFramePropStarterScr>(go); else Add<MakeContinuosPlay>(go).GetComponent<tk2dSpriteAnimator>().playAutomatically = true;
		}
		GameObject leaf = Obj("Leaf", y: 3);
		Add<Rigidbody>(leaf).useGravity = false;
		Box(leaf, 0.2f, trigger: true);
		// FractionOfG 2 makes the leaf fall at half of Physics.gravity, checked on its velocity
		// after five frames.
		Add<LeafRecycler>(leaf).FractionOfG = 2;
		EngineLoop.MakeAsset(leaf);
		// The pool exists before the spawn, so the leaf that lands is deactivated back into it
		// instead of being left in the scene.
		ObjectPool.CreatePool(leaf.transform);
		foreach (GameObject go in new[] { prop, pinned, anims[0].gameObject, anims[1].gameObject })
			go.SetActive(true);
		Assert.True(anims[0].Playing);
		Assert.InRange(anims[0].CurrentFrame, 0, 6);
		Transform fall = ObjectPool.Spawn(leaf.transform, new Vector3(0, 3, 0));
		Run(5);
		Assert.InRange(prop.transform.localScale.x, 1, 2);
		Assert.InRange(prop.transform.localScale.y, 2, 3);
		Assert.Equal("Renamed Prop", prop.name);
		Assert.Equal(Vector3.zero, pinned.transform.localPosition);
		Assert.Equal(Physics.gravity.y / 2, fall.rigidbody.velocity.y, 3);
		EngineLoop.RunSeconds(1.5f);
		NoErrors();
		Assert.True(anims[1].Playing);
		Assert.False(fall.gameObject.activeSelf);
	}
	[Fact]
	public void NeonsAndTextsFlickerShadowsCopyTheirTextAndBubblesPopUpAfterTheWind () {
		GameObject neon = Obj("Neon Sign");
		tk2dSprite sign = Add<tk2dSprite>(neon);
		sign.SetSprite("Neon Off");
		AudioSource click = Add<AudioSource>(neon);
		EvilStoreNeonLightScript n = Rig.Fill(Add<EvilStoreNeonLightScript>(neon, e => {
			// Fixed times of 0.5 s on and 0.3 s off give an exact timeline: on at start, off at
			// 0.5 s and on again at 0.8 s. Each switch plays a click, three in all.
			e.OnSprite = "Neon On"; e.OffSprite = "Neon Off"; e.MinOnTime = e.MaxOnTime = 0.5f; e.MinOffTime = e.MaxOffTime = 0.3f; }));
		GameObject title = Obj("Title");
		TextMesh text = Add<TextMesh>(title, t => { t.text = "Dark Fire Night"; t.color = Color.white; });
		// TiltTime 0.25 hides the title at 0.25 s and shows it again at 0.5 s.
		Add<TextTitilerScr>(title).TiltTime = 0.25f;
		GameObject shadow = Obj("Title Shadow");
		TextMesh shade = Add<TextMesh>(shadow);
		// The shadow copies the title's text but keeps its own black colour, and it sits at the
		// title's position plus (0.1, -0.1, 1).
		Add<ShadowTextScript>(shadow, t => { t.TargetText = title; t.OffsetX = 0.1f; t.OffsetY = -0.1f; t.OffsetZ = 1; t.TextColor = Color.black; });
		GameObject bubbles = Obj("Bubbles");
		tk2dSpriteAnimator bubble = Add<tk2dSpriteAnimator>(bubbles);
		Add<tk2dSprite>(bubbles);
		// The wind clip plays first. After TimeTillNext of 0.4 s the bubbles pop at the single
		// listed spot, (4, 2, 0).
		Add<BubblesRandomPlayer>(bubbles, b => { b.Vectors = new[] { new Vector3(4, 2, 0) }; b.TimeTillNext = 0.4f; });
		foreach (GameObject go in new[] { neon, title, shadow, bubbles })
			go.SetActive(true);
		Run(2);
		Assert.Equal("Neon On", sign.CurrentSprite.name);
		Assert.True(n.NeonLight.activeSelf);
		Assert.Single(click.OneShots);
		Assert.Equal("Dark Fire Night", shade.text);
		Assert.Equal(Color.black, shade.color);
		Assert.Equal(new Vector3(0.1f, -0.1f, 1), shadow.transform.position);
		Assert.Equal("Wind", bubble.CurrentClip.name);
		EngineLoop.RunSeconds(0.25f);
		Assert.Equal(0, text.color.a);
		EngineLoop.RunSeconds(0.25f);
		Assert.Equal(1, text.color.a);
		Assert.Equal("Neon Off", sign.CurrentSprite.name);
		Assert.False(n.NeonLight.activeSelf);
		Assert.Equal("Bubbles", bubble.CurrentClip.name);
		Assert.Equal(new Vector3(4, 2, 0), bubbles.transform.position);
		EngineLoop.RunSeconds(0.3f);
		NoErrors();
		Assert.Equal("Neon On", sign.CurrentSprite.name);
		Assert.Equal(3, click.OneShots.Count);
	}

	[Fact]
	public void FadersPassTheCameraTheUnfaderLightsUpOnThePlayerSpritesTipBackAndLeavesAreKeptAtTheirCount () {
		Explore_Movement m = Rig.Player();
		GameObject fog = Obj("Fog", x: 3);
		Add<FaderFadeIn>(fog, f => { f.X_Offset = 2; f.FadeInSpeed = 5; });
		GameObject room = Obj("Dark Room", y: 1);
		Box(room, 2, trigger: true);
		tk2dSprite dark = Add<tk2dSprite>(Obj("Room Sprite"));
		dark.gameObject.SetActive(true);
		GameObject cover = Obj("Cover");
		cover.SetActive(true);
		// While the player stands inside the room's trigger, the unfader lightens the dark sprite,
		// with blue above 0.4 within ten frames, and switches the cover off.
		Add<UnfaderScript>(room, u => { u.TargetSprite = dark; u.FadeSpeed = 0.05f; u.Disables = new[] { cover }; });
		GameObject board = Obj("Falling Board");
		Add<SpriteFallBackScr>(board, f => { f.MaxSpeed = 10; f.SpeedAdder = 50; });
		GameObject leaf = Obj("Leaf", "ForestLeaves");
		EngineLoop.MakeAsset(leaf);
		GameObject forest = Obj("Leaves Spawner");
		// The spawner keeps exactly MaxItems 3 leaves, counted through the ForestLeaves tag and
		// placed between x -5 and 5. The count must still be 3 a second later.
		Add<SpawnerScript>(forest, s => { s.Prefab = leaf.transform; s.MaxItems = 3; s.MinXSpawn = -5; s.MaxXSpawn = 5; s.MinYSpawn = s.MaxYSpawn = 4; });
		foreach (GameObject go in new[] { fog, room, board, forest })
			go.SetActive(true);
		Run(10);
		Assert.True(cover.activeSelf == false && dark.color.b > 0.4f, dark.color.ToString());
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("ForestLeaves").Length);
		Assert.All(GameObject.FindGameObjectsWithTag("ForestLeaves"), l => Assert.InRange(l.transform.position.x, -5, 5));
		EngineLoop.RunSeconds(1);
		NoErrors();
		// A second later the fog has moved from x 3 to about -2.
		Assert.InRange(fog.transform.position.x, -2.11f, -2);
		Assert.False(board.activeSelf);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("ForestLeaves").Length);
	}
	[Fact]
	public void SeaAndShieldBobBackgroundsParallaxTheCameraSpritesShiftColourAndFlipForADialog () {
		GameObject cam = Obj("Main Camera");
		cam.SetActive(true);
		GameObject sea = Obj("Sea");
		Add<SeaMoverScr>(sea, m => { m.OffsetY = 1; m.Speed = 2; });
		GameObject shield = Obj("Floating Shield", y: 3);
		Add<ShieldFloatScript>(shield, f => { f.CenterDiff = 0.5f; f.MoveSpeed = 1; f.UP = true; });
		GameObject hills = Obj("Hills", y: 2);
		Add<BackGroundMovement>(hills, b => { b.Offsetter = 0.01f; b.MoveSpeed = 1; b.MoverY = BackGroundMovement.TypeOfMovementY.Back; b.CameraOffsetY = 4; b.ObjectOffsetY = 1; });
		GameObject sky = Obj("Sky");
		tk2dSprite tint = Add<tk2dSprite>(sky);
		Add<SpriteRandomColorChangerScr>(sky, c => { c.TargetColors = new[] { Color.red, Color.blue }; c.MinChangeTime = c.MaxChangeTime = 0.3f; });
		GameObject talk = Obj("Dialog");	// inactive: only its flag and dialog number are read
		DialogScript dialog = Add<DialogScript>(talk);
		// The dialog is disabled so that the flipper first sees it as not running.
		dialog.enabled = false;
		tk2dSprite npc = Add<tk2dSprite>(Obj("Npc"));
		Add<SpritesFlipperOnDialogScr>(Obj("Flipper"), f => { f.Dialogger = dialog; f.FlipDialog = 2; f.Spritters = new[] { npc }; }).gameObject.SetActive(true);
		foreach (GameObject go in new[] { sea, shield, hills, sky })
			go.SetActive(true);
		Assert.Contains(tint.color, new[] { Color.red, Color.blue });
		float seaLow = 0, seaHigh = 0, shieldLow = 3, shieldHigh = 3;
		bool red = false, blue = false;
		for (int f = 0; f < 100; f++) {
			// The camera slides right by 0.05 per frame and reaches x 4.95 on the last of the 100
			// frames.
			cam.transform.position = new Vector3(f * 0.05f, 2, -10);
			Run(1);
			seaLow = Mathf.Min(seaLow, sea.transform.position.y);
			seaHigh = Mathf.Max(seaHigh, sea.transform.position.y);
			shieldLow = Mathf.Min(shieldLow, shield.transform.position.y);
			shieldHigh = Mathf.Max(shieldHigh, shield.transform.position.y);
			// Every frame the sky colour is a blend of red and blue, with no green and with red
			// plus blue summing to 1.
			Assert.True(tint.color.g == 0 && Mathf.Abs(tint.color.r + tint.color.b - 1) < 0.001f, tint.color.ToString());
			red |= tint.color.r > 0.95f;
			blue |= tint.color.b > 0.95f;
		}
		// The sea bobs between about 0 and OffsetY 1. The shield swings CenterDiff 0.5 to either
		// side of its starting y of 3.
		Assert.True(seaLow < 0 && seaLow > -0.05f && seaHigh > 1 && seaHigh < 1.05f, seaLow + " " + seaHigh);
		Assert.True(shieldLow < 2.5f && shieldLow > 2.45f && shieldHigh > 3.5f && shieldHigh < 3.55f, shieldLow + " " + shieldHigh);
		Assert.True(red && blue);
		Assert.InRange(hills.transform.position.x, -2.05f, -1.9f);
		Assert.Equal(2.5f, hills.transform.position.y, 3);
		// The npc flips only while the dialog is enabled and showing FlipDialog 2; dialog 1, or a
		// disabled dialog, leaves it unflipped.
		dialog.CurrentDialog = 1;
		dialog.enabled = true;
		Run(1);
		Assert.False(npc.FlipX);
		dialog.CurrentDialog = 2;
		Run(1);
		Assert.True(npc.FlipX);
		dialog.enabled = false;
		Run(1);
		Assert.False(npc.FlipX);
	}
	[Fact]
	public void AHangingChainSwingsAwayFromThePlayerRunningInAndSwingsBackRattling () {
		Explore_Movement m = Rig.Player(x: -4);
		GameObject chain = Obj("Chain", x: 0, y: 1);
		Box(chain, trigger: true);
		Add<AudioSource>(chain);
		Add<Rigidbody>(chain, r => { r.useGravity = false; r.drag = 4; r.constraints = RigidbodyConstraints.FreezePositionZ; });
		Add<TriggerForceScript>(chain, t => { t.Normalizer = true; t.ForceDampener = 0.02f; t.ReturnForce = 3; t.ChainSound = new AudioClip { name = "Chain Rattle", samples = 44100 }; });
		chain.SetActive(true);
		Run(6);
		Input.SetKey(KeyCode.RightArrow, true);
		float most = 0;
		for (int f = 0; f < 200 && m.transform.position.x < 5; f++) {
			Run(1);
			// Only a rightward swing is tracked, since the player comes in from the left.
			most = Mathf.Max(most, chain.transform.position.x);
		}
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.True(most > 0.05f, "not pushed: " + most);
		// While the chain swings, its rattle plays on a loop.
		Assert.True(chain.audio.isPlaying && chain.audio.loop);
		Assert.Equal("Chain Rattle", chain.audio.clip.name);
		EngineLoop.RunSeconds(4);
		NoErrors();
		// After four seconds the chain must be back within 0.1 of its rest point on both axes.
		Assert.InRange(chain.transform.position.x, -0.1f, 0.1f);
		Assert.InRange(chain.transform.position.y, 0.9f, 1.1f);
	}

	[Fact]
	public void AFlickeringBulbGoesOutAndBackWithItsFilterFluidsBobAndASlideStartsAfterItsFreeze () {
		GameObject bulb = Obj("Bulb");
		Add<Light>(bulb).intensity = 2;
		AudioSource buzz = Add<AudioSource>(bulb);
		Light second = Add<Light>(Obj("Glow"));
		second.intensity = 1;
		GameObject filter = Obj("Filter");
		filter.SetActive(true);
		// The bulb stays on for 0.3 s and off for 0.2 s. The filter and the secondary light follow
		// it, and a buzz plays on the flicker.
		Add<TitilingLightScript>(bulb, t => { t.OnMinTime = t.OnMaxTime = 0.3f; t.OffMinTime = t.OffMaxTime = 0.2f; t.Filter = filter; t.SecondaryLight = second; t.FlickeringSounds = new[] { new AudioClip { name = "Buzz" } }; });
		GameObject tank = Obj("Tank", y: 5);
		tank.SetActive(true);
		GameObject fluid = Obj("Fluid");
		fluid.transform.parent = tank.transform;
		fluid.transform.localPosition = Vector3.zero;
		Add<SecondaryFluidScr>(fluid, f => { f.OffsetY = -0.2f; f.Speed = 0.5f; });
		GameObject slide = Obj("Slide");
		slide.transform.rotation = Quaternion.Euler(0, 0, 40);
		Add<Rigidbody>(slide).useGravity = false;
		SlideSalserissimoScr s = Rig.Fill(Add<SlideSalserissimoScr>(slide));
		s.Values[0].ParamValue = 0.5f;
		s.Values[2].ParamValue = 3;
		foreach (GameObject go in new[] { bulb, fluid, slide })
			go.SetActive(true);
		float low = 0, high = 0;
		for (int f = 0; f < 35; f++) {
			Run(1);
			low = Mathf.Min(low, fluid.transform.localPosition.y);
			high = Mathf.Max(high, fluid.transform.localPosition.y);
			// Frame 16 falls inside the bulb's off period and inside the slide's frozen phase,
			// where its velocity is zero.
			if (f == 16) {
				Assert.True(bulb.light.intensity == 0 && second.intensity == 0 && !filter.activeSelf);
				Assert.Equal(SlideSalserissimoScr.Staters.Frozen, s.CurrState);
				Assert.Equal(Vector3.zero, slide.rigidbody.velocity);
			}
		}
		Assert.True(bulb.light.intensity == 2 && second.intensity == 1 && filter.activeSelf);
		// By the end of the 35 frames the bulb is lit again and two buzzes have played.
		Assert.Equal(2, buzz.OneShots.Count);
		// The fluid's local y swings from about OffsetY -0.2 up to just above zero.
		Assert.True(low < -0.19f && low > -0.22f && high > 0.025f && high < 0.04f, low + " " + high);
		// Its world y stays at the tank's 5 plus the local y, so only the local position is
		// animated.
		Assert.Equal(5 + fluid.transform.localPosition.y, fluid.transform.position.y, 4);
		Assert.Equal(SlideSalserissimoScr.Staters.Sliding, s.CurrState);
		Assert.Equal(29, slide.transform.eulerAngles.z, 2);
		// While sliding, the velocity's x equals -3, from Values[2], times the cosine of the final
		// 29° tilt.
		Assert.Equal(-3 * Mathf.Cos(29 * Mathf.Deg2Rad), slide.rigidbody.velocity.x, 2);
	}
	[Fact]
	public void TheBlackFilterOfTheRoomThePlayerIsInFadesAwayAndTiledSpritesCycleFramesAndBreathe () {
		Explore_Movement m = Rig.Player();
		tk2dSprite[] filters = new tk2dSprite[2];
		for (int i = 0; i < 2; i++) {
			GameObject room = Obj("Room Filter " + i, x: i * 10, y: 1);
			filters[i] = Add<tk2dSprite>(room);
			// Each room filter has a trigger box of size 4 and an edge child whose colour must
			// follow the filter's colour.
			Box(room, 4, trigger: true);
			GameObject edge = Obj("Edge", x: i * 10 + 2, y: 1);
			edge.transform.parent = room.transform;
			Add<tk2dSprite>(edge);
			edge.SetActive(true);
			room.SetActive(true);
		}
		Add<BlackFiltersManagerScr>(Obj("Filters Manager"), f => {
			f.FiltersArray = new System.Collections.Generic.List<BlackFiltersBuilder> { new BlackFiltersBuilder { Filter = filters[0] }, new BlackFiltersBuilder { Filter = filters[1] } };
			f.FadeSpeed = 0.1f;
		}).gameObject.SetActive(true);
		GameObject water = Obj("Water");
		tk2dTiledSprite tiles = Add<tk2dTiledSprite>(water);
		// At 10 fps over 25 frames the sprite steps through frames 1, 2 and 3 and wraps back to 1.
		Add<TiledSpriteAnimator>(water, a => { a.FramesPerSec = 10; a.BaseSprtName = "Water"; a.FirstFrameNumber = 1; a.NumberOfFrames = 3; });
		// A linear curve with SizeOffset 0.5 over one second gives 1 + 0.5 × 0.5 = 1.25 at the
		// half-second mark.
		Add<TiledSpriteResizerScr>(water, r => { r.SizeOffset = 0.5f; r.ResizingTime = 1; r.ResizingCurve = AnimationCurve.Linear(0, 0, 1, 1); });
		water.SetActive(true);
		System.Collections.Generic.List<string> frames = new System.Collections.Generic.List<string>();
		for (int f = 0; f < 25; f++) {
			Run(1);
			if (tiles.CurrentSprite != null && (frames.Count == 0 || frames[frames.Count - 1] != tiles.CurrentSprite.name))
				frames.Add(tiles.CurrentSprite.name);
		}
		// The player stands in room 0, so that filter fades out while room 1's filter stays black.
		Assert.True(filters[0].color.a <= 0.001f && filters[1].color.a == 1);
		Assert.Equal(filters[0].color, filters[0].transform.Find("Edge").GetComponent<tk2dSprite>().color);
		Assert.Equal(new[] { "Water 1", "Water 2", "Water 3", "Water 1" }, frames.GetRange(0, 4));
		Assert.Equal(1.25f, tiles.scale.x, 1);
		// Once the player has left both rooms, filter 0 returns to full black within 15 frames.
		m.transform.position = new Vector3(-20, 1, 0);
		Run(15);
		Assert.Equal(1, filters[0].color.a, 3);
	}
	[Fact]
	public void ADancerLeavesATrailOfTintedCopiesThatAppearHoldAndFadeBackIntoThePool () {
		GameObject dancer = Obj("Dancer");
		dancer.transform.localScale = new Vector3(2, 2, 1);
		tk2dSprite look = Add<tk2dSprite>(dancer);
		look.SetSprite("Dance 1");
		look.FlipX = true;
		dancer.SetActive(true);
		GameObject fab = Obj("Trailer");
		Add<tk2dSprite>(fab);
		Add<SpritesTrailerFabScr>(fab, t => { t.AppearSpeed = t.DisappearSpeed = 0.25f; t.HoldTimer = 0.1f; });
		EngineLoop.MakeAsset(fab);
		GameObject trail = Obj("Trail");
		// Each copy takes the dancer's sprite, flip and scale, is tinted with the single trail
		// colour and appears partway through its fade.
		Add<SpritesTrailRenderScr>(trail, r => { r.TargetObjt = dancer; r.TrailColors = new[] { Color.green }; r.SpriteTrailerFab = fab.transform;
			r.TimePerTrailer = 0.1f; r.PerTrailerOffsetAdder = 0.1f; r.MaxOffsetZ = 0.3f; });
		trail.SetActive(true);
		Run(3);
		SpritesTrailerFabScr first = Object.FindObjectOfType<SpritesTrailerFabScr>();
		tk2dSprite copy = first.GetComponent<tk2dSprite>();
		Assert.Equal("Dance 1", copy.CurrentSprite.name);
		Assert.True(copy.FlipX);
		Assert.Equal(new Vector3(2, 2, 1), first.transform.localScale);
		Assert.True(copy.color.g == 1 && copy.color.r == 0 && copy.color.a > 0 && copy.color.a < 1, copy.color.ToString());
		System.Collections.Generic.HashSet<SpritesTrailerFabScr> made = new System.Collections.Generic.HashSet<SpritesTrailerFabScr>();
		for (int f = 0; f < 50; f++) {	// ten copies in a second, from a pool of a few
			Run(1);
			foreach (SpritesTrailerFabScr t in Object.FindObjectsOfType<SpritesTrailerFabScr>()) {
				// The z offset grows by 0.1 per copy up to MaxOffsetZ 0.3, and the range leaves
				// some margin.
				Assert.InRange(t.transform.position.z, -0.01f, 0.45f);
				made.Add(t);
			}
		}
		// Only 2 to 4 distinct instances across about ten copies shows that faded copies return to
		// the pool and are reused.
		Assert.InRange(made.Count, 2, 4);
	}

	[Fact]
	public void ABeatSwapsElizabethsSpriteEmotionIconsPulseAndARendererGetsItsQueue () {
		GameObject box = Obj("BeatBox", "BeatBox");
		SpectrumDetektor beat = Add<SpectrumDetektor>(box);
		box.SetActive(true);
		GameObject liz = Obj("Elizabeth");
		tk2dSprite face = Add<tk2dSprite>(liz);
		face.SetSprite("Calm");
		Add<ElizabethBeatHelpScr>(liz, e => { e.NonBeatSprite = "Calm"; e.BeatSprite = "Bop"; });
		GameObject icon = Obj("Emotion");
		tk2dSprite heart = Add<tk2dSprite>(icon);
		Add<EmotionSpritsAnims>(icon, a => { a.Offsetter = 0.2f; a.Speed = 0.05f; });
		GameObject glass = Obj("Glass");
		Renderer lens = Add<MeshRenderer>(glass, r => r.sharedMaterial = new Material(Shader.Find("Diffuse")));
		Add<SetRenderQueue>(glass);
		foreach (GameObject go in new[] { liz, icon, glass })
			go.SetActive(true);
		// SetRenderQueue applies queue 3000 when the object is enabled.
		Assert.Equal(3000, lens.sharedMaterial.renderQueue);
		float least = 1, most = 1;
		for (int f = 0; f < 30; f++) {
			// The beat flag is on only for frames 10 to 19, and the face must show "Bop" on
			// exactly those frames.
			beat.Beated = f >= 10 && f < 20;
			Run(1);
			Assert.Equal(beat.Beated ? "Bop" : "Calm", face.CurrentSprite.name);
			least = Mathf.Min(least, heart.scale.x);
			most = Mathf.Max(most, heart.scale.x);
		}
		// The icon's scale pulses by about Offsetter 0.2 around 1.
		Assert.True(least < 0.85f && least > 0.7f && most > 1.15f && most < 1.3f, least + " " + most);
	}

	[Fact]
	public void ABossFireFollowsItsSpritesOffsetsOnTheSideItFacesLightsOnFirstMatchAndDiesOutWithTheBoss () {
		Rig.Player(x: -5);
		GameObject boss = Obj("Dragon", x: 2, y: 1);
		tk2dSprite sprite = Add<tk2dSprite>(boss);
		sprite.SetSprite("Dragon Idle");
		Add<tk2dSpriteAnimator>(boss);
		BossHealthPointsScript life = Rig.Fill(Add<BossHealthPointsScript>(boss, b => { b.Boss = BossHealthPointsScript.TypesOfBosses.ZombieKnight; b.MaxHp = 10; }));
		GameObject fire = Obj("Fire");
		fire.transform.parent = boss.transform;
		fire.transform.localPosition = Vector3.zero;
		Add<ParticleSystem>(fire);
		LightBackPositionerScript backer = Add<LightBackPositionerScript>(fire, l => { l.LightObject = new GameObject("Back Glow"); l.enabled = false; });
		LightStarterScript[] lamps = new LightStarterScript[2];
		for (int i = 0; i < 2; i++) {
			GameObject lamp = Obj("Lamp " + i);
			Add<Light>(lamp).intensity = 2;
			lamps[i] = Add<LightStarterScript>(lamp, l => l.RiseIntent = 0.5f);
			lamp.SetActive(true);
		}
		// The fire moves only when the current sprite name matches an OffsetsX entry. "Dragon
		// Idle" matches none, so the fire stays at local zero and the lamps stay off.
		ObjectLightOnSpritte tracker = Add<ObjectLightOnSpritte>(boss, o => {
			o.Tracker = fire; o.FrontLight = lamps[0].gameObject; o.BackLight = lamps[1].gameObject; o.OffsetZ = 0.3f;
			o.TrackingMode = ObjectLightOnSpritte.Modes.FrontOnNormal;
			o.OffsetsX = new List<FloatsBuilder> { new FloatsBuilder { ParamName = "Dragon Breath", ParamValue = 1.5f } };
			o.OffsetsY = new List<FloatsBuilder> { new FloatsBuilder { ParamValue = 0.5f } };
		});
		fire.SetActive(true);
		boss.SetActive(true);
		Run(3);
		Assert.Equal(Vector3.zero, fire.transform.localPosition);
		Assert.False(backer.enabled || lamps[0].Litting);
		sprite.SetSprite("Dragon Breath");
		Run(6);
		// The boss at (2, 1) plus offsets of (1.5, 0.5) and OffsetZ in front gives (3.5, 1.5,
		// -0.3). The first match also enables the back positioner and lights both lamps.
		Assert.Equal(new Vector3(3.5f, 1.5f, -0.3f), fire.transform.position);
		Assert.True(backer.enabled && lamps[0].Litting && lamps[1].Litting);
		Assert.Equal(2, lamps[1].LightBulb.intensity, 3);
		sprite.FlipX = true;
		Run(1);
		// A flipped sprite moves the fire behind, to z +0.3.
		Assert.Equal(0.3f, fire.transform.position.z, 3);
		// At zero hp the tracker disables itself, both lamps start dimming and the fire's
		// particles stop.
		life.CurrentHp = 0;
		Run(6);
		Assert.False(tracker.enabled);
		Assert.True(lamps[0].Killing && lamps[1].Killing);
		Assert.True(lamps[0].LightBulb.intensity < 2);
		Assert.False(fire.particleSystem.isPlaying);
	}

	[Fact]
	public void MitsCubesSpawnAroundTheArenaUpToTheirMaxThenFloatAwayBackIntoThePoolAndAClickedTestObjectFreesThePlayer () {
		Explore_Movement m = Rig.Player();
		GameObject cube = Obj("Mit Cube", "Counting 1");
		Add<RandomitCubeScr>(cube, c => {
			// Fixed 0.2 s phases keep cube lifetimes short, so the pool cycles within the 100
			// frames.
			c.MinTransTime = c.MaxTransTime = c.MinFloatTime = c.MaxFloatTime = 0.2f;
			c.MinTransDist = c.MaxTransDist = 1;
			c.MinTransSize = c.MaxTransSize = 1;
			c.FloatCurve = AnimationCurve.Linear(0, 0, 1, 1);
			c.FloatOffset = 0.5f;
		});
		EngineLoop.MakeAsset(cube);
		GameObject arena = Obj("Arena");
		Add<RandomMitsCubeSpawner>(arena, s => {
			s.MitCube = cube.transform; s.ArenaPlat = Box(arena, 10);
			s.CloseOffset = 2; s.FarOffset = 4; s.SmallOffsetY = 1; s.BigOffsetY = 3; s.MaxCubes = 3; s.WaitTime = 0.1f;
		});
		arena.SetActive(true);
		HashSet<RandomitCubeScr> seen = new HashSet<RandomitCubeScr>();
		for (int f = 0; f < 100; f++) {
			EngineLoop.RunFrame();
			List<RandomitCubeScr> live = EngineLoop.Active<RandomitCubeScr>().ToList();
			// No more than MaxCubes 3 are ever alive at once.
			Assert.InRange(live.Count, 0, 3);
			foreach (RandomitCubeScr c in live) {
				seen.Add(c);
				Vector3 p = c.transform.position;
				// Every live cube stays out of the arena's middle, at least 6 from the origin on x
				// or z, and no higher than 4.5.
				Assert.True(Mathf.Abs(p.x) >= 6 || Mathf.Abs(p.z) >= 6, p.ToString());
				Assert.InRange(p.y, 0, 4.5f);
			}
		}
		NoErrors();
		Assert.Equal(3, EngineLoop.Active<RandomitCubeScr>().Count());
		// Seeing only 3 or 4 distinct instances across 100 frames shows that floated-away cubes
		// are reused from the pool.
		Assert.InRange(seen.Count, 3, 4);
		Assert.Contains(seen, c => c.CurrState == RandomitCubeScr.Staters.Floating && c.transform.localScale == Vector3.one);
		// The player is put in another state first, so that the test object's effect can be seen.
		m.Over_State = Explore_Movement.Player_States.Other;
		GameObject test = Obj("Test Destroy");
		Add<Test_Destroy>(test).Vuelve = m;
		test.SetActive(true);
		// OnMouseDown puts the player back to Exploring at once. The object then destroys itself
		// about a second later: it is still there at 0.96 s and gone by 1.02 s.
		EngineLoop.CallMessage(test.GetComponent<Test_Destroy>(), "OnMouseDown", null);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		EngineLoop.RunSeconds(0.96f);
		Assert.True(test != null);
		EngineLoop.RunSeconds(0.06f);
		NoErrors();
		// Unity's overloaded equality makes a destroyed object compare equal to null.
		Assert.True(test == null);
	}
}
