using UnityEngine;
using Xunit;

public class J02_CameraTests : SceneTest {
	[Fact]
	public void CameraRunsAt60AndFollowsAnotherObjectAtItsDistance () {
		Explore_Movement m = Rig.Player();
		Character_Follow cam = GameObject.FindWithTag("MainCamera").GetComponent<Character_Follow>();
		Run(3);
		Assert.Equal(60, Application.targetFrameRate);
		Assert.Equal(m.transform.position.x, cam.transform.position.x, 3);
		GameObject other = Obj("Speaker", x: 6, y: 2);
		other.SetActive(true);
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
		Box(zone, 2, trigger: true);
		zone.AddComponent<AreaCameraModderScr>().ExpSize = 4;
		zone.SetActive(true);
		Run(40);
		Assert.Equal(4, cam.Explore_Distance);
		Assert.Equal(4, cam.camera.orthographicSize, 2);
		Press(KeyCode.RightArrow, 40);
		NoErrors();
		Assert.Equal(1, cam.Explore_Distance);
	}

	[Fact]
	public void PastTheMirrorHandlerTheRightCameraIsOnAndBeforeItTheLeft () {
		Rig.Player();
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
		cam.MaxX = 2;
		Run(100);
		Assert.Equal(x, cam.transform.position.x, 2);
		Assert.Equal(-10, cam.transform.position.z);
	}
}
