/*
 * Plays a slide video by running the bundled ffmpeg.exe as a child process. ffmpeg fits the first
 * video stream into 1280x768 at 30 fps and writes raw BGR0 frames to its stdout. A pump task reads
 * one whole frame at a time, writes it into a shared frame buffer whose name is exposed as
 * Channel, and paces itself to about 30 frames per second. Open may be called only once per
 * instance; it starts the worker, a stderr drain and the pump. Pause and Play flip a flag that the
 * pump polls, and Ended and Failed are raised on the dispatcher that created the object. Dispose
 * cancels, kills the process tree and waits with time limits before releasing resources.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using DalveBex.SlideshowVideo;

namespace JalroRix.Engine;

// One decoded frame is shared; scaling, raw buffering and stream ownership stay in a
// separate worker process outside WPF. A cooperative stop plus bounded kill are the
// shutdown guarantee.
internal sealed class IsolatedSlideVideo : IDisposable
{
    private readonly SharedVideoFrames _frames = new(null);
    private readonly CancellationTokenSource _stop = new();
    /// <summary>
    /// This captures the constructing thread's dispatcher, which Post uses for Ended and Failed, so
    /// the object should be created on the UI thread that handles those events.
    /// </summary>
    private readonly Dispatcher _dispatcher = Dispatcher.CurrentDispatcher;
    /// <summary>
    /// RunContinuationsAsynchronously stops code awaiting FirstFrame from running inline on the
    /// pump's thread when TrySetResult is called.
    /// </summary>
    private readonly TaskCompletionSource _firstFrame = new(TaskCreationOptions.RunContinuationsAsynchronously);
    private static readonly object LogGate = new();

    private static void Log(string message)
    {
        try
        {
            lock (LogGate)
            {
                var path = Path.Combine(AppPaths.Root, "slideshow-video.log");
                // When the log passes 262144 bytes (256 KiB), it is renamed to .previous,
                // replacing any older copy, so at most one old log is kept.
                if (File.Exists(path) && new FileInfo(path).Length > 262144)
                {
                    File.Move(path, path + ".previous", overwrite: true);
                }

                File.AppendAllText(path, $"{DateTime.Now:O} {message}{Environment.NewLine}");
            }
        }
        catch (IOException) { }
        catch (UnauthorizedAccessException) { }
    }
    private Process? _worker;
    private DecoderJob? _job;
    private Task? _pump;
    private Task? _stderr;
    /// <summary>
    /// These flags are set from the UI thread and read by the pump and Post callbacks, hence
    /// volatile.
    /// </summary>
    private volatile bool _paused;
    private volatile bool _disposed;
    private string _error = string.Empty;

    internal string Channel => _frames.Name;
    internal int WorkerId => _worker?.Id ?? 0;
    internal long PresentedFrames { get; private set; }
    internal event Action? Ended;
    internal event Action<string>? Failed;

    internal Task FirstFrame => _firstFrame.Task;

    internal void Open(string path, bool holdFirst = true)
    {
        // Each instance is single-use, and a second Open throws; create a new instance for another
        // video.
        if (_worker is not null) throw new InvalidOperationException("Decoder already opened.");
        var ffmpeg = Path.Combine(AppContext.BaseDirectory, "MediaRuntime", "ffmpeg.exe");
        if (!File.Exists(ffmpeg)) throw new FileNotFoundException("The slideshow video component is missing. Repair or reinstall GarriVia.");
        var info = new ProcessStartInfo(ffmpeg)
        {
            UseShellExecute = false,
            CreateNoWindow = true,
            WindowStyle = ProcessWindowStyle.Hidden,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            RedirectStandardInput = true,
        };
        // bgr0 gives 4 bytes per pixel, so one 1280x768 frame is 3,932,160 bytes. The pump reads
        // exactly SharedVideoFrames.FrameBytes per frame, so the two sizes must agree or frames
        // will shear. For example, a 1920x1080 source scales to 1280x720 and gets 24 rows of
        // padding above and below.
        foreach (var argument in new[]
        {
            "-nostdin", "-hide_banner", "-loglevel", "error", "-threads", "2", "-filter_threads", "1",
            "-i", Path.GetFullPath(path), "-map", "0:v:0", "-an", "-sn", "-dn",
            // Preserve the complete desktop-authored frame: fit, centre and pad instead of cropping.
            "-vf", "scale=1280:768:force_original_aspect_ratio=decrease,pad=1280:768:(ow-iw)/2:(oh-ih)/2,fps=30", "-pix_fmt", "bgr0",
            "-threads", "2", "-f", "rawvideo", "pipe:1",
        })
        {
            info.ArgumentList.Add(argument);
        }
        try
        {
            _worker = Process.Start(info) ?? throw new IOException("The decoder did not start.");
            _job = new DecoderJob(_worker);
            Log($"OPEN pid={_worker.Id} slide={Path.GetFileName(path)}");
            _worker.StandardInput.Close();
            // Redirected stderr is drained continuously so ffmpeg cannot block on a full pipe.
            // Only the last 2048 characters are kept.
            _stderr = Task.Run(async () =>
            {
                var chars = new char[1024];
                while (!_stop.IsCancellationRequested)
                {
                    var read = await _worker.StandardError.ReadAsync(chars.AsMemory(), _stop.Token).ConfigureAwait(false);
                    if (read == 0)
                    {
                        break;
                    }

                    _error += new string(chars, 0, read);
                    if (_error.Length > 2048) _error = _error[^2048..];
                }
            });
            // The flag is set before the pump starts, but a pause only takes effect once
            // PresentedFrames > 0, so with holdFirst the first frame is still shown and then held.
            _paused = holdFirst;
            _pump = Task.Run(PumpAsync);
        }
        catch
        {
            Dispose();
            throw;
        }
    }

    // Holds the last committed frame; resume continues from the worker's next raw frame without reseeking.
    internal void Pause() => _paused = true;
    internal void Play() => _paused = false;

    private async Task PumpAsync()
    {
        try
        {
            var pixels = new byte[SharedVideoFrames.FrameBytes];
            while (!_stop.IsCancellationRequested)
            {
                if (_paused && PresentedFrames > 0)
                {
                    await Task.Delay(20, _stop.Token).ConfigureAwait(false);
                    continue;
                }
                var started = Stopwatch.GetTimestamp();
                // Each frame read gets its own 4-second timeout, linked to _stop. If the timeout
                // fires without _stop, the general catch reports that the decoder stopped
                // responding.
                using var read = CancellationTokenSource.CreateLinkedTokenSource(_stop.Token);
                read.CancelAfter(TimeSpan.FromSeconds(4));
                var filled = 0;
                // Pipe reads can return partial chunks, so reading loops until one complete frame
                // is buffered.
                while (filled < pixels.Length)
                {
                    var count = await _worker!.StandardOutput.BaseStream.ReadAsync(pixels.AsMemory(filled), read.Token).ConfigureAwait(false);
                    // A zero-byte read means ffmpeg closed stdout. The code waits up to 2 s for
                    // the exit, then treats a partial frame, zero frames in total or a non-zero
                    // exit code as failure; otherwise the video ended normally.
                    if (count == 0)
                    {
                        await _worker.WaitForExitAsync(_stop.Token).WaitAsync(TimeSpan.FromSeconds(2)).ConfigureAwait(false);
                        if (filled != 0 || PresentedFrames == 0 || _worker.ExitCode != 0)
                        {
                            throw new IOException("The video could not be decoded. Choose another slide or retry.");
                        }

                        Post(() => Ended?.Invoke());
                        Log($"END pid={_worker.Id} frames={PresentedFrames}");
                        return;
                    }

                    filled += count;
                }

                _frames.Write(pixels);
                PresentedFrames++;
                _firstFrame.TrySetResult();
                // The frame budget is 1000/30 ≈ 33.3 ms. If reading took 10 ms, the pump waits
                // about 23.3 ms; if reading took longer than the budget, it does not wait.
                var wait = 1000.0 / 30 - Stopwatch.GetElapsedTime(started).TotalMilliseconds;
                if (wait > 0) await Task.Delay(TimeSpan.FromMilliseconds(wait), _stop.Token).ConfigureAwait(false);
            }
        }
        catch (OperationCanceledException) when (_stop.IsCancellationRequested)
        {
            // The owner is closing; their cancellation is not a user-visible failure.
        }
        catch (Exception exception)
        {
            var message = exception is OperationCanceledException
                ? "The video decoder stopped responding. Choose another slide or retry."
                : exception.Message;
            // FirstFrame is faulted here so callers awaiting it do not wait forever; this does
            // nothing if a frame was already presented.
            _firstFrame.TrySetException(new IOException(message));
            Log($"FAIL pid={WorkerId} {message}");
            KillWorker();
            Post(() => Failed?.Invoke(message));
        }
    }

    private void Post(Action action)
    {
        // _disposed is checked both when posting and when the callback runs, so a callback queued
        // just before Dispose does not fire after it.
        if (!_disposed) _dispatcher.BeginInvoke(() => { if (!_disposed) action(); });
    }

    private void KillWorker()
    {
        try
        {
            // entireProcessTree also ends any processes ffmpeg started; the catches cover a
            // process that has already exited or cannot be accessed.
            if (_worker is { HasExited: false }) _worker.Kill(entireProcessTree: true);
        }
        catch (InvalidOperationException) { }
        catch (System.ComponentModel.Win32Exception) { }
    }

    /// <summary>
    /// The order matters: mark disposed, cancel, kill, then wait for the pump (2 s), the stderr
    /// reader (1 s) and the process (1.5 s). The shared frames are released only after those waits,
    /// so the pump is unlikely to still be writing. Each wait is bounded.
    /// </summary>
    public void Dispose()
    {
        if (_disposed) return;
        _disposed = true;
        Log($"CLOSE pid={WorkerId} frames={PresentedFrames}");
        _stop.Cancel();
        _firstFrame.TrySetCanceled();
        KillWorker();
        _job?.Dispose();
        try { _pump?.Wait(TimeSpan.FromSeconds(2)); } catch (AggregateException) { }
        try { _stderr?.Wait(TimeSpan.FromSeconds(1)); } catch (AggregateException) { }
        try { if (_worker is { HasExited: false }) _worker.WaitForExit(1500); }
        catch (InvalidOperationException) { }
        catch (System.ComponentModel.Win32Exception) { }
        _worker?.Dispose();
        _frames.Dispose();
        _stop.Dispose();
    }
}
