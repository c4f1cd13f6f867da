using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using System.Windows.Forms;

namespace JalroRix.Engine;

/// <summary>
/// Talks to the separate audience display program over the pipe GarriViaAudience, one JSON
/// AudienceMessage a line, and starts the program on the second screen when none is listening.
/// </summary>
internal sealed class AudienceClient : IAudienceClient
{
    private const string PipeName = "GarriViaAudience";
    private readonly SemaphoreSlim _gate = new(1, 1);
    private NamedPipeClientStream? _pipe;
    private StreamWriter? _writer;
    private Process? _display;

    /// <summary>
    /// Setting DALVEBEX_DISABLE_AUDIENCE to exactly "1" turns the audience display off.
    /// </summary>
    private static bool Disabled =>
        Environment.GetEnvironmentVariable("DALVEBEX_DISABLE_AUDIENCE") == "1";

    public bool IsAvailable => !Disabled && TryGetAudienceScreen(out _);

    /// <summary>
    /// Connects to the display, starting it if needed, and sends it a prewarm message.
    /// </summary>
    public Task<bool> EnsureStartedAsync(CancellationToken cancellationToken = default)
        => SendAsync(new AudienceMessage { Command = "prewarm" }, cancellationToken);

    /// <summary>
    /// After a failed write it reconnects once (possibly starting the display again) and retries.
    /// </summary>
    public async Task<bool> SendAsync(AudienceMessage message, CancellationToken cancellationToken = default)
    {
        if (Disabled) return false;
        var line = JsonSerializer.Serialize(message);
        await _gate.WaitAsync(cancellationToken);
        try
        {
            if (!await EnsureConnectedAsync(cancellationToken)) return false;
            if (await TryWriteAsync(line, cancellationToken)) return true;
            DisposeConnection();
            return await EnsureConnectedAsync(cancellationToken) && await TryWriteAsync(line, cancellationToken);
        }
        finally { _gate.Release(); }
    }

    public Task BlankAsync(CancellationToken cancellationToken = default)
        => SendAsync(new AudienceMessage { Command = "blank" }, cancellationToken);

    /// <summary>
    /// Tells a connected display to shut down; a display that is not connected is not started.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        await _gate.WaitAsync();
        try
        {
            if (_pipe?.IsConnected == true)
                await TryWriteAsync(JsonSerializer.Serialize(new AudienceMessage { Command = "shutdown" }), default);
            DisposeConnection();
        }
        finally { _gate.Release(); }
    }

    /// <summary>
    /// A display that is already listening is reached without looking at the screens; only
    /// starting one needs the second screen, whose full bounds it receives.
    /// </summary>
    private async Task<bool> EnsureConnectedAsync(CancellationToken cancellationToken)
    {
        if (_pipe?.IsConnected == true && _writer is not null) return true;
        DisposeConnection();
        if (await TryConnectAsync(80, cancellationToken)) return true;
        var exe = Path.Combine(AppContext.BaseDirectory, "AudienceDisplay", "DalveBexAudienceDisplay.exe");
        if (!File.Exists(exe) || !TryGetAudienceScreen(out var bounds)) return false;
        // A display still running (and perhaps still opening its pipe) is waited on, not started twice.
        if (_display is null || _display.HasExited)
        {
            var start = new ProcessStartInfo(exe)
            {
                UseShellExecute = false,
                WorkingDirectory = Path.GetDirectoryName(exe)!
            };
            start.Environment["DALVEBEX_AUDIENCE_X"] = bounds.X.ToString();
            start.Environment["DALVEBEX_AUDIENCE_Y"] = bounds.Y.ToString();
            start.Environment["DALVEBEX_AUDIENCE_WIDTH"] = bounds.Width.ToString();
            start.Environment["DALVEBEX_AUDIENCE_HEIGHT"] = bounds.Height.ToString();
            _display = Process.Start(start);
        }
        // The new process has up to six seconds to open its pipe.
        return await TryConnectAsync(6000, cancellationToken);
    }

    private async Task<bool> TryConnectAsync(int timeoutMilliseconds, CancellationToken cancellationToken)
    {
        _pipe = new NamedPipeClientStream(".", PipeName, PipeDirection.Out, PipeOptions.Asynchronous);
        try
        {
            await _pipe.ConnectAsync(timeoutMilliseconds, cancellationToken);
            // No BOM, so the first line starts directly with the JSON.
            _writer = new StreamWriter(_pipe, new UTF8Encoding(false)) { AutoFlush = true };
            return true;
        }
        catch (Exception ex) when (ex is TimeoutException or IOException)
        {
            DisposeConnection();
            return false;
        }
    }

    private async Task<bool> TryWriteAsync(string line, CancellationToken cancellationToken)
    {
        try
        {
            await _writer!.WriteLineAsync(line.AsMemory(), cancellationToken);
            return true;
        }
        catch (IOException)
        {
            return false;
        }
    }

    private void DisposeConnection()
    {
        // Each is disposed on its own so a broken pipe cannot keep the other open.
        try { _writer?.Dispose(); } catch (IOException) { }
        try { _pipe?.Dispose(); } catch (IOException) { }
        _writer = null;
        _pipe = null;
    }

    /// <summary>
    /// The audience uses the first screen, in AllScreens order, that is not the one showing the
    /// dashboard (or the primary screen before the dashboard has a window).
    /// </summary>
    private static bool TryGetAudienceScreen(out System.Drawing.Rectangle bounds)
    {
        bounds = default;
        var screens = Screen.AllScreens;
        if (screens.Length < 2) return false;
        var handle = Process.GetCurrentProcess().MainWindowHandle;
        var host = handle == IntPtr.Zero ? Screen.PrimaryScreen! : Screen.FromHandle(handle);
        var target = screens.FirstOrDefault(screen => screen.DeviceName != host.DeviceName);
        if (target is null) return false;
        bounds = target.Bounds;
        return true;
    }
}
