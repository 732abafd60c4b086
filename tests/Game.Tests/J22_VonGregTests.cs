using System;
using UnityEngine;
using Xunit;
using Fight = VonGregFightManager.FightStates;

public class J22_VonGregTests : SceneTest {
	static readonly Type[] Body = { typeof(AudioSource), typeof(tk2dSprite), typeof(tk2dSpriteAnimator), typeof(CapsuleCollider), typeof(BoxCollider),
		typeof(BossHealthPointsScript), typeof(AlexandriaHealthGuiScr) };

	// a Greg as the scene holds him: his body, life and fight script, the life bar off until the fight shows it
	static T Greg<T> (GameObject go, bool active, BossHealthPointsScript.TypesOfBosses kind) where T : MonoBehaviour {
		Rig.Hold(go, false, Body);
		go.AddComponent<Rigidbody>().useGravity = false;
		go.GetComponent<AlexandriaHealthGuiScr>().enabled = false;
		go.GetComponent<tk2dSprite>().SetSprite(go.name + " Idle");
		BossHealthPointsScript life = go.GetComponent<BossHealthPointsScript>();
		life.PlayerS = null;
		life.MaxHp = 20;
		life.Boss = kind;
		T fight = (T)Rig.Hold(go, false, typeof(T)).GetComponent<T>();
		go.SetActive(active);
		return fight;
	}

	// the Von Greg arena: the manager's trigger at x = 4, Zombie Greg on it, Ghost Greg and Grand Greg hidden
	static VonGregFightManager Arena (out Explore_Movement m, out DialogScript talk) {
		m = Rig.Player();
		Rig.Fill(m.gameObject.AddComponent<PlayerExperienceTracker>()).RequiredEXP = 1000;
		J24_MothQueenTests.MusicBox();
		GameObject go = Obj("Von Greg Fight Manager", x: 4, y: 1);
		Box(go, 2, trigger: true);
		go.AddComponent<AudioSource>();
		VonGregFightManager fight = Add<VonGregFightManager>(go, f => Rig.Fill(f));
		talk = J21_ArenaTests.Talker(go, fight.Dialogs);
		ZombGregFightScript zomb = Greg<ZombGregFightScript>(fight.ZombieGreg, true, BossHealthPointsScript.TypesOfBosses.ZombieKnight);
		Rig.Hold(zomb.PlatformObject, true, typeof(BoxCollider), typeof(PlatformScript), typeof(MovingPlatformScript), typeof(GregBladePlatSetter));
		zomb.PlatformObject.GetComponent<GregBladePlatSetter>().Gregory = fight.ZombieGreg;
		zomb.StopingPrits = new[] { "Varon Von Gregory Stop" };
		zomb.Anims[2].Text = "Varon Von Gregory Swing 2";
		foreach (int[] v in new[] { new[] { 0, 2 }, new[] { 2, 1 }, new[] { 3, 5 }, new[] { 4, 1 }, new[] { 7, 2 } })
			zomb.Values[v[0]].ParamValue = v[1];
		GhostGregFightScript ghost = Greg<GhostGregFightScript>(fight.GhostGreg, false, BossHealthPointsScript.TypesOfBosses.GhostKnight);
		Rig.Hold(ghost.PlatformObject, true, typeof(BoxCollider), typeof(PlatformScript), typeof(MovingPlatformScript), typeof(GregBladePlatSetter));
		ghost.PlatformObject.GetComponent<GregBladePlatSetter>().Gregory = fight.GhostGreg;
		ghost.LampStarters = new[] { (LightStarterScript)Rig.Hold(new GameObject("Lamp"), true, typeof(Light), typeof(LightStarterScript)).GetComponent<LightStarterScript>() };
		ghost.LampStarters[0].RiseIntent = 0.1f;
		fight.GrandGreg.SetActive(false);
		GrandGregFightScript grand = Rig.Fill(fight.GrandGreg.AddComponent<GrandGregFightScript>(),
			typeof(GranGregHead), typeof(GranGregTorso), typeof(GranGregArm), typeof(GranGregLeg), typeof(GranGregLance));
		Rig.Hold(grand.Pieces.GregHeadObj, true, typeof(tk2dSprite), typeof(BossHealthPointsScript));
		grand.Pieces.GregHeadObj.GetComponent<BossHealthPointsScript>().PlayerS = null;
		fight.Values[0].ParamValue = 2;
		fight.Values[1].ParamValue = 3;
		go.SetActive(true);
		return fight;
	}

