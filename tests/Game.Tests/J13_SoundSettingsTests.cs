/*
 * Exercises the sound and settings components scene by scene. Each test builds inactive objects
 * with Obj and Add and fills their fields in the Add callbacks. It then activates them, steps
 * frames with Run or EngineLoop, and asserts on sources, prefs and states. PlayerPrefs values are
 * written before activation so the components see them from their first frames, and the asserts
 * expect a 0–10 volume pref to become a tenth of it. MusicBox builds the music box fixture that
 * several tests drive through SceneType.
 */
using UnityEngine;
using Xunit;

public class J13_SoundSettingsTests : SceneTest {
	[Fact]
	public void VolumePrefsSetTheSourcesVolumes () {
		// Volumes are stored on a 0–10 scale; the asserts below expect 5 to become 0.5 and 8 to
		// become 0.8.
		PlayerPrefs.SetFloat("SFXVolume", 5);
		PlayerPrefs.SetFloat("MusicVolume", 8);
		GameObject sfx = Obj("Sfx");
		AudioSource one = Add<AudioSource>(sfx);
		// Kept so the test can check that the single-source setter turns itself off once it has
		// applied the volume.
		SfxVolumeSetter setter = Add<SfxVolumeSetter>(sfx);
		GameObject many = Obj("Sfxs");
		AudioSource[] sources = { Add<AudioSource>(many), Add<AudioSource>(many) };
		Add<SfxVolumesSetter>(many);
		GameObject music = Obj("Music");
		AudioSource song = Add<AudioSource>(music);
		Add<MusicVolumeSetter>(music);
		GameObject multi = Obj("Multi");
		// The second source is set in the callback, before activation, so it is already in place
		// when the component starts.
		Add<MultiVolumeSetter>(multi, m => m.Source2 = Add<AudioSource>(multi));
		foreach (GameObject go in new[] { sfx, many, music, multi })
			go.SetActive(true);
		// Two frames give every setter time to read the prefs and apply them.
		Run(2);
		Assert.Equal(0.5f, one.volume, 4);
		Assert.False(setter.enabled);
		Assert.All(sources, s => Assert.Equal(0.5f, s.volume, 4));
		Assert.Equal(0.8f, song.volume, 4);
		// Lowering the pref after the setters ran shows which ones keep following it: the multi
		// setter gives 0.3 on the next frame, while the disabled single setter leaves its source
		// at 0.5.
		PlayerPrefs.SetFloat("SFXVolume", 3);
		Run(1);
		Assert.Equal(0.3f, multi.GetComponent<MultiVolumeSetter>().Source2.volume, 4);
		Assert.Equal(0.5f, one.volume, 4);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void FullScreenPrefAndFrameRateAreSetAtStartupAndKeptAcrossLevels (int madeFullScreen) {
		// The screen state is captured so finally can put it back, since both data rows change the
		// shared Screen.
		int width = Screen.width, height = Screen.height;
		bool full = Screen.fullScreen;
		try {
			PlayerPrefs.SetInt("MadeFullScreen", madeFullScreen);
			GameObject boot = Obj("Fames Locker");
			Add<ResolutionSetterScr>(boot);
			Add<FamesLockerScript>(boot);
			boot.SetActive(true);
			Assert.Equal(60, Application.targetFrameRate);
			// A pref of 1 expects full screen at 1920 by 864; a pref of 0 expects the size to be
			// left as it was.
			Assert.Equal(madeFullScreen == 1, Screen.fullScreen);
			Assert.Equal(madeFullScreen == 1 ? 1920 : width, Screen.width);
			Assert.Equal(madeFullScreen == 1 ? 864 : height, Screen.height);
			Run(1);
			// Loading a level and then overwriting targetFrameRate checks that the boot object
			// survives the load and puts 60 back on a later frame.
			Application.LoadLevel("Main Menu");
			Run(1);
			Application.targetFrameRate = 30;
			Run(1);
			// Compared with null rather than through Assert.NotNull so Unity's overloaded equality
			// reports a destroyed object as null.
			Assert.True(boot != null);
			Assert.Equal(60, Application.targetFrameRate);
		} finally {
			Screen.SetResolution(width, height, full);
		}
	}

	// the scene's music box: its song on its own source, the beat and battle tracks on children
	static MusicBoxScript MusicBox (string song) {
		// The song clip is 120 seconds at 44100 samples a second, long enough for the resume
		// offsets used below; playOnAwake is off so the source does not start by itself on
		// activation.
		GameObject box = Obj("Music Box", "MusicBox");
		Add<AudioSource>(box, a => { a.clip = new AudioClip { name = song, samples = 44100 * 120 }; a.playOnAwake = false; });
		AudioSource[] parts = new AudioSource[2];
		// Index 0 becomes BeatSoul and index 1 BattleSoul; the children are activated before the
		// box so they are live when the box script starts.
		for (int i = 0; i < 2; i++) {
			GameObject part = Obj(i == 0 ? "Beat Soul" : "Battle Soul");
			part.transform.parent = box.transform;
			parts[i] = Add<AudioSource>(part);
			Add<SpectrumDetektor>(part);
			part.SetActive(true);
		}
		MusicBoxScript music = Add<MusicBoxScript>(box, b => { b.BeatSoul = parts[0]; b.BattleSoul = parts[1]; });
		box.SetActive(true);
		return music;
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void SongResumesAtPastSongTimeUnlessTheSceneIsNotSpecialWhichMutesIt (int special) {
		// MusicVolume 6 should give 0.6 at start; PastSongTime 88200 is two seconds at 44100
		// samples a second.
		PlayerPrefs.SetFloat("MusicVolume", 6);
		PlayerPrefs.SetString("PastSong", "Forest Theme");
		PlayerPrefs.SetInt("PastSongTime", 88200);
		// The row picks the branch: 1 expects Normal and a resume at sample 88200; 0 expects
		// Muted, a start at sample 0, and a fade to zero volume over the 150 frames below.
		PlayerPrefs.SetInt("NextSceneSpecialSong", special);
		Rig.Player();
		MusicBoxScript music = MusicBox("Forest Theme");
		GameObject muter = Obj("Music Muter");
		Add<MusicMuterIfSongNotSpecial>(muter);
		muter.SetActive(true);
		Run(2);
		AudioSource song = music.audio;
		// The muter deactivates itself and resets NextSceneSpecialSong to 0.
		Assert.False(muter.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("NextSceneSpecialSong"));
		Assert.Equal(special == 1 ? MusicBoxScript.SceneTypes.Normal : MusicBoxScript.SceneTypes.Muted, music.SceneType);
		Assert.True(song.isPlaying && song.loop);
		// The window allows 4410 samples, a tenth of a second, for the frames since the seek:
		// 88200 to 92610 when special, 0 to 4410 when not.
		Assert.InRange(song.timeSamples, special * 88200, special * 88200 + 4410);
		Assert.Equal(0.6f, song.volume, 2);
		Run(150);
		// special * 0.6 gives 0.6 for the special row and 0 for the muted one.
		Assert.Equal(special * 0.6f, song.volume, 3);
	}

	[Fact]
	public void PitchZoneRaisesThePitchFromItsStartTriggerAndLowersItAtItsEnd () {
		Rig.Player();
		GameObject zone = Obj("Pitch Zone");
		// A kinematic body on the zone lets the child trigger boxes report their contacts to the
		// zone's components.
		Add<Rigidbody>(zone).isKinematic = true;
		GameObject[] ends = new GameObject[2];
		for (int i = 0; i < 2; i++) {
			// Start sits at x 0 and End at x 4, both one unit up with 2-unit trigger boxes, so
			// holding right later walks the player from the first to the second.
			ends[i] = Obj(i == 0 ? "Start" : "End", x: i * 4, y: 1);
			ends[i].transform.parent = zone.transform;
			Box(ends[i], 2, trigger: true);
		}
		AudioSource source = Add<AudioSource>(Obj("Ambience"));
		ScenePitchIncreaser pitch = Add<ScenePitchIncreaser>(zone, p => {
			p.StartTrigger = ends[0];
			p.EndTrigger = ends[1];
			p.Sources = new[] { source };
			p.TargetPitch = 1.5f;
			p.LerpSpeed = 0.2f;
			p.DetectOffset = 0.01f;
		});
		zone.SetActive(true);
		// By 40 frames the pitch has reached 1.5 and the zone is holding it, and the Start trigger
		// object has been switched off.
		Run(40);
		Assert.Equal(ScenePitchIncreaser.Staters.Holding, pitch.CurrState);
		Assert.Equal(1.5f, source.pitch, 1);
		Assert.False(ends[0].activeSelf);
		// Holding right moves the player into End, which brings the pitch back to 1 and ends in
		// Done; RunUntil returns false if Done is not reached within 200 frames.
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => pitch.CurrState == ScenePitchIncreaser.Staters.Done, 200));
		NoErrors();
		Assert.Equal(1, source.pitch, 1);
		Assert.False(ends[1].activeSelf);
	}
	[Theory]
	[InlineData("Volcano", MusicBoxScript.SceneTypes.IceLevels)]
	[InlineData("Nowhere", MusicBoxScript.SceneTypes.Normal)]
	public void ThePastSceneSetsTheMusicBoxesTypeWhenItIsListed (string past, MusicBoxScript.SceneTypes type) {
		// Only PastScene names listed in Setters change the type: Volcano maps to IceLevels, while
		// an unlisted name leaves the default Normal.
		PlayerPrefs.SetString("PastScene", past);
		MusicBoxScript music = MusicBox("Song");
		// Deactivating the box before adding the setter lets the box script and the setter start
		// together when the box is reactivated.
		music.gameObject.SetActive(false);
		Add<MusicSceneStterOnPast>(music.gameObject).Setters = new System.Collections.Generic.List<PastSceneMusicTypesBuilder> {
			new PastSceneMusicTypesBuilder { PastSceneOption = "Forest", Typer = MusicBoxScript.SceneTypes.Action },
			new PastSceneMusicTypesBuilder { PastSceneOption = "Volcano", Typer = MusicBoxScript.SceneTypes.IceLevels } };
		music.gameObject.SetActive(true);
		Run(1);
		Assert.Equal(type, music.SceneType);
		Assert.Equal(type, music.TargetType);
	}

