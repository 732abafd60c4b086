using System;
using UnityEngine;
using Xunit;
using Sack = MrStitchesSackFigthScr.Staters;
using Fight = MrStitchesFightManagerScr.Staters;

public class J23_MrStitchesTests : SceneTest {
	// Mr Stitches as his scenes hold him: body, life, the sack fight script and its attack anchors
	static MrStitchesSackFigthScr Stitches (GameObject go, float x) {
		go.transform.position = new Vector3(x, 1, 0);
		Rig.Hold(go, false, typeof(AudioSource), typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(CapsuleCollider), typeof(BoxCollider),
			typeof(BossHealthPointsScript), typeof(MrStitchesSackFigthScr));
		go.GetComponent<tk2dSprite>().SetSprite("Mr Stitches Idle");
		BossHealthPointsScript life = go.GetComponent<BossHealthPointsScript>();
		life.PlayerS = null;
		life.MaxHp = 20;
		life.Boss = BossHealthPointsScript.TypesOfBosses.TheBoss;
		MrStitchesSackFigthScr mr = go.GetComponent<MrStitchesSackFigthScr>();
		Rig.Hold(mr.ShotsAnchor, false, typeof(StitchesShootingSphereSCr));
		Rig.Hold(mr.RocketAnchor, false, typeof(StitchesRocketAnchorScr));
		mr.LeftZigZagAnchor.SetActive(false);
		mr.RightZigZagAnchor.SetActive(false);
		return mr;
	}

