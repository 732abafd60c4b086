using UnityEngine;
using Xunit;

public class J13_SoundSettingsTests : SceneTest {
	[Fact]
	public void VolumePrefsSetTheSourcesVolumes () {
		PlayerPrefs.SetFloat("SFXVolume", 5);
		PlayerPrefs.SetFloat("MusicVolume", 8);
		GameObject sfx = Obj("Sfx");
		AudioSource one = Add<AudioSource>(sfx);
		SfxVolumeSetter setter = Add<SfxVolumeSetter>(sfx);
		GameObject many = Obj("Sfxs");
		AudioSource[] sources = { Add<AudioSource>(many), Add<AudioSource>(many) };
		Add<SfxVolumesSetter>(many);
		GameObject music = Obj("Music");
		AudioSource song = Add<AudioSource>(music);
		Add<MusicVolumeSetter>(music);
		GameObject multi = Obj("Multi");
		Add<MultiVolumeSetter>(multi, m => m.Source2 = Add<AudioSource>(multi));
		foreach (GameObject go in new[] { sfx, many, music, multi })
			go.SetActive(true);
		Run(2);
		Assert.Equal(0.5f, one.volume, 4);
		Assert.False(setter.enabled);
		Assert.All(sources, s => Assert.Equal(0.5f, s.volume, 4));
		Assert.Equal(0.8f, song.volume, 4);
		PlayerPrefs.SetFloat("SFXVolume", 3);
		Run(1);
		Assert.Equal(0.3f, multi.GetComponent<MultiVolumeSetter>().Source2.volume, 4);
		Assert.Equal(0.5f, one.volume, 4);
	}

	[Theory]
	[InlineData(1)]
	[InlineData(0)]
	public void FullScreenPrefAndFrameRateAreSetAtStartupAndKeptAcrossLevels (int madeFullScreen) {
		int width = Screen.width, height = Screen.height;
		bool full = Screen.fullScreen;
		try {
			PlayerPrefs.SetInt("MadeFullScreen", madeFullScreen);
			GameObject boot = Obj("Fames Locker");
			Add<ResolutionSetterScr>(boot);
			Add<FamesLockerScript>(boot);
			boot.SetActive(true);
			Assert.Equal(60, Application.targetFrameRate);
			Assert.Equal(madeFullScreen == 1, Screen.fullScreen);
			Assert.Equal(madeFullScreen == 1 ? 1920 : width, Screen.width);
			Assert.Equal(madeFullScreen == 1 ? 864 : height, Screen.height);
			Run(1);
			Application.LoadLevel("Main Menu");
			Run(1);
			Application.targetFrameRate = 30;
			Run(1);
			Assert.True(boot != null);
			Assert.Equal(60, Application.targetFrameRate);
		} finally {
			Screen.SetResolution(width, height, full);
		}
	}

	// the scene's music box: its song on its own source, the beat and battle tracks on children
	static MusicBoxScript MusicBox (string song) {
		GameObject box = Obj("Music Box", "MusicBox");
		Add<AudioSource>(box, a => { a.clip = new AudioClip { name = song, samples = 44100 * 120 }; a.playOnAwake = false; });
		AudioSource[] parts = new AudioSource[2];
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
		PlayerPrefs.SetFloat("MusicVolume", 6);
		PlayerPrefs.SetString("PastSong", "Forest Theme");
		PlayerPrefs.SetInt("PastSongTime", 88200);
		PlayerPrefs.SetInt("NextSceneSpecialSong", special);
		Rig.Player();
		MusicBoxScript music = MusicBox("Forest Theme");
		GameObject muter = Obj("Music Muter");
		Add<MusicMuterIfSongNotSpecial>(muter);
		muter.SetActive(true);
		Run(2);
		AudioSource song = music.audio;
		Assert.False(muter.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("NextSceneSpecialSong"));
		Assert.Equal(special == 1 ? MusicBoxScript.SceneTypes.Normal : MusicBoxScript.SceneTypes.Muted, music.SceneType);
		Assert.True(song.isPlaying && song.loop);
		Assert.InRange(song.timeSamples, special * 88200, special * 88200 + 4410);
		Assert.Equal(0.6f, song.volume, 2);
		Run(150);
		Assert.Equal(special * 0.6f, song.volume, 3);
	}

	[Fact]
	public void PitchZoneRaisesThePitchFromItsStartTriggerAndLowersItAtItsEnd () {
		Rig.Player();
		GameObject zone = Obj("Pitch Zone");
		Add<Rigidbody>(zone).isKinematic = true;
		GameObject[] ends = new GameObject[2];
		for (int i = 0; i < 2; i++) {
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
		Run(40);
		Assert.Equal(ScenePitchIncreaser.Staters.Holding, pitch.CurrState);
		Assert.Equal(1.5f, source.pitch, 1);
		Assert.False(ends[0].activeSelf);
		Input.SetKey(KeyCode.RightArrow, true);
		Assert.True(EngineLoop.RunUntil(() => pitch.CurrState == ScenePitchIncreaser.Staters.Done, 200));
		NoErrors();
		Assert.Equal(1, source.pitch, 1);
		Assert.False(ends[1].activeSelf);
	}
}
