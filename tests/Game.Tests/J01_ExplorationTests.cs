using System;
using UnityEngine;
using Xunit;
using States = Explore_Movement.Player_States;
using Exp = Explore_Movement.Exploring_States;

public class J01_ExplorationTests : SceneTest {
	[Fact]
	public void ArrowsRunAndSpaceJumpsOffTheFloorAndLandsAgain () {
		Explore_Movement m = Rig.Player();
		Run(5);
		Assert.Equal(Exp.Grounded, m.Exp_State);
		Press(KeyCode.RightArrow, 20);
		NoErrors();
		Assert.True(m.transform.position.x > 1 && m.right);
		float floor = m.transform.position.y;
		Input.SetKey(KeyCode.Space, true);
		Run(10);
		Assert.Equal(Exp.Airborne, m.Exp_State);
		Assert.True(m.transform.position.y > floor + 1);
		Input.SetKey(KeyCode.Space, false);
		Assert.True(EngineLoop.RunUntil(() => m.Exp_State == Exp.Grounded, 100));
		Run(5);
		Assert.Equal(floor, m.transform.position.y, 1);
	}

	[Theory]
	[InlineData(typeof(PlayerOnIceTrigger))]
	[InlineData(typeof(RampTriggerScript))]
	public void IceAndRampZonesMarkThePlayerWhileInside (Type zone) {
		Explore_Movement m = Rig.Player();
		GameObject z = Obj("Zone", y: 1);
		Box(z, 2, trigger: true);
		z.AddComponent(zone);
		z.SetActive(true);
		Func<bool> marked = () => zone == typeof(PlayerOnIceTrigger) ? m.OnIce : m.OnRamp;
		Run(2);
		Assert.True(marked());
		Press(KeyCode.RightArrow, 40);
		NoErrors();
		Assert.False(marked());
	}

	[Fact]
	public void UpOnAVineClimbsItOnTheSideThePlayerIsOn () {
		Explore_Movement m = Rig.Player();
		GameObject v = Obj("Vine", x: 2, y: 3);
		Box(v, trigger: true).size = new Vector3(2, 6, 1);
		Rig.Fill(v.AddComponent<VineToClimbScript>()).Values[0].ParamValue = 0.3f;
		v.SetActive(true);
		Press(KeyCode.RightArrow, 15);
		Input.SetKey(KeyCode.UpArrow, true);
		Run(20);
		Assert.Equal(States.Climbing, m.Over_State);
		Assert.Equal(Explore_Movement.ClimbingSides.Left, m.ClimbSide);
		Assert.Equal(1.7f, m.transform.position.x, 3);
		Assert.True(m.transform.position.y > 1.3f);
	}

	[Fact]
	public void JumpingUpThroughAOneWayPlatformTurnsItsColliderOffLandsOnItAndDownSpaceDropsThrough () {
		Explore_Movement m = Rig.Player();
		GameObject p = Obj("Platform", "Platform", y: 2.5f);
		BoxCollider box = Box(p);
		box.size = new Vector3(4, 0.2f, 1);
		p.AddComponent<PlatformScript>();
		p.SetActive(true);
		Run(3);
		Assert.False(box.enabled);
		Input.SetKey(KeyCode.Space, true);
		Run(3);
		Assert.True(m.transform.position.y < 2.5f && !box.enabled);
		Run(30);
		Input.SetKey(KeyCode.Space, false);
		Assert.True(EngineLoop.RunUntil(() => m.Exp_State == Exp.Grounded, 100));
		NoErrors();
		Assert.True(box.enabled && m.OnPlatform);
		Assert.Equal(3.6f, m.transform.position.y, 1);
		Input.SetKey(KeyCode.DownArrow, true);
		Press(KeyCode.Space);
		Assert.False(box.enabled);
		Assert.True(EngineLoop.RunUntil(() => m.transform.position.y < 1.1f, 100));
		NoErrors();
	}

	[Theory]
	[InlineData(0, 1)]
	[InlineData(1, 0)]
	public void ActivateAllWritesEveryCombatAbilityPrefAtStartOrClearsThemAllOnceBurstIsOn (int burst, int written) {
		PlayerPrefs.SetInt("CanUseBurst", burst);
		Explore_Movement m = Rig.Player();
		m.ActivateAll = true;
		Run(1);
		foreach (string skill in new[] { "Sword", "Jump", "Duck", "Talk", "Potion", "Bribe", "Sling", "Shield", "Hammer", "Burst" })
			Assert.Equal(written, PlayerPrefs.GetInt("CanUse" + skill));
		Assert.Equal(written == 1, m.CanSwordUse && m.CanBurstUse);
		Assert.False(m.ActivateAll);
	}

	[Theory]
	[InlineData(KeyCode.Escape)]
	[InlineData(KeyCode.I)]
	public void PauseAndInventoryKeysPauseThePlayerAndGiveItBack (KeyCode key) {
		Explore_Movement m = Rig.Player();
		Run(3);
		Press(key);
		NoErrors();
		Assert.Equal(States.Paused, m.Over_State);
		Assert.Equal(key == KeyCode.Escape, m.GetComponent<PauseMenuScript>().enabled);
		Assert.Equal(key == KeyCode.I, m.GetComponent<PlayerInventory>().DisplayInventory);
		Press(KeyCode.RightArrow, 10);
		Assert.Equal(0, m.transform.position.x, 3);
		Press(key);
		NoErrors();
		Assert.Equal(States.Exploring, m.Over_State);
		Assert.False(m.GetComponent<PauseMenuScript>().enabled || m.GetComponent<PlayerInventory>().DisplayInventory);
	}
}
