/*
 * Runs the Salserissimo scenes' scripts through the scene test loop. Fight builds the manager with
 * its timer values, a disabled countdown, the back trigger at the manager's spot, and the back
 * door with three levels of target positions and five backgrounds, all activated together. The
 * main test follows the back loop: a chilli item in the back trigger makes the back Enterable,
 * UpArrow at the door moves the player to the first level-1 target, and the countdown raises the
 * damage level and returns the player to the door. The other tests cover spew and tail damage, the
 * smoke manager's cap, the hanging drop objects, and ropes and switches that deactivate past set x
 * positions.
 */
using UnityEngine;
using Xunit;

// J27: inside the salsa giant - the back door after a chilli, the countdown, the spew back out, smoke, spew and tail damage.
public class J27_SalserissimoTests : SceneTest {
	// the manager (its countdown off till the door starts it), its back trigger and the back door at (x, 0.5)
	static SalserisimoEnterDoorScr Fight (float x) {
		// The manager sits at (20, 5), the same spot as the back trigger, which is where the first
		// test drops the chilli.
		GameObject m = Obj("Salserissimo Manager", "Untagged", 20, 5);
		SalserissimoManagerScr man = Rig.Fill(Add<SalserissimoManagerScr>(m));
		float[] times = { 10, 0.1f, 0.1f, 0.1f, 10, 1, 2, 3 };	// dance, eat, hurt, fall, open, slash, damage, push
		for (int i = 0; i < times.Length; i++)
			man.Values[i].ParamValue = times[i];
		Rig.Fill(Add<SalserissimoCountdownScr>(m, c => c.TimerTime = 1)).enabled = false;
		GameObject back = Obj("Back", "Untagged", 20, 5);
		Box(back, 2, true);
		// The trigger's Manager is set by name through BossRig.Set.
		BossRig.Set(Add<BackSalserissimoTriggerDetect>(back), "Manager", man);
		GameObject d = Obj("Back Door", "Untagged", x, 0.5f);
		Box(d, 1, true);
		SalserisimoEnterDoorScr door = Rig.Fill(Add<SalserisimoEnterDoorScr>(d, s => { s.FadeFraction = 5; s.WaitTimeFade = 0.1f; }));
		door.Manager = man;
		man.BackDoor = door;
		// After entering, the player is expected at x -30, the first level-1 target.
		door.TargetPositionsLevel1 = new[] { new Vector2(-30, 0.5f), new Vector2(-40, 0.5f) };
		door.TargetPositionsLevel2 = new[] { new Vector2(-50, 0), new Vector2(-60, 0) };
		door.TargetPositionsLevel3 = new[] { new Vector2(-70, 0), new Vector2(-80, 0) };
		door.Backgrounds = new GameObject[5];
		for (int i = 0; i < 5; i++)
			door.Backgrounds[i] = new GameObject("Background " + i);
		// All three objects are activated only after every reference is wired.
		foreach (GameObject go in new[] { m, back, d })
			go.SetActive(true);
		return door;
	}

	[Fact]
	public void AChilliOpensTheBackTheDoorTakesThePlayerInAndTheCountdownSpewsHimOut () {
		Explore_Movement p = Rig.Player(5, 0.5f);
		SalserisimoEnterDoorScr door = Fight(5);
		SalserissimoManagerScr man = door.Manager;
		GameObject db = GameObject.FindWithTag("Item Database");
		// Item 7 is retyped as Chilli in the database, so a holder with id 7 counts as a chilli.
		db.GetComponent<ItemDatabase>().ItemsCompendium[7].TypeOfItem = ItemAspects.ItemType.Chilli;
		// The chilli is tagged ForestLeaves and placed inside the back trigger at (20, 5).
		GameObject chilli = Obj("Chilli", "ForestLeaves", 20, 5);
		Box(chilli, 0.2f);
		Add<ItemIdHolderScript>(chilli, h => h.ItemId = 7);
		chilli.SetActive(true);
		Run(40);
		Assert.Equal(SalserissimoManagerScr.BackCombatStates.Enterable, man.CurrBackState);
		Assert.True(door.enabled);

		// The player stands on the door at x 5, so UpArrow enters at once.
		Press(KeyCode.UpArrow);
		Assert.Equal(SalserissimoManagerScr.BackCombatStates.Insided, man.CurrBackState);
		Run(12);
		Assert.Equal(-30, p.transform.position.x, 3);
		Assert.True(door.Backgrounds[0].activeSelf);
		Assert.False(door.Backgrounds[1].activeSelf);
		Assert.True(man.GetComponent<SalserissimoCountdownScr>().enabled);

		// The countdown's TimerTime of 1 must raise the damage level to 1 within 80 frames.
		Assert.True(EngineLoop.RunUntil(() => man.FightDamageLevel == 1, 80));
		Run(20);
		// The spewed player is back at the door's x 5 and free to explore, and the back is Dancing
		// again.
		Assert.Equal(5, p.transform.position.x, 3);
		Assert.Equal(Explore_Movement.Player_States.Exploring, p.Over_State);
		Assert.Equal(SalserissimoManagerScr.BackCombatStates.Dancing, man.CurrBackState);
	}

