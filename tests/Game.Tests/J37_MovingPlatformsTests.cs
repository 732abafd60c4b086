/*
 * Checks moving platforms and the scripts that drive them. A floor switch saves a pref, starts its
 * platforms and shows them with the camera. Randomizers set a platform's starting position, a
 * ghost platform drops the player, and a volcano platform switches its colliders and floats back
 * up. Each helper wires its fields before calling SetActive(true). The tests then move the player
 * by setting his position and wait frame by frame for state changes.
 */
using System;
using UnityEngine;
using Xunit;

public class J37_MovingPlatformsTests : SceneTest {
	static MovingPlatformScript Platform (float x, float y, Action<MovingPlatformScript> wire, Type randomizer = null) {
		GameObject p = Obj("Moving Platform", x: x, y: y);
		Box(p).size = new Vector3(2, 0.2f, 1);
		MovingPlatformScript s = Add(p, wire);
		// The randomizer's public Use field is set to true by reflection on the component just
		// added, before the object is activated.
		if (randomizer != null)
			randomizer.GetField("Use").SetValue(p.AddComponent(randomizer), true);
		p.SetActive(true);
		return s;
	}

	[Fact]
	public void LandingOnTheSwitchSavesItsPrefStartsThePlatformsAndShowsThemWithTheCamera () {
		Explore_Movement m = Rig.Player();
		// Bounded from -8 to -4 at speed 2, starting in the middle at -6.
		MovingPlatformScript plat = Platform(-6, 4, p => { p.MinX = -8; p.MaxX = -4; p.MoveRight = true; p.Speed = 2; });
		GameObject view = Obj("Platforms View", x: -6, y: 4);
		view.SetActive(true);
		GameObject sw = Obj("Platforms Switch", x: 4, y: 0.2f);
		// Two boxes on the switch. Pressing it swaps which one is enabled, as the test checks
		// afterwards.
		BoxCollider big = Box(sw), small = Box(sw);
		big.size = new Vector3(1, 0.4f, 1);
		small.size = new Vector3(1, 0.2f, 1);
		Add<tk2dSprite>(sw);
		MovingPlatformsSwitchScr scr = Add<MovingPlatformsSwitchScr>(sw, s => {
			Rig.Fill(s);
			s.UsePref = "Plats Switch 1";
			s.UnUsedSprite = "Switch Up";
			s.UsedSprite = "Switch Down";
			s.BigColl = big;
			s.SmallColl = small;
			s.Platforms = new[] { plat };
			s.MovesCamera = true;
			// OtherObjt is the object the camera is sent to follow; it sits at the platform's
			// position.
			s.OtherObjt = view;
			s.Values[5].ParamValue = 6;		// camera size at the platforms
			s.Values[7].ParamValue = 0.5f;	// arrival margin
			s.Values[8].ParamValue = 1;		// hold time
		});
		sw.SetActive(true);
		// Before the press: unused sprite, platform stopped and small collider off. Twenty more
		// frames still leave the platform at -6.
		Run(3);
		Assert.Equal("Switch Up", sw.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(plat.Active);
		Assert.False(small.enabled);
		Run(20);
		Assert.Equal(-6, plat.transform.position.x);

		m.transform.position = new Vector3(4, 2.5f, 0);
		// The landing is detected through the pref the switch saves.
		Assert.True(EngineLoop.RunUntil(() => PlayerPrefs.GetInt("Plats Switch 1") == 1, 100));
		NoErrors();
		Assert.True(plat.Active);
		Assert.Equal("Switch Down", sw.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.True(small.enabled && !big.enabled);
		Character_Follow cam = Camera.main.GetComponent<Character_Follow>();
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, cam.CurrentStates);
		Assert.Same(view, cam.OtherToFollow);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		// The camera goes to the view and holds there, within 0.7 of its x of -6, then returns to
		// the player.
		Assert.True(EngineLoop.RunUntil(() => scr.CurrShowState == MovingPlatformsSwitchScr.ShowStates.HoldingAtOther, 200));
		Assert.InRange(cam.transform.position.x, -6.7f, -5.3f);
		Assert.True(EngineLoop.RunUntil(() => scr.CurrShowState == MovingPlatformsSwitchScr.ShowStates.Done, 100));
		NoErrors();
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cam.CurrentStates);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		// The platform has moved away from -6 by the time the show ends.
		Assert.NotEqual(-6, plat.transform.position.x);
	}

