/*
 * Exercises the exploration scripts frame by frame: each test builds a player with Rig.Player and
 * scene objects with Obj, Box and Add, feeds keys, touches and mouse messages through the Input
 * and EngineLoop stubs, runs frames with Run or Press, then asserts on the player's state,
 * position, prefs and colliders. Every frame is Time.FrameStep, 0.02 s, so Run(10) moves scaled
 * time on by 0.2 s. A key set with Input.SetKey stays held across frames until it is set false,
 * which is how jumps are held. RunUntil takes a frame limit and the tests assert that it returned
 * true.
 */
using System;
using UnityEngine;
using Xunit;
using States = Explore_Movement.Player_States;
using Exp = Explore_Movement.Exploring_States;

public class J01_ExplorationTests : SceneTest {
	[Fact]
	public void ArrowsRunAndSpaceJumpsOffTheFloorAndLandsAgain () {
		Explore_Movement m = Rig.Player();
		Run(5);
		Assert.Equal(Exp.Grounded, m.Exp_State);
		// Twenty frames of right arrow, 0.4 s, must carry the player past x 1 and set his right
		// flag.
		Press(KeyCode.RightArrow, 20);
		NoErrors();
		Assert.True(m.transform.position.x > 1 && m.right);
		float floor = m.transform.position.y;
		// Space held for ten frames, 0.2 s, must lift him more than 1 above the floor height he
		// stood at.
		Input.SetKey(KeyCode.Space, true);
		Run(10);
		Assert.Equal(Exp.Airborne, m.Exp_State);
		Assert.True(m.transform.position.y > floor + 1);
		Input.SetKey(KeyCode.Space, false);
		// The landing must come within the 100-frame limit, 2 s; the five frames after it let him
		// settle before his height is compared with the old floor to one decimal.
		Assert.True(EngineLoop.RunUntil(() => m.Exp_State == Exp.Grounded, 100));
		Run(5);
		Assert.Equal(floor, m.transform.position.y, 1);
	}

	[Fact]
	public void HeldSpaceKeepsTheJumpGoingWhileTheGroundRayStillReachesTheFloor () {
		Explore_Movement m = Rig.Player();
		m.GroundDiff = 1.2f;	// a little past the feet
		Run(5);
		Assert.Equal(Exp.Grounded, m.Exp_State);
		float floor = m.transform.position.y;
		Input.SetKey(KeyCode.Space, true);
		Run(10);
		Assert.Equal(Exp.Airborne, m.Exp_State);
		Assert.True(m.transform.position.y > floor + 1);
		Input.SetKey(KeyCode.Space, false);
		Assert.True(EngineLoop.RunUntil(() => m.Exp_State == Exp.Grounded, 100));
	}

	[Theory]
	[InlineData(typeof(PlayerOnIceTrigger))]
	[InlineData(typeof(RampTriggerScript))]
	public void IceAndRampZonesMarkThePlayerWhileInside (Type zone) {
		Explore_Movement m = Rig.Player();
		GameObject z = Obj("Zone", y: 1);
		Box(z, 2, trigger: true);
		z.AddComponent(zone);
		z.SetActive(true);
		// Picks the flag that matches the zone type under test, so both theory cases share one
		// body.
		Func<bool> marked = () => zone == typeof(PlayerOnIceTrigger) ? m.OnIce : m.OnRamp;
		Run(2);
		// The zone sits at y 1 on the player's start, so two frames are enough to mark him; forty
		// frames running right must take him out and clear the mark.
		Assert.True(marked());
		Press(KeyCode.RightArrow, 40);
		NoErrors();
		Assert.False(marked());
	}

