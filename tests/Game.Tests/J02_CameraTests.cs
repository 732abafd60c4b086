/*
 * Drives the main camera's follow component, camera zones, mirror cameras and camera helpers
 * through short scene runs, then checks the positions, sizes and states they end in. Most tests
 * build their objects inactive, set fields, activate them and then advance frames with Run or held
 * keys, so every assertion reads the state after that many updates. The camera is fetched by its
 * MainCamera tag, and the player comes from the rig before any frame runs.
 */
using UnityEngine;
using Xunit;

public class J02_CameraTests : SceneTest {
	[Fact]
	public void CameraRunsAt60AndFollowsAnotherObjectAtItsDistance () {
		Explore_Movement m = Rig.Player();
		// The follow component is read from the MainCamera-tagged object, so the scene's tagged
		// camera must carry it or every later read throws.
		Character_Follow cam = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Run(3);
		Assert.Equal(60, Application.targetFrameRate);
		// After only three frames the camera is expected to sit on the player's x to three
		// decimals.
		Assert.Equal(m.transform.position.x, cam.transform.position.x, 3);
		GameObject other = Obj("Speaker", x: 6, y: 2);
		other.SetActive(true);
		// Target, distance and state are all set before the 60-frame run; the expected result is
		// the target's (6, 2) at the camera's z of -10, with an orthographic size equal to
		// OtherDistance 3.
		cam.OtherToFollow = other;
		cam.OtherDistance = 3;
		cam.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		Run(60);
		Assert.Equal(new Vector3(6, 2, -10), cam.transform.position);
		Assert.Equal(3, cam.camera.orthographicSize, 2);
	}

	[Fact]
	public void CameraZoneSetsTheExploreDistanceInsideAndGivesItBackOutside () {
		Explore_Movement m = Rig.Player();
		Character_Follow cam = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		GameObject zone = Obj("Zone", y: 1);
		// The trigger box of size 2 at y 1 must already hold the player, since 40 plain frames are
		// enough for ExpSize 4 to reach both Explore_Distance and the lens size.
		Box(zone, 2, trigger: true);
		zone.AddComponent<AreaCameraModderScr>().ExpSize = 4;
		zone.SetActive(true);
		Run(40);
		Assert.Equal(4, cam.Explore_Distance);
		Assert.Equal(4, cam.camera.orthographicSize, 2);
		// Holding right for 40 frames walks the player out of the box, and the distance is
		// expected back at 1, its value before entering.
		Press(KeyCode.RightArrow, 40);
		NoErrors();
		Assert.Equal(1, cam.Explore_Distance);
	}

	[Fact]
	public void CameraZoneOfTheDistanceTheCameraAlreadyHasLeavesItAsItWasOutside () {
		Explore_Movement m = Rig.Player();
		Character_Follow cam = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		GameObject zone = Obj("Zone", y: 1);
		Box(zone, 2, trigger: true);
		// ExpSize equals the starting distance of 1, so leaving must not move either the distance
		// or the lens away from 1, even after 40 more frames.
		zone.AddComponent<AreaCameraModderScr>().ExpSize = 1;
		zone.SetActive(true);
		Run(40);
		Press(KeyCode.RightArrow, 40);
		NoErrors();
		Assert.Equal(1, cam.Explore_Distance);
		Run(40);
		Assert.Equal(1, cam.camera.orthographicSize, 2);
	}

	[Fact]
	public void PastTheMirrorHandlerTheRightCameraIsOnAndBeforeItTheLeft () {
		Rig.Player();
		// The handler sits at x 2 with HiValue 1; 30 frames right carry the player past it and 80
		// frames left bring him back before it, and each side must enable only its own camera at
		// depth 1.
		MirrorCamerasHandler mirror = Rig.Fill(Add<MirrorCamerasHandler>(Obj("Mirrors", x: 2)));
		mirror.HiValue = 1;
		mirror.gameObject.SetActive(true);
		Press(KeyCode.RightArrow, 30);
		NoErrors();
		Assert.True(mirror.RightCamera.enabled && !mirror.LeftCamera.enabled);
		Assert.Equal(1, mirror.RightCamera.depth);
		Press(KeyCode.LeftArrow, 80);
		NoErrors();
		Assert.True(mirror.LeftCamera.enabled && !mirror.RightCamera.enabled);
		Assert.Equal(1, mirror.LeftCamera.depth);
	}

