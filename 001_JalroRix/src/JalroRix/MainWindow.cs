using System.Diagnostics;
using System.Globalization;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using JalroRix.Engine;
using Sgme.Licensing.Net10;

namespace JalroRix;

/// <summary>
/// The host's dashboard. Every button runs one engine command, and every state the engine returns
/// or publishes is shown here; MessageType says which part of the window it fills.
/// </summary>
internal sealed class MainWindow : Window
{
    private readonly GameEngine _engine;
    private readonly SlidePreviewPlayer _questionImagePlayer;
    private readonly SlidePreviewPlayer _slidePreview;
    private UpdateNotificationSession? _updates;
    private ScoresEditorWindow? _scoresWindow;
    /// <summary>
    /// Set while a state is being shown, so the change handlers of lists, combos and sliders do not
    /// send the values the engine itself just gave back.
    /// </summary>
    private bool _applying;
    private bool _exiting;
    private bool _shutDown;
    private string? _questionImagePath;
    private string? _slideKey;
    private int _playlistIndex = -1, _slideIndex = -1;

    private readonly ComboBox _rounds = Combo("4", "5", "6");
    private readonly Button _load = new(), _showQuestion = new(), _showAnswer = new(), _showScores = new(), _enterScores = new(), _anteUp = new();
    private readonly TextBlock _roundInfo = Text(22, true), _category = Text(16), _timer = Text(30, true), _question = Text(18);
    private readonly TextBlock[] _answers = [Text(16), Text(16), Text(16), Text(16)];
    private readonly TextBlock _correct = Text(16, true), _teamsInfo = Text(), _eventInfo = Text(), _audienceState = Text();
    private readonly Image _questionImage = new() { Height = 200, HorizontalAlignment = HorizontalAlignment.Left };
    private readonly TextBox _notes = Box(multiline: true), _script = Box(multiline: true);
    private readonly GroupBox _media = new() { Header = "Question Media", Margin = new Thickness(3) };
    private readonly TextBlock _mediaTrack = Text(), _mediaPosition = Text();
    private readonly ProgressBar _mediaProgress = new() { Width = 180, Height = 14, Maximum = 100, Margin = new Thickness(3) };
    private readonly Slider _mediaVolume = Percent(true), _musicVolume = Percent(true), _seek = Percent(false);
    private readonly ComboBox _mediaFade = Combo(QuestionFadePolicy.NoFade, QuestionFadePolicy.FadeStart, QuestionFadePolicy.FadeEnd, QuestionFadePolicy.FadeStartAndEnd);

    private readonly TextBlock _musicFolder = Text(), _musicTrack = Text(14, true), _musicPosition = Text(), _duration = Text();
    private readonly CheckBox _subfolders = Check("Include subfolders"), _removeWhenPlayed = Check("Remove when played");
    private readonly ListView _library = Tracks(), _playlist = Tracks();
    private readonly TextBox _playlistName = Box(200);

    private readonly TextBlock _slideFolder = Text();
    private readonly ListBox _slideLibrary = Slides(), _slidePlaylist = Slides();
    private readonly Image _slideImage = new();
    private readonly TextBox _interval = Box(60);
    private readonly CheckBox _loop = Check("Loop");

    private readonly TextBox _textScreen = Box(multiline: true), _fontSize = Box(60);

    private readonly ComboBox _scoreRound = Combo();
    private readonly DataGrid _scoreGrid = new() { AutoGenerateColumns = false, IsReadOnly = true, CanUserAddRows = false, SelectionMode = DataGridSelectionMode.Single };
    private readonly TextBox _wager = Box(80);

    private readonly TextBox _authorization = Box(160), _questionLength = Box(80);
    private readonly ComboBox _scoreboardRows = Combo("6", "7", "8", "9", "10"), _themes = Combo();
    private readonly CheckBox _percentages = Check("Show answer percentages");

