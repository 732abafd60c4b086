using UnityEngine;
using Xunit;

public class J14_MenusTests : SceneTest {
	[Fact]
	public void ControlsSplashFadesInWaitsAndLoadsMainMenu () {
		GameObject splash = Obj("Controls Splasher");
		ControlsSplasher splasher = Add<ControlsSplasher>(splash, s => {
			s.Filter = new Texture2D(1, 1);
			s.FadeSpeed = 0.1f;
			s.WaitTime = 1;
			s.Spritters = new tk2dSprite[] { Add<tk2dSprite>(new GameObject("Controls")) };
		});
		splash.SetActive(true);
		Run(12);
		Assert.Equal(ControlsSplasher.Staters.Waiting, splasher.CurrState);
		Assert.Empty(Application.LoadedLevels);
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 200));
		NoErrors();
		Assert.Equal("Main Menu", Application.LoadedLevels[0]);
		Assert.True(splasher == null);
	}
}
