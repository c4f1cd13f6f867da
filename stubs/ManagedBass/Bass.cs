// A stand-in for ManagedBass, the .NET wrapper of the BASS native audio library, which no package
// registry serves (and whose native library drives a sound device). It holds only the members that
// Un4seen/Bass/Un4seen.Bass.cs calls and keeps real stream state: a handle per opened file, the
// length read from the file itself (TagLibSharp), a position that advances with the clock while
// playing, pause and stop, and the volume attribute with its slide. It plays no sound.
using System.Diagnostics;
using System.IO;

namespace ManagedBass;

internal static class Bass
{
    private static readonly object Sync = new();
    private static readonly Dictionary<int, Channel> Channels = [];
    private static bool _initialized;
    private static double _volume = 1;
    private static int _nextHandle;

    [ThreadStatic]
    private static Errors _lastError;

    /// <summary>The error code of the last call on this thread.</summary>
    public static Errors LastError => _lastError;

    public static bool Init(int device, int frequency, DeviceInitFlags flags, IntPtr window, IntPtr clsid)
    {
        lock (Sync)
        {
            if (_initialized) return Fail(Errors.Already);
            _initialized = true;
            return Ok();
        }
    }

    /// <summary>Frees every stream along with the device.</summary>
    public static bool Free()
    {
        lock (Sync)
        {
            if (!_initialized) return Fail(Errors.Init);
            Channels.Clear();
            _initialized = false;
            return Ok();
        }
    }

    /// <summary>Buffer sizes mean nothing without a sound device: accepted, changing nothing.</summary>
    public static bool Configure(Configuration option, int value) => Ok();

    /// <summary>The output volume, 0 to 1; -1 when the device is not initialized.</summary>
    public static double Volume
    {
        get { lock (Sync) return _initialized ? Ok(_volume) : Fail(-1.0, Errors.Init); }
        set
        {
            lock (Sync)
            {
                if (!_initialized) Fail(Errors.Init);
                else if (value < 0 || value > 1) Fail(Errors.Parameter);
                else { _volume = value; Ok(); }
            }
        }
    }

    /// <summary>
    /// Opens the whole file whatever offset, length and flags say. The length comes from the
    /// file's own duration and format, counted in 16-bit sample bytes as BASS decodes them.
    /// </summary>
    public static int CreateStream(string file, long offset, long length, BassFlags flags)
    {
        lock (Sync)
        {
            if (!_initialized) return Fail(0, Errors.Init);
            if (!File.Exists(file)) return Fail(0, Errors.FileOpen);
            TagLib.Properties properties;
            try
            {
                using var tags = TagLib.File.Create(file);
                properties = tags.Properties;
            }
            catch (Exception exception) when (exception is TagLib.UnsupportedFormatException or TagLib.CorruptFileException or IOException)
            {
                return Fail(0, Errors.FileFormat);
            }
            if (properties is not { AudioSampleRate: > 0, AudioChannels: > 0 })
                return Fail(0, Errors.FileFormat);
            var blockAlign = properties.AudioChannels * 2;
            var bytesPerSecond = properties.AudioSampleRate * blockAlign;
            var handle = ++_nextHandle;
            Channels[handle] = new Channel
            {
                BytesPerSecond = bytesPerSecond,
                Length = (long)(properties.Duration.TotalSeconds * bytesPerSecond) / blockAlign * blockAlign
            };
            return Ok(handle);
        }
    }

    public static bool StreamFree(int handle)
    {
        lock (Sync) return Channels.Remove(handle) ? Ok() : Fail(Errors.Handle);
    }

    /// <summary>Plays from the current position, or from the start when restart is set.</summary>
    public static bool ChannelPlay(int handle, bool restart)
    {
        lock (Sync)
        {
            if (!TryGet(handle, out var stream)) return Fail(Errors.Handle);
            if (restart) stream.Position = 0;
            stream.State = PlaybackState.Playing;
            stream.Since = Stopwatch.GetTimestamp();
            return Ok();
        }
    }

    public static bool ChannelPause(int handle)
    {
        lock (Sync)
        {
            if (!TryGet(handle, out var stream)) return Fail(Errors.Handle);
            if (stream.State != PlaybackState.Playing) return Fail(Errors.NotPlaying);
            stream.State = PlaybackState.Paused;
            return Ok();
        }
    }

    /// <summary>Stops the channel; the position stays where it was.</summary>
    public static bool ChannelStop(int handle)
    {
        lock (Sync)
        {
            if (!TryGet(handle, out var stream)) return Fail(Errors.Handle);
            stream.State = PlaybackState.Stopped;
            return Ok();
        }
    }

    /// <summary>A stream that played to its end reads as stopped.</summary>
    public static PlaybackState ChannelIsActive(int handle)
    {
        lock (Sync) return TryGet(handle, out var stream) ? Ok(stream.State) : Fail(PlaybackState.Stopped, Errors.Handle);
    }