    internal MainWindow()
    {
        Title = "JalroRix";
        Width = 1280; Height = 820; MinWidth = 1000; MinHeight = 640;
        WindowStartupLocation = WindowStartupLocation.CenterScreen;
        _questionImagePlayer = new SlidePreviewPlayer(_questionImage);
        _slidePreview = new SlidePreviewPlayer(_slideImage);
        _notes.IsReadOnly = _script.IsReadOnly = true;
        _textScreen.FontSize = 18;
        var tabs = new TabControl { Margin = new Thickness(6) };
        foreach (var (header, content) in new (string, UIElement)[]
        {
            ("Game", BuildGame()), ("Music", BuildMusic()), ("Slideshow", BuildSlideshow()),
            ("Text Screen", BuildTextScreen()), ("Scores", BuildScores()), ("Options", BuildOptions())
        })
            tabs.Items.Add(new TabItem { Header = header, Content = content });
        Content = Docked(tabs, (Dock.Bottom, _audienceState));

        _engine = new GameEngine(this);
        _engine.StatePublished += state => Apply(state);
        Loaded += async (_, _) => await StartAsync();
        Activated += async (_, _) => { if (_updates is not null) await _updates.RefreshAsync(); };
        Closing += async (_, e) =>
        {
            // The first close is held until dashboard_exit has run and the engine is disposed; the
            // window then closes itself, whatever the exit command answered.
            if (_shutDown) return;
            e.Cancel = true;
            if (_exiting) return;
            _exiting = true;
            await Run("dashboard_exit");
            await _engine.DisposeAsync();
            _shutDown = true;
            _ = Dispatcher.InvokeAsync(Close);
        };
        Closed += (_, _) => { _questionImagePlayer.Dispose(); _slidePreview.Dispose(); };
    }

    private async Task StartAsync()
    {
        try { await _engine.InitializeAsync(); }
        catch (Exception error) { WpfPromptService.Inform(this, Title, error.Message, error: true); }
        foreach (var command in new[] { "request_state", "request_music", "request_slideshow", "request_themes", "request_teams", "request_event" })
            await Run(command);
        _updates = new UpdateNotificationSession(
            () => SgmeLicenseGate.CheckForUpdateAsync("sgme-online.xml"),
            () => IsActive && OwnedWindows.Count == 0,
            PresentUpdate,
            startupLookupSucceeded: false);
        await _updates.RefreshAsync();
    }

    private void PresentUpdate(SgmeLicenseResult result)
    {
        if (WpfPromptService.Confirm(this, "Update Available", $"Version {result.LatestVersion} is available. Open the download page now?"))
            Process.Start(new ProcessStartInfo(result.UpdateUrl!) { UseShellExecute = true });
    }

    private async Task<HostState> Run(string command, string? value = null, int[]? indexes = null, bool? flag = null, bool inform = true)
    {
        var state = await _engine.ExecuteAsync(new HostCommand { Command = command, Value = value, Indexes = indexes, Flag = flag });
        Apply(state, inform);
        return state;
    }

    /// <summary>
    /// The request delegate of the editor windows. They show error text in their own status line,
    /// so no message box is raised for their commands.
    /// </summary>
    private Task<HostState> Request(string area, string command, string value) => Run(command, value, inform: false);

    private void Apply(HostState state, bool inform = true)
    {
        _applying = true;
        try
        {
            switch (state.MessageType)
            {
                case null or "state": ShowGame(state); ShowPlayback(state); ShowSlide(state); break;
                case "music": ShowPlayback(state); ShowMusic(state); break;
                case "slideshow": ShowSlide(state); ShowSlideshow(state); break;
                case "teams": _teamsInfo.Text = $"{state.TeamRows?.Length ?? 0} teams"; break;
                case "event":
                    _eventInfo.Text = string.Join(" / ", new[] { state.SelectedHost, state.SelectedEvent, state.SelectedVenue, state.SelectedRegion }.Where(text => !string.IsNullOrWhiteSpace(text)));
                    break;
                case "scores":
                    _scoreRound.ItemsSource = state.Rounds;
                    _scoreRound.SelectedItem = state.SelectedRound;
                    _scoreGrid.ItemsSource = state.ScoreRows;
                    _showScores.Content = state.ShowScoresText;
                    break;
                case "themes": _themes.ItemsSource = state.ThemeSets; _themes.SelectedItem = state.CurrentThemeSet; break;
            }
            _scoresWindow?.UpdateAudioState(state);
        }
        finally { _applying = false; }
        if (!inform) return;
        if (!string.IsNullOrWhiteSpace(state.ErrorMessage))
            WpfPromptService.Inform(this, Title, state.ErrorMessage, error: true);
        else if (!string.IsNullOrWhiteSpace(state.StatusMessage))
            WpfPromptService.Inform(this, Title, state.StatusMessage);
    }

