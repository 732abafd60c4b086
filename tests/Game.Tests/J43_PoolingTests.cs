/*
 * Drives pooled effects through the simulated engine loop and checks that each one goes back to
 * its pool when finished, so that a later spawn hands back the same instance. Fab builds prefabs
 * in code: it adds the requested parts, lets the caller configure them and only then registers the
 * object as an asset. Live finds the active clones a spawn produced. The tests cover floating
 * damage and healing digits, five timed recycling effects, speech balloons, attack flashes,
 * sparks, exclamation marks and hp numbers, and most finish with NoErrors after their frames have
 * run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class J43_PoolingTests : SceneTest {
	// a prefab (asset) holding the given parts, wired before it is stored
	static GameObject Fab (string name, Action<GameObject> wire, params Type[] parts) {
		GameObject go = Obj(name);
		foreach (Type t in parts)
			go.AddComponent(t);
		wire(go);
		EngineLoop.MakeAsset(go);
		return go;
	}

	/// <summary>
	/// Compares vectors by the length of their difference with a 0.001 tolerance, because positions
	/// built from float steps rarely match exactly.
	/// </summary>
	static void Near (Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	/// <summary>
	/// Spawned copies carry the Unity "(Clone)" suffix, and only active ones are kept, so pooled
	/// instances that have been switched off are left out.
	/// </summary>
	static GameObject[] Live (string name) {
		return UnityEngine.Object.FindObjectsOfType<Transform>().Where(t => t.name == name + "(Clone)" && t.gameObject.activeInHierarchy).Select(t => t.gameObject).ToArray();
	}

	[Fact]
	public void DamageOnThePlayerFloatsItsDigitsInFrontWhichShrinkBackIntoTheirPoolsForTheNextNumbers () {
		Explore_Movement m = Rig.Player();
		NumberersSpawnerScr spawner = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		// Builds ten digit prefabs, one for each index from 0 to 9. Each has 0.1 s start, float
		// and shrink times, so a whole number lives only a few frames.
		spawner.NumberFabs = Enumerable.Range(0, 10).Select(i => (Component)Fab("Number " + i, go => {
			go.AddComponent<tk2dSprite>();
			AnimatedNumbererScr n = go.AddComponent<AnimatedNumbererScr>();
			n.TypeOfObjt = AnimatedNumbererScr.ObjtTypes.RecycleObjt;
			n.MaxSizer = Vector3.one;
			n.MinStartTime = n.MaxStartTime = n.MinFloatTime = n.MaxFloatTime = n.MinShrinkTime = n.MaxShrinkTime = 0.1f;
			n.FloatSpeed = 1;
		}).transform).ToArray();
		spawner.BgFab = null;
		spawner.Values[0].ParamValue = 0.4f;	// digit spacing
		spawner.PlayerOffset = new Vector3(0.5f, 1, 0);
		spawner.DamageColor = Color.red;
		// Six frames let the player settle facing right, which the next assert checks before any
		// placement is read.
		Run(6);
		Assert.True(m.right);
		new PlayerTrackingFunctions().MakeDamageNumbers(m.gameObject, "12");
		// Single fails if the spawner produced more than one live copy of a digit.
		GameObject one = Live("Number 1").Single(), two = Live("Number 2").Single();
		Near(new Vector3(-0.7f, 2, -5), one.transform.position);	// the offset turned to the side he faces away from
		// The two digits sit 0.4 apart, which is the spacing set on Values[0], and "1" takes the
		// left slot.
		Near(new Vector3(-0.3f, 2, -5), two.transform.position);
		Assert.Equal(Color.red, one.GetComponent<tk2dSprite>().color);
		// Digits appear at zero scale and grow toward the one-unit MaxSizer, checked six frames
		// later.
		Assert.Equal(Vector3.zero, one.transform.localScale);
		Run(6);
		Assert.True(one.transform.localScale.x > 0.5f);
		Assert.True(EngineLoop.RunUntil(() => !one.activeSelf && !two.activeSelf, 30));
		NoErrors();
		// The digit ends above its spawn height of 2, showing it floated up at FloatSpeed before
		// it was switched off.
		Assert.True(one.transform.position.y > 2);
		new PlayerTrackingFunctions().MakeHealingNumbers(m.gameObject, "21");
		// The healing number "21" reuses the same two pooled instances, now with "2" in the first
		// slot at x -0.7 and drawn in the heal colour.
		Assert.Same(two, Live("Number 2").Single());
		Assert.Same(one, Live("Number 1").Single());
		Near(new Vector3(-0.7f, 2, -5), two.transform.position);
		Assert.Equal(spawner.HealColor, two.GetComponent<tk2dSprite>().color);
	}

	[Theory]
	[InlineData(typeof(ParticleRecycleOnDeadScr), null)]
	[InlineData(typeof(ParticlerRecicleScr), "LifeTimer")]
	[InlineData(typeof(WaitToRecycleScr), "RecycleTime")]
	[InlineData(typeof(AnimationCompleteDisabler), "WaitTime")]
	[InlineData(typeof(RecycleOnDelgate), null)]
	public void APooledEffectGoesBackToItsPoolWhenDoneAndIsSpawnedAgainFromIt (Type effect, string time) {
		Rig.Player();
		// Every effect prefab gets a non-looping 0.2 s particle system and a two-frame clip at 10
		// fps played once, so whichever end signal an effect waits on arrives within a fraction of
		// a second.
		GameObject fab = Fab("Effect", go => {
			go.AddComponent<ParticleSystem>().loop = false;
			go.particleSystem.duration = go.particleSystem.startLifetime = 0.2f;
			go.GetComponent<tk2dSpriteAnimator>().DefaultClip = new tk2dSpriteAnimationClip {
				name = "Poof", frames = new[] { new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame() }, fps = 10, wrapMode = tk2dSpriteAnimationClip.WrapMode.Once };
			// For the effects that read a duration field, reflection sets that field to 0.2 s; the
			// rows with null rely on their other end signal.
			if (time != null)
				effect.GetField(time).SetValue(go.GetComponent(effect), 0.2f);
			if (effect == typeof(RecycleOnDelgate))
				((RecycleOnDelgate)go.GetComponent(effect)).PlayOnWake = true;
		}, typeof(AudioSource), typeof(tk2dSprite), typeof(tk2dSpriteAnimator), effect);
		Transform first = ObjectPool.Spawn(fab.transform, new Vector3(1, 2, 0));
		Run(2);
		Assert.True(first.gameObject.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => !first.gameObject.activeSelf, 100));
		NoErrors();
		Transform again = ObjectPool.Spawn(fab.transform, new Vector3(3, 2, 0));
		// Same proves the pool handed back the finished instance instead of making a new one, and
		// the next assert shows the new spawn position is applied on reuse.
		Assert.Same(first, again);
		Assert.True(again.gameObject.activeSelf);
		Assert.Equal(new Vector3(3, 2, 0), again.position);
		Run(2);
		Assert.True(again.gameObject.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => !again.gameObject.activeSelf, 100));	// and again when done
		NoErrors();
	}

	[Fact]
	public void ABalloonShowsOneOfItsEnemysLinesAndHidesAfterHalfASecond () {
		Rig.Player();
		GameObject enemy = Obj("Enemy");
		Add<EnemyHealthPointsScript>(enemy);
		GameObject balloon = Obj("Balloon");
		Add<tk2dSprite>(balloon);
		Add<LeftBalloonScript>(balloon, b => { b.Enemy = enemy; b.NormalBalloons = new[] { "Balloon Ouch" }; b.MasoBalloons = new[] { "Balloon More" }; });
		balloon.SetActive(true);
		// With a non-masochist enemy, the balloon shows an entry from NormalBalloons, and that
		// list holds only "Balloon Ouch".
		Assert.Equal("Balloon Ouch", balloon.GetComponent<tk2dSprite>().CurrentSprite.name);
		// The balloon must still be shown at 0.46 s and gone by 0.52 s, which brackets the half
		// second.
		EngineLoop.RunSeconds(0.46f);
		Assert.True(balloon.activeSelf);
		EngineLoop.RunSeconds(0.06f);
		NoErrors();
		Assert.False(balloon.activeSelf);
		// Once the enemy is masochist, the next showing draws from MasoBalloons instead.
		enemy.GetComponent<EnemyHealthPointsScript>().Masochist = true;
		balloon.SetActive(true);
		Assert.Equal("Balloon More", balloon.GetComponent<tk2dSprite>().CurrentSprite.name);
	}

	[Fact]
	public void AFlashDimsAndRecyclesOnlyIfItDiesSpentSparksHideAndAnExclamationJoinsItsOwner () {
		Rig.Player();
		GameObject[] flashes = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			bool dies = i == 0;
			// Only flash 0 has Dies set. Both dim at LightKillSpeed, but only the dying one is
			// switched off, while the other stays active at zero intensity.
			flashes[i] = ObjectPool.Spawn(Fab("Flash " + i, go => go.GetComponent<AttackLightKiller2>().LightKillSpeed = 0.25f, typeof(Light), typeof(AttackLightKiller2))
				.GetComponent<AttackLightKiller2>(), Vector3.zero).gameObject;
			flashes[i].GetComponent<AttackLightKiller2>().Dies = dies;
		}
		GameObject sparks = Obj("Sparks");
		Add<ParticleSystem>(sparks, p => { p.loop = false; p.duration = p.startLifetime = 0.2f; });
		Add<ObjectDisablerOnParticlerDead>(sparks);
		sparks.SetActive(true);
		Run(2);
		Assert.Equal(0.5f, flashes[0].light.intensity, 3);
		Assert.True(sparks.activeSelf);
		Run(20);
		Assert.False(flashes[0].activeSelf);
		Assert.True(flashes[1].activeSelf && flashes[1].light.intensity <= 0);
		Assert.False(sparks.activeSelf);
		GameObject enemy = Obj("Enemy", x: 3, y: 1);
		enemy.SetActive(true);
		NumberersSpawnerScr spawner = GameObject.FindWithTag("Item Database").GetComponent<NumberersSpawnerScr>();
		// The exclamation prefab carries InstaParentSetterScr, and the asserts below expect it to
		// attach to the enemy while the spawner's Parenter is set.
		spawner.ExclamationFab = Fab("Exclamation", go => { }, typeof(InstaParentSetterScr)).transform;
		new PlayerTrackingFunctions().MakeExclamation(enemy, Vector3.up);
		Transform mark = Live("Exclamation").Single().transform;
		Assert.Same(enemy.transform, mark.parent);
		// The enemy at (3, 1) plus the Vector3.up passed in gives (3, 2, 0).
		Assert.Equal(new Vector3(3, 2, 0), mark.position);
		// With Parenter cleared, switching the mark off and on again must leave it without a
		// parent.
		spawner.Parenter = null;
		mark.gameObject.SetActive(false);
		mark.gameObject.SetActive(true);
		Assert.Null(mark.parent);
		NoErrors();
	}

	[Fact]
	public void AnHpNumberSitsAboveItsOwnerUntilWrittenThenRisesAndBlanksAfterItsDelay () {
		GameObject owner = Obj("Enemy", x: 2, y: 1);
		owner.SetActive(true);
		GameObject number = Obj("Hp Number");
		TextMesh text = Add<TextMesh>(number);
		Add<HpNumberFloatScript>(number, h => { h.Recipient = owner; h.DispDisper = 0; });
		number.SetActive(true);
		Run(2);
		// Before any text is written, the number rests 0.2 above and 0.1 in front of its owner at
		// (2, 1).
		Near(new Vector3(2, 1.2f, -0.1f), number.transform.position);
		text.text = "12";
		Run(5);
		Assert.True(number.transform.position.y > 1.2f);
		Assert.Equal("12", text.text);
		Run(6);
		// After its delay the text is blanked and the number is back at its resting spot, ready
		// for the next value.
		Assert.Equal("", text.text);
		Near(new Vector3(2, 1.2f, -0.1f), number.transform.position);
	}
}
