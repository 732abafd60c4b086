using UnityEngine;
using Xunit;

// J27: inside the salsa giant - the back door after a chilli, the countdown, the spew back out, smoke, spew and tail damage.
public class J27_SalserissimoTests : SceneTest {
	// the manager (its countdown off till the door starts it), its back trigger and the back door at (x, 0.5)
	static SalserisimoEnterDoorScr Fight (float x) {
		GameObject m = Obj("Salserissimo Manager", "Untagged", 20, 5);
		SalserissimoManagerScr man = Rig.Fill(Add<SalserissimoManagerScr>(m));
		float[] times = { 10, 0.1f, 0.1f, 0.1f, 10, 1, 2, 3 };	// dance, eat, hurt, fall, open, slash, damage, push
		for (int i = 0; i < times.Length; i++)
			man.Values[i].ParamValue = times[i];
		Rig.Fill(Add<SalserissimoCountdownScr>(m, c => c.TimerTime = 1)).enabled = false;
		GameObject back = Obj("Back", "Untagged", 20, 5);
		Box(back, 2, true);
		BossRig.Set(Add<BackSalserissimoTriggerDetect>(back), "Manager", man);
		GameObject d = Obj("Back Door", "Untagged", x, 0.5f);
		Box(d, 1, true);
		SalserisimoEnterDoorScr door = Rig.Fill(Add<SalserisimoEnterDoorScr>(d, s => { s.FadeFraction = 5; s.WaitTimeFade = 0.1f; }));
		door.Manager = man;
		man.BackDoor = door;
		door.TargetPositionsLevel1 = new[] { new Vector2(-30, 0.5f), new Vector2(-40, 0.5f) };
		door.TargetPositionsLevel2 = new[] { new Vector2(-50, 0), new Vector2(-60, 0) };
		door.TargetPositionsLevel3 = new[] { new Vector2(-70, 0), new Vector2(-80, 0) };
		door.Backgrounds = new GameObject[5];
		for (int i = 0; i < 5; i++)
			door.Backgrounds[i] = new GameObject("Background " + i);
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
		db.GetComponent<ItemDatabase>().ItemsCompendium[7].TypeOfItem = ItemAspects.ItemType.Chilli;
		GameObject chilli = Obj("Chilli", "ForestLeaves", 20, 5);
		Box(chilli, 0.2f);
		Add<ItemIdHolderScript>(chilli, h => h.ItemId = 7);
		chilli.SetActive(true);
		Run(40);
		Assert.Equal(SalserissimoManagerScr.BackCombatStates.Enterable, man.CurrBackState);
		Assert.True(door.enabled);

		Press(KeyCode.UpArrow);
		Assert.Equal(SalserissimoManagerScr.BackCombatStates.Insided, man.CurrBackState);
		Run(12);
		Assert.Equal(-30, p.transform.position.x, 3);
		Assert.True(door.Backgrounds[0].activeSelf);
		Assert.False(door.Backgrounds[1].activeSelf);
		Assert.True(man.GetComponent<SalserissimoCountdownScr>().enabled);

		Assert.True(EngineLoop.RunUntil(() => man.FightDamageLevel == 1, 80));
		Run(20);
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
		EngineLoop.CallMessage(spew, "OnParticleCollision", p.gameObject);
		NoErrors();
		Assert.Equal(full - 2, life.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Tossed, p.Over_State);
		Assert.True(p.rigidbody.velocity.x > 0);

		Run(60);
		p.transform.position = new Vector3(5, 0.5f, 0);
		p.rigidbody.velocity = Vector3.zero;
		GameObject t = Obj("Tail", "Untagged", 5.7f, 0.5f);
		Box(t, 1, true);
		Add<SalseroTriggerTailScr>(t, c => { c.Manager = Add<SalserissimoManagerScr>(Obj("Holder")); c.Damage = 3; c.LaunchVect = new Vector3(1, 1, 0); c.LaunchForce = 4; });
		t.SetActive(true);
		Run(2);
		Assert.Equal(full - 5, life.CurrentHealth);
		Assert.True(p.rigidbody.velocity.x < 0);
	}

	[Fact]
	public void TheBackSmokeManagerKeepsAtMostMaxSmokes () {
		GameObject fab = Obj("Smoke", "Silver Key");
		Add<SalseroSmokeScr>(fab, c => { c.Spritter = Add<tk2dSprite>(fab); c.Type = SalseroSmokeScr.ScenesTypes.FreeSmoker; c.MinX = -100; c.MaxX = 100; c.BaseSizeVect = Vector3.one; });
		EngineLoop.MakeAsset(fab);
		GameObject m = Obj("Back Smoke Manager");
		Add<SalseroSmokeManagerScr>(m, c => { c.MaxSmokes = 3; c.SmokeFabs = new Component[] { fab.transform }; c.BackSalserissimo = m; c.MinWaitTime = 0.02f; c.MaxWaitTime = 0.04f; c.MaxSpawnX = 4; });
		m.SetActive(true);
		Run(150);
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Silver Key").Length);
	}
}
