using UnityEngine;
using Xunit;

public class J44_SceneryEffectsTests : SceneTest {
	[Fact]
	public void AConstantMoverDriftsByItsVectorTimesItsSpeedEverySecond () {
		GameObject cloud = Obj("Cloud", x: 2, y: 5);
		Add<ConstantMoverScr>(cloud, c => { c.MoveVect = new Vector3(-1, 0.5f, 0); c.Speed = 3; });
		cloud.SetActive(true);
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
		Run(1);
		GUI.DrawCall first = GUI.DrawList.Find(d => d.Texture != null);
		Assert.Equal(new Rect(0, 0, Screen.width, Screen.height), first.Rect);
		Assert.Equal("PureBlackFilter", first.Texture.name.Substring(first.Texture.name.LastIndexOf('/') + 1));
		Assert.InRange(first.Color.a, 0.01f, 0.05f);
		Run(30);
		Assert.True(GUI.DrawList.Find(d => d.Texture != null).Color.a >= 1);
	}

	[Fact]
	public void TheRecOverlayShowsTheRunningTimeWithABlinkingDotThenFadesAway () {
		GameObject rec = Obj("Factory Camera");
		FactoryCameraRecScr cam = Add<FactoryCameraRecScr>(rec, c => {
			Rig.Fill(c);
			c.MinDisappearTime = c.MaxDisappearTime = 2;
			for (int i = 0; i < 6; i++)
				c.IconDrawers[i].Texturer = Resources.Load<Texture2D>("Rec " + i);	// 0 the filter, 5 the dot
		});
		rec.SetActive(true);
		EngineLoop.RunSeconds(1.5f);
		NoErrors();
		string time = (Mathf.Round(Time.time * 100f) / 100f).ToString();
		Assert.Contains(GUI.DrawList, d => d.Text == time);
		Assert.Contains(GUI.DrawList, d => d.Text == System.DateTime.Today.ToString());
		Assert.Contains(GUI.DrawList, d => d.Texture == cam.IconDrawers[0].Texturer && d.Rect.width == Screen.width);
		bool dot = GUI.DrawList.Exists(d => d.Texture == cam.IconDrawers[5].Texturer);
		EngineLoop.RunSeconds(0.8f);
		Assert.NotEqual(dot, GUI.DrawList.Exists(d => d.Texture == cam.IconDrawers[5].Texturer));
		Assert.Equal(FactoryCameraRecScr.Staters.Fading, cam.CurrState);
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
		Run(6);
		Input.SetKey(KeyCode.RightArrow, true);
		float most = 0;
		for (int f = 0; f < 200 && m.transform.position.x < 5; f++) {
			Run(1);
			most = Mathf.Max(most, Mathf.Abs(grass.transform.position.x));
		}
		Input.SetKey(KeyCode.RightArrow, false);
		Assert.True(most > 0.05f, "not pushed: " + most);
		EngineLoop.RunSeconds(4);
		NoErrors();
		Assert.InRange(grass.transform.position.x, -0.1f, 0.1f);
	}
}
