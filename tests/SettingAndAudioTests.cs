/*
 * Checks that settings load defaults or saved PlayerPrefs values and apply them to frame rate,
 * language and music volume. Only one settings instance may live in the start scene. The tests
 * also cover how the audio provider looks up and plays sounds by name or type, how audio controls
 * fade, stop, and destroy or return to a pool when the sound ends, and how a sound pop plays and
 * then removes itself. StartScene builds the music manager with a source at 0.5 volume before the
 * settings object, so the volume change on enable can be seen.
 */
using UnityEngine;
using Xunit;

public class SettingAndAudioTests : EngineTest
{
    AudioSource music;

    SettingData StartScene()
    {
        // The AudioSource is attached and assigned before the manager wakes, and is kept so tests
        // can read the volume the settings apply.
        music = Make<MusicManager>(m => m.music = m.gameObject.AddComponent<AudioSource>()).music;
        music.volume = 0.5f;
        return Make<SettingData>(tag: "StartScene");
    }

    [Fact]
    public void EnablingLoadsTheDefaults()
    {
        // With nothing saved, the defaults are fps 60, "drag", 0.5 and "japanese". vSync is 1 and
        // the target frame rate 30 even though fps reads 60, and the music volume is raised from
        // 0.5 to 1.
        SettingData setting = StartScene();
        Assert.Equal(60, setting.fps);
        Assert.Equal("drag", setting.controlType);
        Assert.Equal(0.5f, setting.sensitive);
        Assert.Equal("japanese", Localization.language);
        Assert.Equal(1, QualitySettings.vSyncCount);
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(1, music.volume);
    }

    [Fact]
    public void SavedValuesWinOverTheDefaults()
    {
        // Saved "musicVolume" 0 and "language" "korean" override the defaults on enable. After
        // saving and reloading, fps is 30 and the music volume reads 1.
        PlayerPrefs.SetFloat("musicVolume", 0);
        PlayerPrefs.SetString("language", "korean");
        SettingData setting = StartScene();
        Assert.Equal("korean", Localization.language);
        Assert.Equal(0, music.volume);
        setting.fps = 30;
        setting.musicVolume = 0.3f;
        setting.SaveSetting();
        setting.LoadSetting();
        Assert.Equal(30, setting.fps);
        Assert.Equal(1, music.volume);
    }

    [Theory]
    [InlineData(SystemLanguage.Chinese, "chinese")]
    [InlineData(SystemLanguage.Japanese, "japanese")]
    [InlineData(SystemLanguage.Korean, "japanese")]
    public void LanguageWithNoneSavedFollowsTheRuleAsWritten(SystemLanguage system, string language)
    {
        Application.systemLanguage = system;
        SettingData setting = StartScene();
        Application.systemLanguage = SystemLanguage.English;
        Assert.Equal(language, setting.language);
    }

    [Fact]
    public void OnlyTheFirstInstanceInTheStartSceneStays()
    {
        // The AudioProvider outside the start scene and the second StartScene settings object are
        // both removed within a frame, and Instance stays the first.
        AudioProvider outside = Make<AudioProvider>();
        SettingData first = StartScene();
        SettingData second = Make<SettingData>(tag: "StartScene");
        Frames(1);
        Assert.True(second == null);
        Assert.True(outside == null);
        Assert.Same(first, SettingData.Instance);
    }

    /// <summary>
    /// A StartScene-tagged object with a GameObjectProvider; the audio data is assigned before the
    /// provider wakes.
    /// </summary>
    AudioProvider Provider(params DCAudioData[] data)
    {
        GameObject obj = Inactive("sounds", "StartScene");
        obj.AddComponent<GameObjectProvider>();
        AudioProvider provider = obj.AddComponent<AudioProvider>();
        provider.audioData = data;
        obj.SetActive(true);
        return provider;
    }

    [Fact]
    public void SoundsAreFoundByNameOrTypeFirstMatchFirstAndPlayed()
    {
        AudioClip hit = Clip(1), hit2 = Clip(1), bgm = Clip(1);
        // Two entries share "hit", and the first wins: its clip, pitch 1.5 and volume 0.4 go onto
        // the source, which starts playing. Lookup by type finds the entry marked audio.
        AudioProvider provider = Provider(new DCAudioData { name = "hit", clip = hit, pitch = 1.5f, volume = 0.4f },
            new DCAudioData { name = "hit", clip = hit2 }, new DCAudioData { name = "bgm", clip = bgm, oType = DCObjectType.audio });
        AudioSource source = new GameObject("source").AddComponent<AudioSource>();
        Assert.True(provider.PlayAudioSource(source, "hit"));
        Assert.Same(hit, source.clip);
        Assert.Equal(1.5f, source.pitch);
        Assert.Equal(0.4f, source.volume);
        Assert.True(source.isPlaying);
        Assert.Same(bgm, provider.GetAudioClip(DCObjectType.audio));
        Assert.True(provider.PlayAudioSource(source, DCObjectType.audio));
        Assert.Same(bgm, source.clip);
    }

