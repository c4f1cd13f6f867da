using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Text.Json;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace GarriVia
{
    /// <summary>
    /// Starts and talks to the separate second-monitor audience display.
    /// The audience program has its own executable; this wrapper passes
    /// only display state over a named pipe.
    /// </summary>
    internal static class AudienceDisplayBridge
    {
        /// <summary>
        /// The audience program must serve a pipe with exactly this name.
        /// </summary>
        private const string PipeName = "GarriViaAudience";
        private static NamedPipeClientStream? _pipe;
        private static StreamWriter? _writer;
        private static Process? _displayProcess;
        /// <summary>
        /// Guards _pipe, _writer and _displayProcess. Both the warm-up worker and the UI-side calls
        /// use them.
        /// </summary>
        private static readonly object SyncRoot = new();
        private static int _warmUpStarted;
        private static int _questionDisplayStarted;

        internal static bool IsInstalled => File.Exists(GetDisplayExecutable());

        /// <summary>
        /// Starts the audience display in the background and sends it a
        /// prewarm message once a second screen is available.
        /// </summary>
        internal static void WarmUp()
        {
            // The exchange lets only the first call start the worker, even if WarmUp is called
            // again or concurrently.
            if (!IsInstalled || Interlocked.Exchange(ref _warmUpStarted, 1) != 0) return;
            ThreadPool.QueueUserWorkItem(static _ =>
            {
                // Polls up to 150 times at 100 ms intervals, about 15 s plus connect time. After
                // that it gives up without reporting anything.
                for (int attempt = 0; attempt < 150; attempt++)
                {
                    lock (SyncRoot)
                    {
                        // With a null main, the host screen comes from the dashboard handle, or
                        // else the primary screen.
                        if (HasAudienceMonitor(null) && EnsureConnected(null))
                        {
                            TryWrite(new AudienceMessage { Command = "prewarm" });
                            break;
                        }
                    }
                    // Sleeps outside the lock so sends from the UI are not held up between
                    // attempts.
                    Thread.Sleep(100);
                }
            });
        }

        internal static void PublishDisplay(Main main, bool blank)
        {
            var message = new AudienceMessage
            {
                Command = blank ? "blank" : "display",
                State = GetState(main),
                RoundInfo = main.Label_round_dalvebex.Text,
                Category = main.Label_category_dalvebex.Text,
                TimerText = main.Label_timer_dalvebex.Text,
                TimerColor = ToHex(main.Label_timer_dalvebex.ForeColor),
                Question = main.Label_question_dalvebex.Text,
                Answers = new[]
                {
                    main.Answer1_dalvebex.Text,
                    main.Answer2_dalvebex.Text,
                    main.Answer3_dalvebex.Text,
                    main.Answer4_dalvebex.Text
                },
                CorrectAnswer = main.string_13,
                FunFact = main.audienceFunFact,
                ImagePath = GetImagePath(main)
            };
            Send(message, main);
        }

        internal static void PublishTimer(Main main)
        {
            Send(new AudienceMessage
            {
                Command = "timer",
                TimerText = main.Label_timer_dalvebex.Text,
                TimerColor = ToHex(main.Label_timer_dalvebex.ForeColor)
            }, main);
        }

        internal static void PublishScoreboard(Main main)
        {
            var teams = new List<AudienceTeam>();
            // Rows must have "name", "score" and "position" columns. A missing or non-numeric
            // score or position is sent as 0.
            foreach (DataRow row in main.dataTable_0.Rows)
            {
                teams.Add(new AudienceTeam
                {
                    Name = Convert.ToString(row["name"]) ?? string.Empty,
                    Score = ToInt(row["score"]),
                    Rank = ToInt(row["position"])
                });
            }
            Send(new AudienceMessage
            {
                Command = "scoreboard",
                RoundInfo = main.Label_round_dalvebex.Text,
                Teams = teams
            }, main);
        }

        internal static void SuspendForSlideshow(Main main) { }

        internal static void ResumeAfterSlideshow(Main main) { }

        internal static void ResetForGameStart(Main main)
        {
            Interlocked.Exchange(ref _questionDisplayStarted, 0);
            Send(new AudienceMessage { Command = "blank" }, main);
        }

        internal static void BeginQuestionDisplay()
        {
            Interlocked.Exchange(ref _questionDisplayStarted, 1);
        }

        /// <summary>
        /// Checks for a second monitor immediately before connecting to the
        /// audience display.
        /// </summary>
        internal static bool TryPrepareQuestionDisplay(Main main, out string errorMessage)
        {
            errorMessage = string.Empty;
            if (!IsInstalled)
            {
                errorMessage = "The audience display program is missing.";
                return false;
            }
            if (!HasAudienceMonitor(main))
            {
                errorMessage = "No second screen is available for the audience display.";
                return false;
            }
            // Locked so this connection attempt cannot interleave with the warm-up worker or a
            // send.
            lock (SyncRoot)
            {
                if (!EnsureConnected(main))
                {
                    errorMessage = "The audience display could not be opened on the second screen.";
                    return false;
                }
                Interlocked.Exchange(ref _questionDisplayStarted, 1);
                return true;
            }
        }

        internal static void Shutdown()
        {
            lock (SyncRoot)
            {
                TryWrite(new AudienceMessage { Command = "shutdown" });
                DisposeConnection();
            }
        }

        private static string GetState(Main main)
        {
            // The match is case-insensitive. bool_13 is tested before bool_12, so when both are
            // set the tiebreaker state wins.
            bool answer = string.Equals(main.string_23, "show_answer", StringComparison.OrdinalIgnoreCase);
            if (main.bool_13)
                return answer ? "tiebreaker-answer" : "tiebreaker-question";
            if (main.bool_12)
                return answer ? "bonus-answer" : "bonus-question";
            return answer ? "answer" : "question";
        }

        private static string GetImagePath(Main main)
        {
            // Nothing in the bool_13 path sends an image.
            if (main.bool_13) return string.Empty;
            // string_21 is sent only if the file exists at the moment of sending.
            if (main.bool_12 && main.bool_11 &&
                string.Equals(main.string_23, "show_question", StringComparison.OrdinalIgnoreCase) &&
                !string.IsNullOrWhiteSpace(main.string_21) && File.Exists(main.string_21))
                return main.string_21;
            // With no image in PictureBox_dalvebex, no path is sent, even if a candidate file
            // exists.
            if (main.PictureBox_dalvebex.Image == null) return string.Empty;
            var candidates = new List<string>();
            if (main.bool_12)
            {
                if (main.bool_14)
                {
                    if (string.Equals(main.string_23, "show_answer", StringComparison.OrdinalIgnoreCase)
                        && !string.IsNullOrWhiteSpace(main.string_15))
                        candidates.Add(Path.Combine(Globals.string_0, "images", main.string_15));
                    candidates.Add(Globals.string_1);
                }
                else
                {
                    candidates.Add(Globals.string_2);
                    candidates.Add(Globals.string_1);
                }
            }
            else
            {
                candidates.Add(Globals.string_1);
                candidates.Add(Globals.string_2);
            }
            // The first existing candidate wins, so the order of the Add calls above matters. An
            // empty string means no image.
            return candidates.FirstOrDefault(path => !string.IsNullOrWhiteSpace(path) && File.Exists(path)) ?? string.Empty;
        }

        /// <summary>
        /// With no second screen, the connection is dropped and the message discarded. After a
        /// failed write, it reconnects once (possibly relaunching the display) and retries. A
        /// second failure is silently dropped.
        /// </summary>
        private static void Send(AudienceMessage message, Main? main)
        {
            lock (SyncRoot)
            {
                if (!HasAudienceMonitor(main))
                {
                    DisposeConnection();
                    return;
                }
                if (!EnsureConnected(main)) return;
                if (!TryWrite(message))
                {
                    DisposeConnection();
                    if (EnsureConnected(main)) TryWrite(message);
                }
            }
        }

        private static bool TryWrite(AudienceMessage message)
        {
            try
            {
                if (_writer is null || _pipe is null || !_pipe.IsConnected) return false;
                // Each message is one JSON line using the declared property names. Null properties
                // are written as null.
                _writer.WriteLine(JsonSerializer.Serialize(message));
                _writer.Flush();
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static bool EnsureConnected(Main? main)
        {
            if (!HasAudienceMonitor(main)) return false;
            // A live connection is reused as is.
            if (_pipe?.IsConnected == true && _writer is not null) return true;
            DisposeConnection();

            // The short first attempt reaches a display that is already listening without starting
            // a process.
            if (TryConnect(80)) return true;
            string exe = GetDisplayExecutable();
            if (!File.Exists(exe)) return false;
            try
            {
                // A process that is still running is not launched again. Instead, the code waits
                // on it once more.
                if (_displayProcess is null || _displayProcess.HasExited)
                {
                    var startInfo = new ProcessStartInfo(exe)
                    {
                        UseShellExecute = false,
                        WorkingDirectory = Path.GetDirectoryName(exe) ?? AppContext.BaseDirectory
                    };
                    // No process is started when there is no target screen.
                    if (!ApplyMonitorBounds(startInfo, main)) return false;
                    _displayProcess = Process.Start(startInfo);
                }
                // Allows the new process up to 6 s to open its pipe, and holds SyncRoot the whole
                // time.
                return TryConnect(6000);
            }
            catch
            {
                return false;
            }
        }

        private static bool TryConnect(int timeoutMilliseconds)
        {
            try
            {
                // Write-only, so nothing is ever read back from the display.
                _pipe = new NamedPipeClientStream(".", PipeName, PipeDirection.Out, PipeOptions.None);
                _pipe.Connect(timeoutMilliseconds);
                // No BOM, so the first line starts directly with the JSON.
                _writer = new StreamWriter(_pipe, new UTF8Encoding(false)) { AutoFlush = true };
                return true;
            }
            catch
            {
                DisposeConnection();
                return false;
            }
        }

        private static bool ApplyMonitorBounds(ProcessStartInfo startInfo, Main? main)
        {
            // The display receives the target screen's full bounds, not its working area, through
            // these environment variables.
            if (!TryGetAudienceScreen(main, out Screen? target) || target is null) return false;
            System.Drawing.Rectangle bounds = target.Bounds;
            startInfo.Environment["DALVEBEX_AUDIENCE_X"] = bounds.X.ToString();
            startInfo.Environment["DALVEBEX_AUDIENCE_Y"] = bounds.Y.ToString();
            startInfo.Environment["DALVEBEX_AUDIENCE_WIDTH"] = bounds.Width.ToString();
            startInfo.Environment["DALVEBEX_AUDIENCE_HEIGHT"] = bounds.Height.ToString();
            return true;
        }

        private static bool HasAudienceMonitor(Main? main)
        {
            return TryGetAudienceScreen(main, out _);
        }

        private static bool TryGetAudienceScreen(Main? main, out Screen? target)
        {
            target = null;
            // Setting DALVEBEX_DISABLE_AUDIENCE to exactly "1" turns the audience display off
            // everywhere, because every send and connect checks here first.
            if (string.Equals(Environment.GetEnvironmentVariable("DALVEBEX_DISABLE_AUDIENCE"), "1", StringComparison.Ordinal))
                return false;
            Screen[] screens = Screen.AllScreens;
            if (screens.Length < 2) return false;
            // The host screen comes from the dashboard handle first, then from main's handle if it
            // has been created, and otherwise is the primary screen. The audience uses the first
            // other screen in AllScreens order.
            IntPtr hostHandle = ModernHostBridge.GetDashboardWindowHandle();
            if (hostHandle == IntPtr.Zero && main != null && main.IsHandleCreated) hostHandle = main.Handle;
            Screen hostScreen = hostHandle == IntPtr.Zero ? Screen.PrimaryScreen! : Screen.FromHandle(hostHandle);
            target = screens.FirstOrDefault(screen => !string.Equals(screen.DeviceName, hostScreen.DeviceName, StringComparison.OrdinalIgnoreCase));
            return target != null;
        }

        private static string GetDisplayExecutable()
        {
            return Path.Combine(AppContext.BaseDirectory, "AudienceDisplay", "DalveBexAudienceDisplay.exe");
        }

        private static string ToHex(System.Drawing.Color color)
        {
            // Alpha is dropped, so Color.Red becomes "#FF0000".
            return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
        }

        private static int ToInt(object value)
        {
            try { return Convert.ToInt32(value); }
            catch { return 0; }
        }

        private static void DisposeConnection()
        {
            // Each dispose is guarded separately so that a broken pipe cannot stop both fields
            // being cleared.
            try { _writer?.Dispose(); } catch { }
            try { _pipe?.Dispose(); } catch { }
            _writer = null;
            _pipe = null;
        }

        /// <summary>
        /// The display parses messages by these property names, so renaming a property changes the
        /// wire format.
        /// </summary>
        private sealed class AudienceMessage
        {
            public string? Command { get; set; }
            public string? State { get; set; }
            public string? RoundInfo { get; set; }
            public string? Category { get; set; }
            public string? TimerText { get; set; }
            public string? TimerColor { get; set; }
            public string? Question { get; set; }
            public string[]? Answers { get; set; }
            public string? CorrectAnswer { get; set; }
            public string? FunFact { get; set; }
            public string? ImagePath { get; set; }
            public List<AudienceTeam>? Teams { get; set; }
        }

        private sealed class AudienceTeam
        {
            public string? Name { get; set; }
            public int Score { get; set; }
            public int Rank { get; set; }
        }
    }
}