	[Theory]
	[InlineData(false, 2)]
	[InlineData(true, 3)]
	public void FollowingCameraStaysInsideItsClampersUnlessIgnored (bool ignore, float x) {
		Explore_Movement m = Rig.Player(3);
		Character_Follow cam = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		cam.NonStatic = true;
		cam.IgnoreClampers = ignore;
		// The player starts at x 3 and MaxX is 2, so with clampers the camera stops at x 2 and
		// with IgnoreClampers it reaches 3; z stays -10 either way.
		cam.MaxX = 2;
		Run(100);
		Assert.Equal(x, cam.transform.position.x, 2);
		Assert.Equal(-10, cam.transform.position.z);
	}
	[Fact]
	public void AShakeLiftsTheCameraPastItsClampersForItsTimeThenACustomShakeGivesItsCurveBack () {
		Explore_Movement m = Rig.Player();
		Character_Follow cam = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		// The chained assignment keeps this exact curve instance for the later Assert.Same; a flat
		// curve at 1 makes the lift exactly ShakeOffset, 0.5, for the 0.5 s shake, gone again once
		// 30 frames have passed.
		AnimationCurve normal = cam.BounceCurve = AnimationCurve.Linear(0, 1, 1, 1);
		cam.ShakeOffset = 0.5f;
		cam.ShakeTime = 0.5f;
		Run(5);
		float rest = m.transform.position.y + cam.Heigh_for_Explore;
		Assert.Equal(rest, cam.transform.position.y, 3);
		cam.MakeShakeM();
		Run(5);
		Assert.True(cam.IgnoreClampers);
		Assert.Equal(rest + 0.5f, cam.transform.position.y, 3);
		Run(25);
		Assert.False(cam.IgnoreClampers);
		Assert.Equal(rest, cam.transform.position.y, 3);
		// This shake has offset 2, time 0.2 s and a curve falling from 1 to 0, so two frames in,
		// the lift lies between 1 and 2; once it ends, the earlier curve instance and the 0.5
		// offset must be back.
		cam.MakeShakeM(2, 0.2f, AnimationCurve.Linear(0, 1, 1, 0));
		Run(2);
		Assert.InRange(cam.transform.position.y, rest + 1, rest + 2);
		Run(15);
		Assert.Same(normal, cam.BounceCurve);
		Assert.Equal(0.5f, cam.ShakeOffset);
		Assert.Equal(rest, cam.transform.position.y, 3);
	}

	/// <summary>
	/// Expected aims: OffsetBased gives x -1 and y 1 + 0.4 = 1.4 from PlayerOffset plus
	/// CameraHeighter; InBetween gives y 0.4 and x 2, half the 4 units to the enemy at x 4 for a
	/// player at x 0.
	/// </summary>
	[Theory]
	[InlineData(Character_Follow.FightCameraModes.InBetween, 2, 0.4f)]
	[InlineData(Character_Follow.FightCameraModes.OffsetBased, -1, 1.4f)]
	public void InAFightTheCameraZoomsToTheEnemyTypesSizeAndFramesThePlayerAsItsModeSays (Character_Follow.FightCameraModes mode, float x, float y) {
		Explore_Movement m = Rig.Player();
		Character_Follow cam = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		cam.NonStatic = true;
		// One entry for Battys supplies size 0.7, height 0.4 and player offset (-1, 1); the theory
		// rows' numbers come from these.
		cam.EnemiesCameraVals = new System.Collections.Generic.List<CameraValuesHolder> { new CameraValuesHolder {
			EnemyType = EnemyHealthPointsScript.TypesOfEnemies.Battys, FightMode = mode, CameraSizer = 0.7f, CameraHeighter = 0.4f, PlayerOffset = new Vector3(-1, 1, 0) } };
		GameObject enemy = Obj("Batty", "Enemy", 4, 1);
		Add<EnemyHealthPointsScript>(enemy).TypeOfEnemy = EnemyHealthPointsScript.TypesOfEnemies.Battys;
		Run(3);
		// The touched enemy is set before the state flips to Fighting, so it is already in place
		// when the fight is seen.
		m.TouchedEnemy = enemy;
		m.Over_State = Explore_Movement.Player_States.Fighting;
		Run(80);
		Assert.True(cam.IgnoreClampers);
		Assert.Equal(mode, cam.CurrFightMode);
		Assert.Equal(0.7f, cam.camera.orthographicSize, 2);
		Vector3 aim = new Vector3(m.transform.position.x + x, m.transform.position.y + y, -10);
		Assert.True((aim - cam.transform.position).magnitude < 0.01f, cam.transform.position.ToString());
	}