	[Fact]
	public void ASavedSwitchStartsPressedWithItsPlatformsRunning () {
		// With the pref at 1 before start, the switch comes up already used without any landing.
		PlayerPrefs.SetInt("Plats Switch 1", 1);
		Rig.Player();
		MovingPlatformScript plat = Platform(-6, 4, p => p.MoveRight = true);
		GameObject sw = Obj("Platforms Switch", x: 4, y: 0.2f);
		Add<tk2dSprite>(sw);
		// UnUsedSprite is left unset; only the used sprite is checked here.
		Add<MovingPlatformsSwitchScr>(sw, s => { Rig.Fill(s); s.UsePref = "Plats Switch 1"; s.UsedSprite = "Switch Down"; s.BigColl = Box(sw); s.SmallColl = Box(sw); s.Platforms = new[] { plat }; });
		sw.SetActive(true);
		Run(2);
		Assert.True(plat.Active);
		Assert.Equal("Switch Down", sw.GetComponent<tk2dSprite>().CurrentSprite.name);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void ARandomizedPlatformStartsSomewhereInItsBoundsAndMovesBetweenThem (bool vertical) {
		Rig.Player();
		// Both axes are bounded from 8 to 12 around a start at 10, the platform is active from the
		// start, and the randomizer matches the tested axis.
		MovingPlatformScript p = Platform(10, 10, s => { s.MinX = s.MinY = 8; s.MaxX = s.MaxY = 12; s.Speed = 2; s.Active = true; },
			vertical ? typeof(VerticalPlatRandomizer) : typeof(HorizontalPlatRandomizer));
		Func<float> pos = () => vertical ? p.transform.position.y : p.transform.position.x;
		float start = pos();
		// As soon as it is activated, the platform is placed within the bounds on the tested axis
		// and keeps 10 on the other.
		Assert.InRange(start, 8, 12);
		Assert.Equal(10, vertical ? p.transform.position.x : p.transform.position.y);
		// Exactly one of the two directions along the tested axis is set.
		Assert.True(vertical ? p.MoveUp != p.MoveDown : p.MoveLeft != p.MoveRight);
		Run(1);
		// One frame later, both randomizer components have been removed.
		Assert.Null(p.GetComponent<HorizontalPlatRandomizer>());
		Assert.Null(p.GetComponent<VerticalPlatRandomizer>());
		float min = start, max = start;
		// Over 300 frames at speed 2 the platform should reach both ends, with a small tolerance
		// for overshoot.
		for (int f = 0; f < 300; f++) {
			Run(1);
			min = Mathf.Min(min, pos());
			max = Mathf.Max(max, pos());
		}
		Assert.InRange(min, 7.9f, 8.05f);
		Assert.InRange(max, 11.95f, 12.1f);
	}

	[Fact]
	public void TheGhostPlatformTurnsOrangeUnderThePlayerThenFadesDropsHimAndCalmsDown () {
		Explore_Movement m = Rig.Player();
		GameObject g = Obj("Ghost Platform", y: 2.5f);
		BoxCollider box = Box(g);
		box.size = new Vector3(4, 0.2f, 1);
		Add<tk2dSprite>(g);
		Add<tk2dSpriteAnimator>(g);
		Add<AudioSource>(g);
		PlatformScript plat = Add<PlatformScript>(g);
		Color orange = new Color(1, 0.5f, 0);
		PlatformGeistScript ghost = Add<PlatformGeistScript>(g, s => {
			Rig.Fill(s);
			s.Anims = new[] { "Geist Calm", "Geist Angry" };
			// The platform waits 0.3 before turning angry, stays angry 0.3, then waits 0.6 to
			// calm. Its opacity is 0.25 while it is gone.
			s.WaitToAngry = s.AngryTime = 0.3f;
			s.WaitToCalm = 0.6f;
			s.OpacityAtDisp = 0.25f;
			s.BlueColor = Color.blue;
			s.OrangeColor = orange;
		});
		g.SetActive(true);
		Run(3);
		Assert.Equal(Color.blue, ghost.FrontLight.color);
		// Dropped from y 4 onto the box at 2.5.
		m.transform.position = new Vector3(0, 4, 0);
		Assert.True(EngineLoop.RunUntil(() => plat.PlayerOnThis, 100));
		Assert.True(EngineLoop.RunUntil(() => ghost.BackLight.color == orange, 30));
		// He is still standing on it when the back light turns orange.
		Assert.True(m.transform.position.y > 2.5f);
		// After the angry time the box is disabled, the sprite is faded to 0.25 and PlatformScript
		// is switched off, so the player falls to the floor.
		Assert.True(EngineLoop.RunUntil(() => !box.enabled, 30));
		NoErrors();
		Assert.Equal(0.25f, g.GetComponent<tk2dSprite>().color.a);
		Assert.False(plat.enabled);
		Assert.True(EngineLoop.RunUntil(() => m.transform.position.y < 1.1f, 60));
		// Calming restores full opacity, then re-enables the platform with the front light blue at
		// intensity 1.
		Assert.True(EngineLoop.RunUntil(() => g.GetComponent<tk2dSprite>().color.a == 1, 60));
		Run(2);
		Assert.True(plat.enabled && !plat.PlayerOnThis);
		Assert.Equal(Color.blue, ghost.FrontLight.color);
		Assert.Equal(1, ghost.FrontLight.intensity);
	}

	// a volcano platform at y 3 floating 1 above its lowest point, its platform and dropped colliders
	static VolcanoPlatScr VolcanoPlat (float x, VolcanoPlatScr.States state) {
		GameObject g = Obj("Volcano Platform", "Floor", x, 3);
		BoxCollider plat = Box(g), dropped = Box(g);
		plat.size = new Vector3(4, 0.2f, 1);
		Add<Rigidbody>(g).useGravity = false;
		VolcanoPlatScr v = Add<VolcanoPlatScr>(g, s => { s.PlatfColl = plat; s.DroppedColl = dropped; s.CurrState = state; });
		// The three non-public fields are set by reflection: PlayerOnForce to 2 and the other two
		// to 1.
		foreach (string f in new[] { "HeighOffset", "IdleForce", "PlayerOnForce" })
			typeof(VolcanoPlatScr).GetField(f, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(v, f == "PlayerOnForce" ? 2f : 1f);
		g.SetActive(true);
		return v;
	}

	// The player's weight sinking it needs Unity's response between two moving bodies, which the stand-in lacks:
	// the test pushes it down itself and sees it float back.
	[Fact]
	public void TheVolcanoPlatformIsSolidOnlyFromAboveAndFloatsBackUpWhenPushedDown () {
		Explore_Movement m = Rig.Player();
		VolcanoPlatScr v = VolcanoPlat(0, VolcanoPlatScr.States.Floating);
		Run(3);
		Assert.Equal(0.065f, v.PlatformOffset);
		Assert.False(v.PlatfColl.enabled);	// the player on the ground below
		Assert.False(v.DroppedColl.enabled);
		// Starting from y 5 the player is above the platform, so its collider turns on while he is
		// airborne.
		m.transform.position = new Vector3(0, 5, 0);
		Assert.True(EngineLoop.RunUntil(() => m.Exp_State == Explore_Movement.Exploring_States.Airborne && v.PlatfColl.enabled, 20));
		Assert.True(EngineLoop.RunUntil(() => v.PlayerOnThis, 100));
		// Moving him to the ground at x -8 turns the collider off again and leaves the platform at
		// 3.
		m.transform.position = new Vector3(-8, 1, 0);
		Run(5);
		Assert.False(v.PlayerOnThis);
		Assert.False(v.PlatfColl.enabled);
		Assert.Equal(3, v.transform.position.y);
		// Pushes the platform 0.7 below its resting height.
		v.transform.position += Vector3.down * 0.7f;
		Run(2);
		// Lerp(2, 0, 0.3) works out to 1.4, the upward speed expected two frames after the push,
		// compared to two decimal places.
		Assert.Equal(Mathf.Lerp(2, 0, 0.3f), v.rigidbody.velocity.y, 2);	// the force set in the last Update
		Run(100);
		NoErrors();
		Assert.InRange(v.transform.position.y, 2.95f, 3);	// slower the closer it gets
	}

	[Fact]
	public void ADroppedVolcanoPlatformFallsWithItsCollidersOff () {
		// The player is at x -8, away from the platform at 0.
		Rig.Player(x: -8);
		VolcanoPlatScr v = VolcanoPlat(0, VolcanoPlatScr.States.Dropped);
		Run(20);
		NoErrors();
		// A Dropped platform keeps both colliders off, turns gravity on and falls below its start
		// of 3.
		Assert.False(v.PlatfColl.enabled || v.DroppedColl.enabled);
		Assert.True(v.rigidbody.useGravity);
		Assert.True(v.transform.position.y < 3);
	}
}