	[Fact]
	public void WithoutAChilliTheDoorStaysShut () {
		Explore_Movement p = Rig.Player(5, 0.5f);
		SalserisimoEnterDoorScr door = Fight(5);
		Run(40);
		Press(KeyCode.UpArrow);
		Run(10);
		Assert.False(door.enabled);
		Assert.Equal(SalserissimoManagerScr.BackCombatStates.Dancing, door.Manager.CurrBackState);
		Assert.Equal(5, p.transform.position.x, 3);
	}

	[Fact]
	public void SpewAndTailLowerHealthAndTossThePlayer () {
		Explore_Movement p = Rig.Player(5, 0.5f);
		PlayerHeatlhScript life = p.GetComponent<PlayerHeatlhScript>();
		int full = life.CurrentHealth;
		GameObject s = Obj("Spew", "Untagged", 3, 0.5f);
		SalseroSpewScr spew = Add<SalseroSpewScr>(s, c => { c.DamagePerParticle = 2; c.PushForce = 4; });
		s.SetActive(true);
		Run(3);
		// OnParticleCollision is called directly with the player, since no particles hit. It costs
		// DamagePerParticle (2) and tosses the player toward positive x, away from the spew at x
		// 3.
		EngineLoop.CallMessage(spew, "OnParticleCollision", p.gameObject);
		NoErrors();
		Assert.Equal(full - 2, life.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Tossed, p.Over_State);
		Assert.True(p.rigidbody.velocity.x > 0);

		// Sixty frames let the toss settle before the player is put back and stopped.
		Run(60);
		p.transform.position = new Vector3(5, 0.5f, 0);
		p.rigidbody.velocity = Vector3.zero;
		GameObject t = Obj("Tail", "Untagged", 5.7f, 0.5f);
		Box(t, 1, true);
		Add<SalseroTriggerTailScr>(t, c => { c.Manager = Add<SalserissimoManagerScr>(Obj("Holder")); c.Damage = 3; c.LaunchVect = new Vector3(1, 1, 0); c.LaunchForce = 4; });
		t.SetActive(true);
		Run(2);
		Assert.Equal(full - 5, life.CurrentHealth);
		// The tail at x 5.7 sends the player toward negative x.
		Assert.True(p.rigidbody.velocity.x < 0);
	}

	[Fact]
	public void TheBackSmokeManagerKeepsAtMostMaxSmokes () {
		GameObject fab = Obj("Smoke", "Silver Key");
		Add<SalseroSmokeScr>(fab, c => { c.Spritter = Add<tk2dSprite>(fab); c.Type = SalseroSmokeScr.ScenesTypes.FreeSmoker; c.MinX = -100; c.MaxX = 100; c.BaseSizeVect = Vector3.one; });
		EngineLoop.MakeAsset(fab);
		GameObject m = Obj("Back Smoke Manager");
		// Spawns come every 0.02 to 0.04 s, so 150 frames give more than enough chances to pass
		// the cap of 3 if it were not kept.
		Add<SalseroSmokeManagerScr>(m, c => { c.MaxSmokes = 3; c.SmokeFabs = new Component[] { fab.transform }; c.BackSalserissimo = m; c.MinWaitTime = 0.02f; c.MaxWaitTime = 0.04f; c.MaxSpawnX = 4; });
		m.SetActive(true);
		Run(150);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Silver Key").Length);
	}

	// a thing hanging on a rope under the anchor at (0, 5), its trigger small: a pooled potion, or the bomb in the scene
	static SalserissimoDropObjtScr Hanger (string name, SalserissimoDropObjtScr.Objects type, GameObject anchor, float x) {
		GameObject h = Obj(name, "Untagged", x, 3);
		Add<SphereCollider>(h, c => { c.radius = 0.1f; c.isTrigger = true; });
		Add<Rigidbody>(h).useGravity = false;
		SalserissimoDropObjtScr fab = Add<SalserissimoDropObjtScr>(h);
		// These fields are set by name. A RottSpeed of 45 shows up at once as the bomb's 45-degree
		// z angle.
		BossRig.Set(fab, "RottAnchor", anchor);
		BossRig.Set(fab, "Timer", 0.4f);
		BossRig.Set(fab, "RottSpeed", 45f);
		BossRig.Set(fab, "ObjectType", type);
		// The bomb stays a scene object. A potion becomes an asset, gets a pool, and the pooled
		// copy is returned.
		if (type == SalserissimoDropObjtScr.Objects.Bomb) {
			h.SetActive(true);
			return fab;
		}
		EngineLoop.MakeAsset(h);
		ObjectPool.CreatePool(fab);
		return ObjectPool.Spawn(fab, h.transform.position);
	}

