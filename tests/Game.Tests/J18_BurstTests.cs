/*
 * Covers the burst. Hits dealt and damage taken fill the meter, Q and E together start the burst
 * when stamina allows, and pooled effects react to the player's battle state and clips.
 * BurstFighter wires a J16 fighter with the meter and the time-slowing start prefab. Burster gives
 * a disabled player held in Bursting, driven by setting his state or by Plays. Effect prefabs are
 * built by Fab and spawned through ObjectPool, and their return to the pool shows as the object
 * going inactive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Battle = Explore_Movement.PlayerBattleStates;

public class J18_BurstTests : SceneTest {
	// a fight-ready player (J16 Fighter) allowed to burst (pref "CanUseBurst"), 100 burst energy at most, a hit on the enemy
	// worth 12.5 times its share of the enemy's HP; the burst meter (an Image with BurstMeterFillerScr) and the burst start
	// prefab (PlayerBurstFlashFabScr slowing time to 0.25 for 0.3 s), wired as the scene holds them
	static Explore_Movement BurstFighter (out Image meter) {
		PlayerPrefs.SetInt("CanUseBurst", 1);
		Explore_Movement m = J16_FieldCombatTests.Fighter();
		m.MaxBurstEnergy = 100;
		m.Values[46].ParamValue = 0.3f;
		PlayerBurstEnergyManagerScr energy = m.GetComponent<PlayerBurstEnergyManagerScr>();
		energy.BurstAddingSpeed = 5;
		energy.DamageOnEnemyMult = 12.5f;
		GameObject bar = energy.MeterObjt;
		// The meter object is off while its Image and filler are added and wired, so their Awake
		// runs only after Explorer is set.
		bar.SetActive(false);
		meter = bar.AddComponent<Image>();
		// Explorer is a non-public instance field, so it is set by reflection; if no such field
		// exists, GetField returns null and SetValue throws.
		typeof(BurstMeterFillerScr).GetField("Explorer", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(Rig.Fill(bar.AddComponent<BurstMeterFillerScr>()), m);
		bar.SetActive(true);
		GameObject fab = new GameObject("Burst Start");
		// The prefab root is also kept off while its script is filled, and MakeAsset makes it the
		// object the burst start spawns.
		fab.SetActive(false);
		PlayerBurstFlashFabScr flash = Rig.Fill(fab.AddComponent<PlayerBurstFlashFabScr>());
		flash.SlowTimeMeasure = 0.25f;
		flash.SlowDownTime = 0.3f;
		m.BurstStartFab = EngineLoop.MakeAsset(fab).transform;
		return m;
	}

	[Fact]
	public void HitsFillTheMeterThenQAndEBurstSlowingTimeAndStunningTheEnemy () {
		Image meter;
		Explore_Movement m = BurstFighter(out meter);
		EnemyHealthPointsScript en = J16_FieldCombatTests.Enemy(3, 50);
		en.StunTimes = new[] { 2f, 2f };
		J16_FieldCombatTests.Engage(en);
		Run(20);
		Assert.Equal(0, meter.fillAmount);
		J16_FieldCombatTests.Strike(m, en);
		Run(5);
		// The hit adds some energy but not a full meter. Whatever the amount, fillAmount is energy
		// over the 100 maximum, e.g. 40 shows as 0.4.
		Assert.InRange(m.CurrBurstEnergy, 5, 95);
		Assert.Equal(m.CurrBurstEnergy / 100, meter.fillAmount, 3);
		Assert.True(EngineLoop.RunUntil(() => m.CurrBurstEnergy >= 100, 30));
		Assert.True(EngineLoop.RunUntil(() => m.Fight_States == Explore_Movement.Fighting_States.Selecting, 60));
		Run(2);
		Assert.Equal(1, meter.fillAmount);
		Assert.True(m.BurstInputObjt.activeSelf);
		// Q and E are held together for one run, then released.
		Input.SetKey(KeyCode.Q, true);
		Input.SetKey(KeyCode.E, true);
		Run(1);
		Input.SetKey(KeyCode.Q, false);
		Input.SetKey(KeyCode.E, false);
		Run(1);
		Assert.Equal(Battle.Bursting, m.CurrBattleState);
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Stunned, en.CurrCombatState);
		// The start prefab slows time to 0.25, and within 100 runs time is back at 1 while the
		// enemy, stunned for 2 s, still is.
		Assert.Equal(0.25f, Time.timeScale);
		Assert.True(EngineLoop.RunUntil(() => Time.timeScale == 1, 100));
		NoErrors();
		Assert.Equal(EnemyHealthPointsScript.CombatStates.Stunned, en.CurrCombatState);
	}

	[Fact]
	public void BlowsTakenFillTheMeterButQAndEWithoutFullStaminaDoNotBurst () {
		Image meter;
		Explore_Movement m = BurstFighter(out meter);
		// With DamageOnEnemyMult 0 the strike itself adds nothing, so all the energy comes from
		// damage taken.
		m.GetComponent<PlayerBurstEnergyManagerScr>().DamageOnEnemyMult = 0;
		EnemyHealthPointsScript en = J16_FieldCombatTests.Enemy(3, 50);
		J16_FieldCombatTests.Engage(en);
		J16_FieldCombatTests.Strike(m, en);
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		Assert.True(EngineLoop.RunUntil(() => life.CurrentHealth < life.MaxHealth, 150));
		Run(10);
		// Energy is the share of health lost times 100: losing 5 of 50 would give 10, which the
		// meter shows as 0.1.
		Assert.Equal(100f * (life.MaxHealth - life.CurrentHealth) / life.MaxHealth, m.CurrBurstEnergy, 3);
		Assert.Equal(m.CurrBurstEnergy / 100, meter.fillAmount, 3);
		m.CurrBurstEnergy = 100;
		// Energy is full but stamina is at half, so the input marks itself unusable and Q with E
		// leave the player Grounded at normal time.
		m.CurrStamina = 50;
		Run(2);
		Assert.False(m.BurstInputObjt.GetComponent<BurstInputOppacityScr>().CanUse);
		Input.SetKey(KeyCode.Q, true);
		Input.SetKey(KeyCode.E, true);
		Run(2);
		Assert.Equal(Battle.Grounded, m.CurrBattleState);
		Assert.Equal(1, Time.timeScale);
	}

	// the player as the burst effects see him: in a fight and bursting, his own Update off (they only read him), Anims 0, 1, 80, 81, 84, 85 looping clips
	static Explore_Movement Burster () {
		Explore_Movement m = Rig.Player(2, 1);
		Run(2);
		// His Update is off so the state and clip set here stay put until a test changes them.
		m.enabled = false;
		m.Over_State = Explore_Movement.Player_States.Fighting;
		m.CurrBattleState = Battle.Bursting;
		m.GetComponent<tk2dSpriteAnimator>().Library = new tk2dSpriteAnimation { clips = new[] { 0, 1, 80, 81, 84, 85 }.Select(i => new tk2dSpriteAnimationClip {
			name = m.Anims[i].Text, frames = new tk2dSpriteAnimationFrame[10], wrapMode = tk2dSpriteAnimationClip.WrapMode.Loop }).ToArray() };
		return m;
	}

	static void Plays (Explore_Movement m, int anim) {
		m.GetComponent<tk2dSpriteAnimator>().Play(m.Anims[anim].Text);
	}

	// a pooled effect prefab: its components, the script filled and wired, then made an asset
	static T Fab<T> (string name, Action<T> wire, params Type[] more) where T : Component {
		GameObject go = Obj(name);
		// The extra components are added before T, so they exist when T is filled and wired;
		// MakeAsset then makes the object the pooled prefab.
		foreach (Type t in more)
			go.AddComponent(t);
		T c = Rig.Fill(Add<T>(go));
		wire(c);
		EngineLoop.MakeAsset(go);
		return c;
	}

	static void Set (List<FloatsBuilder> v, params float[] pairs) {
		// Pairs alternate an index and a value: Set(v, 3, 0.2f, 4, 0.3f) sets v[3] to 0.2 and v[4]
		// to 0.3. An odd count reads past the end and throws.
		for (int i = 0; i < pairs.Length; i += 2)
			v[(int)pairs[i]].ParamValue = pairs[i + 1];
	}

	static void Near (Vector3 expected, Vector3 actual) {
		// Positions match within 0.001 units, and the failure message prints both vectors.
		Assert.True(Vector3.Distance(expected, actual) < 0.001f, expected + " != " + actual);
	}

	/// <summary>
	/// Runs one frame at a time and records each sprite name that differs from the last recorded
	/// one, so k1, k1, k2, k2 becomes k1, k2. Callers compare the first entries to check the order
	/// of changes.
	/// </summary>
	static List<string> Shown (tk2dSprite s, int frames) {
		List<string> seen = new List<string>();
		for (int i = 0; i < frames; i++) {
			Run(1);
			string now = s.CurrentSprite.name;
			if (seen.Count == 0 || seen[seen.Count - 1] != now)
				seen.Add(now);
		}
		return seen;
	}

	[Fact]
	public void TheTapPromptCyclesItsUsableSpritesAndWhileBurstingItsDisablerOnesForTheInputInUse () {
		Explore_Movement m = Burster();
		m.CurrBattleState = Battle.Grounded;
		m.CurrentInput = Explore_Movement.InputType.MouseAndKey;
		GameObject go = Obj("Tap Highlight");
		tk2dSprite s = Add<tk2dSprite>(go);
		Add<TapPressCombatHiglight>(go, t => { t.Explorer = m; t.PerSpriteTime = 0.1f;
			t.UseableKeyBoardSprites = new[] { "k0", "k1", "k2" }; t.UseableControllerSprites = new[] { "c0", "c1", "c2" };
			t.DisablerKeyBoardSprites = new[] { "kd0", "kd1" }; t.DisablerControllerSprites = new[] { "cd0", "cd1" }; });
		go.SetActive(true);
		// At 0.1 s per sprite the usable keyboard sprites cycle from k1 through k2 and k0 back to
		// k1.
		Assert.Equal(new[] { "k1", "k2", "k0", "k1" }, Shown(s, 20).Take(4));
		m.CurrBattleState = Battle.Bursting;
		m.CurrentInput = Explore_Movement.InputType.PcController;
		// The first entry is the sprite left from before the switch. While bursting on a
		// controller, it then cycles the two controller disabler sprites.
		Assert.Equal(new[] { "k1", "cd1", "cd0", "cd1" }, Shown(s, 20).Take(4));
		m.CurrBattleState = Battle.Grounded;
		Assert.Equal(new[] { "cd1", "c1", "c2" }, Shown(s, 14).Take(3));
	}

	[Fact]
	public void TheBurstKiParticlesTwinkleOnBeatsOnlyWhileBurstingThenStopWhenThePlayerIdlesAndGoBackToThePool () {
		Explore_Movement m = Burster();
		BurstKiFabManagerScr fab = Fab<BurstKiFabManagerScr>("Burst Particler Objt", f => {
			f.AfterBurstTime = 0.3f;
			f.BaseSystems = new[] { "Base 0", "Base 1" }.Select(n => Rig.Hold(new GameObject(n), true, typeof(ParticleSystem)).particleSystem).ToArray();
			f.TwinkleSystem = new[] { Rig.Hold(new GameObject("Twinkle"), true, typeof(ParticleSystem)).particleSystem };
			f.TwinkleSystem[0].playOnAwake = false;
			foreach (ParticleSystem p in f.BaseSystems.Concat(f.TwinkleSystem))
				p.transform.parent = f.transform;
		});
		// The first spawn is found by its clone name, its twinkle started and the spawn recycled.
		// The second spawn must give back the same instance with the twinkle stopped and the base
		// systems playing.
		ObjectPool.Spawn<Component>(fab, m.transform.position);
		BurstKiFabManagerScr ki = GameObject.Find("Burst Particler Objt(Clone)").GetComponent<BurstKiFabManagerScr>();
		ki.TwinkleSystem[0].Play();
		ObjectPool.Recycle(ki.transform);
		Assert.Same(ki, ObjectPool.Spawn<Component>(fab, m.transform.position).GetComponent<BurstKiFabManagerScr>());
		Run(3);
		Assert.True(ki.BaseSystems.All(p => p.isPlaying));
		Assert.False(ki.TwinkleSystem[0].isPlaying);
		m.CurrBattleState = Battle.Grounded;
		// PlayBeatParticler starts the twinkle only while the player is Bursting.
		ki.PlayBeatParticler();
		Assert.False(ki.TwinkleSystem[0].isPlaying);
		m.CurrBattleState = Battle.Bursting;
		ki.PlayBeatParticler();
		Assert.True(ki.TwinkleSystem[0].isPlaying);
		Plays(m, 0);
		Run(5);
		Assert.Equal(BurstKiFabManagerScr.Staters.Active, ki.CurrState);
		// Leaving Bursting puts the effect in AwaitingRecicle with its base systems stopped. It
		// stays active for at least 10 more runs and leaves the scene within 20, with
		// AfterBurstTime 0.3.
		m.CurrBattleState = Battle.Grounded;
		Run(1);
		Assert.Equal(BurstKiFabManagerScr.Staters.AwaitingRecicle, ki.CurrState);
		Assert.DoesNotContain(ki.BaseSystems, p => p.isPlaying);
		Run(10);
		Assert.True(ki.gameObject.activeSelf);
		Run(10);
		Assert.False(ki.gameObject.activeSelf);
	}

	[Fact]
	public void TheKiAuraFlickersBehindTheBurstingPlayerSpawningThundersThatStrikeAndRecycleThenFadesAway () {
		Explore_Movement m = Burster();
		GameObject secondary = Rig.Wired("Secondary Au Source", "Untagged", typeof(AudioSource));
		BurstThunderFabScr thunder = Fab<BurstThunderFabScr>("Thunder", t => { t.BlankSpriteName = "Blank";
			Set(t.Values, 0, 1, 1, 0.5f, 2, 1, 3, 0.2f, 4, 0.4f, 5, 0.8f); }, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		BurstKiFabScr fab = Fab<BurstKiFabScr>("Ki Aura", k => { k.ThunderFab = thunder;
			Set(k.Values, 2, 0.1f, 3, 0.2f, 4, 0.3f, 5, 0.6f, 7, 0.5f, 8, 0.3f, 9, 0.05f, 10, 1, 11, 0.2f, 12, 0.3f); }, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		Plays(m, 85);
		BurstKiFabScr ki = ObjectPool.Spawn<Component>(fab, Vector3.zero).GetComponent<BurstKiFabScr>();
		// The aura spawns at the player's position plus (0, 0, -1), whatever position the pool is
		// handed.
		Near(m.transform.position + new Vector3(0, 0, -1), ki.transform.position);
		Run(1);
		// One run with Anims[85] playing puts it in Waning, and it has already spawned a thunder
		// bolt.
		Assert.Equal(BurstKiFabScr.Staters.Waning, ki.CurrState);
		BurstThunderFabScr bolt = UnityEngine.Object.FindObjectOfType<BurstThunderFabScr>();
		Assert.InRange(bolt.transform.position.x, 1, 3);
		Assert.InRange(bolt.transform.position.y, 1.5f, 2);
		Assert.Equal(-0.2f, bolt.transform.position.z, 4);
		Assert.InRange(bolt.GetComponent<tk2dSprite>().color.a, 0.4f, 0.8f);
		float z = bolt.transform.eulerAngles.z;
		// A bolt at x 2 or less must be turned within 75 degrees of zero; one further right must
		// be turned between 105 and 255 degrees.
		Assert.True(bolt.transform.position.x <= 2 ? z <= 75 || z >= 285 : z >= 105 && z <= 255);
		Assert.StartsWith("Anims ", bolt.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Run(4);
		// Four runs later the bolt has gone back to the pool, showing the blank sprite.
		Assert.False(bolt.gameObject.activeSelf);
		Assert.Equal("Blank", bolt.GetComponent<tk2dSprite>().CurrentSprite.name);
		Run(46);
		// Over 46 runs the aura plays four to six one-shots on the secondary audio source, and its
		// alpha stays between 0.29 and 0.61.
		Assert.InRange(secondary.audio.OneShots.Count, 4, 6);
		Assert.InRange(ki.GetComponent<tk2dSprite>().color.a, 0.29f, 0.61f);
		Plays(m, 1);
		Run(1);
		// Anims[1] makes the aura fade, Anims[80] takes it back to Waning, and Anims[1] again
		// recycles it with alpha at most 0.05.
		Assert.Equal(BurstKiFabScr.Staters.Fading, ki.CurrState);
		Plays(m, 80);
		Run(1);
		Assert.Equal(BurstKiFabScr.Staters.Waning, ki.CurrState);
		Plays(m, 1);
		Assert.True(EngineLoop.RunUntil(() => !ki.gameObject.activeSelf, 15));
		NoErrors();
		Assert.True(ki.GetComponent<tk2dSprite>().color.a <= 0.05f);
	}

	[Fact]
	public void TheBurstLightsRiseOnThePlayerWaneWhileHeBurstsThenDimAndGoBackToThePool () {
		Explore_Movement m = Burster();
		BurstLightFabManagerScr fab = Fab<BurstLightFabManagerScr>("Burst Lights", f => {
			Set(f.Values, 3, 0.2f, 4, 0.3f, 5, 2);
			Rig.Hold(f.FrontLight, true, typeof(Light), typeof(LightWanerScr));
			LightWanerScr w = f.FrontLight.GetComponent<LightWanerScr>();
			w.WaneTime = 0.5f;
			w.ModOffset = 1;
			w.WaneCurve = AnimationCurve.Linear(0, 0, 1, 1);
			w.enabled = false;
		});
		BurstLightFabManagerScr lights = ObjectPool.Spawn<Component>(fab, Vector3.zero).GetComponent<BurstLightFabManagerScr>();
		Light front = lights.FrontLight.light;
		Run(5);
		// The front light rises soon after spawning, and the manager sits on the player.
		Assert.InRange(front.intensity, 0.5f, 1.5f);
		Near(m.transform.position, lights.transform.position);
		Run(6);
		Assert.Equal(BurstLightFabManagerScr.Staters.Waning, lights.CurrState);
		// Once Waning, the manager enables the LightWanerScr that the prefab held disabled, and it
		// keeps following the player after he moves to (5, 1, 0).
		Assert.True(front.GetComponent<LightWanerScr>().enabled);
		m.transform.position = new Vector3(5, 1, 0);
		Run(10);
		NoErrors();
		Near(m.transform.position, lights.transform.position);
		Assert.InRange(front.intensity, 2, 3);
		m.CurrBattleState = Battle.Grounded;
		Run(1);
		Assert.Equal(BurstLightFabManagerScr.Staters.Fading, lights.CurrState);
		// Leaving Bursting moves the lights to Fading, which turns the waner off and dims the
		// light before the object returns to the pool.
		Assert.False(front.GetComponent<LightWanerScr>().enabled);
		Run(7);
		Assert.InRange(front.intensity, 0.2f, 1.8f);
		Assert.True(EngineLoop.RunUntil(() => !lights.gameObject.activeSelf, 15));
		NoErrors();
	}

	[Fact]
	public void TheBurstGlowHoldsTillTheBurstAnimThenSwellsWithItsWoomSoundSettlesOnTheSlashAndFadesToThePool () {
		PlayerPrefs.SetFloat("SFXVolume", 0.5f);
		Explore_Movement m = Burster();
		BurstLightFabScr fab = Fab<BurstLightFabScr>("Burst Glow", g => {
			g.audio.clip = new AudioClip { name = "Woom" };
			g.WaneCurve = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
			Set(g.Values, 3, 0.5f, 4, 1, 5, 2, 7, 0.5f, 8, 0.5f, 9, 0.05f);
		}, typeof(Light), typeof(AudioSource));
		BurstLightFabScr glow = ObjectPool.Spawn<Component>(fab, Vector3.zero).GetComponent<BurstLightFabScr>();
		// The glow spawns half a unit in front of the player on z and starts its audio at once.
		Near(m.transform.position + new Vector3(0, 0, -0.5f), glow.transform.position);
		Assert.True(glow.audio.isPlaying);
		Run(5);
		Assert.Equal(BurstLightFabScr.Staters.StartHold, glow.CurrState);
		// Until Anims[84] plays, it holds in StartHold with the light at 0.
		Assert.Equal(0, glow.light.intensity);
		Plays(m, 84);
		Run(30);
		NoErrors();
		Assert.Equal(BurstLightFabScr.Staters.Waning, glow.CurrState);
		// Swelling with Anims[84], the light reaches intensity 3, and the volume follows it as
		// 0.05 × intensity / 3, giving 0.05 at 3.
		Assert.Equal(3, glow.light.intensity, 1);
		Assert.Equal(0.05f * glow.light.intensity / 3, glow.audio.volume, 3);
		Plays(m, 81);
		Run(20);
		Assert.False(glow.UnAnim);
		// Anims[81] settles the light at 1 without setting UnAnim, and Anims[1] then fades the
		// glow into the pool.
		Assert.Equal(1, glow.light.intensity, 1);
		Plays(m, 1);
		Assert.True(EngineLoop.RunUntil(() => !glow.gameObject.activeSelf, 15));
		NoErrors();
		Assert.Equal(BurstLightFabScr.Staters.Fading, glow.CurrState);
	}
}