    private void ShowGame(HostState state)
    {
        _roundInfo.Text = state.RoundInfo;
        _category.Text = state.Category;
        _question.Text = state.Question;
        _timer.Text = state.TimerText;
        if (state.QuestionImagePath != _questionImagePath)
        {
            _questionImagePath = state.QuestionImagePath;
            if (string.IsNullOrEmpty(_questionImagePath)) _questionImagePlayer.Clear(); else _questionImagePlayer.Show(_questionImagePath);
        }
        var answers = state.Answers ?? [];
        for (var i = 0; i < _answers.Length; i++)
        {
            var letter = ((char)('A' + i)).ToString();
            var correct = letter == state.CorrectLetter;
            _answers[i].Text = i < answers.Length ? $"{letter}) {answers[i]}" : string.Empty;
            _answers[i].FontWeight = correct ? FontWeights.Bold : FontWeights.Normal;
            _answers[i].Foreground = correct ? Brushes.ForestGreen : Brushes.Black;
        }
        _correct.Text = "Answer: " + (string.IsNullOrEmpty(state.CorrectLetter) || state.IsBonus || state.IsTiebreaker ? state.CorrectAnswer : $"{state.CorrectLetter}) {state.CorrectAnswer}");
        SetText(_notes, state.HostNotes);
        if (SetText(_script, state.GameScript)) _script.ScrollToEnd();
        SetButton(_load, state.LoadQuestionText, state.LoadQuestionEnabled);
        SetButton(_showQuestion, state.ShowQuestionText, state.ShowQuestionEnabled);
        SetButton(_showAnswer, state.ShowAnswerText, state.ShowAnswerEnabled);
        _showScores.Content = state.ShowScoresText;
        _enterScores.IsEnabled = state.EnterScoresEnabled;
        _rounds.IsEnabled = !state.GameActive;
        _media.Visibility = state.MediaControlsVisible ? Visibility.Visible : Visibility.Collapsed;
        _mediaTrack.Text = state.CurrentTrack;
        _mediaProgress.Value = state.QuestionMediaProgress;
        _mediaPosition.Text = state.QuestionMediaPosition;
        SetSlider(_mediaVolume, state.QuestionMediaVolume);
        _mediaFade.SelectedItem = QuestionFadePolicy.Normalize(state.QuestionMediaFade);
        SetText(_textScreen, state.TextScreenText);
        _textScreen.Foreground = ToBrush(state.TextForegroundColor) ?? Brushes.White;
        _textScreen.Background = ToBrush(state.TextBackgroundColor) ?? Brushes.Black;
        SetText(_fontSize, state.TextFontSize.ToString(CultureInfo.InvariantCulture));
        SetText(_authorization, state.AuthorizationCode);
        SetText(_questionLength, state.QuestionLength);
        _scoreboardRows.SelectedItem = state.ScoreboardTeamsPerPage.ToString(CultureInfo.InvariantCulture);
        _percentages.IsChecked = state.ShowAnswerPercentages;
        _audienceState.Text = $"Audience: {state.AudienceState}";
    }

    /// <summary>
    /// Both the game state and the music state carry the playing track, its position and volume.
    /// </summary>
    private void ShowPlayback(HostState state)
    {
        _musicTrack.Text = state.MusicTrack;
        _musicPosition.Text = state.MusicPosition;
        SetSlider(_seek, state.MusicProgress);
        SetSlider(_musicVolume, state.MusicVolume);
        _removeWhenPlayed.IsChecked = state.RemoveWhenPlayed;
    }

    private void ShowMusic(HostState state)
    {
        _musicFolder.Text = state.MusicFolder;
        _subfolders.IsChecked = state.MusicUseSubfolders;
        SetItems(_library, state.LibraryTracks, row => row.Title);
        SetItems(_playlist, state.PlaylistTracks, row => row.Title, row => row.LastPlayed);
        Follow(_playlist, ref _playlistIndex, state.PlaylistSelectedIndex);
        SetText(_playlistName, state.PlaylistName);
        _duration.Text = state.PlaylistDuration;
    }

    /// <summary>
    /// Both the game state and the slideshow state carry the showing slide and the Ante-Up slide.
    /// The preview is reopened only when the slide or its video channel changes.
    /// </summary>
    private void ShowSlide(HostState state)
    {
        var key = state.SlideShowingPath + "|" + state.SlideVideoChannel;
        if (key != _slideKey)
        {
            _slideKey = key;
            if (string.IsNullOrEmpty(state.SlideShowingPath)) _slidePreview.Clear();
            else _slidePreview.Show(state.SlideShowingPath, state.SlideVideoChannel);
        }
        SetButton(_anteUp, state.AnteUpSlideShowing ? "Close Ante-Up Slide" : $"Show Ante-Up Slide {state.AnteUpSlideName}".Trim(),
            state.AnteUpSlideShowing || state.AnteUpSlideAvailable);
    }

