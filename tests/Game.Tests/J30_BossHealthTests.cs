using System.Linq;
using UnityEngine;
using Xunit;

// J30: the boss health points, its bar, the title card, death explosions and XP.
public class J30_BossHealthTests : SceneTest {
	static int Clones (string name) {
		return Object.FindObjectsOfType<GameObject>().Count(g => g.name == name + "(Clone)" && g.activeInHierarchy);
	}

	[Fact]
	public void DamageShowsNumbersAndShrinksTheBarDeathGivesXpAndDropsTheBar () {
		Explore_Movement p = Rig.Player();
		PlayerExperienceTracker xp = Rig.Fill(Add<PlayerExperienceTracker>(p.gameObject, e => { e.RequiredEXP = 1000; e.LevelEXP = 10; }));
		GameObject b = Obj("Gray Kid", "Enemy", 4, 1);
		Box(b);
		Add<Rigidbody>(b);
		Add<tk2dSprite>(b);
		Add<tk2dSpriteAnimator>(b);
		Rig.Fill(Add<GrayKidFightScript>(b)).enabled = false;
		BossHealthPointsScript hp = Rig.Fill(Add<BossHealthPointsScript>(b, h => { h.MaxHp = 100; h.XpAmount = 25; h.Boss = BossHealthPointsScript.TypesOfBosses.GrayKid; }));
		hp.PlayerS = null;	// found by name at run time
		GeneralBossHealhGuiScr bar = Rig.Fill(Add<GeneralBossHealhGuiScr>(b, g => g.BaseRect = new Rect(0, 100, 0, 0)));
		float[] v = { 0, 0, 0, 0, 10, 0, 0, 0, 0.1f, 1, 0 };	// [4] rise speed, [5] top y, [8] fill speed, [9] width scale
		for (int i = 0; i < v.Length; i++)
			bar.Values[i].ParamValue = v[i];
		bar.Icons[0].Recter.width = 200;
		b.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => bar.CurrState == GeneralBossHealhGuiScr.Staters.Active, 60));
		Assert.Equal(200, bar.Icons[1].Recter.width, 3);

		hp.CurrentHp = 40;
		Run(2);
		Assert.Equal(80, bar.Icons[1].Recter.width, 3);
		Assert.Equal(1, Clones("NumberFabs 6"));
		Assert.Equal(1, Clones("NumberFabs 0"));
		Assert.Equal(40, hp.CompareHp);

		hp.CurrentHp = 0;
		Run(2);
		Assert.Equal(35, xp.LevelEXP);
		Assert.True(xp.Retained);
		Assert.Equal(GeneralBossHealhGuiScr.Staters.Falling, bar.CurrState);
		Assert.False(b.GetComponent<GrayKidFightScript>().CapsColl.enabled);
		Run(20);
		Assert.Equal(35, xp.LevelEXP);
		Assert.False(bar.enabled);
	}

	[Fact]
	public void TheTitleFadesInWaitsAndFadesOut () {
		GameObject t = Obj("Title");
		GeneralBossTitleGuiScr title = Rig.Fill(Add<GeneralBossTitleGuiScr>(t, g => { g.MainLine = "GRAY KID"; g.SubTitle = "The kid in gray"; }));
		title.Values[3].ParamValue = 0.5f;
		title.Values[4].ParamValue = title.Values[5].ParamValue = 0.25f;
		t.SetActive(true);
		Run(2);
		GUI.DrawCall main = GUI.DrawList.Single(d => d.Text == "GRAY KID");
		Assert.Contains(GUI.DrawList, d => d.Text == "The kid in gray");
		Assert.InRange(main.Color.a, 0.01f, 0.5f);
		Run(5);
		Assert.Equal(GeneralBossTitleGuiScr.NamerStates.Waiting, title.TitleState);
		Assert.Equal(1, GUI.DrawList.Single(d => d.Text == "GRAY KID").Color.a, 3);
		Run(25);
		Assert.Equal(GeneralBossTitleGuiScr.NamerStates.Fading, title.TitleState);
		Run(8);
		Assert.False(title.enabled);
		Assert.DoesNotContain(GUI.DrawList, d => d.Text == "GRAY KID");
	}

	[Fact]
	public void DeathExplosionsGoOffAroundTheBossEveryWait () {
		GameObject boss = Obj("Boss", "Untagged", 10, 5);
		boss.SetActive(true);
		GameObject m = Obj("Explosions");
		Add<BossExplosionsManager>(m, e => { e.Boss = boss; e.WaitTimer = 0.1f; e.DiffToCenter = 1; e.Explosion = Resources.Load<Transform>("Boss Boom"); });
		m.SetActive(true);
		Run(26);
		GameObject[] booms = Object.FindObjectsOfType<GameObject>().Where(g => g.name == "Boss Boom(Clone)").ToArray();
		Assert.InRange(booms.Length, 5, 6);
		Assert.All(booms, g => Assert.InRange(Vector3.Distance(g.transform.position, boss.transform.position), 0, 2));
	}
}
