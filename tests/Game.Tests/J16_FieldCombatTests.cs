using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J16_FieldCombatTests : SceneTest {
	/// <summary>The player (Rig.Player) with what a fight also needs: combat Values (40 back-off distance, 41 attack reach,
	/// 72 back-off ray, 81 fight range), stamina 100, PlayerPower 4, sword clips of 6 frames (Anims 50-55), sword use (pref "CanUseSword"),
	/// the hit particles, a PlayerExperienceTracker; the music box under the camera, and the camera following the player (NonStatic)
	/// with its fight banner and victory letters (Effects), disabled.</summary>
	internal static Explore_Movement Fighter () {
		PlayerPrefs.SetInt("CanUseSword", 1);
		Explore_Movement m = Rig.Player();
		foreach (int[] v in new[] { new[] { 40, 3 }, new[] { 41, 6 }, new[] { 72, 2 }, new[] { 81, 12 } })
			m.Values[v[0]].ParamValue = v[1] / 2f;
		m.MaxStamina = m.CurrStamina = 100;
		m.PlayerPower = 4;
		m.GetComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation();
		Clips(m, 50, 6, 6, 6, 6, 6, 6);
		foreach (GameObject p in new[] { m.SwordParticleObjt, m.HammerParticleObjt, m.SlingParticleObjt })
			Rig.Hold(p, false, typeof(ParticleSystem));
		m.gameObject.AddComponent<PlayerExperienceTracker>().RequiredEXP = 100;
		Rig.Fill(m.GetComponent<PlayerExperienceTracker>());
		GameObject cam = Camera.main.gameObject;
		cam.GetComponent<Character_Follow>().NonStatic = true;
		GameObject box = new GameObject("Music Box") { tag = "MusicBox" };
		box.SetActive(false);
		box.transform.parent = cam.transform;
		box.AddComponent<AudioSource>().clip = new AudioClip { name = "Song" };
		Rig.Fill(box.AddComponent<MusicBoxScript>()).BeatSoul = GameObject.Find("BeatBox").AddComponent<AudioSource>();
		box.SetActive(true);
		cam.SetActive(false);
		Effects(cam, 1);
		cam.SetActive(true);
		return m;
	}

	// adds to the player's library the clips Anims[first], Anims[first + 1] ... of those many frames, played once
	internal static void Clips (Explore_Movement m, int first, params int[] frames) {
		tk2dSpriteAnimation lib = m.GetComponent<tk2dSpriteAnimator>().Library;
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
		Func<string, Texture2D[]> tex = half => Enumerable.Range(0, frames).Select(i => new Texture2D(1, 1) { name = half + i }).ToArray();
		banner.WordsArray = letters.WordsArray = new List<Textures2DListBuilder> { new Textures2DListBuilder {
			UpperTextures = tex("up"), LowerTextures = tex("low"), WordSizeRect = new Rect(0, 0, 200, 50) } };
		banner.enabled = letters.enabled = false;
	}

	static List<FloatsBuilder> Values (params float[] pairs) {
		List<FloatsBuilder> v = Enumerable.Range(0, 17).Select(i => new FloatsBuilder()).ToList();
		for (int i = 0; i < pairs.Length; i += 2)
			v[(int)pairs[i]].ParamValue = pairs[i + 1];
		return v;
	}

	static string Drawn (int i) {
		return GUI.DrawList.Where(d => d.Kind == "DrawTexture").ElementAt(i).Texture.name;
	}

	/// <summary>An Aminowana at x on the player's floor as the scenes hold it: a solid box that starts the fight, a trigger
	/// capsule the attack rays hit, its DialogScript and DeadEnemyScript (GivenEXP 30) disabled, its damage clips named; hp, attack
	/// wait 2 s and one attack of 5 damage against a player on the ground.</summary>
	internal static EnemyHealthPointsScript Enemy (float x, int hp) {
		GameObject e = new GameObject("Aminowana") { tag = "Enemy" };
		e.SetActive(false);
		e.transform.position = new Vector3(x, 1, 0);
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
		en.Attacks = new List<EnemyAttacksBuilder> { new EnemyAttacksBuilder { Damage = 5, StaminaConsume = 1, AttackAnimLeft = "Hit L", AttackAnimRight = "Hit R",
			AreasOfHit = new[] { Explore_Movement.PlayerBattleStates.Grounded } } };
		Rig.Fill(en);
		en.Player = null;
		en.TypeOfEnemy = EnemyHealthPointsScript.TypesOfEnemies.Aminowanas;
		en.HP = hp;
		en.Anims[14].Text = "Aminowana R Damage";
		en.Anims[15].Text = "Aminowana L Damage";
		en.MaxStamina = 10;
		en.AttackTimes = new[] { 2f, 2f };
		e.SetActive(true);
		return en;
	}

	// the player walks into the enemy (the arrow held) until the fight starts
	internal static void Engage (EnemyHealthPointsScript en, KeyCode arrow = KeyCode.RightArrow) {
		Input.SetKey(arrow, true);
		Assert.True(EngineLoop.RunUntil(() => en.InCombat, 100));
		Input.SetKey(arrow, false);
	}

	// A for the sword once the player is ready to choose, until the hit lands
	internal static void Strike (Explore_Movement m, EnemyHealthPointsScript en) {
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
		Assert.True(EngineLoop.RunUntil(() => banner.enabled, 10));
		Run(20);
		Assert.Equal(Explore_Movement.Player_States.Fighting, m.Over_State);
		Assert.Equal(Explore_Movement.Fighting_States.Selecting, m.Fight_States);
		Assert.True(m.Battle_HUD.activeSelf && m.EnemyRight && en.PlayerLeft);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Friendly, en.CurrCombatState);
		Strike(m, en);
		Assert.Equal(6, en.HP);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Prepping, en.CurrCombatState);
		int health = life.CurrentHealth;
		Assert.True(EngineLoop.RunUntil(() => en.CurrCombatState == EnemyHealthPointsScript.CombatStates.Hinting, 110));
		Assert.True(EngineLoop.RunUntil(() => en.CurrCombatState == EnemyHealthPointsScript.CombatStates.Attacking, 10));
		Assert.True(EngineLoop.RunUntil(() => en.CurrCombatState == EnemyHealthPointsScript.CombatStates.Prepping, 10));
		NoErrors();
		Assert.Equal(health - 5, life.CurrentHealth);
		Assert.Equal(9, en.CurrStamina);
		Strike(m, en);
		Strike(m, en);
		Assert.Equal(-2, en.HP);
		Run(10);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		Assert.False(en.gameObject.activeSelf);
		Assert.Equal(30, xp.LevelEXP);
		CombatEnderEffectScr letters = Camera.main.GetComponent<CombatEnderEffectScr>();
		Assert.True(letters.enabled && letters.CurrState == CombatEnderEffectScr.Staters.SlidingIn);
		Assert.True(Camera.main.GetComponentInChildren<MusicBoxScript>().VictoryReduxed);
	}

	[Fact]
	public void VictoryLettersSlideInHoldTheirFramesThenSlideOutAndEndTheMusicRedux () {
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
		Assert.Equal(84, letters.TopHalfLettersRect.y);
		Assert.Equal(684, letters.LowerHalfLettersRect.y);
		Run(1);
		Assert.Equal(CombatEnderEffectScr.Staters.SlidingIn, letters.CurrState);
		Assert.InRange(letters.TopHalfLettersRect.y, 90, 94);
		Assert.Equal(768, letters.TopHalfLettersRect.y + letters.LowerHalfLettersRect.y, 2);
		Assert.Equal(new[] { "up0", "low0" }, new[] { Drawn(0), Drawn(1) });
		Assert.True(EngineLoop.RunUntil(() => letters.CurrState == CombatEnderEffectScr.Staters.Holding, 200));
		Assert.Equal(new Rect(412, 364, 200, 50), letters.TopHalfLettersRect);
		Assert.Equal(new Rect(412, 404, 200, 50), letters.LowerHalfLettersRect);
		HashSet<string> shown = new HashSet<string>();
		while (letters.CurrState == CombatEnderEffectScr.Staters.Holding) {
			Run(1);
			shown.Add(Drawn(0));
		}
		Assert.Equal(new[] { "up0", "up1", "up2" }, shown.OrderBy(s => s));
		Assert.True(music.VictoryReduxed);
		Assert.True(EngineLoop.RunUntil(() => !letters.enabled, 200));
		NoErrors();
		Assert.Equal(CombatEnderEffectScr.Staters.Done, letters.CurrState);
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
		Assert.Equal(-188, banner.TopHalfLettersRect.x);
		Assert.Equal(1012, banner.LowerHalfLettersRect.x);
		Assert.Equal(-70, banner.UpperLetterBoxRect.y);
		Assert.Equal(838, banner.LowerLetterBoxRect.y);
		Run(10);
		Assert.Equal(CombatStarterEffectScr.Staters.SlidingIn, banner.CurrState);
		Assert.InRange(banner.TopHalfLettersRect.x, -100, 400);
		Assert.Equal(824, banner.TopHalfLettersRect.x + banner.LowerHalfLettersRect.x, 2);
		Assert.InRange(banner.UpperLetterBoxRect.y, -69, 59);
		Assert.Equal(768, banner.UpperLetterBoxRect.y + banner.LowerLetterBoxRect.y, 2);
		Assert.Equal(2 + 16, GUI.DrawList.Count(d => d.Kind == "DrawTexture"));
		Assert.True(EngineLoop.RunUntil(() => banner.CurrState == CombatStarterEffectScr.Staters.Holding, 200));
		Assert.Equal(new Vector2(412, 354), banner.TopHalfLettersRect.position);
		Assert.Equal(new Vector2(412, 414), banner.LowerHalfLettersRect.position);
		Assert.InRange(banner.UpperLetterBoxRect.y, 40, 60);
		Assert.True(EngineLoop.RunUntil(() => !banner.enabled, 300));
		NoErrors();
		Assert.Equal(CombatStarterEffectScr.Staters.Done, banner.CurrState);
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
		Run(20);
		xp.LevelEXP = 130;
		Assert.True(EngineLoop.RunUntil(() => xp.CurrState == PlayerExperienceTracker.Staters.Selecting, 100));
		NoErrors();
		Assert.Equal(Explore_Movement.Player_States.Other, m.Over_State);
		Assert.Equal(BurstFilterManagerScr.Staters.Holding, filter.CurrState);
		LevelUpFabManagerScr fab = UnityEngine.Object.FindObjectOfType<LevelUpFabManagerScr>();
		Assert.True(EngineLoop.RunUntil(() => fab.CurrState == LevelUpFabManagerScr.Staters.Selecting, 200));
		Assert.Equal(LevelUpFabManagerScr.LevelUpSelections.Attack, fab.CurrSelection);
		Press(KeyCode.LeftArrow);
		Assert.Equal(LevelUpFabManagerScr.LevelUpSelections.Hp, fab.CurrSelection);
		Press(KeyCode.Return);
		Press(KeyCode.Return);
		Assert.True(EngineLoop.RunUntil(() => fab.CurrState == LevelUpFabManagerScr.Staters.SelectionShowingEnd, 100));
		NoErrors();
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
}