	[Fact]
	public void SackFightStartsAfterTheTalkAndHisDefeatCallsTheFirstDefeatDialog () {
		Explore_Movement m = Rig.Player();
		m.gameObject.AddComponent<MeshRenderer>();
		PlayerPrefs.SetInt("MinionA", 1);
		GameObject go = Obj("Mr Stitches Fight Manager", x: 2, y: 1);
		Box(go, 2, trigger: true);
		MrStitchesFightManagerScr fight = Add<MrStitchesFightManagerScr>(go, f => Rig.Fill(f));
		DialogScript talk = J21_ArenaTests.Talker(fight.DialogObjt, fight.Dialogs);
		fight.MinionsPrefs = new[] { "MinionA", "MinionB" };
		fight.Values[2].ParamValue = 0.1f;
		fight.Values[3].ParamValue = 0.1f;
		fight.Values[4].ParamValue = 0.2f;
		fight.MrStitches.transform.parent = null;
		MrStitchesSackFigthScr mr = Stitches(fight.MrStitches, 6);
		mr.Manager = fight;
		mr.Values[3].ParamValue = 10;
		go.SetActive(true);
		Run(3);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		NoErrors();
		Assert.Equal(Fight.FirstTalking, fight.CurrFightState);
		Assert.Same(fight.Dialogs[7].Dialogs, talk.Dialogs);
		J21_ArenaTests.ReadOut(talk);
		Assert.True(EngineLoop.RunUntil(() => fight.CurrFightState == Fight.FightingPhase1, 200));
		NoErrors();
		Assert.True(mr.gameObject.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		Run(5);
		Assert.NotEqual(Sack.Idle, mr.CurrState);
		// the player closes in and wears him down: the first time he checks his life in combat he falls
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => m.transform.position.x > 4.5f, 200));
		mr.GetComponent<BossHealthPointsScript>().CurrentHp = 0;
		Assert.True(EngineLoop.RunUntil(() => fight.CurrFightState != Fight.FightingPhase1, 300));
		Input.SetKey(KeyCode.RightArrow, false);
		NoErrors();
		Assert.Equal(Fight.FirstPhaseDefeatDialog1, fight.CurrFightState);
		Assert.Same(fight.Dialogs[1].Dialogs, talk.Dialogs);
		Assert.True(talk.enabled);
	}

	// a zig-zag anchor of his: two stretches of arm (tiled sprites) and the fist they push, all off until he attacks
	static StitchesZigZagAnchorScr ZigZag (GameObject anchor) {
		anchor.SetActive(false);
		GameObject fist = Obj("Fist");
		fist.transform.parent = anchor.transform;
		Add<tk2dSprite>(fist);
		Box(fist, 0.3f, trigger: true);
		Add<StitchesZigZagFistScr>(fist);
		StitchesZigZagArmScr[] arms = new StitchesZigZagArmScr[2];
		for (int i = 0; i < arms.Length; i++) {
			GameObject arm = Obj("Arm " + i);
			arm.transform.parent = anchor.transform;
			Add<tk2dTiledSprite>(arm);
			Box(arm, 0.4f);
			arms[i] = Add<StitchesZigZagArmScr>(arm, a => {
				a.Fist = fist;
				a.PreviousStrecht = i > 0 ? arms[i - 1].gameObject : null;
				a.NormalGrowSpeed = 3;
				a.DirerVect = new Vector3(1, 1, 0);
				a.StartingOffsetX = 0.3f;
				a.MinScaleX = a.SpriteCompensator = 1;
			});
		}
		StitchesZigZagAnchorScr zig = Add<StitchesZigZagAnchorScr>(anchor);
		zig.ArmScrs = arms;
		return zig;
	}

	[Fact]
	public void ZigZagArmsGrowUntilTheFistHitsTheFloorThenTheNextStretchGoesOn () {
		Rig.Player();
		GameObject go = Obj("Mr Stitches");
		MrStitchesSackFigthScr mr = Stitches(go, 3);
		go.transform.position = new Vector3(3, 1.5f, 0);
		StitchesZigZagAnchorScr[] zigs = { ZigZag(mr.LeftZigZagAnchor), ZigZag(mr.RightZigZagAnchor) };
		go.SetActive(true);
		Run(2);
		mr.MakeZigZaggingM();
		Assert.Equal(Sack.ZigZagging, mr.CurrState);
		Assert.True(EngineLoop.RunUntil(() => Array.Exists(zigs, z => z.ArmScrs[0].CurrState == StitchesZigZagArmScr.Staters.Holding), 150));
		NoErrors();
		StitchesZigZagAnchorScr down = Array.Find(zigs, z => z.ArmScrs[0].CurrState == StitchesZigZagArmScr.Staters.Holding);
		Vector3 held = down.ArmScrs[0].transform.position;
		Assert.True(held.y < 0.5f);
		Assert.True(down.ArmScrs[1].gameObject.activeSelf);
		Run(10);
		Assert.Equal(held, down.ArmScrs[0].transform.position);
		Assert.Equal(StitchesZigZagArmScr.Staters.Growing, down.ArmScrs[1].CurrState);
	}

	// the final fight, paused at its scripted start (StartWaiting), with the masked kids waiting off screen at x = 5
	static StitchesFinalFightManager FinalFight (out DialogScript talk, out GameObject[] kids) {
		Rig.Player();
		GameObject go = Obj("Stitches Final Fight");
		StitchesFinalFightManager fight = Add<StitchesFinalFightManager>(go, f => Rig.Fill(f, typeof(FinalFightGregScr)));
		fight.PlayerS = null;
		fight.CameraMan = Camera.main.GetComponent<Character_Follow>();
		fight.Values[2].ParamValue = 5;
		fight.MinionsPrefs = new[] { "SavedA", "SavedB" };
		talk = J21_ArenaTests.Talker(fight.DialogObjt, fight.Dialogs);
		Stitches(fight.MrStitches, 2);
		Rig.Hold(fight.FinalAttackBall, true, typeof(FinalAttackSphereScr)).GetComponent<FinalAttackSphereScr>().FinalRecedeTime = 5;
		Box(fight.FinalBlock, 2, trigger: true);
		Rig.Hold(fight.FinalBlock, false, typeof(FinalFightBlockerScr)).GetComponent<FinalFightBlockerScr>().Manager = fight;
		kids = new GameObject[2];
		for (int i = 0; i < kids.Length; i++) {
			kids[i] = Obj("Masked Kid " + i, x: 5);
			Add<tk2dSpriteAnimator>(kids[i]);
			Add<FinalKidsMoverScr>(kids[i], k => { k.TargetX = 2; k.MoveSpeed = 5; });
		}
		GameObject[] little = kids;
		fight.KidsManager = Add<FinalKidsManagerScr>(Obj("Masked Kids"), k => k.LittleOnes = little);
		fight.KidsManager.gameObject.SetActive(true);
		go.SetActive(true);
		Run(3);
		Assert.Equal(StitchesFinalFightManager.Staters.StartWaiting, fight.CurrState);
		return fight;
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void MaskedKidsComeAfterTBursTalkOnlyIfEveryMinionWasSaved (bool allSaved) {
		PlayerPrefs.SetInt("SavedA", 1);
		PlayerPrefs.SetInt("SavedB", allSaved ? 1 : 0);
		StitchesFinalFightManager fight = FinalFight(out DialogScript talk, out GameObject[] kids);
		fight.CurrState = StitchesFinalFightManager.Staters.T_BurTalking;
		Run(2);
		Assert.Equal(allSaved, kids[0].activeSelf && kids[1].activeSelf);
		if (!allSaved) {
			Assert.Equal(StitchesFinalFightManager.Staters.FinalAttackExploding, fight.CurrState);
			Assert.Equal(FinalAttackSphereScr.Staters.Receding, fight.FinalAttackBall.GetComponent<FinalAttackSphereScr>().CurrState);
			return;
		}
		Assert.Equal(StitchesFinalFightManager.Staters.MaskedKidsArriving, fight.CurrState);
		Assert.True(EngineLoop.RunUntil(() => fight.CurrState == StitchesFinalFightManager.Staters.MaskedKidsTalking, 100));
		NoErrors();
		Assert.True(kids[0].transform.position.x < 2 && kids[1].transform.position.x < 2);
		Assert.Same(fight.Dialogs[22].Dialogs, talk.Dialogs);
		J21_ArenaTests.ReadOut(talk);
		Run(2);
		Assert.Equal(StitchesFinalFightManager.Staters.FinalAttackExploding, fight.CurrState);
	}

	[Fact]
	public void AfterStitchesSadTalkTheInteractKeyAtTheFinalBlockHoldsTheFinalBlow () {
		StitchesFinalFightManager fight = FinalFight(out DialogScript talk, out GameObject[] kids);
		fight.Values[25].ParamValue = 0.5f;
		fight.CurrState = StitchesFinalFightManager.Staters.StitchesSadDialog;
		talk.Dialogs = fight.Dialogs[14].Dialogs;
		talk.enabled = true;
		J21_ArenaTests.ReadOut(talk);
		Run(2);
		Assert.Equal(StitchesFinalFightManager.Staters.AwaitingFinalBlow, fight.CurrState);
		Assert.True(fight.FinalBlock.activeSelf);
		FinalFightBlockerScr blocker = fight.FinalBlock.GetComponent<FinalFightBlockerScr>();
		Press(KeyCode.RightArrow, 10);
		Run(10);
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(FinalFightBlockerScr.Staters.Unuseable, blocker.CurrState);
		Assert.Equal(StitchesFinalFightManager.Staters.FinalBlowHolding, fight.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Other, GameObject.FindWithTag("Player").GetComponent<Explore_Movement>().Over_State);
		Assert.True(EngineLoop.RunUntil(() => fight.CurrState == StitchesFinalFightManager.Staters.ElizabethDropping, 50));
		NoErrors();
	}
}