    private void ShowSlideshow(HostState state)
    {
        _slideFolder.Text = state.SlideshowFolder;
        SetText(_interval, state.SlideshowInterval);
        _loop.IsChecked = state.SlideshowLoop;
        SetItems(_slideLibrary, state.SlideLibrary, name => name);
        SetItems(_slidePlaylist, state.SlidePlaylist, name => name);
        Follow(_slidePlaylist, ref _slideIndex, state.SlideSelectedIndex);
    }

    private UIElement BuildGame()
    {
        var buttons = Stack(
            Row(Caption("Rounds"), _rounds),
            Wire(_load, "Start", () => Run("load_question", _rounds.SelectedItem as string)),
            Command("Recover Game", "recover_game"),
            Wire(_showQuestion, "Show Question", () => Run("show_question")),
            Wire(_showAnswer, "Show Answer", async () =>
            {
                if (new AnswerConfirmationWindow(this).ShowDialog() == true) await Run("show_answer");
            }),
            Wire(_showScores, "Show Scores", () => ShowScoresAsync(false)),
            Button("Show Final Scores", () => ShowScoresAsync(true)),
            Command("Close Scores", "close_scores"),
            Wire(_enterScores, "Enter Scores…", OpenScoresAsync),
            Button("Teams…", async () =>
            {
                var state = await Run("request_teams");
                if (state.MessageType == "teams") new TeamsEditorWindow(state, Request) { Owner = this }.ShowDialog();
            }),
            _teamsInfo,
            Button("Host / Event / Venue…", async () =>
            {
                var state = await Run("request_event");
                if (state.MessageType == "event") new EventVenueEditorWindow(state, Request) { Owner = this }.ShowDialog();
            }),
            _eventInfo,
            Command("Quit Game", "quit_game"));
        buttons.Width = 230;
        _media.Content = Stack(
            _mediaTrack,
            Row(Command("▶", "question_media_play"), Command("Ⅱ", "question_media_pause"), Command("■", "question_media_stop"), _mediaProgress, _mediaPosition),
            Row(Caption("Volume"), Volume(_mediaVolume, "question_media_volume"), Caption("Fade"), Choose(_mediaFade, "question_media_fade")));
        var question = new ScrollViewer
        {
            VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
            Content = Stack([_roundInfo, _category, _timer, _question, _questionImage, .. _answers, _correct, _media])
        };
        _notes.Height = 180;
        var notes = Docked(_script, (Dock.Top, Caption("Host Notes")), (Dock.Top, _notes), (Dock.Top, Caption("Game Script")));
        return Docked(Columns((question, 1), (notes, 1)), (Dock.Left, buttons));
    }

    /// <summary>
    /// Final scores are shown when asked for or when the engine says they are ready; tied places
    /// are confirmed first in the final positions window, and cancelling it shows nothing.
    /// </summary>
    private async Task ShowScoresAsync(bool final)
    {
        var state = await Run(final ? "request_final_positions" : "prepare_score_presentation");
        if (state.MessageType == "error") return;
        final |= state.FinalScoresReady;
        if (final && state.FinalPositions is { ConfirmationRequired: true } positions &&
            new FinalPositionsWindow(positions, json => Run("confirm_final_positions", json, inform: false)) { Owner = this }.ShowDialog() != true)
            return;
        await Run(final ? "show_final_scores" : "show_scores");
    }

    private async Task OpenScoresAsync()
    {
        var state = await Run("request_scores");
        if (state.MessageType != "scores") return;
        _scoresWindow = new ScoresEditorWindow(state, Request, command => Run(command)) { Owner = this };
        try { _scoresWindow.ShowDialog(); }
        finally { _scoresWindow = null; }
    }

