/*
 * Tests that build Puzzle Man and Ends-man scenes object by object and check his behaviour by
 * stepping the engine loop: the impromptu visit, the fight manager's memory and glitch, the hat,
 * the projectiles and effects, the mock and final fights, the arena camera, the spheres and the
 * beam. The static builders (ScenePlayer, EndsMan, Fab, EndsScene, Part) wire parts together
 * before activation, and most tests assert through shared global state: PlayerPrefs, GUI.DrawList,
 * Application.LoadedLevels and the object pool. EndsScene takes the manager that EndsMan returns,
 * reads its PosHandler, dialog and pieces, and detaches its dialog, so EndsMan must run first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// J28: Puzzle Man - the impromptu visit that takes the player to his scene; the Ends fight manager's memory, glitch and death.
public class J28_PuzzleManFightsTests : SceneTest {
	// what the scenes hold besides the rig's player: its experience and potions, and the Mr Handy Manager (Handy away)
	static Explore_Movement ScenePlayer () {
		Explore_Movement p = Rig.Player();
		// Both components go on the player's own object, not on a separate one.
		Rig.Fill(Add<PlayerExperienceTracker>(p.gameObject, e => e.RequiredEXP = 1000));
		Rig.Fill(Add<PotionHandlerScript>(p.gameObject));
		GameObject handy = Obj("Mr Handy");
		Rig.Fill(Add<MrHandyCharacterScript>(handy));
		// The manager is activated only after MrHandy is assigned, so its start-up code already
		// sees the handy object.
		Add<MrHandyManagerScript>(Obj("Mr Handy Manager"), h => h.MrHandy = handy).gameObject.SetActive(true);
		return p;
	}

	[Fact]
	public void TheImpromptuVisitTalksSnapsAndTakesThePlayerToThePuzzleScene () {
		Explore_Movement p = ScenePlayer();
		// The starting health is kept so it can be compared with what the visit later stores in
		// PlayerPrefs.
		int life = p.GetComponent<PlayerHeatlhScript>().CurrentHealth;
		GameObject g = Obj("Puzzle Man", "Untagged", 3, 1);
		Add<tk2dSprite>(g);
		Add<tk2dSpriteAnimator>(g);
		ImpromptuPuzzleManScript man = Rig.Fill(Add<ImpromptuPuzzleManScript>(g, c => {
			c.PuzzleScene = "PuzzleScene"; c.AppearingAnim = "Appear"; c.IdleAnim = "Idle"; c.FinalAnim = "Snap";
			// MinTime equals MaxTime, so the wait has a single possible value. FrezzesPlayer is
			// why the player is expected to be Interacting once the talk opens.
			c.FrezzesPlayer = true; c.ChasquidoTime = 0.2f; c.FractionSpeed = 5; c.MinTime = c.MaxTime = 100; }));
		DialogScript talk = BossRig.Talker(man.DialogObjt);
		// A single short dialog, so one BossRig.End closes the whole talk.
		talk.Dialogs = new System.Collections.Generic.List<DialogBuilder> { new DialogBuilder { Name = "Puzzle", Line1 = "Boo!", Line2 = "", Line3 = "" } };
		g.SetActive(true);
		// RunUntil steps the loop until the condition holds, giving up after 20 steps, so a visit
		// that never talks fails here rather than hanging.
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 20));
		NoErrors();
		Assert.Equal(ImpromptuPuzzleManScript.ImpromptuStates.Talking, man.CurrentState);
		Assert.False(g.GetComponent<tk2dSprite>().FlipX);
		Assert.Equal(Explore_Movement.Player_States.Interacting, p.Over_State);

		// Closing the talk is what moves the man towards Teleporting. The player stays Interacting
		// all the way to the load.
		BossRig.End(talk);
		Assert.True(EngineLoop.RunUntil(() => man.CurrentState == ImpromptuPuzzleManScript.ImpromptuStates.Teleporting, 30));
		Assert.Equal(Explore_Movement.Player_States.Interacting, p.Over_State);
		Run(6);
		// Six steps into the teleport, the man's Filter texture is drawn at full alpha over the
		// screen.
		Assert.Contains(GUI.DrawList, d => d.Texture == man.Filter && d.Color.a >= 1);
		// Nothing is loaded while the filter is still coming in, so the load follows the fade and
		// does not happen in the same step as the snap.
		Assert.Empty(Application.LoadedLevels);
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 150));
		NoErrors();
		Assert.Equal("PuzzleScene", Application.LoadedLevels[0]);
		// The visit leaves a flag and the player's current health in PlayerPrefs for the puzzle
		// scene to read.
		Assert.Equal(1, PlayerPrefs.GetInt("TakenByGhost"));
		Assert.Equal(life, PlayerPrefs.GetInt("TempCurrHealth"));
	}

	// the Ends man: his fight manager (inactive) with head, hat and hands, the 3D arena and the final boomer, wired
	static PuzzleFightManagerScr EndsMan (out DialogScript talk) {
		GameObject m = Obj("Puzzle Fight Manager");
		// RealFightPref checks "EndsRealFight" against 1. Tests that set that key to 1 run the
		// real fight; the others leave it unset.
		PuzzleFightManagerScr man = Rig.Fill(Add<PuzzleFightManagerScr>(m, f => f.RealFightPref = new PrefsBuilderScript("EndsRealFight", 1)),
			typeof(BossHealthPointsScript), typeof(DialogPlatsSpawnerScr), typeof(PlayerTriPosHandler));
		Rig.Hold(man.HeadObj, false, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(PuzzleFloatScr), typeof(PuzzleHeadFightScr));
		// The head's Manager is set before the head is activated, so its start-up already has the
		// manager.
		man.HeadObj.GetComponent<PuzzleHeadFightScr>().Manager = man;
		man.HeadObj.SetActive(true);
		PuzzleHeadFightScr head = man.HeadObj.GetComponent<PuzzleHeadFightScr>();
		// The hat and both hands share these display and float parts and differ only in their
		// fight script.
		System.Type[] parts = { typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(PuzzleFloatScr) };
		PuzzleHatFightScr hat = Rig.Hold(man.HatObjt, false, parts.Append(typeof(PuzzleHatFightScr)).ToArray()).GetComponent<PuzzleHatFightScr>();
		hat.Manager = man; hat.HeadManager = head;
		// The hands are held in left-then-right order, and the loop below uses that order.
		PuzzleHandFightScr[] hands = new[] { man.LeftHandObjt, man.RightHandObjt }.Select(h =>
			Rig.Hold(h, false, parts.Append(typeof(PuzzleHandFightScr)).ToArray()).GetComponent<PuzzleHandFightScr>()).ToArray();
		foreach (PuzzleHandFightScr h in hands) {
			// Each hand's OtherHandScr points at the other entry of the two-element array, never
			// at itself.
			h.Manager = man; h.HeadManager = head; h.OtherHandScr = hands[0] == h ? hands[1] : hands[0];
		}
		// A positive head health keeps the head alive until a test zeroes it.
		man.HeadHealthScr.CurrentHp = 100;
		// This is the wait before he fights, kept short here. EndsScene raises it to 10, and the
		// camera test raises it to 100.
		man.Values[6].ParamValue = 0.2f;
		man.Values[9].ParamValue = man.Values[10].ParamValue = 10;	// white fade in and out speeds
		BossRig.OneLineEach(man.Dialogs);
		// The regen rate scales with the starting memory (systemMemorySize), so a full refill from
		// empty takes 20 of the manager's time units on any machine.
		man.GlitchRegenSpeed = SystemInfo.systemMemorySize / 20f;
		talk = BossRig.Talker(man.DialogObjt);
		// Layer 2 is Unity's built-in Ignore Raycast layer, so the trigger volume does not catch
		// rays aimed at the floor.
		Box(man.PosHandler.BattleArena = Obj("Battle Arena"), 10, trigger: true).gameObject.layer = 2;	// a volume, not a floor
		man.PosHandler.BattleArena.SetActive(true);
		// The flag is set to 1 first, so the later check that it reads 0 shows the arena switched
		// it off.
		PlayerPrefs.SetInt("CanUseMrHandy", 1);
		man.PosHandler.gameObject.SetActive(true);	// the 3D arena: no Mr Handy in it
		Rig.Hold(man.FinalBoomer, false, typeof(MeshRenderer), typeof(FinalPuzzleSphereScr));
		// A fast grow and a small boom size let the final blow-up finish inside the 300-step
		// limits of the death test.
		man.FinalBoomer.GetComponent<FinalPuzzleSphereScr>().FastGrowSpeed = 20;
		man.FinalBoomer.GetComponent<FinalPuzzleSphereScr>().FastBoomSize = 2;
		return man;
	}

	[Fact]
	public void MemoryStartsAtTheSystemsTheTestKeyGlitchesAllPartsTillItRefillsAndAHeadDeathThenScreams () {
		Explore_Movement p = Rig.Player();
		// Matches RealFightPref, so the manager runs as the real fight.
		PlayerPrefs.SetInt("EndsRealFight", 1);
		PuzzleFightManagerScr man = EndsMan(out DialogScript talk);
		GameObject m = man.gameObject;
		m.SetActive(true);
		Assert.Equal(0, PlayerPrefs.GetInt("CanUseMrHandy"));
		Run(2);
		// Two steps after activation, the memory has started at the machine's systemMemorySize and
		// the manager is still Starting.
		Assert.Equal(SystemInfo.systemMemorySize, man.CurrMemory);
		Assert.Equal(PuzzleFightManagerScr.Staters.Starting, man.CurrState);
		// The K key glitches the manager, and every piece (head, hat and hand) follows into
		// Glitched.
		Press(KeyCode.K);
		Assert.True(EngineLoop.RunUntil(() => man.CurrState == PuzzleFightManagerScr.Staters.Glitched, 20));
		Assert.Equal(PuzzleHeadFightScr.Staters.Glitched, man.HeadObj.GetComponent<PuzzleHeadFightScr>().CurrState);
		Assert.Equal(PuzzleHatFightScr.Staters.Glitched, man.HatObjt.GetComponent<PuzzleHatFightScr>().CurrState);
		Assert.Equal(PuzzleHandFightScr.Staters.Glitched, man.LeftHandObjt.GetComponent<PuzzleHandFightScr>().CurrState);
		// While glitched, the memory drops below half of its starting value.
		Assert.True(man.CurrMemory < SystemInfo.systemMemorySize / 2f);
		// The manager returns to Idle once the memory has refilled all the way to
		// systemMemorySize.
		Assert.True(EngineLoop.RunUntil(() => man.CurrState == PuzzleFightManagerScr.Staters.Idle, 40));
		NoErrors();
		Assert.Equal(SystemInfo.systemMemorySize, man.CurrMemory);
		// Unity names instantiated copies with "(Clone)", which is how the screen glitch effect is
		// found.
		Assert.NotNull(GameObject.Find(man.ScreenGlitchFab.name + "(Clone)"));

		Press(KeyCode.K);
		// A second glitch comes within 5 steps, and the head is killed during it.
		Assert.True(EngineLoop.RunUntil(() => man.CurrState == PuzzleFightManagerScr.Staters.Glitched, 5));
		man.HeadHealthScr.CurrentHp = 0;
		Run(2);
		// With zero head health, the manager goes to DeathScreaming even while glitched, and the
		// head shows Hurting.
		Assert.Equal(PuzzleFightManagerScr.Staters.DeathScreaming, man.CurrState);
		Assert.Equal(PuzzleHeadFightScr.Staters.Hurting, man.HeadObj.GetComponent<PuzzleHeadFightScr>().CurrState);
		Assert.True(EngineLoop.RunUntil(() => man.CurrState == PuzzleFightManagerScr.Staters.FinalTalk, 30));
		NoErrors();
		Assert.True(talk.enabled);
		Assert.Equal(Explore_Movement.Player_States.Interacting, p.Over_State);
		// For the final talk, the player is moved onto the arena's MiddleX, to within three
		// decimals.
		Assert.Equal(man.PosHandler.MiddleX, p.transform.position.x, 3);
		BossRig.End(talk);	// his last words, then the head blows up and the final talk's scene loads
		// The final boomer is activated only after the last words have been closed.
		Assert.True(EngineLoop.RunUntil(() => man.FinalBoomer.activeSelf, 300));
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 300));
		NoErrors();
		// Exactly one level is loaded, the scene named by FinalTalkScene.
		Assert.Equal(new[] { man.FinalTalkScene.name }, Application.LoadedLevels);
	}

	[Fact]
	public void TheHatBombingOnItsPrePositionsTakesTheOneNearestThePlayer () {
		Explore_Movement p = Rig.Player();
		PuzzleFightManagerScr man = EndsMan(out DialogScript talk);
		man.gameObject.SetActive(true);
		// The hat is activated on its own, after the manager.
		man.HatObjt.SetActive(true);
		Run(2);
		PuzzleHatFightScr hat = man.HatObjt.GetComponent<PuzzleHatFightScr>();
		foreach (int i in new[] { 7, 17, 18, 19, 20 })
			hat.Values[i].ParamValue = 1000;	// one tracking mode, a long bombing and no bomb yet
		// This matches the +2 height expected below: the bombing spot sits that far above the
		// player.
		hat.Values[0].ParamValue = 2;
		// The bombing move starts first, and its tracking mode is switched to PrePoosers
		// afterwards.
		hat.MakeBombingM();
		hat.TrackMode = PuzzleHatFightScr.TrackingModes.PrePoosers;
		// The player is put just inside MaxX at the arena's middle depth, so one pre-position is
		// clearly the nearest.
		p.transform.position = new Vector3(man.PosHandler.MaxX - 0.5f, 1, man.PosHandler.MiddleZ);
		Run(1);
		NoErrors();
		Vector3 spot = hat.CurrPos;
		// The expected x adds MaxX to MiddleX, which means the hat picked the pre-position on the
		// player's side of the arena.
		Assert.Equal(man.PosHandler.MiddleX + man.PosHandler.MaxX, spot.x, 3);
		Assert.Equal(man.PosHandler.MiddleZ, spot.z, 3);
		Assert.Equal(p.transform.position.y + 2, spot.y, 3);
	}

	[Fact]
	public void AShotFliesAtThePlayerHurtsHimOnceThenShrinksAndGoesBackToThePool () {
		PlayerHeatlhScript life = Rig.Player().GetComponent<PlayerHeatlhScript>();
		GameObject fab = Obj("Puzzle Shot");
		// Without gravity, the shot flies only where its script pushes it.
		Add<Rigidbody>(fab).useGravity = false;
		Box(fab, 0.5f, true);
		Add<ParticleSystem>(fab);
		Add<tk2dSprite>(fab);
		Add<tk2dSpriteAnimator>(fab);
		PuzzleShotFabScr shot = Rig.Fill(Add<PuzzleShotFabScr>(fab, f => {
			// MinSpeed equals MaxSpeed, so the random speed is always 5. Growing and shrinking at
			// 0.5 lets it fade within the later 300-step limit.
			f.Damage = 7; f.MinSpeed = f.MaxSpeed = 5; f.Sizer = Vector3.one; f.GrowSpeed = f.ShrinkSpeed = 0.5f; }));
		// The prefab is made an asset, so ObjectPool.Spawn hands out a copy and takes it back when
		// the copy deactivates.
		EngineLoop.MakeAsset(fab);
		// Spawned 6 units to the side of the player at height 1, so it has to fly at him to hit.
		PuzzleShotFabScr flying = ObjectPool.Spawn(shot, new Vector3(6, 1, 0));
		Run(5);
		Assert.Equal(PuzzleShotFabScr.Staters.Idling, flying.CurrState);
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 100));
		NoErrors();
		Assert.Equal(life.MaxHealth - 7, life.CurrentHealth);
		// After the hit, the collider is off. This is why health stays at MaxHealth minus 7 for
		// the rest of the flight.
		Assert.False(flying.collider.enabled);
		Assert.True(EngineLoop.RunUntil(() => !flying.gameObject.activeSelf, 300));	// faded out after its particles
		NoErrors();
		Assert.Equal(life.MaxHealth - 7, life.CurrentHealth);
	}
	// a pooled screen effect prefab (an asset) with its values
	static T Fab<T> (string name, params float[] values) where T : MonoBehaviour {
		GameObject f = Obj(name);
		T fab = Rig.Fill(Add<T>(f));
		// Reflection reads the public field Values as List<FloatsBuilder>. A T without that field
		// makes GetValue throw, and more values than the list holds go out of range.
		System.Collections.Generic.List<FloatsBuilder> v = (System.Collections.Generic.List<FloatsBuilder>)typeof(T).GetField("Values").GetValue(fab);
		// Values fill the list's entries from index 0 in order. Entries past values.Length keep
		// whatever Rig.Fill gave them.
		for (int i = 0; i < values.Length; i++)
			v[i].ParamValue = values[i];
		EngineLoop.MakeAsset(f);
		return fab;
	}

	// the Ends fight manager of the Ends scene, its camera following the player in the arena
	static TheEndsFightManagerScr EndsScene (PuzzleFightManagerScr man, System.Action<TheEndsFightManagerScr> more = null) {
		GameObject c = Obj("Tri Camera", y: 3);
		TriCameraFollowScr cam = Rig.Fill(Add<TriCameraFollowScr>(c));
		// The camera's PosHandler and PuzzleManager fields are set by name, not through
		// assignment.
		BossRig.Set(cam, "PosHandler", man.PosHandler);
		BossRig.Set(cam, "PuzzleManager", man);
		// 7 is the resting distance the mock test expects back after the mock fight. MockValues[8]
		// raises it to 12 while the mock fight runs.
		cam.CameraVals[11].ParamValue = 7;
		c.SetActive(true);
		GameObject g = Obj("Ends Fight Manager");
		TheEndsFightManagerScr ends = Rig.Fill(Add<TheEndsFightManagerScr>(g, e => {
			e.FinalFightPref = new PrefsBuilderScript("EndsRealFight", 1);	// the real fight is the final one
			e.CameraObjt = c;
			e.DialogObjt = man.DialogObjt;	// one dialog for the scene, not inside the Ends man
			// Unparented, so deactivating the Ends man's object does not also hide the scene's
			// dialog.
			man.DialogObjt.transform.parent = null;
			e.EndsManManagerObjt = man.gameObject;
			e.EndsManHead = man.HeadObj; e.EndsManHat = man.HatObjt; e.EndsManLeftHand = man.LeftHandObjt; e.EndsManRightHand = man.RightHandObjt;
			e.GlitchFab = Fab<ScreenGlitcherFab>("Screen Glitcher", 3, 3, 2, 3, 0.2f, 0.2f, 10, 10, 1, 2, 5, 2, 4, 1, 2);
			e.HeartbeatFab = Fab<ScreenHeartbeatFab>("Screen Heartbeat", 0, 0, 0, 0.5f, 0.5f, 100, 50);
		}));
		BossRig.OneLineEach(ends.Dialogs);
		man.Values[6].ParamValue = 10;	// he waits before fighting
		// The callback runs before the MockValues are set and before the manager is activated, so
		// the final-fight fields it sets are in place when the manager wakes.
		if (more != null)
			more(ends);
		float[] v = { 0, 0, 0, 0.1f, 1, 0.1f, 0.1f, 0, 12 };	// 3 wait after landing, 4 heartbeats more, 5-6 holds, 8 camera distance
		for (int i = 0; i < v.Length; i++)
			ends.MockValues[i].ParamValue = v[i];
		// Activated last, once every field, dialog and value is set.
		g.SetActive(true);
		return ends;
	}

	[Fact]
	public void TheMockFightLandsThePlayerGlitchesInPuzzleManBeatsTheScreenGlitchesInTheEndsManPieceByPieceAndEndsOnTheLastKnight () {
		Explore_Movement p = Rig.Player(3);
		PuzzleFightManagerScr man = EndsMan(out DialogScript talk);
		TheEndsFightManagerScr ends = EndsScene(man);
		TriCameraFollowScr cam = ends.CameraObjt.GetComponent<TriCameraFollowScr>();
		Run(1);
		// At the start, Puzzle Man, the Ends man's manager and head are all off, and the Ends man
		// anchor is on.
		Assert.False(ends.PuzzleMan.activeSelf || man.gameObject.activeSelf || man.HeadObj.activeSelf || ends.EndsManAnchor.activeSelf == false);
		Assert.True(EngineLoop.RunUntil(() => ends.MockState == TheEndsFightManagerScr.MockFightModes.LandedWaiting, 5));
		Assert.Equal(Explore_Movement.Player_States.Interacting, p.Over_State);
		// The landed player sits at x 0 and cannot move (Interacting), while the camera pulls back
		// to MockValues[8].
		Assert.Equal(0, p.transform.position.x, 3);
		Assert.Equal(12, cam.CameraVals[11].ParamValue);
		Assert.True(EngineLoop.RunUntil(() => ends.MockState == TheEndsFightManagerScr.MockFightModes.FirstGlitching, 20));
		Texture2D firstShot = GameObject.Find("Screen Glitcher(Clone)").GetComponent<ScreenGlitcherFab>().ScreenImager;
		// The glitcher's image is as wide as the screen, which shows it was captured from the
		// screen.
		Assert.Equal(Screen.width, firstShot.width);	// the screen read back, not a file
		Assert.True(EngineLoop.RunUntil(() => ends.PuzzleMan.activeSelf, 20));
		// While Puzzle Man glitches in, an eight-digit run of 0s and 1s is drawn as text.
		Assert.Contains(GUI.DrawList, d => d.Text != null && System.Text.RegularExpressions.Regex.IsMatch(d.Text, "^[01]{8}$"));
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 20));
		NoErrors();
		// GameObject.Find skips inactive objects, so the pooled, deactivated glitcher is no longer
		// found.
		Assert.Null(GameObject.Find("Screen Glitcher(Clone)"));	// back in the pool
		BossRig.End(talk);
		// Closing the talk moves straight to AfterBeatsHolding in the same step.
		Assert.Equal(TheEndsFightManagerScr.MockFightModes.AfterBeatsHolding, ends.MockState);	// held while the beat draws
		ScreenHeartbeatFab beat = GameObject.Find("Screen Heartbeat(Clone)").GetComponent<ScreenHeartbeatFab>();
		Assert.Equal(ScreenHeartbeatFab.Staters.Drawing, beat.CurrState);
		// The heartbeat draws its captured image wider than the screen and partly transparent.
		Assert.Contains(GUI.DrawList, d => d.Texture == beat.ScreenImager && d.Rect.width > Screen.width && d.Color.a < 1);
		Assert.True(EngineLoop.RunUntil(() => ends.MockState == TheEndsFightManagerScr.MockFightModes.HeadGlitching, 100));
		NoErrors();
		Assert.NotSame(firstShot, GameObject.Find("Screen Glitcher(Clone)").GetComponent<ScreenGlitcherFab>().ScreenImager);	// the head's glitch reads the screen again
		Assert.True(EngineLoop.RunUntil(() => man.HeadObj.activeSelf, 20));
		// The Ends man's head comes in alone: Puzzle Man is gone and the hat is not yet shown.
		Assert.True(man.gameObject.activeSelf && !ends.PuzzleMan.activeSelf && !man.HatObjt.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => ends.MockState == TheEndsFightManagerScr.MockFightModes.EndManTalking, 200));
		NoErrors();
		Assert.True(man.HatObjt.activeSelf && man.LeftHandObjt.activeSelf && man.RightHandObjt.activeSelf && talk.enabled);
		// The Ends man's pieces are all shown and he talks, but his manager stays Starting because
		// Values[6] was raised to 10.
		Assert.Equal(PuzzleFightManagerScr.Staters.Starting, man.CurrState);	// waiting to fight
		// Linked only now, after the mock fight has brought the Ends man in.
		man.SceneManager = ends;
		man.AttackBoolers.ForEach(a => a.Booler = true);	// every attack shown: the last knight ends the mock fight
		// Return is pressed until the mode leaves EndManTalking. The cap of 10 presses keeps a
		// stuck talk from looping forever.
		for (int i = 0; i < 10 && ends.MockState == TheEndsFightManagerScr.MockFightModes.EndManTalking; i++)
			Press(KeyCode.Return, 10);
		Assert.True(EngineLoop.RunUntil(() => ends.MockState == TheEndsFightManagerScr.MockFightModes.ThisIsItTalking, 5));
		NoErrors();
		// Once the mock fight ends, the camera distance is back at the resting 7 set by EndsScene.
		Assert.Equal(7, cam.CameraVals[11].ParamValue);
		Assert.Equal(PuzzleFightManagerScr.Staters.Inactive, man.CurrState);
		Assert.Equal(PuzzleHandFightScr.Staters.Glitched, man.LeftHandObjt.GetComponent<PuzzleHandFightScr>().CurrState);
		Assert.True(talk.enabled);
		// p.right is true exactly when the player stands left of the head, so he faces it either
		// way.
		Assert.Equal(p.transform.position.x < man.HeadObj.transform.position.x, p.right);	// facing the head
		BossRig.End(talk);
		Run(1);
		// Closing the last talk activates the scene-switching object a step later, and the player
		// stays Interacting.
		Assert.True(man.SceneSwitchingObjt.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Interacting, p.Over_State);
	}
	static GameObject Part (string name, Transform parent, params System.Type[] parts) {
		GameObject g = Obj(name);
		// Parented and zeroed locally, so the part sits exactly on its parent's position.
		g.transform.parent = parent;
		g.transform.localPosition = Vector3.zero;
		foreach (System.Type t in parts)
			g.AddComponent(t);
		g.SetActive(true);	// on with its piece
		return g;
	}

	// a hand's colliders and shooting point and the head's eyes and numbers follow what their piece does and where it faces
	[Fact]
	public void AHandsCollidersAndShootingPointAndTheHeadsEyesAndNumbersFollowTheirPiece () {
		Explore_Movement p = Rig.Player(6);
		PuzzleFightManagerScr.FacingDirections Left = PuzzleFightManagerScr.FacingDirections.LeftSideToCamera;
		GameObject h = Obj("Left Hand", x: -3, y: 3);
		// The hand script is disabled so its own updates do not change the state and facing the
		// test sets by hand. The colliders and shooting point follow those fields.
		PuzzleHandFightScr hand = Add<PuzzleHandFightScr>(h, s => { s.enabled = false; s.FacingDirection = Left; s.CurrState = PuzzleHandFightScr.Staters.Rocketting; });
		GameObject[] front = { Part("F0", h.transform), Part("F1", h.transform) }, left = { Part("L0", h.transform), Part("L1", h.transform) };
		// The groups differ in size: RightColls is empty and BackColls holds one null entry.
		HandCollsManagerScr colls = Add<HandCollsManagerScr>(h, c => { c.FrontColls = front; c.LeftColls = left; c.RightColls = new GameObject[0]; c.BackColls = new GameObject[] { null }; });
		ShootingPointOffsetSetter point = Part("Shooting Point", h.transform).AddComponent<ShootingPointOffsetSetter>();
		point.FrontOffset = Vector3.up; point.LeftSideOffset = Vector3.left; point.RightSideOffset = Vector3.right; point.BackOffset = Vector3.forward;
		GameObject hd = Obj("Head", x: 2, y: 3);
		Add<PuzzleHeadFightScr>(hd, s => { s.enabled = false; s.FacingDirection = Left; });
		GameObject e = Part("Eyes", hd.transform, typeof(tk2dSpriteAnimator));
		tk2dSpriteAnimator eyeAnim = e.GetComponent<tk2dSpriteAnimator>();
		eyeAnim.Library = new tk2dSpriteAnimation { clips = new[] { new tk2dSpriteAnimationClip { name = "Track", frames = new tk2dSpriteAnimationFrame[4], wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop } } };
		PuzzleEyesScr eyes = e.AddComponent<PuzzleEyesScr>();
		eyes.TrackingAnim = "Track"; eyes.CenterPos = new Vector3(0, 0.2f, 0); eyes.HoldPos = new Vector3(0, 0, -0.1f); eyes.FollowRadius = 0.5f; eyes.CenteringSpeed = 50;
		GameObject n = Part("Head Numbers", hd.transform, typeof(TextMesh));
		n.GetComponent<TextMesh>().text = "";
		PuzzleHeadNumbersFloat numbers = n.AddComponent<PuzzleHeadNumbersFloat>();
		numbers.Recipient = hd;
		e.transform.localPosition = new Vector3(0.3f, 0.3f, 0);
		h.SetActive(true);
		hd.SetActive(true);
		Run(2);
		// Rocketting while facing left shows only the first left collider, and every front
		// collider stays off.
		Assert.True(left[0].activeSelf && !left[1].activeSelf && !front[0].activeSelf && !front[1].activeSelf);
		Assert.Equal(Vector3.left, point.transform.localPosition);
		// With the head at (2, 3, 0), the numbers rest 0.8 left of it and 0.5 above it.
		Assert.Equal(new Vector3(1.2f, 3.5f, 0), n.transform.position);
		Assert.Equal(PuzzleEyesScr.Staters.Centered, eyes.CurrState);
		// With no tracking clip playing, the eyes settle at HoldPos, moving from the (0.3, 0.3)
		// they were given.
		Assert.True(Vector3.Distance(e.transform.localPosition, eyes.HoldPos) < 0.01f);
		// Smashing while facing the camera switches to the second front collider.
		hand.CurrState = PuzzleHandFightScr.Staters.Smashing;
		hand.FacingDirection = PuzzleFightManagerScr.FacingDirections.FaceToCamera;
		// Playing the tracking clip is what turns the eyes to Following.
		eyeAnim.Play("Track");
		n.GetComponent<TextMesh>().text = "12";
		Run(2);
		Assert.True(front[1].activeSelf && !front[0].activeSelf && !left[0].activeSelf);
		Assert.Equal(Vector3.up, point.transform.localPosition);
		Assert.Equal(PuzzleEyesScr.Staters.Following, eyes.CurrState);
		// Expected spot: CenterPos plus the unit direction from head to player, times FollowRadius
		// 0.5. The z of that spot is then replaced by HoldPos's -0.1.
		Vector3 look = eyes.CenterPos + (p.transform.position - hd.transform.position).normalized * 0.5f;
		Assert.True(Vector3.Distance(new Vector3(look.x, look.y, -0.1f), e.transform.localPosition) < 0.001f);	// at its radius towards the player, at its depth
		Assert.True(n.transform.position.y > 3.5f);		// the number floats up
		// Ten steps later, the number has finished its float: its text is cleared and it is back
		// at its rest position.
		Run(10);
		Assert.Equal("", n.GetComponent<TextMesh>().text);
		Assert.Equal(new Vector3(1.2f, 3.5f, 0), n.transform.position);
		// Going Idle turns the smashing collider off again.
		hand.CurrState = PuzzleHandFightScr.Staters.Idle;
		Run(1);
		Assert.False(front[1].activeSelf);
	}

	[Fact]
	public void ADyingRayGrowsDownFromItsPlaceInItsTimeFlickeringItsColours () {
		GameObject r = Obj("Dying Ray", y: 5);
		Add<tk2dSprite>(r);
		// Equal minimum and maximum values fix the size at (2, 4) and the grow time at 0.5.
		PuzzleDyingRayScr ray = Add<PuzzleDyingRayScr>(r, d => { d.MinSizer = d.MaxSizer = new Vector2(2, 4); d.MinGrowTime = d.MaxGrowTime = 0.5f;
			d.RayColors = new[] { Color.red, Color.green, Color.blue }; });
		r.SetActive(true);
		Run(13);
		// Partway through the grow, the height is between 2 and 3 and the top is still between 1
		// and 4.
		Assert.InRange(r.transform.localScale.y, 2, 3);
		Assert.InRange(r.transform.position.y, 1, 4);
		System.Collections.Generic.HashSet<Color> seen = new System.Collections.Generic.HashSet<Color>();
		for (int i = 0; i < 30; i++) {
			Run(1);
			// The sprite colour is sampled once per step over 30 steps to catch the flicker.
			seen.Add(r.GetComponent<tk2dSprite>().color);
		}
		Assert.Equal(new Vector3(2, 4, 1), r.transform.localScale);
		Assert.Equal(1, r.transform.position.y, 3);	// 5 less its height
		// At least two colours show up, and every colour seen is one of RayColors.
		Assert.True(seen.Count >= 2 && seen.IsSubsetOf(ray.RayColors));
	}
	[Fact]
	public void AShockwaveHurtsThePlayerOnceGrowsItsLinesOutFadesAndGoesBackToThePool () {
		PlayerHeatlhScript life = Rig.Player().GetComponent<PlayerHeatlhScript>();
		GameObject w = Obj("Shockwave");
		Box(w, 2, trigger: true);
		PuzzleShockwaveScr wave = Add<PuzzleShockwaveScr>(w, s => {
			// Equal minimum and maximum values fix every random pick: alpha 1, grow speed 0.2,
			// width 1, height 2.
			s.Damage = 5; s.MinAlpha = s.MaxAlpha = 1; s.MinGrowSpeed = s.MaxGrowSpeed = 0.2f; s.MinWidth = s.MaxWidth = 1; s.MinHeight = s.MaxHeight = 2;
			s.MaxAllowedSize = 6; s.LineColors = new[] { Color.red, Color.cyan }; });
		wave.Lines = new GameObject[4];
		for (int i = 0; i < 4; i++)
			wave.Lines[i] = Part("Line " + i, w.transform, typeof(MeshRenderer));
		EngineLoop.MakeAsset(w);
		PuzzleShockwaveScr made = ObjectPool.Spawn(wave, new Vector3(0, 1, 0));
		Run(5);
		Assert.Equal(life.MaxHealth - 5, life.CurrentHealth);
		Assert.Equal(PuzzleShockwaveScr.Staters.Growing, made.CurrState);
		Assert.Equal(new Vector3(1, 1, 2), made.Lines[0].transform.localScale, new Vec3Eq());
		Assert.Equal(new Vector3(0, 0, -1), made.Lines[2].transform.localPosition, new Vec3Eq());
		Assert.Contains(made.Lines[3].renderer.material.color, made.LineColors);
		Assert.True(EngineLoop.RunUntil(() => made.CurrState == PuzzleShockwaveScr.Staters.Fading, 30));
		Assert.True(EngineLoop.RunUntil(() => !made.gameObject.activeSelf, 100));
		NoErrors();
		// The wave hurt the player only once, even though he stayed inside it while it grew.
		Assert.Equal(life.MaxHealth - 5, life.CurrentHealth);
	}

	class Vec3Eq : System.Collections.Generic.IEqualityComparer<Vector3> {
		public bool Equals (Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.001f; }
		/// <summary>
		/// A constant hash keeps the comparer consistent with its tolerance-based Equals, because
		/// vectors within 0.001 of each other must hash the same.
		/// </summary>
		public int GetHashCode (Vector3 v) { return 0; }
	}

	[Fact]
	public void ADieFallingOnThePlayerHurtsHimAndGrowsAsItFalls () {
		PlayerHeatlhScript life = Rig.Player().GetComponent<PlayerHeatlhScript>();
		GameObject d = Obj("Puzzle Die");
		Box(d, 1);
		Add<Rigidbody>(d).useGravity = false;
		PhysicMaterial bouncy = new PhysicMaterial();
		// Equal launch speeds fix the launch at 5. StartMat is what the spawned copy's collider
		// carries.
		PuzzleDieScr die = Add<PuzzleDieScr>(d, s => { s.Damage = 9; s.DamageThresh = 1; s.StartMat = bouncy; s.MinLaunchSpeed = s.MaxLaunchSpeed = 5;
			s.GrowSpeed = 0.5f; s.MinSizer = s.MaxSizer = 1; });
		EngineLoop.MakeAsset(d);
		PuzzleDieScr made = ObjectPool.Spawn(die, new Vector3(0, 4, 0));
		Assert.Same(bouncy, made.collider.material);
		// A spawned die starts at 0.05 scale and grows while it falls.
		Assert.Equal(0.05f, made.transform.localScale.x, 3);
		Run(3);
		Assert.True(made.transform.localScale.x > 0.5f);
		// It stays at x 0, falling straight down onto the player.
		Assert.Equal(0, made.transform.position.x, 3);
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 30));
		NoErrors();
		Assert.Equal(life.MaxHealth - 9, life.CurrentHealth);
		// The die is still Falling when it deals its 9 damage.
		Assert.Equal(PuzzleDieScr.Staters.Falling, made.CurrState);
	}
	// the final fight: the Ends man waits glitched while the player climbs the first dialog platform, talks, picks the platforms up,
	// then takes free hits and the fight starts
	[Fact]
	public void TheFinalFightHoldsTheGlitchedEndsManThroughTheTalksAndPlatformsThenGivesFreeHitsAndStarts () {
		PlayerPrefs.SetInt("EndsRealFight", 1);
		Explore_Movement p = Rig.Player();
		// The spawner is disabled with a clear GUI colour.
		Add<ScenePlayerSpawner>(Obj("Character Spawner"), c => { c.enabled = false; c.GuiColor = Color.clear; }).gameObject.SetActive(true);	// faded in
		PuzzleFightManagerScr man = EndsMan(out DialogScript talk);
		// A box tagged Platform at x 3, reached later by moving the player to (3, 2.1).
		GameObject plat = Obj("Initial Plat", "Platform", 3, 0.5f);
		Box(plat);
		DialogPlatformScr first = Add<DialogPlatformScr>(plat);
		GameObject anchor = Obj("Plats Anchor");
		GameObject[] plats = { Part("Plat 1", anchor.transform), Part("Plat 2", anchor.transform) };
		DialogPlatsManagerScr platsMan = Add<DialogPlatsManagerScr>(anchor, d => d.Platters = plats);
		// The other platforms start off, so they appear only when the fight spawns them.
		foreach (GameObject pl in plats)
			pl.SetActive(false);
		TheEndsFightManagerScr ends = EndsScene(man, e => { e.InitialPlat = plat; e.PlatsAnchor = anchor; e.PlatsManagerScr = platsMan; e.FinalValues[3].ParamValue = 1; });
		Run(4);
		// With EndsRealFight at 1, the scene runs the final fight instead of the mock fight.
		Assert.Equal(TheEndsFightManagerScr.OverControlModes.FinalFight, ends.OverMode);
		Assert.True(plat.activeSelf && man.gameObject.activeSelf && man.HatObjt.activeSelf && man.RightHandObjt.activeSelf && !anchor.activeSelf);
		Assert.Equal(PuzzleFightManagerScr.Staters.Inactive, man.CurrState);
		Assert.Equal(PuzzleHatFightScr.Staters.Glitched, man.HatObjt.GetComponent<PuzzleHatFightScr>().CurrState);
		// The Ends man's pieces are shown glitched and his manager is Inactive, while the first
		// talk plays with the player facing left.
		Assert.True(talk.enabled && p.left);
		Assert.Equal(TheEndsFightManagerScr.FinalFightModes.Talking1, ends.FinalState);
		BossRig.End(talk);
		Assert.Equal(TheEndsFightManagerScr.FinalFightModes.AwaitingPlatClimb, ends.FinalState);
		p.transform.position = new Vector3(3, 2.1f, 0);		// up on the platform
		// Standing on the first platform opens the second talk, and the player turns right.
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 30));
		Assert.True(first.PlayerOnThis && p.right);
		BossRig.End(talk);
		// Closing that talk activates the anchor and both platforms in the same step.
		Assert.True(anchor.activeSelf && plats[0].activeSelf && plats[1].activeSelf);
		Assert.Equal(TheEndsFightManagerScr.FinalFightModes.OtherPlatsSpawning, ends.FinalState);
		Assert.True(EngineLoop.RunUntil(() => ends.FinalState == TheEndsFightManagerScr.FinalFightModes.Talking3, 60));
		BossRig.End(talk);
		Assert.Equal(TheEndsFightManagerScr.FinalFightModes.PickingUpIniPlats, ends.FinalState);
		// Deactivating a platform counts as picking it up, and the talk waits until no platform is
		// left.
		plats[0].SetActive(false);
		Run(3);
		Assert.False(talk.enabled);
		plats[1].SetActive(false);	// the last one picked up
		Run(2);
		Assert.True(talk.enabled);
		BossRig.End(talk);
		Assert.Equal(TheEndsFightManagerScr.FinalFightModes.AwaitingFreeHits, ends.FinalState);
		Assert.Equal(PuzzleFightManagerScr.Staters.Glitched, man.CurrState);
		// While the fight awaits free hits, the manager is glitched with its memory at 0.
		Assert.Equal(0, man.CurrMemory);
		// The player's Fighting state is what moves the fight from awaiting to FreeHitting and
		// makes the Ends man Vulnerable.
		p.Over_State = Explore_Movement.Player_States.Fighting;	// he hits
		Run(1);
		Assert.Equal(TheEndsFightManagerScr.FinalFightModes.FreeHitting, ends.FinalState);
		Assert.Equal(PuzzleFightManagerScr.Staters.Vulnerable, man.CurrState);
		// Leaving Fighting ends the free hits, and the fight proper starts with the hands Idle.
		p.Over_State = Explore_Movement.Player_States.Exploring;
		Run(1);
		Assert.Equal(TheEndsFightManagerScr.FinalFightModes.FinalFighting, ends.FinalState);
		Assert.Equal(PuzzleHandFightScr.Staters.Idle, man.LeftHandObjt.GetComponent<PuzzleHandFightScr>().CurrState);
	}
	// the 3D arena's camera: behind and above a point over the player, or mostly still behind the arena's centre, further back in a fight
	[Fact]
	public void TheArenaCameraFollowsBehindThePlayerOrHoldsBehindTheArenaFurtherBackWhileHeFights () {
		Explore_Movement p = Rig.Player();
		PuzzleFightManagerScr man = EndsMan(out DialogScript talk);
		// A long wait keeps the manager from fighting during the camera checks.
		man.Values[6].ParamValue = 100;	// not fighting yet
		man.gameObject.SetActive(true);
		GameObject c = Obj("Tri Camera", y: 3);
		TriCameraFollowScr cam = Rig.Fill(Add<TriCameraFollowScr>(c, t => {
			t.LookAtPointOffsetVect = Vector3.up; t.LookAtStaticOffsetVect = Vector3.up; t.StaticPooserOffsetVect = new Vector3(2, 0.5f, 0); }));
		BossRig.Set(cam, "PosHandler", man.PosHandler);
		BossRig.Set(cam, "PuzzleManager", man);
		float[] v = { 0, 2, 6, 1, 0, 0, 0, 0, 0, 0, 3, 8, 0, 0, 12 };	// 1 up, 2 back, 3 lerp, 10 up, 11 back, 14 back in a fight
		for (int i = 0; i < v.Length; i++)
			cam.CameraVals[i].ParamValue = v[i];
		c.SetActive(true);
		Run(3);
		// The look spot is the player's y plus the 1-up offset, at (0, 2, 0). The camera is 2
		// above and 6 behind that spot, at (0, 4, -6).
		Assert.Equal(new Vector3(0, 4, -6), c.transform.position, new Vec3Eq());
		Assert.Equal(new Vector3(0, 2, 0), p.transform.Find("Looking at Spot").position, new Vec3Eq());
		// The camera looks along (0, -2, 6), the direction from itself to the look spot.
		Assert.True(Vector3.Angle(c.transform.forward, new Vector3(0, -2, 6)) < 0.5f);
		cam.Mode = TriCameraFollowScr.FollowModes.StaticPooser;
		Run(2);
		// Held behind the arena, the camera sits 4.5 up and 8 back, taking its back distance from
		// value 11.
		Assert.Equal(new Vector3(0, 4.5f, -8), c.transform.position, new Vec3Eq());
		p.Over_State = Explore_Movement.Player_States.Fighting;
		Run(1);
		NoErrors();
		// Once the player fights, only the back distance changes, to value 14's 12, and the height
		// stays the same.
		Assert.Equal(new Vector3(0, 4.5f, -12), c.transform.position, new Vec3Eq());
	}
	// the sphere at a hand's shooting point grows to its facing's size, spins to face the camera and, told to shrink, goes
	[Fact]
	public void AShootingSphereGrowsToItsHandsFacingSizeWobblesSpinsAndShrinksAway () {
		Rig.Player();
		GameObject h = Obj("Right Hand", x: 4, y: 3);
		PuzzleHandFightScr hand = Add<PuzzleHandFightScr>(h, s => { s.enabled = false; s.FacingDirection = PuzzleFightManagerScr.FacingDirections.LeftSideToCamera; });
		GameObject sp = Obj("Shooting Sphere");
		sp.transform.parent = h.transform;
		Add<tk2dSpriteAnimator>(sp).DefaultClip = new tk2dSpriteAnimationClip { name = "Sphere", frames = new tk2dSpriteAnimationFrame[4], wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop };
		ShootingPointSphere sphere = Add<ShootingPointSphere>(sp, s => { s.FrontSizer = Vector3.one; s.SideSizer = new Vector3(2, 2, 2); s.GrowSpeed = 0.3f;
			s.ShrinkSpeed = 0.3f; s.RottingSpeed = 90; s.IdleResizer = 0.5f; s.CurveTime = 1; s.IdleWoomCurve = AnimationCurve.Linear(0, 0, 1, 1); });
		sp.SetActive(true);
		h.SetActive(true);
		// A freshly enabled sphere starts at zero scale with its clip already playing.
		Assert.Equal(Vector3.zero, sp.transform.localScale);
		Assert.True(sp.GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.True(EngineLoop.RunUntil(() => sphere.CurrState == ShootingPointSphere.Staters.Idling, 30));
		// A hand facing left gets the side size (2, 2, 2), so the sphere grows to about 2 before
		// going Idling.
		Assert.InRange(sp.transform.localScale.x, 1.7f, 2.1f);
		Run(20);
		// While idling, the curve pushes the scale past 2 by up to IdleResizer 0.5.
		Assert.InRange(sp.transform.localScale.x, 2.05f, 2.5f);	// swelling along its curve
		float z = sp.transform.localEulerAngles.z;
		Run(1);
		// RottingSpeed turns the sphere about its z every step.
		Assert.NotEqual(z, sp.transform.localEulerAngles.z);
		sphere.CurrState = ShootingPointSphere.Staters.Shrinking;
		// Once set to Shrinking, the sphere deactivates itself within 30 steps.
		Assert.True(EngineLoop.RunUntil(() => !sp.activeSelf, 30));
		NoErrors();
	}
	// a bomb dropped by the hat lands on the floor, ticks, blows up (its blast hurting the player near once), holds and recedes back to the pool
	[Fact]
	public void ABombLandsTicksBlowsUpHurtingThePlayerNearOnceAndGoesBackToThePool () {
		PlayerHeatlhScript life = Rig.Player().GetComponent<PlayerHeatlhScript>();
		GameObject b = Obj("Puzzle Bomb");
		Box(b, 0.5f);
		Add<Rigidbody>(b).useGravity = false;
		Add<MeshRenderer>(b);
		Add<tk2dSprite>(b);
		Add<tk2dSpriteAnimator>(b).Library = new tk2dSpriteAnimation { clips = new[] {
			new tk2dSpriteAnimationClip { name = "Land", frames = new tk2dSpriteAnimationFrame[3], fps = 30, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once },
			new tk2dSpriteAnimationClip { name = "Tick", frames = new tk2dSpriteAnimationFrame[2], fps = 30, wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop } } };
		PuzzleBombScr bomb = Rig.Fill(Add<PuzzleBombScr>(b, s => { s.ExplosionDamage = 6; s.FallDamage = 4; s.MinLaunchSpeed = s.MaxLaunchSpeed = 2;
			// Equal minimum and maximum values fix the launch speed, the ground time and the size,
			// so the timings below are repeatable.
			s.MinGroundTime = s.MaxGroundTime = 0.3f; s.GrowSpeed = 0.5f; s.MinSizer = s.MaxSizer = 0.5f; s.RadiusLerper = 1; s.StartSpeed = 0.5f;
			s.ExplosionRadious = 3; s.HoldTime = 0.2f; s.BlinkTime = 0.05f; s.SphereColors = new[] { Color.yellow, Color.magenta }; }));
		bomb.SphereTrans = Part("Blast", b.transform, typeof(MeshRenderer)).transform;
		// The Anims entries name the clips for falling, landing and ticking. Land and Tick are in
		// the library.
		for (int i = 0; i < 3; i++)
			bomb.Anims[i].Text = new[] { "Fall", "Land", "Tick" }[i];
		EngineLoop.MakeAsset(b);
		// Spawned 3 units to the side of the player, so the fall itself does not hurt him.
		PuzzleBombScr made = ObjectPool.Spawn(bomb, new Vector3(3, 3, 0));
		// The blast sphere starts at zero scale.
		Assert.Equal(Vector3.zero, made.SphereTrans.localScale);
		Assert.True(EngineLoop.RunUntil(() => made.CurrState == PuzzleBombScr.Staters.Fell, 100));
		Assert.Equal(life.MaxHealth, life.CurrentHealth);	// it fell beside him
		Assert.Equal("Land", made.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Vector3 landed = made.transform.position;
		Assert.True(EngineLoop.RunUntil(() => made.CurrState == PuzzleBombScr.Staters.Exploding, 60));
		Assert.Equal("Tick", made.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		// The bomb does not move between landing and exploding.
		Assert.Equal(landed, made.transform.position);
		Run(1);
		// One step into the explosion, the blast reaches the player for exactly the explosion
		// damage.
		Assert.Equal(life.MaxHealth - 6, life.CurrentHealth);
		Assert.True(EngineLoop.RunUntil(() => made.CurrState == PuzzleBombScr.Staters.Holding, 30));
		Assert.False(made.renderer.enabled);
		// During the hold, the bomb's own renderer is off and the blast sphere is scaled to
		// ExplosionRadious 3.
		Assert.Equal(3, made.SphereTrans.localScale.x, 3);
		Assert.Contains(made.SphereTrans.renderer.material.color, made.SphereColors);
		Assert.True(EngineLoop.RunUntil(() => !made.gameObject.activeSelf, 60));
		NoErrors();
		// Health stays unchanged through the hold and the recede, so the blast hurt the player
		// only once.
		Assert.Equal(life.MaxHealth - 6, life.CurrentHealth);
	}
	// the beam sphere sits between the hands, grows and fires the glitch beam down at the player, who is hurt once; the beam
	// sweeps, recedes and tells the sphere to shrink away
	[Fact]
	public void TheBeamSphereBetweenTheHandsGrowsFiresTheGlitchBeamThatHurtsOnceSweepsRecedesAndShrinksIt () {
		PlayerHeatlhScript life = Rig.Player().GetComponent<PlayerHeatlhScript>();
		GameObject h = Obj("Left Hand", x: -1, y: 3);
		PuzzleHandFightScr hand = Add<PuzzleHandFightScr>(h, s => { s.enabled = false; s.FacingDirection = PuzzleFightManagerScr.FacingDirections.FaceToCamera;
			s.PooserState = PuzzleFightManagerScr.PuzzlePositions.Back0; });
		GameObject right = Obj("Right Hand", x: 1, y: 3);
		// The right hand is only a position for the sphere to sit against, with no script on it.
		right.SetActive(true);
		GameObject sp = Part("Beam Sphere", h.transform, typeof(tk2dSpriteAnimator));
		// The sphere starts off and is enabled only after the hands are placed.
		sp.SetActive(false);
		GameObject beam = Obj("Glitch Beam");
		Box(beam, 1, trigger: true);
		BeamSpherePosHandler sphere = Add<BeamSpherePosHandler>(sp, s => { s.Beam = beam; s.LeftHand = h.transform; s.RightHand = right.transform;
			s.FrontSizer = Vector3.one; s.GrowSpeed = s.ShrinkSpeed = 0.3f; s.IdleWoomCurve = AnimationCurve.Linear(0, 0, 1, 1); s.CurveTime = 1; });
		GlitchBeamScr glitch = Add<GlitchBeamScr>(beam, g => { g.SphererTrans = sp.transform; g.Damage = 8; g.StartingTime = 0.2f; g.Deepth = 1; g.MinWidth = g.MaxWidth = 1;
			// The beam's timings are kept short so each stage fits in its 30- or 70-step limit.
			g.StartingHeigh = 2; g.StartingDist = 2; g.EndHeigh = 2; g.EndDist = 2; g.MinSweepTime = g.MaxSweepTime = 0.3f; });
		h.SetActive(true);
		sp.SetActive(true);
		Run(1);
		// The sphere sits midway between the hands at (-1, 3) and (1, 3), which is (0, 3, 0).
		Assert.Equal(new Vector3(0, 3, 0), sp.transform.position, new Vec3Eq());
		Assert.True(EngineLoop.RunUntil(() => beam.activeSelf, 30));
		Assert.Equal(BeamSpherePosHandler.Staters.Idling, sphere.CurrState);
		Assert.True(EngineLoop.RunUntil(() => glitch.CurrState == GlitchBeamScr.Staters.Sweeping, 30));
		// While sweeping, the beam has reached down to the player's height, and he has taken 8
		// damage.
		Assert.InRange(beam.transform.position.y, 0.5f, 1.5f);	// reached down to the player
		Assert.Equal(life.MaxHealth - 8, life.CurrentHealth);
		Assert.True(EngineLoop.RunUntil(() => glitch.CurrState == GlitchBeamScr.Staters.Receding, 30));
		Assert.True(EngineLoop.RunUntil(() => !beam.activeSelf, 70));
		// Once the beam has receded and turned off, the sphere is Shrinking, and it then
		// deactivates itself.
		Assert.Equal(BeamSpherePosHandler.Staters.Shrinking, sphere.CurrState);
		Assert.True(EngineLoop.RunUntil(() => !sp.activeSelf, 30));
		NoErrors();
		Assert.Equal(life.MaxHealth - 8, life.CurrentHealth);
	}
}
