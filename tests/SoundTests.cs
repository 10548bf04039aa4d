using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    static readonly string[] Effects = { "comics_1", "comics_2", "comics_3", "shield", "tip" };

    static AudioSource[] Playing(string clip)
    {
        return Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>().Where(s => s.clip.name == clip && s.isPlaying).ToArray();
    }

    [Fact]
    public void EffectsAreCappedUnlessImportantAndStopFreesASlot()
    {
        Start("Level1");
        var sound = SoundManager.SharedManager;
        foreach (string clip in Effects)
        {
            sound.PlayEffect2D(clip);
        }
        Assert.Equal(new[] { 1, 1, 1, 1, 0 }, Effects.Select(c => Playing(c).Length));
        sound.PlayEffect2D("step_left", 1, true);
        Assert.Single(Playing("step_left"));
        sound.StopEffect("comics_1");
        Assert.Empty(Playing("comics_1"));
        sound.PlayEffect2D("tip");
        Assert.Single(Playing("tip"));
    }

    [Fact]
    public void PlayingClipIsNotRestartedAndFinishedSourcesAreReused()
    {
        Start("Level1");
        var sound = SoundManager.SharedManager;
        sound.PlayEffect2D("tip");
        sound.PlayEffect2D("tip");
        var source = Assert.Single(Playing("tip"));
        Host.Run(1.6f);
        Assert.Empty(Playing("tip"));
        foreach (string clip in new[] { "tip", "shield", "comics_1", "comics_2" })
        {
            sound.PlayEffect2D(clip);
        }
        Assert.Same(source, Assert.Single(Playing("tip")));
        Assert.Single(Playing("comics_2"));
    }

    [Fact]
    public void LevelMusicFadesInAndMovesToTheNextClipAfterOne()
    {
        Start("Level1");
        var music = SoundManager.SharedManager.GetComponent<AudioSource>();
        string first = music.clip.name;
        Assert.StartsWith("level_", first);
        Host.Run(0.5f);
        Assert.InRange(music.volume, 0.4f, 0.6f);
        Host.Run(11.05f);
        Assert.Equal(first, music.clip.name);
        Assert.InRange(music.volume, 0.3f, 0.7f);
        Host.Run(2);
        Assert.StartsWith("level_", music.clip.name);
        Assert.NotEqual(first, music.clip.name);
        Assert.Equal(1, music.volume);
        Assert.True(music.isPlaying);
    }
}