    private UIElement BuildMusic()
    {
        var top = Wrap(Caption("Folder"), _musicFolder, Button("Folder…", () => ChooseFolderAsync("music_set_folder")),
            Toggle(_subfolders, "music_set_subfolders"), Button("Fade Options…", MusicFadeOptionsAsync),
            Button("Open Playlist…", async () =>
            {
                var dialog = new Microsoft.Win32.OpenFileDialog { Filter = PlaylistFilter };
                if (dialog.ShowDialog(this) == true) await Run("music_open_playlist", dialog.FileName);
            }),
            Button("Save Playlist…", async () =>
            {
                var dialog = new Microsoft.Win32.SaveFileDialog { Filter = PlaylistFilter, FileName = _playlistName.Text };
                if (dialog.ShowDialog(this) == true) await Run("music_save_playlist", dialog.FileName);
            }));
        var buttons = Stack(
            Command("Add All ≫", "music_add_all"),
            Button("Add ›", () => Run("music_add_selected", indexes: Selected(_library))),
            Button("‹ Remove", () => Run("music_remove_selected", indexes: Selected(_playlist))),
            Command("Clear", "music_clear_playlist"),
            Button("Up", () => MoveAsync(_playlist, "music_move_up", Selected(_playlist), "music_select_playlist")),
            Button("Down", () => MoveAsync(_playlist, "music_move_down", Selected(_playlist), "music_select_playlist")),
            Button("Move To…", async () =>
            {
                var from = _playlist.SelectedIndex;
                if (from >= 0 && int.TryParse(WpfPromptService.Ask(this, "Move Track", "Move the selected track to position:", (from + 1).ToString(CultureInfo.InvariantCulture)), out var to))
                    await MoveAsync(_playlist, "music_move", [from, to - 1], "music_select_playlist");
            }),
            Command("Shuffle", "music_shuffle"));
        buttons.VerticalAlignment = VerticalAlignment.Center;
        Select(_playlist, "music_select_playlist");
        var lists = Columns(
            (Docked(_library, (Dock.Top, Caption("Library"))), 1),
            (buttons, 0),
            (Docked(_playlist, (Dock.Top, Row(Caption("Playlist"), Commit(_playlistName, "music_set_playlist_name"), _duration))), 1));
        _seek.PreviewMouseLeftButtonUp += async (_, _) => await Run("music_seek", _seek.Value.ToString(CultureInfo.InvariantCulture));
        var transport = Wrap(Command("|◀", "music_previous"), Command("▶", "music_play"), Command("Ⅱ", "music_pause"),
            Command("■", "music_stop"), Command("▶|", "music_next"), _seek, _musicPosition, Caption("Volume"),
            Volume(_musicVolume, "music_volume"), Toggle(_removeWhenPlayed, "music_remove_when_played"), _musicTrack);
        return Docked(lists, (Dock.Top, top), (Dock.Bottom, transport));
    }

    private const string PlaylistFilter = "Playlists (*.m3u;*.txt)|*.m3u;*.txt|All files (*.*)|*.*";

    /// <summary>
    /// The fade dialog edits MySettings directly; the five values it leaves there are sent to the
    /// engine in the order music_fade_options reads them.
    /// </summary>
    private async Task MusicFadeOptionsAsync()
    {
        using (var dialog = new options_fade()) dialog.ShowDialog();
        var options = MusicFadeOptionsState.LoadCurrent();
        await Run("music_fade_options", string.Join('|', options.FadeInSeconds, options.FadeInFromPause,
            options.FadeInOnStart, options.FadeOutSeconds, options.FadeOutEnabled));
    }

    private UIElement BuildSlideshow()
    {
        var buttons = Stack(
            Command("Add All ≫", "slideshow_add_all"),
            Button("Add ›", () => Run("slideshow_add_selected", indexes: Selected(_slideLibrary))),
            Button("‹ Remove", () => Run("slideshow_remove_selected", indexes: Selected(_slidePlaylist))),
            Command("Clear", "slideshow_clear"),
            Button("Up", () => MoveAsync(_slidePlaylist, "slideshow_move_up", Selected(_slidePlaylist), "slideshow_select")),
            Button("Down", () => MoveAsync(_slidePlaylist, "slideshow_move_down", Selected(_slidePlaylist), "slideshow_select")),
            Button("Set Ante-Up Slide", () => Run("slideshow_set_ante_up", indexes: Selected(_slidePlaylist))));
        buttons.VerticalAlignment = VerticalAlignment.Center;
        Select(_slidePlaylist, "slideshow_select");
        var lists = Columns(
            (Docked(_slideLibrary, (Dock.Top, Caption("Slides"))), 1),
            (buttons, 0),
            (Docked(_slidePlaylist, (Dock.Top, Caption("Slideshow"))), 1),
            (Docked(_slideImage, (Dock.Top, Caption("Showing"))), 1.4));
        var transport = Wrap(
            Button("◀ Previous", () => Run("slideshow_previous", _interval.Text)),
            Button("Start", () => Run("slideshow_start", _interval.Text)),
            Command("Pause", "slideshow_pause"),
            Command("Stop", "slideshow_stop"),
            Button("Next ▶", () => Run("slideshow_next", _interval.Text)),
            Command("Random", "slideshow_random"),
            Caption("Seconds per slide"), Commit(_interval, "slideshow_set_interval"),
            Toggle(_loop, "slideshow_set_loop"),
            Wire(_anteUp, "Show Ante-Up Slide", () => Run("ante_up_slide_toggle")));
        var top = Row(Caption("Folder"), _slideFolder, Button("Folder…", () => ChooseFolderAsync("slideshow_set_folder")));
        return Docked(lists, (Dock.Top, top), (Dock.Bottom, transport));
    }