	[Fact]
	public void TheSecondaryCameraTakesTheMainCamerasSizeWhileItIsOn () {
		Rig.Player();
		Character_Follow cam = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		GameObject second = Obj("Secondary Camera");
		Camera lens = Add<Camera>(second);
		// MainCam is wired before activation; while the lens is enabled, its size must follow the
		// main camera's, here 3 after 60 frames.
		Add<SecondaryCameraScr>(second, s => s.MainCam = cam.camera);
		second.SetActive(true);
		cam.Explore_Distance = 3;
		Run(60);
		Assert.Equal(cam.camera.orthographicSize, lens.orthographicSize);
		Assert.Equal(3, lens.orthographicSize, 2);
		// With the lens disabled, the new main distance of 1 must not reach it, and it keeps the 3
		// it last took.
		lens.enabled = false;
		cam.Explore_Distance = 1;
		Run(60);
		Assert.Equal(3, lens.orthographicSize, 2);
	}

	[Fact]
	public void DuringAlexasLastDialogTheCameraFollowsAPointHalfwayToHerAndGoesBackAfter () {
		Explore_Movement m = Rig.Player();
		Character_Follow cam = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		GameObject talk = Obj("Alexa Dialog");	// inactive: only its enabled flag is read
		DialogScript dialog = Add<DialogScript>(talk);
		dialog.enabled = false;
		GameObject alexa = Obj("Alexa", x: 4, y: 3);
		alexa.SetActive(true);
		GameObject helper = Obj("Final Dialog Helper");
		FinalAlexaDialogHelper h = Rig.Fill(Add<FinalAlexaDialogHelper>(helper, f => { f.Dialogger = dialog; f.Alexa = alexa; }));
		helper.SetActive(true);
		Run(3);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cam.CurrentStates);
		// Enabling the dialog is the trigger: two frames later the anchor sits at the exact
		// midpoint of the player and Alexa at (4, 3), and the camera follows it.
		dialog.enabled = true;
		Run(2);
		Assert.Equal(Vector3.Lerp(m.transform.position, alexa.transform.position, 0.5f), h.AnchorObjt.transform.position);
		Assert.Same(h.AnchorObjt, cam.OtherToFollow);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, cam.CurrentStates);
		// Disabling the dialog must hand the camera back to the player and put the helper in Off
		// within two frames.
		dialog.enabled = false;
		Run(2);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cam.CurrentStates);
		Assert.Equal(FinalAlexaDialogHelper.Staters.Off, h.CurrState);
	}

	[Fact]
	public void TheMirrorsStandOnTheTwoHallwaySpotsAroundThePlayerOnHisFloor () {
		Explore_Movement m = Rig.Player(x: 1);
		GameObject[] mirrors = { Obj("Left Mirror"), Obj("Right Mirror") };
		foreach (GameObject g in mirrors) {
			// The mirrors keep this z of 2 throughout; only x and y come from the hallway spots.
			g.transform.position = new Vector3(0, 0, 2);
			g.SetActive(true);
		}
		GameObject manager = Obj("Mirrors Manager", y: 0);
		Add<MirrorsPosManagerScr>(manager, p => {
			p.LeftMirror = mirrors[0];
			p.RightMirror = mirrors[1];
			p.UpHallwayPos = new[] { new Vector2(-4, 5), new Vector2(0, 5), new Vector2(4, 5) };
			p.DownHallwayPos = new[] { new Vector2(-4, -5), new Vector2(0, -5), new Vector2(4, -5) };
		});
		manager.SetActive(true);
		// The player at x 1, above the manager's y 0, picks the up hallway and the spots at x 0
		// and 4 on either side of x 1.
		Run(3);
		Assert.Equal(new Vector3(0, 5, 2), mirrors[0].transform.position);
		Assert.Equal(new Vector3(4, 5, 2), mirrors[1].transform.position);
		// At x -6 the player is left of every spot, and the first pair, -4 and 0, is expected.
		m.transform.position = new Vector3(-6, 1, 0);
		Run(1);
		Assert.Equal(new Vector3(-4, 5, 2), mirrors[0].transform.position);
		Assert.Equal(new Vector3(0, 5, 2), mirrors[1].transform.position);
		// Raising the manager to y 3 leaves the player at y 1 below it, switching to the down
		// hallway; at x 6 the last pair, 0 and 4, is expected.
		manager.transform.position = new Vector3(0, 3, 0);
		m.transform.position = new Vector3(6, 1, 0);
		Run(1);
		Assert.Equal(new Vector3(0, -5, 2), mirrors[0].transform.position);
		Assert.Equal(new Vector3(4, -5, 2), mirrors[1].transform.position);
	}
}