    [Fact]
    public void UnknownSoundLeavesTheSourceUntouched()
    {
        // An unknown name returns false and null and leaves the source with no clip, volume 0.7
        // and not playing.
        AudioProvider provider = Provider(new DCAudioData { name = "hit", clip = Clip(1) });
        AudioSource source = new GameObject("source").AddComponent<AudioSource>();
        source.volume = 0.7f;
        Assert.False(provider.PlayAudioSource(source, "miss"));
        Assert.Null(provider.GetAudioClip("miss"));
        Assert.Null(source.clip);
        Assert.Equal(0.7f, source.volume);
        Assert.False(source.isPlaying);
    }

    /// <summary>
    /// A one-second clip at source volume 0.8, with fade and end settings set before wake; one
    /// frame runs before the control is returned.
    /// </summary>
    T Sound<T>(float fadeTime, bool endWithSoundOver) where T : DCAudioControl, new()
    {
        GameObject obj = Inactive("sound");
        AudioSource source = obj.AddComponent<AudioSource>();
        source.clip = Clip(1);
        source.volume = 0.8f;
        T control = obj.AddComponent<T>();
        control.fadeTime = fadeTime;
        control.endWithSoundOver = endWithSoundOver;
        obj.SetActive(true);
        Frames(1);
        return control;
    }

    [Fact]
    public void StartupFadesInToTheSourceVolumeAndQuitFadesOutAndStops()
    {
        StartScene();
        // Startup with a 0.5 s fade sets the volume to 0. Four 1/16 s frames are 0.25 s, giving
        // half of 0.8, 0.4, still in fadein. Four more reach 0.8 and play. Quit fades over eight
        // frames to 0, stops the source and returns to ready.
        DCAudioControl control = Sound<DCAudioControl>(0.5f, false);
        AudioSource source = control.gameObject.GetComponent<AudioSource>();
        control.Startup();
        Assert.Equal(0, source.volume);
        Assert.True(control.open);
        Frames(4, 0.0625f);
        Assert.Equal(0.4f, source.volume, 0.0001);
        Assert.Equal(DCAudioControl.Stat.fadein, control.stat);
        Frames(4, 0.0625f);
        Assert.Equal(0.8f, source.volume, 0.0001);
        Assert.Equal(DCAudioControl.Stat.play, control.stat);
        control.Quit();
        Assert.False(control.open);
        Frames(8, 0.0625f);
        Assert.Equal(0, source.volume);
        Assert.False(source.isPlaying);
        Assert.Equal(DCAudioControl.Stat.ready, control.stat);
    }

    [Fact]
    public void StartupBeforeTheFirstFrameStillQuits()
    {
        StartScene();
        // Active from the start with init called by hand, so Startup runs before any frame. After
        // one frame it plays, and Quit stops the source without a further frame.
        GameObject obj = new GameObject("sound");
        AudioSource source = obj.AddComponent<AudioSource>();
        source.clip = Clip(1);
        source.loop = true;
        DCAudioControl control = obj.AddComponent<DCAudioControl>();
        control.init();
        control.Startup();
        Frames(1);
        Assert.Equal(DCAudioControl.Stat.play, control.stat);
        control.Quit();
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void EndWithSoundOverDestroysOrDespawnsIntoTheAudioPool()
    {
        StartScene();
        // With no fade, five quarter-second frames (1.25 s) pass the one-second clip. The plain
        // control is destroyed, while the pool spawner is deactivated and placed in the "audio"
        // pool. Quit before the end also sends the pooled one there after a frame.
        DCAudioControl plain = Sound<DCAudioControl>(0, true);
        DCAudioControl pooled = Sound<DCAudioControlPoolSpawner>(0, true);
        plain.Startup();
        pooled.Startup();
        Assert.True(plain.gameObject.GetComponent<AudioSource>().isPlaying);
        Frames(5);
        Assert.True(plain == null);
        Assert.False(pooled == null);
        Assert.False(pooled.gameObject.activeSelf);
        Assert.Contains(pooled.transform, PoolManagerUtility.pools["audio"]);
        DCAudioControl quit = Sound<DCAudioControlPoolSpawner>(0, true);
        quit.Startup();
        quit.Quit();
        Frames(1);
        Assert.False(quit == null);
        Assert.Contains(quit.transform, PoolManagerUtility.pools["audio"]);
    }

    [Fact]
    public void SoundPopPlaysAtTheOriginAndGoesWhenTheSoundEnds()
    {
        // A half-second clip. The pop creates an object named soundPop at the origin playing it,
        // and after three frames (0.75 s) the object is gone.
        AudioClip pop = Clip(0.5f);
        Provider(new DCAudioData { name = "pop", clip = pop });
        Make<DCSoundPop>(s => s.soundName = "pop");
        AudioSource source = GameObject.Find("soundPop").GetComponent<AudioSource>();
        Assert.Same(pop, source.clip);
        Assert.True(source.isPlaying);
        Assert.Equal(Vector3.zero, source.transform.position);
        Frames(3);
        Assert.Null(GameObject.Find("soundPop"));
    }
}
