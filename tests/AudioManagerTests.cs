/*
 * Builds a small scene by hand and checks the AudioManager's muting, stopping, saved mute choices
 * and handling of unknown names through it. The scene holds an AudioManager with one one-shot
 * effect and one looping music track, a PlayerStats with empty accessory lists, and a
 * MuteSoundEffects panel. Build writes the prefs file before it resets the engine and loads the
 * scene, so every test starts from that file's contents. The printed "sound: name" lines are the
 * evidence that a sound started, and PlayDeath returns only what a single Play call printed.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The AudioManager's rules, driven through the scripts that call it, on objects the test builds.</summary>
public class AudioManagerTests : Play
{
    AudioManager audio;
    MuteSoundEffects buttons;

    /// <summary>
    /// Effects are one-shot and silent at start, while music loops and plays on awake. A volume of
    /// 80 is expected to reach the source as 0.8, as the first test asserts.
    /// </summary>
    static Sounds Sound(string name, bool effect) => new Sounds
    {
        name = name, audioClip = new AudioClip { name = name }, volume = 80, isSoundEffect = effect, loop = !effect, playOnAwake = !effect,
    };

    /// <summary>
    /// The prefs file is written before Engine.Reset and the scene load, so saved mute choices are
    /// already present when the scene's scripts start. An empty string means nothing is saved.
    /// </summary>
    void Build(string savedPrefs = "")
    {
        File.WriteAllText(prefs, savedPrefs);
        Engine.Out = output;
        Engine.Reset();
        Engine.PrefsPath = prefs;
        Engine.RegisterScene("Test", () =>
        {
            audio = new GameObject("Audio").AddComponent<AudioManager>();
            audio.sounds = new[] { Sound("Death", true), Sound("Music", false) };
            var stats = new GameObject("Stats").AddComponent<PlayerStats>();
            // Every accessory list is set to one shared empty array, which gives PlayerStats no
            // accessories to look up.
            stats.allItems = stats.headItems = stats.backItems = stats.tailItems = stats.wingItems = stats.eyeItems = stats.capeItems = new Accessory[0];
            buttons = new GameObject("Panel").AddComponent<MuteSoundEffects>();
            buttons.muteSoundEffectText = new GameObject("Effects").AddComponent<Text>();
            buttons.muteMusicText = new GameObject("Music").AddComponent<Text>();
        });
        Engine.LoadScene("Test");
        // One frame lets the new objects start. The music, which plays on awake, is printed during
        // this frame, and the first test reads that output.
        Engine.Frame();
    }

    string PlayDeath()
    {
        // Clearing first drops earlier output, so the return holds only what this Play call and
        // the following frame printed. An empty string means the effect stayed silent.
        Said();
        AudioManager.instance.Play("Death");
        Engine.Frame();
        return Said();
    }

    [Fact]
    public void PauseButtonsMuteEffectsAndMusicApart()
    {
        Build();
        Assert.Contains("sound: Music", Said());
        Assert.Equal(0.8f, audio.sounds[0].source.volume, 3);

        // Muting effects must leave the music source unmuted, and the effects label switches to
        // Unmute.
        buttons.MuteSoundEffect();
        Assert.Equal("", PlayDeath());
        Assert.True(audio.muteAllSoundEffects);
        Assert.False(audio.sounds[1].source.mute);
        Assert.Equal("Unmute", buttons.muteSoundEffectText.text);

        buttons.UnMuteSoundEffect();
        buttons.MuteAllMusic();
        // Death is heard again because effects were unmuted just before, even though music is now
        // muted.
        Assert.Contains("sound: Death", PlayDeath());
        Assert.True(audio.sounds[1].source.mute);
        Assert.True(audio.muteAllTracks);
        Assert.Equal("Unmute", buttons.muteMusicText.text);
        buttons.UnMuteAllMusic();
        // Both flags are false after UnMuteAllMusic because effects were already unmuted on the
        // line above. The effects label is back to Mute.
        Assert.False(audio.sounds[1].source.mute || audio.muteAllTracks || audio.muteAllSoundEffects);
        Assert.Equal("Mute", buttons.muteSoundEffectText.text);
    }

    [Fact]
    public void StopAllTracksStopsTheMusicAndLeavesEffectsPlayable()
    {
        Build();
        AudioManager.instance.StopAllTracks();
        Assert.False(audio.sounds[1].source.isPlaying);
        Assert.Contains("sound: Death", PlayDeath());
        AudioManager.instance.Stop("Death");
        Assert.False(audio.sounds[0].source.isPlaying);
    }

    [Theory]
    [InlineData(1, 0)]
    [InlineData(0, 1)]
    public void SavedChoicesAreAppliedAtStart(int effectsMuted, int musicMuted)
    {
        // Each case mutes one of the two groups through the saved prefs, one entry per line: key,
        // type tag and value, separated by tabs. The other group must still be heard.
        Build("SoundEffectMute\ti\t" + effectsMuted + "\nMusicMute\ti\t" + musicMuted + "\n");
        Assert.Equal(musicMuted == 0, Said().Contains("sound: Music"));
        Assert.Equal(effectsMuted == 0, PlayDeath().Contains("sound: Death"));
        Assert.Equal(effectsMuted == 1, audio.muteAllSoundEffects);
        Assert.Equal(musicMuted == 1, audio.muteAllTracks);
    }

    [Fact]
    public void AnUnknownNameIsLoggedAndNothingElse()
    {
        Build();
        Said();
        AudioManager.instance.Play("Trumpet");
        AudioManager.instance.Stop("Trumpet");
        Engine.Frame();
        // Play and Stop each log once, and the frame adds nothing. Carriage returns are stripped
        // so the check holds with any line ending.
        Assert.Equal("Sound: Trumpet not found!\nSound: Trumpet not found!\n", Said().Replace("\r", ""));
    }
}
