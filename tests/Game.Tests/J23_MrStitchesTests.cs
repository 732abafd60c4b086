/*
 * Scene tests for the Mr Stitches fights. Each test builds a small scene with the SceneTest
 * helpers (Obj, Box, Add, Rig), fills fields and parameter lists by hand, activates the objects,
 * steps the engine with Run or EngineLoop.RunUntil, and then asserts on the state enums,
 * positions, clip names and dialogs the scripts reach. Shared builders set up Mr Stitches with his
 * sack fight script, his zig-zag anchors, the paused final fight, walkers, and animators whose
 * clips loop. Key input comes through Input.SetKey and Press, dialogs are driven by the
 * J21_ArenaTests Talker and ReadOut helpers, and NoErrors is checked once the engine has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Sack = MrStitchesSackFigthScr.Staters;
using Fight = MrStitchesFightManagerScr.Staters;

/// <summary>
/// The scene helpers (Obj, Box, Add, Run, Press, NoErrors) come from SceneTest; the local builders
/// below only combine them.
/// </summary>
public class J23_MrStitchesTests : SceneTest {
	// Mr Stitches as his scenes hold him: body, life, the sack fight script and its attack anchors
	static MrStitchesSackFigthScr Stitches (GameObject go, float x) {
		// Callers choose only x. y is fixed at 1, and the zig-zag tests lift him to 1.5
		// afterwards.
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
		// Both zig-zag anchors start inactive. The zig-zag tests hang arms and a fist under them
		// with ZigZag before he is activated.
		mr.LeftZigZagAnchor.SetActive(false);
		mr.RightZigZagAnchor.SetActive(false);
		return mr;
	}

	[Fact]
	public void SackFightStartsAfterTheTalkAndHisDefeatCallsTheFirstDefeatDialog () {
		Explore_Movement m = Rig.Player();
		m.gameObject.AddComponent<MeshRenderer>();
		// Only MinionA is marked while MinionsPrefs names two keys, so the Dialogs[7] assert below
		// runs under this partly-marked setting.
		PlayerPrefs.SetInt("MinionA", 1);
		// The manager sits at x 2 with a size-2 trigger, so a player walking right enters it.
		GameObject go = Obj("Mr Stitches Fight Manager", x: 2, y: 1);
		Box(go, 2, trigger: true);
		MrStitchesFightManagerScr fight = Add<MrStitchesFightManagerScr>(go, f => Rig.Fill(f));
		DialogScript talk = J21_ArenaTests.Talker(fight.DialogObjt, fight.Dialogs);
		fight.MinionsPrefs = new[] { "MinionA", "MinionB" };
		fight.Values[2].ParamValue = 0.1f;
		fight.Values[3].ParamValue = 0.1f;
		fight.Values[4].ParamValue = 0.2f;
		// Detaching Mr Stitches from the manager makes the position that Stitches gives him
		// world-space, no longer relative to the manager at x 2.
		fight.MrStitches.transform.parent = null;
		MrStitchesSackFigthScr mr = Stitches(fight.MrStitches, 6);
		mr.Manager = fight;
		mr.Values[3].ParamValue = 10;
		// The manager is activated only after every field is filled, so its Unity start-up code
		// sees the finished setup.
		go.SetActive(true);
		Run(3);
		// The right arrow is held until the talk opens. RunUntil returns false if that takes more
		// than 100 steps, which fails the assert.
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		NoErrors();
		Assert.Equal(Fight.FirstTalking, fight.CurrFightState);
		Assert.Same(fight.Dialogs[7].Dialogs, talk.Dialogs);
		// Reading the talk to its end is what lets the manager move on to FightingPhase1.
		J21_ArenaTests.ReadOut(talk);
		Assert.True(EngineLoop.RunUntil(() => fight.CurrFightState == Fight.FightingPhase1, 200));
		NoErrors();
		Assert.True(mr.gameObject.activeSelf);
		// After the opening talk, control goes back to the player and the camera follows the
		// player again.
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		Run(5);
		// Five steps into phase 1 he has already left Idle on his own.
		Assert.NotEqual(Sack.Idle, mr.CurrState);
		// the player closes in and wears him down: the first time he checks his life in combat he falls
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => m.transform.position.x > 4.5f, 200));
		// His life is zeroed directly rather than worn down by hits. The state change is then
		// awaited for up to 300 steps with the player still pressing in.
		mr.GetComponent<BossHealthPointsScript>().CurrentHp = 0;
		Assert.True(EngineLoop.RunUntil(() => fight.CurrFightState != Fight.FightingPhase1, 300));
		Input.SetKey(KeyCode.RightArrow, false);
		NoErrors();
		// The first defeat opens FirstPhaseDefeatDialog1, and the same talker now shows
		// Dialogs[1].
		Assert.Equal(Fight.FirstPhaseDefeatDialog1, fight.CurrFightState);
		Assert.Same(fight.Dialogs[1].Dialogs, talk.Dialogs);
		Assert.True(talk.enabled);
	}

	// a zig-zag anchor of his: two stretches of arm (tiled sprites) and the fist they push, all off until he attacks
	static StitchesZigZagAnchorScr ZigZag (GameObject anchor) {
		// The anchor is switched off first, so the fist, the arms and the anchor script get their
		// fields before any of them runs.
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
				// Arms are added in order, so arms[i - 1] is already set when arm i is wired: Arm
				// 0 gets null and Arm 1 gets Arm 0's object.
				a.PreviousStrecht = i > 0 ? arms[i - 1].gameObject : null;
				a.NormalGrowSpeed = 3;
				a.DirerVect = new Vector3(1, 1, 0);
				a.StartingOffsetX = 0.3f;
				a.MinScaleX = a.SpriteCompensator = 1;
			});
		}
		// The anchor script is added last and gets the finished arm array, with index 0 as the
		// first stretch.
		StitchesZigZagAnchorScr zig = Add<StitchesZigZagAnchorScr>(anchor);
		zig.ArmScrs = arms;
		return zig;
	}

	// His kicks and punches land on a grounded player; after a round that hit him, a round he dodges fails, so Mr Stitches can fall.
	[Fact]
	public void AfterARoundThatHitThePlayerARoundHeDodgesFails () {
		Explore_Movement m = Rig.Player(-4, 1);
		GameObject go = Obj("Mr Stitches");
		MrStitchesSackFigthScr mr = Stitches(go, 3);
		// Seven blows, indexed 0 to 6 in this order. The index picks each blow's type and
		// animation names below.
		StitchesAttacksBuilder[] blows = { mr.LowKick, mr.HighKick, mr.Hook, mr.HighPunch, mr.GrabHook, mr.LeftPunchCombo, mr.RightPunchCombo };
		for (int i = 0; i < blows.Length; i++) {
			// Indices 0–3 (LowKick, HighKick, Hook, HighPunch) are VulnerabilityAttack, index 4
			// (GrabHook) is ExpulsionAttack, and 5–6 (the two combos) are ComboAttack.
			blows[i].TypeOfAttack = i < 4 ? StitchesAttacksBuilder.TypesOfAttack.VulnerabilityAttack : i == 4 ? StitchesAttacksBuilder.TypesOfAttack.ExpulsionAttack : StitchesAttacksBuilder.TypesOfAttack.ComboAttack;
			// Names carry the index, so each blow's clips are distinct. For example, HighPunch (i
			// = 3) gets "Blow Prep 3" and "Blow 3".
			blows[i].AttackPrepAnim = "Blow Prep " + i; blows[i].AttackAnim = "Blow " + i; blows[i].AttackSuccessAnim = "Blow Hit " + i;
			blows[i].AttackFailAnims = "Blow Miss " + i; blows[i].AttackRecoveryAnim = "Blow Back " + i;
			// Each blow can land only on a Grounded player. The ducking switch below relies on
			// this.
			blows[i].AreasOfHit = new[] { Explore_Movement.PlayerBattleStates.Grounded };
		}
		// Each pair is {index, value} into mr.Values. For example, {12, -100} sets
		// Values[12].ParamValue to -100.
		foreach (int[] v in new[] { new[] { 1, 100000 }, new[] { 7, 0 }, new[] { 8, 0 }, new[] { 12, -100 }, new[] { 14, 2 }, new[] { 15, 2 }, new[] { 16, 0 }, new[] { 17, 2 }, new[] { 18, 2 } })
			mr.Values[v[0]].ParamValue = v[1];
		go.SetActive(true);
		Run(2);
		// Forcing CombatIdle starts his attack rounds without any manager.
		mr.CurrState = Sack.CombatIdle;
		// Waits up to 1000 steps for a round in which both HighKick and HighPunch have Hitted set.
		Assert.True(EngineLoop.RunUntil(() => mr.HighKick.Hitted && mr.HighPunch.Hitted, 1000));
		Assert.True(EngineLoop.RunUntil(() => mr.CurrState == Sack.CombatIdle, 100));
		// A ducking player is outside every blow's AreasOfHit (Grounded only), so the next round
		// is expected to reach Failed.
		m.CurrBattleState = Explore_Movement.PlayerBattleStates.Ducking;
		Assert.True(EngineLoop.RunUntil(() => mr.CurrAttackState == MrStitchesSackFigthScr.AttackStaters.Failed, 1000));
		NoErrors();
	}

	[Fact]
	public void ZigZagArmsGrowUntilTheFistHitsTheFloorThenTheNextStretchGoesOn () {
		Rig.Player();
		GameObject go = Obj("Mr Stitches");
		MrStitchesSackFigthScr mr = Stitches(go, 3);
		// Lifted to y 1.5 so a fist pushed down-diagonally has height to cover before it reaches
		// the floor.
		go.transform.position = new Vector3(3, 1.5f, 0);
		// Both sides are built because the test does not fix which anchor he uses. The asserts
		// below find whichever arm reaches Holding first.
		StitchesZigZagAnchorScr[] zigs = { ZigZag(mr.LeftZigZagAnchor), ZigZag(mr.RightZigZagAnchor) };
		go.SetActive(true);
		Run(2);
		mr.MakeZigZaggingM();
		Assert.Equal(Sack.ZigZagging, mr.CurrState);
		// An anchor counts as landed once its first arm switches to Holding.
		Assert.True(EngineLoop.RunUntil(() => Array.Exists(zigs, z => z.ArmScrs[0].CurrState == StitchesZigZagArmScr.Staters.Holding), 150));
		NoErrors();
		// Array.Find returns the first anchor whose first arm holds. RunUntil has just made sure
		// at least one exists.
		StitchesZigZagAnchorScr down = Array.Find(zigs, z => z.ArmScrs[0].CurrState == StitchesZigZagArmScr.Staters.Holding);
		Vector3 held = down.ArmScrs[0].transform.position;
		// The held stretch ends below y 0.5, well under his y 1.5.
		Assert.True(held.y < 0.5f);
		Assert.True(down.ArmScrs[1].gameObject.activeSelf);
		// Ten more steps: the first stretch does not move while the second keeps Growing.
		Run(10);
		Assert.Equal(held, down.ArmScrs[0].transform.position);
		Assert.Equal(StitchesZigZagArmScr.Staters.Growing, down.ArmScrs[1].CurrState);
	}

	[Fact]
	public void FacingLeftHisZigZagArmsDrawBackWhenThePlayerRunsIntoHim () {
		Rig.Player();
		GameObject go = Obj("Mr Stitches");
		MrStitchesSackFigthScr mr = Stitches(go, 3);
		go.transform.position = new Vector3(3, 1.5f, 0);
		StitchesZigZagAnchorScr[] zigs = { ZigZag(mr.LeftZigZagAnchor), ZigZag(mr.RightZigZagAnchor) };
		go.SetActive(true);
		Run(2);
		// FlipX is set before the attack starts, so the anchors take the ToLeft direction asserted
		// at the end.
		go.GetComponent<tk2dSprite>().FlipX = true;
		mr.MakeZigZaggingM();
		// Thirty steps let the arms extend before the player runs right into him.
		Run(30);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => mr.CurrState != Sack.ZigZagging, 200));
		Input.SetKey(KeyCode.RightArrow, false);
		// Running into him ends the zig-zag in CombatPrepping, not Idle or CombatIdle.
		Assert.Equal(Sack.CombatPrepping, mr.CurrState);
		// Both anchors switch themselves off within 200 steps after he stops zig-zagging.
		Assert.True(EngineLoop.RunUntil(() => !zigs[0].gameObject.activeSelf && !zigs[1].gameObject.activeSelf, 200));
		NoErrors();
		Assert.All(zigs, z => Assert.Equal(StitchesZigZagAnchorScr.Directions.ToLeft, z.Direction));
	}

	// the final fight, paused at its scripted start (StartWaiting), with the masked kids waiting off screen at x = 5
	// and El Salserissimo off, his script holding Mr Stitches
	static StitchesFinalFightManager FinalFight (out DialogScript talk, out GameObject[] kids) {
		Rig.Player();
		GameObject go = Obj("Stitches Final Fight");
		// Rig.Fill is given typeof(FinalFightGregScr) as its extra type. The builder does not read
		// anything else it sets up.
		StitchesFinalFightManager fight = Add<StitchesFinalFightManager>(go, f => Rig.Fill(f, typeof(FinalFightGregScr)));
		fight.PlayerS = null;
		fight.CameraMan = Camera.main.GetComponent<Character_Follow>();
		fight.Values[2].ParamValue = 5;
		// These two keys are what the theory test marks to decide whether every minion was saved.
		fight.MinionsPrefs = new[] { "SavedA", "SavedB" };
		talk = J21_ArenaTests.Talker(fight.DialogObjt, fight.Dialogs);
		Stitches(fight.MrStitches, 2);
		// El Salserissimo's script gets its MrStitches reference before the object is turned off,
		// so it stays off until the fight turns it on.
		Add<FinalFightSalseroScr>(fight.ElSalserissimo, s => s.MrStitches = fight.MrStitches).gameObject.SetActive(false);
		Rig.Hold(fight.FinalAttackBall, true, typeof(FinalAttackSphereScr)).GetComponent<FinalAttackSphereScr>().FinalRecedeTime = 5;
		Box(fight.FinalBlock, 2, trigger: true);
		// The blocker reports back to this fight manager. The final-blow test uses this.
		Rig.Hold(fight.FinalBlock, false, typeof(FinalFightBlockerScr)).GetComponent<FinalFightBlockerScr>().Manager = fight;
		kids = new GameObject[2];
		for (int i = 0; i < kids.Length; i++) {
			kids[i] = Obj("Masked Kid " + i, x: 5);
			Add<tk2dSpriteAnimator>(kids[i]);
			Add<FinalKidsMoverScr>(kids[i], k => { k.TargetX = 2; k.MoveSpeed = 5; });
		}
		// The out parameter is copied to a local because C# lambdas cannot capture out parameters.
		GameObject[] little = kids;
		fight.KidsManager = Add<FinalKidsManagerScr>(Obj("Masked Kids"), k => k.LittleOnes = little);
		fight.KidsManager.gameObject.SetActive(true);
		go.SetActive(true);
		Run(3);
		// After three steps the fight waits at StartWaiting. Tests then jump it to the state they
		// check by setting CurrState.
		Assert.Equal(StitchesFinalFightManager.Staters.StartWaiting, fight.CurrState);
		return fight;
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void MaskedKidsComeAfterTBursTalkOnlyIfEveryMinionWasSaved (bool allSaved) {
		// SavedA is always marked; SavedB follows the case, so allSaved false means one of the two
		// MinionsPrefs keys is unmarked.
		PlayerPrefs.SetInt("SavedA", 1);
		PlayerPrefs.SetInt("SavedB", allSaved ? 1 : 0);
		StitchesFinalFightManager fight = FinalFight(out DialogScript talk, out GameObject[] kids);
		// Jumping to T_BurTalking skips everything before it; two steps are enough for the branch
		// to be taken.
		fight.CurrState = StitchesFinalFightManager.Staters.T_BurTalking;
		Run(2);
		// The kids are activated only in the all-saved case.
		Assert.Equal(allSaved, kids[0].activeSelf && kids[1].activeSelf);
		if (!allSaved) {
			// Without every minion saved, the kids are skipped: the fight goes straight to
			// FinalAttackExploding with the ball already Receding.
			Assert.Equal(StitchesFinalFightManager.Staters.FinalAttackExploding, fight.CurrState);
			Assert.Equal(FinalAttackSphereScr.Staters.Receding, fight.FinalAttackBall.GetComponent<FinalAttackSphereScr>().CurrState);
			return;
		}
		Assert.Equal(StitchesFinalFightManager.Staters.MaskedKidsArriving, fight.CurrState);
		Assert.True(EngineLoop.RunUntil(() => fight.CurrState == StitchesFinalFightManager.Staters.MaskedKidsTalking, 100));
		NoErrors();
		// The kids start at x 5 and are asserted to be left of x 2, their TargetX, by the time the
		// talk starts.
		Assert.True(kids[0].transform.position.x < 2 && kids[1].transform.position.x < 2);
		Assert.Same(fight.Dialogs[22].Dialogs, talk.Dialogs);
		J21_ArenaTests.ReadOut(talk);
		Run(2);
		// After the kids' talk, the fight reaches the same FinalAttackExploding state as the
		// not-all-saved case.
		Assert.Equal(StitchesFinalFightManager.Staters.FinalAttackExploding, fight.CurrState);
	}

	[Fact]
	public void AfterStitchesSadTalkTheInteractKeyAtTheFinalBlockHoldsTheFinalBlow () {
		StitchesFinalFightManager fight = FinalFight(out DialogScript talk, out GameObject[] kids);
		fight.Values[25].ParamValue = 0.5f;
		// The fight is put into StitchesSadDialog with Dialogs[14] loaded into the talker by hand,
		// then read out.
		fight.CurrState = StitchesFinalFightManager.Staters.StitchesSadDialog;
		talk.Dialogs = fight.Dialogs[14].Dialogs;
		talk.enabled = true;
		J21_ArenaTests.ReadOut(talk);
		Run(2);
		// Ending the sad talk moves the fight to AwaitingFinalBlow and turns on the final block.
		Assert.Equal(StitchesFinalFightManager.Staters.AwaitingFinalBlow, fight.CurrState);
		Assert.True(fight.FinalBlock.activeSelf);
		FinalFightBlockerScr blocker = fight.FinalBlock.GetComponent<FinalFightBlockerScr>();
		// Ten steps of right arrow, then ten idle steps, bring the player to the block before the
		// Return press.
		Press(KeyCode.RightArrow, 10);
		Run(10);
		Press(KeyCode.Return);
		NoErrors();
		// Using the block turns it Unuseable, and the fight moves to FinalBlowHolding with the
		// player in the Other state.
		Assert.Equal(FinalFightBlockerScr.Staters.Unuseable, blocker.CurrState);
		Assert.Equal(StitchesFinalFightManager.Staters.FinalBlowHolding, fight.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Other, GameObject.FindWithTag("Player").GetComponent<Explore_Movement>().Over_State);
		// The hold lasts at most 50 steps before ElizabethDropping begins.
		Assert.True(EngineLoop.RunUntil(() => fight.CurrState == StitchesFinalFightManager.Staters.ElizabethDropping, 50));
		NoErrors();
	}

	/// <summary>
	/// Wraps each float in a FloatsBuilder, keeping argument order. For example, Vals(0.2f) gives a
	/// one-entry list whose [0].ParamValue is 0.2.
	/// </summary>
	static List<FloatsBuilder> Vals (params float[] v) {
		return new List<FloatsBuilder>(Array.ConvertAll(v, f => new FloatsBuilder { ParamValue = f }));
	}

	/// <summary>
	/// Same as Vals, for the clip-name lists the scripts read as Anims.
	/// </summary>
	static List<StringsBuilder> Names (params string[] v) {
		return new List<StringsBuilder>(Array.ConvertAll(v, t => new StringsBuilder { Text = t }));
	}

	/// <summary>
	/// Name of the clip the object's tk2dSpriteAnimator is on now. The asserts compare it with the
	/// names given through Names or Loop.
	/// </summary>
	static string Clip (Component c) {
		return c.GetComponent<tk2dSpriteAnimator>().CurrentClip.name;
	}

	// clips its library holds as loops (ones that never complete)
	static void Loop (Component c, params string[] names) {
		// The library is replaced, so only the named clips exist. Each clip has four unset frame
		// slots and Loop wrap mode.
		c.GetComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation { clips = Array.ConvertAll(names, n => new tk2dSpriteAnimationClip { name = n,
			frames = new tk2dSpriteAnimationFrame[4], wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop }) };
	}

	/// <summary>
	/// Builds a sprite and an animator, adds T with the wire callback filling its fields, then
	/// activates the object at once.
	/// </summary>
	static T Walker<T> (string name, float x, Action<T> wire) where T : MonoBehaviour {
		GameObject go = Obj(name, x: x, y: 1);
		Add<tk2dSprite>(go);
		Add<tk2dSpriteAnimator>(go);
		T c = Add(go, wire);
		go.SetActive(true);
		return c;
	}

	[Fact]
	public void TheWalkersStopAtTheirMarksAndThePuzzleManAppearsThenFliesAtThePlayer () {
		Explore_Movement m = Rig.Player(-3, 1);
		// Cereza starts at x 3 and walks left to stop at MinX 1, switching from her walk clip to
		// her idle clip.
		FirstSackDefeatCerezaScr cereza = Walker<FirstSackDefeatCerezaScr>("Cereza", 3, c => { c.MinX = 1; c.MoveSpeed = 5; c.MovingAnim = "Cereza Walk"; c.IdleAnim = "Cereza Idle"; });
		FinalTimsScr tims = Walker<FinalTimsScr>("Tims", -6, t => { t.MoveSpeed = 5; t.TargetX = -5; });
		// Tims is switched off while TheTimsAnimsScr is added and disabled, then switched back on.
		// Arriving should disable tims and enable the anims script.
		tims.gameObject.SetActive(false);
		TheTimsAnimsScr timsAnims = Rig.Fill(tims.gameObject.AddComponent<TheTimsAnimsScr>(), typeof(DialogScript));
		timsAnims.enabled = false;
		tims.gameObject.SetActive(true);
		FinalTBurScr tbur = Walker<FinalTBurScr>("T-Bur", 6, t => { t.Anims = Names("TBur Walk", "TBur Idle"); t.Values = Vals(0, 0, 0.1f, 5, 4, 0.3f);
			// The dust object is made an asset so the copies T-Bur makes can be counted by their
			// "Dust" tag.
			t.RightDuster = Obj("Dust", "Dust").transform; EngineLoop.MakeAsset(t.RightDuster.gameObject); });
		FinalStitchPuzzleManScr puzzle = Walker<FinalStitchPuzzleManScr>("Puzzle Stitches", 3, p => { p.Anims = Names("Puzzle Appear", "Puzzle Angry"); p.Values = Vals(6); });
		Box(puzzle.gameObject, 0.5f, trigger: true);
		// The angry clip loops, so it stays the current clip for the assert below.
		Loop(puzzle, "Puzzle Angry");
		Run(2);
		Assert.Equal("Cereza Walk", Clip(cereza));
		Assert.Equal(FinalStitchPuzzleManScr.Staters.AngryIdling, puzzle.CurrState);
		Assert.Equal("Puzzle Angry", Clip(puzzle));
		Assert.Equal("TBur Walk", Clip(tbur));
		Run(30);
		Assert.Equal(FirstSackDefeatCerezaScr.Staters.Arrived, cereza.CurrState);
		Assert.Equal("Cereza Idle", Clip(cereza));
		// She stops within 0.15 of MinX 1.
		Assert.InRange(cereza.transform.position.x, 0.85f, 1);
		Assert.False(tims.enabled);
		Assert.True(timsAnims.enabled);
		// Tims stops within 0.15 past his TargetX of -5, coming from -6.
		Assert.InRange(tims.transform.position.x, -5, -4.85f);
		Assert.Equal(FinalTBurScr.Staters.AwaitingArrival, tbur.CurrState);
		Assert.Equal("TBur Idle", Clip(tbur));
		// 3 to 5 dust copies were left during T-Bur's 30-step walk.
		Assert.InRange(GameObject.FindGameObjectsWithTag("Dust").Length, 3, 5);
		Run(15);
		Assert.Equal(FinalTBurScr.Staters.AtPos, tbur.CurrState);
		// After his attack he is expected to fly from x 3 to the player at x -3. The asserts take
		// reaching x < -1.5 and y < 1.2 as arrival.
		puzzle.MakeAttackM();
		Assert.True(EngineLoop.RunUntil(() => puzzle.CurrState == FinalStitchPuzzleManScr.Staters.AtPlayer, 100));
		NoErrors();
		Vector3 at = puzzle.transform.position;
		Assert.True(at.x < -1.5f && at.y < 1.2f);
		Run(5);
		// Once AtPlayer he stays put.
		Assert.Equal(at, puzzle.transform.position);
	}

	[Fact]
	public void TheCameraWidensWhileFollowingAnotherTheAblerGlowsNearThePlayerAndRaysAndShotAnchorsGrowAndGo () {
		Explore_Movement m = Rig.Player(0, 1);
		Character_Follow cam = Camera.main.GetComponent<Character_Follow>();
		FinalFightCameraOtherHelper help = cam.gameObject.AddComponent<FinalFightCameraOtherHelper>();
		help.MinX_Adder = 2;
		help.MaxX_Adder = 3;
		GameObject abler = Obj("Fight Abler", x: 4, y: 1);
		Box(abler, 2, trigger: true);
		ParticleSystem glow = Add<ParticleSystem>(abler);
		Add<FinalFightFigthAblerScr>(abler, a => a.Offset = 0.5f);
		abler.SetActive(true);
		Run(2);
		// Two steps after activation the abler has removed its own BoxCollider, and the glow is
		// off.
		Assert.Null(abler.GetComponent<BoxCollider>());
		Assert.False(glow.isPlaying);
		cam.OtherToFollow = abler;
		cam.CurrentStates = Character_Follow.CameraStates.FollowingOther;
		m.transform.position = new Vector3(2.6f, 1, 0);
		Run(1);
		// Following the other object widens the bounds by the adders: -1000 - 2 = -1002 and 1000 +
		// 3 = 1003, where ±1000 are the bounds seen once following the player again.
		Assert.Equal(new[] { -1002f, 1003f }, new[] { cam.MinX, cam.MaxX });
		// The player at x 2.6 is 1.4 from the abler at x 4, and the glow plays.
		Assert.True(glow.isPlaying);
		cam.CurrentStates = Character_Follow.CameraStates.FollowingPlayer;
		m.transform.position = new Vector3(5.6f, 1, 0);
		Run(1);
		Assert.Equal(new[] { -1000f, 1000f }, new[] { cam.MinX, cam.MaxX });
		// Back to following the player, with the player at 5.6, the bounds return to ±1000 and the
		// glow stops.
		Assert.False(glow.isPlaying);
		// a bomb's ray: turned at random, grows to a random size in its grow time, flickering between its colours
		GameObject ray = Obj("Ray", x: 1, y: 1);
		Color[] colours = { Color.red, Color.yellow };
		StitchtBombRayScr r = Add<StitchtBombRayScr>(ray, b => { b.MinSizer = new Vector2(1, 2); b.MaxSizer = new Vector2(2, 3); b.MinGrowTime = 0.2f; b.MaxGrowTime = 0.4f;
			b.RayColors = colours; });
		Add<tk2dSprite>(ray);
		ray.SetActive(true);
		Run(25);
		Vector3 size = ray.transform.localScale;
		// The random scale stays within MinSizer (1, 2) and MaxSizer (2, 3) on each axis.
		Assert.True(size.x >= 1 && size.x <= 2 && size.y >= 2 && size.y <= 3);
		// The ray moves out from (1, 1) by 1.1 to 1.2 times its height. For example, a scale y of
		// 2.5 puts it 2.75 to 3 away.
		Assert.InRange((ray.transform.localPosition - new Vector3(1, 1, 0)).magnitude, size.y * 1.1f, size.y * 1.2f);
		Assert.Contains(ray.GetComponent<tk2dSprite>().color, colours);
		// a shot anchor: grows in at the centre height, flies its way, shrinks past its end x and is gone; its shots come back on
		GameObject shot = Obj("Shot");
		shot.SetActive(true);
		GameObject anchor = Obj("Anchor", x: 2, y: 0);
		StitchesShootingAnchorScr a2 = Add<StitchesShootingAnchorScr>(anchor, a => { a.CenterHeigh = 1.5f; a.TargetSize = Vector3.one; a.Projectiles = new[] { shot };
			a.Direction = StitchesShootingAnchorScr.Directions.GoingLeft; a.Values = Vals(0.1f, -2, 8, 10, 10); });
		// The shot is switched off after the anchor is wired. Activating the anchor is what turns
		// it back on, as the next assert shows.
		shot.SetActive(false);
		anchor.SetActive(true);
		Assert.True(shot.activeSelf);
		// The anchor starts at zero scale and grows toward TargetSize.
		Assert.Equal(Vector3.zero, anchor.transform.localScale);
		Run(5);
		Assert.Equal(StitchesShootingAnchorScr.Staters.Growing, a2.CurrState);
		// While still growing it has moved left from x 2 and up from y 0 toward CenterHeigh 1.5.
		Assert.True(anchor.transform.position.x < 2 && anchor.transform.position.y > 1);
		Assert.True(EngineLoop.RunUntil(() => a2.CurrState == StitchesShootingAnchorScr.Staters.Shrinking, 100));
		Assert.True(anchor.transform.position.x <= -2);
		// Unity's == treats a destroyed object as null, so this waits for the anchor to destroy
		// itself.
		Assert.True(EngineLoop.RunUntil(() => anchor == null, 100));
		NoErrors();
	}

	[Fact]
	public void InTheFourthCloseFightTheManagerHandsSalserosBlowMrStitchesThenAfterSalserosTalkTheFinalTriggerIsOn () {
		// The kids are not used here, so the out value is discarded.
		StitchesFinalFightManager fight = FinalFight(out DialogScript talk, out _);
		Explore_Movement m = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
		GameObject mr = fight.MrStitches;
		MrStitchesSackFigthScr sack = mr.GetComponent<MrStitchesSackFigthScr>();
		FinalFightSalseroScr salsa = fight.ElSalserissimo.GetComponent<FinalFightSalseroScr>();
		GameObject side = Obj("Side Salsero", x: 3, y: 0), back = Obj("Back Salsero", x: 0, y: -2);
		salsa.SideSalsero = side;
		salsa.BackSalsero = back;
		Add<tk2dSprite>(side);
		Add<tk2dSpriteAnimator>(side);
		ParticleSystem puff = Add<ParticleSystem>(side);
		FinalSideSalseroScr blower = Add<FinalSideSalseroScr>(side, s => { s.Manager = salsa; s.Particler = puff;
			s.Anims = Names("Salsero Idle", "Salsero Raise", "Salsero Blow"); s.Values = Vals(0, 0, 5, 1, 0.2f, 0.4f, 0, 6, 0.2f); });
		// The idle and blow clips loop; "Salsero Raise" is not in the library.
		Loop(blower, "Salsero Idle", "Salsero Blow");
		FinalBackSalseroScr riser = Add<FinalBackSalseroScr>(back, s => s.Values = Vals(0, 0, 5, 0, -3));
		// The trigger is off from the start, so its later activation is visible as coming from the
		// end of Salsero's talk.
		fight.FinalTrigger.SetActive(false);
		mr.SetActive(true);
		m.Over_State = Explore_Movement.Player_States.Fighting;
		// With the player fighting, OutsideFighting4 moves on to CloseFighting4 within two steps
		// and the side salsero comes on.
		fight.CurrState = StitchesFinalFightManager.Staters.OutsideFighting4;
		Run(2);
		Assert.Equal(StitchesFinalFightManager.Staters.CloseFighting4, fight.CurrState);
		Assert.True(side.activeSelf);
		Assert.False(puff.isPlaying);
		// once he blows, the manager hands him Mr Stitches
		Assert.True(EngineLoop.RunUntil(() => fight.CurrState == StitchesFinalFightManager.Staters.SalseroAttacking, 60));
		NoErrors();
		Assert.Equal(FinalSideSalseroScr.Staters.Blowing, blower.CurrState);
		Assert.True(blower.Hitted);
		// When the blow lands, Mr Stitches is BeingPushed, the player is set to Other, and the
		// particle puff plays.
		Assert.Equal(Sack.BeingPushed, sack.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Other, m.Over_State);
		Assert.True(puff.isPlaying);
		Assert.Equal("Salsero Blow", Clip(blower));
		Run(10);
		// Ten steps into the push he is between x 2 and 5, moving right from x 2.
		Assert.InRange(mr.transform.position.x, 2, 5);
		Assert.True(EngineLoop.RunUntil(() => blower.CurrState == FinalSideSalseroScr.Staters.AfterAttackHold, 20));
		NoErrors();
		// The push ends with him FinalDefeated, flipped, at x 5.7 to 6, and the puff stopped.
		Assert.Equal(Sack.FinalDefeated, sack.CurrState);
		Assert.True(mr.GetComponent<tk2dSprite>().FlipX);
		Assert.InRange(mr.transform.position.x, 5.7f, 6);
		Assert.False(puff.isPlaying);
		Assert.True(EngineLoop.RunUntil(() => fight.CurrState == StitchesFinalFightManager.Staters.SalseroTalking, 200));
		NoErrors();
		Assert.False(side.activeSelf);
		Assert.Equal(FinalBackSalseroScr.Staters.AtTop, riser.CurrState);
		// During Salsero's talk (Dialogs[10]) the player is Interacting, the side salsero is off
		// and the back salsero is AtTop.
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		Assert.Same(fight.Dialogs[10].Dialogs, talk.Dialogs);
		Assert.False(fight.FinalTrigger.activeSelf);
		J21_ArenaTests.ReadOut(talk);
		Run(2);
		// Only after the talk is read out is the final trigger turned on and AwaitingFinalPlayer
		// reached.
		Assert.Equal(StitchesFinalFightManager.Staters.AwaitingFinalPlayer, fight.CurrState);
		Assert.True(fight.FinalTrigger.activeSelf);
		// Descending is set by hand; the back salsero then switches itself off within 60 steps.
		riser.CurrState = FinalBackSalseroScr.Staters.Descending;
		Assert.True(EngineLoop.RunUntil(() => !back.activeSelf, 60));
		NoErrors();
	}

	[Fact]
	public void GregsLanceCarriesMrStitchesOffAndAGregPieceFollowsTheHeadThenSwingsIntoHim () {
		Explore_Movement m = Rig.Player(-4, 1);
		MeshRenderer body = m.gameObject.AddComponent<MeshRenderer>();
		GameObject go = Obj("Mr Stitches");
		MrStitchesSackFigthScr mr = Stitches(go, 1);
		go.SetActive(true);
		GameObject lance = Obj("Greg Lance");
		Add<FinalGregLanceScr>(lance, l => { l.MrStitches = go; l.Values = Vals(-3, 0.2f, 0.5f, 5, 4, 6); });
		lance.SetActive(true);
		Run(1);
		// One step in, the lance is at (-1.9, 1.2, 0.01) to within the Vec tolerance of 0.02.
		Assert.Equal(new Vector3(-1.9f, 1.2f, 0.01f), lance.transform.position, new Vec());
		// The lance carries him from x 1 to between x 4 and 4.7, where he ends PushStanding and
		// flipped.
		Assert.True(EngineLoop.RunUntil(() => mr.CurrState == Sack.PushStanding, 100));
		NoErrors();
		Assert.InRange(go.transform.position.x, 4, 4.7f);
		Assert.True(go.GetComponent<tk2dSprite>().FlipX);
		Vector3 left = go.transform.position;
		// The lance flies on past x 6 and switches itself off, leaving him where it dropped him.
		Assert.True(EngineLoop.RunUntil(() => !lance.activeSelf, 40));
		Assert.True(lance.transform.position.x > 6);
		Assert.Equal(left, go.transform.position);
		// a piece of Greg trails his head, flipping with it, until it is sent against Mr Stitches
		go.transform.position = new Vector3(1, 1, 0);
		GameObject head = Obj("Greg Head", x: -1, y: 2);
		tk2dSprite face = Add<tk2dSprite>(head);
		head.SetActive(true);
		GameObject bit = Obj("Greg Piece");
		Add<tk2dSprite>(bit);
		Add<tk2dSpriteAnimator>(bit);
		Box(bit, 0.3f);
		FinalGregPieceScr piece = Add<FinalGregPieceScr>(bit, g => { g.MrStitches = go; g.HeadObjt = head; g.UnflippedFollowingOffset = new Vector3(0.5f, 0.2f, 0.1f);
			g.FlippedFollowingOffset = new Vector3(-0.5f, 0.2f, 0); g.StitchDirOffset = Vector3.right; g.UnflippedAnims = Names("Piece", "Piece Hit"); g.FlippedAnims = Names("Piece F", "Piece Hit F");
			g.Values = Vals(0, 0, 0, 0.5f, 0.5f, 1, 1, 0.2f, 0.2f, 1.5f, 30, 4, 0.3f, 0.5f); });
		bit.SetActive(true);
		Run(10);
		// Unflipped, x and y follow the head at (-1, 2) plus the offset: -1 + 0.5 = -0.5 and 2 +
		// 0.2 = 2.2.
		Assert.Equal(new Vector3(-0.5f, 2.2f, -0.1f), bit.transform.position, new Vec());
		// The collider stays off while the piece only follows.
		Assert.False(bit.collider.enabled);
		face.FlipX = true;
		Run(10);
		// Flipping the head moves the piece to the flipped offset, -1 - 0.5 = -1.5, and to the
		// flipped clip set.
		Assert.Equal(new Vector3(-1.5f, 2.2f, 0.1f), bit.transform.position, new Vec());
		Assert.Equal("Piece F", Clip(piece));
		piece.MakeAttackPreppingM(go);
		Assert.True(EngineLoop.RunUntil(() => piece.CurrState == FinalGregPieceScr.Staters.AttackHolding, 20));
		// Precision 1 compares after rounding to one decimal. The piece holds at about x 2.5,
		// unflipped, facing Mr Stitches at x 1.
		Assert.Equal(2.5f, bit.transform.position.x, 1);
		Assert.False(bit.GetComponent<tk2dSprite>().FlipX);
		// The player's renderer is switched off before the swing; the asserts below find it on
		// again by the time of the hit.
		body.enabled = false;
		piece.MakeAttackingM();
		// The attack turns the collider on as a trigger, and the piece moves right from 2.5 with
		// the unflipped hit clip.
		Assert.True(bit.collider.enabled && bit.collider.isTrigger);
		Run(5);
		Assert.True(bit.transform.position.x > 2.5f);
		Assert.Equal("Piece Hit", Clip(piece));
		Assert.True(EngineLoop.RunUntil(() => piece.Hitted, 60));
		// The hit sets Mr Stitches to BeingPushed.
		Assert.Equal(Sack.BeingPushed, mr.CurrState);
		Assert.True(body.enabled);
		Assert.True(EngineLoop.RunUntil(() => piece.CurrState == FinalGregPieceScr.Staters.Idle, 60));
		NoErrors();
		// The piece goes back to Idle left of x -0.4, near the head, with its rotation reset.
		Assert.True(bit.transform.position.x < -0.4f);
		Assert.Equal(Quaternion.identity, bit.transform.rotation);
	}

	/// <summary>
	/// Vector equality within 0.02. GetHashCode is constant, so vectors that count as equal can
	/// never differ by hash.
	/// </summary>
	class Vec : System.Collections.Generic.IEqualityComparer<Vector3> {
		public bool Equals (Vector3 a, Vector3 b) { return (a - b).magnitude < 0.02f; }
		public int GetHashCode (Vector3 v) { return 0; }
	}

	[Fact]
	public void CerezaLandsRisesThenTacklesMrStitchesAcrossWhileThePlayerFightsAndIdlesFacingHim () {
		Explore_Movement m = Rig.Player(-5, 1);
		GameObject mr = Obj("Mr Stitches", "Enemy", 2, 1);
		Box(mr, 0.5f);
		mr.SetActive(true);
		GameObject go = Obj("Cereza", x: 0, y: 3);
		Add<tk2dSprite>(go);
		Add<tk2dSpriteAnimator>(go);
		// Gravity starts off; the landing below is made by moving her by hand.
		Add<Rigidbody>(go).useGravity = false;
		Box(go, 0.8f);
		FinalFightCerezaScr cereza = Add<FinalFightCerezaScr>(go, c => { c.MrStitches = mr; c.CurrState = FinalFightCerezaScr.Staters.Dropping;
			c.BackRisingStartPos = new Vector3(4, 1, 0); c.TackleStaringPos = new Vector3(6, 1, 0); c.CarryingOffset = new Vector2(-0.3f, 0.5f); c.BackIdlingPos = new Vector3(5, 4, 0);
			c.Anims = Names("Carried", "Falling", "Idle", "Rise", "Tackle"); c.Values = Vals(0, 0, 5, 4, 0.2f, -3, 6); });
		go.SetActive(true);
		Run(2);
		Assert.Equal("Falling", Clip(cereza));
		Assert.True(go.GetComponent<tk2dSprite>().FlipX);
		// She is placed at y 0.5, and one step later she is in PreCombatIdling with the idle clip.
		go.transform.position = new Vector3(0, 0.5f, 0);
		Run(1);
		Assert.Equal(FinalFightCerezaScr.Staters.PreCombatIdling, cereza.CurrState);
		Assert.Equal("Idle", Clip(cereza));
		// Gravity is switched on before FirstRise. The rise is expected to turn it off again and
		// stop at y 4 to 4.2.
		go.rigidbody.useGravity = true;
		cereza.CurrState = FinalFightCerezaScr.Staters.FirstRise;
		Assert.True(EngineLoop.RunUntil(() => cereza.CurrState == FinalFightCerezaScr.Staters.AwaitingTurn, 60));
		Assert.False(go.rigidbody.useGravity);
		Assert.InRange(go.transform.position.y, 4, 4.2f);
		cereza.MakeAttackRiseM();
		// The attack rise turns her collider off at once.
		Assert.False(go.collider.enabled);
		Assert.True(EngineLoop.RunUntil(() => cereza.CurrState == FinalFightCerezaScr.Staters.AwaitingTackle, 60));
		// She waits in AwaitingTackle for 20 steps while the player is not Fighting. Setting
		// Fighting starts the tackle within one step and turns the collider back on.
		Run(20);
		Assert.Equal(FinalFightCerezaScr.Staters.AwaitingTackle, cereza.CurrState);
		m.Over_State = Explore_Movement.Player_States.Fighting;
		Run(1);
		Assert.Equal(FinalFightCerezaScr.Staters.Tackling, cereza.CurrState);
		Assert.True(go.collider.enabled);
		Assert.True(EngineLoop.RunUntil(() => cereza.Hitted, 60));
		// The tackle's hit sets the player to Interacting and forces left true, right false.
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		Assert.True(m.left && !m.right);
		Run(5);
		// While carried, Mr Stitches sits at Cereza's position plus CarryingOffset (-0.3, 0.5).
		Assert.Equal(go.transform.position + new Vector3(-0.3f, 0.5f, 0), mr.transform.position, new Vec());
		Assert.True(EngineLoop.RunUntil(() => cereza.CurrState == FinalFightCerezaScr.Staters.BackIdling, 100));
		NoErrors();
		// She drops him at y 1, to three decimals, and left of x -2.5, then returns to BackIdling.
		Assert.Equal(1, mr.transform.position.y, 3);
		Assert.True(mr.transform.position.x < -2.5f);
		Run(1);
		Assert.True(go.GetComponent<tk2dSprite>().FlipX);
		Assert.Equal("Idle", Clip(cereza));
	}

	[Fact]
	public void AlexandriaAppearsTacklesMrStitchesOverAndDropsHimThenWaitsAtTheBack () {
		Rig.Player(-5, 1).gameObject.AddComponent<MeshRenderer>();
		GameObject go = Obj("Mr Stitches", "Enemy");
		MrStitchesSackFigthScr mr = Stitches(go, 0);
		go.SetActive(true);
		GameObject alex = Obj("Alexandria II", x: -6, y: 6);
		Add<tk2dSprite>(alex);
		Add<tk2dSpriteAnimator>(alex);
		// The trigger box starts disabled and the body is kinematic; the approach is expected to
		// turn the box on.
		Box(alex, 0.8f, trigger: true).enabled = false;
		Add<Rigidbody>(alex).isKinematic = true;
		StitchesFinalFightAlexandriaScr a = Add<StitchesFinalFightAlexandriaScr>(alex, s => { s.MrStitches = go; s.AppearingPos = new Vector2(-4, 3); s.TacklePreppingPos1 = new Vector2(-3, 1);
			s.BackIdlingPos = new Vector2(-2, 4); s.TackledOffset = new Vector3(0.2f, 0.3f, 0); s.Anims = Names("Alex Fly", "Alex Tackle");
			s.Values = Vals(0, 0, 0.05f, 0.5f, 0.2f, 0.8f, 0.2f, 0.2f, 0.2f, 6, 5, 0.2f, 3); });
		alex.SetActive(true);
		Run(1);
		mr.CurrState = Sack.CombatIdle;
		// After one step she is at z 0.5, and at Tackle1Holding she is at z 0.2 with the collider
		// on.
		Assert.Equal(0.5f, alex.transform.position.z);
		Assert.True(alex.GetComponent<tk2dSprite>().FlipX);
		Assert.True(EngineLoop.RunUntil(() => a.CurrState == StitchesFinalFightAlexandriaScr.Staters.Tackle1Holding, 100));
		NoErrors();
		Assert.True(alex.collider.enabled);
		Assert.Equal(0.2f, alex.transform.position.z);
		// She keeps Tackle1Holding until the test sets Tackle1.
		Run(5);
		Assert.Equal(StitchesFinalFightAlexandriaScr.Staters.Tackle1Holding, a.CurrState);
		a.CurrState = StitchesFinalFightAlexandriaScr.Staters.Tackle1;
		Assert.True(EngineLoop.RunUntil(() => a.Hitted, 60));
		Run(2);
		Assert.Equal("Alex Tackle", Clip(a));
		// While tackled, Mr Stitches sits at her x + 0.2 and y + 0.3 with z 0, which is
		// TackledOffset with z dropped.
		Assert.Equal(new Vector3(alex.transform.position.x + 0.2f, alex.transform.position.y + 0.3f, 0), go.transform.position, new Vec());
		Assert.True(EngineLoop.RunUntil(() => a.CurrState == StitchesFinalFightAlexandriaScr.Staters.MovingToBack, 60));
		// She drops him at y 1, x 3 to 3.3, and turns her collider off while moving to the back.
		Assert.Equal(1, go.transform.position.y, 3);
		Assert.InRange(go.transform.position.x, 3, 3.3f);
		Assert.False(alex.collider.enabled);
		Assert.True(EngineLoop.RunUntil(() => a.CurrState == StitchesFinalFightAlexandriaScr.Staters.BackIdling, 100));
		Run(1);
		NoErrors();
		Assert.True(alex.GetComponent<tk2dSprite>().FlipX);
		Assert.Equal("Alex Fly", Clip(a));
	}

	[Fact]
	public void SecondPhaseCerezaTalkedToFliesDownToSetEveryBombThenFallsByThePlayerAndTalks () {
		Explore_Movement m = Rig.Player(0, 1);
		GameObject go = Obj("Mr Stitches Fight Manager");
		MrStitchesFightManagerScr fight = Add<MrStitchesFightManagerScr>(go, f => Rig.Fill(f));
		DialogScript talk = J21_ArenaTests.Talker(fight.DialogObjt, fight.Dialogs);
		MrShadowManagerScr shadow = Rig.Fill(Add<MrShadowManagerScr>(fight.MrShadow), typeof(MrStitchesFightManagerScr));
		Rig.Hold(shadow.MrBack, false, typeof(tk2dSprite), typeof(MrShadowBackPatrolScr));
		shadow.Values[2].ParamValue = shadow.Values[3].ParamValue = 10;
		fight.MrShadow.SetActive(true);
		// The manager starts at LookingForCerezaPhase2, so talking to Cereza is what moves it on.
		fight.CurrFightState = Fight.LookingForCerezaPhase2;
		GameObject[] bombs = { Obj("Bomb A", x: 3, y: 1), Obj("Bomb B", x: -1, y: 1) };
		foreach (GameObject b in bombs)
			Add<StitchesBombScr>(b, s => { s.Anims = Names("Bomb Off", "Bomb On", "Bomb Boom"); s.Values = Vals(0.2f); }).gameObject.AddComponent<tk2dSpriteAnimator>();
		GameObject c = Obj("Phase 2 Cereza", x: 1, y: 1);
		Add<tk2dSprite>(c);
		Add<tk2dSpriteAnimator>(c);
		// A size-2 trigger at x 1 covers the player at x 0, so Return can start the talk without
		// moving.
		Box(c, 2, trigger: true);
		GameObject icon = Obj("Talk Icon");
		icon.transform.parent = c.transform;
		StitchesSecondPhaseCerezaScr cereza = Add<StitchesSecondPhaseCerezaScr>(c, s => { s.Manager = fight; s.ShadowManager = shadow; s.TalkIcon = icon; s.Bombs = bombs;
			s.LeftDuster = Obj("Dust L", "Dust").transform; s.RightDuster = Obj("Dust R", "Dust").transform;
			s.Anims = Names("C Idle", "C Rise", "C Fall", "C Walk", "C Place", "C Land");
			s.Values = Vals(0, 0, 1, 1, 1, 3, 0, -0.5f, 10, 0.1f, 0.1f, 10, 5, 0.1f, 1.5f); });
		EngineLoop.MakeAsset(cereza.LeftDuster.gameObject);
		EngineLoop.MakeAsset(cereza.RightDuster.gameObject);
		// Loops the walk, idle, rise and fall clips; the library then has no "C Place" or "C
		// Land".
		Loop(cereza, "C Idle", "C Rise", "C Fall", "C Walk");
		go.SetActive(true);
		c.SetActive(true);
		Run(3);
		Assert.Equal(StitchesSecondPhaseCerezaScr.Staters.AwaitingPlayer, cereza.CurrState);
		Assert.True(icon.activeSelf);
		// Return starts Dialogs[4] under SecondPhaseDialogging2, disables Cereza's box and flips
		// her.
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(Fight.SecondPhaseDialogging2, fight.CurrFightState);
		Assert.Same(fight.Dialogs[4].Dialogs, talk.Dialogs);
		Assert.Equal(StitchesSecondPhaseCerezaScr.Staters.FirstTalking, cereza.CurrState);
		Assert.False(c.GetComponent<BoxCollider>().enabled);
		Assert.True(c.GetComponent<tk2dSprite>().FlipX);
		J21_ArenaTests.ReadOut(talk);
		Run(2);
		Assert.False(icon.activeSelf);
		Assert.Equal(StitchesSecondPhaseCerezaScr.Staters.Rising, cereza.CurrState);
		// After the talk the icon goes off and she Rises with her z set to -0.5.
		Assert.Equal(-0.5f, c.transform.position.z);
		// She turns on each bomb in Bombs within 300 steps, then reaches Done.
		Assert.True(EngineLoop.RunUntil(() => Array.TrueForAll(bombs, b => b.activeSelf), 300));
		Assert.True(EngineLoop.RunUntil(() => cereza.CurrState == StitchesSecondPhaseCerezaScr.Staters.Done, 300));
		NoErrors();
		Assert.All(cereza.BombsScrs, b => Assert.Equal(StitchesBombScr.Staters.IdleOn, b.CurrState));
		// She ends 1.5 to the right of the player, at y 1, and the manager moves on to
		// SecondPhaseCerezaDialogging with Dialogs[5].
		Assert.Equal(new Vector3(m.transform.position.x + 1.5f, 1, 0), c.transform.position, new Vec());
		Assert.Equal(Fight.SecondPhaseCerezaDialogging, fight.CurrFightState);
		Assert.Same(fight.Dialogs[5].Dialogs, talk.Dialogs);
		Assert.Equal(MrShadowManagerScr.StalkingModes.BackIdling, shadow.StalkMode);
		// The two dusters have left at least six tagged copies by now.
		Assert.True(GameObject.FindGameObjectsWithTag("Dust").Length >= 6);
		// Calling ExplodeThemFokas switches both bombs off within 20 steps.
		cereza.ExplodeThemFokas();
		Assert.True(EngineLoop.RunUntil(() => !bombs[0].activeSelf && !bombs[1].activeSelf, 20));
		NoErrors();
	}
}
