/*
 * Two scene tests for the arena scripts, plus scene-building helpers that the Von Greg tests also
 * call. In the first test the player walks into an arena trigger. After its dialog, each round's
 * object is switched on, and its enemy is destroyed by hand to end the round. The test then checks
 * the round counter, the dialog after each round, the saved pref and the final camera mover. In
 * the second test a cage starts talking without input, counts, announces and raises its gate. Both
 * tests move the scene frame by frame through `Run` and `EngineLoop.RunUntil`, and each `RunUntil`
 * has a frame limit.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using Arena = ArenaFirstScript.ArenaStates;

public class J21_ArenaTests : SceneTest {
	// A talking object as the scenes have it: DialogScript with its icon and box, off until a script turns it on;
	// every chooser of the list gets one line to say. (Used by the boss fight tests too.)
	internal static DialogScript Talker (GameObject go, List<DialogPrefChooserScript> says) {
		// Each chooser in the list gets exactly one three-line entry. With an empty list, as `Foe`
		// passes, no dialog lines are added and only the talker component is built.
		DialogScript talk = Rig.Talker(go);
		foreach (DialogPrefChooserScript say in says)
			say.Dialogs.Add(new DialogBuilder { Name = "Someone", Line1 = "Hey", Line2 = "", Line3 = "", Sounds = new AudioClip[0] });
		return talk;
	}

	// a field enemy as the scenes hold one (tag "Enemy"): box, rigidbody, sprite, its DialogScript (off) and its life. (Used by J20 too.)
	internal static EnemyHealthPointsScript Foe (GameObject foe) {
		Box(foe);
		foe.AddComponent<Rigidbody>().useGravity = false;
		foe.AddComponent<tk2dSprite>();
		foe.AddComponent<tk2dSpriteAnimator>();
		foe.AddComponent<AudioSource>();
		Talker(foe, new List<DialogPrefChooserScript>());
		// The health script is filled with defaults first; its `Player` reference is then cleared.
		EnemyHealthPointsScript life = Rig.Fill(Add<EnemyHealthPointsScript>(foe));
		life.Player = null;
		return life;
	}

	// Return through a dialog until it closes
	internal static void ReadOut (DialogScript talk) {
		Assert.True(talk.enabled, "no dialog is open");
		// Presses Return at most ten times and stops as soon as the dialog disables itself. A
		// dialog that is still open after ten presses fails the `Assert.False` below instead of
		// looping forever.
		for (int i = 0; i < 10 && talk.enabled; i++)
			Press(KeyCode.Return, 3);
		Assert.False(talk.enabled);
		NoErrors();
	}

	[Fact]
	public void PlatformLowersEachRoundsFoesAndTheLastRoundWritesThePrefs () {
		Explore_Movement m = Rig.Player();
		GameObject plat = Obj("Platform", x: 3, y: 5);
		GameObject arenaGo = Obj("Arena", x: 3, y: 1);
		Box(arenaGo, 2, trigger: true);
		ArenaFirstScript arena = Add<ArenaFirstScript>(arenaGo, a => Rig.Fill(a));
		DialogScript talk = Talker(arenaGo, arena.Dialogs);
		arena.Platform = plat;
		arena.Values[0].ParamValue = 5;
		arena.Values[1].ParamValue = 1;
		arena.Values[2].ParamValue = 20;
		arena.Prefers.Add(new PrefsBuilderScript("ArenaBeaten", 1));
		arena.Enemies = new GameObject[2];
		// The round objects are never switched on here. The loop below checks that the arena turns
		// each one on when its fight starts and off once its enemy is gone.
		for (int i = 0; i < 2; i++) {
			arena.Enemies[i] = Obj("Round " + i, x: 3, y: 1);
			Add<ArenaRoundScript>(arena.Enemies[i], r => { r.ArenaScr = arena; r.ExtraFoes = new GameObject[0]; });
			GameObject foe = Obj("Foe", "Enemy");
			foe.transform.parent = arena.Enemies[i].transform;
			Foe(foe);
			// The enemy is activated under a round object that is still inactive, so it stays
			// inactive in the hierarchy until the arena shows that round.
			foe.SetActive(true);
		}
		plat.SetActive(true);
		arenaGo.SetActive(true);
		// The arena's trigger is at x = 3. The player walks right until the arena leaves
		// `Waiting`, for at most 100 frames.
		Run(3);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => arena.CurrState != Arena.Waiting, 100));
		Input.SetKey(KeyCode.RightArrow, false);
		NoErrors();
		ReadOut(talk);
		// For two rounds, `RoundCounter` is expected to read 1 and then 2 two frames after each
		// enemy is destroyed.
		for (int round = 0; round < 2; round++) {
			Assert.True(EngineLoop.RunUntil(() => arena.CurrState == Arena.Fighting, 300));
			NoErrors();
			Assert.True(arena.Enemies[round].activeSelf);
			// This `Assert.Equal` overload rounds both values to 0 decimals, so any height that
			// rounds to 5 passes.
			Assert.Equal(5, plat.transform.position.y, 0);
			Assert.Equal(5, arena.Enemies[round].transform.position.y, 0);
			Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
			EnemyHealthPointsScript foe = arena.Enemies[round].GetComponentInChildren<EnemyHealthPointsScript>();
			Assert.True(foe.enabled);
			Object.Destroy(foe.gameObject); // the round's foe is beaten (the fight itself is J16's)
			Run(2);
			Assert.Equal(round + 1, arena.RoundCounter);
			Assert.False(arena.Enemies[round].activeSelf);
			// A dialog follows every round, including the last one, before the arena reaches
			// `Done`.
			Run(1);
			ReadOut(talk);
		}
		Assert.Equal(Arena.Done, arena.CurrState);
		// Only the last round's dialog leads to the entry in `Prefers` being written to
		// PlayerPrefs.
		Assert.Equal(1, PlayerPrefs.GetInt("ArenaBeaten"));
		Assert.True(arena.FinalDialogCameraMover.activeSelf);
	}

	[Fact]
	public void CageCountsDownAnnouncesAndRaisesTheGate () {
		Explore_Movement m = Rig.Player();
		GameObject cageGo = Obj("Cage", x: 0, y: 1);
		Box(cageGo, 2, trigger: true);
		ArenaCageManager cage = Add<ArenaCageManager>(cageGo, c => Rig.Fill(c));
		DialogScript talk = Talker(cageGo, cage.Dialogs);
		// `OtherToCheck` is switched off before the cage activates. The test then expects the cage
		// to start talking within three frames, with no key pressed.
		cage.OtherToCheck.SetActive(false);
		cage.Values[1].ParamValue = 0.5f;
		cage.Values[2].ParamValue = 4;
		cage.Values[3].ParamValue = 5;
		cageGo.SetActive(true);
		Run(3);
		Assert.True(cage.Started && talk.enabled);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		ReadOut(talk);
		Assert.Equal(ArenaCageManager.ScriptStates.Counting, cage.CurrState);
		// While the cage is counting, no dialog is open for ten frames. The announcement dialog
		// must then open within 30 more frames.
		Run(10);
		Assert.False(talk.enabled);
		Assert.True(EngineLoop.RunUntil(() => talk.enabled, 30));
		Assert.Equal(ArenaCageManager.ScriptStates.Announcing, cage.CurrState);
		ReadOut(talk);
		// The gate is first seen above y = 4. Ten frames later it must be `Done`, with a height
		// that rounds to 4 at 0 decimals.
		Assert.True(EngineLoop.RunUntil(() => cage.Gate.transform.position.y > 4, 100));
		Run(10);
		Assert.Equal(ArenaCageManager.ScriptStates.Done, cage.CurrState);
		Assert.Equal(4, cage.Gate.transform.position.y, 0);
	}
}
