using GarriVia.My;
using JalroRix.Engine;

namespace JalroRix.Tests;

public sealed class AudioTests : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory("jalrorix-audio-").FullName;
    private readonly AudioPlayer _player = new();
    private readonly string _track;

    public AudioTests()
    {
        _track = WriteWav(Path.Combine(_folder, "track.wav"), seconds: 2);
        _player.Load(_track);
    }

    public void Dispose()
    {
        _player.Dispose();
        Directory.Delete(_folder, recursive: true);
    }

    [Fact]
    public void QuestionMediaLoadsAndSeeks()
    {
        Assert.True(_player.HasMedia);
        Assert.Equal(2, _player.DurationSeconds, 2);
        Assert.Equal(0, _player.PositionSeconds);

        _player.Seek(0.25);
        Assert.Equal(0.25, _player.Progress, 2);
        Assert.Equal(0.5, _player.PositionSeconds, 2);

        _player.Load(Path.Combine(_folder, "missing.wav"));
        Assert.False(_player.HasMedia);
        Assert.Equal(0, _player.Progress);
    }

    [Fact]
    public void PlayWithFadeInRuns()
    {
        _player.Volume = 40;
        _player.Play(restart: false, fadeInSeconds: 1);
        Thread.Sleep(200);
        Assert.InRange(_player.PositionSeconds, 0.1, 1.5);
        Assert.Equal(40, _player.Volume);
        Assert.False(_player.IsPaused);
    }

    /// <summary>
    /// The engine loads the track again before every play; a paused track resumes where it was,
    /// also when play comes during the pause's fade-out, whose end must then not pause it.
    /// </summary>
    [Fact]
    public void PauseAndResume()
    {
        _player.Play(restart: false, fadeInSeconds: 0);
        Thread.Sleep(100);
        _player.Pause(0);
        var paused = _player.PositionSeconds;
        Thread.Sleep(100);
        Assert.True(_player.IsPaused);
        Assert.Equal(paused, _player.PositionSeconds);

        _player.Load(_track);
        _player.Play(restart: false, fadeInSeconds: 0);
        Assert.InRange(_player.PositionSeconds, paused, paused + 0.1);
        _player.Pause(1);
        _player.Load(_track);
        _player.Play(restart: false, fadeInSeconds: 1);
        Thread.Sleep(1200);
        var position = _player.PositionSeconds;
        Thread.Sleep(100);
        Assert.False(_player.IsPaused);
        Assert.True(_player.PositionSeconds > position);
    }

    [Fact]
    public void StopFadesOutThenRewinds()
    {
        _player.Play(restart: false, fadeInSeconds: 0);
        _player.Stop(1);
        Thread.Sleep(300);
        Assert.True(_player.PositionSeconds > 0.2);
        Thread.Sleep(1200);
        Assert.Equal(0, _player.PositionSeconds);
        Assert.True(_player.HasMedia);
        Assert.False(_player.HasEnded);
    }

    [Fact]
    public void TrackPlayedToItsEndHasEndedAndPlaysAgainFromTheStart()
    {
        _player.Seek(0.9);
        _player.Play(restart: false, fadeInSeconds: 0);
        Assert.False(_player.HasEnded);
        Thread.Sleep(400);
        Assert.True(_player.HasEnded);
        Assert.Equal(1, _player.Progress);

        _player.Play(restart: false, fadeInSeconds: 0);
        Thread.Sleep(100);
        Assert.False(_player.HasEnded);
        Assert.InRange(_player.PositionSeconds, 0.05, 1.5);
    }

    [Fact]
    public void FadeOptionsSaveAndLoadBackClamped()
    {
        var settings = MySettings.Default;
        try
        {
            var options = new MusicFadeOptionsState { FadeInSeconds = 3, FadeInFromPause = false, FadeInOnStart = true, FadeOutSeconds = 4, FadeOutEnabled = false };
            options.SaveCurrent();
            settings.Reload();
            Assert.Equal(options, MusicFadeOptionsState.LoadCurrent());

            settings.music_fade_in_value = 9;
            settings.music_fade_out_value = 0;
            settings.Save();
            settings.Reload();
            var clamped = MusicFadeOptionsState.LoadCurrent();
            Assert.Equal((5, 1), (clamped.FadeInSeconds, clamped.FadeOutSeconds));
        }
        finally
        {
            settings.Reset();
        }
    }

    /// <summary>A silent 16-bit mono WAV at 8 kHz.</summary>
    private static string WriteWav(string path, int seconds)
    {
        const int rate = 8000;
        var data = rate * 2 * seconds;
        using var writer = new BinaryWriter(File.Create(path));
        writer.Write("RIFF"u8); writer.Write(36 + data); writer.Write("WAVE"u8);
        writer.Write("fmt "u8); writer.Write(16); writer.Write((short)1); writer.Write((short)1);
        writer.Write(rate); writer.Write(rate * 2); writer.Write((short)2); writer.Write((short)16);
        writer.Write("data"u8); writer.Write(data); writer.Write(new byte[data]);
        return path;
    }
}
