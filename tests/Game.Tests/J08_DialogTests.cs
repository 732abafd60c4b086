using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class J08_DialogTests : SceneTest {
	// One page per line, spoken by `name`, as the inspector holds them (empty lines are "").
	internal static List<DialogBuilder> Pages (string name, params string[] lines) {
		return new List<DialogBuilder>(System.Array.ConvertAll(lines, l => new DialogBuilder { Name = name, Line1 = l, Line2 = "", Line3 = "", Sounds = new AudioClip[0] }));
	}

	// Wires the talking parts onto an inactive object: DialogScript (off until its caller enables it) with its icon and box.
	internal static DialogScript Talker (GameObject go, string name, params string[] lines) {
		Rig.Fill(Add<DialogIconScript>(go)).enabled = false;
		Rig.Fill(Add<DialogBoxScript>(go)).enabled = false;
		DialogScript talk = Rig.Fill(Add<DialogScript>(go));
		talk.Dialogs = Pages(name, lines);
		talk.enabled = false;
		return talk;
	}

	static bool Drawn (string text) { return GUI.DrawList.Exists(d => d.Text == text); }

	[Fact]
	public void NpcTalksWithTheLinesOfItsLastSetPrefTypesThemFollowsItAndGivesThePlayerBackOnReturn () {
		PlayerPrefs.SetInt("DialogsLetterSpeed", 1);
		PlayerPrefs.SetInt("MetTim", 1);
		PlayerPrefs.SetInt("HelpedTim", 1);
		Explore_Movement player = Rig.Player();
		GameObject npc = Obj("Tim", x: 1, y: 1);
		Box(npc, 2, trigger: true);
		DialogScript talk = Talker(npc, "Tim", "Unused");
		GameObject door = new GameObject("Door");
		door.SetActive(false);
		Add<NpcConversationScript>(npc, c => {
			Rig.Fill(c);
			Rig.Hold(c.TalkIcon, true, typeof(tk2dSprite), typeof(ActionIconChangerOnInput));
			c.PrefListToCheck = new[] { "MetTim", "HelpedTim", "LeftTim" };
			c.DialogsArray = new List<DialogPrefChooserScript> {
				new DialogPrefChooserScript { Dialogs = Pages("Tim", "First") },
				new DialogPrefChooserScript { Dialogs = Pages("Tim", "Thanks a lot", "Bye"), SetsPref = true, PrefToSet = "TimThanked", PrefValue = 1,
					EnableDetect = DialogScript.SoundDetectTypes.AtEnd, EnableObjts = new[] { door } },
				new DialogPrefChooserScript { Dialogs = Pages("Tim", "Last") } };
		});
		Add<DialogCameraMoverScr>(npc, m => {
			m.Dialogger = talk;
			m.UseType = DialogCameraMoverScr.Typers.MultiUse;
			m.Characters.Add(new DialogCameraNamesBldr { Name = "Tim", MovesTo = true, SwitchObjt = npc });
		});
		npc.SetActive(true);
		Run(3);
		Press(KeyCode.Return);
		Assert.True(talk.enabled);
		Assert.Equal(Explore_Movement.Player_States.Interacting, player.Over_State);
		Assert.Equal(1, PlayerPrefs.GetInt("TimThanked"));
		Run(6);
		Assert.True(Drawn("Tim"));
		Assert.Contains(GUI.DrawList, d => !string.IsNullOrEmpty(d.Text) && "Thanks a lot".StartsWith(d.Text) && d.Text != "Thanks a lot");
		Character_Follow cam = Camera.main.GetComponent<Character_Follow>();
		Assert.Equal(Character_Follow.CameraStates.FollowingOther, cam.CurrentStates);
		Assert.Same(npc, cam.OtherToFollow);
		Press(KeyCode.Return);
		Assert.True(Drawn("Thanks a lot"));
		Press(KeyCode.Return);
		Assert.Equal(1, talk.CurrentDialog);
		EngineLoop.RunSeconds(0.5f);
		Assert.True(Drawn("Bye"));
		Assert.False(door.activeSelf);
		Press(KeyCode.Return);
		Run(3);
		Assert.False(talk.enabled);
		Assert.Equal(Explore_Movement.Player_States.Exploring, player.Over_State);
		Assert.Equal(Character_Follow.CameraStates.FollowingPlayer, cam.CurrentStates);
		Assert.True(door.activeSelf);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(0, false)]
	public void TheLetterSpeedPrefTypesFasterWhenSetToOne (int speed, bool typedInTime) {
		PlayerPrefs.SetInt("DialogsLetterSpeed", speed);
		Rig.Player();
		GameObject box = Obj("Sign");
		DialogScript talk = Talker(box, "Sign", "abcdefghij");
		box.SetActive(true);
		Run(2);
		talk.enabled = true;
		EngineLoop.RunSeconds(0.7f);
		NoErrors();
		Assert.Equal(typedInTime, Drawn("abcdefghij"));
	}

	[Fact]
	public void AutoDialogTypesEachPageThenTurnsItAndClosesByItself () {
		Rig.Player();
		GameObject radio = Obj("Radio");
		Talker(radio, "Radio");
		AutoDialogScript auto = Add<AutoDialogScript>(radio, a => {
			Rig.Fill(a);
			a.Dialogs = Pages("Radio", "One", "Two");
			a.DialogWaitTime = 0.5f;
			a.enabled = false;
		});
		radio.SetActive(true);
		Run(2);
		auto.enabled = true;
		Assert.True(EngineLoop.RunUntil(() => Drawn("One"), 50));
		Assert.True(EngineLoop.RunUntil(() => Drawn("Two"), 50));
		Assert.True(EngineLoop.RunUntil(() => !auto.enabled, 50));
		NoErrors();
		Assert.False(radio.GetComponent<DialogBoxScript>().enabled);
	}
}
