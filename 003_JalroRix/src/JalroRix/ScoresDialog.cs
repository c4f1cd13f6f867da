/*
 * Shows each team's score for the selected round in a WinUI control and lets the host enter
 * answers, bonus wagers and score adjustments. Score changes go through the injected _command
 * delegate with a "scores" target, a command name and a payload. The returned HostState is passed
 * back into ApplyState, which refreshes the bound collections and summary texts. Bonus and
 * correction entries stay local as ready rows until the owner calls HandleBottomButtonAsync, which
 * sends them as one batch. BottomButtonTextChanged tells the owner what its button should read. On
 * Enter, focus moves down the virtualized lists, and a rapid-entry box accepts codes such as 12D.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Input;
using Windows.System;

namespace JalroRix;

internal sealed partial class ScoresDialog : UserControl
{
    /// <summary>
    /// Takes a target, a command name and a payload, which is JSON everywhere except
    /// request_scores, where it is the bare round name. The HostState it returns is always applied
    /// back through ApplyState.
    /// </summary>
    private readonly Func<string, string, string, Task<HostState>> _command;
    /// <summary>
    /// Takes only an audio command name; its result is not applied to this dialog, and track text
    /// changes only through UpdateAudioState.
    /// </summary>
    private readonly Func<string, Task> _audioCommand;
    /// <summary>
    /// Width in pixels that ApplyWideVerticalScrollBar gives every vertical scroll bar inside the
    /// score lists.
    /// </summary>
    private const double ScoreScrollBarWidth = 42;
    /// <summary>
    /// Shared by StandardScoresList and BonusScoresList; ApplyState shows only one of their panels
    /// at a time.
    /// </summary>
    private readonly ObservableCollection<ScoreRow> _scores = [];
    /// <summary>
    /// Rebuilt as new row objects on every ApplyState that carries score rows; pending amounts
    /// survive only through the preservePending path.
    /// </summary>
    private readonly ObservableCollection<ScoreCorrectionRow> _corrections = [];
    /// <summary>
    /// Static, so a font size chosen in one dialog instance is used by the next one created in the
    /// same process.
    /// </summary>
    private static double SessionScoreFontSize = 15;
    /// <summary>
    /// Last round received from the host; ApplyState compares it with the incoming round to detect
    /// a round change.
    /// </summary>
    private string _selectedRound = string.Empty;
    /// <summary>
    /// True while ApplyState runs, so that handlers ignore the combo box and text box changes it
    /// makes itself.
    /// </summary>
    private bool _applying;
    /// <summary>
    /// Lets RunAsync send one score command at a time; clicks made while one is running are
    /// dropped, not queued.
    /// </summary>
    private bool _scoreCommandInFlight;
    private bool _isBonusMode;
    /// <summary>
    /// True once the current round's wagers are stored; cleared by a round change, a non-bonus
    /// state or a newly readied wager.
    /// </summary>
    private bool _bonusSaved;
    /// <summary>
    /// Matches the corrections tab by index 1 or by item, so it relies on that tab sitting second.
    /// </summary>
    private bool CorrectionsActive => ScoreTabs.SelectedIndex == 1 || ScoreTabs.SelectedItem == CorrectionsTab;
    internal event Action<string>? BottomButtonTextChanged;
    /// <summary>
    /// The checks run in order: the corrections tab with a ready row gives "Save Adjustments",
    /// unsaved bonus mode on the entry tab gives "Save", and anything else gives "Close". For
    /// example, bonus mode with the corrections tab open and no ready rows gives "Close".
    /// </summary>
    internal string BottomButtonText =>
        CorrectionsActive && _corrections.Any(row => row.CorrectionReady)
            ? "Save Adjustments"
            : !CorrectionsActive && _isBonusMode && !_bonusSaved
                ? "Save"
                : "Close";

    internal ScoresDialog(
        HostState initial,
        Func<string, string, string, Task<HostState>> command,
        Func<string, Task> audioCommand)
    {
        InitializeComponent();
        _command = command;
        _audioCommand = audioCommand;
        // Both lists bind the same rows, so an answer or wager shows in whichever panel is
        // visible.
        StandardScoresList.ItemsSource = _scores;
        BonusScoresList.ItemsSource = _scores;
        CorrectionsList.ItemsSource = _corrections;
        FontSize = SessionScoreFontSize;
        // Registered with handledEventsToo set to true, so the handler runs for every key event;
        // it then skips events already marked handled.
        AddHandler(KeyDownEvent, new KeyEventHandler(ScoresDialog_KeyDown), true);
        // Font sizes are applied before the first state so that rows are created at the session
        // size.
        ApplyScoreFontSize();
        ApplyState(initial);
        UpdateAudioState(initial);
    }

    internal void UpdateAudioState(HostState state)
    {
        // A null track means this state carries no audio information, so the current text is kept;
        // an empty or blank name shows the placeholder.
        if (state.MusicTrack is not null)
        {
            MasterTrackText.Text = string.IsNullOrWhiteSpace(state.MusicTrack) ? "No track playing" : state.MusicTrack;
        }
    }

    /// <summary>
    /// A button that is already disabled means its command is still running, so a repeated click
    /// returns at once. The finally block enables it again even if the command throws.
    /// </summary>
    private async Task RunAudioCommandAsync(string command, Button button)
    {
        if (!button.IsEnabled)
        {
            return;
        }

        button.IsEnabled = false;
        try
        {
            await _audioCommand(command);
        }
        finally
        {
            button.IsEnabled = true;
        }
    }

    private async void ReplayQuestionTrack_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button button)
        {
            // Each audio button sends one fixed command name and does not wait for or read any
            // state.
            await RunAudioCommandAsync("question_media_play", button);
        }
    }

    private async void MasterPrevious_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button button)
        {
            await RunAudioCommandAsync("music_previous", button);
        }
    }

    private async void MasterPlay_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button button)
        {
            await RunAudioCommandAsync("music_play", button);
        }
    }

    private async void MasterNext_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button button)
        {
            await RunAudioCommandAsync("music_next", button);
        }
    }

    private async void MasterPause_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button button)
        {
            await RunAudioCommandAsync("music_pause", button);
        }
    }

    private async void MasterStop_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button button)
        {
            await RunAudioCommandAsync("music_stop", button);
        }
    }

    /// <summary>
    /// Writes the host's error to the status bar first, then refreshes rows, tabs and summary
    /// texts. All of it runs with _applying set, so the control changes made here do not call back
    /// into the user-edit handlers.
    /// </summary>
    private void ApplyState(HostState state)
    {
        _applying = true;
        try
        {
            StatusBar.Severity = InfoBarSeverity.Error;
            StatusBar.Message = state.ErrorMessage ?? string.Empty;
            StatusBar.IsOpen = !string.IsNullOrWhiteSpace(state.ErrorMessage);
            // A state without score rows only updates the error bar; the rows, combo and texts
            // keep their previous contents.
            if (state.ScoreRows is null) return;

            // Must be computed before _selectedRound is overwritten below, because both the
            // correction carry-over and the bonus reset depend on it.
            var roundChanged = !string.Equals(_selectedRound, state.SelectedRound ?? string.Empty, StringComparison.Ordinal);

            RoundCombo.ItemsSource = state.Rounds ?? [];
            RoundCombo.SelectedItem = state.SelectedRound;
            // Refresh in place so editing a team's bonus wager does not replace the
            // item the user is currently typing into.
            UpdateScoreRows(state.ScoreRows);
            // Pending adjustments are kept only if the round stayed the same and at least one is
            // ready. For example, a ready +5 for a team survives an answer refresh but is dropped
            // when the user switches rounds.
            UpdateCorrectionRows(state.ScoreRows, preservePending: !roundChanged && _corrections.Any(row => row.CorrectionReady));
            if (roundChanged)
            {
                _selectedRound = state.SelectedRound ?? string.Empty;
                _bonusSaved = false;
            }
            _isBonusMode = state.UtilityIsBonus;
            EntryTab.Header = state.UtilityIsBonus ? "Bonus Scoring" : "Answers";
            StandardPanel.Visibility = state.UtilityIsBonus ? Visibility.Collapsed : Visibility.Visible;
            BonusPanel.Visibility = state.UtilityIsBonus ? Visibility.Visible : Visibility.Collapsed;
            // Leaving bonus mode resets the flag, so returning to a bonus round starts out as
            // unsaved unless every row is already entered.
            if (!state.UtilityIsBonus)
            {
                _bonusSaved = false;
            }
            else if (_scores.Count > 0)
            {
                // Derived from host data, not a local flag, so leaving the page and
                // reopening it does not ask for another save after a cached state refresh.
                if (_scores.All(row => row.Entered))
                {
                    _bonusSaved = true;
                }
            }

            RoundSummaryText.Text = state.UtilityIsBonus
                ? $"Bonus scoring     Teams: {_scores.Count}"
                : $"{state.PointValue} points     Correct answer: {state.UtilityCorrectAnswer}     Teams: {_scores.Count}";
            UpdateRapidEntryState();
            // Counts rows the host marks as entered, for example "Results Entered 7" out of 10
            // teams.
            ResultsEnteredText.Text = $"Results Entered {_scores.Count(r => r.Entered)}";
            TotalTeamsText.Text = $"Total Teams {_scores.Count}";
            PointValueText.Text = $"Round point value: {state.PointValue}";
            UpdateBottomButtonText();
        }
        finally { _applying = false; }
    }

    /// <summary>
    /// Treats the list as the same when the length matches and every position holds the same
    /// TeamId. Otherwise the collection is replaced with the incoming objects. When it is the same,
    /// the existing row objects are kept and only updated. For example, two teams swapping places
    /// triggers a full rebuild.
    /// </summary>
    private void UpdateScoreRows(ScoreRow[] incoming)
    {
        var sameList = _scores.Count == incoming.Length;
        if (sameList)
        {
            for (var i = 0; i < incoming.Length; i++)
            {
                if (!string.Equals(_scores[i].TeamId, incoming[i].TeamId, StringComparison.Ordinal))
                {
                    sameList = false;
                    break;
                }
            }
        }

        if (!sameList)
        {
            _scores.Clear();
            for (var i = 0; i < incoming.Length; i++)
            {
                var row = incoming[i];
                row.DisplayIndex = i;
                _scores.Add(row);
            }

            return;
        }

        for (var i = 0; i < incoming.Length; i++)
        {
            // DisplayIndex is set on both rows so that the kept row ends at index i whatever
            // ApplyFrom copies.
            incoming[i].DisplayIndex = i;
            _scores[i].ApplyFrom(incoming[i]);
            _scores[i].DisplayIndex = i;
        }
    }

    private void UpdateCorrectionRows(ScoreRow[] incoming, bool preservePending)
    {
        // TeamIds must be unique here, because ToDictionary throws on a duplicate key.
        var pendingByTeam = preservePending
            ? _corrections.ToDictionary(row => row.TeamId, row => row.CorrectionAmount, StringComparer.Ordinal)
            : new Dictionary<string, int>(StringComparer.Ordinal);
        _corrections.Clear();
        for (var i = 0; i < incoming.Length; i++)
        {
            var row = incoming[i];
            // Teams without a pending entry get 0, which makes them not ready.
            var amount = pendingByTeam.GetValueOrDefault(row.TeamId);
            _corrections.Add(new ScoreCorrectionRow
            {
                TeamId = row.TeamId,
                TeamNumber = row.TeamNumber,
                TeamName = row.TeamName,
                TotalScore = row.TotalScore,
                WordBonusApplied = row.WordBonusApplied,
                CorrectionAmount = amount,
                CorrectionReady = amount != 0,
                DisplayIndex = i
            });
        }
    }

    /// <summary>
    /// Sends one team's command for the round selected in the combo. The payload always includes
    /// the row's current bonus, and the answer is empty when the caller passes none.
    /// </summary>
    private async Task RunAsync(string command, ScoreRow row, string answer = "", Button? sourceButton = null)
    {
        if (_scoreCommandInFlight)
        {
            return;
        }

        _scoreCommandInFlight = true;
        if (sourceButton is not null)
        {
            sourceButton.IsEnabled = false;
        }

        try
        {
            var payload = JsonSerializer.Serialize(new { round = RoundCombo.SelectedItem?.ToString() ?? string.Empty, team_id = row.TeamId, answer, bonus = row.BonusScore });
            // The host's reply replaces local state, so the row shows whatever the host recorded.
            ApplyState(await _command("scores", command, payload));
        }
        finally
        {
            if (sourceButton is not null)
            {
                sourceButton.IsEnabled = true;
            }

            // Reset in finally so that a failing command does not block every later score command.
            _scoreCommandInFlight = false;
        }
    }

    private async void RoundCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Skips the selection change that ApplyState makes itself; otherwise each refresh would
        // request the scores again.
        if (_applying || RoundCombo.SelectedItem is null)
        {
            return;
        }

        ApplyState(await _command("scores", "request_scores", RoundCombo.SelectedItem.ToString()!));
    }

    private async void Answer_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button { DataContext: ScoreRow row } button)
        {
            // The answer is the clicked button's text, for example "B".
            await RunAsync("score_answer", row, button.Content?.ToString() ?? string.Empty, button);
        }
    }

    private async void ClearScore_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button { DataContext: ScoreRow row } button)
        {
            await RunAsync("score_clear", row, sourceButton: button);
        }
    }

    private void BonusScore_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Only edits from a focused box count as user typing. Binding updates to unfocused boxes
        // and changes made during ApplyState are ignored.
        if (sender is not TextBox { DataContext: ScoreRow row } textBox ||
            _applying ||
            textBox.FocusState == FocusState.Unfocused)
        {
            return;
        }

        var text = textBox.Text.Trim();
        // Clearing the box resets the wager to 0 and marks it not ready, so it is left out of the
        // batch save.
        if (string.IsNullOrWhiteSpace(text))
        {
            row.BonusScore = 0;
            row.BonusReady = false;
            UpdateBottomButtonText();
            return;
        }

        // Text that does not parse, such as a lone "-", leaves the previous wager unchanged.
        // Values are clamped, so "12000" is stored as 9999.
        if (int.TryParse(text, out var parsed))
        {
            row.BonusScore = Math.Clamp(parsed, -9999, 9999);
            MarkBonusReady(row);
        }
    }

    private void BonusScore_KeyDown(object sender, KeyRoutedEventArgs e)
    {
        if (e.Key != VirtualKey.Enter)
        {
            return;
        }

        // Marked handled so the dialog-level Enter handler skips it; this handler commits the
        // value and moves focus.
        e.Handled = true;
        if (sender is TextBox textBox)
        {
            HandleTextBoxEnter(textBox, e);
        }
    }

    private void WagerCorrect_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button { DataContext: ScoreRow row })
        {
            // A correct wager adds the team's whole current total: a team on 40 gets +40, and a
            // wrong wager gets -40.
            row.BonusScore = row.TotalScore;
            MarkBonusReady(row);
        }
    }

    private void WagerWrong_Click(object sender, RoutedEventArgs e)
    {
        if (sender is Button { DataContext: ScoreRow row })
        {
            row.BonusScore = -row.TotalScore;
            MarkBonusReady(row);
        }
    }

    private void MarkBonusReady(ScoreRow row)
    {
        // Any new ready wager means the round needs saving again, so the bottom button switches
        // back to "Save".
        row.BonusReady = true;
        _bonusSaved = false;
        UpdateBottomButtonText();
    }

    private void Correction_TextChanged(object sender, TextChangedEventArgs e)
    {
        // Uses the same focus and _applying filter as the bonus box.
        if (sender is not TextBox { DataContext: ScoreCorrectionRow row } textBox ||
            _applying ||
            textBox.FocusState == FocusState.Unfocused)
        {
            return;
        }

        var text = textBox.Text.Trim();
        if (string.IsNullOrWhiteSpace(text))
        {
            row.CorrectionAmount = 0;
            row.CorrectionReady = false;
            UpdateBottomButtonText();
            return;
        }

        if (int.TryParse(text, out var parsed))
        {
            // Clamped to ±9999; MarkCorrectionReady then counts only nonzero amounts as ready.
            row.CorrectionAmount = Math.Clamp(parsed, -9999, 9999);
            if (!_applying)
            {
                MarkCorrectionReady(row);
            }
        }
    }

    private void Correction_KeyDown(object sender, KeyRoutedEventArgs e)
    {
        if (e.Key != VirtualKey.Enter)
        {
            return;
        }

        e.Handled = true;
        if (sender is TextBox textBox)
        {
            HandleTextBoxEnter(textBox, e);
        }
    }

    private void ScoresDialog_KeyDown(object sender, KeyRoutedEventArgs e)
    {
        if (e.Handled || e.Key != VirtualKey.Enter)
        {
            return;
        }

        // The focused element can be a part inside a TextBox template, so the search walks up the
        // ancestors to the entry box.
        var textBox = FindAncestorTextBox(FocusManager.GetFocusedElement(XamlRoot) as DependencyObject);
        if (textBox is not null)
        {
            HandleTextBoxEnter(textBox, e);
        }
    }

    /// <summary>
    /// Commits the box's text to its row, then moves to the next entry. Empty or unparsable text
    /// stores 0 and marks the row not ready. A correction of exactly 0 is also not ready. A bonus
    /// row with a valid value clears the saved flag.
    /// </summary>
    private void HandleTextBoxEnter(TextBox textBox, KeyRoutedEventArgs e)
    {
        e.Handled = true;
        var hasValue = TryGetTextBoxIntValue(textBox, out var value);
        if (textBox.DataContext is ScoreRow row)
        {
            row.BonusScore = hasValue ? value : 0;
            row.BonusReady = hasValue;
            if (hasValue)
            {
                _bonusSaved = false;
            }
            UpdateBottomButtonText();
        }
        else if (textBox.DataContext is ScoreCorrectionRow correctionRow)
        {
            correctionRow.CorrectionAmount = hasValue ? value : 0;
            correctionRow.CorrectionReady = hasValue && value != 0;
            UpdateBottomButtonText();
        }
        else
        {
            return;
        }

        MoveFocusToNextEntry(textBox, e);
    }

    /// <summary>
    /// First tries an entry box that is already realized. If the next row has no container yet, it
    /// scrolls that row into view and looks again later.
    /// </summary>
    private void MoveFocusToNextEntry(TextBox current, KeyRoutedEventArgs e)
    {
        e.Handled = true;
        var next = FindNextTextBox(current);
        if (next is not null)
        {
            next.Focus(FocusState.Programmatic);
            next.SelectAll();
            return;
        }

        switch (current.DataContext)
        {
            case ScoreRow row:
                // Looks up the item at DisplayIndex + 1; on the last row there is none, so focus
                // stays where it is.
                FocusNextVirtualizedTextBox(BonusScoresList, _scores.FirstOrDefault(r => r.DisplayIndex == row.DisplayIndex + 1), row.DisplayIndex + 1);
                break;
            case ScoreCorrectionRow correctionRow:
                FocusNextVirtualizedTextBox(CorrectionsList, _corrections.FirstOrDefault(r => r.DisplayIndex == correctionRow.DisplayIndex + 1), correctionRow.DisplayIndex + 1);
                break;
        }
    }

    private static void FocusNextVirtualizedTextBox(ListView list, object? item, int displayIndex)
    {
        if (item is null)
        {
            return;
        }

        // ScrollIntoView makes the list create the container, and the enqueued search runs after
        // that, once the new box can exist in the visual tree.
        list.ScrollIntoView(item);
        list.DispatcherQueue.TryEnqueue(() =>
        {
            var textBox = FindTextBoxForDisplayIndex(list, displayIndex);
            if (textBox is not null)
            {
                textBox.Focus(FocusState.Programmatic);
                textBox.SelectAll();
            }
        });
    }

    private static bool TryGetTextBoxIntValue(TextBox textBox, out int value)
    {
        // Reports false with value 0 for empty or non-numeric text; valid values are clamped to
        // ±9999.
        value = 0;
        var text = textBox.Text.Trim();
        if (!string.IsNullOrWhiteSpace(text) && int.TryParse(text, out var parsed))
        {
            value = Math.Clamp(parsed, -9999, 9999);
            return true;
        }

        return false;
    }

    /// <summary>
    /// ScoreRow boxes are searched for only in BonusScoresList, and correction boxes only in
    /// CorrectionsList.
    /// </summary>
    private TextBox? FindNextTextBox(TextBox current) =>
        current.DataContext is ScoreRow row
            ? FindTextBoxForDisplayIndex(BonusScoresList, row.DisplayIndex + 1)
            : current.DataContext is ScoreCorrectionRow correctionRow
                ? FindTextBoxForDisplayIndex(CorrectionsList, correctionRow.DisplayIndex + 1)
                : null;

    /// <summary>
    /// Returns the first entry box, in depth-first order, whose row has the given display index.
    /// </summary>
    private static TextBox? FindTextBoxForDisplayIndex(DependencyObject root, int displayIndex) =>
        EnumerateEntryTextBoxes(root).FirstOrDefault(box =>
            box.DataContext is ScoreRow row && row.DisplayIndex == displayIndex ||
            box.DataContext is ScoreCorrectionRow correctionRow && correctionRow.DisplayIndex == displayIndex);

    /// <summary>
    /// Checks the element itself first, then each parent up to the root.
    /// </summary>
    private static TextBox? FindAncestorTextBox(DependencyObject? current)
    {
        for (; current is not null; current = VisualTreeHelper.GetParent(current))
        {
            if (current is TextBox { DataContext: ScoreRow or ScoreCorrectionRow } textBox)
            {
                return textBox;
            }
        }

        return null;
    }

    /// <summary>
    /// Depth-first and lazy; it also descends into a matched box's own children.
    /// </summary>
    private static IEnumerable<TextBox> EnumerateEntryTextBoxes(DependencyObject root)
    {
        var count = VisualTreeHelper.GetChildrenCount(root);
        for (var i = 0; i < count; i++)
        {
            var child = VisualTreeHelper.GetChild(root, i);
            if (child is TextBox { DataContext: ScoreRow or ScoreCorrectionRow } textBox)
            {
                yield return textBox;
            }

            foreach (var descendant in EnumerateEntryTextBoxes(child))
            {
                yield return descendant;
            }
        }
    }

    private async void RapidEntryBox_KeyDown(object sender, KeyRoutedEventArgs e)
    {
        if (e.Key != VirtualKey.Enter)
        {
            return;
        }

        e.Handled = true;
        // Spaces are removed and the text upper-cased, so "12 d" becomes "12D". The last character
        // must be A to D and the rest must parse as a team number. A single "D" fails the length
        // check.
        var text = RapidEntryBox.Text.Trim().Replace(" ", string.Empty).ToUpperInvariant();
        if (text.Length < 2 || !int.TryParse(text[..^1], out var teamNumber) || !"ABCD".Contains(text[^1]))
        {
            ShowRapidEntryMessage("Use team number plus answer letter, for example 12D.");
            return;
        }

        // Matches on team number among the current round's rows; the first match wins.
        var score = _scores.FirstOrDefault(score => score.TeamNumber == teamNumber);
        if (score is null)
        {
            ShowRapidEntryMessage($"Team #{teamNumber} is not in this round.");
            return;
        }

        await RunAsync("score_answer", score, text[^1].ToString());
        RapidEntryBox.Text = string.Empty;
        RapidEntryBox.Focus(FocusState.Programmatic);
    }

    private void ShowRapidEntryMessage(string message)
    {
        // Shown as a warning; the next ApplyState resets the bar from the host's error.
        StatusBar.Severity = InfoBarSeverity.Warning;
        StatusBar.Message = message;
        StatusBar.IsOpen = true;
    }

    private void MarkCorrectionReady(ScoreCorrectionRow row)
    {
        row.CorrectionReady = row.CorrectionAmount != 0;
        UpdateBottomButtonText();
    }

    private void ScoreTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        // Switching tabs changes both the button caption and whether rapid entry is allowed.
        UpdateBottomButtonText();
        UpdateRapidEntryState();
    }

    private void UpdateRapidEntryState()
    {
        // Rapid entry is enabled only on the answers tab of a non-bonus round, and disabling it
        // also clears any half-typed code.
        var enabled = !_isBonusMode && !CorrectionsActive;
        RapidEntryBox.IsEnabled = enabled;
        RapidEntryBox.PlaceholderText = enabled ? "12D" : string.Empty;
        if (!enabled)
        {
            RapidEntryBox.Text = string.Empty;
        }
    }

    private void ScoresList_ContainerContentChanging(ListViewBase sender, ContainerContentChangingEventArgs args)
    {
        if (args.ItemContainer is ListViewItem container)
        {
            // Compact rows: 28 pixels in the bonus list and 31 in the other lists, with padding,
            // margin and background removed.
            container.MinHeight = sender == BonusScoresList ? 28 : 31;
            container.Padding = new Thickness(0);
            container.Margin = new Thickness(0);
            container.Background = null;
        }
    }

    private void ScoresList_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is not ListView list)
        {
            return;
        }

        var scrollViewer = FindDescendant<ScrollViewer>(list);
        if (scrollViewer is null)
        {
            return;
        }

        // Applied now, again on every view change and once more after the current layout pass, so
        // scroll bars the template creates later also get the wide size.
        ApplyWideVerticalScrollBar(scrollViewer);
        scrollViewer.ViewChanged += (_, _) => ApplyWideVerticalScrollBar(scrollViewer);
        list.DispatcherQueue.TryEnqueue(() => ApplyWideVerticalScrollBar(scrollViewer));
    }

    private static void ApplyWideVerticalScrollBar(DependencyObject root)
    {
        foreach (var scrollBar in FindDescendants<ScrollBar>(root))
        {
            if (scrollBar.Orientation != Orientation.Vertical)
            {
                continue;
            }

            scrollBar.Width = ScoreScrollBarWidth;
            scrollBar.MinWidth = ScoreScrollBarWidth;
            // The ScrollBarSize resource is set alongside Width and MinWidth. MouseIndicator mode
            // keeps the full bar rather than a thin panning indicator.
            scrollBar.Resources["ScrollBarSize"] = ScoreScrollBarWidth;
            scrollBar.IndicatorMode = ScrollingIndicatorMode.MouseIndicator;
            scrollBar.HorizontalAlignment = HorizontalAlignment.Right;
        }
    }

    /// <summary>
    /// Depth-first, lazy walk that yields every descendant of type T.
    /// </summary>
    private static IEnumerable<T> FindDescendants<T>(DependencyObject root)
        where T : DependencyObject
    {
        var count = VisualTreeHelper.GetChildrenCount(root);
        for (var i = 0; i < count; i++)
        {
            var child = VisualTreeHelper.GetChild(root, i);
            if (child is T match)
            {
                yield return match;
            }

            foreach (var descendant in FindDescendants<T>(child))
            {
                yield return descendant;
            }
        }
    }

    /// <summary>
    /// Returns true only when the owner may close the dialog. Any save, whether it works or fails,
    /// returns false so the dialog stays open to show the result. With nothing pending, the
    /// corrections tab closes, while bonus mode warns the user.
    /// </summary>
    internal async Task<bool> HandleBottomButtonAsync()
    {
        if (CorrectionsActive)
        {
            var pending = _corrections.Where(r => r.CorrectionReady).ToArray();
            if (pending.Length == 0) return true;
            // Disables the whole control while the batch is sent, so no edits or second save can
            // interleave with it.
            IsEnabled = false;
            try
            {
                var roundName = RoundCombo.SelectedItem?.ToString() ?? string.Empty;
                var payload = JsonSerializer.Serialize(pending.Select(r => new
                {
                    round = roundName,
                    team_id = r.TeamId,
                    amount = r.CorrectionAmount
                }).ToArray());
                var state = await _command("scores", "score_corrections_all", payload);
                // On an error or a missing row list, the pending amounts are left in place for a
                // retry.
                if (!string.IsNullOrWhiteSpace(state.ErrorMessage) || state.ScoreRows is null)
                {
                    ApplyState(state);
                    return false;
                }

                // Cleared before ApplyState, so that no row is ready and the rebuild does not
                // carry the saved amounts over as new pending ones.
                foreach (var row in _corrections)
                {
                    row.CorrectionAmount = 0;
                    row.CorrectionAmountText = string.Empty;
                    row.CorrectionReady = false;
                }

                ApplyState(state);
                // Set after ApplyState, because ApplyState sets the bar from the host's error and
                // closes it when there is none.
                StatusBar.Severity = InfoBarSeverity.Success;
                // Pluralized by count: 1 gives "1 score adjustment saved." and 3 gives "3 score
                // adjustments saved."
                StatusBar.Message = $"{pending.Length} score adjustment{(pending.Length == 1 ? string.Empty : "s")} saved.";
                StatusBar.IsOpen = true;
                UpdateBottomButtonText();
                return false;
            }
            finally { IsEnabled = true; }
        }

        // Outside bonus mode, or once the wagers are saved, the bottom button simply closes.
        if (!_isBonusMode || _bonusSaved)
        {
            return true;
        }

        IsEnabled = false;
        try
        {
            var pending = _scores
                .Where(r => r.BonusReady)
                .Select(r => new { round = RoundCombo.SelectedItem?.ToString() ?? string.Empty, team_id = r.TeamId, bonus = r.BonusScore })
                .ToArray();
            if (pending.Length == 0)
            {
                StatusBar.Severity = InfoBarSeverity.Warning;
                StatusBar.Message = "Enter at least one bonus score before saving.";
                StatusBar.IsOpen = true;
                return false;
            }

            var state = await _command("scores", "score_bonus_all", JsonSerializer.Serialize(pending));
            // On an error the wagers stay ready and unsaved, and the dialog stays open for a retry.
            if (!string.IsNullOrWhiteSpace(state.ErrorMessage))
            {
                ApplyState(state);
                return false;
            }

            // Ready flags are cleared before ApplyState. ApplyState can reset _bonusSaved on a
            // round change or a non-bonus state, so the flag is set again after it.
            _bonusSaved = true;
            foreach (var score in _scores)
            {
                score.BonusReady = false;
            }

            ApplyState(state);
            _bonusSaved = true;
            UpdateBottomButtonText();
            return false;
        }
        finally { IsEnabled = true; }
    }

    private void UpdateBottomButtonText()
    {
        BottomButtonTextChanged?.Invoke(BottomButtonText);
    }

    private void FontDown_Click(object sender, RoutedEventArgs e)
    {
        // Steps by 2 within 14 to 34; from the default 15, one step down gives 14 rather than 13.
        FontSize = Math.Max(14, FontSize - 2);
        SessionScoreFontSize = FontSize;
        ApplyScoreFontSize();
    }

    private void FontUp_Click(object sender, RoutedEventArgs e)
    {
        FontSize = Math.Min(34, FontSize + 2);
        SessionScoreFontSize = FontSize;
        ApplyScoreFontSize();
    }

    /// <summary>
    /// Sets each list and header text separately, rather than relying only on the FontSize set on
    /// the control.
    /// </summary>
    private void ApplyScoreFontSize()
    {
        StandardScoresList.FontSize = FontSize;
        BonusScoresList.FontSize = FontSize;
        CorrectionsList.FontSize = FontSize;
        RoundCombo.FontSize = FontSize;
        RoundSummaryText.FontSize = FontSize;
        ResultsEnteredText.FontSize = FontSize;
        TotalTeamsText.FontSize = FontSize;
        PointValueText.FontSize = FontSize;
    }
}