	[Fact]
	public void ASwitcherMutesTheBeatTrackOrPlaysItInStepWithTheSongThenPutsItselfAway () {
		MusicBoxScript music = MusicBox("Song");
		music.BeatSoul.clip = new AudioClip { name = "Beat", samples = 44100 * 120 };
		music.BeatSoul.Play();
		// The beat track is playing and marked Beated, so the mute switch has something to stop
		// and clear.
		music.BeatSoul.GetComponent<SpectrumDetektor>().Beated = true;
		Run(2);
		GameObject mute = Obj("Mute Switch");
		Add<SingleMusicBoxSwitcher>(mute).SwitchTo = MusicBoxScript.SceneTypes.Muted;
		mute.SetActive(true);
		// The switcher applies its type and deactivates itself during activation, before any frame
		// runs.
		Assert.False(mute.activeSelf);
		Assert.Equal(MusicBoxScript.SceneTypes.Muted, music.SceneType);
		Assert.False(music.BeatSoul.isPlaying);
		Assert.False(music.BeatSoul.GetComponent<SpectrumDetektor>().Beated);
		// The song is started three seconds in, so the Normal switch can be seen aligning the beat
		// track to the same sample.
		music.audio.Play();
		music.audio.timeSamples = 44100 * 3;
		GameObject play = Obj("Play Switch");
		Add<SingleMusicBoxSwitcher>(play).SwitchTo = MusicBoxScript.SceneTypes.Normal;
		play.SetActive(true);
		Run(1);
		Assert.False(play.activeSelf);
		Assert.Equal(MusicBoxScript.SceneTypes.Normal, music.SceneType);
		Assert.True(music.BeatSoul.isPlaying);
		Assert.Equal(music.audio.timeSamples, music.BeatSoul.timeSamples);
	}

