using UnityEngine;
using Xunit;

public class J07_WorldPrefsTests : SceneTest {
	static GameObject Made (string name, System.Action<GameObject> wire) {
		GameObject go = Obj(name);
		wire(go);
		go.SetActive(true);
		return go;
	}

	[Fact]
	public void PrefsHideAndMoveTheSceneObjectsAndTheGhostZoneWritesTakenByGhost () {
		PlayerPrefs.SetInt("GateOpen", 0);
		PlayerPrefs.SetInt("A", 1);
		PlayerPrefs.SetInt("B", 0);
		PlayerPrefs.SetInt("RocksMoved", 1);
		Explore_Movement m = Rig.Player();
		GameObject gate = Made("Gate", g => Add<PrefEnabler>(g, e => { e.PrefToCheck = "GateOpen"; e.CheckForActive = true; }));
		GameObject both = Made("Both", g => Add<MultiPrefEnabler>(g, e => { e.PrefList = new[] { "A", "B" }; e.ChecksFor = 1; }));
		GameObject rock = Obj("Rock");
		Made("Mover", g => Add<MoveObjectOnPref>(g, e => {
			e.PrefToCheck = "RocksMoved";
			e.ObjectsToMove = new[] { rock };
			e.TargetVectors = new[] { new Vector3(4, 2, 0) };
		}));
		Made("Ghost Zone", g => { Box(g, 3, true); g.transform.position = new Vector3(5, 1, 0); g.AddComponent<SetTakenGhostTrigger>(); });
		Run(2);
		Assert.False(gate.activeSelf);
		Assert.False(both.activeSelf);
		Assert.Equal(new Vector3(4, 2, 0), rock.transform.position);
		Assert.Equal(0, PlayerPrefs.GetInt("TakenByGhost"));
		Press(KeyCode.RightArrow, 40);
		NoErrors();
		Assert.True(m.transform.position.x > 3.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("TakenByGhost"));
	}

	[Fact]
	public void ADeadEnemyWritesItsSpawnPrefAndIsGoneWhenTheSceneLoadsAgain () {
		PlayerPrefs.SetInt("Forest1Enemy1", 1);
		System.Func<GameObject> enemy = () => Made("Enemy", g => {
			Add<EnemyNoRespawn>(g, e => e.EnemySpawnPref = "Forest1Enemy1");
			Add<DeadEnemyScript>(g).enabled = false;
		});
		GameObject first = enemy();
		Run(3);
		Assert.True(first.activeSelf);
		first.GetComponent<DeadEnemyScript>().enabled = true;
		Run(3);
		Assert.Equal(0, PlayerPrefs.GetInt("Forest1Enemy1"));
		Assert.False(first.activeSelf);
		Application.LoadLevel("Forest Scene 1");
		Run(1);
		Assert.True(first == null);
		GameObject again = enemy();
		Run(2);
		Assert.True(again == null);
	}

	[Fact]
	public void AllPrefsMatchingKeepsTheObjectAndItsStartupDisablerHidesItsList () {
		PlayerPrefs.SetInt("A", 1);
		PlayerPrefs.SetInt("B", 1);
		GameObject rubble = Made("Rubble", g => { });
		GameObject both = Obj("Both");
		Add<ObjectsDisablerOnStartup>(both, d => { d.ObjectsToDisable.Add(rubble); d.enabled = false; });
		Add<MultiPrefEnabler>(both, e => { e.PrefList = new[] { "A", "B" }; e.ChecksFor = 1; });
		both.SetActive(true);
		Run(2);
		Assert.True(both.activeSelf);
		Assert.False(rubble.activeSelf);
	}
}
