using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J41_StoryCutscenesTests : SceneTest {
	static GameObject Thing (string name, float x, float y = 1, params System.Type[] parts) {
		return Rig.Hold(Obj(name, x: x, y: y), true, parts);
	}

	// a closed story gate (its pref 1), rising 2 at speed 4 when told
	static StoryGateManagerScr Gate (string pref, float x) {
		PlayerPrefs.SetInt(pref, 1);
		GameObject g = Obj(pref, x: x, y: 3);
		Box(g).size = new Vector3(0.5f, 2, 1);
		StoryGateManagerScr gate = Add<StoryGateManagerScr>(g, s => { Rig.Fill(s); s.GatePref = pref; s.Values[0].ParamValue = 2; s.Values[1].ParamValue = 4; });
		Add<AudioSource>(g);
		g.SetActive(true);
		return gate;
	}

	[Fact]
	public void TheTreeHubSceneRunsItsTalksOpensBothGatesAndIsNotPlayedAgain () {
		PlayerPrefs.SetInt("TreeHubAble", 1);
		Explore_Movement m = Rig.Player();
		GameObject talker = Obj("Tree Hub Dialog");
		DialogScript talk = J40_IntroCutscenesTests.Talker(talker, "-");
		talker.SetActive(true);
		StoryGateManagerScr shield = Gate("ShieldGate", -12), sling = Gate("SlingGate", 12);
		GameObject man = Obj("Tree Hub Scene", x: 3, y: 1.5f);
		Box(man, trigger: true);
		TreeHubSceneManagerScr hub = Add<TreeHubSceneManagerScr>(man, h => {
			Rig.Fill(h);
			h.AblingPref = "TreeHubAble";
			h.TimPref = "TimInTreeHub";
			h.TimObjt = Thing("Tim", 5);
			h.TimObjt.SetActive(false);
			h.TimBeatenObjt = Thing("Tim Beaten", 7);
			h.AntBoss = Thing("Ant Rover", 9, 1, typeof(tk2dSprite), typeof(tk2dSpriteAnimator));
			h.MothBoss = Thing("Moth Queen", -9);
			h.AntLeavePos = new Vector3(10, 1, 0);
			h.MothLeavePos = new Vector3(-10, 1, 0);
			h.DialogObjt = talker;
			h.ShieldGate = shield;
			h.SlingGate = sling;
			h.Dialogs = new List<DialogPrefChooserScript>();
			for (int i = 0; i < 7; i++)
				h.Dialogs.Add(new DialogPrefChooserScript { Dialogs = J40_IntroCutscenesTests.Pages("Talk " + i) });
			h.Values[3].ParamValue = 1;		// camera arrival margin
			foreach (int wait in new[] { 4, 5, 7, 8, 9, 11, 12 })
				h.Values[wait].ParamValue = 0.2f;
			h.Values[6].ParamValue = h.Values[13].ParamValue = h.Values[14].ParamValue = 2;	// leaving speeds
			h.Values[10].ParamValue = 0.1f;	// fade step
			h.Values[16].ParamValue = 0.5f;	// camera speed for the bosses
		});
		man.SetActive(true);
		Run(6);
		Assert.Equal(TreeHubSceneManagerScr.Staters.AwaitingPlayer, hub.CurrState);
		m.transform.position = new Vector3(3, 3, 0);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		NoErrors();
		Assert.Equal(TreeHubSceneManagerScr.Staters.ElizabethTalking1, hub.CurrState);
		Assert.True(hub.TimObjt.activeSelf);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		Assert.Equal("Talk 0", talk.Dialogs[0].Line1);
		J40_IntroCutscenesTests.Play(() => hub.CurrState == TreeHubSceneManagerScr.Staters.AwaitingShieldGate, talk);
		Assert.False(hub.TimObjt.activeSelf);
		Assert.Equal(StoryGateManagerScr.Staters.Rising, shield.CurrState);
		Assert.Equal(StoryGateManagerScr.Staters.Closed, sling.CurrState);
		J40_IntroCutscenesTests.Play(() => !man.activeSelf, talk);
		Assert.Equal(0, PlayerPrefs.GetInt("TreeHubAble"));
		Assert.Equal(1, PlayerPrefs.GetInt("TimInTreeHub"));
		foreach (StoryGateManagerScr gate in new[] { shield, sling }) {
			Assert.Equal(StoryGateManagerScr.Staters.Open, gate.CurrState);
			Assert.Equal(0, PlayerPrefs.GetInt(gate.GatePref));
			Assert.InRange(gate.transform.position.y, 5, 5.2f);
		}
		Assert.False(hub.AntBoss.activeSelf || hub.MothBoss.activeSelf);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, Camera.main.GetComponent<Character_Follow>().CurrentStates);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
	}

	[Fact]
	public void WithoutItsAblingPrefTheTreeHubSceneTurnsItselfOff () {
		Rig.Player();
		GameObject man = Obj("Tree Hub Scene");
		Add<TreeHubSceneManagerScr>(man, h => { Rig.Fill(h); h.AblingPref = "TreeHubAble"; });
		man.SetActive(true);
		Run(2);
		Assert.False(man.activeSelf);
	}

	[Fact]
	public void TheFinaleTalksWalksThePlayerOutShowsTheEndTextUntilAKeyIsPressedAndLoadsTheNextScene () {
		Explore_Movement m = Rig.Player();
		m.Movement_Speed = 3;
		GameObject talker = Obj("Finale Dialog");
		DialogScript talk = J40_IntroCutscenesTests.Talker(talker, "Thank you.");
		talker.SetActive(true);
		GameObject man = Obj("Finale");
		FinaleSceneManagerScr fin = Add<FinaleSceneManagerScr>(man, f => {
			Rig.Fill(f);
			f.DialogObjt = talker;
			f.PlayerS = null;	// it finds the player
			f.NextScene = Resources.Load<Texture2D>("Credits");	// the scene asset, loaded by its name
			f.FinText.ParamText = "Fin";
			f.Values[3].ParamValue = f.Values[4].ParamValue = 0.2f;	// holds before and after the talk
			f.Values[5].ParamValue = 2;		// fade speed
			f.Values[6].ParamValue = 3;		// where the player walks out
		});
		man.SetActive(true);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 100));
		J40_IntroCutscenesTests.Play(() => fin.CurrState == FinaleSceneManagerScr.Staters.FinHolding, talk);
		Assert.False(m.gameObject.activeSelf);
		Run(30);
		Assert.Equal(FinaleSceneManagerScr.Staters.FinHolding, fin.CurrState);
		Assert.Contains(GUI.DrawList, d => d.Text == "Fin" && d.Color.a >= 1);
		Press(KeyCode.Space);
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 100));
		NoErrors();
		Assert.Equal(new[] { "Credits" }, Application.LoadedLevels);
	}
}