    private UIElement BuildTextScreen() => Docked(Commit(_textScreen, "text_save"), (Dock.Top, Wrap(
        Command("Open…", "text_open"),
        Button("Show", () => Run("text_show", _textScreen.Text)),
        Command("Close", "text_close"),
        Button("Text Colour…", () => PickColorAsync("text_set_foreground")),
        Button("Background…", () => PickColorAsync("text_set_background")),
        Caption("Size"), Commit(_fontSize, "text_set_font_size"))));

    private UIElement BuildScores()
    {
        foreach (var (header, path) in new[] { ("Team #", "TeamNumber"), ("Team", "TeamName"), ("Answer", "Answer"), ("Round", "RoundScore"), ("Total", "TotalScore") })
            _scoreGrid.Columns.Add(new DataGridTextColumn { Header = header, Binding = new Binding(path), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
        _scoreRound.MinWidth = 180;
        var top = Wrap(
            Caption("Round"), Choose(_scoreRound, "view_scores"),
            Button("Refresh", () => Run("view_scores", _scoreRound.SelectedItem as string)),
            Caption("Wager of the selected team"), _wager,
            Button("Apply Wager", async () =>
            {
                if (_scoreGrid.SelectedItem is ScoreRow row && int.TryParse(_wager.Text, out var score))
                    await Run("score_bonus", JsonSerializer.Serialize(new { round = _scoreRound.SelectedItem as string ?? string.Empty, teamId = row.TeamId, score }));
            }),
            Button("Mark Final Scores Ready", () => Run("mark_final_scores_ready",
                JsonSerializer.Serialize(new { round = _scoreRound.SelectedItem as string ?? string.Empty }))));
        return Docked(_scoreGrid, (Dock.Top, top));
    }

    private UIElement BuildOptions()
    {
        _themes.MinWidth = 220;
        return Stack(
            Group("Settings", Stack(
                Row(Caption("Authorization Code"), Commit(_authorization, "options_set_authorization")),
                Row(Caption("Question Length (seconds)"), Commit(_questionLength, "options_set_question_length")),
                Row(Caption("Teams per Scoreboard Page"), Choose(_scoreboardRows, "options_set_scoreboard_rows")),
                Toggle(_percentages, "options_set_answer_percentages"))),
            Group("Themes", Row(_themes, Command("Fetch Themes", "options_fetch_themes"),
                Button("Enable Theme", () => Run("options_enable_theme", _themes.SelectedItem as string)))),
            Group("Game Data", Wrap(
                Command("Download Game", "options_download_game"),
                Command("Upload Results", "options_upload_results"),
                Command("Preview Questions", "options_preview_questions"),
                Command("Validate Questions", "options_validate_questions"),
                Command("Validate Media", "options_validate_media"),
                Command("Fetch Slides", "options_fetch_slides"),
                Command("Reset Questions", "options_reset_questions"),
                Button("Delete Teams", async () => { await Run("options_delete_teams"); await Run("request_teams", inform: false); }),
                Command("Delete Results", "options_delete_results"),
                Command("Restore Audience Display", "options_restore_audience"))));
    }

    private async Task ChooseFolderAsync(string command)
    {
        var dialog = new Microsoft.Win32.OpenFolderDialog();
        if (dialog.ShowDialog(this) == true) await Run(command, dialog.FolderName);
    }

    /// <summary>Colours are sent as #AARRGGBB, the form the text screen preferences keep.</summary>
    private async Task PickColorAsync(string command)
    {
        using var dialog = new System.Windows.Forms.ColorDialog { FullOpen = true };
        if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) await Run(command, $"#{dialog.Color.ToArgb():X8}");
    }

    /// <summary>
    /// The moved items stay selected where they went (SetItems keeps them by name), and the first of
    /// them becomes the engine's selected item too, so play and start take the item shown selected.
    /// </summary>
    private async Task MoveAsync(ListBox list, string command, int[] indexes, string select)
    {
        await Run(command, indexes: indexes);
        if (list.SelectedIndex >= 0) await Run(select, indexes: [list.SelectedIndex]);
    }

    private Button Wire(Button button, string text, Func<Task> click)
    {
        button.Content = text;
        button.Margin = new Thickness(3);
        button.Padding = new Thickness(10, 4, 10, 4);
        button.Style = (Style)FindResource("RoundedButton");
        button.Click += async (_, _) => await click();
        return button;
    }

    private Button Button(string text, Func<Task> click) => Wire(new Button(), text, click);

    private Button Command(string text, string command) => Button(text, () => Run(command));

    private void Select(ListBox list, string command) =>
        list.SelectionChanged += async (_, _) => { if (!_applying && list.SelectedIndex >= 0) await Run(command, indexes: [list.SelectedIndex]); };

    private ComboBox Choose(ComboBox box, string command)
    {
        box.SelectionChanged += async (_, _) => { if (!_applying && box.SelectedItem is string value) await Run(command, value); };
        return box;
    }

    private CheckBox Toggle(CheckBox box, string command)
    {
        box.Click += async (_, _) => await Run(command, flag: box.IsChecked == true);
        return box;
    }

    private Slider Volume(Slider slider, string command)
    {
        slider.ValueChanged += async (_, e) => { if (!_applying) await Run(command, ((int)e.NewValue).ToString(CultureInfo.InvariantCulture)); };
        return slider;
    }

    /// <summary>
    /// A text value is sent when the box loses focus (Enter moves the focus on), and only when it
    /// differs from the value the engine last gave for it.
    /// </summary>
    private TextBox Commit(TextBox box, string command)
    {
        box.LostKeyboardFocus += async (_, _) => { if (!_exiting && box.Text != (box.Tag as string ?? string.Empty)) await Run(command, box.Text); };
        box.KeyDown += (_, e) => { if (e.Key == Key.Enter && !box.AcceptsReturn) box.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next)); };
        return box;
    }

    /// <summary>
    /// Keeps the engine's value in Tag, and leaves the text alone while the host is typing in it.
    /// Returns whether the text changed.
    /// </summary>
    private static bool SetText(TextBox box, string? text)
    {
        box.Tag = text ?? string.Empty;
        if (box.IsKeyboardFocusWithin || box.Text == (string)box.Tag) return false;
        box.Text = (string)box.Tag;
        return true;
    }

    private static void SetButton(Button button, string? text, bool enabled)
    {
        button.Content = text;
        button.IsEnabled = enabled;
    }

    /// <summary>
    /// A slider the host is dragging or clicking is not moved by the states that arrive meanwhile;
    /// a click on the track moves the value without capturing the mouse.
    /// </summary>
    private static void SetSlider(Slider slider, double value)
    {
        if (!slider.IsMouseCaptureWithin && !(slider.IsMouseOver && Mouse.LeftButton == MouseButtonState.Pressed)) slider.Value = value;
    }

    /// <summary>
    /// The list is refilled only when its items (by key, plus any extra text shown) changed, which
    /// keeps its scroll position between the states published while music plays; items with the
    /// same key stay selected.
    /// </summary>
    private static void SetItems<T>(ListBox list, T[]? items, Func<T, string> key, Func<T, string>? extra = null)
    {
        var signature = string.Join("\n", (items ?? []).Select(item => key(item) + "\t" + extra?.Invoke(item)));
        if (signature == list.Tag as string) return;
        list.Tag = signature;
        var selected = list.SelectedItems.OfType<T>().Select(key).ToHashSet();
        list.ItemsSource = items;
        foreach (var item in (items ?? []).Where(item => selected.Contains(key(item)))) list.SelectedItems.Add(item);
    }

    /// <summary>
    /// Selects the engine's item when the engine moves it (next track, next slide), unless the host
    /// has picked several items to work on.
    /// </summary>
    private static void Follow(ListBox list, ref int last, int index)
    {
        if (index == last) return;
        last = index;
        if (list.SelectedItems.Count > 1 || index >= list.Items.Count) return;
        list.SelectedIndex = index;
        if (list.SelectedItem is not null) list.ScrollIntoView(list.SelectedItem);
    }

    private static int[] Selected(ListBox list) =>
        list.SelectedItems.Cast<object>().Select(list.Items.IndexOf).Where(index => index >= 0).Order().ToArray();

    private static Brush? ToBrush(string? color)
    {
        try { return new BrushConverter().ConvertFromString(color ?? string.Empty) as Brush; }
        catch (FormatException) { return null; }
    }

    private static TextBlock Text(double size = 14, bool bold = false) => new()
    {
        FontSize = size,
        FontWeight = bold ? FontWeights.Bold : FontWeights.Normal,
        TextWrapping = TextWrapping.Wrap,
        VerticalAlignment = VerticalAlignment.Center,
        Margin = new Thickness(3)
    };

    private static TextBlock Caption(string text) => new() { Text = text, VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(3, 3, 6, 3) };

    private static TextBox Box(double width = double.NaN, bool multiline = false) => new()
    {
        Width = width,
        Margin = new Thickness(3),
        AcceptsReturn = multiline,
        TextWrapping = multiline ? TextWrapping.Wrap : TextWrapping.NoWrap,
        VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
        VerticalContentAlignment = multiline ? VerticalAlignment.Top : VerticalAlignment.Center
    };

    private static ComboBox Combo(params string[] items) => new()
    {
        ItemsSource = items,
        SelectedIndex = items.Length > 0 ? 0 : -1,
        MinWidth = 70,
        Margin = new Thickness(3),
        VerticalAlignment = VerticalAlignment.Center
    };

    private static CheckBox Check(string text) => new() { Content = text, Margin = new Thickness(6, 3, 6, 3), VerticalAlignment = VerticalAlignment.Center };

    private static Slider Percent(bool whole) => new()
    {
        Maximum = 100,
        Width = 160,
        IsMoveToPointEnabled = true,
        IsSnapToTickEnabled = whole,
        TickFrequency = 1,
        Margin = new Thickness(3),
        VerticalAlignment = VerticalAlignment.Center
    };

    private static ListView Tracks()
    {
        var view = new GridView();
        foreach (var (header, path) in new[] { ("Title", "Title"), ("Length", "Length"), ("Year", "Year"), ("Last Played", "LastPlayed") })
            view.Columns.Add(new GridViewColumn { Header = header, DisplayMemberBinding = new Binding(path) });
        return new ListView { View = view, SelectionMode = SelectionMode.Extended, Margin = new Thickness(3) };
    }

    private static ListBox Slides() => new() { SelectionMode = SelectionMode.Extended, Margin = new Thickness(3) };

    private static GroupBox Group(string header, UIElement content) => new() { Header = header, Content = content, Margin = new Thickness(3), Padding = new Thickness(4) };

    private static StackPanel Row(params UIElement[] items) => Fill(new StackPanel { Orientation = Orientation.Horizontal }, items);

    private static StackPanel Stack(params UIElement[] items) => Fill(new StackPanel(), items);

    private static WrapPanel Wrap(params UIElement[] items) => Fill(new WrapPanel(), items);

    private static T Fill<T>(T panel, UIElement[] items) where T : Panel
    {
        foreach (var item in items) panel.Children.Add(item);
        return panel;
    }

    private static DockPanel Docked(UIElement fill, params (Dock Side, UIElement Element)[] edges)
    {
        var panel = new DockPanel { Margin = new Thickness(4) };
        foreach (var (side, element) in edges)
        {
            DockPanel.SetDock(element, side);
            panel.Children.Add(element);
        }
        panel.Children.Add(fill);
        return panel;
    }

    /// <summary>Lays the cells side by side; a width of 0 sizes a cell to its content.</summary>
    private static Grid Columns(params (UIElement Element, double Width)[] cells)
    {
        var grid = new Grid();
        foreach (var (element, width) in cells)
        {
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = width > 0 ? new GridLength(width, GridUnitType.Star) : GridLength.Auto });
            Grid.SetColumn(element, grid.Children.Count);
            grid.Children.Add(element);
        }
        return grid;
    }
}
