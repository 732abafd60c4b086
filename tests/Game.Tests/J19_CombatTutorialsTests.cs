/*
 * Runs the combat tutorials through real fights. Each lesson unlocks a battle use by writing its
 * CanUse pref, flashes the matching HUD icon, and leads the player through dialog and inputs.
 * Limiters builds the icon flashes under their manager, Talker and Lines give a fight dialog with
 * numbered lines, and TalkThrough presses Return until the dialog closes. Lesson<T> locks the
 * lesson's uses, wires its shared fields by name and starts the fight, after which tests wait on
 * lesson states. A theory checks that each lesson removes itself when its pref is not 1.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J19_CombatTutorialsTests : SceneTest {
	/// <summary>
	/// Each name gives a pref "CanUse" + name and, in Limiters, a manager field name + "Abler".
	/// </summary>
	static readonly string[] Uses = { "Sword", "Hammer", "Sling", "Jump", "Shield", "Duck", "Talk", "Potion" };

	// the battle HUD's icons and over each its unlock flash (CombatObjtAblerScr, writing pref "CanUse<use>"), under a
	// CombatLimitersManagerScr with its stars; the flashes of uses already owned (pref 1) put themselves away
	static CombatLimitersManagerScr Limiters () {
		GameObject go = Obj("Combat Limiters");
		CombatLimitersManagerScr lim = Add<CombatLimitersManagerScr>(go);
		lim.Particler = Rig.Hold(new GameObject("Stars"), true, typeof(ParticleSystem));
		foreach (string use in Uses) {
			// Each flash is built off and turned on only after its pref, icon and manager are set,
			// so its Awake sees them.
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
			// The manager field is found by name, e.g. "HammerAbler" for Hammer; if no such field
			// exists, GetField returns null and SetValue throws.
			typeof(CombatLimitersManagerScr).GetField(use + "Abler").SetValue(lim, a);
			flash.SetActive(true);
		}
		go.SetActive(true);
		return lim;
	}

	// a DialogScript of the fight (the player stays fighting after it) with its icon and box, off until a lesson gives it lines
	internal static DialogScript Talker () {
		DialogScript talk = Rig.Talker(Obj("Tutorial Dialog"));
		talk.CombatDialog = true;
		talk.gameObject.SetActive(true);
		return talk;
	}

	internal static List<DialogPrefChooserScript> Lines (int n) {
		// Builds n choosers with one line each from "Tut", reading "Lesson 0", "Lesson 1" and so
		// on, with no sounds.
		return Enumerable.Range(0, n).Select(i => new DialogPrefChooserScript { Dialogs = new List<DialogBuilder> {
			new DialogBuilder { Name = "Tut", Line1 = "Lesson " + i, Line2 = "", Line3 = "", Sounds = new AudioClip[0] } } }).ToList();
	}

	// Return until the open dialog closes
	internal static void TalkThrough (DialogScript talk) {
		// Waits up to 100 runs for the dialog to open. Then, up to ten times, it lets 20 frames
		// pass, presses Return and waits 30 runs for the dialog to close. If the dialog is still
		// open after ten tries, the final assert fails.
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
		// Only the hammer is locked, and HammerTutorial 1 lets the lesson run.
		PlayerPrefs.SetInt("HammerTutorial", 1);
		foreach (string use in Uses)
			PlayerPrefs.SetInt("CanUse" + use, use == "Hammer" ? 0 : 1);
		Explore_Movement m = J16_FieldCombatTests.Fighter();
		m.Values[35].ParamValue = 2;
		J16_FieldCombatTests.Clips(m, 56, 3, 3, 24); // hammer prep, hold, blow (the lesson lands it on frame 20)
		TutArrowFabScr arrow = Rig.Wired("Tutorial Arrow Fab", "Untagged", typeof(TutArrowFabScr)).GetComponent<TutArrowFabScr>();
		CombatLimitersManagerScr lim = Limiters();
		DialogScript talk = Talker();
		// The enemy stands at x -3 with 20 HP, so the fight is engaged with the left arrow.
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
		// At first the hammer icon is hidden, and the sword's flash, its use already owned, has
		// put itself away.
		Assert.False(lim.HammerAbler.TargetObjt.activeSelf);
		Assert.False(lim.SwordAbler.gameObject.activeSelf);
		J16_FieldCombatTests.Engage(en, KeyCode.LeftArrow);
		TalkThrough(talk);
		Assert.Equal(FifthTutorialManagerScr.Staters.HammerAppearing, lesson.CurrState);
		// The limiters go back to Idle once the flash has shown the icon, written CanUseHammer 1
		// and let the player use the hammer.
		Assert.True(EngineLoop.RunUntil(() => lim.CurrState == CombatLimitersManagerScr.Staters.Idle, 100));
		NoErrors();
		Assert.True(lim.HammerAbler.TargetObjt.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseHammer"));
		Assert.True(m.CanHammerUse);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 10));
		// While the lesson talks, the tutorial arrow points at the hammer icon, and pressing D
		// turns it off.
		Assert.Equal(TutArrowFabScr.Staters.Active, arrow.CurrState);
		Assert.Same(lim.HammerAbler.TargetObjt, arrow.TargetObjt);
		TalkThrough(talk);
		Assert.Equal(FifthTutorialManagerScr.Staters.HammerInputting, lesson.CurrState);
		Press(KeyCode.D);
		Assert.Equal(TutArrowFabScr.Staters.Inactive, arrow.CurrState);
		Assert.True(EngineLoop.RunUntil(() => en.HP < 20, 100));
		// The hammer blow takes 8 of the enemy's 20 HP, leaving 12.
		Assert.Equal(20 - 8, en.HP);
		TalkThrough(talk);
		Run(2);
		NoErrors();
		// At the end the lesson clears its pref, removes itself and leaves the player Selecting,
		// with the enemy out of ManualCOntrol.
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
		// Types without a public EnablingPref field keep their own pref name.
		if (pref != null)
			pref.SetValue(t, "Lesson Taken");
		tut.SetActive(true);
		Run(2);
		Assert.False(tut.activeSelf);
	}

	// the player fighting with every use but the lesson's (those named in use), the lesson (pref "Lesson" 1, its fields wired
	// by name as the tutorials share them, eight lines) with its enemy at x, the limiters, its dialog and the tutorial arrow; the fight started
	static T Lesson<T> (string use, float x, out DialogScript talk) where T : MonoBehaviour {
		PlayerPrefs.SetInt("Lesson", 1);
		foreach (string u in Uses)
			PlayerPrefs.SetInt("CanUse" + u, use.Contains(u) ? 0 : 1);
		Explore_Movement m = J16_FieldCombatTests.Fighter();
		PotionHandlerScript potions = Rig.Fill(Add<PotionHandlerScript>(m.gameObject));
		Rig.Hold(potions.OverheadSprite, false, typeof(tk2dSprite));
		Rig.Wired("Tutorial Arrow Fab", "Untagged", typeof(TutArrowFabScr));
		EnemyHealthPointsScript en = J16_FieldCombatTests.Enemy(x, 20);
		GameObject tut = Obj("Tutorial");
		T lesson = Rig.Fill(Add<T>(tut));
		// Name and value pairs are set on the lesson by reflection, so T must declare all five as
		// public fields; otherwise GetField returns null and SetValue throws.
		object[] wires = { "EnablingPref", "Lesson", "TutorialEnemy", en.gameObject, "DialogObjt", (talk = Talker()).gameObject,
			"LimitersManager", Limiters(), "Dialogs", Lines(8) };
		for (int i = 0; i < wires.Length; i += 2)
			typeof(T).GetField((string)wires[i]).SetValue(lesson, wires[i + 1]);
		tut.SetActive(true);
		Run(3);
		// The fight is engaged toward the enemy by the sign of x, and the lesson's opening talk is
		// passed.
		J16_FieldCombatTests.Engage(en, x < 0 ? KeyCode.LeftArrow : KeyCode.RightArrow);
		TalkThrough(talk);
		Run(1);
		return lesson;
	}

	[Fact]
	public void TheShieldLessonUnlocksTheShieldIconThenAddsTheShieldItem43AndTeachesBlocking () {
		ItemAspects shield = new ItemAspects("Wooden Shield", 43, "", 0, 0, 0, 0, ItemAspects.ItemType.Equipment);
		DialogScript talk;
		FourthTutorialManagerScr lesson = Lesson<FourthTutorialManagerScr>("Shield", -3, out talk);
		Explore_Movement m = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
		// Item 43 is placed while the lesson is still ShieldAppearing, so it is in the database
		// when the lesson hands the shield over.
		GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>().ItemsCompendium[43] = shield;
		Assert.Equal(FourthTutorialManagerScr.Staters.ShieldAppearing, lesson.CurrState);
		Assert.True(EngineLoop.RunUntil(() => lesson.CurrState == FourthTutorialManagerScr.Staters.BlockTalking, 100));
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseShield"));
		Assert.True(m.CanShieldUse);
		Assert.Contains(shield, m.GetComponent<PlayerInventory>().Inventory);
		// The overhead sprite shows the given item by its name.
		Assert.Equal("Wooden Shield", m.GetComponent<PotionHandlerScript>().OverheadSprite.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.True(talk.enabled);
	}

	[Fact]
	public void TheShieldLessonsBlockHitsTheShieldOnTheEnemysFrameAndItsParryGivesTheSpeedBackForGood () {
		PlayerPrefs.SetInt("UnbrokenShield", 1);
		// This is the same durability 12 as in J17; the blocked blow later costs 5, leaving 7.
		PlayerPrefs.SetInt("TempShieldDurability", 12);
		PlayerPrefs.SetInt("Shield Lv 0", 1);
		DialogScript talk;
		FourthTutorialManagerScr lesson = Lesson<FourthTutorialManagerScr>("Shield", -3, out talk);
		lesson.Values[1].ParamValue = 0.5f;	// the parry's slow motion
		Explore_Movement m = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
		Rig.Fill(m.gameObject.AddComponent<PlayerStaminaManagerScr>());
		PlayerShieldScr shield = m.PlayerShield.GetComponent<PlayerShieldScr>();	// wired as in J17
		shield.Explorer = m;
		shield.ShieldLevelPref = Enumerable.Range(0, 4).Select(i => new StringsBuilder { Text = "Shield Lv " + i }).ToList();
		shield.ShieldLevelsDarability = Enumerable.Range(1, 4).Select(i => new FloatsBuilder { ParamValue = 6 * i }).ToList();
		shield.ShieldHudScr = Rig.Hold(new GameObject("Shield Button"), true, typeof(BattleHudButtonManagerScr)).GetComponent<BattleHudButtonManagerScr>();
		Rig.Hold(shield.BlockEffects, true, typeof(Light), typeof(ParticleSystem));
		Rig.Hold(shield.CounterEffects, true, typeof(Light), typeof(ParticleSystem));
		Rig.Hold(shield.CoverSpriteObjt, false, typeof(tk2dSprite));
		EnemyHealthPointsScript en = lesson.TutorialEnemy.GetComponent<EnemyHealthPointsScript>();
		en.Attacks[0].AnimDamageFrame = 2;	// of its four-frame hit
		en.GetComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation { clips = new[] { new tk2dSpriteAnimationClip { name = "Hit L",
			frames = Enumerable.Range(0, 4).Select(f => new tk2dSpriteAnimationFrame()).ToArray(), wrapMode = tk2dSpriteAnimationClip.WrapMode.Once } } };
		Assert.True(EngineLoop.RunUntil(() => lesson.CurrState == FourthTutorialManagerScr.Staters.BlockTalking, 100));
		TalkThrough(talk);
		Run(1);
		Press(KeyCode.LeftShift);
		Assert.True(EngineLoop.RunUntil(() => lesson.CurrState == FourthTutorialManagerScr.Staters.ParryTalking, 100));
		NoErrors();
		Assert.Equal(12 - 5, shield.ShieldDuability);
		TalkThrough(talk);
		Assert.True(EngineLoop.RunUntil(() => lesson.CurrState == FourthTutorialManagerScr.Staters.ParryInputting, 100));
		Run(1);
		// The parry prompt runs at the 0.5 slow motion set above, and a second Shift brings time
		// back to 1 and moves the lesson on.
		Assert.Equal(0.5f, Time.timeScale);
		Press(KeyCode.LeftShift);
		Run(30);
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(FourthTutorialManagerScr.Staters.ParryInputting, lesson.CurrState);
	}

	[Fact]
	public void TheBurstLessonWritesCanUseBurstAfterItsFirstLinesAndShowsTheBurstInput () {
		DialogScript talk;
		SixthTutorialManagerScr lesson = Lesson<SixthTutorialManagerScr>("Burst", 3, out talk);
		Explore_Movement m = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
		Assert.Equal(SixthTutorialManagerScr.Staters.BurstAppearing, lesson.CurrState);
		// CanUseBurst is written by the lesson itself, since the Uses loop in Lesson never sets
		// it.
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseBurst"));
		Assert.True(m.CanBurstUse && m.BurstInputObjt.activeSelf);
		Run(5);
		Assert.Equal(SixthTutorialManagerScr.Staters.BurstTalking1, lesson.CurrState);
		Assert.True(m.BurstInputObjt.activeSelf && talk.enabled);
	}

	[Fact]
	public void TheBurstLessonOnceTaughtLeavesThePlayersLaterAnimationsAlone () {
		DialogScript talk;
		SixthTutorialManagerScr lesson = Lesson<SixthTutorialManagerScr>("Burst", 3, out talk);
		Explore_Movement m = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
		Idles(m.GetComponent<tk2dSpriteAnimator>(), m.Anims[1].Text, m.Anims[85].Text);
		lesson.Values[7].ParamValue = 0.5f;	// Q and E together
		Run(5);
		TalkThrough(talk);
		Assert.True(EngineLoop.RunUntil(() => lesson.CurrState == SixthTutorialManagerScr.Staters.BurstTalking2, 200));
		TalkThrough(talk);
		Run(1);
		Input.SetKey(KeyCode.Q, true);
		Input.SetKey(KeyCode.E, true);
		Run(1);
		Input.SetKey(KeyCode.Q, false);
		Input.SetKey(KeyCode.E, false);
		Assert.True(EngineLoop.RunUntil(() => lesson.CurrState == SixthTutorialManagerScr.Staters.InBurstTalk1, 100));
		TalkThrough(talk);
		Run(1);
		Press(KeyCode.A);	// the burst slash
		Assert.True(EngineLoop.RunUntil(() => lesson.CurrState == SixthTutorialManagerScr.Staters.InBurstTalk2, 100));
		TalkThrough(talk);
		Assert.True(EngineLoop.RunUntil(() => lesson.CurrState == SixthTutorialManagerScr.Staters.FinalTalk, 200));
		TalkThrough(talk);
		Run(2);
		Assert.False(lesson.gameObject.activeSelf);
		// After the lesson has removed itself, a later hit must play out without putting the
		// player in ManualControl or reopening the dialog.
		m.Fight_States = Explore_Movement.Fighting_States.Hurting;	// hit later in the fight
		m.CurrBattleState = Explore_Movement.PlayerBattleStates.Damaged;
		Run(100);
		NoErrors();
		Assert.NotEqual(Explore_Movement.PlayerBattleStates.ManualControl, m.CurrBattleState);
		Assert.False(talk.enabled);
	}

	// idle clips that loop, as the scenes' libraries hold them
	static void Idles (tk2dSpriteAnimator a, params string[] names) {
		// Appends one-frame clips with the given names to the animator's library, creating a
		// library if it has none.
		a.Library = a.Library ?? new tk2dSpriteAnimation();
		a.Library.clips = a.Library.clips.Concat(names.Select(n => new tk2dSpriteAnimationClip { name = n, frames = new[] { new tk2dSpriteAnimationFrame() } })).ToArray();
	}

	[Fact]
	public void TheTalkPotionAndBribeLessonHurtsThePlayerHealsHimWithTheGivenPotionThenWritesCanUseBribe () {
		DialogScript talk;
		// Talk and Potion start locked; Bribe is not in Uses, so Lesson never writes its pref.
		SecondTutorialManagerScr lesson = Lesson<SecondTutorialManagerScr>("TalkPotion", 3, out talk);
		Explore_Movement m = GameObject.FindWithTag("Player").GetComponent<Explore_Movement>();
		Rig.Fill(Add<BribeGuiManagerScr>(m.gameObject));
		ItemAspects potion = new ItemAspects("Small Potion", 0, "", 0, 0, 0, 0, ItemAspects.ItemType.Consumable);
		GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>().ItemsCompendium[0] = potion;
		// The enemy's own one-line dialog answers the player's talk.
		lesson.TutorialEnemy.GetComponent<DialogScript>().Dialogs = Lines(1)[0].Dialogs;
		Idles(lesson.TutorialEnemy.GetComponent<tk2dSpriteAnimator>(), lesson.TutorialEnemy.GetComponent<EnemyHealthPointsScript>().Anims[1].Text);
		Idles(m.GetComponent<tk2dSpriteAnimator>(), m.Anims[0].Text, m.Anims[1].Text);
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		Assert.True(EngineLoop.RunUntil(() => lesson.CurrState == SecondTutorialManagerScr.Staters.DialogoDeMierda, 100));
		TalkThrough(talk);
		Run(1);
		Press(KeyCode.RightArrow);	// talk
		TalkThrough(talk);	// the enemy's line
		TalkThrough(talk);
		Run(1);
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseTalk"));
		Assert.Equal(new[] { potion }, m.GetComponent<PlayerInventory>().Inventory);
		TalkThrough(talk);	// the provocation, then its attack
		Assert.True(EngineLoop.RunUntil(() => lesson.CurrState == SecondTutorialManagerScr.Staters.PotionDialog, 200));
		// The enemy's attack takes 5 health, and the potion the lesson gave restores the maximum
		// and leaves the inventory empty.
		Assert.Equal(life.MaxHealth - 5, life.CurrentHealth);
		TalkThrough(talk);
		Run(1);
		Press(KeyCode.LeftArrow);	// the potion
		Assert.Equal(life.MaxHealth, life.CurrentHealth);
		Assert.Empty(m.GetComponent<PlayerInventory>().Inventory);
		TalkThrough(talk);
		Run(1);
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("CanUsePotion"));
		// The lesson writes both CanUsePotion and CanUseBribe and moves on to BribeAppearing.
		Assert.Equal(1, PlayerPrefs.GetInt("CanUseBribe"));
		Assert.True(m.CanBribeUse);
		Assert.Equal(SecondTutorialManagerScr.Staters.BribeAppearing, lesson.CurrState);
	}
}