	[Fact]
	public void HangingThingsSwingBothWaysAPotionRidesTheLavaPlatItFallsOnAndTheBombGoesBackToThePool () {
		GameObject anchor = new GameObject("Rope Anchor") { transform = { position = new Vector3(0, 5, 0) } };
		SalserissimoDropObjtScr potion = Hanger("Potion", SalserissimoDropObjtScr.Objects.Potion, anchor, 0);
		SalserissimoDropObjtScr bomb = Hanger("Bomb", SalserissimoDropObjtScr.Objects.Bomb, anchor, -4);
		Assert.Equal(45, bomb.transform.eulerAngles.z, 2);
		Run(10);
		float left = potion.transform.position.x;
		Assert.True(left < -0.1f);
		Assert.Equal(2, Vector3.Distance(potion.transform.position, anchor.transform.position), 2);
		Run(20);
		Assert.True(potion.transform.position.x > left + 0.1f);	// swings back
		// The lava plat is tagged Floor, at y 1.5 under the potion, and starts Grounded.
		GameObject plat = Obj("Lava Plat", "Floor", 0, 1.5f);
		Box(plat);
		Rig.Fill(Add<LavaPlatBeahaviour>(plat, c => c.CurrState = LavaPlatBeahaviour.LavaPlatStates.Grounded));
		plat.SetActive(true);
		// The potion is reset to (0, 3), straight above the plat, before the fall.
		potion.transform.position = new Vector3(0, 3, 0);
		foreach (SalserissimoDropObjtScr d in new[] { potion, bomb }) {	// the rope cut
			d.CurrState = SalserissimoDropObjtScr.DropperStates.Falling;
			d.rigidbody.useGravity = true;
		}
		Assert.True(EngineLoop.RunUntil(() => potion.CurrState == SalserissimoDropObjtScr.DropperStates.Fell, 60));
		NoErrors();
		// Once Fell, the potion is fully frozen with zero velocity.
		Assert.Equal(RigidbodyConstraints.FreezeAll, potion.rigidbody.constraints);
		Assert.Equal(Vector3.zero, potion.rigidbody.velocity);
		// Raising the plat by 1 must carry the potion up to y 2.672, and it stays active.
		plat.transform.position = new Vector3(0, 2.5f, 0);
		Run(2);
		Assert.Equal(2.672f, potion.transform.position.y, 3);
		Assert.True(potion.gameObject.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => bomb == null, 40));	// fell below y 1: no pool to go back to
		NoErrors();
	}

	[Fact]
	public void PassingRopesDropTheClimberAndRopesAndSwitchesGoBackToTheirPoolsAtTheirEnds () {
		Explore_Movement p = Rig.Player();
		GameObject r = Obj("Salsa Rope", "Untagged", 0, 3);
		Box(r, 1, true);
		Rig.Fill(Add<VineToClimbScript>(r));
		// The rope is made an asset with the killer script added and is spawned from the pool at
		// (0, 3). Past x 5 it drops climbers, and past x 10 it goes.
		SalsaRopesKillerScr rope = ObjectPool.Spawn(EngineLoop.MakeAsset(r).AddComponent<SalsaRopesKillerScr>(), new Vector3(0, 3, 0));
		rope.DropPos = 5;
		rope.KillPos = 10;
		SalsaSwitchesKillerScr[] sws = new SalsaSwitchesKillerScr[2];
		for (int i = 0; i < 2; i++) {
			GameObject s = Obj("Salsa Switch " + i);
			// Only switch 1 is the cauldron one; both are spawned at x 30.
			Add<SalsaSwitchesKillerScr>(s, c => c.Cauldroner = i == 1);
			sws[i] = ObjectPool.Spawn(EngineLoop.MakeAsset(s).GetComponent<SalsaSwitchesKillerScr>(), new Vector3(30, 0, 0));
		}
		Run(3);
		VineToClimbScript vine = rope.GetComponent<VineToClimbScript>();
		Assert.True(vine.enabled && rope.collider.enabled);
		rope.transform.position = new Vector3(6, 3, 0);	// carried along by the belt
		Run(1);
		// Past DropPos the vine and collider are off, the player is Airborne, and the rope stays
		// active.
		Assert.False(vine.enabled || rope.collider.enabled);
		Assert.Equal(Explore_Movement.Exploring_States.Airborne, p.Exp_State);
		Assert.True(rope.gameObject.activeSelf);
		rope.transform.position = new Vector3(11, 3, 0);
		sws[1].transform.position = sws[0].transform.position = new Vector3(40, 0, 0);
		Run(1);
		// Past KillPos 10 the rope deactivates. At x 40 the plain switch stays active and the
		// cauldron switch does not.
		Assert.False(rope.gameObject.activeSelf);
		Assert.True(sws[0].gameObject.activeSelf);
		Assert.False(sws[1].gameObject.activeSelf);	// past the cauldron's end (33.56)
		// At x 74 the plain switch deactivates too.
		sws[0].transform.position = new Vector3(74, 0, 0);
		Run(1);
		NoErrors();
		Assert.False(sws[0].gameObject.activeSelf);
	}
}
