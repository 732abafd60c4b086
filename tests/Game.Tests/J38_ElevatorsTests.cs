/*
 * Covers the elevators and lifts. Castle and volcano door elevators shrink their doors and fade to
 * a new scene, and a tree elevator is gated by two prefs. The volcano inside elevator moves
 * between stops with a counter-moving chain, a big tree elevator is started by a switch puzzle and
 * halted at a height, and a volcano top elevator moves with its chains. A boss platform comes down
 * and rises again. Helpers place interact zones on the player's spot and build a player carrying
 * the extra scripts a scene change saves. Each test opens the lift with Return, steers with the
 * arrows, waits for the states it passes through, and checks the scene loaded and the prefs
 * written.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Stops = VolcanoInsideElevManager.Stoppers;

public class J38_ElevatorsTests : SceneTest {
	// an interact zone around the player (x 0, y 1), clear of the floor
	static GameObject Zone (string name) {
		GameObject z = Obj(name, y: 1.5f);
		Box(z, trigger: true);
		return z;
	}

	// what the game saves on a scene change besides the Rig's player: the rest of the player's scripts and Mr Handy's manager
	static Explore_Movement SaveablePlayer () {
		Explore_Movement m = Rig.Player();
		// Added disabled, so they are present for saving without running.
		m.gameObject.AddComponent<PlayerExperienceTracker>().enabled = false;
		m.gameObject.AddComponent<PotionHandlerScript>().enabled = false;
		GameObject handy = Obj("Mr Handy");
		Add<MrHandyCharacterScript>(handy);
		GameObject man = Obj("Mr Handy Manager");
		// The manager is pointed at the Mr Handy object through its MrHandy field.
		Add<MrHandyManagerScript>(man, h => h.MrHandy = handy);
		man.SetActive(true);
		return m;
	}

	[Fact]
	public void TheCastleElevatorTakesThePlayerToTheThirdFloorThroughItsDoors () {
		Explore_Movement m = SaveablePlayer();
		PlayerHeatlhScript life = m.GetComponent<PlayerHeatlhScript>();
		// An unusual health value, so a saved TempCurrHealth of 17 can be traced to this player.
		life.CurrentHealth = 17;
		GameObject e = Zone("Castle Elevator");
		Rig.Hold(e, false, typeof(AudioSource), typeof(MenuBlackScreenScript));
		// The black screen starts off; opening the elevator turns it on, as checked after Return.
		e.GetComponent<MenuBlackScreenScript>().enabled = false;
		CastleElevatorManagerScript lift = Add<CastleElevatorManagerScript>(e, c => {
			Rig.Fill(c);
			// Doors at -0.5 and 0.6, whose midpoint of 0.05 is where the player is expected to be
			// placed.
			c.LeftDoor.transform.position = new Vector3(-0.5f, 1, 1);
			c.RightDoor.transform.position = new Vector3(0.6f, 1, 1);
			c.ReSizeSpeed = 0.1f;
			c.DoorsMinScale = 0.2f;
			c.ShinkerOffset = 0.5f;
			c.FadeFraction = 10;
		});
		e.SetActive(true);
		Run(6);
		// Return opens the floor menu. Up then selects the third floor, and a second Return starts
		// the change.
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(CastleElevatorManagerScript.ElevatorStates.Selecting, lift.CurrElevatorState);
		Assert.Equal(Explore_Movement.Player_States.Other, m.Over_State);
		Assert.True(e.GetComponent<MenuBlackScreenScript>().enabled);
		Press(KeyCode.UpArrow);
		Assert.Equal(CastleElevatorManagerScript.ElevatorSelections.ThirdFloor, lift.CurrFloorSelection);
		Press(KeyCode.Return);
		Assert.Equal(CastleElevatorManagerScript.ElevatorStates.Changing, lift.CurrElevatorState);
		Assert.True(EngineLoop.RunUntil(() => lift.CurrChangingState == CastleElevatorManagerScript.ChangingStates.Normalizing, 100));
		Assert.Equal(0.05f, m.transform.position.x, 3);	// between the doors
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 100));
		NoErrors();
		Assert.Equal("Castle Elevator", PlayerPrefs.GetString("PastScene"));
		Assert.Equal(17, PlayerPrefs.GetInt("TempCurrHealth"));
		// Choosing the third floor loads the scene "Piso 3".
		Assert.Equal(new[] { "Piso 3" }, Application.LoadedLevels);
	}

	[Theory]
	[InlineData(0, 1, true)]
	[InlineData(1, 1, false)]
	[InlineData(0, 0, false)]
	public void TheTreeElevatorRisesToTheTopOnlyAfterTheMothQueenAndBeforeTheFlood (int flooded, int mothBeaten, bool works) {
		// Three cases. Only an unflooded tree with the Moth Queen beaten works; otherwise the
		// elevator is out of order.
		PlayerPrefs.SetInt("FloodedForestTree", flooded);
		PlayerPrefs.SetInt("DefeatedMothQueen", mothBeaten);
		// Loading "Forest Scene 4" and running one frame makes it the current scene, which the
		// working case saves as PastScene.
		Application.LoadLevel("Forest Scene 4");
		EngineLoop.RunFrame();
		Explore_Movement m = Rig.Player();
		m.gameObject.AddComponent<GuiCharacterElements2>().enabled = false;
		m.gameObject.AddComponent<GuiCharacterElements3>().enabled = false;
		GameObject e = Zone("Tree Elevator");
		TreeElevatorUseScript lift = Add<TreeElevatorUseScript>(e, c => Rig.Fill(c));
		e.SetActive(true);
		Run(6);
		Press(KeyCode.Return);
		NoErrors();
		// In every case, Return pauses the player.
		Assert.Equal(Explore_Movement.Player_States.Paused, m.Over_State);
		if (!works) {
			Assert.Equal(TreeElevatorUseScript.ElevatorStates.OutOfOrder, lift.CurrElevState);
			Run(1);
			// The notice is drawn on the frame after the state changes.
			Assert.Contains(GUI.DrawList, d => d.Text == "Not Working.");
			return;
		}
		Assert.Equal(TreeElevatorUseScript.ElevatorStates.Selecting, lift.CurrElevState);
		// Up and Return choose the top, and "Forest Scene 9" should be loaded within 60 frames.
		Press(KeyCode.UpArrow);
		Press(KeyCode.Return);
		Assert.Equal(TreeElevatorUseScript.ElevatorStates.Moving, lift.CurrElevState);
		Assert.True(EngineLoop.RunUntil(() => Application.loadedLevelName == "Forest Scene 9", 60));
		NoErrors();
		Assert.Equal("Forest Scene 4", PlayerPrefs.GetString("PastScene"));
	}

	[Fact]
	public void TheVolcanoElevatorStartsAtTheDoorThePlayerCameFromAndItsDownSwitchTakesItToTheNextStop () {
		// PastScene names door 2, so the elevator starts at the second stop.
		PlayerPrefs.SetString("PastScene", "Island Volcano Inside 1 Door 2");
		Rig.Player();
		GameObject elev = Obj("Volcano Elevator");
		Add<tk2dSprite>(elev);
		Add<AudioSource>(elev);
		elev.SetActive(true);
		GameObject down = Zone("Down Switch");
		GameObject man = Obj("Volcano Elevator Manager", x: 50);	// its balcony colliders away from the player
		VolcanoInsideElevManager v = Add<VolcanoInsideElevManager>(man, c => {
			Rig.Fill(c);
			c.ElevatorObj = elev;
			// The up switch is placed far above, at y 20, so only the down switch is within reach.
			c.UpSwitch = Obj("Up Switch", y: 20);
			c.DownSwitch = down;
			c.Vals[0].ParamValue = 4;		// speed
			// The test expects the second stop at y 6 and the third at 4, two of these heights.
			for (int i = 1; i <= 6; i++)
				c.Vals[i].ParamValue = 12 - 2 * i;	// heights of the stops, 10 down to 0
			c.Vals[7].ParamValue = 0.2f;	// wait before moving
		});
		man.SetActive(true);
		// The switch is added once the manager is active, pointed at it as a down switch.
		Add<VolcanoElevSwitch>(down, s => { Rig.Fill(s); s.Manager = v; s.SwitchType = VolcanoElevSwitch.Typest.DownSwitch; });
		down.SetActive(true);
		GameObject chain = Obj("Chain", y: 5);
		Add<VolcanoElevChainScr>(chain, c => c.Manager = v);
		chain.SetActive(true);
		Run(6);
		Assert.Equal(Stops.SecondStop, v.CurrStop);
		Assert.Equal(6, elev.transform.position.y);
		Assert.Equal("Volcano Elevator 2", elev.GetComponent<tk2dSprite>().CurrentSprite.name);
		// Return on the down switch targets the next stop down and waits before descending.
		// Meanwhile the sprite changes from "Volcano Elevator 2" to "Volcano Elevator 1".
		Press(KeyCode.Return);
		Assert.Equal(VolcanoInsideElevManager.MovingStaters.Waiting, v.MoveState);
		Assert.Equal(Stops.ThirdStop, v.TargetStop);
		Assert.Equal("Volcano Elevator 1", elev.GetComponent<tk2dSprite>().CurrentSprite.name);
		Assert.True(EngineLoop.RunUntil(() => v.MoveState == VolcanoInsideElevManager.MovingStaters.Descending, 20));
		// While the elevator descends, the down switch object is hidden.
		Assert.False(down.activeSelf);
		Assert.True(EngineLoop.RunUntil(() => v.MoveState == VolcanoInsideElevManager.MovingStaters.Idling, 100));
		NoErrors();
		Assert.Equal(Stops.ThirdStop, v.CurrStop);
		// The elevator drops 2, from 6 to 4, so the chain starting at 5 is expected to rise 2, to
		// about 7.
		Assert.InRange(elev.transform.position.y, 3.9f, 4);
		Assert.InRange(chain.transform.position.y, 6.9f, 7.1f);	// the counterweight chain goes the other way
	}

	[Fact]
	public void TheBigTreeElevatorStartsOnlyAfterTheSwitchPuzzleAndStopsAtTheTop () {
		Explore_Movement m = Rig.Player();
		GameObject elev = Obj("Big Elevator", x: 8, y: 0.1f);
		Box(elev).size = new Vector3(2, 0.2f, 1);
		// Gravity off and only Y left free, so the body can only move straight up.
		Add<Rigidbody>(elev, r => { r.useGravity = false; r.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ; });
		Add<AudioSource>(elev);
		// The riding PlatformScript stays off until the starter turns it on.
		Add<PlatformScript>(elev).enabled = false;
		// MaxY of 50 lies above the stopper's TopY of 6, so it is the stopper that ends the ride.
		MovingPlatformScript mover = Add<MovingPlatformScript>(elev, p => { p.MoveUp = true; p.MinY = 0; p.MaxY = 50; p.Speed = 3; });
		elev.SetActive(true);
		GameObject puzzle = Obj("Tree Switches");
		TreeSwitchesEventManagerScr switches = Add<TreeSwitchesEventManagerScr>(puzzle);
		GameObject starter = Obj("Big Elevator Starter", x: 3, y: 1.5f);
		Box(starter, trigger: true);
		TreeBigElevatorStarterScr start = Add<TreeBigElevatorStarterScr>(starter, s => { Rig.Fill(s); s.SwitcherScr = switches; s.BigElev = elev; });
		starter.SetActive(true);
		GameObject stopper = Obj("Big Elevator Stopper");
		Add<TreeBigElevatorStopperScr>(stopper, s => { s.BigElevatorObjt = elev; s.TopY = 6; });
		stopper.SetActive(true);
		Run(6);
		// Before the puzzle is Done, Return at the starter does nothing and no action icon shows.
		m.transform.position = new Vector3(3, 1, 0);	// steps in before the puzzle is done
		Run(3);
		Press(KeyCode.Return);
		Assert.Equal(TreeBigElevatorStarterScr.Staters.Inactive, start.CurrState);
		Assert.False(mover.Active || start.ActionIcon.activeSelf);
		// The player leaves and comes back after the puzzle is marked Done; the icon then shows
		// and Return works.
		m.transform.position = new Vector3(-3, 1, 0);
		switches.CurrState = TreeSwitchesEventManagerScr.Staters.Done;
		Run(3);
		m.transform.position = new Vector3(3, 1, 0);
		Run(3);
		Assert.True(start.ActionIcon.activeSelf);
		Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(TreeBigElevatorStarterScr.Staters.Done, start.CurrState);
		Assert.True(mover.Active && elev.GetComponent<PlatformScript>().enabled);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		// The camera's OtherToFollow is set to the player during the ride.
		Assert.Same(m.gameObject, Camera.main.GetComponent<Character_Follow>().OtherToFollow);
		// The stopper deactivates itself at the top. The elevator then sits between 6 and 6.1,
		// stopped with zero velocity.
		Assert.True(EngineLoop.RunUntil(() => !stopper.activeSelf, 200));
		Run(20);
		Assert.InRange(elev.transform.position.y, 6, 6.1f);
		Assert.False(mover.Active);
		Assert.Equal(Vector3.zero, elev.rigidbody.velocity);
	}

	[Fact]
	public void TheVolcanoTopElevatorBringsTheReturningPlayerUpWithItsChainsAndTakesHimDownOnTheInteractKey () {
		// PastScene is the scene this elevator leads to, and the test expects it to start by
		// bringing the player up.
		PlayerPrefs.SetString("PastScene", "Volcano Inside");
		Explore_Movement m = SaveablePlayer();
		GameObject elev = Obj("Top Elevator");
		elev.SetActive(true);
		GameObject man = Zone("Volcano Top Elevator");
		VolcanoTopElevManager v = Add<VolcanoTopElevManager>(man, c => {
			Rig.Fill(c);
			c.ElevatorObj = elev;
			c.SceneToLoad = "Volcano Inside";
			// With these values the test expects the elevator to stop at y 3 and the chains to
			// settle near 5 and -5.
			c.Values[0].ParamValue = 3; c.Values[1].ParamValue = -2; c.Values[2].ParamValue = 5;
		});
		man.SetActive(true);
		// One chain per direction, GoDown first and GoUp second; the test expects the GoDown chain
		// to end high while the elevator rises.
		VolcanoElevChainScrTop[] chains = new VolcanoElevChainScrTop.Directions[] { VolcanoElevChainScrTop.Directions.GoDown, VolcanoElevChainScrTop.Directions.GoUp }
			.Select(d => Add<VolcanoElevChainScrTop>(Obj("Chain " + d), c => { c.Manager = v; c.Direction = d; })).ToArray();
		foreach (VolcanoElevChainScrTop c in chains)
			c.gameObject.SetActive(true);
		Run(2);
		Assert.Equal(VolcanoTopElevManager.Staters.Ascending, v.CurrState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => v.CurrState == VolcanoTopElevManager.Staters.Idling, 100));
		NoErrors();
		Assert.Equal(3, elev.transform.position.y);
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
		Assert.InRange(chains[0].transform.position.y, 4.8f, 5.2f);	// up as far as the elevator went
		Assert.InRange(chains[1].transform.position.y, -5.2f, -4.8f);
		Run(60);
		Assert.InRange(chains[0].transform.position.y, 4.8f, 5.2f);	// still while it idles
		Press(KeyCode.Return);
		Assert.Equal(VolcanoTopElevManager.Staters.Descending, v.CurrState);
		float[] y = new float[2];
		// Reads the chain heights each frame until a scene loads. Unity's bool check on chains[0]
		// skips the read once that object is destroyed, keeping the last heights seen.
		Assert.True(EngineLoop.RunUntil(() => {
			if (chains[0])
				y = chains.Select(c => c.transform.position.y).ToArray();
			return Application.LoadedLevels.Count > 0;
		}, 100));
		NoErrors();
		Assert.Equal(new[] { "Volcano Inside" }, Application.LoadedLevels);
		Assert.All(y, c => Assert.InRange(c, -0.2f, 0.2f));	// back down with it
	}

	[Fact]
	public void TheVolcanoDoorsElevatorShrinksItsDoorsPutsThePlayerBetweenThemAndFadesToItsScene () {
		Explore_Movement m = SaveablePlayer();
		GameObject e = Zone("Volcano Doors Elevator");
		Rig.Hold(e, false, typeof(AudioSource), typeof(MenuBlackScreenScript), typeof(CastleElevatorManagerScript));
		e.GetComponent<CastleElevatorManagerScript>().enabled = false;	// lends its sounds
		VolcanoElevatorManagerScr lift = Add<VolcanoElevatorManagerScr>(e, c => {
			Rig.Fill(c);
			c.SceneToLoad = "Volcano Top";
			// Doors at -0.5 and 0.7, whose midpoint of 0.1 is where the player is expected to be
			// placed.
			c.LeftDoor.transform.position = new Vector3(-0.5f, 1, 1);
			c.RightDoor.transform.position = new Vector3(0.7f, 1, 1);
			c.ReSizeSpeed = 0.1f; c.DoorsMinScale = 0.2f; c.ShinkerOffset = 0.5f; c.FadeFraction = 10;
		});
		e.SetActive(true);
		Run(6);
		Assert.Equal(VolcanoElevatorManagerScr.ElevatorStates.Idling, lift.CurrElevatorState);
		Press(KeyCode.Return);
		Assert.Equal(VolcanoElevatorManagerScr.ElevatorStates.Changing, lift.CurrElevatorState);
		Assert.Equal(Explore_Movement.Player_States.Other, m.Over_State);
		// Once the left door shrinks to scale 0.2, its x is expected at -1, its start of -0.5 less
		// the ShinkerOffset of 0.5.
		Assert.True(EngineLoop.RunUntil(() => lift.LeftDoor.transform.localScale.x <= 0.2f, 20));
		Assert.Equal(-1, lift.LeftDoor.transform.position.x, 2);
		Assert.True(EngineLoop.RunUntil(() => lift.CurrChangingState == VolcanoElevatorManagerScr.ChangingStates.Normalizing, 100));
		Assert.Equal(0.1f, m.transform.position.x, 3);
		Assert.True(EngineLoop.RunUntil(() => Application.LoadedLevels.Count > 0, 100));
		NoErrors();
		// After the fade the left door is back at its start of -0.5.
		Assert.Equal(-0.5f, lift.LeftDoor.transform.position.x, 2);
		Assert.Equal(new[] { "Volcano Top" }, Application.LoadedLevels);
	}

	[Theory]
	[InlineData(0)]
	[InlineData(1)]
	public void TheBossPlatformComesDownThenRisesOnTheInteractKeyOrFirstLetsTheBossTalk (int firstTalk) {
		// Two cases. With the pref at 1 the boss talks first and the platform stays down. With 0,
		// Return sends the platform back up.
		PlayerPrefs.SetInt("BossPlatTalk", firstTalk);
		Explore_Movement m = Rig.Player(x: -6);
		GameObject plat = Obj("Boss Platform", y: 8);
		Add<Rigidbody>(plat).useGravity = false;
		plat.SetActive(true);
		GameObject dust = Obj("Dust");
		tk2dSpriteAnimator duster = Add<tk2dSpriteAnimator>(dust);
		dust.SetActive(true);
		GameObject man = Zone("Boss Platform Manager");
		Rig.Hold(man, false, typeof(AudioSource), typeof(DialogIconScript), typeof(DialogBoxScript), typeof(DialogScript));
		man.GetComponent<DialogScript>().enabled = false;
		BossPlatformManagerScript b = Add<BossPlatformManagerScript>(man, c => {
			Rig.Fill(c);
			// Comes down at 5 toward y 2 and goes up at 3; the velocity checks read these same
			// speeds.
			c.Platform = plat; c.PlatformBody = plat.rigidbody; c.Dusters = new[] { duster };
			c.LowPos = new Vector3(0, 2, 0); c.DownSpeed = 5; c.UpSpeed = 3;
			c.FirstTalkPref = "BossPlatTalk"; c.ToState = BossPlatformManagerScript.BossPlatformStates.Ascending;
		});
		man.SetActive(true);
		Run(3);
		// Three frames in, the platform is already coming down at DownSpeed.
		Assert.Equal(-5, plat.rigidbody.velocity.y);
		m.transform.position = new Vector3(0, 1, 0);	// rides it down into its zone
		// Entering the zone pauses the player only when a first talk is pending.
		Assert.Equal(firstTalk == 1 ? Explore_Movement.Player_States.Paused : Explore_Movement.Player_States.Exploring, m.Over_State);
		Assert.True(EngineLoop.RunUntil(() => b.CurrBossPlatformState == BossPlatformManagerScript.BossPlatformStates.StandingBy, 100));
		NoErrors();
		Assert.InRange(plat.transform.position.y, 1.8f, 2);
		Assert.Equal(Vector3.zero, plat.rigidbody.velocity);
		Assert.Equal(firstTalk == 1, man.GetComponent<DialogScript>().enabled);
		// In both cases the pref is cleared to 0 once the platform stands by.
		Assert.Equal(0, PlayerPrefs.GetInt("BossPlatTalk"));
		if (firstTalk == 1) {
			Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
			return;
		}
		Run(3);
		// When no talk ran, the action icon shows, and Return starts the ascent at UpSpeed.
		Assert.True(b.ActionSprite.activeSelf);
		Press(KeyCode.Return);
		Run(2);
		NoErrors();
		Assert.Equal(BossPlatformManagerScript.BossPlatformStates.Ascending, b.CurrBossPlatformState);
		Assert.Equal(Explore_Movement.Player_States.Interacting, m.Over_State);
		Assert.Equal(3, plat.rigidbody.velocity.y);
	}
}