	[Fact]
	public void ADialogStartsItsMusicFromTheTopAndGivesTheOldTypeBackWhenItEnds () {
		MusicBoxScript music = MusicBox("Song");
		// Starting Muted makes both the switch to Action and the return to Muted visible.
		music.SceneType = MusicBoxScript.SceneTypes.Muted;
		GameObject talk = Obj("Dialog");	// inactive: only its enabled flag is read
		DialogScript dialog = Add<DialogScript>(talk);
		dialog.enabled = false;
		GameObject abler = Obj("Dialog Music");
		MusicABlerOnDialogScr a = Add<MusicABlerOnDialogScr>(abler, d => { d.ToType = MusicBoxScript.SceneTypes.Action; d.MuscBoxer = music; d.Dialogger = dialog; });
		abler.SetActive(true);
		// While the dialog's enabled flag is off, the music stays stopped.
		Run(3);
		Assert.False(music.audio.isPlaying);
		// Enabling the dialog switches to Action and restarts the song from the top, within 0.1 s,
		// on a loop.
		dialog.enabled = true;
		Run(1);
		Assert.Equal(MusicBoxScript.SceneTypes.Action, music.SceneType);
		Assert.True(music.audio.isPlaying && music.audio.loop);
		Assert.InRange(music.audio.time, 0, 0.1f);
		// Disabling it restores Muted and leaves the component in Done.
		dialog.enabled = false;
		Run(2);
		Assert.Equal(MusicBoxScript.SceneTypes.Muted, music.SceneType);
		Assert.Equal(MusicABlerOnDialogScr.Staters.Done, a.CurrState);
	}

