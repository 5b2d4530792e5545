using UnityEngine;
using Xunit;

// The scene is one per process, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of the game, each on a new arena of the example's, driven as the start drives it.
/// </summary>
public class jobs
{
    readonly arena a = arena.Build();

    [Fact]
    public void sounds_play_by_name()
    {
        Sound jump = a.audio.sounds[0];
        jump.volume = 0.5f;
        jump.pitch = 2;
        jump.loop = true;
        a.audio.Play("nosuchsound");
        Assert.Empty(AudioSource.played);
        a.audio.Play(jump.name);
        Assert.Equal(new[] { jump.clip }, AudioSource.played);
        Assert.True(jump.source.isPlaying);
        Assert.Equal((jump.clip, 0.5f, 2f, true), (jump.source.clip, jump.source.volume, jump.source.pitch, jump.source.loop));
    }
}