	[Fact]
	public void TalkStartsZombieGregAndHisDefeatBringsGhostGreg () {
		VonGregFightManager fight = Arena(out Explore_Movement m, out DialogScript talk);
		Run(3);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		NoErrors();
		Assert.Equal(Fight.WaitTransition, fight.CurrFightState);
		J21_ArenaTests.ReadOut(talk);
		Run(2);
		Assert.Equal(Fight.ZombFighting, fight.CurrFightState);
		Assert.True(m.GetComponent<PlayerExperienceTracker>().Retained);
		Assert.Equal(ZombGregFightScript.ZombieGregStates.Walking, fight.ZombieGreg.GetComponent<ZombGregFightScript>().CurrGregState);
		Assert.True(fight.ZombieGreg.GetComponent<AlexandriaHealthGuiScr>().enabled);
		// he walks up to the player and slashes: 5 damage and a toss
		PlayerHeatlhScript hp = m.GetComponent<PlayerHeatlhScript>();
		int life = hp.CurrentHealth;
		Assert.True(EngineLoop.RunUntil(() => hp.CurrentHealth < life, 200));
		NoErrors();
		Assert.Equal(life - 5, hp.CurrentHealth);
		Assert.Equal(Explore_Movement.Player_States.Tossed, m.Over_State);
		Run(30);
		fight.ZombieGreg.GetComponent<BossHealthPointsScript>().CurrentHp = 0;
		Run(2);
		Assert.Equal(Fight.ZombEnded, fight.CurrFightState);
		J21_ArenaTests.ReadOut(talk);
		Input.SetKey(KeyCode.LeftArrow, true);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 150));
		Input.SetKey(KeyCode.LeftArrow, false);
		NoErrors();
		Assert.Equal(Fight.ZombTrasition, fight.CurrFightState);
		Assert.False(fight.ZombieGreg.activeSelf);
		Assert.True(fight.GhostGreg.activeSelf);
		J21_ArenaTests.ReadOut(talk);
		Run(20);
		Assert.Equal(Fight.GhostFighting, fight.CurrFightState);
		Assert.Equal(GhostGregFightScript.OverStates.GhostMode, fight.GhostGreg.GetComponent<GhostGregFightScript>().OverGregState);
		BossHealthPointsScript ghostLife = fight.GhostGreg.GetComponent<BossHealthPointsScript>();
		Assert.True(ghostLife.Defending);
		// Mr Handy's candle makes Ghost Greg solid (hittable) once he stops drifting, until it burns out
		GameObject handy = Obj("Mr Handy");
		MrHandyCharacterScript candle = Add<MrHandyCharacterScript>(handy, h => h.CandleLifeTime = 400);
		handy.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => !ghostLife.Defending, 300));
		NoErrors();
		Run(2);
		Assert.Equal(GhostGregFightScript.OverStates.ZombieMode, fight.GhostGreg.GetComponent<GhostGregFightScript>().OverGregState);
		Assert.True(EngineLoop.RunUntil(() => candle.CandleLifeTime == 0, 400));
		Run(2);
		Assert.True(ghostLife.Defending);
		Assert.Equal(GhostGregFightScript.OverStates.GhostMode, fight.GhostGreg.GetComponent<GhostGregFightScript>().OverGregState);
	}

	[Fact]
	public void GrandGregsHeadDownEndsTheFightOpensThePortalAndWritesTheEndPrefs () {
		VonGregFightManager fight = Arena(out Explore_Movement m, out DialogScript talk);
		fight.EndPrefs.Clear();
		fight.EndPrefs.Add(new PrefTestSetterBuilder { Pref = "VonGregBeaten", Value = "1", Typer = PrefTestSetterBuilder.Typers.Int });
		fight.Portal.SetActive(false);
		fight.GhostLamp.SetActive(false);
		fight.FinalNpcObjt.SetActive(false);
		m.GetComponent<PlayerExperienceTracker>().Retained = true;
		BossHealthPointsScript head = fight.GrandGreg.GetComponent<GrandGregFightScript>().Pieces.GregHeadObj.GetComponent<BossHealthPointsScript>();
		head.CurrentHp = 20;
		Run(3);
		fight.CurrFightState = Fight.GrandFighting;
		Run(3);
		Assert.Equal(Fight.GrandFighting, fight.CurrFightState);
		head.CurrentHp = 0;
		Run(2);
		Assert.Equal(Fight.GrandDefeated, fight.CurrFightState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		J21_ArenaTests.ReadOut(talk);
		Run(2);
		Assert.Equal(Fight.Over, fight.CurrFightState);
		Assert.True(fight.Portal.activeSelf && fight.GhostLamp.activeSelf && fight.FinalNpcObjt.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetInt("VonGregBeaten"));
		Assert.False(m.GetComponent<PlayerExperienceTracker>().Retained);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
	}
}