    public static long ChannelGetLength(int handle, PositionFlags mode)
    {
        lock (Sync)
        {
            if (!TryGet(handle, out var stream)) return Fail(-1L, Errors.Handle);
            return mode == PositionFlags.Bytes ? Ok(stream.Length) : Fail(-1L, Errors.NotAvailable);
        }
    }

    public static long ChannelGetPosition(int handle, PositionFlags mode)
    {
        lock (Sync)
        {
            if (!TryGet(handle, out var stream)) return Fail(-1L, Errors.Handle);
            return mode == PositionFlags.Bytes ? Ok(stream.Position) : Fail(-1L, Errors.NotAvailable);
        }
    }

    /// <summary>A position past the end of the stream is refused.</summary>
    public static bool ChannelSetPosition(int handle, long position, PositionFlags mode)
    {
        lock (Sync)
        {
            if (!TryGet(handle, out var stream)) return Fail(Errors.Handle);
            if (mode != PositionFlags.Bytes) return Fail(Errors.NotAvailable);
            if (position < 0 || position > stream.Length) return Fail(Errors.Position);
            stream.Position = position;
            stream.Since = Stopwatch.GetTimestamp();
            return Ok();
        }
    }

    public static double ChannelBytes2Seconds(int handle, long position)
    {
        lock (Sync)
        {
            if (!TryGet(handle, out var stream)) return Fail(-1.0, Errors.Handle);
            return Ok((double)position / stream.BytesPerSecond);
        }
    }

    /// <summary>Only the volume attribute (0 to 1) is kept; setting it ends any slide.</summary>
    public static bool ChannelSetAttribute(int handle, ChannelAttribute attribute, float value)
    {
        lock (Sync)
        {
            if (!TryGet(handle, out var stream)) return Fail(Errors.Handle);
            if (attribute != ChannelAttribute.Volume) return Fail(Errors.Type);
            stream.Volume = value;
            stream.SlideMilliseconds = 0;
            return Ok();
        }
    }

    /// <summary>
    /// Starts moving the volume from its present level to the value over the milliseconds, in a
    /// straight line (the wrapper never asks for a logarithmic slide).
    /// </summary>
    public static bool ChannelSlideAttribute(int handle, ChannelAttribute attribute, float value, int time, bool logarithmic)
    {
        lock (Sync)
        {
            if (!TryGet(handle, out var stream)) return Fail(Errors.Handle);
            if (attribute != ChannelAttribute.Volume) return Fail(Errors.Type);
            stream.Volume = stream.CurrentVolume();
            stream.SlideTarget = value;
            stream.SlideStart = Stopwatch.GetTimestamp();
            stream.SlideMilliseconds = time;
            return Ok();
        }
    }

    /// <summary>
    /// Finds the stream and moves its position on by the time played since the last look; a
    /// stream that reaches its end stops there.
    /// </summary>
    private static bool TryGet(int handle, out Channel stream)
    {
        if (!Channels.TryGetValue(handle, out stream!)) return false;
        if (stream.State == PlaybackState.Playing)
        {
            var now = Stopwatch.GetTimestamp();
            var played = (long)(Stopwatch.GetElapsedTime(stream.Since, now).TotalSeconds * stream.BytesPerSecond);
            if (played > 0)
            {
                stream.Position = Math.Min(stream.Length, stream.Position + played);
                stream.Since = now;
            }
            if (stream.Position >= stream.Length) stream.State = PlaybackState.Stopped;
        }
        return true;
    }

    private static bool Ok() => Ok(true);

    private static T Ok<T>(T value)
    {
        _lastError = Errors.OK;
        return value;
    }

    private static bool Fail(Errors error) => Fail(false, error);

    private static T Fail<T>(T value, Errors error)
    {
        _lastError = error;
        return value;
    }

    private sealed class Channel
    {
        public long Length;
        public int BytesPerSecond;
        public long Position;
        public long Since;
        public PlaybackState State;
        public float Volume = 1;
        public float SlideTarget;
        public long SlideStart;
        public int SlideMilliseconds;

        /// <summary>The volume at this moment, part of the way along a running slide.</summary>
        public float CurrentVolume()
        {
            if (SlideMilliseconds <= 0) return Volume;
            var done = Math.Min(1, Stopwatch.GetElapsedTime(SlideStart).TotalMilliseconds / SlideMilliseconds);
            return (float)(Volume + (SlideTarget - Volume) * done);
        }
    }
}

internal enum DeviceInitFlags
{
    Default = 0
}

internal enum Configuration
{
    PlaybackBufferLength = 0,
    AsyncFileBufferLength = 45
}

[Flags]
internal enum BassFlags
{
    Default = 0
}

internal enum PositionFlags
{
    Bytes = 0
}

internal enum ChannelAttribute
{
    Volume = 2
}

internal enum PlaybackState
{
    Stopped = 0,
    Playing = 1,
    Paused = 3
}

internal enum Errors
{
    OK = 0,
    FileOpen = 2,
    Handle = 5,
    Position = 7,
    Init = 8,
    Already = 14,
    Type = 19,
    Parameter = 20,
    NotPlaying = 24,
    NotAvailable = 37,
    FileFormat = 41
}
