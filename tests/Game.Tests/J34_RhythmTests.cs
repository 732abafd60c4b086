/*
 * Tests the ice rink rhythm game run by ButtonsSequenceManager and the key prompts it spawns.
 * IceRink wires four key anchors, four prompt prefabs, a hit-text prefab, two music boxes, a sign,
 * a jury card, three scorers and a song clip into the manager. The tests hold the key of each
 * prompt that is Going and within 0.1 of y 4, then read AccumulatedBeats, SongBeats and the
 * scorers. Other tests cover a border that turns the skater and subtracts beats, and a three-song
 * competition that writes prefs and may award item 38. The last covers scenery and a sky that
 * follow the skater.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Seq = ButtonsSequenceManager.States;

public class J34_RhythmTests : SceneTest {
	static readonly KeyCode[] PromptKeys = { KeyCode.A, KeyCode.S, KeyCode.W, KeyCode.D };

	/// <summary>
	/// Creates an object at x, y, adds one T and activates it, so T is awake before the caller adds
	/// anything else to the same object.
	/// </summary>
	static T Thing<T> (string name, float x = 0, float y = 0) where T : Component {
		GameObject go = Obj(name, x: x, y: y);
		T c = Add<T>(go);
		go.SetActive(true);
		return c;
	}

	/// <summary>
	/// Builds an object, lets wire add its components, activates it and registers it through
	/// EngineLoop.MakeAsset, returning the asset's transform for the manager to instantiate.
	/// </summary>
	static Component Prefab (string name, System.Action<GameObject> wire) {
		GameObject go = Obj(name);
		wire(go);
		go.SetActive(true);
		return EngineLoop.MakeAsset(go).transform;
	}

	// the skating rink: "Ice Manager" 3 above the four key anchors, the prompts it spawns on each beat, the song
	static ButtonsSequenceManager IceRink (bool on = true, float song = 8) {
		// Anchors sit at x -3, -1, 1 and 3 on y 4, the line the tests treat as the hit point.
		for (int i = 0; i < 4; i++)
			Thing<AnimDelegatorScript>("Anchor " + (i + 1), -3 + 2 * i, 4).gameObject.AddComponent<tk2dSpriteAnimator>();
		// Prompt i is bound to key index i, so through PromptKeys prompt 0 is A, 1 is S, 2 is W
		// and 3 is D.
		Component[] prompts = Enumerable.Range(0, 4).Select(i => Prefab("Prompt " + i, p => {
			Add<tk2dSprite>(p);
			Add<tk2dSpriteAnimator>(p);
			Add<ButtomPrompScript>(p, b => {
				b.AllocatedKey = (ButtomPrompScript.SensitiveKeys)i;
				b.TargetSize = 1;
				// The windows narrow from HitOffset 1.5 down to PerfectOffset 0.1; the tests press
				// within 0.1 of y 4 and expect 3 beats for each press.
				b.HitOffset = 1.5f; b.BawOffset = 1; b.NormalOffset = 0.6f; b.GoodOffset = 0.3f; b.PerfectOffset = 0.1f;
				b.ButtonSpritte = b.FailedAnims = b.PressAnims = b.DelegateAnims = new[] { "Key", "Button" };
				b.HittedAnims = new[] { "Hit" };
			});
		})).ToArray();
		GameObject ice = Obj("Ice Manager", y: 7);
		ButtonsSequenceManager seq = Add<ButtonsSequenceManager>(ice, s => {
			s.Promps = prompts;
			s.Textert = Prefab("Hit Text", t => { Add<TextMesh>(t); Add<tk2dSprite>(t); });
			s.MusicBoxes = new[] { "Beat Box", "Song Box" }.Select(n => { SpectrumDetektor d = Thing<SpectrumDetektor>(n); d.gameObject.AddComponent<AudioSource>(); return d.gameObject; }).ToArray();
			s.Spritters = new[] { Thing<tk2dSprite>("Rink Sign") };
			s.Cards = new[] { Thing<tk2dSprite>("Jury Card") };
			s.Beater = Thing<tk2dSprite>("Beater").gameObject.AddComponent<tk2dSpriteAnimator>();
			s.Scorers = Enumerable.Range(0, 3).Select(i => { TextMesh t = Thing<TextMesh>("Score " + i); return new ScoresBuilder { TextObject = t.gameObject, Texters = t }; }).ToList();
			s.PlayerAnims = Enumerable.Range(0, 8).Select(i => "Skate " + i).ToArray();
			// The clip lasts 8 seconds by default and 2 when the competition calls IceRink.
			s.Track = new AudioClip { name = "Skating Song", length = song };
			s.StartTimeWaiter = 0.1f; s.PreNoteTime = 1; s.SpawnOffX = 1; s.RequiredHits = 50;
			s.SkatingSpeed = 1; s.JumpSpeed = 0.01f; s.MuteLerpSpeed = 0.2f;
		});
		// With on false, the manager stays disabled until the competition booth switches it on.
		Rig.Fill(seq).enabled = on;
		ice.SetActive(true);
		return seq;
	}

	[Fact]
	public void HittingThePromptsOnTheBeatScoresPerfectsAndTheJuryGradesTheRun () {
		Explore_Movement m = Rig.Player();
		ButtonsSequenceManager seq = IceRink();
		Assert.True(EngineLoop.RunUntil(() => seq.CurrState == Seq.Playing, 300));
		NoErrors();
		Assert.Equal(Explore_Movement.Player_States.LooseLess, m.Over_State);
		int hits = 0;
		// Each frame only the A and S prompts (key index below 2) at the line have their keys held
		// and every other key is released; Time.time below 20 bounds the loop.
		while (seq.CurrState == Seq.Playing && Time.time < 20) {
			HashSet<KeyCode> now = new HashSet<KeyCode>();
			foreach (ButtomPrompScript p in Object.FindObjectsOfType<ButtomPrompScript>())
				if (p.CurrState == ButtomPrompScript.ButtomPrompStates.Going && (int)p.AllocatedKey < 2 && Mathf.Abs(p.transform.position.y - 4) <= 0.1f)
					now.Add(PromptKeys[(int)p.AllocatedKey]);
			foreach (KeyCode k in PromptKeys)
				Input.SetKey(k, now.Contains(k));
			// hits grows by one for each key held this frame, and each of those must add 3 beats.
			hits += now.Count;
			Run(1);
		}
		Assert.Equal(3 * hits, seq.AccumulatedBeats);	// 3 a perfect
		Assert.True(EngineLoop.RunUntil(() => seq.CurrState == Seq.Done, 600));
		NoErrors();
		float grade = seq.AccumulatedBeats * 10f / seq.SongBeats;	// 2 a beat; only the A and S prompts were hit
		// Each scorer must lie within 10% plus 0.2 of the grade, so a grade of 6 allows 5.2 to
		// 6.8, and its text must show that value.
		Assert.InRange(grade, 4, 9);
		foreach (ScoresBuilder s in seq.Scorers) {
			Assert.InRange(s.ValueHolder, grade * 0.9f - 0.2f, grade * 1.1f + 0.2f);
			Assert.Equal(s.ValueHolder.ToString(), s.Texters.text);
		}
	}

	[Fact]
	public void ASecondSongIsGradedOnItsOwnBeatsOnly () {
		Rig.Player();
		ButtonsSequenceManager seq = IceRink();
		Assert.True(EngineLoop.RunUntil(() => seq.CurrState == Seq.Playing, 300));
		while (seq.CurrState == Seq.Playing && Time.time < 20) {
			// Here all four keys are held for any prompt at the line, not only A and S.
			foreach (KeyCode k in PromptKeys)
				Input.SetKey(k, Object.FindObjectsOfType<ButtomPrompScript>().Any(p => p.CurrState == ButtomPrompScript.ButtomPrompStates.Going
					&& PromptKeys[(int)p.AllocatedKey] == k && Mathf.Abs(p.transform.position.y - 4) <= 0.1f));
			Run(1);
		}
		Assert.True(EngineLoop.RunUntil(() => seq.CurrState == Seq.Done, 600));
		Assert.True(seq.Scorers[0].ValueHolder > 2);
		seq.enabled = false;	// the booth ends the song and readies the next
		seq.enabled = true;
		Assert.True(EngineLoop.RunUntil(() => seq.CurrState == Seq.Done, 1500));	// no prompt hit
		NoErrors();
		// The second song had no hits and every scorer reads exactly 1, so the first song's beats
		// are not carried into it.
		foreach (ScoresBuilder s in seq.Scorers)
			Assert.Equal(1, s.ValueHolder);
	}

	[Fact]
	public void AWallBumpTurnsTheSkaterAroundAndCostsBeats () {
		Explore_Movement m = Rig.Player();
		GameObject holder = Obj("Ice Manager");
		// Going right with 10 beats; the border's AccumulatedReductor of 3 should turn the skater
		// left and leave 10 - 3 = 7.
		ButtonsSequenceManager seq = Add<ButtonsSequenceManager>(holder, s => { s.Going = ButtonsSequenceManager.Directions.GoingRight; s.AccumulatedBeats = 10; });
		GameObject wall = Obj("Ice Border", x: 2, y: 1);
		Box(wall).size = new Vector3(1, 4, 1);
		Add<IceSkateBorderScript>(wall, b => { b.IceManager = seq; b.AccumulatedReductor = 3; });
		wall.SetActive(true);
		// Forty frames of RightArrow carry the player into the border at x 2, after which the
		// player sprite is flipped.
		Press(KeyCode.RightArrow, 40);
		NoErrors();
		Assert.Equal(ButtonsSequenceManager.Directions.GoingLeft, seq.Going);
		Assert.Equal(7, seq.AccumulatedBeats);
		Assert.True(m.GetComponent<tk2dSprite>().FlipX);
	}

	[Theory]
	[InlineData(0.5f, true)]
	[InlineData(11, false)]
	public void ThreeSkatedSongsWriteTheCompPrefsAndBeatingTheJuryTargetWinsItem38 (float target, bool won) {
		Explore_Movement m = Rig.Player();
		Rig.Hold(Rig.Fill(m.gameObject.AddComponent<PotionHandlerScript>()).OverheadSprite, false, typeof(tk2dSprite));
		// Starts the rink disabled with 2-second songs, for the booth to switch on.
		ButtonsSequenceManager seq = IceRink(false, 2);
		GameObject talk = Rig.Hold(new GameObject("Comp Dialog"), false, typeof(DialogIconScript), typeof(DialogBoxScript), typeof(DialogScript));
		DialogScript dlg = talk.GetComponent<DialogScript>();
		dlg.enabled = false;
		talk.SetActive(true);
		GameObject booth = Obj("Ice Comp Booth", y: 1);
		Box(booth, 8, trigger: true);
		StoryIceCompManager comp = Add<StoryIceCompManager>(booth, c => {
			c.IceManager = seq;
			c.Dialogger = dlg;
			// The bouncer's collider is placed far off, at x 20.
			c.BouncerColl = Box(Thing<Transform>("Bouncer", x: 20).gameObject);
			// Six judge dialogs read "Talk 0" to "Talk 5"; after the last song the judge opens
			// with "Talk 4" on a win and "Talk 5" on a loss.
			c.Dialogs = Enumerable.Range(0, 6).Select(i => new DialogPrefChooserScript { Dialogs = { new DialogBuilder { Name = "Judge", Line1 = "Talk " + i, Line2 = "", Line3 = "" } } }).ToList();
			// After a loss all five IceComp prefs read 1; after a win IceComp4 reads 0.
			c.CompPref = Enumerable.Range(0, 5).Select(i => new PrefsBuilderScript("IceComp" + i, 1)).ToList();
			c.Songs = Enumerable.Range(0, 3).Select(i => new AudioClip { name = "Song " + i, length = 2 }).ToList();
			c.PosVectors = new[] { new Vector3(0, 1, 0), new Vector3(0, 1, 0), new Vector3(0, 1, 0), new Vector3(0, 1, 0) };
		});
		Rig.Fill(comp, typeof(MusicBoxScript)).Winner.SetActive(false);
		// target fills values 2 and 3; with no prompt key pressed anywhere in this test, 0.5 leads
		// to the win and 11 to the loss.
		float[] values = { 0.25f, 0, target, target, 0, 0.1f, 0.1f, 0.1f, 0.1f };
		for (int i = 0; i < values.Length; i++)
			comp.Values[i].ParamValue = values[i];
		booth.SetActive(true);
		Run(3);
		dlg.enabled = true;	// the judge starts talking
		for (int f = 0; f < 6000 && comp.CurrState != StoryIceCompManager.CompStates.Done; f++)	// talk, skate when ready, see the marks, go out
			if (dlg.enabled || comp.CurrState.ToString().StartsWith("ReadySong") || comp.CurrState == StoryIceCompManager.CompStates.GoingOut || seq.CurrState == Seq.Done)
				Press(KeyCode.Return);
			else
				Run(1);
		NoErrors();
		Assert.Equal(StoryIceCompManager.CompStates.Done, comp.CurrState);
		Assert.Equal(new[] { 1, 1, 1, 1, won ? 0 : 1 }, Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetInt("IceComp" + i)));
		Assert.Equal(won, m.GetComponent<PlayerInventory>().Inventory.Any(it => it == GameObject.FindWithTag("Item Database").GetComponent<ItemDatabase>().ItemsCompendium[38]));
		Assert.Equal(!won, comp.Winner.activeSelf);
		// After Done, the judge's closing dialog must appear within 50 frames.
		Assert.True(EngineLoop.RunUntil(() => dlg.enabled && talk.activeInHierarchy, 50));
		Assert.Equal("Talk " + (won ? 4 : 5), dlg.Dialogs[0].Line1);
		// Return is pressed until the player is back in Exploring, at most 300 times.
		for (int f = 0; f < 300 && m.Over_State != Explore_Movement.Player_States.Exploring; f++)
			Press(KeyCode.Return);
		NoErrors();
		Assert.Equal(Explore_Movement.Player_States.Exploring, m.Over_State);
	}

	[Fact]
	public void TheRinkSceneryDriftsAgainstTheSkaterAndTheSkyFollowsHisHeight () {
		Explore_Movement m = Rig.Player(y: 3);
		GameObject cam = GameObject.FindWithTag("MainCamera");
		GameObject sky = Obj("Skating Sky");
		sky.transform.parent = cam.transform;
		// The sky maps character y 0 to 4 onto offsets -2 to 2, so a player at y 3 gives Lerp(-2,
		// 2, 0.75) = 1, with z held at 14.
		Add<SkatingSkyFollowScr>(sky, s => { s.MinOffset = -2; s.MaxOffset = 2; s.MinCharPosY = 0; s.MaxCharPosY = 4; });
		sky.SetActive(true);
		ButtonsSequenceManager seq = Add<ButtonsSequenceManager>(Obj("Ice Manager"), s => s.Going = ButtonsSequenceManager.Directions.Idle);
		GameObject rink = Obj("Rink Trees", x: 5);
		// The scenery and its base both start at x 5 and move at MoveSpeed 2 per second, within
		// OffsetX 1 of the base, according to seq.Going.
		Add<RhytmObjectsMover>(rink, r => { r.Guider = seq; r.OffsetX = 1; r.MoveSpeed = 2; r.BaseObjt = Thing<Transform>("Rink Base", x: 5).gameObject; });
		rink.SetActive(true);
		Run(3);
		Assert.Equal(new Vector3(0, Mathf.Lerp(-2, 2, m.transform.position.y / 4), 14), sky.transform.localPosition);
		Assert.Equal(5, rink.transform.position.x, 3);
		seq.Going = ButtonsSequenceManager.Directions.GoingRight;
		Run(10);
		// Going right pushes the scenery left, so after 10 frames it sits at 5 - 20 * deltaTime.
		Assert.Equal(5 - 10 * 2 * Time.deltaTime, rink.transform.position.x, 3);
		Run(30);
		Assert.InRange(rink.transform.position.x, 4 - 2 * Time.deltaTime, 4);	// no farther than OffsetX
		seq.Going = ButtonsSequenceManager.Directions.GoingLeft;
		Run(60);
		// Going left stops it at base + OffsetX = 6, overshooting by at most one frame's move.
		Assert.InRange(rink.transform.position.x, 6, 6 + 2 * Time.deltaTime);
		seq.Going = ButtonsSequenceManager.Directions.Idle;
		// Once Idle, the scenery drifts back toward its base at x 5.
		Run(60);
		NoErrors();
		Assert.InRange(rink.transform.position.x, 4.98f - 2 * Time.deltaTime, 5.02f + 2 * Time.deltaTime);	// back at its base
	}
}
