using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J19_CombatTutorialsTests : SceneTest {
	static readonly string[] Uses = { "Sword", "Hammer", "Sling", "Jump", "Shield", "Duck", "Talk", "Potion" };

	// the battle HUD's icons and over each its unlock flash (CombatObjtAblerScr, writing pref "CanUse<use>"), under a
	// CombatLimitersManagerScr with its stars; the flashes of uses already owned (pref 1) put themselves away
	static CombatLimitersManagerScr Limiters () {
		GameObject go = Obj("Combat Limiters");
		CombatLimitersManagerScr lim = Add<CombatLimitersManagerScr>(go);
		lim.Particler = Rig.Hold(new GameObject("Stars"), true, typeof(ParticleSystem));
		foreach (string use in Uses) {
			GameObject flash = new GameObject(use + " Abler");
			flash.SetActive(false);
			flash.transform.parent = go.transform;
			flash.AddComponent<tk2dSprite>();
			CombatObjtAblerScr a = Rig.Fill(flash.AddComponent<CombatObjtAblerScr>());
			a.AblingPref = "CanUse" + use;
			a.TargetObjt = Rig.Wired(use + " Icon", "Untagged", typeof(tk2dSprite));
			a.Manager = lim;
			a.Values[3].ParamValue = a.Values[5].ParamValue = 0.25f;
			a.Values[4].ParamValue = 0.1f;
			typeof(CombatLimitersManagerScr).GetField(use + "Abler").SetValue(lim, a);
			flash.SetActive(true);
		}
		go.SetActive(true);
		return lim;
	}

	// a DialogScript of the fight (the player stays fighting after it) with its icon and box, off until a lesson gives it lines
	static DialogScript Talker () {
		GameObject go = Obj("Tutorial Dialog");
		Rig.Fill(Add<DialogIconScript>(go)).enabled = false;
		Rig.Fill(Add<DialogBoxScript>(go)).enabled = false;
		DialogScript talk = Rig.Fill(Add<DialogScript>(go));
		talk.CombatDialog = true;
		talk.enabled = false;
		go.SetActive(true);
		return talk;
	}

	static List<DialogPrefChooserScript> Lines (int n) {
		return Enumerable.Range(0, n).Select(i => new DialogPrefChooserScript { Dialogs = new List<DialogBuilder> {
			new DialogBuilder { Name = "Tut", Line1 = "Lesson " + i, Line2 = "", Line3 = "", Sounds = new AudioClip[0] } } }).ToList();
	}

	// Return until the open dialog closes
	static void TalkThrough (DialogScript talk) {
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		for (int i = 0; i < 10; i++) {
			EngineLoop.RunFrames(20);
			Press(KeyCode.Return);
			if (EngineLoop.RunUntil(() => !talk.enabled, 30))
				return;
		}
		Assert.False(talk.enabled);
	}

	[Fact]
	public void TheHammerLessonUnlocksTheHammerIconThenTeachesDAndEnds () {
		PlayerPrefs.SetInt("HammerTutorial", 1);
		foreach (string use in Uses)
			PlayerPrefs.SetInt("CanUse" + use, use == "Hammer" ? 0 : 1);
		Explore_Movement m = J16_FieldCombatTests.Fighter();
		m.Values[35].ParamValue = 2;
		J16_FieldCombatTests.Clips(m, 56, 3, 3, 24); // hammer prep, hold, blow (the lesson lands it on frame 20)
		TutArrowFabScr arrow = Rig.Wired("Tutorial Arrow Fab", "Untagged", typeof(TutArrowFabScr)).GetComponent<TutArrowFabScr>();
		CombatLimitersManagerScr lim = Limiters();
		DialogScript talk = Talker();
		EnemyHealthPointsScript en = J16_FieldCombatTests.Enemy(-3, 20);
		GameObject tut = Obj("Fifth Tutorial");
		FifthTutorialManagerScr lesson = Add<FifthTutorialManagerScr>(tut, t => {
			Rig.Fill(t);
			t.EnablingPref = "HammerTutorial";
			t.TutorialEnemy = en.gameObject;
			t.DialogObjt = talk.gameObject;
			t.LimitersManager = lim;
			t.Dialogs = Lines(3);
			t.Values[5].ParamValue = 0.3f;
		});
		tut.SetActive(true);
		Run(3);
		Assert.False(lim.HammerAbler.TargetObjt.activeSelf);
		Assert.False(lim.SwordAbler.gameObject.activeSelf);
		J16_FieldCombatTests.Engage(en, KeyCode.LeftArrow);
		TalkThrough(talk);
		Assert.Equal(FifthTutorialManagerScr.Staters.HammerAppearing, lesson.CurrState);
		Assert.True(EngineLoop.RunUntil(() => lim.CurrState == CombatLimitersManagerScr.Staters.Idle, 100));
		NoErrors();
		Assert.True(lim.HammerAbler.TargetObjt.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseHammer"));
		Assert.True(m.CanHammerUse);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 10));
		Assert.Equal(TutArrowFabScr.Staters.Active, arrow.CurrState);
		Assert.Same(lim.HammerAbler.TargetObjt, arrow.TargetObjt);
		TalkThrough(talk);
		Assert.Equal(FifthTutorialManagerScr.Staters.HammerInputting, lesson.CurrState);
		Press(KeyCode.D);
		Assert.Equal(TutArrowFabScr.Staters.Inactive, arrow.CurrState);
		Assert.True(EngineLoop.RunUntil(() => en.HP < 20, 100));
		Assert.Equal(20 - 8, en.HP);
		TalkThrough(talk);
		Run(2);
		NoErrors();
		Assert.Equal(0, PlayerPrefs.GetInt("HammerTutorial"));
		Assert.False(tut.activeSelf);
		Assert.Equal(Explore_Movement.Fighting_States.Selecting, m.Fight_States);
		Assert.NotEqual(EnemyHealthPointsScript.CombatStates.ManualCOntrol, en.CurrCombatState);
	}

	[Theory]
	[InlineData(typeof(FirstTutorialManagerScr))]
	[InlineData(typeof(SecondTutorialManagerScr))]
	[InlineData(typeof(ThirdTutorialManagerScr))]
	[InlineData(typeof(ShieldIntroManagerScr))]
	[InlineData(typeof(FourthTutorialManagerScr))]
	[InlineData(typeof(FifthTutorialManagerScr))]
	[InlineData(typeof(SixthTutorialManagerScr))]
	[InlineData(typeof(TutorialScr))]
	public void ALessonAlreadyTakenPutsItselfAwayAtStart (System.Type lesson) {
		// neither "Lesson Taken" nor TutorialScr's "CombatTutorial" is 1
		GameObject tut = Obj("Tutorial");
		Component t = Rig.Fill(tut.AddComponent(lesson));
		System.Reflection.FieldInfo pref = lesson.GetField("EnablingPref");
		if (pref != null)
			pref.SetValue(t, "Lesson Taken");
		tut.SetActive(true);
		Run(2);
		Assert.False(tut.activeSelf);
	}
}
