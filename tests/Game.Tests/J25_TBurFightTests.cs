/*
 * Scene tests for the T-Bur factory boss and its arena pieces, plus BossRig, the helpers that boss
 * scene tests share. Builder methods assemble scene objects from stubs; some switch them on,
 * others leave that to the test. Each test then forces the states it needs, such as manager and
 * T-Bur states, damage levels and prefs, runs frames, and checks the resulting states, positions
 * and PlayerPrefs. Private scene fields are filled through BossRig.Set. Dialogs get one short line
 * per talk, so BossRig.End can finish each talk with Return presses and fail if it doesn't close.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

// J25: the T-Bur factory fight - the host's opening talk and bridges, water switches, the Major Lazer switch, the end.
public class J25_TBurFightTests : SceneTest {
	// T-Bur: side and tall colliders, body, sprite; its manager (holding Anims) off on a holder
	static TburFightScr TBur (GameObject go, TBurFightManager man) {
		Add<tk2dSprite>(go);
		Add<tk2dSpriteAnimator>(go);
		Box(go);
		Box(go, 2);
		// With gravity off, T-Bur moves only by the velocity its script or the test gives it.
		Add<Rigidbody>(go).useGravity = false;
		// ManagerM is set inside the Add callback, so it is in place before Rig.Fill fills the
		// rest.
		return Rig.Fill(Add<TburFightScr>(go, t => t.ManagerM = man));
	}

	// the factory water, three levels (prefs FactoryFluidLevel0-2), at the level its pref says
	static FactoryWorldWaterManager Water () {
		GameObject w = Obj("Water Manager");
		FactoryWorldWaterManager water = Rig.Fill(Add<FactoryWorldWaterManager>(w));
		water.FluidLevelsPref = new List<StringsBuilder>();
		water.FluidLevels = new List<FloatsBuilder>();
		for (int i = 0; i < 3; i++) {
			water.FluidLevelsPref.Add(new StringsBuilder { Text = "FactoryFluidLevel" + i });
			// The three levels sit at heights 0, 2 and 4. Their prefs act as one flag per level:
			// the tackle test sees the set flag move from level 1 to level 0.
			water.FluidLevels.Add(new FloatsBuilder { ParamValue = i * 2 });
		}
		water.Vals[0].ParamValue = 0.1f;
		w.SetActive(true);
		return water;
	}

	// the Major Lazer, its turret and the turret's shot prefab, facing left (aiming down); sweeps 90 degrees a second to the right
	static MajorLazerScr Lazer () {
		GameObject l = Obj("Major Lazer", "Untagged", 6, 8);
		MajorLazerScr lazer = Add<MajorLazerScr>(l, z => { z.LeftAngle = 0; z.RightAngle = 90; z.Speed = 90; });
		GameObject turret = new GameObject("Turret");
		turret.transform.parent = l.transform;
		turret.transform.localPosition = Vector3.zero;
		Rig.Hold(turret, true, typeof(FactoryTurrestScr));
		FactoryTurrestScr gun = turret.GetComponent<FactoryTurrestScr>();
		gun.Anchor.gameObject.AddComponent<BoxCollider>();
		// The shot spawn point is 1 below the turret, on the side it aims.
		gun.SpawnPointTrans.localPosition = new Vector3(0, -1, 0);
		GameObject shot = Obj("Lazer Shot");
		Add<Rigidbody>(shot).useGravity = false;
		Box(shot, 0.2f, true);
		Rig.Fill(Add<FactoryLaserScr>(shot, f => f.Lights = new[] { Add<Light>(shot) }));
		// The shot is made an asset and becomes the turret's LaserFab, so shots are spawned from
		// that copy.
		gun.LaserFab = EngineLoop.MakeAsset(shot).transform;
		l.SetActive(true);
		return lazer;
	}

	// the fight manager's trigger at the player, T-Bur, the dialog object and one line per talk; not yet active
	static TBurFightManager Fight (params PrefsBuilderScript[] onDone) {
		GameObject m = Obj("T-Bur Fight Manager", "Untagged", 0, 1);
		Box(m, 1, true);
		TBurFightManager man = Rig.Fill(Add<TBurFightManager>(m, f => {
			// DefeatedPref writes TBurDefeated = 1. The last-phase test shows this happens only
			// when the fight reaches Done, together with the PrefOnDone entries.
			f.DefeatedPref = new PrefsBuilderScript("TBurDefeated", 1);
			f.PrefOnDone = new List<PrefsBuilderScript>(onDone); }), typeof(TburBridgesManager));
		// RangeSetter is a box of size 6 on its own object.
		man.RangeSetter = Box(new GameObject("Range"), 6);
		BossRig.OneLineEach(man.Dialogs);
		TBur(man.Tbur, man);
		BossRig.Talker(man.DialogObjt);
		return man;
	}

	[Fact]
	public void TheHostTalksThenTheBridgesRecedeAndGrow () {
		Explore_Movement p = Rig.Player();
		TBurFightManager man = Fight();
		// Values[1] and Values[2] are cut to 0.1 so the move to SecondTalk fits within the 30 that
		// RunUntil allows.
		man.Values[1].ParamValue = man.Values[2].ParamValue = 0.1f;
		DialogScript talk = man.DialogObjt.GetComponent<DialogScript>();
		man.gameObject.SetActive(true);
		Run(3);
		// Entering the trigger starts the first talk and holds the player in Interacting. The
		// start trigger is switched off, so the fight can't begin twice.
		Assert.Equal(TBurFightManager.Staters.FirstTalking, man.CurrState);
		Assert.True(talk.enabled);
		Assert.Equal(Explore_Movement.Player_States.Interacting, p.Over_State);
		Assert.False(man.StartTrigger.activeSelf);

		// Ending the first talk starts the left bridge receding. By SecondTalk, the left bridge
		// grows, the right one recedes, and the dialog is on again.
		BossRig.End(talk);
		Assert.Equal(TburBridgesManager.Staters.Receding, man.LeftBridgeManager.CurrState);
		Assert.True(EngineLoop.RunUntil(() => man.CurrState == TBurFightManager.Staters.SecondTalk, 30));
		NoErrors();
		Assert.Equal(TburBridgesManager.Staters.Growing, man.LeftBridgeManager.CurrState);
		Assert.Equal(TburBridgesManager.Staters.Receding, man.RightBridgeManager.CurrState);
		Assert.True(talk.enabled);
	}

	[Fact]
	public void ADefeatedTBurIsGoneOnStart () {
		Rig.Player();
		// The pref is written before the manager is built and activated, so it turns itself and
		// T-Bur off as it starts.
		PlayerPrefs.SetInt("TBurDefeated", 1);
		TBurFightManager man = Fight();
		man.gameObject.SetActive(true);
		Run(2);
		Assert.False(man.gameObject.activeSelf);
		Assert.False(man.Tbur.activeSelf);
	}

	[Fact]
	public void ATackleOnAWaterSwitchLowersTheWaterAndHurtsTBur () {
		// The player starts at x -20, far from the switch and T-Bur, so only T-Bur can touch the
		// switch.
		Rig.Player(-20);
		// Only level 1's pref is set, so the water starts at level 1.
		PlayerPrefs.SetInt("FactoryFluidLevel1", 1);
		FactoryWorldWaterManager water = Water();
		GameObject s = Obj("Water Switch", "Untagged", 3, 5);
		Box(s, 1, true);
		Add<tk2dSprite>(s).SetSprite("Switch Up");
		TBurFightWaterSwitch sw = Add<TBurFightWaterSwitch>(s, c => { c.UseableSprite = "Switch Up"; c.PressedSprite = "Switch Down"; });
		BossRig.Set(sw, "Manager", water);
		s.SetActive(true);
		// This manager is only a holder for T-Bur's ManagerM; its fight never starts.
		TBurFightManager man = Rig.Fill(Add<TBurFightManager>(Obj("Manager Holder")));
		GameObject t = Obj("T-Bur", "Explosion", 0, 5);
		TburFightScr tbur = TBur(t, man);
		// T-Bur is forced into Tackling at (0, 5), level with the switch at (3, 5).
		tbur.CurrState = TburFightScr.Staters.Tackling;
		t.SetActive(true);
		Run(1);
		Assert.Equal(1, water.CurrFluidLevel);
		// A velocity of 10 to the right drives T-Bur into the switch's trigger.
		t.rigidbody.velocity = new Vector3(10, 0, 0);
		Assert.True(EngineLoop.RunUntil(() => tbur.CurrState != TburFightScr.Staters.Tackling, 30));
		NoErrors();
		// Hitting the switch moves T-Bur to Hurting and stops it dead.
		Assert.Equal(TburFightScr.Staters.Hurting, tbur.CurrState);
		Assert.Equal(Vector3.zero, t.rigidbody.velocity);
		Run(10);
		// The water drops one level and is Descending. The level flags move: FactoryFluidLevel0
		// becomes 1 and FactoryFluidLevel1 becomes 0.
		Assert.Equal(0, water.CurrFluidLevel);
		Assert.Equal(FactoryWorldWaterManager.SalsaStates.Descending, water.CurrFluidState);
		Assert.Equal(1, PlayerPrefs.GetInt("FactoryFluidLevel0"));
		Assert.Equal(0, PlayerPrefs.GetInt("FactoryFluidLevel1"));
	}

	// the switch under the Major Lazer that rises while T-Bur is down; not yet active
	static MajorLazerSwitchScr LazerSwitch (TBurFightManager man, MajorLazerScr lazer) {
		GameObject s = Obj("Lazer Switch", "Untagged", 6, -0.8f);
		Box(s, 2);
		Box(s, 2);
		Add<tk2dSprite>(s).SetSprite("Switch Up");
		// BasePos and TopPos are both the switch's own spot, so it has no height to travel.
		MajorLazerSwitchScr sw = Add<MajorLazerSwitchScr>(s, c => { c.UseableSprite = "Switch Up"; c.PressedSprite = "Switch Down"; c.BasePos = c.TopPos = s.transform.position; c.Offset = 0.1f; });
		// Manager and TheMajor are private fields, so they are set through reflection.
		BossRig.Set(sw, "Manager", man);
		BossRig.Set(sw, "TheMajor", lazer);
		return sw;
	}

	[Fact]
	public void StompingTheLazerSwitchWhileTBurIsDownFiresTheMajorLazer () {
		// The player starts at x 6, right over where the switch goes.
		Explore_Movement p = Rig.Player(6);
		TBurFightManager man = Rig.Fill(Add<TBurFightManager>(Obj("Manager Holder")));
		// The manager is forced to Grounded, the state in which the switch can be used.
		man.CurrState = TBurFightManager.Staters.Grounded;
		MajorLazerScr lazer = Lazer();
		MajorLazerSwitchScr sw = LazerSwitch(man, lazer);
		TburFightScr up = TBur(Obj("T-Bur", "Explosion", 12, 0.5f), man);	// in the sweep, but not down
		up.CurrState = TburFightScr.Staters.AtPos;
		up.gameObject.SetActive(true);
		Run(10);
		// The player is moved off to x -6 before the switch turns on, so it settles as Active
		// without being stomped at once.
		p.transform.position = new Vector3(-6, 1, 0);
		sw.gameObject.SetActive(true);
		Run(10);
		Assert.Equal(MajorLazerSwitchScr.Staters.Active, sw.CurrState);
		Assert.Equal(MajorLazerScr.Staters.Inactive, lazer.CurrTurretState);
		// Dropping the player onto the switch from (6, 3) fires the lazer within 60.
		p.transform.position = new Vector3(6, 3, 0);
		Assert.True(EngineLoop.RunUntil(() => lazer.CurrTurretState == MajorLazerScr.Staters.Active, 60));
		NoErrors();
		Run(70);
		// A 90-degree sweep at 90 a second has long finished after 70 runs, leaving the turret
		// facing right. The T-Bur that isn't down stays AtPos, unhit.
		Assert.Equal(MajorLazerScr.TurretFace.Right, lazer.CurrTurretFace);
		Assert.Equal(TburFightScr.Staters.AtPos, up.CurrState);
	}

	// a character who talks after the fight: its conversation, its own dialog off till talked to
	static void Npc (GameObject go, bool active, params System.Type[] more) {
		Rig.Hold(go, false, more);
		Rig.Hold(go, false, typeof(DialogIconScript), typeof(DialogBoxScript), typeof(DialogScript), typeof(NpcConversationScript));
		// The talk icon gets its sprite and its input-driven icon changer.
		Rig.Hold(go.GetComponent<NpcConversationScript>().TalkIcon, true, typeof(tk2dSprite), typeof(ActionIconChangerOnInput));
		// The DialogScript is switched off so the conversation can't start before the player
		// talks.
		go.GetComponent<DialogScript>().enabled = false;
		go.SetActive(active);
	}

	[Fact]
	public void TheLazerSweepOverTheFallenTBurInTheLastPhaseEndsTheFightAndWritesTheDonePrefs () {
		Explore_Movement p = Rig.Player();
		// PrefOnDone carries FactoryLabOpen = 2, which is checked once the fight is Done.
		TBurFightManager man = Fight(new PrefsBuilderScript("FactoryLabOpen", 2));
		man.WaterManager = Water();
		man.MajorLazer = Lazer();
		// FinalPlayerPos is where the player is placed for the closing talks, at x -4.
		man.FinalPlayerPos = new Vector3(-4, 1, 0);
		man.Values[1].ParamValue = 100;	// the player's drop after the opening talk
		man.Values[7].ParamValue = man.Values[16].ParamValue = 0.1f;	// wait before the talks
		man.Values[12].ParamValue = 5;	// T-Bur stays down
		man.Values[15].ParamValue = 0.25f;	// fade step
		man.Tbur.transform.position = new Vector3(12, 4, 0);
		TburFightScr tbur = man.Tbur.GetComponent<TburFightScr>();
		tbur.Values[7].ParamValue = 0.1f;
		Npc(man.Tbur, true);
		foreach (GameObject n in new[] { man.GrayKid, man.TimTim, man.TheHero, man.Frankie })
			Npc(n, false, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
		Rig.Hold(man.TimTim, false, typeof(TheTimsAnimsScr));
		Rig.Hold(man.Elizabeth, false, typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(TBurElizabethScr));
		// Elizabeth moves 5 to the right and leaves after a distance of 1. By the sixth talk she
		// is expected to be inactive.
		man.Elizabeth.GetComponent<TBurElizabethScr>().MoveVect = new Vector3(5, 0, 0);
		man.Elizabeth.GetComponent<TBurElizabethScr>().LeaveDistance = 1;
		DialogScript talk = man.DialogObjt.GetComponent<DialogScript>();
		man.gameObject.SetActive(true);
		Run(3);
		// Ending the opening talk lets the fight proceed before its state is forced.
		BossRig.End(talk);
		man.CurrDamageLevel = TBurFightManager.DamageLevels.FourthPhase2;	// the fight played to its last phase:
		man.CurrState = TBurFightManager.Staters.Falling;	// T-Bur hurt by a switch, falling
		tbur.CurrState = TburFightScr.Staters.Falling;
		// The player is freed from Interacting so he can reach the lazer switch.
		p.Over_State = Explore_Movement.Player_States.Exploring;
		LazerSwitch(man, man.MajorLazer).gameObject.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => man.CurrState == TBurFightManager.Staters.Grounded, 100));
		p.transform.position = new Vector3(6, 3, 0);	// the player stomps the lazer switch
		Assert.True(EngineLoop.RunUntil(() => man.MajorLazer.CurrTurretState == MajorLazerScr.Staters.Active, 60));
		Assert.True(EngineLoop.RunUntil(() => man.CurrState == TBurFightManager.Staters.ThirdTalk, 60));
		// ThirdTalk comes with Defeated and T-Bur Inactive, yet TBurDefeated is still 0. The pref
		// is written only when the fight reaches Done.
		Assert.Equal(TBurFightManager.DamageLevels.Defeated, man.CurrDamageLevel);
		Assert.Equal(TburFightScr.Staters.Inactive, tbur.CurrState);
		Assert.Equal(0, PlayerPrefs.GetInt("TBurDefeated"));
		// Each ended talk must lead to the next one. The state name is the failure message, so a
		// stall shows where it stopped.
		foreach (TBurFightManager.Staters talkState in new[] { TBurFightManager.Staters.FourthTalk, TBurFightManager.Staters.FifthTalk, TBurFightManager.Staters.SixthTalk }) {
			BossRig.End(talk);
			Assert.True(EngineLoop.RunUntil(() => man.CurrState == talkState, 100), talkState.ToString());
		}
		// By the sixth talk the player is at FinalPlayerPos, and GrayKid is out.
		Assert.Equal(-4, p.transform.position.x, 3);
		Assert.True(man.GrayKid.activeSelf);
		Assert.False(man.Elizabeth.activeSelf);
		// Ending the last talk reaches Done. It writes TBurDefeated, applies PrefOnDone, enables
		// Frankie's conversation and frees the player.
		BossRig.End(talk);
		Run(2);
		Assert.Equal(TBurFightManager.Staters.Done, man.CurrState);
		Assert.Equal(1, PlayerPrefs.GetInt("TBurDefeated"));
		Assert.Equal(2, PlayerPrefs.GetInt("FactoryLabOpen"));
		Assert.True(man.Frankie.GetComponent<NpcConversationScript>().enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, p.Over_State);
	}

	[Fact]
	public void TheFirstLazerSweepOverTheFallenTBurOnlyTakesHimToTheNextPhase () {
		Explore_Movement p = Rig.Player();
		TBurFightManager man = Fight(new PrefsBuilderScript("FactoryLabOpen", 2));
		man.WaterManager = Water();
		man.MajorLazer = Lazer();
		man.Values[1].ParamValue = 100;	// the player's drop after the opening talk
		man.Values[12].ParamValue = 5;	// T-Bur stays down
		man.Tbur.transform.position = new Vector3(12, 4, 0);
		TburFightScr tbur = man.Tbur.GetComponent<TburFightScr>();
		tbur.Values[7].ParamValue = 0.1f;
		DialogScript talk = man.DialogObjt.GetComponent<DialogScript>();
		man.gameObject.SetActive(true);
		Run(3);
		BossRig.End(talk);
		Assert.Equal(TBurFightManager.DamageLevels.FirstPhase1, man.CurrDamageLevel);	// the fight's first hit:
		man.CurrState = TBurFightManager.Staters.Falling;	// T-Bur hurt by a switch, falling
		tbur.CurrState = TburFightScr.Staters.Falling;
		p.Over_State = Explore_Movement.Player_States.Exploring;
		LazerSwitch(man, man.MajorLazer).gameObject.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => man.CurrState == TBurFightManager.Staters.Grounded, 100));
		p.transform.position = new Vector3(6, 3, 0);	// the player stomps the lazer switch
		// In the first phase, the sweep only moves the damage level from FirstPhase1 to
		// FirstPhase2. There is no ThirdTalk, T-Bur stays active, and no pref is written.
		Assert.True(EngineLoop.RunUntil(() => man.CurrDamageLevel != TBurFightManager.DamageLevels.FirstPhase1, 120));
		Run(30);
		NoErrors();
		Assert.Equal(TBurFightManager.DamageLevels.FirstPhase2, man.CurrDamageLevel);
		Assert.NotEqual(TBurFightManager.Staters.ThirdTalk, man.CurrState);
		Assert.NotEqual(TburFightScr.Staters.Inactive, tbur.CurrState);
		Assert.Equal(0, PlayerPrefs.GetInt("TBurDefeated"));
	}

	// a turret holder as the arena has them: its turret a child (anchor box, shot prefab), at (x, y), turned by angle
	static GameObject TurretHolder (string name, float x, float y, float angle = 0) {
		GameObject h = Obj(name, "Untagged", x, y);
		// The holder is turned about z by angle; the wall turret uses 90.
		h.transform.rotation = Quaternion.Euler(0, 0, angle);
		GameObject t = new GameObject("Turret");
		t.transform.parent = h.transform;
		// The turret is a child of the holder, with a box on its anchor.
		Rig.Hold(t, true, typeof(FactoryTurrestScr)).GetComponent<FactoryTurrestScr>().Anchor.gameObject.AddComponent<BoxCollider>();
		return h;
	}

	[Fact]
	public void TheManagersCallsRaiseAFloorTurretForItsTimeAndMoveAWallTurretBetweenItsEnds () {
		// The floor turret stays up for a Timer of 0.5.
		TBurFloorTurretTimer floor = Add<TBurFloorTurretTimer>(TurretHolder("Floor Turret", 0, 0), c => c.Timer = 0.5f);
		// The wall turret is at (-8, 5), starts at Top, and moves between y 2 and 5 at speed 10.
		TBurWallTurretMover wall = Add<TBurWallTurretMover>(TurretHolder("Wall Turret", -8, 5, 90), c => { c.Side = TBurWallTurretMover.Siders.LeftTurret;
			c.AtPos = TBurWallTurretMover.Poosers.Top; c.MinY = 2; c.MaxY = 5; c.Speed = 10; });
		GameObject g = Obj("Glasses", "Untagged", 0, 4);
		Add<Rigidbody>(g).useGravity = false;
		// The glasses fly off at BaseVect times BaseSpeed, (1, 1) × 2 = (2, 2), spin with a
		// positive z from BaseTorque 3, and turn their script off after the throw.
		TBurGlassesScr glasses = Add<TBurGlassesScr>(g, c => { c.BaseVect = new Vector3(1, 1, 0); c.BaseSpeed = 2; c.BaseTorque = 3; });
		foreach (GameObject go in new[] { floor.gameObject, wall.gameObject, g })
			go.SetActive(true);
		Run(2);
		FactoryTurrestScr floorGun = floor.GetComponentInChildren<FactoryTurrestScr>(), wallGun = wall.GetComponentInChildren<FactoryTurrestScr>();
		Assert.Equal(FactoryTurrestScr.TurretStates.StandBy, floorGun.CurrTurretState);
		Assert.Equal(FactoryTurrestScr.TurretStates.StandBy, wallGun.CurrTurretState);
		Assert.False(glasses.enabled);	// thrown once, spinning
		Assert.Equal(new Vector3(2, 2, 0), g.rigidbody.velocity);
		Assert.True(g.rigidbody.angularVelocity.z > 0);
		Assert.True(g.transform.position.x > 0);

		// ActivateM is the call the manager makes; each turret is driven only by it here.
		floor.ActivateM();
		wall.ActivateM();
		Run(10);
		// The floor turret is up and Waiting. The wall turret is partway down, between y 2 and 5,
		// and keeps its x of -8.
		Assert.Equal(FactoryTurrestScr.TurretStates.Waiting, floorGun.CurrTurretState);
		Assert.Equal(TBurWallTurretMover.Staters.Active, wall.CurrState);
		Assert.True(wall.transform.position.y < 5 && wall.transform.position.y > 2);
		Assert.Equal(-8, wall.transform.position.x, 3);
		Run(20);
		// After its 0.5 the floor turret is back in StandBy and its timer is Inactive. The wall
		// turret has reached Bottom (y ≤ 2) and stands by.
		Assert.Equal(FactoryTurrestScr.TurretStates.StandBy, floorGun.CurrTurretState);
		Assert.Equal(TBurFloorTurretTimer.Staters.Inactive, floor.CurrState);
		Assert.Equal(TBurWallTurretMover.Poosers.Bottom, wall.AtPos);
		Assert.Equal(FactoryTurrestScr.TurretStates.StandBy, wallGun.CurrTurretState);
		Assert.True(wall.transform.position.y <= 2);
		// A second call drives the wall turret back to Top (y ≥ 5) and leaves it Inactive.
		wall.ActivateM();
		Assert.True(EngineLoop.RunUntil(() => wall.CurrState == TBurWallTurretMover.Staters.Inactive, 40));
		NoErrors();
		Assert.Equal(TBurWallTurretMover.Poosers.Top, wall.AtPos);
		Assert.True(wall.transform.position.y >= 5);
	}

	[Fact]
	public void ASwitchAnchorSlidesOutToMakeItsSwitchesActiveAndBackToStopThem () {
		GameObject a = Obj("Switches Anchor", "Untagged", 10, 0);
		// The anchor starts at x 10 and slides to OutsideX 4 at speed 10, then back to 10 when
		// hidden.
		TburSwitchesAnchorScr anchor = Add<TburSwitchesAnchorScr>(a, c => { c.Speed = 10; c.OutsideX = 4; });
		TBurFightWaterSwitch[] sws = new TBurFightWaterSwitch[2];
		for (int i = 0; i < 2; i++) {
			GameObject s = new GameObject("Switch " + i);
			s.transform.parent = a.transform;
			s.AddComponent<tk2dSprite>();
			Box(s, 1, true);
			// The switches are children of the anchor, so they ride along with it.
			sws[i] = s.AddComponent<TBurFightWaterSwitch>();
		}
		a.SetActive(true);
		Run(2);
		Assert.Equal(TburSwitchesAnchorScr.Staters.Hidden, anchor.CurrState);
		anchor.CurrState = TburSwitchesAnchorScr.Staters.Unhidding;	// as TBurFightManager.MakeUnhideM
		Assert.True(EngineLoop.RunUntil(() => anchor.CurrState == TburSwitchesAnchorScr.Staters.Active, 200));
		NoErrors();
		Assert.Equal(4, a.transform.position.x, 2);
		Assert.All(sws, w => Assert.Equal(TBurFightWaterSwitch.Staters.Active, w.CurrState));
		anchor.CurrState = TburSwitchesAnchorScr.Staters.Hidding;	// MakeHideM
		Run(1);
		// The switches go Inactive within one run of Hidding, before the anchor has moved back.
		Assert.All(sws, w => Assert.Equal(TBurFightWaterSwitch.Staters.Inactive, w.CurrState));
		Assert.True(EngineLoop.RunUntil(() => anchor.CurrState == TburSwitchesAnchorScr.Staters.Hidden, 200));
		NoErrors();
		Assert.Equal(10, a.transform.position.x, 2);
	}

	/// <summary>
	/// FirstPhase2 gives an anchor that never turns; SecondPhase1 one that does.
	/// </summary>
	[Theory]
	[InlineData(TBurFightManager.DamageLevels.FirstPhase2, false)]
	[InlineData(TBurFightManager.DamageLevels.SecondPhase1, true)]
	public void NickysAnchorSpinsItsRaysOnceTheyAreFullThenShrinksThemAndHides (TBurFightManager.DamageLevels phase, bool turns) {
		TBurFightManager man = Rig.Fill(Add<TBurFightManager>(Obj("Manager Holder")));
		man.CurrDamageLevel = phase;
		GameObject n = Obj("Little Nicky Anchor", "Untagged", 0, 5);
		for (int i = 0; i < 2; i++) {
			GameObject r = new GameObject("Ray " + i);
			r.transform.parent = n.transform;
			// Each ray grows to a MaxLength of 3 at a GrowSpeed of 10.
			r.AddComponent<TBurElectricityScr>().MaxLength = 3;
			r.GetComponent<TBurElectricityScr>().GrowSpeed = 10;
		}
		// Active time is fixed at 1 and rotating speed at 90; turners range from 2 to 3.
		LittleNickyAnchorScr nicky = Rig.Fill(Add<LittleNickyAnchorScr>(n, c => { c.Manager = man; c.MinActiveTime = c.MaxActiveTime = 1;
			c.MinRotatingSpeed = c.MaxRotatingSpeed = 90; c.MinTurners = 2; c.MaxTurners = 3; }));
		n.SetActive(true);
		Run(5);
		Assert.Equal(turns, nicky.Turns);
		// The rays are the anchor's two children, collected into ElecRays.
		Assert.Equal(2, nicky.ElecRays.Length);
		Assert.Equal(LittleNickyAnchorScr.Staters.Starting, nicky.CurrState);
		// The anchor stays in Starting until its rays are full (local scale x = 3), then goes
		// Active.
		Assert.True(EngineLoop.RunUntil(() => nicky.CurrState == LittleNickyAnchorScr.Staters.Active, 30));
		Assert.All(nicky.ElecRays, r => Assert.Equal(3, r.transform.localScale.x, 3));
		Run(5);
		Assert.NotEqual(0, n.transform.eulerAngles.z);
		Assert.Equal(turns, nicky.CurrRotter == LittleNickyAnchorScr.RottStaters.Static);	// a turn starts with a stop
		Assert.True(EngineLoop.RunUntil(() => nicky.CurrState == LittleNickyAnchorScr.Staters.Ending, 60));
		// Both Turnips flags are set only in the turning phase.
		Assert.Equal(turns, nicky.Turnips[0] && nicky.Turnips[1]);
		// Once Ending is done, the anchor hides itself and its rays are Disabled.
		Assert.True(EngineLoop.RunUntil(() => !n.activeSelf, 60));
		NoErrors();
		Assert.All(nicky.ElecRays, r => Assert.Equal(TBurElectricityScr.Staters.Disabled, r.CurrState));
	}

	[Fact]
	public void TheChattersTalkInTurnsAtThePlayerAndLeaveAfterTheLastOrWhenTBurIsBeaten () {
		Explore_Movement p = Rig.Player();
		TBurFightManager man = Rig.Fill(Add<TBurFightManager>(Obj("Manager Holder")));
		// PlayerS is the object the chatters' dialog is placed at.
		man.PlayerS = p.gameObject;
		GameObject d = Obj("Chatters Dialog");
		Rig.Hold(d, false, typeof(DialogIconScript), typeof(DialogBoxScript), typeof(DialogScript), typeof(AutoDialogScript));
		AutoDialogScript auto = d.GetComponent<AutoDialogScript>();
		// The dialog and its AutoDialogScript start off; the chatters switch auto on for each
		// chat.
		d.GetComponent<DialogScript>().enabled = auto.enabled = false;
		d.SetActive(true);
		TheChattersBossScr[] chat = new TheChattersBossScr[2];
		for (int i = 0; i < 2; i++) {
			chat[i] = Rig.Fill(Add<TheChattersBossScr>(Obj("The Chatters " + i), c => c.DiagObjt = d));
			BossRig.Set(chat[i], "Manager", i == 0 ? man : Rig.Fill(Add<TBurFightManager>(Obj("Beaten Manager"))));
			// Vals[0] and Vals[1] are cut to 0.2, putting Waiting at 5 runs and Talking by 15.
			chat[i].Vals[0].ParamValue = chat[i].Vals[1].ParamValue = 0.2f;
			BossRig.OneLineEach(chat[i].Dialogs);
			// Each chatter keeps only its first two talks. RemoveRange(2, Count - 2) throws if
			// Rig.Fill left fewer than two.
			chat[i].Dialogs.RemoveRange(2, chat[i].Dialogs.Count - 2);
		}
		chat[1].GetComponent<TheChattersBossScr>().enabled = false;
		chat[0].gameObject.SetActive(true);
		Run(5);
		Assert.Equal(TheChattersBossScr.States.Waiting, chat[0].CurrState);
		Run(10);
		Assert.Equal(TheChattersBossScr.States.Talking, chat[0].CurrState);
		Assert.True(auto.enabled);
		Assert.Equal(chat[0].Dialogs[0].Dialogs, auto.Dialogs);
		// A chat is placed at the player's position and speaks the current talk's lines.
		Assert.Equal(p.transform.position, d.transform.position);
		auto.enabled = false;	// the first chat is over
		Run(20);
		// Turning auto off ends a chat; the chatter then moves on to its next talk.
		Assert.Equal(TheChattersBossScr.States.Talking, chat[0].CurrState);
		Assert.Equal(chat[0].Dialogs[1].Dialogs, auto.Dialogs);
		auto.enabled = false;
		Run(2);
		Assert.False(chat[0].gameObject.activeSelf);	// no more to say

		chat[1].enabled = true;
		BossRig.Set(chat[1], "Manager", man);
		// With its manager at Defeated, the second chatter switches itself off within its first
		// runs, without talking.
		man.CurrDamageLevel = TBurFightManager.DamageLevels.Defeated;
		chat[1].gameObject.SetActive(true);
		Run(2);
		Assert.False(chat[1].gameObject.activeSelf);
	}

	// the cheat drop of the heroes: a trigger at the player, the host above, the lever, the bridges (one tiled sprite) and the dialog
	static HeroesDropManagerScr Drop () {
		GameObject h = Obj("Heroes Drop", "Untagged", 0, 1);
		Box(h, 2, true);
		// Preffer writes HeroesDropped = 1 after the drop. ToPos (-6, 1) is where the player is
		// faded to.
		HeroesDropManagerScr drop = Rig.Fill(Add<HeroesDropManagerScr>(h, c => { c.Preffer = new PrefsBuilderScript("HeroesDropped", 1); c.ToPos = new Vector2(-6, 1); }));
		drop.Host.transform.position = new Vector3(0, 2, 0);
		// The lever's switch turns its sprite to Lever Yellow.
		Rig.Hold(drop.Lever, true, typeof(tk2dSprite), typeof(MovingPlatSwitchScr)).GetComponent<MovingPlatSwitchScr>().YellowSprite = "Lever Yellow";
		GameObject b = Obj("Bridges");
		drop.BridgesManager = Add<TburBridgesManager>(b, c => c.Speed = 1);
		tk2dTiledSprite tile = Add<tk2dTiledSprite>(b);
		tile.dimensions = new Vector2(100, 20);
		// Spritters is private; the bridges' tiled sprite of 100 × 20 is the one the manager
		// recedes.
		BossRig.Set(drop.BridgesManager, "Spritters", new[] { tile });
		b.SetActive(true);
		// Each talk gets two lines.
		BossRig.OneLineEach(drop.Dialogs, 2);
		BossRig.Talker(drop.DialogObjt);
		return drop;
	}

	[Fact]
	public void TheHeroesDropTalksPullsTheLeverAndAfterTheFallFadesThePlayerOverOnce () {
		Explore_Movement p = Rig.Player();
		Rig.Floor(0, -4);
		HeroesDropManagerScr drop = Drop();
		DialogScript talk = drop.DialogObjt.GetComponent<DialogScript>();
		Character_Follow cam = Camera.main.GetComponent<Character_Follow>();
		drop.gameObject.SetActive(true);
		Run(3);
		// On entering, the first talk starts. The camera follows something other than the player,
		// the lever shows yellow and the bridges recede.
		Assert.Equal(HeroesDropManagerScr.Staters.Talking1, drop.CurrState);
		Assert.True(talk.enabled);
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, cam.CurrentStates);
		Assert.Equal("Lever Yellow", drop.Lever.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.Equal(TburBridgesManager.Staters.Receding, drop.BridgesManager.CurrState);
		BossRig.End(talk);
		Run(2);
		// Ending the first talk leads to Dropping.
		Assert.Equal(HeroesDropManagerScr.Staters.Dropping, drop.CurrState);
		p.transform.position = new Vector3(0, -3, 0);	// down the opened floor
		Run(2);
		// Reaching the floor below starts the second talk.
		Assert.Equal(HeroesDropManagerScr.Staters.Talking2, drop.CurrState);
		Assert.True(talk.enabled);
		BossRig.End(talk);
		Assert.True(EngineLoop.RunUntil(() => drop.CurrState == HeroesDropManagerScr.Staters.Waiting, 40));
		Run(2);
		// While Waiting, the filter covers the full screen width. The player is already at ToPos
		// and held in Interacting.
		Assert.Contains(GUI.DrawList, d => d.Texture == drop.Filter && d.Rect.width == Screen.width);
		Assert.Equal(new Vector3(-6, 1, 0), p.transform.position);
		Assert.Equal(Explore_Movement.Player_States.Interacting, p.Over_State);
		// The drop then turns itself off, writes its pref and frees the player.
		Assert.True(EngineLoop.RunUntil(() => !drop.gameObject.activeSelf, 100));
		NoErrors();
		Assert.Equal(1, PlayerPrefs.GetInt("HeroesDropped"));
		Assert.Equal(Explore_Movement.Player_States.Exploring, p.Over_State);
	}

	[Fact]
	public void AfterTheDropTheLeverStaysPulledAndNothingHappens () {
		Rig.Player();
		// The pref is set before the drop is built, so it turns off at start. The lever keeps its
		// yellow sprite and no talk begins.
		PlayerPrefs.SetInt("HeroesDropped", 1);
		HeroesDropManagerScr drop = Drop();
		drop.gameObject.SetActive(true);
		Run(3);
		Assert.False(drop.gameObject.activeSelf);
		Assert.Equal("Lever Yellow", drop.Lever.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.False(drop.DialogObjt.GetComponent<DialogScript>().enabled);
	}
}

// Wiring shared by the boss scene tests (J25-J30): [SerializeField] private fields a scene sets, and the dialogs:
// a dialog object as the scenes hold it, one short line per talk, Return till it ends.
static class BossRig {
	public static void Set (object o, string field, object value) {
		// GetField with these flags returns fields declared on the object's runtime type. A
		// private field declared on a base class isn't found, and SetValue then throws on the null
		// result.
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, value);
	}

	/// <summary>
	/// The object is inactive while Rig.Talker wires it and is switched on only afterwards, so it
	/// is always active on return.
	/// </summary>
	public static DialogScript Talker (GameObject go) {
		go.SetActive(false);
		DialogScript d = Rig.Talker(go);
		go.SetActive(true);
		return d;
	}

	/// <summary>
	/// Every talk's list is replaced with `lines` copies of the same short line. Passing 0 leaves
	/// each talk with an empty list.
	/// </summary>
	public static void OneLineEach (List<DialogPrefChooserScript> talks, int lines = 1) {
		foreach (DialogPrefChooserScript t in talks) {
			t.Dialogs = new List<DialogBuilder>();
			for (int i = 0; i < lines; i++)
				t.Dialogs.Add(new DialogBuilder { Name = "Boss", Line1 = "Hi!", Line2 = "", Line3 = "" });
		}
	}

	// presses Return (a few frames each) until the dialog is over
	public static void End (DialogScript d) {
		// There are at most 20 presses, each held for 10 frames and then released for one, so 220
		// frames at most. The release frame keeps each press separate instead of one long hold.
		for (int i = 0; i < 20 && d.enabled; i++) {
			Input.SetKey(KeyCode.Return, true);
			EngineLoop.RunFrames(10);
			Input.SetKey(KeyCode.Return, false);
			EngineLoop.RunFrame();
		}
		// Fails if the dialog is still on after all 20 presses, or if any frame threw.
		Assert.False(d.enabled);
		Assert.Empty(EngineLoop.Exceptions);
	}
}
