using Un4seen.Bass;

namespace JalroRix.Engine;

/// <summary>
/// Plays one file at a time through BASS: the question media or the music playlist. Fades slide
/// the stream's volume; a fade-out pauses or stops the stream once its slide is over.
/// </summary>
internal sealed class AudioPlayer : IDisposable
{
    private readonly object _sync = new();
    private int _stream;
    private string? _path;
    private int _volume = 100;
    private bool _playing;
    private bool _paused;
    // Counts the commands, so the end of a fade-out that a later command overtook is dropped.
    private int _commands;

    /// <summary>Both players share the default device, opened once.</summary>
    static AudioPlayer() => Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_DEFAULT, 0);

    /// <summary>0 to 100; a playing stream takes a new value at once.</summary>
    public int Volume
    {
        get => _volume;
        set
        {
            lock (_sync)
            {
                _volume = Math.Clamp(value, 0, 100);
                if (_playing) Bass.BASS_ChannelSetAttribute(_stream, BASSAttribute.BASS_ATTRIB_VOL, _volume / 100f);
            }
        }
    }

    public bool HasMedia => _stream != 0;
    public bool IsPaused => _paused;
    /// <summary>Playing was asked for and the stream has run to its end.</summary>
    public bool HasEnded => _playing && Bass.BASS_ChannelIsActive(_stream) == BASSActive.BASS_ACTIVE_STOPPED;
    public double DurationSeconds => Seconds(Bass.BASS_ChannelGetLength(_stream));
    public double PositionSeconds => Seconds(Bass.BASS_ChannelGetPosition(_stream));
    /// <summary>The position as a fraction of the length, 0 to 1.</summary>
    public double Progress => DurationSeconds is > 0 and var duration ? PositionSeconds / duration : 0;

    /// <summary>
    /// Opens the file; null or a file BASS cannot open leaves the player empty. The paused file
    /// itself stays open, so playing it again resumes where it paused.
    /// </summary>
    public void Load(string? path)
    {
        lock (_sync)
        {
            if (_paused && string.Equals(path, _path, StringComparison.OrdinalIgnoreCase)) return;
            Close();
            _path = path;
            if (path != null) _stream = Bass.BASS_StreamCreateFile(path, 0, 0, default);
        }
    }

    /// <summary>
    /// Plays on from the position, or from the start when asked to restart or at the end. A
    /// fade-in rises to the volume over the seconds, from silence or, in a fade-out that is still
    /// sounding, from where that fade has got to.
    /// </summary>
    public void Play(bool restart, int fadeInSeconds)
    {
        lock (_sync)
        {
            if (_stream == 0) return;
            _commands++;
            var active = Bass.BASS_ChannelIsActive(_stream);
            if (fadeInSeconds > 0)
            {
                if (active != BASSActive.BASS_ACTIVE_PLAYING) Bass.BASS_ChannelSetAttribute(_stream, BASSAttribute.BASS_ATTRIB_VOL, 0);
                Bass.BASS_ChannelSlideAttribute(_stream, BASSAttribute.BASS_ATTRIB_VOL, _volume / 100f, fadeInSeconds * 1000);
            }
            else
            {
                Bass.BASS_ChannelSetAttribute(_stream, BASSAttribute.BASS_ATTRIB_VOL, _volume / 100f);
            }
            var ended = active == BASSActive.BASS_ACTIVE_STOPPED && Bass.BASS_ChannelGetPosition(_stream) >= Bass.BASS_ChannelGetLength(_stream);
            Bass.BASS_ChannelPlay(_stream, restart || ended);
            _playing = true;
            _paused = false;
        }
    }

    /// <summary>Pauses a playing stream at once, or after fading out over the seconds.</summary>
    public void Pause(int fadeOutSeconds)
    {
        lock (_sync)
        {
            if (!_playing) return;
            _playing = false;
            _paused = true;
            FadeOutThen(fadeOutSeconds, () => Bass.BASS_ChannelPause(_stream));
        }
    }

    /// <summary>
    /// Stops at once, or a playing stream after fading out over the seconds; the position then
    /// goes back to the start.
    /// </summary>
    public void Stop(int fadeOutSeconds)
    {
        lock (_sync)
        {
            if (_stream == 0) return;
            var seconds = _playing ? fadeOutSeconds : 0;
            _playing = false;
            _paused = false;
            FadeOutThen(seconds, () =>
            {
                Bass.BASS_ChannelStop(_stream);
                Bass.BASS_ChannelSetPosition(_stream, 0, BASSMode.BASS_POS_BYTES);
            });
        }
    }

    /// <summary>Moves to a fraction (0 to 1) of the length.</summary>
    public void Seek(double fraction)
    {
        lock (_sync)
        {
            if (_stream == 0) return;
            var length = Bass.BASS_ChannelGetLength(_stream);
            Bass.BASS_ChannelSetPosition(_stream, (long)(length * Math.Clamp(fraction, 0, 1)), BASSMode.BASS_POS_BYTES);
        }
    }

    public void Dispose()
    {
        lock (_sync) Close();
    }

    private void FadeOutThen(int seconds, Action end)
    {
        var command = ++_commands;
        if (seconds <= 0)
        {
            end();
            return;
        }
        Bass.BASS_ChannelSlideAttribute(_stream, BASSAttribute.BASS_ATTRIB_VOL, 0, seconds * 1000);
        _ = Task.Delay(TimeSpan.FromSeconds(seconds)).ContinueWith(_ =>
        {
            lock (_sync)
                if (command == _commands) end();
        }, TaskScheduler.Default);
    }

    private void Close()
    {
        _commands++;
        if (_stream != 0) Bass.BASS_StreamFree(_stream);
        _stream = 0;
        _path = null;
        _playing = false;
        _paused = false;
    }

    private double Seconds(long bytes) => _stream == 0 || bytes < 0 ? 0 : Bass.BASS_ChannelBytes2Seconds(_stream, bytes);
}