	[Fact]
	public void UpOnAVineClimbsItOnTheSideThePlayerIsOn () {
		Explore_Movement m = Rig.Player();
		GameObject v = Obj("Vine", x: 2, y: 3);
		Box(v, trigger: true).size = new Vector3(2, 6, 1);
		Rig.Fill(v.AddComponent<VineToClimbScript>()).Values[0].ParamValue = 0.3f;
		v.SetActive(true);
		Press(KeyCode.RightArrow, 15);
		Input.SetKey(KeyCode.UpArrow, true);
		Run(20);
		Assert.Equal(States.Climbing, m.Over_State);
		Assert.Equal(Explore_Movement.ClimbingSides.Left, m.ClimbSide);
		// 1.7 is the vine's x of 2 less 0.3, the value set as its first parameter; coming from the
		// left, he must hold its left side.
		Assert.Equal(1.7f, m.transform.position.x, 3);
		Assert.True(m.transform.position.y > 1.3f);
	}

	[Fact]
	public void JumpingUpThroughAOneWayPlatformTurnsItsColliderOffLandsOnItAndDownSpaceDropsThrough () {
		Explore_Movement m = Rig.Player();
		GameObject p = Obj("Platform", "Platform", y: 2.5f);
		BoxCollider box = Box(p);
		box.size = new Vector3(4, 0.2f, 1);
		p.AddComponent<PlatformScript>();
		p.SetActive(true);
		Run(3);
		// While the player stands below it, the platform's collider is already off, so the jump
		// can pass up through it.
		Assert.False(box.enabled);
		Input.SetKey(KeyCode.Space, true);
		Run(3);
		Assert.True(m.transform.position.y < 2.5f && !box.enabled);
		Run(30);
		Input.SetKey(KeyCode.Space, false);
		Assert.True(EngineLoop.RunUntil(() => m.Exp_State == Exp.Grounded, 100));
		NoErrors();
		Assert.True(box.enabled && m.OnPlatform);
		// 3.6 is the platform's y of 2.5 plus half its 0.2 height, giving a top of 2.6, plus the 1
		// that the player's position stands above any surface, as the disabler test's landing at 1
		// shows.
		Assert.Equal(3.6f, m.transform.position.y, 1);
		// Down held with a Space press must switch the collider off at once, and he must fall back
		// below 1.1, near his floor height of 1.
		Input.SetKey(KeyCode.DownArrow, true);
		Press(KeyCode.Space);
		Assert.False(box.enabled);
		Assert.True(EngineLoop.RunUntil(() => m.transform.position.y < 1.1f, 100));
		NoErrors();
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 0)]
	public void ActivateAllWritesEveryCombatAbilityPrefAtStartOrClearsThemAllOnceBurstIsOn (int burst, int written) {
		// With CanUseBurst 0 beforehand, every CanUse pref must become 1 and the sword and burst
		// flags turn on; with it 1, every pref is written 0 and the flags stay off. Either way
		// ActivateAll must be off after one frame.
		PlayerPrefs.SetInt("CanUseBurst", burst);
		Explore_Movement m = Rig.Player();
		m.ActivateAll = true;
		Run(1);
		foreach (string skill in new[] { "Sword", "Jump", "Duck", "Talk", "Potion", "Bribe", "Sling", "Shield", "Hammer", "Burst" })
			Assert.Equal(written, PlayerPrefs.GetInt("CanUse" + skill));
		Assert.Equal(written == 1, m.CanSwordUse && m.CanBurstUse);
		Assert.False(m.ActivateAll);
	}

	[Theory]
	[InlineData(KeyCode.Escape)]
	[InlineData(KeyCode.I)]
	public void PauseAndInventoryKeysPauseThePlayerAndGiveItBack (KeyCode key) {
		Explore_Movement m = Rig.Player();
		Run(3);
		Press(key);
		NoErrors();
		Assert.Equal(States.Paused, m.Over_State);
		Assert.Equal(key == KeyCode.Escape, m.GetComponent<PauseMenuScript>().enabled);
		Assert.Equal(key == KeyCode.I, m.GetComponent<PlayerInventory>().DisplayInventory);
		// While paused, ten frames of right arrow must leave the player at x 0.
		Press(KeyCode.RightArrow, 10);
		Assert.Equal(0, m.transform.position.x, 3);
		Press(key);
		NoErrors();
		Assert.Equal(States.Exploring, m.Over_State);
		Assert.False(m.GetComponent<PauseMenuScript>().enabled || m.GetComponent<PlayerInventory>().DisplayInventory);
	}

	// a "Gamestarter" in the scene makes the player start with full health; it switches off after 0.2 s
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void AGameStarterRefillsThePlayersHealthAtStartThenSwitchesOff (bool present) {
		GameStarterScript starter = present ? Add<GameStarterScript>(Rig.Wired("Gamestarter", "Untagged")) : null;
		Explore_Movement m = Rig.Player();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		life.CurrentHealth = 10;
		Run(1);
		Assert.Equal(present ? life.MaxHealth : 10, life.CurrentHealth);
		if (present) {
			Assert.True(starter.Starter);
			// One frame plus these ten is 11 × 0.02 = 0.22 s, just past the 0.2 s after which the
			// starter switches off.
			Run(10);
			Assert.False(starter.Starter);
		}
	}

	[Theory]
	[InlineData(-1, "RightDuster")]
	[InlineData(0, "RightDuster")]
	[InlineData(1, "RightSnower")]
	[InlineData(2, "RightSander")]
	public void RunningLeftKicksUpTheDustOfTheFloorsSoil (int soil, string dust) {
		Rig.Player();
		// Soil −1 adds no FloorTypeScr at all, and the theory expects the same dust as soil 0.
		if (soil >= 0)
			GameObject.Find("Floor").AddComponent<FloorTypeScr>().SoilType = (FloorTypeScr.SoilTypes)soil;
		Press(KeyCode.LeftArrow, 20);
		NoErrors();
		// Exactly one of the three dust clones must exist; the other two must not have been
		// spawned.
		foreach (string d in new[] { "RightDuster", "RightSnower", "RightSander" })
			Assert.Equal(d == dust, GameObject.Find(d + "(Clone)") != null);
	}

	// ColliderCorrecterScript finds the player by the name NameChanger gives him and turns the NPC's colliders to his side
	[Fact]
	public void AnNpcsCollidersTurnToTheSideOfThePlayerRenamedAsTheMainCharacter () {
		Explore_Movement m = Rig.Player();
		// The player starts under another name, so the rename to "Main Character(Clone)" shows
		// that NameChanger ran.
		m.name = "Momo";
		m.gameObject.AddComponent<NameChanger>();
		GameObject npc = Obj("Npc", x: 3, y: 8);
		CapsuleCollider caps = npc.AddComponent<CapsuleCollider>();
		BoxCollider box = Box(npc);
		Add<ColliderCorrecterScript>(npc, c => {
			c.Collider1Left = new Vector3(-1, 0, 0);
			c.Collider2Left = new Vector3(-2, 0, 0);
			c.Collider1Right = new Vector3(1, 0, 0);
			c.Collider2Right = new Vector3(2, 0, 0);
		});
		npc.SetActive(true);
		Run(2);
		Assert.Equal("Main Character(Clone)", m.name);
		// The player at x 0 is left of the NPC at x 3, so the Left centres apply: −1 for the
		// capsule and −2 for the box.
		Assert.Equal(new Vector3(-1, 0, 0), caps.center);
		Assert.Equal(new Vector3(-2, 0, 0), box.center);
		Press(KeyCode.RightArrow, 40);
		NoErrors();
		// Once past x 3 he is on the NPC's right, and the Right centres must replace them.
		Assert.True(m.transform.position.x > 3);
		Assert.Equal(new Vector3(1, 0, 0), caps.center);
		Assert.Equal(new Vector3(2, 0, 0), box.center);
	}

	[Fact]
	public void FlippingASpriteMirrorsItsCollidersAndZKeeperHoldsItsDepth () {
		GameObject go = Obj("Enemy", y: 5);
		go.transform.position = new Vector3(0, 5, 2);
		tk2dSprite sprite = Add<tk2dSprite>(go);
		CapsuleCollider caps = go.AddComponent<CapsuleCollider>();
		BoxCollider box = Box(go);
		Add<ColliderFlipCorrecter>(go, f => {
			f.NormalOffsetX = 0.5f;
			f.NormalOffsetY = 1;
			f.CapsColl = caps;
			f.BoxColl = box;
		});
		Add<ZKeeperScript>(go);
		Add<Rigidbody>(go, b => b.velocity = new Vector3(1, 0, 3)).useGravity = false;
		go.SetActive(true);
		Run(2);
		// Unflipped, both colliders take the normal offsets (0.5, 1); flipping must negate only
		// the x.
		Assert.Equal(new Vector3(0.5f, 1, 0), caps.center);
		Assert.Equal(caps.center, box.center);
		sprite.FlipX = true;
		Run(10);
		Assert.Equal(new Vector3(-0.5f, 1, 0), caps.center);
		Assert.Equal(caps.center, box.center);
		// Twelve frames, 0.24 s, at velocity x 1 move it about 0.24. The z velocity of 3 would add
		// 0.72 in that time, but ZKeeperScript must hold z at 2.
		Assert.True(go.transform.position.x > 0.1f);
		Assert.Equal(2, go.transform.position.z);
	}

	/// <summary>
	/// Builds a one-way platform: a 4 × 0.2 box at height y, tagged Platform, carrying script T,
	/// and active at once.
	/// </summary>
	static BoxCollider Platform<T> (float y) where T : MonoBehaviour {
		GameObject p = Obj("Platform", "Platform", y: y);
		BoxCollider box = Box(p);
		box.size = new Vector3(4, 0.2f, 1);
		p.AddComponent<T>();
		p.SetActive(true);
		return box;
	}

	[Fact]
	public void APlatformsScriptPlatformLetsThePlayerJumpUpThroughAndHoldsHimOnTop () {
		Explore_Movement m = Rig.Player();
		BoxCollider box = Platform<PlatformsScript>(2.5f);
		Run(3);
		Assert.False(box.enabled);
		Input.SetKey(KeyCode.Space, true);
		Run(3);
		Assert.False(box.enabled);
		Run(30);
		Input.SetKey(KeyCode.Space, false);
		Assert.True(EngineLoop.RunUntil(() => m.Exp_State == Exp.Grounded, 100));
		Run(5);
		Assert.True(box.enabled && box.GetComponent<PlatformsScript>().PlayerOnThis);
		Assert.Equal(3.6f, m.transform.position.y, 1);
	}

	[Fact]
	public void ThePlatformsDisablerTurnsEveryOneWayPlatformOffSoTheJumpLandsBackOnTheFloor () {
		Explore_Movement m = Rig.Player();
		BoxCollider box = Platform<PlatformScript>(2.5f);
		Add<PlatformsDisablerOnStarScript>(Rig.Wired("Platforms Disabler", "Untagged"));
		Run(1);
		// After one frame the disabler must have turned off both the collider and its
		// PlatformScript, so the held jump falls back to the floor at 1 instead of landing at 3.6.
		Assert.False(box.enabled || box.GetComponent<PlatformScript>().enabled);
		Input.SetKey(KeyCode.Space, true);
		Run(30);
		Input.SetKey(KeyCode.Space, false);
		Assert.True(EngineLoop.RunUntil(() => m.Exp_State == Exp.Grounded, 100));
		NoErrors();
		Assert.False(box.enabled);
		Assert.Equal(1, m.transform.position.y, 1);
	}

	// the shadow finds the player, lies on the floor below him and shrinks as he rises; over nothing it vanishes
	[Fact]
	public void AShadowLiesOnTheFloorUnderThePlayerShrinksAsHeJumpsAndVanishesOverNothing () {
		Explore_Movement m = Rig.Player();
		// Makes a shadow object. No target means ShadowOf.Player, which must find the player by
		// itself; a given target means ShadowOf.Cube.
		Player3DShadowScr Shadow (GameObject target) {
			GameObject s = Obj("Shadow");
			return Add<Player3DShadowScr>(s, c => {
				c.Target = target;
				c.MinSizer = 0.5f;
				c.MaxSizer = 1.5f;
				c.LerpDistance = 4;
				c.Masker = Physics.DefaultRaycastLayers;
				c.Shadow = target == null ? Player3DShadowScr.ShadowOf.Player : Player3DShadowScr.ShadowOf.Cube;
				s.SetActive(true);
			});
		}
		Player3DShadowScr shadow = Shadow(null);
		GameObject cube = Obj("Cube", x: 150, y: 3);
		cube.SetActive(true);
		Player3DShadowScr cubeShadow = Shadow(cube);
		Run(3);
		Assert.Equal(m.gameObject, shadow.Target);
		Assert.Equal(0, shadow.transform.position.y, 3);
		// At rest the player is 1 above the shadow at y 0. Going from MaxSizer 1.5 towards
		// MinSizer 0.5 over LerpDistance 4, a quarter of the way gives 1.5 − 0.25 = 1.25.
		Assert.Equal(1.25f, shadow.transform.localScale.x, 2);
		Assert.Equal(90, shadow.transform.eulerAngles.x, 1);
		Input.SetKey(KeyCode.Space, true);
		Run(10);
		// Rising must shrink it below 1.1 but never below MinSizer 0.5, while it stays on the
		// floor.
		Assert.True(shadow.transform.localScale.x < 1.1f && shadow.transform.localScale.x >= 0.5f);
		Assert.Equal(0, shadow.transform.position.y, 3);
		// The cube at x 150 has nothing under it, so its shadow must be scaled to zero and put at
		// −97, the cube's y of 3 less 100.
		Assert.Equal(Vector3.zero, cubeShadow.transform.localScale);
		Assert.Equal(-97, cubeShadow.transform.position.y, 3);
	}

	[Fact]
	public void EnablingAStateMakerPutsThePlayerInItsStateFacingItsSideEachTime () {
		Explore_Movement m = Rig.Player();
		Run(2);
		GameObject go = Obj("Opening State");
		MakePlayerStateOnEnableScr s = Add<MakePlayerStateOnEnableScr>(go, x => { x.Stater = States.Interacting; x.Lefter = true; });
		go.SetActive(true);
		// Activating the object runs its enable message at once, without a frame; the script must
		// apply Interacting and the left side, then switch itself off.
		Assert.Equal(States.Interacting, m.Over_State);
		Assert.True(m.left && !m.right && !s.enabled);
		m.Over_State = States.Exploring;
		s.Righter = true;
		// Re-enabling applies it again. Lefter is still set and Righter now is too, so both side
		// flags end up true.
		s.enabled = true;
		Assert.Equal(States.Interacting, m.Over_State);
		Assert.True(m.left && m.right && !s.enabled);
		Run(2);
	}

	// the touch controls: Unity sends the mouse messages to the collider under the pointer, touches come from Input
	static void Touch (Vector3 world, TouchPhase phase) {
		// Clears the touch list and adds a single touch at the screen point of a world position.
		Input.Touches.Clear();
		Input.Touches.Add(new Touch { position = Camera.main.WorldToScreenPoint(world), phase = phase });
	}

	[Fact]
	public void TheTouchJumpButtonHoldsJumpingTillTheTouchEndsOrForItsJumpTimeOnceAirborne () {
		Explore_Movement m = Rig.Player();
		GameObject go = Obj("Jump Button");
		go.transform.position = new Vector3(3, 4, 5);
		Box(go);
		tk2dSpriteAnimator anim = Add<tk2dSpriteAnimator>(go);
		Jump_Button b = Add<Jump_Button>(go, j => { j.EXPploreScript = m; j.Jump_Time = 0.2f; });
		go.SetActive(true);
		Run(5);
		// This touch at x −3 misses the button at x 3, so jumping must stay off.
		Touch(new Vector3(-3, 4, 5), TouchPhase.Began);
		Run(1);
		Assert.False(b.Jumping);
		Touch(go.transform.position, TouchPhase.Began);
		Run(1);
		Assert.True(b.Jumping);
		Assert.Equal("Button Down", anim.CurrentClip.name);
		Touch(go.transform.position, TouchPhase.Stationary);
		// Held for 20 frames while grounded, the jump must keep going until the touch ends.
		Run(20);
		Assert.True(b.Jumping);
		Touch(go.transform.position, TouchPhase.Ended);
		Run(1);
		Assert.False(b.Jumping);
		Assert.Equal("Button Up", anim.CurrentClip.name);
		Input.Touches.Clear();
		Input.SetKey(KeyCode.Space, true);
		Run(3);
		Assert.Equal(Exp.Airborne, m.Exp_State);
		Touch(go.transform.position, TouchPhase.Began);
		Run(1);
		Touch(go.transform.position, TouchPhase.Stationary);
		Assert.True(b.Jumping);
		// Once airborne, a Jump_Time of 0.2 s is 10 frames; after 12 the hold must have run out,
		// even though the touch is still stationary.
		Run(12);
		Assert.False(b.Jumping);
	}

	[Fact]
	public void TheTouchJoystickKnobMovesWithinItsRadiusAndLetsGoWhenDraggedFarOff () {
		// The orthographic main camera gives the world-to-screen mapping the drags are made with.
		// The joystick back marks the knob's home at (0, −3, 0).
		Rig.Wired("Main Camera", "MainCamera", typeof(Camera)).camera.orthographic = true;
		Rig.Wired("Joystick Back", "Untagged").transform.position = new Vector3(0, -3, 0);
		GameObject knob = Obj("Joystick Knob", y: -3);
		Joystick_Restrict j = Add<Joystick_Restrict>(knob);
		knob.SetActive(true);
		Run(1);
		EngineLoop.CallMessage(j, "OnMouseDown", null);
		System.Action<float, float> drag = (x, y) => {
			Input.SetMouse(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)));
			EngineLoop.CallMessage(j, "OnMouseDrag", null);
			Run(1);
		};
		// A drag to x 1 is one unit right of home; the knob must stop at 0.5 and count as right.
		drag(1, -3);
		Assert.Equal(0.5f, knob.transform.position.x, 3);
		Assert.True(j.Right && !j.Left && !j.Interacting);
		// −0.2 is inside the 0.5 the knob reached before, so the knob follows it exactly but sets
		// neither side.
		drag(-0.2f, -3);
		Assert.Equal(-0.2f, knob.transform.position.x, 3);
		Assert.False(j.Right || j.Left);
		drag(-1, -3);
		Assert.True(j.Left && !j.Right);
		// A drag up to y −2 stops at −2.5 and sets Interacting instead of a side.
		drag(0, -2);
		Assert.Equal(-2.5f, knob.transform.position.y, 3);
		Assert.True(j.Interacting && !j.Left);
		// A drag 5 units off lets go: the knob returns home and CanDrag stays false, so the next
		// drag moves nothing until OnMouseUp restores it.
		drag(5, -3);
		Assert.False(j.CanDrag || j.Right || j.Interacting);
		Assert.Equal(new Vector3(0, -3, 0), knob.transform.position);
		drag(1, -3);
		Assert.Equal(new Vector3(0, -3, 0), knob.transform.position);
		EngineLoop.CallMessage(j, "OnMouseUp", null);
		Assert.True(j.CanDrag);
		drag(1, -3);
		Assert.True(j.Right);
	}
}