	[Fact]
	public void RandomSoundsStartAfterTheirDelayAndRepeatAtTheirWait () {
		GameObject birds = Obj("Birds");
		AudioSource source = Add<AudioSource>(birds);
		AudioClip[] clips = { new AudioClip { name = "Tweet" }, new AudioClip { name = "Chirp" } };
		// StartTime 1 delays the first sound by a second, and equal min and max waits fix every
		// repeat at 0.5 s.
		Add<RandomSoundsScript>(birds, r => { r.Sounds = clips; r.StartTime = 1; r.MinWaitTime = r.MaxWaitTime = 0.5f; });
		birds.SetActive(true);
		EngineLoop.RunSeconds(0.9f);
		Assert.Empty(source.OneShots);
		// After 2.1 s in all, sounds are due at 1, 1.5 and 2 seconds, which gives the 3 one-shots
		// expected.
		EngineLoop.RunSeconds(1.2f);
		NoErrors();
		Assert.Equal(3, source.OneShots.Count);
		Assert.All(source.OneShots, c => Assert.Contains(c, clips));
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void SnowSoundPlaysTheLightOrHeavyStormAtThePlayerOrPutsItselfAwayWithoutAClip (int light) {
		// Only the light clip is set: a pref of 1 expects it to play, and a pref of 0 expects the
		// object to deactivate itself, since no heavy clip is set.
		PlayerPrefs.SetInt("Snow Pref", light);
		Explore_Movement m = Rig.Player(x: 3);
		GameObject snow = Obj("Snow Sound");
		AudioSource source = Add<AudioSource>(snow);
		Add<SnowAmbientSoundScr>(snow, a => { a.SnowPref = "Snow Pref"; a.LightSnowSound = new AudioClip { name = "Light Snow", samples = 44100 }; });
		snow.SetActive(true);
		Run(3);
		Assert.Equal(light == 1, snow.activeSelf);
		if (light == 1) {
			Assert.True(source.isPlaying);
			Assert.Equal("Light Snow", source.clip.name);
			// The sound object is moved onto the player, who was placed at x 3.
			Assert.Equal(m.transform.position, snow.transform.position);
		}
	}

	[Fact]
	public void ASoundOnEnablePlaysOnItsOwnSourceOrOnAFreeSecondaryOne () {
		GameObject second = Obj("Secondary Au Source");
		// busy loops a 60-second clip so it counts as taken, and free is the only idle source on
		// the secondary object.
		AudioSource busy = Add<AudioSource>(second, a => { a.clip = new AudioClip { name = "Long", samples = 44100 * 60 }; a.loop = true; });
		AudioSource free = Add<AudioSource>(second);
		second.SetActive(true);
		busy.Play();
		AudioClip clip = new AudioClip { name = "Ding" };
		GameObject own = Obj("Own");
		AudioSource ownSource = Add<AudioSource>(own, a => { a.clip = busy.clip; a.loop = true; });
		ownSource.playOnAwake = false;
		// PlayOnThis plays the clip as a one-shot on the object's own source during activation and
		// clears loop on that source.
		Add<PlaySoundOnEnableScr>(own, p => { p.Sounder = clip; p.Type = PlaySoundOnEnableScr.Typers.PlayOnThis; });
		own.SetActive(true);
		Assert.Equal(new[] { clip }, ownSource.OneShots);
		Assert.False(ownSource.loop);
		// Both types end up on the free secondary source; the TryOnThis object has no AudioSource
		// of its own.
		foreach (PlaySoundOnEnableScr.Typers type in new[] { PlaySoundOnEnableScr.Typers.PlayOnSecondary, PlaySoundOnEnableScr.Typers.TryOnThis }) {
			GameObject go = Obj(type.ToString());
			Add<PlaySoundOnEnableScr>(go, p => { p.Sounder = clip; p.Type = type; });
			go.SetActive(true);
		}
		Run(1);
		// The busy source gets nothing, and both one-shots land on free.
		Assert.Empty(busy.OneShots);
		Assert.Equal(new[] { clip, clip }, free.OneShots);
	}

	[Fact]
	public void RelativeSfxFollowTheMusicVolumeInverseOrNotOrRiseToTheSfxVolume () {
		// Music 8 and SFX 5 on the 0–10 scale, with the box's live volume set to 0.2.
		PlayerPrefs.SetFloat("MusicVolume", 8);
		PlayerPrefs.SetFloat("SFXVolume", 5);
		MusicBoxScript music = MusicBox("Song");
		music.audio.volume = 0.2f;
		AudioSource[] sources = new AudioSource[3];
		// The asserts fit MusicMaker scaling the SFX 0.5 by the music's 0.2 out of 0.8, giving
		// 0.125, and MusicInverser taking the rest, 0.5 − 0.125 = 0.375.
		RelativeSfxVolScr.Typers[] types = { RelativeSfxVolScr.Typers.MusicMaker, RelativeSfxVolScr.Typers.MusicInverser, RelativeSfxVolScr.Typers.NormalMaker };
		for (int i = 0; i < 3; i++) {
			GameObject go = Obj(types[i].ToString());
			sources[i] = Add<AudioSource>(go, a => a.volume = 0);
			RelativeSfxVolScr.Typers type = types[i];
			Add<RelativeSfxVolScr>(go, r => r.TyperOf = type);
			go.SetActive(true);
		}
		Run(1);
		Assert.Equal(0.125f, sources[0].volume, 3);
		Assert.Equal(0.375f, sources[1].volume, 3);
		// NormalMaker climbs from 0 in small steps: 0.005 after one frame and 0.5 after 700 more.
		Assert.Equal(0.005f, sources[2].volume, 3);
		Run(700);
		Assert.Equal(0.5f, sources[2].volume, 2);
		// Switching the box to Starting drives the inverse source to exactly 0 on the next frame.
		music.SceneType = MusicBoxScript.SceneTypes.Starting;
		Run(1);
		Assert.Equal(0, sources[1].volume);
	}

	[Fact]
	public void TheVibrationGuardChecksThePadHalfASecondAfterAControllerStart () {
		Explore_Movement m = Rig.Player();
		// Starter is set by hand, and it stays set while the input is not a controller.
		ControlVibGuard guard = m.gameObject.AddComponent<ControlVibGuard>();
		guard.Starter = true;
		Run(10);
		Assert.True(guard.Starter);
		m.CurrentInput = Explore_Movement.InputType.PcController;
		// Once the player uses a controller and a pad is listed, the guard clears Starter after
		// half a second: it is still set at 0.4 s and cleared by 0.6 s.
		Input.Joysticks.Add("Controller (XBOX 360 For Windows)");
		EngineLoop.RunSeconds(0.4f);
		Assert.True(guard.Starter);
		EngineLoop.RunSeconds(0.2f);
		NoErrors();
		Assert.False(guard.Starter);
	}
}
