/*
 * Runs host commands one at a time and turns the engine's fields into HostState snapshots for the
 * host window. ExecuteAsync takes the command lock, maps a lowercase command name to a handler,
 * and returns that handler's snapshot; any exception becomes an error snapshot instead. A game
 * moves through start, load, show question, show answer and scores, and the flags below decide
 * which step is allowed next; each step sends an AudienceMessage to the audience client. A 200 ms
 * dispatcher clock handles timer expiry, music auto-advance and periodic StatePublished snapshots.
 * A one-shot slide clock and video events advance the slideshow.
 */
using System.Diagnostics;
using System.IO;
using System.Text.Json;
using System.Windows;
using System.Windows.Threading;
using Microsoft.Data.Sqlite;

namespace JalroRix.Engine;

/// <summary>
/// Executes host commands and projects game state; the legacy form state is kept in step
/// with the loaded question.
/// </summary>
internal sealed class GameEngine : IAsyncDisposable
{
    /// <summary>
    /// Parent window for the prompts, confirmations, file dialog and progress windows opened by
    /// handlers.
    /// </summary>
    private readonly Window _owner;
    /// <summary>
    /// Receives every audience message; the constructor creates an AudienceClient when none is
    /// supplied.
    /// </summary>
    private readonly IAudienceClient _audience;
    private readonly QuestionRepository _questions = new();
    /// <summary>
    /// Passed to ModernHostOperations for loading questions and capturing scores, so its bonus,
    /// ante-up, tiebreaker and round values must be set before those calls.
    /// </summary>
    private readonly JalroRix.Main _legacyState = new();
    /// <summary>
    /// Question media and background music use separate players, so each keeps its own volume,
    /// pause position and fades.
    /// </summary>
    private readonly AudioPlayer _questionAudio = new();
    private readonly AudioPlayer _musicAudio = new();
    /// <summary>
    /// Not readonly because SaveMusicFadeOptions replaces it. Its fade-in and fade-out lengths also
    /// apply to question media through QuestionFadeInSeconds and QuestionFadeOutSeconds.
    /// </summary>
    private MusicFadeOptionsState _musicFadeOptions = MusicFadeOptionsState.LoadCurrent();
    /// <summary>
    /// A single-slot semaphore: ExecuteAsync holds it across awaits, so a second command waits
    /// until the first has fully finished.
    /// </summary>
    private readonly SemaphoreSlim _commandLock = new(1, 1);
    /// <summary>
    /// Case-insensitive property matching for the final-positions JSON sent by the host page.
    /// </summary>
    private readonly JsonSerializerOptions _json = new() { PropertyNameCaseInsensitive = true };
    /// <summary>
    /// Drives Clock_Tick five times a second once InitializeAsync starts it; it never changes its
    /// interval.
    /// </summary>
    private readonly DispatcherTimer _clock = new() { Interval = TimeSpan.FromMilliseconds(200) };
    /// <summary>
    /// ScheduleSlideAdvance overwrites this interval before each start, and SlideClock_Tick stops
    /// the clock at once, so each start gives a single tick.
    /// </summary>
    private readonly DispatcherTimer _slideClock = new() { Interval = TimeSpan.FromSeconds(1) };
    private readonly Random _random = new();
    /// <summary>
    /// One entry per loaded question, joined with blank lines into HostState.GameScript; it is
    /// cleared when a game starts or is quit.
    /// </summary>
    private readonly List<string> _script = [];
    private readonly List<string> _musicLibrary = [];
    private readonly List<string> _musicPlaylist = [];
    /// <summary>
    /// Time each playlist path last started, in local time, keyed without regard to case so it
    /// matches the playlist's case-insensitive duplicate checks.
    /// </summary>
    private readonly Dictionary<string, DateTime> _lastPlayed = new(StringComparer.OrdinalIgnoreCase);
    private readonly List<string> _slideLibrary = [];
    private readonly List<string> _slidePlaylist = [];

    /// <summary>
    /// The question most recently loaded; null before the first load and after QuitGameAsync.
    /// </summary>
    private GameQuestion? _current;
    private bool _gameActive;
    /// <summary>
    /// These three flags gate the flow: load sets loaded, show question sets shown, show answer
    /// sets answer shown. Another load is refused while a question is loaded but not yet shown.
    /// </summary>
    private bool _questionLoaded;
    private bool _questionShown;
    private bool _answerShown;
    /// <summary>
    /// Switches Show Scores into the final reveal; it is set by the score handlers and recovery,
    /// and cleared on start and quit.
    /// </summary>
    private bool _finalScoresReady;
    /// <summary>
    /// Set once results are queued, so quitting and then shutting down does not queue the same game
    /// twice.
    /// </summary>
    private bool _resultsQueued;
    private bool _disposed;
    private int _round = 1;
    private int _totalRounds = 4;
    /// <summary>
    /// Zero means no question has been loaded in the current round; LoadQuestionAsync increments
    /// before selecting.
    /// </summary>
    private int _questionNumber;
    /// <summary>
    /// UTC deadline for the question timer; it only matters while _timerRunning is true.
    /// </summary>
    private DateTime _timerEnds;
    private bool _timerRunning;
    /// <summary>
    /// Values used here: blank, loaded, show_question, show_answer and scores. Overlay closing and
    /// scoreboard settings check it to decide what to send.
    /// </summary>
    private string _audienceState = "blank";
    /// <summary>
    /// Index into _musicPlaylist, -1 when nothing is selected; MusicTrackTitle treats any
    /// out-of-range value as no track.
    /// </summary>
    private int _musicIndex = -1;
    /// <summary>
    /// Index into _slidePlaylist, -1 before any slide is chosen.
    /// </summary>
    private int _slideIndex = -1;
    private string _playlistName = "Un-named";
    private string? _slideShowingPath;
    private bool _anteUpSlideShowing;
    /// <summary>
    /// The video slide currently on the audience display, or null for image slides and no slide.
    /// </summary>
    private IsolatedSlideVideo? _slideVideo;
    /// <summary>
    /// Token source for the slide open in progress; a new open or StopSlideVideo cancels it.
    /// </summary>
    private CancellationTokenSource? _slideOpening;
    private bool _slideVideoEnded;
    private bool _slideAutoAdvance;
    /// <summary>
    /// Stopwatch timestamp from when the current slide went on screen; ScheduleSlideAdvance
    /// measures the interval from here.
    /// </summary>
    private long _slideStarted;

    /// <summary>
    /// Raised outside the command path by the clock tick, slide clock and slide video events, so
    /// subscribers receive snapshots nobody asked for.
    /// </summary>
    internal event Action<HostState>? StatePublished;

    /// <summary>
    /// Only wires the tick handlers; neither clock runs until InitializeAsync or a slide schedule
    /// starts it.
    /// </summary>
    internal GameEngine(Window owner, IAudienceClient? audience = null)
    {
        _owner = owner;
        _audience = audience ?? new AudienceClient();
        _clock.Tick += Clock_Tick;
        _slideClock.Tick += SlideClock_Tick;
    }

    /// <summary>
    /// Must run once before commands, since it fills the music library and slide lists from saved
    /// preferences and starts the main clock.
    /// </summary>
    internal async Task InitializeAsync()
    {
        var preferences = HostPreferencesStore.Current;
        // Question media always starts at volume 50 rather than a saved value; music uses the
        // saved preference.
        _questionAudio.Volume = 50;
        _musicAudio.Volume = preferences.MusicVolume;
        LoadMusicFolder(preferences.MusicFolder, preferences.MusicUseSubfolders);
        LoadSlideshowFolder(preferences.SlideshowFolder);
        // Only saved playlist entries that still exist and have a slide extension survive. If none
        // survive, the whole slide library becomes the playlist.
        _slidePlaylist.AddRange(preferences.SlideshowPlaylist.Where(path => IsSlide(path) && File.Exists(path)));
        if (_slidePlaylist.Count == 0 && _slideLibrary.Count > 0)
            _slidePlaylist.AddRange(_slideLibrary);
        MediaCacheMaintenance.PruneStaleMedia();
        _clock.Start();
        await _audience.BlankAsync();
    }

