/*
 * Drives field combat and its screen effects frame by frame, checking them only through the state,
 * positions, draw calls and values they leave behind. The shared builders set up the pieces.
 * Fighter readies the player, the music box and the camera with its disabled fight banner and
 * victory letters. Enemy places a foe, Engage walks the player into it until the fight starts, and
 * Strike lands one sword hit. Components are added while their objects are inactive and the
 * objects are activated last, so every field is set before those components run. Tuning lists are
 * filled from flat (index, value) pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class J16_FieldCombatTests : SceneTest {
	/// <summary>The player (Rig.Player) with what a fight also needs: combat Values (40 back-off distance, 41 attack reach,
	/// 72 back-off ray, 81 fight range), stamina 100, PlayerPower 4, sword clips of 6 frames (Anims 50-55), sword use (pref "CanUseSword"),
	/// the hit particles, a PlayerExperienceTracker; the music box under the camera, and the camera following the player (NonStatic)
	/// with its fight banner and victory letters (Effects), disabled.</summary>
	internal static Explore_Movement Fighter () {
		// Stored before the next line builds the player, so the preference is already set when the
		// player is made.
		PlayerPrefs.SetInt("CanUseSword", 1);
		Explore_Movement m = Rig.Player();
		// Each pair is (index, doubled value), so the entries get 40 → 1.5, 41 → 3, 72 → 1 and 81
		// → 6.
		foreach (int[] v in new[] { new[] { 40, 3 }, new[] { 41, 6 }, new[] { 72, 2 }, new[] { 81, 12 } })
			m.Values[v[0]].ParamValue = v[1] / 2f;
		m.MaxStamina = m.CurrStamina = 100;
		m.PlayerPower = 4;
		// An empty library. Clips below appends to its clip array, so that array must already
		// exist.
		m.GetComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation();
		// Six clips named by Anims[50] to Anims[55], six frames each.
		Clips(m, 50, 6, 6, 6, 6, 6, 6);
		foreach (GameObject p in new[] { m.SwordParticleObjt, m.HammerParticleObjt, m.SlingParticleObjt })
			Rig.Hold(p, false, typeof(ParticleSystem));
		// A kill's EXP of 30 stays under this 100, so the first test ends a fight without a
		// level-up, while the level-up test's 130 crosses it.
		m.gameObject.AddComponent<PlayerExperienceTracker>().RequiredEXP = 100;
		Rig.Fill(m.GetComponent<PlayerExperienceTracker>());
		GameObject cam = Camera.main.gameObject;
		cam.GetComponent<Character_Follow>().NonStatic = true;
		// Kept inactive until its AudioSource, clip and MusicBoxScript are set, then activated
		// below.
		GameObject box = new GameObject("Music Box") { tag = "MusicBox" };
		box.SetActive(false);
		box.transform.parent = cam.transform;
		box.AddComponent<AudioSource>().clip = new AudioClip { name = "Song" };
		// BeatSoul is an AudioSource added to the object found by the name "BeatBox".
		// GameObject.Find returns null when no such object exists, and this line then throws.
		Rig.Fill(box.AddComponent<MusicBoxScript>()).BeatSoul = GameObject.Find("BeatBox").AddComponent<AudioSource>();
		box.SetActive(true);
		// The camera is switched off while Effects adds the banner and the letters and disables
		// them. It is back on before the fight can enable either one.
		cam.SetActive(false);
		Effects(cam, 1);
		cam.SetActive(true);
		return m;
	}

	// adds to the player's library the clips Anims[first], Anims[first + 1] ... of those many frames, played once
	internal static void Clips (Explore_Movement m, int first, params int[] frames) {
		tk2dSpriteAnimation lib = m.GetComponent<tk2dSpriteAnimator>().Library;
		// For first 50 and frames (6, 6, …), entry i becomes a clip named Anims[50 + i].Text with
		// that many blank frames. Concat keeps any clips already in the library.
		lib.clips = lib.clips.Concat(frames.Select((n, i) => new tk2dSpriteAnimationClip { name = m.Anims[first + i].Text,
			frames = Enumerable.Range(0, n).Select(f => new tk2dSpriteAnimationFrame()).ToArray(), wrapMode = tk2dSpriteAnimationClip.WrapMode.Once })).ToArray();
	}

	// the fight banner and the victory letters on the (inactive) camera, disabled, words of that many frames:
	// letters 3 slide time, 4 speed, 5 extra speed, 7 frame time, 9 held gap, 10 start gap, 11 hold time, 12 slide-out time;
	// banner the same but 9 start gap in x, 10 gap in y, 14 boxes in, 15 boxes out, 16 box count
	static void Effects (GameObject cam, int frames) {
		CombatStarterEffectScr banner = cam.AddComponent<CombatStarterEffectScr>();
		banner.Values = Values(3, 0.5f, 4, 200, 5, 800, 9, 600, 10, 30, 11, 0.5f, 12, 0.5f, 14, 60, 15, 70, 16, 8);
		banner.UpperLetterBoxRect = banner.LowerLetterBoxRect = new Rect(0, 0, 128, 60);
		CombatEnderEffectScr letters = cam.AddComponent<CombatEnderEffectScr>();
		letters.Values = Values(3, 0.5f, 4, 100, 5, 400, 7, 0.1f, 9, 20, 10, 300, 11, 1, 12, 0.5f);
		banner.LettersCenterRect = letters.LettersCenterRect = new Rect(412, 384, 200, 50);
		// Frame textures are named by half and index, so with frames 3 the upper half is "up0",
		// "up1", "up2", the names the letters test collects.
		Func<string, Texture2D[]> tex = half => Enumerable.Range(0, frames).Select(i => new Texture2D(1, 1) { name = half + i }).ToArray();
		banner.WordsArray = letters.WordsArray = new List<Textures2DListBuilder> { new Textures2DListBuilder {
			UpperTextures = tex("up"), LowerTextures = tex("low"), WordSizeRect = new Rect(0, 0, 200, 50) } };
		// Both start disabled. The fight enables the banner and a victory enables the letters, and
		// each test checks exactly that switch.
		banner.enabled = letters.enabled = false;
	}

	/// <summary>
	/// Builds 17 empty entries (indexes 0 to 16) and sets one entry per pair; (9, 600) sets entry 9
	/// to 600. An index above 16 throws, and an odd pair count throws on the missing value.
	/// </summary>
	static List<FloatsBuilder> Values (params float[] pairs) {
		List<FloatsBuilder> v = Enumerable.Range(0, 17).Select(i => new FloatsBuilder()).ToList();
		for (int i = 0; i < pairs.Length; i += 2)
			v[(int)pairs[i]].ParamValue = pairs[i + 1];
		return v;
	}

	static string Drawn (int i) {
		// The name of the i-th DrawTexture call recorded this frame; ElementAt throws when fewer
		// were drawn.
		return GUI.DrawList.Where(d => d.Kind == "DrawTexture").ElementAt(i).Texture.name;
	}

	/// <summary>An Aminowana at x on the player's floor as the scenes hold it: a solid box that starts the fight, a trigger
	/// capsule the attack rays hit, its DialogScript and DeadEnemyScript (GivenEXP 30) disabled, its damage clips named; hp, attack
	/// wait 2 s and one attack of 5 damage against a player on the ground.</summary>
	internal static EnemyHealthPointsScript Enemy (float x, int hp) {
		// Built inactive and activated only at the end, after its attacks, hp, stamina and clip
		// names are set.
		GameObject e = new GameObject("Aminowana") { tag = "Enemy" };
		e.SetActive(false);
		e.transform.position = new Vector3(x, 1, 0);
		// With unit scale and default sizes, the box spans x−0.5 to x+0.5 and y 0.5 to 1.5 around
		// (x, 1, 0). The upright capsule (radius 0.5, height 2) spans the same x and y 0 to 2.
		// Both sit on one object, so the physics step never pairs them with each other.
		e.AddComponent<BoxCollider>();
		e.AddComponent<CapsuleCollider>().isTrigger = true;
		e.AddComponent<Rigidbody>().useGravity = false;
		e.AddComponent<tk2dSprite>();
		e.AddComponent<tk2dSpriteAnimator>();
		e.AddComponent<AudioSource>();
		e.AddComponent<BonusValues>();
		Rig.Fill(e.AddComponent<DialogScript>()).enabled = false;
		e.AddComponent<DeadEnemyScript>().GivenEXP = 30;
		e.GetComponent<DeadEnemyScript>().enabled = false;
		EnemyHealthPointsScript en = e.AddComponent<EnemyHealthPointsScript>();
		// Damage 5 and StaminaConsume 1 are the numbers the first test checks after one enemy
		// turn: the player loses 5 health and the enemy's stamina goes from 10 to 9.
		en.Attacks = new List<EnemyAttacksBuilder> { new EnemyAttacksBuilder { Damage = 5, StaminaConsume = 1, AttackAnimLeft = "Hit L", AttackAnimRight = "Hit R",
			AreasOfHit = new[] { Explore_Movement.PlayerBattleStates.Grounded } } };
		Rig.Fill(en);
		// Cleared after Rig.Fill, so this field is left empty.
		en.Player = null;
		en.TypeOfEnemy = EnemyHealthPointsScript.TypesOfEnemies.Aminowanas;
		en.HP = hp;
		en.Anims[14].Text = "Aminowana R Damage";
		en.Anims[15].Text = "Aminowana L Damage";
		en.MaxStamina = 10;
		// Two waits of 2 s each, which is why the tests allow a hundred or more frames for the
		// enemy's turn.
		en.AttackTimes = new[] { 2f, 2f };
		e.SetActive(true);
		return en;
	}

	// the player walks into the enemy (the arrow held) until the fight starts
	internal static void Engage (EnemyHealthPointsScript en, KeyCode arrow = KeyCode.RightArrow) {
		// Held until the enemy reports InCombat, or the assert fails after 100 frames; the key is
		// released either way only if the assert passes. The default RightArrow fits an enemy to
		// the player's right, as at x 3.
		Input.SetKey(arrow, true);
		Assert.True(EngineLoop.RunUntil(() => en.InCombat, 100));
		Input.SetKey(arrow, false);
	}

	// A for the sword once the player is ready to choose, until the hit lands
	internal static void Strike (Explore_Movement m, EnemyHealthPointsScript en) {
		// HP is read only once the player is choosing, so the drop awaited below is the one this
		// press of A causes.
		Assert.True(EngineLoop.RunUntil(() => m.Fight_States == Explore_Movement.Fighting_States.Selecting, 60));
		int hp = en.HP;
		Press(KeyCode.A);
		Assert.True(EngineLoop.RunUntil(() => en.HP < hp, 40));
	}

	[Fact]
	public void WalkingIntoAnEnemyStartsAFightWhoseSwordHitsAndEnemyTurnsEndInEXPAndTheVictoryLetters () {
		Explore_Movement m = Fighter();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		PlayerExperienceTracker xp = m.GetComponent<PlayerExperienceTracker>();
		EnemyHealthPointsScript en = Enemy(3, 10);
		CombatStarterEffectScr banner = Camera.main.GetComponent<CombatStarterEffectScr>();
		Engage(en);
		// The banner must switch on within 10 frames of the fight starting.
		Assert.True(EngineLoop.RunUntil(() => banner.enabled, 10));
		Run(20);
		Assert.Equal(Explore_Movement.Player_States.Fighting, m.Over_State);
		Assert.Equal(Explore_Movement.Fighting_States.Selecting, m.Fight_States);
		// The enemy at x 3 is to the right, so the player sees it on the right and it sees him on
		// the left.
		Assert.True(m.Battle_HUD.activeSelf && m.EnemyRight && en.PlayerLeft);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Friendly, en.CurrCombatState);
		Strike(m, en);
		// One strike takes 4 here: 10 → 6.
		Assert.Equal(6, en.HP);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Prepping, en.CurrCombatState);
		int health = life.CurrentHealth;
		// The enemy's turn runs Prepping → Hinting → Attacking → Prepping. The wait before Hinting
		// is the long one, 110 frames, for its 2 s attack timer.
		Assert.True(EngineLoop.RunUntil(() => en.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hinting, 110));
		Assert.True(EngineLoop.RunUntil(() => en.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking, 10));
		Assert.True(EngineLoop.RunUntil(() => en.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping, 10));
		NoErrors();
		// The 5 is the Damage of the enemy's only attack. Its AreasOfHit is Grounded, so the
		// player is hit on the ground.
		Assert.Equal(health - 5, life.CurrentHealth);
		Assert.Equal(9, en.CurrStamina);
		Strike(m, en);
		Strike(m, en);
		// Two more strikes of 4 each: 6 → 2 → −2.
		Assert.Equal(-2, en.HP);
		Run(10);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		Assert.False(en.gameObject.activeSelf);
		// The enemy's GivenEXP of 30. It is below RequiredEXP 100, so no level-up begins.
		Assert.Equal(30, xp.LevelEXP);
		CombatEnderEffectScr letters = Camera.main.GetComponent<CombatEnderEffectScr>();
		Assert.True(letters.enabled && letters.CurrState == CombatEnderEffectScr.Staters.SlidingIn);
		// The music box under the camera is found through GetComponentInChildren.
		Assert.True(Camera.main.GetComponentInChildren<MusicBoxScript>().VictoryReduxed);
	}

	[Fact]
	public void VictoryLettersSlideInHoldTheirFramesThenSlideOutAndEndTheMusicRedux () {
		// The music box is disabled and already marked as playing the victory version, so only the
		// letters can clear that flag.
		MusicBoxScript music = Add<MusicBoxScript>(Obj("Music Box", "MusicBox"));
		music.enabled = false;
		music.VictoryReduxed = true;
		music.gameObject.SetActive(true);
		GameObject cam = Obj("Main Camera", "MainCamera");
		Effects(cam, 3);
		CombatEnderEffectScr letters = cam.GetComponent<CombatEnderEffectScr>();
		cam.SetActive(true);
		Run(2);
		letters.enabled = true;
		// Start gap 300 around the centre rect's y of 384 gives 384 − 300 = 84 for the top half
		// and 384 + 300 = 684 for the lower one.
		Assert.Equal(84, letters.TopHalfLettersRect.y);
		Assert.Equal(684, letters.LowerHalfLettersRect.y);
		Run(1);
		Assert.Equal(CombatEnderEffectScr.Staters.SlidingIn, letters.CurrState);
		Assert.InRange(letters.TopHalfLettersRect.y, 90, 94);
		// The halves move mirror-wise, so their y values keep summing to 2 × 384 = 768.
		Assert.Equal(768, letters.TopHalfLettersRect.y + letters.LowerHalfLettersRect.y, 2);
		Assert.Equal(new[] { "up0", "low0" }, new[] { Drawn(0), Drawn(1) });
		Assert.True(EngineLoop.RunUntil(() => letters.CurrState == CombatEnderEffectScr.Staters.Holding, 200));
		// Held gap 20 about y 384 gives 364 above and 404 below.
		Assert.Equal(new Rect(412, 364, 200, 50), letters.TopHalfLettersRect);
		Assert.Equal(new Rect(412, 404, 200, 50), letters.LowerHalfLettersRect);
		HashSet<string> shown = new HashSet<string>();
		// While held, the upper half's texture steps through the word's three frames; each frame's
		// first draw is collected.
		while (letters.CurrState == CombatEnderEffectScr.Staters.Holding) {
			Run(1);
			shown.Add(Drawn(0));
		}
		Assert.Equal(new[] { "up0", "up1", "up2" }, shown.OrderBy(s => s));
		// Still set during the hold. The next lines show it cleared only once the letters have
		// finished.
		Assert.True(music.VictoryReduxed);
		Assert.True(EngineLoop.RunUntil(() => !letters.enabled, 200));
		NoErrors();
		Assert.Equal(CombatEnderEffectScr.Staters.Done, letters.CurrState);
		// Sliding out takes the top half back to its start at y 84 or beyond.
		Assert.True(letters.TopHalfLettersRect.y <= 84);
		Assert.False(music.VictoryReduxed);
	}

	[Fact]
	public void FightBannerHalvesSlideToTheCentreWithTheLetterBoxesThenOffTheOtherSide () {
		GameObject cam = Obj("Main Camera", "MainCamera");
		Effects(cam, 1);
		CombatStarterEffectScr banner = cam.GetComponent<CombatStarterEffectScr>();
		cam.SetActive(true);
		Run(1);
		banner.enabled = true;
		// Start gap 600 in x around the centre's x of 412 gives 412 − 600 = −188 and 412 + 600 =
		// 1012.
		Assert.Equal(-188, banner.TopHalfLettersRect.x);
		Assert.Equal(1012, banner.LowerHalfLettersRect.x);
		// The letter boxes start 70 off screen: −70 above, and 768 + 70 = 838 below.
		Assert.Equal(-70, banner.UpperLetterBoxRect.y);
		Assert.Equal(838, banner.LowerLetterBoxRect.y);
		Run(10);
		Assert.Equal(CombatStarterEffectScr.Staters.SlidingIn, banner.CurrState);
		Assert.InRange(banner.TopHalfLettersRect.x, -100, 400);
		// The halves stay mirrored about x 412, so their x values sum to 824, while the boxes sum
		// to 768.
		Assert.Equal(824, banner.TopHalfLettersRect.x + banner.LowerHalfLettersRect.x, 2);
		Assert.InRange(banner.UpperLetterBoxRect.y, -69, 59);
		Assert.Equal(768, banner.UpperLetterBoxRect.y + banner.LowerLetterBoxRect.y, 2);
		// The expected count is written as the word's two halves plus 16, twice the box count of
		// 8.
		Assert.Equal(2 + 16, GUI.DrawList.Count(d => d.Kind == "DrawTexture"));
		Assert.True(EngineLoop.RunUntil(() => banner.CurrState == CombatStarterEffectScr.Staters.Holding, 200));
		// Gap in y of 30 about 384 gives 354 and 414, both at x 412.
		Assert.Equal(new Vector2(412, 354), banner.TopHalfLettersRect.position);
		Assert.Equal(new Vector2(412, 414), banner.LowerHalfLettersRect.position);
		Assert.InRange(banner.UpperLetterBoxRect.y, 40, 60);
		Assert.True(EngineLoop.RunUntil(() => !banner.enabled, 300));
		NoErrors();
		Assert.Equal(CombatStarterEffectScr.Staters.Done, banner.CurrState);
		// The top half leaves by the opposite side from where it came in, reaching at least x
		// 1012. The boxes go back to between −70 and −60.
		Assert.True(banner.TopHalfLettersRect.x >= 1012);
		Assert.InRange(banner.UpperLetterBoxRect.y, -70, -60);
		Assert.Equal(768, banner.UpperLetterBoxRect.y + banner.LowerLetterBoxRect.y, 2);
	}

	// the level-up fab as its prefab holds it: the level-up, HP, attack and stamina icons sliding in from 2 above the player,
	// the letters, three value texts (each with its four text objects), the confetti and the chosen icon's particles
	static LevelUpFabManagerScr LevelUpFab () {
		GameObject go = Obj("Level Up Fab");
		LevelUpFabManagerScr fab = Rig.Fill(Add<LevelUpFabManagerScr>(go), typeof(LevelUpTextAnchorScr));
		fab.HpIncrease = 10;
		// Pairs are (index, tenths): entries 2 to 6 become 0.2, 0.3, 0.3, 0.3 and 0.5.
		foreach (int[] v in new[] { new[] { 2, 2 }, new[] { 3, 3 }, new[] { 4, 3 }, new[] { 5, 3 }, new[] { 6, 5 } })
			fab.Values[v[0]].ParamValue = v[1] / 10f;
		foreach (GameObject icon in new[] { fab.LevelUpObjt, fab.HpObjt, fab.AttackObjt, fab.StaminaObjt }) {
			LevelUpSelectObjtScr s = Rig.Hold(icon, false, typeof(tk2dSpriteAnimator), typeof(LevelUpSelectObjtScr)).GetComponent<LevelUpSelectObjtScr>();
			s.MoveSpeed = 0.5f;
			s.OffscreenOffset = 2;
		}
		Rig.Hold(fab.LevelUpLetters, false, typeof(LevelUpSelectObjtScr2));
		foreach (LevelUpTextAnchorScr text in new[] { fab.LeftText, fab.MidText, fab.RightText }) {
			Rig.Fill(text);
			foreach (GameObject t in new[] { text.LeftTextObjt, text.MidTextObjt, text.RightTextObjt, text.BottomTextObjt })
				Rig.Hold(t, false, typeof(TextMesh), typeof(LevelUpSelectObjtScr2));
			text.gameObject.SetActive(true);
		}
		Rig.Hold(fab.Particler, false, typeof(ParticleSystem), typeof(LevelUpConfettiManagerScr)).particleSystem.startLifetime = 1;
		foreach (GameObject p in new[] { fab.AttackParts, fab.HpParts, fab.StaminaParts })
			Rig.Hold(p, true, typeof(ParticleSystem));
		// Made into an asset so the tracker receives it as LevelUpPrefab and spawns its own copy,
		// found later with FindObjectOfType.
		EngineLoop.MakeAsset(go);
		return fab;
	}

	[Fact]
	public void EnoughEXPOnTheGroundStartsTheLevelUpWhereChoosingHPAddsHpIncreaseToMaxHealthAndTheNextLevelNeedsMore () {
		Explore_Movement m = Fighter();
		foreach (Type t in new[] { typeof(GuiCharacterElements2), typeof(GuiCharacterElements3), typeof(HudAlphaManager), typeof(MultiVolumeSetter) })
			Rig.Fill((MonoBehaviour)m.gameObject.AddComponent(t));
		PlayerExperienceTracker xp = m.GetComponent<PlayerExperienceTracker>();
		xp.LevelUpPrefab = LevelUpFab();
		// After a level-up the next RequiredEXP is 100 × 1.5 = 150, as checked at the end.
		xp.RisingLevelFraction = 1.5f;
		xp.PlayerLevel = 4;
		Rig.Wired("Secondary Camera", "SecondaryCamera", typeof(Camera));
		GameObject cam = Camera.main.gameObject;
		BurstFilterManagerScr filter = cam.AddComponent<BurstFilterManagerScr>();
		filter.Filter = Rig.Hold(new GameObject("Filter"), false, typeof(tk2dSprite)).GetComponent<tk2dSprite>();
		filter.CurrState = BurstFilterManagerScr.Staters.Idle;
		filter.TargetOppacity = filter.LerpSpeed = 0.5f;
		filter.ThreshDetect = 0.01f;
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		int health = life.MaxHealth;
		// Twenty frames pass before the EXP is set, so the player is on the ground, as the test's
		// name requires.
		Run(20);
		// 130 is at least RequiredEXP 100, so a level-up starts, and 130 − 100 = 30 is carried
		// over.
		xp.LevelEXP = 130;
		Assert.True(EngineLoop.RunUntil(() => xp.CurrState == PlayerExperienceTracker.Staters.Selecting, 100));
		NoErrors();
		Assert.Equal(Explore_Movement.Player_States.Other, m.Over_State);
		// The burst filter stays on screen while the player chooses.
		Assert.Equal(BurstFilterManagerScr.Staters.Holding, filter.CurrState);
		LevelUpFabManagerScr fab = UnityEngine.Object.FindObjectOfType<LevelUpFabManagerScr>();
		Assert.True(EngineLoop.RunUntil(() => fab.CurrState == LevelUpFabManagerScr.Staters.Selecting, 200));
		// Attack is chosen first; one LeftArrow moves the choice to Hp.
		Assert.Equal(LevelUpFabManagerScr.LevelUpSelections.Attack, fab.CurrSelection);
		Press(KeyCode.LeftArrow);
		Assert.Equal(LevelUpFabManagerScr.LevelUpSelections.Hp, fab.CurrSelection);
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => fab.CurrState == LevelUpFabManagerScr.Staters.SelectionShowingEnd, 100));
		NoErrors();
		// HP was chosen, so MaxHealth grows by HpIncrease 10, current health is filled to the new
		// maximum, and PlayerPower stays 4.
		Assert.Equal(health + 10, life.MaxHealth);
		Assert.Equal(life.MaxHealth, life.CurrentHealth);
		Assert.Equal(5, xp.PlayerLevel);
		Assert.Equal(4, m.PlayerPower);
		Assert.True(EngineLoop.RunUntil(() => !fab.gameObject.activeSelf, 200));
		NoErrors();
		Assert.Equal(PlayerExperienceTracker.Staters.Idle, xp.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		Assert.Equal(30, xp.LevelEXP);
		Assert.Equal(150, xp.RequiredEXP);
	}

	[Fact]
	public void ASpasmThatStopsTimeGivesTheTimeScaleBackAfterItsLength () {
		Rig.Player();
		TimeManagerObjtScr clock = Rig.Wired("Time Manager", "Untagged", typeof(TimeManagerObjtScr)).GetComponent<TimeManagerObjtScr>();
		// Entry 3 is 0.1 and entry 4 is 0. Entry 4 is the scale the spasm sets, as the next assert
		// shows; the damage-glow test sets 0.3 and asserts that scale.
		Set(clock.Values, 3, 0.1f, 4, 0);
		Run(2);
		new PlayerTrackingFunctions().MakeCombatSpasmM();
		Assert.Equal(0, Time.timeScale);
		// Time must return to normal within 30 frames even though the scale was 0.
		Assert.True(EngineLoop.RunUntil(() => Time.timeScale == 1, 30));
		NoErrors();
		Assert.Equal(TimeManagerObjtScr.Staters.Idle, clock.CurrState);
	}

	static void Set (List<FloatsBuilder> v, params float[] pairs) {
		for (int i = 0; i < pairs.Length; i += 2)
			v[(int)pairs[i]].ParamValue = pairs[i + 1];
	}

	static GUI.DrawCall Glow (Texture filter) {
		// The most recent draw call using the filter texture. Last throws if the filter was not
		// drawn.
		return GUI.DrawList.Last(d => d.Texture == filter);
	}

	[Fact]
	public void TheDamageGlowShowsRedOnTheEnemysBlowSwordHitsSpasmTimeAndLowEnemyHealthBringsTheStandByEnemy () {
		Explore_Movement m = Fighter();
		m.Values[9].ParamValue = 0.3f;
		GameObject cam = Camera.main.gameObject;
		// The camera is switched off while the glow is added and set, then back on, with the glow
		// disabled until the fight enables it.
		cam.SetActive(false);
		CombatDamageHighlighterSCr glow = Rig.Fill(cam.AddComponent<CombatDamageHighlighterSCr>());
		Set(glow.Values, 2, 0.2f, 3, 0.3f, 4, 0.2f);
		glow.OnScreenRect = new Rect(0, 0, 1024, 768);
		// 100 wider on every side than the 1024 × 768 screen: 1224 = 1024 + 200 and 968 = 768 +
		// 200.
		glow.OffScreenRect = new Rect(-100, -100, 1224, 968);
		glow.DamageColor = Color.red;
		glow.TargetOppacity = 0.5f;
		glow.enabled = false;
		cam.SetActive(true);
		TimeManagerObjtScr clock = Rig.Wired("Time Manager", "Untagged", typeof(TimeManagerObjtScr)).GetComponent<TimeManagerObjtScr>();
		Set(clock.Values, 3, 0.1f, 4, 0.3f);
		EnemyHealthPointsScript en = Enemy(3, 10);
		// The stand-by enemy should appear once the watched enemy's HP falls below 3.
		EnemyOnLowHealth low = Add<EnemyOnLowHealth>(Obj("Low Health Watch"), l => { l.MeasureEnemy = en; l.HealthMin = 3; l.EnemyOnStandBy = Obj("Stand By"); });
		low.gameObject.SetActive(true);
		Engage(en);
		Assert.True(EngineLoop.RunUntil(() => glow.enabled, 10));
		Run(5);
		Assert.Equal(CombatDamageHighlighterSCr.Staters.Hidden, glow.CurrState);
		Assert.Equal(0, Glow(glow.DamageFilter).Color.a);
		Strike(m, en);
		Assert.True(EngineLoop.RunUntil(() => Time.timeScale < 1, 3));
		// The spasm scale set in entry 4 of the clock's Values.
		Assert.Equal(0.3f, Time.timeScale);
		Assert.Equal(TimeManagerObjtScr.Staters.CombatSpasming, clock.CurrState);
		Assert.True(EngineLoop.RunUntil(() => Time.timeScale == 1, 30));
		// After one strike, HP 6 is still above HealthMin 3.
		Assert.False(low.EnemyOnStandBy.activeSelf);
		// The glow shows on the enemy's blow, and 400 frames leaves room for the 2 s attack timer.
		Assert.True(EngineLoop.RunUntil(() => glow.CurrState == CombatDamageHighlighterSCr.Staters.Unhidding, 400));
		NoErrors();
		Run(3);
		// The filter is drawn in DamageColor red, fading in with alpha still short of
		// TargetOppacity 0.5.
		Assert.Equal(new[] { 1f, 0f }, new[] { Glow(glow.DamageFilter).Color.r, Glow(glow.DamageFilter).Color.g });
		Assert.InRange(Glow(glow.DamageFilter).Color.a, 0.01f, 0.49f);
		Assert.True(EngineLoop.RunUntil(() => glow.CurrState == CombatDamageHighlighterSCr.Staters.Outside, 20));
		Run(1);
		// Once Outside, the filter covers exactly OnScreenRect at the full 0.5 alpha.
		Assert.Equal(glow.OnScreenRect, Glow(glow.DamageFilter).Rect);
		Assert.Equal(0.5f, Glow(glow.DamageFilter).Color.a);
		Assert.True(EngineLoop.RunUntil(() => glow.CurrState == CombatDamageHighlighterSCr.Staters.Hidden, 60));
		Strike(m, en);
		Run(2);
		// The second strike leaves HP 6 → 2, below 3, so the stand-by enemy appears and the
		// watcher disables itself.
		Assert.True(low.EnemyOnStandBy.activeSelf);
		Assert.False(low.enabled);
		Strike(m, en);
		// The third strike ends the fight, and the glow switches off with it.
		Assert.True(EngineLoop.RunUntil(() => !glow.enabled, 60));
		NoErrors();
	}

	// the player as the HUD and the effects see him: in a fight, his own Update off (they only read him)
	static Explore_Movement Still () {
		Explore_Movement m = Rig.Player();
		// Two frames run first so the player finishes starting up before his Update is switched
		// off.
		Run(2);
		m.enabled = false;
		m.Over_State = Explore_Movement.Player_States.Fighting;
		return m;
	}

	static void Near (Vector3 expected, Vector3 actual, float within = 0.001f) {
		// Passes when the points are within the given distance; the message shows both vectors.
		Assert.True(Vector3.Distance(expected, actual) <= within, expected + " != " + actual);
	}

	static tk2dSprite Icon (string name, float x, float y) {
		GameObject go = Obj(name, x: x, y: y);
		tk2dSprite s = Add<tk2dSprite>(go);
		s.SetSprite("blank");
		go.SetActive(true);
		return s;
	}

	[Fact]
	public void HudPiecesSlideInOnTheFoesSideAndTheBeatMultiplierIconShowsTheNotesCountInAFight () {
		Explore_Movement m = Still();
		// With the enemy on the left, the player's piece uses StartPos and EndPos mirrored in x:
		// (2, 1) becomes (−2, 1), and (1, 0.5) becomes (−1, 0.5).
		m.EnemyLeft = true;
		m.EnemyRight = false;
		CombatHudPieceMoverScr mine = Add<CombatHudPieceMoverScr>(Obj("Player Limiter"), p => { p.Explorer = m; p.StartPos = new Vector3(2, 1, 0); p.EndPos = new Vector3(1, 0.5f, 0); p.Speed = 0.5f; });
		mine.gameObject.SetActive(true);
		Near(new Vector3(-2, 1, 0), mine.transform.localPosition);
		Run(20);
		Near(new Vector3(-1, 0.5f, 0), mine.transform.localPosition, 0.006f);
		EnemyHealthPointsScript en = Enemy(3, 10);
		en.enabled = false;
		en.PlayerLeft = true;
		GameObject piece = Obj("Enemy Limiter");
		piece.transform.parent = en.transform;
		piece.transform.localPosition = new Vector3(0, 3, 0);
		CombatHudPieceMoverScr theirs = Add<CombatHudPieceMoverScr>(piece, p => { p.CurrUser = CombatHudPieceMoverScr.Users.EnemyUsing; p.StartPos = new Vector3(2, 1, 0); p.EndPos = new Vector3(1, 0.5f, 0); p.Speed = 0.5f; });
		piece.SetActive(true);
		// On this first enable the enemy's piece stays at its local (0, 3, 0), yet it still ends
		// at the mirrored end below.
		Near(new Vector3(0, 3, 0), piece.transform.localPosition);
		Run(20);
		Near(new Vector3(-1, 0.5f, 0), piece.transform.localPosition, 0.006f);
		piece.SetActive(false);
		en.PlayerLeft = false;
		en.PlayerRight = true;
		piece.SetActive(true);
		// Re-enabled with the player on the right, the piece jumps to the unmirrored StartPos (2,
		// 1, 0) and moves to EndPos.
		Near(new Vector3(2, 1, 0), piece.transform.localPosition);
		Run(20);
		Near(new Vector3(1, 0.5f, 0), piece.transform.localPosition, 0.006f);
		CombatMulGuiDisplay mul = Add<CombatMulGuiDisplay>(m.gameObject, d => { d.Icons = new[] { new Texture2D(1, 1) { name = "x1" }, new Texture2D(1, 1) { name = "x2" } }; d.DrawRect = new Rect(10, 10, 64, 64); });
		Run(1);
		Assert.DoesNotContain(GUI.DrawList, d => d.Rect == mul.DrawRect);
		m.NotesCounter = 2;
		Run(1);
		// With two notes counted, the second icon "x2" is drawn, that is Icons[count − 1]. With
		// none counted nothing was drawn, and outside a fight nothing is drawn either.
		Assert.Equal("x2", GUI.DrawList.Single(d => d.Rect == mul.DrawRect).Texture.name);
		m.Over_State = Explore_Movement.Player_States.Exploring;
		Run(1);
		Assert.DoesNotContain(GUI.DrawList, d => d.Rect == mul.DrawRect);
	}

	[Fact]
	public void TheFightHighlightSitsOnTheChosenIconAndTheIconsAndSupportPadShowTheKeysOfTheInputInUse () {
		Explore_Movement m = Still();
		string[] icons = { "Attack Icon", "Potion Icon", "Run Icon", "Talk Icon", "Sword Icon", "Hammer Icon", "Slingshot Icon" };
		// Icon i sits at (i, 10 − i), so Potion is at (1, 9) and Hammer at (5, 5), the spots the
		// highlight is expected to reach.
		tk2dSprite[] s = icons.Select((n, i) => Icon(n, i, 10 - i)).ToArray();
		GameObject go = Obj("Highlight");
		Highlight_Mover h = Rig.Fill(Add<Highlight_Mover>(go));
		h.Mover = m;
		h.AttackIcon = s[0]; h.PotionIcon = s[1]; h.RunIcon = s[2]; h.TalkIcon = s[3]; h.SwordIcon = s[4]; h.HammerIcon = s[5]; h.SlingIcon = s[6];
		h.KeyboardAttack = "K Attack"; h.ControllerSword = "C Sword"; h.ControllerPotionOff = "C Potion Off";
		go.SetActive(true);
		m.Fight_States = Explore_Movement.Fighting_States.Selecting;
		m.Battle_HUD_Select = Explore_Movement.Battle_HUD_Objects.Potion;
		m.CurrentInput = Explore_Movement.InputType.MouseAndKey;
		Run(1);
		Near(new Vector3(1, 9, 0), go.transform.position);
		// 0.16 is the scale on the fight menu; the attack menu below gives 0.108.
		Assert.Equal(0.16f, go.transform.localScale.x);
		Assert.Equal("K Attack", s[0].CurrentSprite.name);
		m.Fight_States = Explore_Movement.Fighting_States.Attacking;
		m.Attack_HUD_Select = Explore_Movement.Attack_HUD_Objects.Hammer;
		m.CurrentInput = Explore_Movement.InputType.PcController;
		Run(1);
		Near(new Vector3(5, 5, 0), go.transform.position);
		Assert.Equal(0.108f, go.transform.localScale.x);
		Assert.Equal(new[] { "C Sword", "C Potion Off" }, new[] { s[4].CurrentSprite.name, s[1].CurrentSprite.name });
		GameObject padGo = Obj("Support Pad");
		tk2dSprite pad = Add<tk2dSprite>(padGo);
		SupporHudSpriteChangerScr feed = Add<SupporHudSpriteChangerScr>(padGo, f => {
			f.KeyboardSprittes = new SupportHudScrBuilder { BaseSprite = "K Base", LeftSprite = "K Left", RightSprite = "K Right", UpSprite = "K Up", DownSprite = "K Down" };
			f.ControllerSprittes = new SupportHudScrBuilder { BaseSprite = "C Base", LeftSprite = "C Left", RightSprite = "C Right", UpSprite = "C Up", DownSprite = "C Down" }; });
		// Explorer is private, so the player is set through reflection.
		typeof(SupporHudSpriteChangerScr).GetField("Explorer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(feed, m);
		pad.SetSprite("blank");
		m.CurrentInput = Explore_Movement.InputType.MouseAndKey;
		padGo.SetActive(true);
		Run(1);
		Assert.Equal("K Base", pad.CurrentSprite.name);
		Input.SetKey(KeyCode.DownArrow, true);
		Run(2);
		Assert.Equal("K Down", pad.CurrentSprite.name);
		Input.SetKey(KeyCode.DownArrow, false);
		Run(2);
		// After the key is released the feed goes back to Idle. The controller axis below then
		// picks the "C" sprites.
		Assert.Equal(SupporHudSpriteChangerScr.Staters.Idle, feed.CurrState);
		m.CurrentInput = Explore_Movement.InputType.PcController;
		Input.SetAxis("Combat X", -1);
		Run(2);
		Assert.Equal("C Left", pad.CurrentSprite.name);
		Input.SetAxis("Combat X", 0);
		Run(2);
		Assert.Equal("C Base", pad.CurrentSprite.name);
	}

	[Fact]
	public void HitLightsDieOutLevelUpSpritesTimeOutBeatNumbersFloatOrFallOnAResetAndShieldSparksFlyOnTheBlowsSide () {
		Explore_Movement m = Still();
		Light flash = Rig.Hold(new GameObject("Attack Light"), false, typeof(Light)).light;
		flash.intensity = 1;
		flash.gameObject.AddComponent<AttackLightKiller>().LightKillSpeed = 0.25f;
		flash.gameObject.SetActive(true);
		GameObject level = Obj("Level Up Sprite");
		tk2dSpriteAnimator levelAnim = Add<tk2dSpriteAnimator>(level);
		levelAnim.DefaultClip = new tk2dSpriteAnimationClip { name = "Level Up", frames = new tk2dSpriteAnimationFrame[8], wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop };
		Add<LevelUpSpriteDisabler>(level).Timer = 0.3f;
		level.SetActive(true);
		Assert.True(levelAnim.IsPlaying("Level Up"));
		m.NotesCounter = 3;
		m.BeatMultNumbers = new[] { "x2", "x3" }.Select(n => Add<BeatNumbersScr>(Obj(n, y: 2), b => { b.FloatTime = 0.5f; b.FloatSpeed = 1; b.FallingTime = 0.3f; b.FallingSpeed = 2; }).gameObject).ToArray();
		m.BeatMultNumbers[0].SetActive(true);
		Run(3);
		// Three frames take the light from 1 to 0.25, and within five more the light object is
		// off.
		Assert.Equal(0.25f, flash.intensity, 3);
		Assert.True(m.BeatMultNumbers[0].transform.position.y > 2);
		m.BeatMultNumbers[1].SetActive(true);
		m.NoteSoundsResetter();
		Assert.Equal(0, m.NotesCounter);
		// The reset zeroes the note count and sends every beat number, active or not, into the
		// Failed state.
		Assert.True(m.BeatMultNumbers.All(b => b.GetComponent<BeatNumbersScr>().CurrState == BeatNumbersScr.States.Failed));
		float y = m.BeatMultNumbers[1].transform.position.y;
		Run(5);
		// The second number falls 0.2 in five frames at FallingSpeed 2.
		Assert.Equal(y - 0.2f, m.BeatMultNumbers[1].transform.position.y, 3);
		Assert.False(flash.gameObject.activeSelf);
		Run(8);
		Assert.False(level.activeSelf);
		// After 16 frames the level-up sprite (timer 0.3) is gone, while the first beat number is
		// still up; three frames later none of them are.
		Assert.True(m.BeatMultNumbers[0].activeSelf);
		Run(3);
		Assert.DoesNotContain(m.BeatMultNumbers, b => b.activeSelf);
		GameObject spark = Obj("Shield Spark", x: 3, y: 1);
		tk2dSpriteAnimator sparks = Add<tk2dSpriteAnimator>(spark);
		Add<SparksScript>(spark);
		spark.SetActive(true);
		tk2dSpriteAnimator body = m.GetComponent<tk2dSpriteAnimator>();
		body.Library = new tk2dSpriteAnimation { clips = new[] { new tk2dSpriteAnimationClip { name = "L Sword", frames = new tk2dSpriteAnimationFrame[6], wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop } } };
		Run(2);
		// The player is not attacking, so the spark plays nothing; it still moves to z −0.3.
		Assert.Null(sparks.CurrentClip);
		Assert.Equal(-0.3f, spark.transform.position.z, 4);
		m.IsAttacking = true;
		body.Play("L Sword");
		Run(1);
		// An attack playing "L Sword" makes the spark play its left-side clip.
		Assert.True(sparks.IsPlaying("Sparks L"));
		NoErrors();
	}

	[Fact]
	public void AMissPopsUpBesideTheTouchedEnemyGrowsFloatsShrinksAndGoesBackToThePoolButNotWithoutAnEnemy () {
		Explore_Movement m = Still();
		GameObject foe = Obj("Foe", "Enemy", 3, 1);
		foe.SetActive(true);
		m.TouchedEnemy = foe;
		GameObject fab = Obj("Miss");
		MissTextScr miss = Add<MissTextScr>(fab, t => { t.MinPosOffset = new Vector2(0.5f, 0.2f); t.MaxPosOffset = new Vector2(1, 0.5f); t.MinSizer = Vector3.one * 0.1f; t.MaxSizer = Vector3.one;
			t.FloatSpeed = 1; t.MinStartTime = 0.1f; t.MaxStartTime = 0.2f; t.MinFloatTime = 0.2f; t.MaxFloatTime = 0.3f; t.MinShrinkTime = 0.1f; t.MaxShrinkTime = 0.2f;
			t.TypeOfObjt = MissTextScr.ObjtTypes.RecycleObjt; });
		m.MissObjt = EngineLoop.MakeAsset(fab).transform;
		m.MissShowingM();
		MissTextScr shown = UnityEngine.Object.FindObjectOfType<MissTextScr>();
		Vector3 at = shown.transform.position;
		// The foe is at (3, 1); offsets from (0.5, 0.2) to (1, 0.5) put the text between x 3.5 and
		// 4 and y 1.2 and 1.5, in front at z −1 to −0.5.
		Assert.InRange(at.x, 3.5f, 4);
		Assert.InRange(at.y, 1.2f, 1.5f);
		Assert.InRange(at.z, -1, -0.5f);
		// Starts at zero scale and grows near MaxSizer 1 by the time it floats.
		Assert.Equal(Vector3.zero, shown.transform.localScale);
		Assert.True(EngineLoop.RunUntil(() => shown.CurrState == MissTextScr.Staters.Floating, 15));
		Assert.InRange(shown.transform.localScale.x, 0.9f, 1);
		Assert.True(EngineLoop.RunUntil(() => shown.CurrState == MissTextScr.Staters.Shrinking, 20));
		Assert.True(shown.transform.position.y > at.y + 0.15f);
		Assert.True(EngineLoop.RunUntil(() => !shown.gameObject.activeSelf, 15));
		NoErrors();
		Assert.InRange(shown.transform.localScale.x, 0.1f, 0.2f);
		m.TouchedEnemy = null;
		// With no touched enemy, spawning from the pool returns the same recycled object, and it
		// stays inactive.
		Assert.Same(shown, ObjectPool.Spawn(m.MissObjt).GetComponent<MissTextScr>());
		Assert.False(shown.gameObject.activeSelf);
	}

	[Fact]
	public void TheSlingArrowSwingsAroundItsAnchorWithTheArrowKeysOnTheSideTheSlingFaces () {
		Explore_Movement m = Still();
		m.CurrentInput = Explore_Movement.InputType.MouseAndKey;
		tk2dSprite anchor = Icon("Sling Anchor", 0, 1);
		GameObject go = Obj("Sling Arrow");
		tk2dSprite look = Add<tk2dSprite>(go);
		TheSlingArrowScr arrow = Add<TheSlingArrowScr>(go, a => { a.AnchorSpritter = anchor; a.PerPressLerper = 1; a.OffsetValues = new Vector3(1, 1, 0);
			a.DistanceFromCenter = 2; a.MaxRott = 90; a.RangeCenterOffsetX = 0.5f; a.RangeCenterOffsetY = 0.2f; a.Timer = 1; });
		go.SetActive(true);
		// Invisible on enable, and fully shown after two frames.
		Assert.Equal(0, look.color.a);
		Run(2);
		Assert.Equal(1, look.color.a);
		// The range centre is the anchor (0, 1) plus (0.5, 0.2); the arrow sits 2 out along (1, 1)
		// and points at 315°.
		Near(new Vector3(0.5f, 1.2f, 0) + new Vector3(1, 1, 0).normalized * 2, go.transform.position);
		Assert.Equal(315, go.transform.eulerAngles.z, 2);
		Input.SetKey(KeyCode.RightArrow, true);
		Run(10);
		Input.SetKey(KeyCode.RightArrow, false);
		Run(1);
		// Ten frames of RightArrow move the weights from (1, 1) to (0.7, 0.3), and the arrow
		// follows that direction.
		Assert.Equal(0.7f, arrow.Lerper1, 2);
		Assert.Equal(0.3f, arrow.Lerper2, 2);
		Near(new Vector3(0.5f, 1.2f, 0) + new Vector3(0.7f, 0.3f, 0).normalized * 2, go.transform.position, 0.01f);
		anchor.FlipX = true;
		Input.SetKey(KeyCode.RightArrow, true);
		Run(5);
		Input.SetKey(KeyCode.RightArrow, false);
		Run(1);
		// With the anchor flipped, the x offsets change sign: the centre moves to x −0.5 and the
		// direction becomes (−0.6, 0.4) after five more frames, at an angle of 54°.
		Assert.Equal(0.6f, arrow.Lerper1, 2);
		Assert.Equal(-1, arrow.OffsetValues.x);
		Near(new Vector3(-0.5f, 1.2f, 0) + new Vector3(-0.6f, 0.4f, 0).normalized * 2, go.transform.position, 0.01f);
		Assert.Equal(54, go.transform.eulerAngles.z, 1);
		NoErrors();
	}

	[Fact]
	public void ADodgesStaminaFlashBurstsIntoPiecesThatFlyToTheStaminaBarThenItsChunkFillsTheBar () {
		Explore_Movement m = Fighter();
		PlayerStaminaManagerScr stamina = Rig.Fill(m.gameObject.AddComponent<PlayerStaminaManagerScr>(), typeof(StaminaBarAnimScr));
		stamina.AddSpeed = 1;
		stamina.SpawnPosOffset = new Vector3(0, 1, 0);
		stamina.LetterFabs = new Component[] { EngineLoop.MakeAsset(new GameObject("Letter")).transform };
		GameObject bar = Obj("Stamina Bar", "Stamina Bar", -3, 4);
		bar.SetActive(true);
		GameObject go = Obj("Flashy", "Stamina Counter");
		go.AddComponent<Light>();
		FlashyStaminaFabScr fab = Rig.Fill(Add<FlashyStaminaFabScr>(go));
		Set(fab.Values, 2, 0.1f, 3, 0.2f, 4, 0.5f, 5, 1, 6, 0.2f, 7, 0.3f, 8, 0.05f, 9, 2);
		fab.StaminaBarOffset = new Vector2(0.5f, 0);
		fab.MinScale = Vector3.one * 0.2f;
		fab.MaxScale = Vector3.one * 0.4f;
		fab.Pieces = Enumerable.Range(0, 3).Select(i => {
			GameObject p = Obj("Piece " + i);
			p.transform.parent = go.transform;
			p.AddComponent<tk2dSprite>();
			Rig.Fill(p.AddComponent<FlashyStaminaFabPieceScr>());
			return p;
		}).ToArray();
		stamina.FlashyFab = EngineLoop.MakeAsset(go).transform;
		EnemyHealthPointsScript en = Enemy(3, 50);
		Engage(en);
		Assert.True(EngineLoop.RunUntil(() => m.Fight_States == Explore_Movement.Fighting_States.Selecting, 60));
		// Set to 50 so one chunk of 10 should bring it to at least 60.
		m.CurrStamina = 50;
		stamina.MakeChunkAddingM(10);
		FlashyStaminaFabScr flash = GameObject.FindWithTag("Stamina Counter").GetComponent<FlashyStaminaFabScr>();
		// The flash spawns at the player plus SpawnPosOffset (0, 1, 0), with light 2 from entry 9
		// of its Values.
		Near(m.transform.position + Vector3.up, flash.transform.position);
		Assert.Equal(2, flash.light.intensity);
		Assert.True(flash.Pieces.All(p => p.activeSelf && p.transform.parent == flash.transform));
		Run(3);
		Assert.True(flash.Pieces.All(p => p.transform.localScale.x > 0 && p.transform.localScale.x <= 0.4f));
		// Distinct per-piece values show each piece got its own times, not shared ones.
		Assert.Equal(3, flash.Pieces.Select(p => p.GetComponent<FlashyStaminaFabPieceScr>().Values[0].ParamValue).Distinct().Count());	// each piece keeps its own times
		// The bar is moved after the pieces set off, so they must head for its new place: (−4, 5)
		// plus offset (0.5, 0) gives (−3.5, 5).
		bar.transform.position = new Vector3(-4, 5, 0);
		Assert.True(EngineLoop.RunUntil(() => stamina.CurrState == PlayerStaminaManagerScr.Staters.AddingStamina, 100));
		NoErrors();
		Assert.False(flash.gameObject.activeSelf);
		Assert.Equal(FlashyStaminaFabScr.Staters.InPool, flash.CurrState);
		Assert.True(flash.Pieces.All(p => !p.activeSelf && Vector3.Distance(p.transform.position, new Vector3(-3.5f, 5, 0.01f)) <= 0.1f));
		Assert.True(EngineLoop.RunUntil(() => stamina.Chunks.Count == 0, 30));
		NoErrors();
		Assert.True(m.CurrStamina >= 60);
	}

	[Fact]
	public void ThreeDodgesInARowFillTheBarWithAllThreeChunks () {
		Explore_Movement m = Fighter();
		PlayerStaminaManagerScr stamina = Rig.Fill(m.gameObject.AddComponent<PlayerStaminaManagerScr>(), typeof(StaminaBarAnimScr));
		stamina.AddSpeed = 1;
		stamina.LetterFabs = new Component[] { EngineLoop.MakeAsset(new GameObject("Letter")).transform };
		Obj("Stamina Bar", "Stamina Bar", -3, 4).SetActive(true);
		GameObject go = Obj("Flashy", "Stamina Counter");
		go.AddComponent<Light>();
		FlashyStaminaFabScr fab = Rig.Fill(Add<FlashyStaminaFabScr>(go));
		Set(fab.Values, 2, 0.1f, 3, 0.2f, 4, 0.5f, 5, 1, 6, 0.2f, 7, 0.3f, 8, 0.05f, 9, 2);
		GameObject piece = Obj("Piece");
		piece.transform.parent = go.transform;
		piece.AddComponent<tk2dSprite>();
		Rig.Fill(piece.AddComponent<FlashyStaminaFabPieceScr>());
		fab.Pieces = new[] { piece };
		stamina.FlashyFab = EngineLoop.MakeAsset(go).transform;
		EnemyHealthPointsScript en = Enemy(3, 50);
		Engage(en);
		Assert.True(EngineLoop.RunUntil(() => m.Fight_States == Explore_Movement.Fighting_States.Selecting, 60));
		m.CurrStamina = 50;
		for (int i = 0; i < 3; i++)
			stamina.MakeChunkAddingM(10);
		Assert.True(EngineLoop.RunUntil(() => stamina.Chunks.Count == 0, 200));
		NoErrors();
		Assert.Equal(80, m.CurrStamina);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void ALarvaOutOfHPDiesKamikazeStyleFacingThePlayerAndGivesItsEXPOrHandsOverToItsDeadEnemyScript (bool real) {
		Explore_Movement m = Fighter();
		PlayerExperienceTracker xp = m.GetComponent<PlayerExperienceTracker>();
		EnemyHealthPointsScript en = Enemy(3, 4);
		en.gameObject.SetActive(false);
		KamikaseDeathScript death = Add<KamikaseDeathScript>(en.gameObject, k => { k.RealEnemy = real; k.DeathLeft = "Larva L Death"; k.DeathRight = "Larva R Death";
			k.DeathSound = new AudioClip { name = "Pop" }; k.enabled = false; });
		en.gameObject.SetActive(true);
		Engage(en);
		// Switched to a larva after the fight starts; HP 0 then sets off its kamikaze death.
		en.TypeOfEnemy = EnemyHealthPointsScript.TypesOfEnemies.Larvies;
		en.HP = 0;
		Assert.True(EngineLoop.RunUntil(() => death.enabled, 5));
		Assert.True(death.Defeated);
		DeadEnemyScript dead = en.GetComponent<DeadEnemyScript>();
		Rigidbody body = en.rigidbody;
		BoxCollider box = en.GetComponent<BoxCollider>();
		Run(1);
		// Either way the player gets the 30 EXP, and the solid box is turned off.
		Assert.Equal(30, xp.LevelEXP);
		Assert.Equal(!real, dead.Defeated);
		Assert.False(box.enabled);
		if (real) {
			// A real larva freezes in place, drops its trigger capsule and plays its left death
			// clip, since the player is on its left. The death script then turns itself off.
			Assert.Equal(RigidbodyConstraints.FreezeAll, body.constraints);
			Assert.False(body.GetComponent<CapsuleCollider>().enabled);
			Assert.True(body.GetComponent<tk2dSpriteAnimator>().IsPlaying("Larva L Death"));
			Assert.Equal("Pop", body.audio.LastOneShot.name);
			Assert.True(EngineLoop.RunUntil(() => !death.enabled, 10));
		} else {
			Assert.False(death.enabled);
			// Otherwise the DeadEnemyScript takes over, and within three frames the enemy object
			// is destroyed, so the destroyed Rigidbody compares equal to null.
			Assert.True(EngineLoop.RunUntil(() => body == null, 3));
		}
		NoErrors();
	}
}
