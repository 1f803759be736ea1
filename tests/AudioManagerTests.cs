/*
 * Drives AudioManager through its background playlist and its interface sounds. The constructor
 * builds one object with two AudioSources and fills the manager's fields by name through Set. It
 * then runs one frame, so a track is already playing before any test starts. Tests step the loop
 * with Run or PlayerLoop.Frame and read the music source's clip, the selected index and the repeat
 * and shuffle states.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// AudioManager with three 0.25 s tracks on its own music source and a second source for the
/// interface sounds.
/// </summary>
public class AudioManagerTests : SceneTest
{
    readonly AudioClip[] tracks = { Tone(220f, 0.25f), Tone(330f, 0.25f), Tone(440f, 0.25f) };
    /// <summary>
    /// Separate calls give separate clips, so Assert.Same can tell every selection and action sound
    /// apart.
    /// </summary>
    readonly AudioClip[] selections = Sounds(), actions = Sounds();
    readonly AudioClip click = Tone(1000f, 0.1f), slush = Tone(300f, 0.1f);
    readonly AudioSource music, ui;
    readonly AudioManager manager;

    public AudioManagerTests()
    {
        GameObject audio = new GameObject("AudioManager");
        music = audio.AddComponent<AudioSource>();
        ui = audio.AddComponent<AudioSource>();
        manager = audio.AddComponent<AudioManager>().Set("bgAudioSource", music).Set("seconderyAudioSource", ui)
            .Set("bgMusics", tracks).Set("buttonClickSound", click).Set("slushSound", slush)
            .Set("playerSelectionSounds", selections).Set("playerActionSounds", actions);
        // This single frame is why the first test already finds music playing.
        PlayerLoop.Frame();
    }

    static AudioClip[] Sounds()
    {
        // i runs from 1 to 4, giving 500, 1000, 1500 and 2000 Hz.
        return Enumerable.Range(1, 4).Select(i => Tone(500f * i, 0.1f)).ToArray();
    }

    [Fact]
    public void ATrackPlaysAtStartAndTheEndedOneGivesWayToThePrevious()
    {
        Assert.True(music.isPlaying);
        Assert.Same(tracks[manager.GetSelectedBGSound()], music.clip);
        // Track 0 lasts 0.25 s, so it ends within the 0.4 s run, and the previous track, wrapping
        // round to 2, follows. Track 2 ends at 0.5 s, so the next 0.25 s reaches track 1.
        manager.playBGAudio(0);
        Run(0.4f);
        Assert.Same(tracks[2], music.clip);
        Run(0.25f);
        Assert.Same(tracks[1], music.clip);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void RepeatReplaysAndShuffleChoosesAnyTrackAndTheyStayExclusive()
    {
        int repeated = manager.GetSelectedBGSound();
        // EDRepeate toggles repeat and returns the new state. The 0.6 s run spans more than two
        // track lengths, yet the index stays the same.
        Assert.True(manager.EDRepeate());
        Run(0.6f);
        Assert.Equal(repeated, manager.GetSelectedBGSound());
        Assert.True(music.isPlaying);

        // Turning shuffle on must turn repeat off.
        Assert.True(manager.EDShuffle());
        Assert.False(manager.GetRepeatState());
        List<int> picks = new List<int>();
        // 640 frames cover many 0.25 s track endings, and only changes of track are recorded.
        for (int frame = 0; frame < 40 * 16; frame++)
        {
            PlayerLoop.Frame();
            if (picks.Count == 0 || picks[picks.Count - 1] != manager.GetSelectedBGSound())
            {
                picks.Add(manager.GetSelectedBGSound());
            }
        }
        // Stepping back only, the playlist would never go to the next track.
        Assert.Contains(picks.Zip(picks.Skip(1)), pick => pick.Second == (pick.First + 1) % 3);

        // Turning repeat on clears shuffle. Toggling repeat again turns it off and leaves shuffle
        // off.
        Assert.True(manager.EDRepeate());
        Assert.False(manager.GetShuffleState());
        Assert.False(manager.EDRepeate());
        Assert.False(manager.GetShuffleState());
    }

    [Fact]
    public void NextAndPreviousWrapAround()
    {
        // From 2, next wraps to 0. Two steps back go from 0 to 2 and then to 1, and the clip
        // follows the index.
        manager.playBGAudio(2);
        manager.gameObject.SendMessage("NextBGAudio");
        Assert.Equal(0, manager.GetSelectedBGSound());
        manager.gameObject.SendMessage("PreviousAudio");
        manager.gameObject.SendMessage("PreviousAudio");
        Assert.Equal(1, manager.GetSelectedBGSound());
        Assert.Same(tracks[1], music.clip);
    }

    [Fact]
    public void InterfaceSoundsPlayTheirClipOnTheSecondSource()
    {
        // The selection and action sounds are played from a separate ionActionSoudsController
        // object, but the test still expects them on the manager's second source.
        GameObject controller = Script<ionActionSoudsController>().gameObject;
        (GameObject button, string method, AudioClip clip)[] sounds =
        {
            (manager.gameObject, "ButtonClick", click), (manager.gameObject, "PlaySlushSound", slush),
            (controller, "PlaySelectionSound3", selections[2]), (controller, "PlayActionSound1", actions[0]),
        };
        // PlaySelectionSound3 expects index 2 and PlayActionSound1 expects index 0, so the numbers
        // in these method names count from 1.
        foreach ((GameObject button, string method, AudioClip clip) in sounds)
        {
            button.SendMessage(method);
            Assert.Same(clip, ui.clip);
            Assert.True(ui.isPlaying);
        }
        // Interface sounds must leave the music source's clip alone.
        Assert.Same(tracks[manager.GetSelectedBGSound()], music.clip);
    }
}