    /// <summary>
    /// Every command passes through here, so command handlers never overlap. Each handler returns
    /// the snapshot for its own view (state, music, slideshow, teams, event, scores or themes). Any
    /// exception is turned into an error snapshot carrying its message, and the lock is released in
    /// every case.
    /// </summary>
    internal async Task<HostState> ExecuteAsync(HostCommand request)
    {
        await _commandLock.WaitAsync();
        try
        {
            // Trimmed and lowercased so the match ignores case and surrounding spaces: "
            // Show_Answer " selects show_answer. The unknown-command message still quotes the raw
            // text.
            var command = request.Command.Trim().ToLowerInvariant();
            var result = command switch
            {
                "request_state" => CaptureState(),
                "options_set_answer_percentages" =>
                    await SetAnswerPercentagesAsync(request.Flag is true),
                "request_music" => CaptureMusicState(),
                "request_slideshow" => CaptureSlideshowState(),
                "load_question" => await LoadQuestionAsync(false, request.Value),
                "recover_game" => await RecoverGameAsync(),
                "show_question" => await ShowQuestionAsync(),
                "show_answer" => await ShowAnswerAsync(),
                "show_final_scores" or "show_scores" => await ShowScoresAsync(command == "show_final_scores"),
                "request_final_positions" => CaptureFinalPositions(),
                "prepare_score_presentation" => PrepareScorePresentation(),
                "confirm_final_positions" => ConfirmFinalPositions(request.Value),
                "close_scores" => await CloseScoresAsync(),
                "view_scores" => CaptureScoresState("scores", request.Value),
                "quit_game" => await QuitGameAsync(),
                "question_media_play" => QuestionMediaPlay(),
                "question_media_pause" => QuestionMediaPause(),
                "question_media_stop" => QuestionMediaStop(),
                "question_media_volume" => QuestionMediaVolume(request.Value),
                "question_media_fade" => SaveQuestionFade(request.Value),
                "request_teams" => CaptureTeamsState(),
                "team_add" => TeamAction(() => ModernHostOperations.AddTeam(request.Value)),
                "team_update" => TeamAction(() => ModernHostOperations.UpdateTeam(request.Value)),
                "team_delete" => TeamAction(() => ModernHostOperations.DeleteTeam(request.Value)),
                "team_library_add" => TeamAction(() => ModernHostOperations.AddTeamLibraryName(request.Value)),
                "team_library_remove" => TeamAction(() => ModernHostOperations.RemoveTeamLibraryName(request.Value)),
                "request_event" => CaptureEventState(),
                "event_save" => EventSave(request.Value),
                "request_scores" => CaptureScoresState("scores", request.Value),
                "score_answer" => ScoreAction(() => ModernHostOperations.EnterAnswer(_legacyState, request.Value!), request.Value),
                "score_clear" => ScoreAction(() => ModernHostOperations.ClearAnswer(request.Value!), request.Value),
                "score_bonus" => ScoreAction(() => ModernHostOperations.ApplyBonus(request.Value!), request.Value),
                "score_bonus_all" => ScoreBonusAction(request.Value),
                "score_corrections_all" => ScoreAction(() => ModernHostOperations.ApplyScoreCorrectionsAll(request.Value!), request.Value),
                "mark_final_scores_ready" => MarkFinalScoresReady(request.Value),
                "music_set_folder" => MusicSetFolder(request.Value ?? string.Empty),
                "music_set_subfolders" => MusicSetSubfolders(request.Flag is true),
                "music_add_all" => MusicAddAll(),
                "music_add_selected" => MusicAddSelected(request.Indexes),
                "music_remove_selected" => MusicRemoveSelected(request.Indexes),
                "music_clear_playlist" => MusicClear(),
                "music_select_playlist" => MusicSelect(request.Indexes),
                "music_move" => MusicMove(request.Indexes),
                "music_move_up" => MusicMoveBy(request.Indexes, -1),
                "music_move_down" => MusicMoveBy(request.Indexes, 1),
                "music_shuffle" => MusicShuffle(),
                "music_play" => MusicPlay(),
                "music_pause" => MusicPause(),
                "music_stop" => MusicStop(),
                "music_previous" => MusicPrevious(),
                "music_next" => MusicNext(),
                "music_volume" => MusicVolume(request.Value),
                "music_seek" => MusicSeek(request.Value),
                "music_remove_when_played" => MusicRemoveWhenPlayed(request.Flag is true),
                "music_set_playlist_name" => MusicPlaylistName(request.Value),
                "music_open_playlist" => MusicOpenPlaylist(request.Value!),
                "music_save_playlist" => MusicSavePlaylist(request.Value!),
                "music_fade_options" => SaveMusicFadeOptions(request.Value),
                "slideshow_set_folder" => SlideshowSetFolder(request.Value ?? string.Empty),
                "slideshow_add_all" => SlideshowAddAll(),
                "slideshow_add_selected" => SlideshowAddSelected(request.Indexes),
                "slideshow_remove_selected" => SlideshowRemove(request.Indexes),
                "slideshow_clear" => SlideshowClear(),
                "slideshow_move_up" => SlideshowMove(request.Indexes, -1),
                "slideshow_move_down" => SlideshowMove(request.Indexes, 1),
                "slideshow_set_ante_up" => SlideshowSetAnteUp(request.Indexes),
                "slideshow_select" => SlideshowSelect(request.Indexes),
                "slideshow_previous" => await SlideshowStepAsync(-1, request.Value),
                "slideshow_next" => await SlideshowStepAsync(1, request.Value),
                "slideshow_random" => await SlideshowRandomAsync(),
                "slideshow_start" => await SlideshowStartAsync(request.Value),
                "slideshow_pause" => SlideshowPause(),
                "slideshow_stop" => await SlideshowStopAsync(),
                "slideshow_set_interval" => SlideshowInterval(request.Value),
                "slideshow_set_loop" => SlideshowLoop(request.Flag is true),
                "ante_up_slide_toggle" => await ToggleAnteUpSlideAsync(),
                "text_save" => TextSave(request.Value),
                "text_open" => TextOpen(),
                "text_show" => await TextShowAsync(request.Value),
                "text_close" => await TextCloseAsync(),
                "text_set_foreground" => TextForeground(request.Value),
                "text_set_background" => TextBackground(request.Value),
                "text_set_font_size" => TextFontSize(request.Value),
                "options_set_authorization" => Authorization(request.Value),
                "options_set_scoreboard_rows" => await ScoreboardRowsAsync(request.Value),
                "options_restore_audience" => await RestoreAudienceAsync(),
                "options_set_question_length" => QuestionLength(request.Value),
                "request_themes" => CaptureThemes(),
                "options_fetch_themes" => FetchThemes(),
                "options_enable_theme" => await EnableThemeAsync(request.Value),
                "options_reset_questions" => ResetQuestions(),
                "options_upload_results" => await UploadResultsAsync(),
                "options_download_game" => await DownloadGameAsync(),
                "options_preview_questions" => PreviewQuestions(),
                "options_fetch_slides" => await FetchSlidesAsync(),
                "options_validate_questions" => ValidateQuestions(),
                "options_validate_media" => await ValidateMediaAsync(),
                "options_delete_teams" => DeleteTeams(),
                "options_delete_results" => DeleteResults(),
                "dashboard_exit" => await ShutdownAsync(),
                _ => Error($"The WPF engine does not recognize '{request.Command}'.")
            };
            return result;
        }
        catch (Exception ex) { return Error(ex.Message); }
        finally { _commandLock.Release(); }
    }

