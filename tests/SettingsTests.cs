/*
 * Tests for the SoundMusic settings panel, run against a GameControl from NewControl, a persistent
 * Music source and one listed Zombie source. Each test builds its objects in code, calls Music or
 * Sound, then checks the soundMusic flags, the mute states and the button sprite.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : SceneTest
{
    static AudioSource NewMusic()
    {
        GameObject music = new GameObject("Music");
        AudioSource source = music.AddComponent<AudioSource>();
        music.AddComponent<DontDestroyMusic>();
        return source;
    }

    static SoundMusic NewSettings()
    {
        GameObject panel = new GameObject("Settings");
        // The panel stays inactive while its fields are assigned, so SoundMusic's Awake runs only
        // on SetActive(true), when Musics, the sprites and Zombies are already set.
        panel.SetActive(false);
        SoundMusic settings = panel.AddComponent<SoundMusic>();
        settings.Musics = new GameObject("Music_Button");
        settings.Musics.AddComponent<Image>();
        settings.MusicSprite = new[] { new Sprite(), new Sprite() };
        settings.SoundOffSprite = new GameObject("SoundOff");
        GameObject zombie = new GameObject("Zombie");
        zombie.AddComponent<AudioSource>();
        settings.Zombies = new[] { zombie };
        panel.SetActive(true);
        return settings;
    }

    [Fact]
    public void AwakeShowsTheFlags_MusicFlipsMutesAndSwapsTheSprite()
    {
        GameControl control = NewControl();
        // The flags are set before the panel is built, so Awake reads them. With soundMusic[0]
        // true, the button shows MusicSprite[1].
        control.soundMusic = new[] { true, false };
        AudioSource music = NewMusic();
        SoundMusic settings = NewSettings();
        Image button = settings.Musics.GetComponent<Image>();
        Assert.Same(settings.MusicSprite[1], button.sprite);
        Assert.False(settings.SoundOffSprite.activeSelf);

        // The first call turns soundMusic[0] from true to false, mutes the music and shows
        // MusicSprite[0]. The second call undoes both.
        settings.Music();
        Assert.False(control.soundMusic[0]);
        Assert.True(music.mute);
        Assert.Same(settings.MusicSprite[0], button.sprite);
        settings.Music();
        Assert.False(music.mute);
        Assert.Same(settings.MusicSprite[1], button.sprite);
    }

    [Fact]
    public void SoundMutesListedSourcesOutsideLevels_AndEverySourceInLevels3To12()
    {
        GameControl control = NewControl();
        AudioSource music = NewMusic();
        SoundMusic settings = NewSettings();
        AudioSource menuSource = new GameObject("Other").AddComponent<AudioSource>();

        // Outside a level, only the control's own source and the listed Zombies are expected to
        // mute. The unlisted Other source stays audible.
        settings.Sound();
        Assert.False(control.soundMusic[1]);
        Assert.True(control.GetComponent<AudioSource>().mute);
        Assert.True(settings.Zombies[0].GetComponent<AudioSource>().mute);
        Assert.False(menuSource.mute);

        // Clearing the music flag before loading scene 5 means the persistent Music source is
        // expected to be muted there.
        control.soundMusic[0] = false;
        SceneManager.LoadScene(5);
        AudioSource levelSource = new GameObject("Torch").AddComponent<AudioSource>();
        SoundMusic levelSettings = NewSettings();
        Host.Run(1, 0.02f);
        Assert.True(levelSource.mute);
        Assert.True(music.mute);

        // In a level, Sound turns sound back on for every source, including the unlisted Torch.
        levelSettings.Sound();
        Assert.False(levelSource.mute);
        Assert.False(control.GetComponent<AudioSource>().mute);
    }
}
