using UnityEngine;
using Xunit;

// J28: Puzzle Man - the impromptu visit that takes the player to his scene; the Ends fight manager's memory, glitch and death.
public class J28_PuzzleManFightsTests : SceneTest {
	// what the scenes hold besides the rig's player: its experience and potions, and the Mr Handy Manager (Handy away)
	static Explore_Movement ScenePlayer () {
		Explore_Movement p = Rig.Player();
		Rig.Fill(Add<PlayerExperienceTracker>(p.gameObject, e => e.RequiredEXP = 1000));
		Rig.Fill(Add<PotionHandlerScript>(p.gameObject));
		GameObject handy = Obj("Mr Handy");
		Rig.Fill(Add<MrHandyCharacterScript>(handy));
		Add<MrHandyManagerScript>(Obj("Mr Handy Manager"), h => h.MrHandy = handy).gameObject.SetActive(true);
		return p;
	}

	[Fact]
	public void TheImpromptuVisitTalksSnapsAndTakesThePlayerToThePuzzleScene () {
		Explore_Movement p = ScenePlayer();
		int life = p.GetComponent<PlayerHeatlhScript>().CurrentHealth;
		GameObject g = Obj("Puzzle Man", "Untagged", 3, 1);
		Add<tk2dSprite>(g);
		Add<tk2dSpriteAnimator>(g);
		ImpromptuPuzzleManScript man = Rig.Fill(Add<ImpromptuPuzzleManScript>(g, c => {
			c.PuzzleScene = "PuzzleScene"; c.AppearingAnim = "Appear"; c.IdleAnim = "Idle"; c.FinalAnim = "Snap";
			c.FrezzesPlayer = true; c.ChasquidoTime = 0.2f; c.FractionSpeed = 5; c.MinTime = c.MaxTime = 100; }));
		DialogScript talk = BossRig.Talker(man.DialogObjt);
		talk.Dialogs = new System.Collections.Generic.List<DialogBuilder> { new DialogBuilder { Name = "Puzzle", Line1 = "Boo!", Line2 = "", Line3 = "" } };
		g.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 20));
		NoErrors();
		Assert.Equal(ImpromptuPuzzleManScript.ImpromptuStates.Talking, man.CurrentState);
		Assert.False(g.GetComponent<tk2dSprite>().FlipX);
		Assert.Equal(Explore_Movement.Player_States.Interacting, p.Over_State);

		BossRig.End(talk);
		Assert.True(EngineLoop.RunUntil(() => man.CurrentState == ImpromptuPuzzleManScript.ImpromptuStates.Teleporting, 30));
		Assert.Equal(Explore_Movement.Player_States.Interacting, p.Over_State);
		Run(6);
		Assert.Contains(GUI.DrawList, d => d.Texture == man.Filter && d.Color.a >= 1);
		Assert.Empty(Application.LoadedLevels);
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 150));
		NoErrors();
		Assert.Equal("PuzzleScene", Application.LoadedLevels[0]);
		Assert.Equal(1, PlayerPrefs.GetInt("TakenByGhost"));
		Assert.Equal(life, PlayerPrefs.GetInt("TempCurrHealth"));
	}

	[Fact]
	public void MemoryStartsAtTheSystemsTheTestKeyGlitchesAllPartsTillItRefillsAndAHeadDeathThenScreams () {
		Explore_Movement p = Rig.Player();
		PlayerPrefs.SetInt("EndsRealFight", 1);
		GameObject m = Obj("Puzzle Fight Manager");
		PuzzleFightManagerScr man = Rig.Fill(Add<PuzzleFightManagerScr>(m, f => f.RealFightPref = new PrefsBuilderScript("EndsRealFight", 1)),
			typeof(BossHealthPointsScript), typeof(DialogPlatsSpawnerScr), typeof(PlayerTriPosHandler));
		Rig.Hold(man.HeadObj, false, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(PuzzleFloatScr), typeof(PuzzleHeadFightScr));
		man.HeadObj.GetComponent<PuzzleHeadFightScr>().Manager = man;
		man.HeadObj.SetActive(true);
		Rig.Hold(man.HatObjt, false, typeof(PuzzleHatFightScr));
		Rig.Hold(man.LeftHandObjt, false, typeof(PuzzleHandFightScr));
		Rig.Hold(man.RightHandObjt, false, typeof(PuzzleHandFightScr));
		man.HeadHealthScr.CurrentHp = 100;
		man.Values[6].ParamValue = 0.2f;
		man.Values[9].ParamValue = man.Values[10].ParamValue = 10;	// white fade in and out speeds
		BossRig.OneLineEach(man.Dialogs);
		man.GlitchRegenSpeed = SystemInfo.systemMemorySize / 20f;
		DialogScript talk = BossRig.Talker(man.DialogObjt);
		Box(man.PosHandler.BattleArena = Obj("Battle Arena"), 10).gameObject.SetActive(true);
		PlayerPrefs.SetInt("CanUseMrHandy", 1);
		man.PosHandler.gameObject.SetActive(true);	// the 3D arena: no Mr Handy in it
		Rig.Hold(man.FinalBoomer, false, typeof(MeshRenderer), typeof(FinalPuzzleSphereScr));
		man.FinalBoomer.GetComponent<FinalPuzzleSphereScr>().FastGrowSpeed = 20;
		man.FinalBoomer.GetComponent<FinalPuzzleSphereScr>().FastBoomSize = 2;
		m.SetActive(true);
		Assert.Equal(0, PlayerPrefs.GetInt("CanUseMrHandy"));
		Run(2);
		Assert.Equal(SystemInfo.systemMemorySize, man.CurrMemory);
		Assert.Equal(PuzzleFightManagerScr.Staters.Starting, man.CurrState);
		Press(KeyCode.K);
		Assert.True(EngineLoop.RunUntil(() => man.CurrState == PuzzleFightManagerScr.Staters.Glitched, 20));
		Assert.Equal(PuzzleHeadFightScr.Staters.Glitched, man.HeadObj.GetComponent<PuzzleHeadFightScr>().CurrState);
		Assert.Equal(PuzzleHatFightScr.Staters.Glitched, man.HatObjt.GetComponent<PuzzleHatFightScr>().CurrState);
		Assert.Equal(PuzzleHandFightScr.Staters.Glitched, man.LeftHandObjt.GetComponent<PuzzleHandFightScr>().CurrState);
		Assert.True(man.CurrMemory < SystemInfo.systemMemorySize / 2f);
		Assert.True(EngineLoop.RunUntil(() => man.CurrState == PuzzleFightManagerScr.Staters.Idle, 40));
		NoErrors();
		Assert.Equal(SystemInfo.systemMemorySize, man.CurrMemory);
		Assert.NotNull(GameObject.Find(man.ScreenGlitchFab.name + "(Clone)"));

		Press(KeyCode.K);
		Assert.True(EngineLoop.RunUntil(() => man.CurrState == PuzzleFightManagerScr.Staters.Glitched, 5));
		man.HeadHealthScr.CurrentHp = 0;
		Run(2);
		Assert.Equal(PuzzleFightManagerScr.Staters.DeathScreaming, man.CurrState);
		Assert.Equal(PuzzleHeadFightScr.Staters.Hurting, man.HeadObj.GetComponent<PuzzleHeadFightScr>().CurrState);
		Assert.True(EngineLoop.RunUntil(() => man.CurrState == PuzzleFightManagerScr.Staters.FinalTalk, 30));
		NoErrors();
		Assert.True(talk.enabled);
		Assert.Equal(Explore_Movement.Player_States.Interacting, p.Over_State);
		Assert.Equal(man.PosHandler.MiddleX, p.transform.position.x, 3);
		BossRig.End(talk);	// his last words, then the head blows up and the final talk's scene loads
		Assert.True(EngineLoop.RunUntil(() => man.FinalBoomer.activeSelf, 300));
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 300));
		NoErrors();
		Assert.Equal(new[] { man.FinalTalkScene.name }, Application.LoadedLevels);
	}

	[Fact]
	public void AShotFliesAtThePlayerHurtsHimOnceThenShrinksAndGoesBackToThePool () {
		PlayerHeatlhScript life = Rig.Player().GetComponent<PlayerHeatlhScript>();
		GameObject fab = Obj("Puzzle Shot");
		Add<Rigidbody>(fab).useGravity = false;
		Box(fab, 0.5f, true);
		Add<ParticleSystem>(fab);
		Add<tk2dSprite>(fab);
		Add<tk2dSpriteAnimator>(fab);
		PuzzleShotFabScr shot = Rig.Fill(Add<PuzzleShotFabScr>(fab, f => {
			f.Damage = 7; f.MinSpeed = f.MaxSpeed = 5; f.Sizer = Vector3.one; f.GrowSpeed = f.ShrinkSpeed = 0.5f; }));
		EngineLoop.MakeAsset(fab);
		PuzzleShotFabScr flying = ObjectPool.Spawn(shot, new Vector3(6, 1, 0));
		Run(5);
		Assert.Equal(PuzzleShotFabScr.Staters.Idling, flying.CurrState);
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 100));
		NoErrors();
		Assert.Equal(life.MaxHealth - 7, life.CurrentHealth);
		Assert.False(flying.collider.enabled);
		Assert.True(EngineLoop.RunUntil(() => !flying.gameObject.activeSelf, 300));	// faded out after its particles
		NoErrors();
		Assert.Equal(life.MaxHealth - 7, life.CurrentHealth);
	}
}