    /// <summary>
    /// Has two roles. With no game active it only starts one (rounds prompt, validation, runtime
    /// rounds, resets) and loads nothing, so the next call loads R1-Q1. With a game active it
    /// advances the counters and loads the next question.
    /// </summary>
    private async Task<HostState> LoadQuestionAsync(bool tiebreaker, string? roundsValue = null)
    {
        if (!_gameActive)
        {
            // A rounds value in the request skips the prompt; a cancelled prompt returns null and
            // leaves everything unchanged.
            var value = string.IsNullOrWhiteSpace(roundsValue)
                ? WpfPromptService.Ask(_owner, "Start Game", "Number of rounds (4, 5, or 6):", "4")
                : roundsValue.Trim();
            if (value is null) return CaptureState();
            // Only 4, 5 or 6 rounds start a game; anything else throws before any repository or
            // standings state is touched.
            if (!int.TryParse(value, out _totalRounds) || _totalRounds is < 4 or > 6)
                throw new InvalidOperationException("Enter 4, 5, or 6 rounds.");
            _questions.ValidateForNewGame(_totalRounds);
            _questions.CreateRuntimeRounds(_totalRounds);
            FinalStandings.Reset();
            QuestionStatsTracker.ResetSession();
            _gameActive = true;
            _resultsQueued = false;
            _round = 1;
            _questionNumber = 0;
            _script.Clear();
            _finalScoresReady = false;
            return CaptureState();
        }

        // Stops the host from skipping a loaded question; LoadQuestionEnabled in CaptureState
        // applies the same rule to the button.
        if (_questionLoaded && !_questionShown)
            throw new InvalidOperationException("Show the loaded question before loading another one.");
        if (!tiebreaker)
        {
            // Five questions per round. Example: round 2, question 5 becomes question 6, wraps to
            // question 1 and round 3. After question 5 of the last round the round passes
            // _totalRounds, and every later load is a tiebreaker.
            _questionNumber++;
            if (_questionNumber > 5) { _questionNumber = 1; _round++; }
            if (_round > _totalRounds) tiebreaker = true;
        }
        _current = _questions.SelectQuestion(_round, _questionNumber, tiebreaker);
        // A new load resets the show flags and stops the timer, so the previous question's answer
        // state does not carry over.
        _questionLoaded = true;
        _questionShown = false;
        _answerShown = false;
        _timerRunning = false;
        _audienceState = "loaded";
        // The legacy state and ActiveQuestion are updated before RecordLoadedQuestion reads
        // _legacyState.
        _legacyState.BonusQuestion = _current.IsBonus;
        _legacyState.AnteUpActive = _current.IsBonus;
        _legacyState.TiebreakerActive = _current.IsTiebreaker;
        _legacyState.CurrentRound = _current.Round;
        _legacyState.Label_round_dalvebex.Text = RoundLabel(_current);
        ActiveQuestion.PointValue = _current.PointValue;
        ActiveQuestion.Round = _current.Round;
        ActiveQuestion.Number = _current.Number;
        ActiveQuestion.CorrectLetter = _current.CorrectLetter;
        ModernHostOperations.RecordLoadedQuestion(_legacyState);
        // Script entry: the round label on one line, then the answer. Multiple-choice answers
        // carry their letter, for example "R2-Q3 - 6 Points" followed by "B) text". Bonus and
        // tiebreaker entries show only the answer text.
        _script.Add($"{RoundLabel(_current)}\n{(_current.IsBonus || _current.IsTiebreaker ? _current.CorrectAnswer : $"{_current.CorrectLetter}) {_current.CorrectAnswer}")}");
        // Replaces any question media from the previous question, stopping it immediately.
        LoadQuestionAudio();
        return CaptureState();
    }

    /// <summary>
    /// Asks for total rounds, round and question in turn; cancelling any prompt returns the current
    /// state with nothing changed. Only numeric parsing is checked here; the values go straight to
    /// RecoverToAsync.
    /// </summary>
    private async Task<HostState> RecoverGameAsync()
    {
        var rounds = WpfPromptService.Ask(_owner, "Recover Game", "Total rounds in this game:", "4");
        if (rounds is null) return CaptureState();
        var round = WpfPromptService.Ask(_owner, "Recover Game", "Round to resume:", "1");
        if (round is null) return CaptureState();
        var question = WpfPromptService.Ask(_owner, "Recover Game", "Question to resume (1-5):", "1");
        if (question is null) return CaptureState();
        if (!int.TryParse(rounds, out _totalRounds) || !int.TryParse(round, out var requestedRound) ||
            !int.TryParse(question, out var requestedQuestion))
            throw new InvalidOperationException("Recovery values must be numbers.");
        return await RecoverToAsync(_totalRounds, requestedRound, requestedQuestion);
    }

    /// <summary>
    /// Rebuilds a game at a chosen point and loads that question. _gameActive is set first so
    /// LoadQuestionAsync takes its load branch rather than starting a new game.
    /// </summary>
    internal async Task<HostState> RecoverToAsync(int totalRounds, int round, int question)
    {
        _totalRounds = totalRounds;
        _questions.PrepareRecovery(_totalRounds, round, question);
        _gameActive = true;
        _round = round;
        // One less than requested, because LoadQuestionAsync increments before selecting: resuming
        // at question 2 stores 1 and loads 2.
        _questionNumber = question - 1;
        _questionLoaded = false;
        _questionShown = false;
        _answerShown = false;
        // Final scores are only ready after recovery at question 5 of the last round, when
        // FinalStandings already reports ready.
        _finalScoresReady = round == totalRounds && question == 5 && FinalStandings.IsReady();
        QuestionStatsTracker.ResetSession();
        return await LoadQuestionAsync(false);
    }

    /// <summary>
    /// Requires a loaded question and an available audience display. It records the showing in the
    /// repository, stats and final standings, starts the timer, and sends the question.
    /// </summary>
    private async Task<HostState> ShowQuestionAsync()
    {
        if (_current is null || !_questionLoaded) throw new InvalidOperationException("Load a question first.");
        if (!_audience.IsAvailable) throw new InvalidOperationException("A second display is required before a question can be shown.");
        _anteUpSlideShowing = false;
        _questions.MarkShown(_current);
        // FinalStandings notes a shown tiebreaker or the last round's bonus question; these are
        // the questions whose answer gates the final reveal.
        if (_current.IsTiebreaker)
            FinalStandings.MarkTiebreakerUsed();
        else if (_current.IsBonus && _current.Round == _totalRounds)
            FinalStandings.MarkFinalQuestionShown();
        // The header fades only on the first showing; showing the same question again sends it
        // without the fade.
        var fadeHeader = !_questionShown;
        _questionShown = true;
        _answerShown = false;
        _audienceState = "show_question";
        // The timer length is read from preferences at show time. With 60 seconds it reads 01:00
        // and counts down through Clock_Tick.
        var length = HostPreferencesStore.Current.QuestionLengthSeconds;
        _timerEnds = DateTime.UtcNow.AddSeconds(length);
        _timerRunning = true;
        // The kind string is tiebreaker, bonus or multiple-choice, chosen in that order, so a
        // tiebreaker is never recorded as bonus.
        QuestionStatsTracker.RecordShownQuestion(
            _current.Id,
            QuestionStatsTracker.CurrentRoundName(
                _current.IsTiebreaker,
                _current.Round,
                _current.Number,
                _current.IsBonus),
            RoundLabel(_current),
            _current.IsTiebreaker ? "tiebreaker" : _current.IsBonus ? "bonus" : "multiple-choice",
            _current.CorrectAnswer,
            _current.PointValue,
            _current.CorrectLetter);
        await SendQuestionToAudienceAsync(answer: false, fadeHeader);
        return CaptureState();
    }

    /// <summary>
    /// Requires the question to have been shown. It stops the timer, fades out question media and
    /// sends the answer view.
    /// </summary>
    private async Task<HostState> ShowAnswerAsync()
    {
        if (_current is null || !_questionShown) throw new InvalidOperationException("Show the question first.");
        _anteUpSlideShowing = false;
        _answerShown = true;
        // The final-question cases here match ShowQuestionAsync; ShowScoresAsync and
        // PrepareScorePresentation check this mark before revealing final scores.
        if (_current.IsTiebreaker || (_current.IsBonus && _current.Round == _totalRounds))
            FinalStandings.MarkAnswerShown();
        _timerRunning = false;
        StopQuestionAudioWithFade();
        _audienceState = "show_answer";
        await SendQuestionToAudienceAsync(answer: true);
        return CaptureState();
    }

    /// <summary>
    /// Builds and sends the scoreboard, either ordinary or final. Final mode is used when requested
    /// explicitly or when _finalScoresReady is set. It requires the final answer to have been shown
    /// and any tie between teams to be confirmed.
    /// </summary>
    private async Task<HostState> ShowScoresAsync(bool explicitlyFinal)
    {
        _anteUpSlideShowing = false;
        var scores = ModernHostOperations.CaptureScores(_legacyState);
        // Final scores become ready automatically only when the current question is a bonus, the
        // selected round is the final ante-up round, there is at least one row, and every row has
        // an entry.
        if (_current?.IsBonus == true &&
            ModernHostOperations.IsFinalAnteUpRound(_legacyState, scores.SelectedRound) &&
            scores.Scores.Length > 0 &&
            scores.Scores.All(row => row.Entered))
        {
            _finalScoresReady = true;
            FinalStandings.MarkReady();
        }
        var presentFinalScores = explicitlyFinal || _finalScoresReady;
        var finalPositions = presentFinalScores ? FinalStandings.Capture(scores.Scores) : null;
        if (presentFinalScores && !FinalStandings.IsAnswerShown())
            throw new InvalidOperationException(
                "Show the final question or tiebreaker answer before revealing final scores.");
        if (finalPositions?.ConfirmationRequired == true)
            throw new InvalidOperationException(
                "Confirm the tied teams' final positions before revealing final scores.");
        // Sorted by score, highest first, with ties ordered by name without regard to case.
        var teams = scores.Scores
            .Select(row => new AudienceTeam { Name = row.TeamName, Score = row.TotalScore })
            .OrderByDescending(row => row.Score)
            .ThenBy(row => row.Name, StringComparer.OrdinalIgnoreCase)
            .ToList();
        // Dense ranking: scores 30, 30, 25 get ranks 1, 1, 2. Equal scores share a rank and the
        // next distinct score takes the next number.
        var rank = 0;
        var previousScore = int.MinValue;
        foreach (var team in teams)
        {
            if (team.Score != previousScore)
            {
                rank++;
                previousScore = team.Score;
            }
            team.Rank = rank;
        }
        // In a final reveal, the places from FinalStandings replace the computed ranks, so
        // confirmed tie orders are used.
        if (finalPositions is not null)
            teams = finalPositions.Teams
                .Select(team => new AudienceTeam { Name = team.TeamName, Score = team.Score, Rank = team.Place })
                .ToList();
        var message = new AudienceMessage
        {
            Command = "scoreboard",
            RoundInfo = RoundLabel(_current),
            Teams = teams,
            FinalReveal = presentFinalScores,
            UseFinalPositions = finalPositions?.TiebreakerUsed == true,
            ScoreboardTeamsPerPage = Math.Clamp(HostPreferencesStore.Current.ScoreboardTeamsPerPage, 6, 10)
        };
        // On a failed send, _audienceState stays as it was and the error reaches the host through
        // ExecuteAsync.
        if (!await _audience.SendAsync(message))
            throw new InvalidOperationException(
                "The scoreboard could not reach the audience display. Check the second screen and try again.");
        _audienceState = "scores";
        return CaptureState();
    }

    /// <summary>
    /// A general snapshot with final positions attached, captured from the current scores.
    /// </summary>
    private HostState CaptureFinalPositions()
    {
        var state = CaptureState();
        state.FinalPositions = FinalStandings.Capture(ModernHostOperations.CaptureScores(_legacyState).Scores);
        return state;
    }

    /// <summary>
    /// Runs before the host reveals scores. It can switch on final mode when the current question
    /// is a tiebreaker or the last round's bonus and FinalStandings is ready. It returns final
    /// positions only when final mode is on and the final answer has been shown.
    /// </summary>
    private HostState PrepareScorePresentation()
    {
        var finalQuestionCanEnd = _current?.IsTiebreaker == true ||
            (_current?.IsBonus == true && _current.Round == _totalRounds);
        if (_gameActive && finalQuestionCanEnd && FinalStandings.IsReady())
            _finalScoresReady = true;
        if (!_finalScoresReady)
            return CaptureState();
        if (!FinalStandings.IsAnswerShown())
            throw new InvalidOperationException(
                "Show the final question or tiebreaker answer before revealing final scores.");
        return CaptureFinalPositions();
    }

    /// <summary>
    /// Null JSON is read as an empty object, and a JSON null becomes a default request. The tie
    /// confirmation is applied against the current scores and the refreshed positions are returned.
    /// </summary>
    private HostState ConfirmFinalPositions(string? json)
    {
        var request = JsonSerializer.Deserialize<FinalPositionsRequest>(json ?? "{}", _json)
            ?? new FinalPositionsRequest();
        FinalStandings.Confirm(ModernHostOperations.CaptureScores(_legacyState).Scores, request);
        return CaptureFinalPositions();
    }

    /// <summary>
    /// Returns the audience to whatever was on screen before the scoreboard: the answer or question
    /// view if a question was shown, otherwise a blank screen.
    /// </summary>
    private async Task<HostState> CloseScoresAsync()
    {
        if (_current is not null && _questionShown)
            await SendQuestionToAudienceAsync(_answerShown);
        else
            await _audience.BlankAsync();
        _audienceState = _answerShown
            ? "show_answer"
            : _questionShown ? "show_question" : "blank";
        return CaptureState();
    }

    /// <summary>
    /// Checks availability first, then reports a failed restore send as an error, so both failures
    /// reach the host.
    /// </summary>
    private async Task<HostState> RestoreAudienceAsync()
    {
        if (!_audience.IsAvailable)
            throw new InvalidOperationException(
                "No separate audience display is available. Reconnect HDMI and set Windows displays to Extend, then try again.");
        if (!await _audience.SendAsync(new AudienceMessage { Command = "restore" }))
            throw new InvalidOperationException(
                "The audience display could not be restored. Please try Restore Audience Display again.");
        return CaptureState();
    }

    /// <summary>
    /// Saves the rows-per-page preference and restores the previous value if the save throws. If
    /// the scoreboard is on screen, the new page size is pushed at once.
    /// </summary>
    private async Task<HostState> ScoreboardRowsAsync(string? value)
    {
        if (!int.TryParse(value, out var rows) || rows is < 6 or > 10)
            throw new InvalidOperationException(
                "Choose 6, 7, 8, 9, or 10 teams per scoreboard page.");
        var previous = HostPreferencesStore.Current.ScoreboardTeamsPerPage;
        HostPreferencesStore.Current.ScoreboardTeamsPerPage = rows;
        try { HostPreferencesStore.Save(); }
        catch { HostPreferencesStore.Current.ScoreboardTeamsPerPage = previous; throw; }
        if (_audienceState == "scores")
            await _audience.SendAsync(new AudienceMessage
            {
                Command = "scoreboard-settings",
                ScoreboardTeamsPerPage = rows
            });
        return CaptureState();
    }

    /// <summary>
    /// Saves the preference with the same rollback on failure. When an answer is on screen and the
    /// question is not a tiebreaker, a new distribution is sent at once.
    /// </summary>
    private async Task<HostState> SetAnswerPercentagesAsync(bool enabled)
    {
        var previous = HostPreferencesStore.Current.ShowAnswerPercentages;
        HostPreferencesStore.Current.ShowAnswerPercentages = enabled;
        try { HostPreferencesStore.Save(); }
        catch { HostPreferencesStore.Current.ShowAnswerPercentages = previous; throw; }

        if (_audienceState == "show_answer" && _current is { IsTiebreaker: false } question)
        {
            var roundName = QuestionStatsTracker.CurrentRoundName(
                false,
                question.Round,
                question.Number,
                question.IsBonus);
            // Multiple-choice questions read answer percentages and bonus questions read wager
            // percentages. When the setting is off, both stay null and the counts go out as zero.
            var allocations = enabled && !question.IsBonus
                ? AnswerDistribution.Read(roundName)
                : null;
            var wagers = enabled && question.IsBonus
                ? WagerDistribution.Read(roundName)
                : null;
            await _audience.SendAsync(new AudienceMessage
            {
                Command = "answer-distribution",
                AnswerPercentages = allocations?.Percentages,
                SubmittedAnswerCount = allocations?.Submitted ?? 0,
                WagerPercentages = wagers?.Percentages,
                WagerTeamCount = wagers?.Teams ?? 0
            });
        }

        return CaptureState();
    }

    /// <summary>
    /// Ends the game after confirmation, queuing its results first if a game was active and they
    /// were not yet queued. It clears question state and blanks the audience; background music is
    /// not stopped.
    /// </summary>
    private async Task<HostState> QuitGameAsync()
    {
        if (!WpfPromptService.Confirm(_owner, "Quit Game", "Are you sure you want to quit the current game?"))
            return CaptureState();
        string? queuedPath = null;
        if (_gameActive && !_resultsQueued)
        {
            queuedPath = ResultTransferService.QueueCurrentGame();
            // Marked queued only when the transfer service returned a path; a null result leaves
            // ShutdownAsync free to try again.
            _resultsQueued = queuedPath is not null;
        }
        _timerRunning = false;
        _questionAudio.Stop(0);
        _current = null;
        _gameActive = false;
        _questionLoaded = false;
        _questionShown = false;
        _answerShown = false;
        _finalScoresReady = false;
        _round = 1;
        _questionNumber = 0;
        _script.Clear();
        _audienceState = "blank";
        await _audience.BlankAsync();
        _slideShowingPath = null;
        var state = CaptureState();
        state.StatusMessage = queuedPath is null
            ? "The current game was closed."
            : "The current game was closed and its results were queued for upload.";
        return state;
    }

    /// <summary>
    /// Stops question and music audio at once and blanks the audience. The shutdown message type
    /// lets the host close; disposal is left to DisposeAsync.
    /// </summary>
    private async Task<HostState> ShutdownAsync()
    {
        if (_gameActive && !_resultsQueued)
            _resultsQueued = ResultTransferService.QueueCurrentGame() is not null;
        _timerRunning = false;
        _questionAudio.Stop(0);
        _musicAudio.Stop(0);
        await _audience.BlankAsync();
        return new HostState { MessageType = "shutdown" };
    }

    /// <summary>
    /// Assumes _current is not null; each caller checks this before calling.
    /// </summary>
    private async Task SendQuestionToAudienceAsync(bool answer, bool fadeHeader = false)
    {
        var q = _current!;
        // Percentages are only read for an answer view with the preference on. Multiple-choice
        // questions read answer distribution and bonus questions read wagers, both looked up by
        // the non-tiebreaker round name.
        var allocations = answer && HostPreferencesStore.Current.ShowAnswerPercentages
            && !q.IsBonus && !q.IsTiebreaker
            ? AnswerDistribution.Read(QuestionStatsTracker.CurrentRoundName(false, q.Round, q.Number, false))
            : null;
        var wagers = answer && HostPreferencesStore.Current.ShowAnswerPercentages
            && q.IsBonus && !q.IsTiebreaker
            ? WagerDistribution.Read(QuestionStatsTracker.CurrentRoundName(false, q.Round, q.Number, true))
            : null;
        // The state name combines kind and view, for example bonus-question or tiebreaker-answer.
        var state = q.IsTiebreaker ? (answer ? "tiebreaker-answer" : "tiebreaker-question") :
            q.IsBonus ? (answer ? "bonus-answer" : "bonus-question") :
            (answer ? "answer" : "question");
        await _audience.SendAsync(new AudienceMessage
        {
            State = state,
            FadeQuestionHeader = fadeHeader && !answer,
            RoundInfo = RoundLabel(q),
            Category = q.Category,
            TimerText = TimerText(),
            TimerColor = TimerColor(),
            Question = q.Question,
            Answers = q.Answers,
            AnswerPercentages = allocations?.Percentages,
            SubmittedAnswerCount = allocations?.Submitted ?? 0,
            WagerPercentages = wagers?.Percentages,
            WagerTeamCount = wagers?.Teams ?? 0,
            CorrectAnswer = q.CorrectAnswer,
            CorrectLetter = q.CorrectLetter,
            FunFact = answer ? q.FunFact : string.Empty,
            ImagePath = q.IsBonus || q.IsTiebreaker
                ? NonEmptyExisting(q.VideoPath, answer ? q.AnswerImagePath : q.ImagePath)
                : q.ImagePath
        });
    }

    /// <summary>
    /// The main host snapshot. Without a question it shows placeholder text and four placeholder
    /// answers. The button flags follow the show flags: after a load but before showing, Load is
    /// disabled and Show Question is enabled.
    /// </summary>
    private HostState CaptureState() => new()
    {
        GameActive = _gameActive,
        RoundInfo = RoundLabel(_current),
        Category = _current?.Category ?? "Category",
        Question = _current?.Question ?? "Question",
        QuestionImagePath = _current is null ? string.Empty : NonEmptyExisting(
            _current.VideoPath, _answerShown ? _current.AnswerImagePath : _current.ImagePath),
        GameScript = string.Join("\n\n", _script),
        IsBonus = _current?.IsBonus == true,
        IsTiebreaker = _current?.IsTiebreaker == true,
        FinalScoresReady = _finalScoresReady,
        Answers = _current?.Answers ?? ["Answer 1", "Answer 2", "Answer 3", "Answer 4"],
        CorrectAnswer = _current?.CorrectAnswer ?? string.Empty,
        CorrectLetter = _current?.CorrectLetter ?? string.Empty,
        HostNotes = _current?.Notes ?? string.Empty,
        TimerText = TimerText(),
        CurrentTrack = _current is null ? "No question media" : Path.GetFileNameWithoutExtension(_current.AudioPath),
        QuestionMediaFade = HostPreferencesStore.Current.QuestionMediaFade,
        QuestionMediaProgress = _questionAudio.Progress * 100,
        QuestionMediaPosition = FormatPosition(_questionAudio.PositionSeconds, _questionAudio.DurationSeconds),
        QuestionMediaVolume = _questionAudio.Volume,
        LoadQuestionText = _gameActive ? "Load Question" : "Start",
        ShowQuestionText = _questionShown ? "Shown" : "Show Question",
        ShowAnswerText = _answerShown ? "Answer Shown" : "Show Answer",
        ShowScoresText = _finalScoresReady ? "Show Final Scores" : "Show Scores",
        LoadQuestionEnabled = !_questionLoaded || _questionShown,
        ShowQuestionEnabled = _questionLoaded && !_questionShown,
        ShowAnswerEnabled = _questionShown,
        EnterScoresEnabled = _gameActive,
        MediaControlsVisible = !string.IsNullOrWhiteSpace(_current?.AudioPath),
        AudienceState = _audienceState,
        MusicTrack = MusicTrackTitle(),
        MusicPosition = FormatPosition(_musicAudio.PositionSeconds, _musicAudio.DurationSeconds),
        MusicProgress = _musicAudio.Progress * 100,
        MusicVolume = _musicAudio.Volume,
        RemoveWhenPlayed = HostPreferencesStore.Current.RemoveWhenPlayed,
        AuthorizationCode = HostPreferencesStore.Current.AuthorizationCode,
        QuestionLength = HostPreferencesStore.Current.QuestionLengthSeconds.ToString(System.Globalization.CultureInfo.InvariantCulture),
        ScoreboardTeamsPerPage = Math.Clamp(HostPreferencesStore.Current.ScoreboardTeamsPerPage, 6, 10),
        ShowAnswerPercentages = HostPreferencesStore.Current.ShowAnswerPercentages,
        TextScreenText = HostPreferencesStore.Current.TextScreenText,
        TextForegroundColor = HostPreferencesStore.Current.TextForeground,
        TextBackgroundColor = HostPreferencesStore.Current.TextBackground,
        TextFontSize = HostPreferencesStore.Current.TextFontSize,
        AnteUpSlideName = AnteUpSlideName(),
        AnteUpSlideAvailable = HasAnteUpSlide(),
        AnteUpSlideShowing = _anteUpSlideShowing,
        SlideShowingPath = _slideShowingPath,
        SlideVideoChannel = _slideVideo?.Channel
    };

    /// <summary>
    /// Copies each team from ModernHostOperations into a TeamRow under the teams message type.
    /// </summary>
    private HostState CaptureTeamsState()
    {
        var teams = ModernHostOperations.CaptureTeams();
        return new HostState
        {
            MessageType = "teams",
            TeamRows = teams.Teams.Select(row => new TeamRow
            {
                Id = row.Id,
                Name = row.Name,
                Number = row.Number,
                Players = row.Players,
                Hidden = row.Hidden,
                AddBonus = row.AddBonus,
                LeagueNumber = row.LeagueNumber
            }).ToArray(),
            TeamNames = teams.TeamNames,
            NextTeamNumber = teams.NextTeamNumber,
            EventVenueReady = teams.EventVenueReady
        };
    }

    /// <summary>
    /// Runs a team change and then returns the refreshed team list; exceptions reach ExecuteAsync
    /// before any capture happens.
    /// </summary>
    private HostState TeamAction(Action action)
    {
        action();
        return CaptureTeamsState();
    }

    private HostState CaptureEventState()
    {
        var state = ModernHostOperations.CaptureEvent();
        return new()
        {
            MessageType = "event",
            HostNames = state.HostNames,
            EventNames = state.EventNames,
            VenueNames = state.VenueNames,
            RegionNames = state.RegionNames,
            SelectedEvent = state.SelectedEvent,
            SelectedVenue = state.SelectedVenue,
            SelectedRegion = state.SelectedRegion,
            SelectedHost = state.SelectedHost
        };
    }

    private HostState EventSave(string? value)
    {
        ModernHostOperations.SaveEvent(value);
        return CaptureEventState();
    }

    /// <summary>
    /// Blank request JSON passes an empty round name to CaptureScores; otherwise the round is read
    /// from the JSON. DisplayIndex is each row's position in the returned order, and the music
    /// fields let the scores view keep showing the player.
    /// </summary>
    private HostState CaptureScoresState(string messageType, string? requestJson)
    {
        var requestedRound = string.IsNullOrWhiteSpace(requestJson) ? string.Empty : ModernHostOperations.RequestedRound(requestJson);
        var scores = ModernHostOperations.CaptureScores(_legacyState, requestedRound);
        return new()
        {
            MessageType = messageType,
            Rounds = scores.Rounds,
            SelectedRound = scores.SelectedRound,
            PointValue = scores.PointValue,
            UtilityIsBonus = scores.IsBonus,
            UtilityCorrectAnswer = scores.CorrectAnswer,
            FinalScoresReady = _finalScoresReady,
            ShowScoresText = _finalScoresReady ? "Show Final Scores" : "Show Scores",
            ScoreRows = scores.Scores.Select((row, index) => new ScoreRow
            {
                TeamId = row.TeamId,
                TeamNumber = row.TeamNumber,
                TeamName = row.TeamName,
                RoundScore = row.RoundScore,
                TotalScore = row.TotalScore,
                Answer = row.Answer,
                Entered = row.Entered,
                BonusScore = row.BonusScore,
                WordBonusApplied = row.WordBonusApplied,
                AnswerCorrect = row.AnswerCorrect,
                DisplayIndex = index
            }).ToArray(),
            MusicTrack = MusicTrackTitle(),
            CurrentTrack = MusicTrackTitle(),
            MusicPosition = FormatPosition(_musicAudio.PositionSeconds, _musicAudio.DurationSeconds),
            MusicProgress = _musicAudio.Progress * 100,
            MusicVolume = _musicAudio.Volume
        };
    }

    /// <summary>
    /// Applies a score change and returns the scores view for the same requested round.
    /// </summary>
    private HostState ScoreAction(Action action, string? requestJson)
    {
        action();
        return CaptureScoresState("scores", requestJson);
    }

    /// <summary>
    /// Applies a bonus to all teams for the round it returns, then checks that round. Unlike
    /// ShowScoresAsync, final readiness here does not require every row to be entered; a final
    /// ante-up round or a bonus in the last round is enough.
    /// </summary>
    private HostState ScoreBonusAction(string? requestJson)
    {
        var roundName = ModernHostOperations.ApplyBonusAll(requestJson);
        var summary = ModernHostOperations.CaptureScores(_legacyState, roundName);
        if (ModernHostOperations.IsFinalAnteUpRound(_legacyState, summary.SelectedRound) ||
            (_current is { IsBonus: true } bonusQuestion && bonusQuestion.Round == _totalRounds))
        {
            _finalScoresReady = true;
            FinalStandings.MarkReady();
        }
        return CaptureScoresState("scores", requestJson);
    }

    /// <summary>
    /// Marks final scores ready only when the requested round is the final ante-up round; otherwise
    /// it just returns the scores view.
    /// </summary>
    private HostState MarkFinalScoresReady(string? requestJson)
    {
        var roundName = ModernHostOperations.RequestedRound(requestJson);
        var summary = ModernHostOperations.CaptureScores(_legacyState, roundName);
        if (ModernHostOperations.IsFinalAnteUpRound(_legacyState, summary.SelectedRound))
        {
            _finalScoresReady = true;
            FinalStandings.MarkReady();
        }
        return CaptureScoresState("scores", requestJson);
    }

    /// <summary>
    /// Play does nothing without loaded media and resumes rather than restarting; the fade-in
    /// length comes from QuestionFadeInSeconds.
    /// </summary>
    private HostState QuestionMediaPlay() { if (_questionAudio.HasMedia) _questionAudio.Play(restart: false, QuestionFadeInSeconds()); return CaptureState(); }
    private HostState QuestionMediaPause() { _questionAudio.Pause(QuestionFadeOutSeconds()); return CaptureState(); }
    private HostState QuestionMediaStop() { StopQuestionAudioWithFade(); return CaptureState(); }
    /// <summary>
    /// A value that cannot be parsed leaves the volume unchanged.
    /// </summary>
    private HostState QuestionMediaVolume(string? value) { if (int.TryParse(value, out var volume)) _questionAudio.Volume = volume; return CaptureState(); }

    /// <summary>
    /// The fade setting is normalized by QuestionFadePolicy before it is saved.
    /// </summary>
    private HostState SaveQuestionFade(string? value)
    {
        HostPreferencesStore.Current.QuestionMediaFade = QuestionFadePolicy.Normalize(value);
        HostPreferencesStore.Save();
        return CaptureState();
    }

    /// <summary>
    /// The question fade setting decides whether to fade; the length comes from the music fade
    /// options, and 0 means an immediate change.
    /// </summary>
    private int QuestionFadeInSeconds()
    {
        return QuestionFadePolicy.HasFadeIn(HostPreferencesStore.Current.QuestionMediaFade)
            ? _musicFadeOptions.FadeInSeconds
            : 0;
    }

    private int QuestionFadeOutSeconds()
    {
        return QuestionFadePolicy.HasFadeOut(HostPreferencesStore.Current.QuestionMediaFade)
            ? _musicFadeOptions.FadeOutSeconds
            : 0;
    }

    private void StopQuestionAudioWithFade() => _questionAudio.Stop(QuestionFadeOutSeconds());

    /// <summary>
    /// Stops the previous media immediately. If the new question's audio file is missing, or it has
    /// none, the player is loaded with null, so old audio cannot replay.
    /// </summary>
    private void LoadQuestionAudio()
    {
        _questionAudio.Stop(0);
        if (File.Exists(_current?.AudioPath))
            _questionAudio.Load(_current.AudioPath!);
        else
            _questionAudio.Load(null);
    }

    /// <summary>
    /// Checks the timer before anything else, so the tick that crosses the deadline already
    /// publishes a stopped timer. It also advances music whose track has ended, then publishes a
    /// state snapshot.
    /// </summary>
    private void Clock_Tick(object? sender, EventArgs e)
    {
        if (_timerRunning && DateTime.UtcNow >= _timerEnds)
        {
            _timerRunning = false;
            StopQuestionAudioWithFade();
        }
        if (_musicAudio.HasEnded)
            AdvanceMusicAfterEnd();
        var state = CaptureState();
        StatePublished?.Invoke(state);
        // Timer updates are sent without awaiting, only while a shown question's timer runs, so a
        // slow audience cannot hold up the tick.
        if (_questionShown && _timerRunning)
            _ = _audience.SendAsync(new AudienceMessage
            {
                Command = "timer",
                TimerText = state.TimerText,
                TimerColor = TimerColor()
            });
        // A music snapshot follows the main one only while music media is loaded.
        if (_musicAudio.HasMedia) StatePublished?.Invoke(CaptureMusicState());
    }

    /// <summary>
    /// Rounds remaining time up and clamps it at zero: 59.1 seconds left shows 01:00, and 125
    /// seconds shows 02:05. A stopped timer shows 00:00.
    /// </summary>
    private string TimerText()
    {
        if (!_timerRunning) return _questionShown ? "00:00" : "00:00";
        var seconds = Math.Max(0, (int)Math.Ceiling((_timerEnds - DateTime.UtcNow).TotalSeconds));
        return $"{seconds / 60:00}:{seconds % 60:00}";
    }

    /// <summary>
    /// Returns the first color while the timer is stopped or more than 30 seconds remain, and the
    /// second color for the last 30 seconds.
    /// </summary>
    private string TimerColor()
    {
        if (!_timerRunning || (_timerEnds - DateTime.UtcNow).TotalSeconds > 30) return "#FF00F52A";
        return "#FFFF3B30";
    }

    /// <summary>
    /// The playlist length is the sum of tag durations, with unreadable files counting as zero.
    /// Every call reads the tags of every playlist file and of every library file for the rows, and
    /// the clock tick calls this while music is loaded.
    /// </summary>
    private HostState CaptureMusicState()
    {
        var duration = TimeSpan.FromSeconds(_musicPlaylist.Sum(GetDuration));
        return new HostState
        {
            MessageType = "music",
            MusicFolder = HostPreferencesStore.Current.MusicFolder,
            LibraryTracks = _musicLibrary.Select((path, index) => TrackRow(path, index, false)).ToArray(),
            PlaylistTracks = _musicPlaylist.Select((path, index) => TrackRow(path, index, true)).ToArray(),
            PlaylistSelectedIndex = _musicIndex,
            PlaylistName = _playlistName,
            PlaylistDuration = duration.ToString(@"hh\:mm\:ss"),
            MusicTrack = MusicTrackTitle(),
            CurrentTrack = MusicTrackTitle(),
            MusicPosition = FormatPosition(_musicAudio.PositionSeconds, _musicAudio.DurationSeconds),
            MusicProgress = _musicAudio.Progress * 100,
            MusicVolume = _musicAudio.Volume,
            MusicUseSubfolders = HostPreferencesStore.Current.MusicUseSubfolders,
            RemoveWhenPlayed = HostPreferencesStore.Current.RemoveWhenPlayed
        };
    }

    /// <summary>
    /// Size is set before the tag read, so a file that exists but has unreadable tags still shows
    /// its size, for example 4,194,304 B. A year of 0 shows blank. Last-played times appear only on
    /// playlist rows.
    /// </summary>
    private MusicTrackRow TrackRow(string path, int index, bool playlist)
    {
        var year = string.Empty;
        var length = string.Empty;
        var size = string.Empty;
        // A file deleted since it was listed keeps its row with a blank size.
        try { size = new FileInfo(path).Length.ToString("N0", System.Globalization.CultureInfo.InvariantCulture) + " B"; using var file = TagLib.File.Create(path); year = file.Tag.Year == 0 ? string.Empty : file.Tag.Year.ToString(); length = file.Properties.Duration.ToString(@"m\:ss"); }
        catch { }
        return new() { Title = Path.GetFileNameWithoutExtension(path), Year = year, Size = size, Length = length, LastPlayed = playlist && _lastPlayed.TryGetValue(path, out var played) ? played.ToString("g") : string.Empty, DisplayIndex = index };
    }

    private double GetDuration(string path)
    {
        try { using var file = TagLib.File.Create(path); return file.Properties.Duration.TotalSeconds; }
        catch { return 0; }
    }

    /// <summary>
    /// Lists only .mp3 files, sorted by file name rather than full path and searched recursively
    /// only when asked. A blank or missing folder leaves the library empty, and the playlist is
    /// never touched here.
    /// </summary>
    private void LoadMusicFolder(string folder, bool recursive)
    {
        _musicLibrary.Clear();
        if (string.IsNullOrWhiteSpace(folder) || !Directory.Exists(folder)) return;
        _musicLibrary.AddRange(Directory.EnumerateFiles(folder, "*.mp3", recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly).OrderBy(Path.GetFileName, StringComparer.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Saves the folder before reloading, so the library and preference agree even if the folder is
    /// missing.
    /// </summary>
    private HostState MusicSetFolder(string folder) { HostPreferencesStore.Current.MusicFolder = folder?.Trim() ?? string.Empty; HostPreferencesStore.Save(); LoadMusicFolder(folder, HostPreferencesStore.Current.MusicUseSubfolders); return CaptureMusicState(); }
    private HostState MusicSetSubfolders(bool enabled) { HostPreferencesStore.Current.MusicUseSubfolders = enabled; HostPreferencesStore.Save(); LoadMusicFolder(HostPreferencesStore.Current.MusicFolder, enabled); return CaptureMusicState(); }
    /// <summary>
    /// Adds library tracks not already in the playlist, comparing paths without regard to case, so
    /// repeating the command adds nothing.
    /// </summary>
    private HostState MusicAddAll() { foreach (var path in _musicLibrary) if (!_musicPlaylist.Contains(path, StringComparer.OrdinalIgnoreCase)) _musicPlaylist.Add(path); return CaptureMusicState(); }
    /// <summary>
    /// Out-of-range indexes are skipped, as are tracks already in the playlist.
    /// </summary>
    private HostState MusicAddSelected(int[]? indexes) { foreach (var index in indexes ?? []) if (index >= 0 && index < _musicLibrary.Count && !_musicPlaylist.Contains(_musicLibrary[index], StringComparer.OrdinalIgnoreCase)) _musicPlaylist.Add(_musicLibrary[index]); return CaptureMusicState(); }
    /// <summary>
    /// Removes in descending order so earlier removals do not shift later indexes: [1, 3] removes 3
    /// and then 1. The selection is pulled back to the last remaining track, or -1 when the
    /// playlist is empty.
    /// </summary>
    private HostState MusicRemoveSelected(int[]? indexes) { foreach (var index in (indexes ?? []).Distinct().OrderByDescending(i => i)) if (index >= 0 && index < _musicPlaylist.Count) _musicPlaylist.RemoveAt(index); _musicIndex = Math.Min(_musicIndex, _musicPlaylist.Count - 1); return CaptureMusicState(); }
    private HostState MusicClear() { _musicAudio.Stop(0); _musicPlaylist.Clear(); _musicIndex = -1; return CaptureMusicState(); }
    /// <summary>
    /// Uses the first index given and ignores an empty or out-of-range selection.
    /// </summary>
    private HostState MusicSelect(int[]? indexes) { var index = (indexes ?? []).FirstOrDefault(-1); if (index >= 0 && index < _musicPlaylist.Count) _musicIndex = index; return CaptureMusicState(); }
    /// <summary>
    /// Moves the item at the first index to the second; fewer than two indexes do nothing.
    /// </summary>
    private HostState MusicMove(int[]? indexes) { if (indexes is { Length: >= 2 }) Move(_musicPlaylist, indexes[0], indexes[1]); return CaptureMusicState(); }
    /// <summary>
    /// Moving down processes the highest index first and moving up the lowest first, so a block
    /// keeps its order. Down with [1, 2] in a four-track list moves 2 to 3, then 1 to 2. An edge
    /// item is left in place by Move's bounds check.
    /// </summary>
    private HostState MusicMoveBy(int[]? indexes, int offset) { foreach (var index in (indexes ?? []).OrderBy(i => offset > 0 ? -i : i)) Move(_musicPlaylist, index, index + offset); return CaptureMusicState(); }
    /// <summary>
    /// Fisher–Yates shuffle: each position i, from the end, swaps with a random position from 0 to
    /// i. The selection then returns to the first track.
    /// </summary>
    private HostState MusicShuffle() { for (var i = _musicPlaylist.Count - 1; i > 0; i--) { var j = _random.Next(i + 1); (_musicPlaylist[i], _musicPlaylist[j]) = (_musicPlaylist[j], _musicPlaylist[i]); } _musicIndex = _musicPlaylist.Count == 0 ? -1 : 0; return CaptureMusicState(); }
    /// <summary>
    /// Plays the selected track, starting from track 0 when the selection is invalid. Whether the
    /// player was paused is checked before Load, choosing between the resume and start fade-in
    /// options. The start time is recorded under the track's path.
    /// </summary>
    private HostState MusicPlay() { if (_musicPlaylist.Count == 0) return CaptureMusicState(); if (_musicIndex < 0 || _musicIndex >= _musicPlaylist.Count) _musicIndex = 0; var resuming = _musicAudio.IsPaused; _musicAudio.Load(_musicPlaylist[_musicIndex]); var fade = resuming ? _musicFadeOptions.FadeInFromPause : _musicFadeOptions.FadeInOnStart; var seconds = fade ? _musicFadeOptions.FadeInSeconds : 0; _musicAudio.Play(restart: false, fadeInSeconds: seconds); _lastPlayed[_musicPlaylist[_musicIndex]] = DateTime.Now; return CaptureMusicState(); }
    private HostState MusicPause() { _musicAudio.Pause(_musicFadeOptions.FadeOutEnabled ? _musicFadeOptions.FadeOutSeconds : 0); return CaptureMusicState(); }
    private HostState MusicStop() { _musicAudio.Stop(_musicFadeOptions.FadeOutEnabled ? _musicFadeOptions.FadeOutSeconds : 0); return CaptureMusicState(); }
    /// <summary>
    /// Wraps backwards: from index 0 or -1 it moves to the last track, then plays.
    /// </summary>
    private HostState MusicPrevious() { if (_musicPlaylist.Count > 0) { _musicIndex = (_musicIndex <= 0 ? _musicPlaylist.Count : _musicIndex) - 1; MusicPlay(); } return CaptureMusicState(); }
    private HostState MusicNext() { AdvanceMusicAfterEnd(); return CaptureMusicState(); }
    /// <summary>
    /// Shared by Next and by end-of-track handling in the clock tick. With remove-when-played, the
    /// current track is removed and the same index now points at the following one; otherwise the
    /// index moves forward. Past the end it wraps to 0, and an empty playlist stops playback.
    /// </summary>
    private void AdvanceMusicAfterEnd()
    {
        if (_musicPlaylist.Count > 0)
        {
            if (HostPreferencesStore.Current.RemoveWhenPlayed && _musicIndex >= 0 && _musicIndex < _musicPlaylist.Count)
                _musicPlaylist.RemoveAt(_musicIndex);
            else
                _musicIndex++;
        }
        if (_musicPlaylist.Count == 0) { _musicAudio.Stop(0); _musicIndex = -1; return; }
        if (_musicIndex >= _musicPlaylist.Count) _musicIndex = 0;
        MusicPlay();
    }
    /// <summary>
    /// Stores the player's volume after assignment rather than the parsed number, and saves only
    /// when parsing succeeds.
    /// </summary>
    private HostState MusicVolume(string? value) { if (int.TryParse(value, out var volume)) { _musicAudio.Volume = volume; HostPreferencesStore.Current.MusicVolume = _musicAudio.Volume; HostPreferencesStore.Save(); } return CaptureMusicState(); }
    /// <summary>
    /// Expects five pipe-separated fields: fade-in seconds, fade in from pause, fade in on start,
    /// fade-out seconds and fade-out enabled, for example 3|true|false|2|true. Both lengths are
    /// clamped to 1–5. Malformed input is ignored and the current options stay.
    /// </summary>
    private HostState SaveMusicFadeOptions(string? value)
    {
        var parts = (value ?? string.Empty).Split('|');
        if (parts.Length == 5 &&
            int.TryParse(parts[0], out var fadeIn) &&
            bool.TryParse(parts[1], out var resume) &&
            bool.TryParse(parts[2], out var fromStop) &&
            int.TryParse(parts[3], out var fadeOut) &&
            bool.TryParse(parts[4], out var monitorEnd))
        {
            _musicFadeOptions = new MusicFadeOptionsState
            {
                FadeInSeconds = Math.Clamp(fadeIn, 1, 5),
                FadeInFromPause = resume,
                FadeInOnStart = fromStop,
                FadeOutSeconds = Math.Clamp(fadeOut, 1, 5),
                FadeOutEnabled = monitorEnd
            };
            _musicFadeOptions.SaveCurrent();
        }
        return CaptureMusicState();
    }
    /// <summary>
    /// Takes a percentage in invariant culture and passes a fraction: "25.5" seeks to 0.255 of the
    /// track.
    /// </summary>
    private HostState MusicSeek(string? value) { if (double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var percent)) _musicAudio.Seek(percent / 100); return CaptureMusicState(); }
    private HostState MusicRemoveWhenPlayed(bool enabled) { HostPreferencesStore.Current.RemoveWhenPlayed = enabled; HostPreferencesStore.Save(); return CaptureMusicState(); }
    /// <summary>
    /// A blank name falls back to Un-named.
    /// </summary>
    private HostState MusicPlaylistName(string? value) { _playlistName = string.IsNullOrWhiteSpace(value) ? "Un-named" : value.Trim(); return CaptureMusicState(); }
    /// <summary>
    /// Reads one path per line, trimmed, and drops paths that no longer exist. The playlist name
    /// comes from the file name and the first track is selected when any remain.
    /// </summary>
    private HostState MusicOpenPlaylist(string file) { if (!File.Exists(file)) throw new FileNotFoundException("Playlist not found.", file); _musicPlaylist.Clear(); _musicPlaylist.AddRange(File.ReadLines(file).Select(line => line.Trim()).Where(File.Exists)); _playlistName = Path.GetFileNameWithoutExtension(file); _musicIndex = _musicPlaylist.Count > 0 ? 0 : -1; return CaptureMusicState(); }
    /// <summary>
    /// Writes the playlist's full paths, one per line, the format MusicOpenPlaylist reads back.
    /// </summary>
    private HostState MusicSavePlaylist(string file) { if (string.IsNullOrWhiteSpace(file)) throw new InvalidOperationException("Choose a playlist file."); File.WriteAllLines(file, _musicPlaylist); _playlistName = Path.GetFileNameWithoutExtension(file); return CaptureMusicState(); }
    private string MusicTrackTitle() => _musicIndex >= 0 && _musicIndex < _musicPlaylist.Count ? Path.GetFileNameWithoutExtension(_musicPlaylist[_musicIndex]) : "No track playing";

    /// <summary>
    /// Sends file names only. The selected index and showing path refer to the playlist, whose full
    /// paths stay in the engine.
    /// </summary>
    private HostState CaptureSlideshowState() => new()
    {
        MessageType = "slideshow",
        SlideshowFolder = HostPreferencesStore.Current.SlideshowFolder,
        SlideshowInterval = HostPreferencesStore.Current.SlideshowIntervalSeconds.ToString(),
        SlideshowLoop = HostPreferencesStore.Current.SlideshowLoop,
        SlideLibrary = _slideLibrary.Select(path => Path.GetFileName(path) ?? string.Empty).ToArray(),
        SlidePlaylist = _slidePlaylist.Select(path => Path.GetFileName(path) ?? string.Empty).ToArray(),
        SlideSelectedIndex = _slideIndex,
        SlideShowingPath = _slideShowingPath,
        SlideVideoChannel = _slideVideo?.Channel,
        AnteUpSlideName = AnteUpSlideName(),
        AnteUpSlideAvailable = HasAnteUpSlide(),
        AnteUpSlideShowing = _anteUpSlideShowing
    };

    /// <summary>
    /// Lists only the top-level folder and keeps files whose extension IsSlide accepts, sorted by
    /// file name.
    /// </summary>
    private void LoadSlideshowFolder(string folder)
    {
        _slideLibrary.Clear();
        if (string.IsNullOrWhiteSpace(folder) || !Directory.Exists(folder)) return;
        _slideLibrary.AddRange(Directory.EnumerateFiles(folder)
            .Where(IsSlide)
            .OrderBy(Path.GetFileName, StringComparer.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Reloads the library only; the playlist and its saved preference are left as they were.
    /// </summary>
    private HostState SlideshowSetFolder(string folder)
    {
        HostPreferencesStore.Current.SlideshowFolder = folder?.Trim() ?? string.Empty;
        HostPreferencesStore.Save();
        LoadSlideshowFolder(folder);
        return CaptureSlideshowState();
    }

    /// <summary>
    /// Every playlist change below ends with SaveSlidePrefs, so the saved playlist and ante-up
    /// slide stay in step with the list.
    /// </summary>
    private HostState SlideshowAddAll()
    {
        foreach (var path in _slideLibrary.Where(path => !_slidePlaylist.Contains(path, StringComparer.OrdinalIgnoreCase)))
            _slidePlaylist.Add(path);
        SaveSlidePrefs();
        return CaptureSlideshowState();
    }

    private HostState SlideshowAddSelected(int[]? indexes)
    {
        foreach (var index in indexes ?? [])
            if (index >= 0 && index < _slideLibrary.Count &&
                !_slidePlaylist.Contains(_slideLibrary[index], StringComparer.OrdinalIgnoreCase))
                _slidePlaylist.Add(_slideLibrary[index]);
        SaveSlidePrefs();
        return CaptureSlideshowState();
    }

    /// <summary>
    /// Same descending removal as the music playlist, with the slide selection clamped to the last
    /// remaining slide, or -1.
    /// </summary>
    private HostState SlideshowRemove(int[]? indexes)
    {
        foreach (var index in (indexes ?? []).Distinct().OrderByDescending(i => i))
            if (index >= 0 && index < _slidePlaylist.Count) _slidePlaylist.RemoveAt(index);
        _slideIndex = Math.Min(_slideIndex, _slidePlaylist.Count - 1);
        SaveSlidePrefs();
        return CaptureSlideshowState();
    }

    private HostState SlideshowClear()
    {
        _slidePlaylist.Clear();
        _slideIndex = -1;
        SaveSlidePrefs();
        return CaptureSlideshowState();
    }

    private HostState SlideshowMove(int[]? indexes, int offset)
    {
        foreach (var index in (indexes ?? []).OrderBy(i => offset > 0 ? -i : i))
            Move(_slidePlaylist, index, index + offset);
        SaveSlidePrefs();
        return CaptureSlideshowState();
    }

    /// <summary>
    /// Stores the full path of the selected playlist slide as the ante-up slide; throws when
    /// nothing valid is selected.
    /// </summary>
    private HostState SlideshowSetAnteUp(int[]? indexes)
    {
        var index = (indexes ?? []).FirstOrDefault(-1);
        if (index < 0 || index >= _slidePlaylist.Count)
            throw new InvalidOperationException("Select a slide in the slideshow playlist first.");
        HostPreferencesStore.Current.AnteUpSlidePath = _slidePlaylist[index];
        HostPreferencesStore.Save();
        return CaptureSlideshowState();
    }

    private HostState SlideshowSelect(int[]? indexes)
    {
        var index = (indexes ?? []).FirstOrDefault(-1);
        if (index >= 0 && index < _slidePlaylist.Count) _slideIndex = index;
        return CaptureSlideshowState();
    }

    /// <summary>
    /// Stepping clamps rather than wraps: Next on the last slide shows it again, and Previous with
    /// no selection shows slide 0. An interval in the request is saved first, so the new advance
    /// uses it.
    /// </summary>
    private async Task<HostState> SlideshowStepAsync(int direction, string? interval)
    {
        SetSlideInterval(interval);
        if (_slidePlaylist.Count > 0)
        {
            _slideIndex = Math.Clamp(_slideIndex + direction, 0, _slidePlaylist.Count - 1);
            await ShowSlideAsync();
            ScheduleSlideAdvance();
        }
        return CaptureSlideshowState();
    }

    /// <summary>
    /// Picks any index, which may be the slide already on screen.
    /// </summary>
    private async Task<HostState> SlideshowRandomAsync()
    {
        if (_slidePlaylist.Count > 0)
        {
            _slideIndex = _random.Next(_slidePlaylist.Count);
            await ShowSlideAsync();
            ScheduleSlideAdvance();
        }
        return CaptureSlideshowState();
    }

    /// <summary>
    /// Turns on auto-advance only when the interval is above 0. If the selected slide is the video
    /// still loaded and not finished, it resumes playing instead of opening the file again.
    /// </summary>
    private async Task<HostState> SlideshowStartAsync(string? interval)
    {
        SetSlideInterval(interval);
        if (_slidePlaylist.Count == 0) throw new InvalidOperationException("Add slides to the playlist first.");
        if (_slideIndex < 0) _slideIndex = 0;
        _slideAutoAdvance = HostPreferencesStore.Current.SlideshowIntervalSeconds > 0;
        if (_slideVideo is not null && !_slideVideoEnded &&
            string.Equals(_slideShowingPath, _slidePlaylist[_slideIndex], StringComparison.OrdinalIgnoreCase))
            _slideVideo.Play();
        else
            await ShowSlideAsync();
        ScheduleSlideAdvance();
        return CaptureSlideshowState();
    }

    /// <summary>
    /// Leaves the current slide on screen but stops the clock and any video, so nothing advances
    /// until a later start.
    /// </summary>
    private HostState SlideshowPause()
    {
        _slideAutoAdvance = false;
        _slideClock.Stop();
        _slideVideo?.Pause();
        return CaptureSlideshowState();
    }

    private async Task<HostState> SlideshowStopAsync()
    {
        _slideAutoAdvance = false;
        _slideClock.Stop();
        await CloseAudienceOverlayAsync();
        return CaptureSlideshowState();
    }

    private HostState SlideshowInterval(string? value)
    {
        SetSlideInterval(value);
        ScheduleSlideAdvance();
        return CaptureSlideshowState();
    }
    private HostState SlideshowLoop(bool enabled) { HostPreferencesStore.Current.SlideshowLoop = enabled; HostPreferencesStore.Save(); return CaptureSlideshowState(); }
    /// <summary>
    /// Saves a parsed interval clamped to 0–3600 seconds, where 0 means manual advance. Unparsable
    /// text leaves the setting unchanged.
    /// </summary>
    private void SetSlideInterval(string? value)
    {
        if (int.TryParse(value, out var seconds))
        {
            HostPreferencesStore.Current.SlideshowIntervalSeconds = Math.Clamp(seconds, 0, 3600);
            HostPreferencesStore.Save();
        }
    }

    /// <summary>
    /// Runs on the dispatcher outside ExecuteAsync, so it reports through StatePublished. Errors
    /// are caught here because an async void handler has no caller to receive them. It stops the
    /// clock first, so each scheduled tick advances once.
    /// </summary>
    private async void SlideClock_Tick(object? sender, EventArgs e)
    {
        _slideClock.Stop();
        if (_disposed || _slidePlaylist.Count == 0 || !_slideAutoAdvance) return;
        var next = _slideIndex + 1;
        // At the end of the list, looping wraps to slide 0; without looping, auto-advance turns
        // off and the last slide stays.
        if (next >= _slidePlaylist.Count)
        {
            if (!HostPreferencesStore.Current.SlideshowLoop) { _slideAutoAdvance = false; return; }
            next = 0;
        }

        _slideIndex = next;
        try
        {
            await ShowSlideAsync();
            ScheduleSlideAdvance();
            StatePublished?.Invoke(CaptureSlideshowState());
        }
        catch (Exception ex)
        {
            _slideAutoAdvance = false;
            StatePublished?.Invoke(Error(ex.Message));
        }

    }

    /// <summary>
    /// Needs _slideIndex to be a valid playlist index; each caller sets or clamps it first.
    /// </summary>
    private async Task<bool> ShowSlideAsync()
    {
        return await ShowSlideMediaAsync(_slidePlaylist[_slideIndex]);
    }

    /// <summary>
    /// Toggles the ante-up slide. When shown it closes the overlay; otherwise it requires the saved
    /// ante-up slide to exist and be in the playlist, stops auto-advance and shows it. The ante-up
    /// flag keeps ScheduleSlideAdvance from moving past it.
    /// </summary>
    private async Task<HostState> ToggleAnteUpSlideAsync()
    {
        if (_anteUpSlideShowing)
        {
            await CloseAudienceOverlayAsync();
            return CaptureState();
        }

        var path = HostPreferencesStore.Current.AnteUpSlidePath;
        if (string.IsNullOrWhiteSpace(path) || !File.Exists(path) ||
            !_slidePlaylist.Contains(path, StringComparer.OrdinalIgnoreCase))
            throw new InvalidOperationException("Choose an Ante-Up slide from the slideshow playlist first.");

        _slideClock.Stop();
        _slideAutoAdvance = false;
        await ShowSlideMediaAsync(path, anteUp: true);
        return CaptureState();
    }

    /// <summary>
    /// Valid only while the saved path names an existing file that is still in the playlist.
    /// </summary>
    private bool HasAnteUpSlide()
    {
        var path = HostPreferencesStore.Current.AnteUpSlidePath;
        return !string.IsNullOrWhiteSpace(path)
            && File.Exists(path)
            && _slidePlaylist.Contains(path, StringComparer.OrdinalIgnoreCase);
    }

    private string AnteUpSlideName()
        => HasAnteUpSlide() ? Path.GetFileName(HostPreferencesStore.Current.AnteUpSlidePath) ?? string.Empty : string.Empty;

    /// <summary>
    /// Saves a copy of the playlist and clears the ante-up path once its slide has left the
    /// playlist.
    /// </summary>
    private void SaveSlidePrefs()
    {
        HostPreferencesStore.Current.SlideshowPlaylist = [.. _slidePlaylist];
        if (!HasAnteUpSlide())
            HostPreferencesStore.Current.AnteUpSlidePath = string.Empty;
        HostPreferencesStore.Save();
    }

    /// <summary>
    /// Saves text as given, with null stored as an empty string.
    /// </summary>
    private HostState TextSave(string? value) { HostPreferencesStore.Current.TextScreenText = value ?? string.Empty; HostPreferencesStore.Save(); return CaptureState(); }
    /// <summary>
    /// A cancelled dialog returns the state unchanged; otherwise the whole file replaces the saved
    /// text.
    /// </summary>
    private HostState TextOpen()
    {
        var dialog = new Microsoft.Win32.OpenFileDialog { Title = "Open Text File", Filter = "Text files (*.txt)|*.txt|All files (*.*)|*.*", CheckFileExists = true, Multiselect = false };
        if (dialog.ShowDialog(_owner) != true) return CaptureState();
        HostPreferencesStore.Current.TextScreenText = File.ReadAllText(dialog.FileName);
        HostPreferencesStore.Save();
        var state = CaptureState();
        state.StatusMessage = $"Loaded {Path.GetFileName(dialog.FileName)}.";
        return state;
    }
    /// <summary>
    /// A null value shows the saved text; other values are saved first. The slide video is stopped
    /// and the slide path cleared only after a successful send, so a failed send leaves the slide
    /// recorded as showing.
    /// </summary>
    private async Task<HostState> TextShowAsync(string? value)
    {
        if (value is not null) TextSave(value);
        _anteUpSlideShowing = false;
        var preferences = HostPreferencesStore.Current;
        if (await _audience.SendAsync(new AudienceMessage
        {
            Command = "overlay-text",
            TextContent = preferences.TextScreenText,
            TextForeground = preferences.TextForeground,
            TextBackground = preferences.TextBackground,
            TextFontSize = preferences.TextFontSize
        })) { StopSlideVideo(); _slideShowingPath = null; }
        return CaptureState();
    }
    private async Task<HostState> TextCloseAsync() { await CloseAudienceOverlayAsync(); return CaptureState(); }
    /// <summary>
    /// Clears the slide and ante-up state and closes any overlay. It blanks the audience only when
    /// no question view is on screen, so a shown question or scoreboard reappears underneath.
    /// </summary>
    private async Task CloseAudienceOverlayAsync()
    {
        _anteUpSlideShowing = false;
        StopSlideVideo();
        await _audience.SendAsync(new AudienceMessage { Command = "overlay-close" });
        _slideShowingPath = null;
        if (_audienceState is "blank" or "loaded") await _audience.BlankAsync();
    }
    /// <summary>
    /// Null falls back to the default colors here.
    /// </summary>
    private HostState TextForeground(string? value) { HostPreferencesStore.Current.TextForeground = value ?? "#FFFFFFFF"; HostPreferencesStore.Save(); return CaptureState(); }
    private HostState TextBackground(string? value) { HostPreferencesStore.Current.TextBackground = value ?? "#FF000000"; HostPreferencesStore.Save(); return CaptureState(); }
    /// <summary>
    /// The size is clamped to 12–220 when it parses; the preferences are saved either way.
    /// </summary>
    private HostState TextFontSize(string? value) { if (int.TryParse(value, out var size)) HostPreferencesStore.Current.TextFontSize = Math.Clamp(size, 12, 220); HostPreferencesStore.Save(); return CaptureState(); }
    private HostState Authorization(string? value) { HostPreferencesStore.Current.AuthorizationCode = value?.Trim() ?? string.Empty; HostPreferencesStore.Save(); return CaptureState(); }
    /// <summary>
    /// Rejects lengths outside 10–3600 seconds; ShowQuestionAsync reads the saved value at each
    /// show.
    /// </summary>
    private HostState QuestionLength(string? value)
    {
        if (!int.TryParse(value, out var seconds) || seconds is < 10 or > 3600)
            throw new InvalidOperationException("Question length must be between 10 and 3600 seconds.");
        HostPreferencesStore.Current.QuestionLengthSeconds = seconds;
        HostPreferencesStore.Save();
        return CaptureState();
    }

    private HostState CaptureThemes() => new()
    {
        MessageType = "themes",
        ThemeSets = ThemeSetManager.GetAvailableThemeSets(),
        CurrentThemeSet = HostPreferencesStore.Current.CurrentThemeSet
    };

    private HostState FetchThemes()
    {
        var result = ThemeSetManager.FetchThemes();
        var state = CaptureThemes();
        state.StatusMessage = result.Message;
        return state;
    }

    /// <summary>
    /// Refuses during a game. The theme is enabled before media is checked, so it stays active even
    /// when the download is cancelled or fails; the status message says so and points to Validate
    /// Media.
    /// </summary>
    private async Task<HostState> EnableThemeAsync(string? value)
    {
        if (_gameActive) throw new InvalidOperationException("Finish or quit the current game first.");
        ThemeSetManager.EnableTheme(value ?? string.Empty);
        var state = CaptureThemes();
        if (_questions.ValidateMedia().Length == 0)
        {
            state.StatusMessage = "The themed question set is now active. All required media is already present.";
            return state;
        }
        try
        {
            var media = await TransferProgressWindow.RunAsync(_owner, "Download Theme Media",
                MediaDownloadService.DownloadRequiredAsync);
            state.StatusMessage = "The themed question set is now active." + Environment.NewLine +
                Environment.NewLine + media.Summary + FormatMediaFailures(media.Failures);
        }
        catch (OperationCanceledException)
        {
            state.StatusMessage = "The themed question set is now active, but its media download was canceled. Use Validate Media to finish the download before the show.";
        }
        catch (Exception ex)
        {
            state.StatusMessage = "The themed question set is now active, but its media could not be downloaded: " +
                ex.GetBaseException().Message + Environment.NewLine +
                "Use Validate Media to retry before the show.";
        }
        return state;
    }

    /// <summary>
    /// Reports the count the repository returns, with its own message for zero.
    /// </summary>
    private HostState ResetQuestions()
    {
        var count = _questions.ResetQuestions();
        var state = CaptureState();
        state.StatusMessage = count == 0
            ? "There are no questions in the current game to reset."
            : $"All {count} questions in the current game have been reset and are ready to use again.";
        return state;
    }

    /// <summary>
    /// Uploads queued results after confirmation and shows the transfer summary.
    /// </summary>
    private async Task<HostState> UploadResultsAsync()
    {
        if (!WpfPromptService.Confirm(_owner, "Upload Results", "Upload all queued game results now?")) return CaptureState();
        var result = await TransferProgressWindow.RunAsync(_owner, "Upload Results", ResultTransferService.UploadPendingAsync);
        var state = CaptureState(); state.StatusMessage = result.Summary; return state;
    }

    /// <summary>
    /// Each check must pass in order: no active game, no pending results, an eight-character saved
    /// code, then confirmation. After the download, stale media is pruned.
    /// </summary>
    private async Task<HostState> DownloadGameAsync()
    {
        if (_gameActive) throw new InvalidOperationException("Finish or quit the current game before downloading another game.");
        PendingResultsGuard.EnsureNoPendingResults();
        var code = HostPreferencesStore.Current.AuthorizationCode.Trim();
        if (code.Length != 8) throw new InvalidOperationException("Enter and save the eight-character Authorization Code first.");
        if (!WpfPromptService.Confirm(_owner, "Download Game", "Download today's game and required media now?")) return CaptureState();
        var result = await TransferProgressWindow.RunAsync(_owner, "Download Game", (progress, token) => GameDownloadService.DownloadAsync(code, progress, token));
        MediaCacheMaintenance.PruneStaleMedia();
        var state = CaptureState(); state.StatusMessage = result.Message; return state;
    }

    /// <summary>
    /// Opens the preview as a modal window and reports how many rows it showed.
    /// </summary>
    private HostState PreviewQuestions()
    {
        var rows = _questions.PreviewQuestions(); var window = new QuestionPreviewWindow(_owner, rows); window.ShowDialog();
        var state = CaptureState(); state.StatusMessage = $"Previewed {rows.Count} questions."; return state;
    }
    /// <summary>
    /// Replaces both the slide library and the playlist with the downloaded files and points the
    /// slideshow folder at them, clearing the selection. Both values are saved together.
    /// </summary>
    private async Task<HostState> FetchSlidesAsync()
    {
        var result = await TransferProgressWindow.RunAsync(_owner, "Fetch Online Slides", PreGameSlidesService.DownloadAsync);
        HostPreferencesStore.Current.SlideshowFolder = AppPaths.PreGameSlides;
        _slideLibrary.Clear();
        _slideLibrary.AddRange(result.Files);
        _slidePlaylist.Clear();
        _slidePlaylist.AddRange(result.Files);
        _slideIndex = -1;
        HostPreferencesStore.Current.SlideshowPlaylist = [.. _slidePlaylist];
        HostPreferencesStore.Save();
        var state = CaptureSlideshowState();
        state.StatusMessage = $"Pre-game slides ready: {result.Available} available, {result.Downloaded} downloaded.";
        return state;
    }

    /// <summary>
    /// Inspects the inventory for 6 rounds, the highest count a new game accepts, and reports the
    /// three counts.
    /// </summary>
    private HostState ValidateQuestions()
    {
        var inventory = _questions.InspectInventory(6); var state = CaptureState();
        state.StatusMessage = $"Question validation complete.{Environment.NewLine}{Environment.NewLine}Available: {inventory.RegularQuestions} multiple-choice, {inventory.BonusQuestions} Ante Up, and {inventory.Tiebreakers} tiebreaker questions.";
        return state;
    }

    /// <summary>
    /// Downloads only when media is missing, and appends any failures to the summary.
    /// </summary>
    private async Task<HostState> ValidateMediaAsync()
    {
        var missing = _questions.ValidateMedia();
        if (missing.Length == 0)
        {
            var current = CaptureState();
            current.StatusMessage = "Media validation complete. All required images, audio tracks, and video files are present. Nothing needs to be downloaded.";
            return current;
        }
        var result = await TransferProgressWindow.RunAsync(_owner, "Validate Media", MediaDownloadService.DownloadRequiredAsync);
        var state = CaptureState();
        state.StatusMessage = result.Summary + FormatMediaFailures(result.Failures);
        return state;
    }

    /// <summary>
    /// Lists at most the first 12 failures, each on its own line after a leading newline.
    /// </summary>
    private static string FormatMediaFailures(IReadOnlyList<string> failures)
    {
        return failures.Count == 0
            ? string.Empty
            : Environment.NewLine + string.Join(Environment.NewLine, failures.Take(12));
    }

    /// <summary>
    /// Deletes all teams and all results after confirmation, in one command on the runtime
    /// database.
    /// </summary>
    private HostState DeleteTeams()
    {
        if (!WpfPromptService.Confirm(_owner, "Delete Teams", "Delete all teams from this game?")) return CaptureState();
        using var connection = new DatabaseConnection($"Data Source={AppPaths.RuntimeDatabase};Version=3;"); connection.Open();
        using var command = new SqliteCommand("DELETE FROM Teams; DELETE FROM Results;", connection); command.ExecuteNonQuery(); return CaptureState();
    }

    /// <summary>
    /// Deletes results only; teams remain.
    /// </summary>
    private HostState DeleteResults()
    {
        if (!WpfPromptService.Confirm(_owner, "Delete Results", "Delete all entered results?")) return CaptureState();
        using var connection = new DatabaseConnection($"Data Source={AppPaths.RuntimeDatabase};Version=3;"); connection.Open();
        using var command = new SqliteCommand("DELETE FROM Results;", connection); command.ExecuteNonQuery(); return CaptureState();
    }

    /// <summary>
    /// Does nothing for out-of-range or equal indexes; otherwise removes and reinserts: [A, B, C]
    /// moving 0 to 2 gives [B, C, A].
    /// </summary>
    private static void Move<T>(List<T> list, int source, int destination)
    {
        if (source < 0 || source >= list.Count || destination < 0 || destination >= list.Count || source == destination) return;
        var item = list[source]; list.RemoveAt(source); list.Insert(destination, item);
    }

    /// <summary>
    /// The extension check ignores case; .mp4 is the one extension ShowSlideMediaAsync opens as a
    /// video.
    /// </summary>
    private static bool IsSlide(string path)
        => new[] { ".png", ".jpg", ".jpeg", ".bmp", ".gif", ".mp4" }.Contains(Path.GetExtension(path), StringComparer.OrdinalIgnoreCase);

    /// <summary>
    /// Examples: null gives Round 1, a tiebreaker gives Tiebreaker, a round 3 bonus gives R3 Ante
    /// Up!, and a regular question 4 of round 2 worth 8 gives R2-Q4 - 8 Points.
    /// </summary>
    private static string RoundLabel(GameQuestion? q) => q is null ? "Round 1" : q.IsTiebreaker ? "Tiebreaker" : q.IsBonus ? $"R{q.Round} Ante Up!" : $"R{q.Round}-Q{q.Number} - {q.PointValue} Points";
    /// <summary>
    /// Returns the first argument that names an existing file, or an empty string when none does.
    /// </summary>
    private static string NonEmptyExisting(params string[] paths) => paths.FirstOrDefault(File.Exists) ?? string.Empty;
    /// <summary>
    /// Negative values show as 00:00, so an unloaded player reads 00:00 / 00:00.
    /// </summary>
    private static string FormatPosition(double position, double duration) => $"{TimeSpan.FromSeconds(Math.Max(0, position)):mm\\:ss} / {TimeSpan.FromSeconds(Math.Max(0, duration)):mm\\:ss}";
    private static HostState Error(string message) => new() { MessageType = "error", ErrorMessage = message };

    /// <summary>
    /// Runs once. Clocks stop first so no tick starts during teardown; then the slide video, both
    /// players and the audience client are disposed. _disposed, checked by slide handlers, is set
    /// before the lock is disposed.
    /// </summary>
    public async ValueTask DisposeAsync()
    {
        if (_disposed) return;
        _clock.Stop();
        _slideClock.Stop();
        StopSlideVideo();
        _questionAudio.Dispose();
        _musicAudio.Dispose();
        await _audience.DisposeAsync();
        _disposed = true;
        _commandLock.Dispose();
    }

    /// <summary>
    /// Opens a slide for the audience and returns whether the audience accepted it. A video is
    /// staged and held on its first frame before the overlay is sent. It replaces the current video
    /// only after a successful send.
    /// </summary>
    private async Task<bool> ShowSlideMediaAsync(string path, bool anteUp = false)
    {
        _slideClock.Stop();
        // Cancelling the previous open means only the newest request can finish; the older one
        // throws at its next cancellation check.
        _slideOpening?.Cancel();
        using var opening = new CancellationTokenSource();
        _slideOpening = opening;
        IsolatedSlideVideo? staged = null;
        try
        {
            if (!File.Exists(path)) throw new FileNotFoundException("Slide not found.", path);
            if (string.Equals(Path.GetExtension(path), ".mp4", StringComparison.OrdinalIgnoreCase))
            {
                if (!_audience.IsAvailable)
                    throw new InvalidOperationException("Connect the audience display before showing a video slide.");
                staged = new IsolatedSlideVideo();
                staged.Open(path, holdFirst: true);
                // Waits up to six seconds for the first frame; a timeout or cancellation throws
                // and the catch turns auto-advance off.
                await staged.FirstFrame.WaitAsync(TimeSpan.FromSeconds(6), opening.Token);
            }
            opening.Token.ThrowIfCancellationRequested();
            // A send that fails or happens after disposal returns false; the finally block then
            // disposes the staged video, leaving the slide already on screen in place.
            if (_disposed || !await _audience.SendAsync(new AudienceMessage
            {
                Command = "overlay-slide",
                ImagePath = path,
                SlideVideoChannel = staged?.Channel
            })) return false;
            opening.Token.ThrowIfCancellationRequested();
            // Ownership passes from staged to _slideVideo here; clearing staged keeps the finally
            // block from disposing the video now showing. An image slide sets _slideVideo to null,
            // disposing any previous video.
            _slideVideo?.Dispose();
            _slideVideo = staged;
            staged = null;
            _slideVideoEnded = false;
            _slideShowingPath = path;
            _anteUpSlideShowing = anteUp;
            // Restarts the interval measurement for the new slide.
            _slideStarted = Stopwatch.GetTimestamp();
            var current = _slideVideo;
            if (current is not null)
            {
                // Both handlers capture this video and ignore events once another has replaced it,
                // so a disposed video cannot advance or fail the slideshow.
                current.Ended += () =>
                {
                    if (_disposed || !ReferenceEquals(current, _slideVideo)) return;
                    _slideVideoEnded = true; ScheduleSlideAdvance();
                };
                // A playback failure stops auto-advance and reports the message through
                // StatePublished, since no command is waiting on it.
                current.Failed += message =>
                {
                    if (_disposed || !ReferenceEquals(current, _slideVideo)) return;
                    _slideVideoEnded = true;
                    _slideAutoAdvance = false;
                    _slideClock.Stop();
                    StatePublished?.Invoke(Error(message));
                };
                current.Play();
            }
            return true;
        }
        catch
        {
            _slideAutoAdvance = false;
            throw;
        }
        finally
        {
            staged?.Dispose();
            // Cleared only if no newer open has taken the slot, so a newer request's token source
            // is not dropped.
            if (ReferenceEquals(_slideOpening, opening)) _slideOpening = null;
        }
    }

    /// <summary>
    /// Starts the slide clock only when auto-advance is on, the interval is above 0, the ante-up
    /// slide is not showing, and no video is still playing. The delay counts from when the slide
    /// appeared: with a 10-second interval and 3.5 seconds gone it waits 6.5 seconds.
    /// </summary>
    private void ScheduleSlideAdvance()
    {
        _slideClock.Stop();
        var seconds = HostPreferencesStore.Current.SlideshowIntervalSeconds;
        if (!_slideAutoAdvance || seconds <= 0 || _anteUpSlideShowing ||
            _slideVideo is not null && !_slideVideoEnded) return;
        var delay = seconds - Stopwatch.GetElapsedTime(_slideStarted).TotalSeconds;
        // Time already past the interval, as after a 15-second video on a 10-second interval,
        // gives the 0.02-second minimum, so the next slide follows almost at once.
        _slideClock.Interval = TimeSpan.FromSeconds(Math.Max(0.02, delay));
        _slideClock.Start();
    }

    /// <summary>
    /// Turns off auto-advance, stops the clock and cancels any open in progress before disposing
    /// the current video, so none of them can start another slide.
    /// </summary>
    private void StopSlideVideo()
    {
        _slideAutoAdvance = false;
        _slideClock.Stop();
        _slideOpening?.Cancel();
        _slideVideo?.Dispose();
        _slideVideo = null;
    }
}
