/*
 * Connects the WinForms host form to a separate dashboard executable over a local named pipe and
 * keeps the dashboard's view in sync with the form. Start launches the dashboard, starts a 500 ms
 * UI timer that pushes a general state snapshot, and runs a pipe server loop on the thread pool.
 * The loop accepts one client at a time and reads newline-delimited JSON commands. It marshals
 * each command onto the form's thread with BeginInvoke, then republishes the general, music or
 * slideshow state the command could change. Every outgoing message is one HostState serialized to
 * one JSON line, written through TryWrite while holding SyncRoot, because the timer, UI callbacks
 * and pipe loop all share the same writer. When a connection ends and Shutdown has not run, the
 * loop waits and relaunches the dashboard if it exited.
 */
using System.Diagnostics;
using System.IO.Pipes;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Text.Json;
using ns0;

namespace GarriVia;

/// <summary>
/// All state is static, so the form, the dashboard process and the pipe connection are shared by
/// every caller in the process.
/// </summary>
internal static class ModernHostBridge
{
    /// <summary>
    /// The dashboard must open a pipe with this exact name; the server side allows one instance and
    /// only the current Windows user.
    /// </summary>
    private const string PipeName = "GarriViaHostControl";
    /// <summary>
    /// Guards _pipe and _writer; every TryWrite and DisposeConnection call runs inside this lock so
    /// the pipe loop cannot swap or dispose the writer mid-write.
    /// </summary>
    private static readonly object SyncRoot = new();
    /// <summary>
    /// Cancelled only by Shutdown and never recreated; together with _started never being cleared,
    /// the bridge can run at most once per process.
    /// </summary>
    private static readonly CancellationTokenSource Cancellation = new();
    private static NamedPipeServerStream? _pipe;
    private static StreamWriter? _writer;
    private static Process? _dashboardProcess;
    /// <summary>
    /// Captured by Start and used by the pipe loop, which has no other way to reach the form; each
    /// use checks IsDisposed first.
    /// </summary>
    private static Main? _main;
    private static System.Windows.Forms.Timer? _stateTimer;
    private static bool _started;
    /// <summary>
    /// Set by Shutdown so the server loop's finally block stops relaunching the dashboard.
    /// </summary>
    private static bool _stopping;
    /// <summary>
    /// Keyed by NormalizeMusicTrackKey output, valued with DateTime.Now in the short "g" format;
    /// entries are only added with TryAdd, so the first recorded time for a track is kept.
    /// </summary>
    private static readonly Dictionary<string, string> MusicLastPlayed = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Keyed by full file path; an entry is reused only while the file's LastWriteTimeUtc still
    /// matches.
    /// </summary>
    private static readonly Dictionary<string, MusicMetadata> MusicMetadataCache = new(StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// True only when the dashboard executable exists under the HostDashboard folder of the
    /// application base directory.
    /// </summary>
    internal static bool IsInstalled => File.Exists(GetDashboardExecutable());

    /// <summary>
    /// Returns early on a second call or when the dashboard is not installed. The Windows Forms
    /// timer raises Tick on the thread that created it, so when Start is called on the form's
    /// thread, the periodic PublishState reads controls on the UI thread without BeginInvoke.
    /// </summary>
    internal static void Start(Main main)
    {
        if (_started || !IsInstalled)
        {
            return;
        }

        _started = true;
        _main = main;
        _stateTimer = new System.Windows.Forms.Timer { Interval = 500 };
        _stateTimer.Tick += (_, _) => PublishState(main);
        _stateTimer.Start();

        // The server loop runs detached; its own catch blocks handle connection errors, so the
        // returned task is discarded.
        _ = Task.Run(() => RunServerAsync(Cancellation.Token));
        main.SetModernDashboardConnected(true);
        LaunchDashboard();
        AudienceDisplayBridge.WarmUp();
    }

    /// <summary>
    /// Reads all controls before taking the lock so the lock covers only the pipe write; with no
    /// client connected the snapshot is built and then dropped by TryWrite.
    /// </summary>
    internal static void PublishState(Main main)
    {
        var state = CaptureState(main);
        lock (SyncRoot)
        {
            TryWrite(state);
        }
    }

    /// <summary>
    /// Only MessageType is set; every other field is serialized with its default value.
    /// </summary>
    internal static void ActivateDashboard()
    {
        lock (SyncRoot)
        {
            TryWrite(new HostState { MessageType = "activate" });
        }
    }

    /// <summary>
    /// Refresh is needed because Process caches MainWindowHandle. Returns zero when no process was
    /// started, it has exited, or querying it throws.
    /// </summary>
    internal static nint GetDashboardWindowHandle()
    {
        try
        {
            _dashboardProcess?.Refresh();
            return _dashboardProcess is not null && !_dashboardProcess.HasExited
                ? _dashboardProcess.MainWindowHandle
                : nint.Zero;
        }
        catch
        {
            return nint.Zero;
        }
    }

    /// <summary>
    /// Must run on the form's thread because it reads list boxes and labels. The track name comes
    /// from string_21 when it is set, otherwise from the selected playlist entry, otherwise empty;
    /// for example string_21 = @"C:\Music\Intro.mp3" gives "Intro".
    /// </summary>
    internal static void PublishMusicState(Main main)
    {
        var currentTrack = !string.IsNullOrWhiteSpace(main.string_21)
            ? Path.GetFileNameWithoutExtension(main.string_21)
            : main.PlayerPlaylistListBox.SelectedItem?.ToString() ?? string.Empty;
        var library = main.PlayerFolderListBox.Items.Cast<object?>()
            .Select(item => item?.ToString() ?? string.Empty)
            .ToArray();
        var playlist = main.PlayerPlaylistListBox.Items.Cast<object?>()
            .Select(item => item?.ToString() ?? string.Empty)
            .ToArray();
        var selectedPlaylistTrack = main.PlayerPlaylistListBox.SelectedItem?.ToString() ?? string.Empty;
        // A last-played time is recorded only while string_22 equals "playing" (any case) and a
        // playlist entry is selected.
        if (string.Equals(main.string_22, "playing", StringComparison.OrdinalIgnoreCase) &&
            !string.IsNullOrWhiteSpace(selectedPlaylistTrack))
        {
            MusicLastPlayed.TryAdd(NormalizeMusicTrackKey(selectedPlaylistTrack), DateTime.Now.ToString("g"));
        }

        // BuildMusicTrackRows rescans the music folder on every call, so this message scans it
        // twice, once for the library rows and once for the playlist rows.
        var state = new HostState
        {
            MessageType = "music",
            MusicFolder = Class26.Settings.player_folder,
            PlaylistName = main.playlist_name_label.Text,
            MusicTrack = currentTrack,
            MusicPosition = main.play_position_label1.Text,
            PlaylistDuration = main.player_playlisttime.Text,
            MusicProgress = GetMusicProgress(main),
            MusicVolume = main.player_vol.Value,
            MusicUseSubfolders = main.use_subfolders.Checked,
            Library = library,
            Playlist = playlist,
            LibraryTracks = BuildMusicTrackRows(main, library),
            PlaylistTracks = BuildMusicTrackRows(main, playlist),
            PlaylistSelectedIndex = main.PlayerPlaylistListBox.SelectedIndex,
            RemoveWhenPlayed = main.modernHostRemoveWhenPlayed
        };

        lock (SyncRoot)
        {
            TryWrite(state);
        }
    }

    /// <summary>
    /// When the interval textbox is blank the saved slideshow_time setting is sent instead.
    /// </summary>
    internal static void PublishSlideshowState(Main main)
    {
        var state = new HostState
        {
            MessageType = "slideshow",
            SlideshowFolder = Class26.Settings.slideshow_folder,
            SlideshowInterval = string.IsNullOrWhiteSpace(main.slideshow_inputtime.Text)
                ? Class26.Settings.slideshow_time
                : main.slideshow_inputtime.Text,
            SlideshowLoop = main.loop_slides.Checked,
            SlideLibrary = main.SlideShowFolderListBox.Items.Cast<object?>()
                .Select(item => item?.ToString() ?? string.Empty)
                .ToArray(),
            SlidePlaylist = main.SlideShowSelectedListBox.Items.Cast<object?>()
                .Select(item => item?.ToString() ?? string.Empty)
                .ToArray(),
            SlideSelectedIndex = main.SlideShowSelectedListBox.SelectedIndex
        };

        lock (SyncRoot)
        {
            TryWrite(state);
        }
    }
    /// <summary>
    /// The optional errorMessage lets a failed teams command report its error in the same message
    /// as the refreshed team data.
    /// </summary>
    internal static void PublishTeamsState(string? errorMessage = null)
    {
        var data = ModernHostOperations.CaptureTeams();
        WriteUtilityState(new HostState
        {
            MessageType = "teams",
            TeamRows = data.Teams,
            TeamNames = data.TeamNames,
            NextTeamNumber = data.NextTeamNumber,
            EventVenueReady = data.EventVenueReady,
            ErrorMessage = errorMessage
        });
    }

    internal static void PublishEventState(string? errorMessage = null)
    {
        var data = ModernHostOperations.CaptureEvent();
        WriteUtilityState(new HostState
        {
            MessageType = "event",
            HostNames = data.HostNames,
            EventNames = data.EventNames,
            VenueNames = data.VenueNames,
            RegionNames = data.RegionNames,
            SelectedEvent = data.SelectedEvent,
            SelectedVenue = data.SelectedVenue,
            SelectedRegion = data.SelectedRegion,
            SelectedHost = data.SelectedHost,
            ErrorMessage = errorMessage
        });
    }

    /// <summary>
    /// The requested round is forwarded to CaptureScores; the round actually sent back is whatever
    /// that call reports as selected.
    /// </summary>
    internal static void PublishScoresState(Main main, string? selectedRound = null, string? errorMessage = null)
    {
        var data = ModernHostOperations.CaptureScores(main, selectedRound);
        WriteUtilityState(new HostState
        {
            MessageType = "scores",
            Rounds = data.Rounds,
            SelectedRound = data.SelectedRound,
            PointValue = data.PointValue,
            UtilityIsBonus = data.IsBonus,
            UtilityCorrectAnswer = data.CorrectAnswer,
            ScoreRows = data.Scores,
            ErrorMessage = errorMessage
        });
    }

    /// <summary>
    /// Sends an error under the given utility message type with no data fields, for failures where
    /// no fresh data can be captured.
    /// </summary>
    internal static void PublishUtilityError(string messageType, string message)
    {
        WriteUtilityState(new HostState { MessageType = messageType, ErrorMessage = message });
    }

    private static void WriteUtilityState(HostState state)
    {
        lock (SyncRoot)
        {
            TryWrite(state);
        }
    }

    /// <summary>
    /// Order matters: _stopping is set first so the loop's finally does not relaunch the dashboard,
    /// the timer is stopped so no more snapshots are queued, and the "shutdown" message is written
    /// before the connection is disposed so the dashboard can still receive it.
    /// </summary>
    internal static void Shutdown()
    {
        _stopping = true;
        _stateTimer?.Stop();
        Cancellation.Cancel();
        lock (SyncRoot)
        {
            TryWrite(new HostState { MessageType = "shutdown" });
            DisposeConnection();
        }

        try
        {
            if (_dashboardProcess is not null && !_dashboardProcess.HasExited)
            {
                // CloseMainWindow only asks the dashboard to close; the process is not killed.
                _dashboardProcess.CloseMainWindow();
            }
        }
        catch
        {
            // Closing the dashboard is best-effort during host shutdown.
        }
    }

    /// <summary>
    /// Each pass creates a fresh pipe instance, serves one client until it disconnects or fails,
    /// tears the connection down in finally and loops to wait for the next client.
    /// </summary>
    private static async Task RunServerAsync(CancellationToken cancellationToken)
    {
        while (!cancellationToken.IsCancellationRequested)
        {
            try
            {
                try
                {
                    NamedPipeServerStream pipe = new(
                        PipeName,
                        PipeDirection.InOut,
                        1,
                        PipeTransmissionMode.Byte,
                        PipeOptions.Asynchronous | PipeOptions.CurrentUserOnly);
                    await pipe.WaitForConnectionAsync(cancellationToken);
                    // Disposing the writer with leaveOpen set leaves the pipe open, which is why
                    // DisposeConnection disposes the pipe separately. UTF8Encoding(false) writes
                    // no byte-order mark, so the first JSON line is not prefixed with one.
                    StreamReader reader = new(pipe, Encoding.UTF8, false, bufferSize: -1, leaveOpen: true);
                    var writer = new StreamWriter(pipe, new UTF8Encoding(false), bufferSize: -1, leaveOpen: true)
                    {
                        AutoFlush = true
                    };
                    // Any earlier connection is disposed before the new pipe and writer are
                    // installed, under the same lock that writers use.
                    lock (SyncRoot)
                    {
                        DisposeConnection();
                        _pipe = pipe;
                        _writer = writer;
                    }

                    SetDashboardConnected(true);
                    // Queues a general and slideshow snapshot so a new client gets data at once
                    // instead of waiting for the next timer tick; music state is not part of this
                    // initial push.
                    RequestStatePublish();
                    while (pipe.IsConnected && !cancellationToken.IsCancellationRequested)
                    {
                        // A null line means the client closed its end, which ends this connection.
                        var line = await reader.ReadLineAsync(cancellationToken);
                        if (line is null)
                        {
                            break;
                        }

                        // Matching is case-insensitive, so a "command" key fills Command. A
                        // malformed line throws, which drops the connection through the general
                        // catch; a line reading "null" or with a blank command is ignored.
                        var command = JsonSerializer.Deserialize<HostCommand>(
                            line,
                            new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
                        if (!string.IsNullOrWhiteSpace(command?.Command))
                        {
                            DispatchCommand(command);
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                    // Cancellation leaves the outer loop; the finally block still disposes the
                    // connection.
                    break;
                }
                catch
                {
                    if (!cancellationToken.IsCancellationRequested)
                    {
                        // Short pause after a failed connection so repeated failures do not spin
                        // the loop.
                        await Task.Delay(300, cancellationToken);
                    }
                }
            }
            finally
            {
                // Runs after every connection ends, whether by client disconnect, error or
                // cancellation.
                lock (SyncRoot)
                {
                    DisposeConnection();
                }

                // LaunchDashboard starts a new process only if the previous one is gone, so a
                // client that merely reconnects just causes the 750 ms wait.
                if (!_stopping)
                {
                    await Task.Delay(750, cancellationToken);
                    LaunchDashboard();
                }
            }
        }
    }

    /// <summary>
    /// Called on the pipe loop thread. BeginInvoke queues the work on the form's thread and returns
    /// at once, so the loop keeps reading while commands run in arrival order on the UI thread.
    /// </summary>
    private static void DispatchCommand(HostCommand command)
    {
        var main = _main;
        if (main is null || main.IsDisposed)
        {
            return;
        }

        try
        {
            main.BeginInvoke(() =>
            {
                try
                {
                    // After the command, the general snapshot is always republished; music and
                    // slideshow snapshots are added only for commands that can change them. An
                    // exception from the command is logged and reported instead of reaching the
                    // message loop.
                    main.ExecuteModernHostCommand(command.Command ?? string.Empty, command.Indexes, command.Value, command.Flag);
                    if (!main.IsDisposed)
                    {
                        PublishState(main);
                        if (IsMusicCommand(command.Command))
                        {
                            PublishMusicState(main);
                        }
                        if (IsSlideshowCommand(command.Command))
                        {
                            PublishSlideshowState(main);
                        }
                    }
                }
                catch (Exception ex)
                {
                    WriteCommandError(command.Command, ex);
                }
            });
        }
        catch
        {
            // The target form may be closing.
        }
    }

    /// <summary>
    /// WriteAllText replaces the log file, so it holds only the latest command error, stamped in
    /// round-trip "O" format.
    /// </summary>
    private static void WriteCommandError(string? command, Exception exception)
    {
        try
        {
            File.WriteAllText(Path.Combine(AppContext.BaseDirectory, "modern-host-command-error.log"), $"{DateTime.Now:O}\r\nCommand: {command}\r\n\r\n{exception}");
        }
        catch
        {
            // The original command exception must not be hidden by logging failures.
        }

        lock (SyncRoot)
        {
            // Reports "command: message" to the dashboard; the full exception text goes only to
            // the log file.
            TryWrite(new HostState { MessageType = "error", ErrorMessage = command + ": " + exception.Message });
        }
    }

    /// <summary>
    /// An exact, case-sensitive match against a fixed list, unlike IsSlideshowCommand, which
    /// accepts any name with the prefix.
    /// </summary>
    private static bool IsMusicCommand(string? command)
    {
        var value = command ?? string.Empty;
        return value == "request_music" ||
               value == "music_choose_folder" ||
               value == "music_set_folder" ||
               value == "music_add_all" ||
               value == "music_add_selected" ||
               value == "music_remove_selected" ||
               value == "music_clear_playlist" ||
               value == "music_open_playlist" ||
               value == "music_save_playlist" ||
               value == "music_shuffle" ||
               value == "music_select_playlist" ||
               value == "music_play" ||
               value == "music_previous" ||
               value == "music_next" ||
               value == "music_pause" ||
               value == "music_stop" ||
               value == "music_move_up" ||
               value == "music_move_down" ||
               value == "music_move" ||
               value == "music_volume" ||
               value == "music_use_subfolders" ||
               value == "music_set_subfolders" ||
               value == "music_set_playlist_name" ||
               value == "music_seek" ||
               value == "music_fade_options" ||
               value == "music_remove_when_played";
    }

    /// <summary>
    /// Any command beginning with "slideshow_" in any case matches, for example "SLIDESHOW_next".
    /// </summary>
    private static bool IsSlideshowCommand(string? command)
    {
        return (command ?? string.Empty).StartsWith("slideshow_", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Queues the snapshot on the form's thread because the pipe loop cannot read controls
    /// directly.
    /// </summary>
    private static void RequestStatePublish()
    {
        var main = _main;
        if (main is null || main.IsDisposed)
        {
            return;
        }

        try
        {
            main.BeginInvoke(() =>
            {
                PublishState(main);
                PublishSlideshowState(main);
            });
        }
        catch
        {
            // The target form may be closing.
        }
    }

    /// <summary>
    /// Same marshalling and disposed-form guard as RequestStatePublish.
    /// </summary>
    private static void SetDashboardConnected(bool connected)
    {
        var main = _main;
        if (main is null || main.IsDisposed)
        {
            return;
        }

        try
        {
            main.BeginInvoke(() => main.SetModernDashboardConnected(connected));
        }
        catch
        {
            // The target form may be closing.
        }
    }

    /// <summary>
    /// Must run on the form's thread. GameActive is true whenever the load-question button text is
    /// anything other than "Start". When bool_12 is set the Answers array is empty and IsBonus is
    /// true; otherwise it holds the four answer labels.
    /// </summary>
    private static HostState CaptureState(Main main)
    {
        main.GetModernQuestionMediaProgress(out var questionMediaProgress, out var questionMediaPosition);
        var result = new HostState
        {
            MessageType = "state",
            Connected = true,
            GameActive = !string.Equals(main.GetQuestionDalveBex.Text, "Start", StringComparison.OrdinalIgnoreCase),
            RoundInfo = main.Label_round_dalvebex.Text,
            Category = main.Label_category_dalvebex.Text,
            Question = main.Label_question_dalvebex.Text,
            QuestionImagePath = GetHostQuestionImagePath(main),
            GameScript = main.TextBox_dalvebex.Text,
            IsBonus = main.bool_12,
            Answers = main.bool_12
                ? []
                : [
                    main.Answer1_dalvebex.Text,
                    main.Answer2_dalvebex.Text,
                    main.Answer3_dalvebex.Text,
                    main.Answer4_dalvebex.Text
                ],
            CorrectAnswer = main.string_13,
            HostNotes = main.dalvebex_notes.Text,
            TimerText = main.Label_timer_dalvebex.Text,
            CurrentTrack = main.mgt_media_player_track_title.Text,
            PlaylistName = main.playlist_name_label.Text,
            MusicTrack = string.IsNullOrWhiteSpace(main.string_21) ? string.Empty : Path.GetFileNameWithoutExtension(main.string_21),
            MusicPosition = main.play_position_label1.Text,
            MusicProgress = GetMusicProgress(main),
            MusicVolume = main.player_vol.Value,
            MusicUseSubfolders = main.use_subfolders.Checked,
            RemoveWhenPlayed = main.modernHostRemoveWhenPlayed,
            QuestionMediaFade = string.IsNullOrWhiteSpace(Class26.Settings.mgt_media_fade)
                ? main.mgt_media_fade.Text
                : Class26.Settings.mgt_media_fade,
            QuestionMediaProgress = questionMediaProgress,
            QuestionMediaPosition = questionMediaPosition,
            QuestionMediaVolume = main.question_player_volume.Value,
            AuthorizationCode = Class26.Settings.authorization_code,
            QuestionLength = Class26.Settings.answer_time_dalvebex,
            TextScreenText = main.gww_text.Text,
            TextForegroundColor = ColorToHex(Class26.Settings.gww_text_forecolor),
            TextBackgroundColor = ColorToHex(Class26.Settings.gww_text_backcolor),
            TextFontSize = (int)Math.Round(main.gww_text_preview2.Font.Size),
            LoadQuestionText = CleanButtonText(main.GetQuestionDalveBex.Text, "Load Question"),
            ShowQuestionText = CleanButtonText(main.dalvebex_show_question.Text, "Show Question"),
            ShowAnswerText = CleanButtonText(main.dalvebex_show_answer.Text, "Show Answer"),
            LoadQuestionEnabled = main.GetQuestionDalveBex.Enabled,
            ShowQuestionEnabled = main.dalvebex_show_question.Enabled,
            ShowAnswerEnabled = main.dalvebex_show_answer.Enabled,
            EnterScoresEnabled = main.CButton4.Enabled,
            MediaControlsVisible = main.question_player_panel.Visible,
            AudienceState = main.string_23
        };
        return result;
    }

    /// <summary>
    /// Converts the progress bar to a 0–100 percentage; for example Minimum 0, Maximum 200 and
    /// Value 50 give 25. An empty or inverted range gives 0, and a read failure also gives 0.
    /// </summary>
    private static double GetMusicProgress(Main main)
    {
        try
        {
            var range = main.PlayerProgressBar.Maximum - main.PlayerProgressBar.Minimum;
            return range <= 0
                ? 0
                : Math.Clamp((main.PlayerProgressBar.Value - main.PlayerProgressBar.Minimum) * 100.0 / range, 0, 100);
        }
        catch
        {
            return 0;
        }
    }

    /// <summary>
    /// Sends a path only when bool_12 is set, bool_13 is clear and the picture box shows an image.
    /// bool_14 decides which of the two Globals paths is tried first; the first non-blank path that
    /// exists as a file is returned, otherwise empty.
    /// </summary>
    private static string GetHostQuestionImagePath(Main main)
    {
        if (!main.bool_12 || main.bool_13 || main.PictureBox_dalvebex.Image is null)
        {
            return string.Empty;
        }

        string[] candidates = main.bool_14 ? [Globals.string_1, Globals.string_2] : [Globals.string_2, Globals.string_1];
        return candidates.FirstOrDefault(path =>
                   !string.IsNullOrWhiteSpace(path) && File.Exists(path)) ??
               string.Empty;
    }

    /// <summary>
    /// Indexes every mp3 in the music folder, recursing when subfolders are enabled, under three
    /// keys so a list entry can match by bare name, full path or full path without extension. For
    /// C:\Music\A\Song.mp3 the keys are "Song", "C:\Music\A\Song.mp3" and "C:\Music\A\Song". TryAdd
    /// keeps the first file found for a repeated name, and a missing folder leaves the map empty.
    /// </summary>
    private static MusicTrackRow[] BuildMusicTrackRows(Main main, IEnumerable<string> trackNames)
    {
        var folder = Class26.Settings.player_folder ?? string.Empty;
        var paths = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        try
        {
            if (Directory.Exists(folder))
            {
                var option = main.use_subfolders.Checked
                    ? SearchOption.AllDirectories
                    : SearchOption.TopDirectoryOnly;
                foreach (var path in Directory.EnumerateFiles(folder, "*.mp3", option))
                {
                    paths.TryAdd(Path.GetFileNameWithoutExtension(path), path);
                    paths.TryAdd(Path.GetFullPath(path), path);
                    paths.TryAdd(Path.ChangeExtension(Path.GetFullPath(path), null), path);
                }
            }
        }
        catch
        {
            // Metadata used by the modern dashboard must not make playback refreshes fail.
        }

        // Every requested name yields one row in input order, even when no file is found for it.
        return trackNames.Select(trackName => BuildMusicTrackRow(trackName, paths)).ToArray();
    }

    /// <summary>
    /// Starts with a title-only row and fills Size, Year, Length and LastPlayed only when a file
    /// can be located and read.
    /// </summary>
    private static MusicTrackRow BuildMusicTrackRow(string trackName, IReadOnlyDictionary<string, string> paths)
    {
        var title = Path.GetFileNameWithoutExtension(trackName.Trim());
        var row = new MusicTrackRow
        {
            Title = string.IsNullOrWhiteSpace(title) ? trackName : title,
            Year = string.Empty,
            Size = string.Empty,
            LastPlayed = string.Empty,
            Length = string.Empty
        };

        var trimmed = trackName.Trim();
        // An entry such as "Song" is first tried as "Song.mp3" relative to the current directory,
        // then looked up in the folder index by its trimmed text, then by its name without
        // extension.
        var fileName = trimmed.EndsWith(".mp3", StringComparison.OrdinalIgnoreCase)
            ? trimmed
            : trimmed + ".mp3";
        var path = File.Exists(fileName) ? Path.GetFullPath(fileName) : null;
        if (path is null && !paths.TryGetValue(trimmed, out path))
        {
            paths.TryGetValue(Path.GetFileNameWithoutExtension(trimmed), out path);
        }

        if (string.IsNullOrWhiteSpace(path) || !File.Exists(path))
        {
            return row;
        }

        try
        {
            var info = new FileInfo(path);
            // Tags are read only on a cache miss or when the file changed since it was cached;
            // otherwise the cached strings are reused.
            if (!MusicMetadataCache.TryGetValue(path, out var metadata) ||
                metadata.LastWriteUtc != info.LastWriteTimeUtc)
            {
                var year = string.Empty;
                var length = string.Empty;
                using (var file = TagLib.File.Create(path))
                {
                    if (file.Tag.Year > 0)
                    {
                        year = file.Tag.Year.ToString();
                    }

                    if (file.Properties.Duration.TotalSeconds > 0)
                    {
                        // For example a 245-second track gives "4:05"; a zero duration leaves
                        // Length empty.
                        length = file.Properties.Duration.ToString(@"m\:ss");
                    }
                }

                metadata = new MusicMetadata
                {
                    LastWriteUtc = info.LastWriteTimeUtc,
                    Size = $"{Math.Ceiling(info.Length / 1024.0):N0} KB",
                    Year = year,
                    Length = length
                };
                MusicMetadataCache[path] = metadata;
            }

            row.Size = metadata.Size;
            row.Year = metadata.Year;
            row.Length = metadata.Length;
            // Looked up by the normalized full path of the located file, so only a recorded key
            // that normalizes to the same path matches.
            row.LastPlayed = MusicLastPlayed.GetValueOrDefault(NormalizeMusicTrackKey(path), string.Empty);
        }
        catch
        {
            // A damaged file should still appear in the dashboard with its title.
        }

        return row;
    }

    /// <summary>
    /// Appends ".mp3" when missing and resolves against the current directory, so "Song" becomes
    /// the full path of Song.mp3 there; if the path cannot be resolved the trimmed text with the
    /// extension is returned.
    /// </summary>
    private static string NormalizeMusicTrackKey(string trackName)
    {
        var trimmed = trackName.Trim();
        if (!trimmed.EndsWith(".mp3", StringComparison.OrdinalIgnoreCase))
        {
            trimmed += ".mp3";
        }
        try
        {
            return Path.GetFullPath(trimmed);
        }
        catch
        {
            return trimmed;
        }
    }

    /// <summary>
    /// Alpha is dropped; for example R 255, G 128, B 0 gives "#FF8000".
    /// </summary>
    private static string ColorToHex(Color color)
    {
        return $"#{color.R:X2}{color.G:X2}{color.B:X2}";
    }

    /// <summary>
    /// Removes every '&amp;' mnemonic marker, so "&amp;Show Question" becomes "Show Question";
    /// blank or null text falls back to the given label.
    /// </summary>
    private static string CleanButtonText(string? value, string fallback)
    {
        var normalized = (value ?? string.Empty).Replace("&", string.Empty).Trim();
        return string.IsNullOrWhiteSpace(normalized) ? fallback : normalized;
    }

    /// <summary>
    /// The caller must hold SyncRoot. Returns false when no client is connected or the write fails,
    /// so messages sent while disconnected are simply lost; every caller in this class ignores the
    /// result.
    /// </summary>
    private static bool TryWrite(HostState state)
    {
        try
        {
            if (_writer is null || _pipe?.IsConnected != true)
            {
                return false;
            }

            _writer.WriteLine(JsonSerializer.Serialize(state));
            _writer.Flush();
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Starts the dashboard only when no tracked process is alive, with its own folder as working
    /// directory; a start failure is swallowed.
    /// </summary>
    private static void LaunchDashboard()
    {
        var executable = GetDashboardExecutable();
        if (!File.Exists(executable))
        {
            return;
        }

        try
        {
            if (_dashboardProcess is null || _dashboardProcess.HasExited)
            {
                _dashboardProcess = Process.Start(new ProcessStartInfo(executable)
                {
                    UseShellExecute = false,
                    WorkingDirectory = Path.GetDirectoryName(executable) ?? AppContext.BaseDirectory
                });
            }
        }
        catch
        {
            // The classic host remains usable if the optional dashboard cannot start.
        }
    }

    private static string GetDashboardExecutable()
    {
        return Path.Combine(AppContext.BaseDirectory, "HostDashboard", "JalroRix.exe");
    }

    /// <summary>
    /// The caller must hold SyncRoot. Each disposal has its own guard so a failing writer still
    /// lets the pipe be disposed, and both fields are cleared so TryWrite sees no connection.
    /// </summary>
    private static void DisposeConnection()
    {
        try
        {
            _writer?.Dispose();
        }
        catch
        {
            // Closing an interrupted IPC stream is best-effort.
        }

        try
        {
            _pipe?.Dispose();
        }
        catch
        {
            // Closing an interrupted IPC stream is best-effort.
        }

        _writer = null;
        _pipe = null;
    }

    /// <summary>
    /// One line of JSON from the dashboard; Indexes, Value and Flag are passed unchanged to
    /// ExecuteModernHostCommand.
    /// </summary>
    private sealed class HostCommand
    {
        public string? Command { get; set; }
        public int[]? Indexes { get; set; }
        public string? Value { get; set; }
        public bool? Flag { get; set; }
    }

    /// <summary>
    /// A single shape for every outgoing message, told apart by MessageType. Each publisher fills
    /// only its own fields; all others are serialized with their defaults, which are null, false,
    /// 0, or 50, -1 and 40 where the property says so.
    /// </summary>
    private sealed class HostState
    {
        public string MessageType { get; set; } = "state";
        public bool Connected { get; set; }
        public bool GameActive { get; set; }
        public string? RoundInfo { get; set; }
        public string? Category { get; set; }
        public string? Question { get; set; }
        public string? QuestionImagePath { get; set; }
        public string? GameScript { get; set; }
        public bool IsBonus { get; set; }
        public string[]? Answers { get; set; }
        public string? CorrectAnswer { get; set; }
        public string? HostNotes { get; set; }
        public string? TimerText { get; set; }
        public string? CurrentTrack { get; set; }
        public string? PlaylistName { get; set; }
        public string? QuestionMediaFade { get; set; }
        public double QuestionMediaProgress { get; set; }
        public string? QuestionMediaPosition { get; set; }
        public int QuestionMediaVolume { get; set; }
        public string? LoadQuestionText { get; set; }
        public string? ShowQuestionText { get; set; }
        public string? ShowAnswerText { get; set; }
        public bool LoadQuestionEnabled { get; set; }
        public bool ShowQuestionEnabled { get; set; }
        public bool ShowAnswerEnabled { get; set; }
        public bool EnterScoresEnabled { get; set; }
        public bool MediaControlsVisible { get; set; }
        public string? AudienceState { get; set; }
        public string? MusicFolder { get; set; }
        public string? MusicTrack { get; set; }
        public string? MusicPosition { get; set; }
        public string? PlaylistDuration { get; set; }
        public double MusicProgress { get; set; }
        public int MusicVolume { get; set; } = 50;
        public bool MusicUseSubfolders { get; set; }
        public string[]? Library { get; set; }
        public string[]? Playlist { get; set; }
        public MusicTrackRow[]? LibraryTracks { get; set; }
        public MusicTrackRow[]? PlaylistTracks { get; set; }
        public int PlaylistSelectedIndex { get; set; } = -1;
        public bool RemoveWhenPlayed { get; set; }
        public string? AuthorizationCode { get; set; }
        public string? QuestionLength { get; set; }
        public string? TextScreenText { get; set; }
        public string? TextForegroundColor { get; set; }
        public string? TextBackgroundColor { get; set; }
        public int TextFontSize { get; set; } = 40;
        public string? SlideshowFolder { get; set; }
        public string? SlideshowInterval { get; set; }
        public bool SlideshowLoop { get; set; }
        public string[]? SlideLibrary { get; set; }
        public string[]? SlidePlaylist { get; set; }
        public int SlideSelectedIndex { get; set; } = -1;
        public ModernHostOperations.TeamRow[]? TeamRows { get; set; }
        public string[]? TeamNames { get; set; }
        public int NextTeamNumber { get; set; }
        public bool EventVenueReady { get; set; }
        public string[]? HostNames { get; set; }
        public string[]? EventNames { get; set; }
        public string[]? VenueNames { get; set; }
        public string[]? RegionNames { get; set; }
        public string? SelectedEvent { get; set; }
        public string? SelectedVenue { get; set; }
        public string? SelectedRegion { get; set; }
        public string? SelectedHost { get; set; }
        public string[]? Rounds { get; set; }
        public string? SelectedRound { get; set; }
        public int PointValue { get; set; }
        public bool UtilityIsBonus { get; set; }
        public string? UtilityCorrectAnswer { get; set; }
        public ModernHostOperations.ScoreRow[]? ScoreRows { get; set; }
        public string? ErrorMessage { get; set; }
    }

    /// <summary>
    /// Display row for one track; every column is a string and stays empty when the file or its
    /// tags cannot be read.
    /// </summary>
    private sealed class MusicTrackRow
    {
        public string Title { get; set; } = string.Empty;
        public string Year { get; set; } = string.Empty;
        public string Size { get; set; } = string.Empty;
        public string LastPlayed { get; set; } = string.Empty;
        public string Length { get; set; } = string.Empty;
    }

    /// <summary>
    /// Cached tag and size values for one file; LastWriteUtc is the only field compared to decide
    /// whether the entry is stale.
    /// </summary>
    private sealed class MusicMetadata
    {
        public DateTime LastWriteUtc { get; init; }
        public string Year { get; init; } = string.Empty;
        public string Size { get; init; } = string.Empty;
        public string Length { get; init; } = string.Empty;
    }
}
