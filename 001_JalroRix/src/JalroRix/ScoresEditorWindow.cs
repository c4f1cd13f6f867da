/*
 * Runs a WPF window for entering quiz-round results: answer buttons per team in standard rounds, a
 * wager grid in bonus rounds, a second tab for adjusting totals, and audio transport buttons.
 * Every scoring request goes through the injected `_request` delegate as ("scores", command,
 * payload), and each returned `HostState` is fed back through `Apply`, which refreshes the bound
 * row collections, the round list and the mode flags. `Apply` raises `_applying` while it pushes
 * values into controls, so the change handlers it triggers send nothing and mark no edits.
 * `_bonusSaved` and the selected tab decide both the bottom button's label and what a click on it
 * does.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Media = System.Windows.Media;

namespace JalroRix;

internal sealed partial class ScoresEditorWindow : Window
{
    /// <summary>
    /// Static, so a size chosen with Font− or Font+ carries over to windows opened later in the
    /// same process; `ChangeFont` keeps it between 14 and 34.
    /// </summary>
    private static double SessionFontSize = 15d;

    /// <summary>
    /// Called as (target, command, payload); every caller passes the returned state straight to
    /// `Apply`.
    /// </summary>
    private readonly Func<string, string, string, Task<HostState>> _request;
    /// <summary>
    /// Takes a transport command name such as "music_play"; it is only awaited and returns no
    /// state.
    /// </summary>
    private readonly Func<string, Task> _audioCommand;
    /// <summary>
    /// Bound to both the standard and the bonus grid, so the same row objects serve both views and
    /// only the visible grid shows them.
    /// </summary>
    private readonly ObservableCollection<ScoreRow> _scores = [];
    /// <summary>
    /// Rebuilt from the score rows on every `Apply` that carries rows; pending amounts survive only
    /// while the round stays the same.
    /// </summary>
    private readonly ObservableCollection<ScoreCorrectionRow> _corrections = [];
    private readonly ComboBox _round = new()
    {
        MinWidth = 255,
        Height = 44,
        FontSize = 18,
        FontWeight = FontWeights.SemiBold,
        HorizontalContentAlignment = HorizontalAlignment.Center,
        VerticalContentAlignment = VerticalAlignment.Center
    };
    /// <summary>
    /// Quick entry box: Enter sends one answer for the team typed, without using the grid.
    /// </summary>
    private readonly TextBox _rapid = new()
    {
        Width = 105,
        ToolTip = "Team number and answer letter, for example 12D"
    };
    private readonly TextBlock _summary = new()
    {
        FontWeight = FontWeights.SemiBold,
        VerticalAlignment = VerticalAlignment.Center
    };
    /// <summary>
    /// Shows the error text from each applied state, and is also overwritten with local validation
    /// and save messages.
    /// </summary>
    private readonly TextBlock _status = new()
    {
        Foreground = Media.Brushes.Firebrick,
        TextWrapping = TextWrapping.Wrap
    };
    private readonly TextBlock _entered = new();
    private readonly TextBlock _totalTeams = new();
    private readonly TextBlock _points = new();
    /// <summary>
    /// Changed only when an incoming state names a track; see `UpdateAudioState`.
    /// </summary>
    private readonly TextBlock _masterTrack = new()
    {
        Text = "No track playing",
        FontWeight = FontWeights.SemiBold,
        HorizontalAlignment = HorizontalAlignment.Right,
        VerticalAlignment = VerticalAlignment.Center,
        TextAlignment = TextAlignment.Right
    };
    private readonly TabControl _tabs = new();
    /// <summary>
    /// Its header switches between "Answers" and "Bonus Scoring" in `Apply`.
    /// </summary>
    private readonly TabItem _entryTab = new() { Header = "Answers" };
    private readonly DataGrid _standardGrid = new();
    private readonly DataGrid _bonusGrid = new();
    private readonly DataGrid _correctionGrid = new();
    /// <summary>
    /// Its label comes from `UpdateBottomText`, and `BottomAsync` makes the matching choice between
    /// closing and saving, so the two must stay in step.
    /// </summary>
    private readonly Button _bottom;
    private HostState _state;
    /// <summary>
    /// True while `Apply` writes into controls, so `RoundChangedAsync` and `BonusEntryTextChanged`
    /// ignore the events this raises.
    /// </summary>
    private bool _applying;
    /// <summary>
    /// Lets only one answer command run at a time; a second request arriving meanwhile is dropped,
    /// not queued.
    /// </summary>
    private bool _commandInFlight;
    /// <summary>
    /// Copied from `state.UtilityIsBonus` on each `Apply` that carries rows; chooses which grid
    /// shows and whether the bottom button can save.
    /// </summary>
    private bool _isBonus;
    /// <summary>
    /// True once the bonus entries count as sent; any new wager edit clears it, so the bottom
    /// button offers "Save" again.
    /// </summary>
    private bool _bonusSaved;
    /// <summary>
    /// Last round seen by `Apply`; a difference from the incoming round discards pending
    /// corrections and resets `_bonusSaved`.
    /// </summary>
    private string _selectedRound = string.Empty;

    /// <summary>
    /// `_bottom` must exist before `BuildLayout` places it, the grids are configured after the
    /// layout adds them, and `Apply` runs last so that every control it writes to already exists.
    /// </summary>
    internal ScoresEditorWindow(
        HostState state,
        Func<string, string, string, Task<HostState>> request,
        Func<string, Task> audioCommand)
    {
        _state = state;
        _request = request;
        _audioCommand = audioCommand;
        Title = "Enter Results";
        Width = 1160;
        Height = 790;
        MinWidth = 980;
        MinHeight = 620;
        WindowStartupLocation = WindowStartupLocation.CenterOwner;
        Background = Media.Brushes.White;
        FontSize = SessionFontSize;
        _bottom = DialogButton("Close", true);
        _bottom.Click += async (_, _) =>
        {
            // The button is off while a save is awaited, so a second click cannot send it again.
            _bottom.IsEnabled = false;
            try
            {
                await BottomAsync();
            }
            finally
            {
                _bottom.IsEnabled = true;
            }
        };
        // `BuildLayout` adds `_bottom` to the root grid, which is why the button is created above.
        Content = BuildLayout();
        ConfigureScoreGrids();
        // The initial state goes through the same path as later replies, so the first render and
        // every refresh share one code path.
        Apply(state);
    }

    /// <summary>
    /// `FindResource` throws if neither style key can be resolved from this window or the
    /// application, so both keys must be defined.
    /// </summary>
    private Button DialogButton(string text, bool primary)
    {
        return new Button
        {
            Content = text,
            Style = (Style)FindResource(primary ? "PrimaryDialogButton" : "RoundedButton")
        };
    }

    /// <summary>
    /// Six rows from top to bottom: the audio toolbar, round controls, status text, the tabs, the
    /// footer counts and the bottom button. Only the tab row is star-sized, so it takes all
    /// remaining height.
    /// </summary>
    private Grid BuildLayout()
    {
        var root = new Grid { Margin = new Thickness(12) };
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition());
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

        var top = new Grid { Margin = new Thickness(0, 0, 0, 8) };
        top.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        top.ColumnDefinitions.Add(new ColumnDefinition());
        // Sends "question_media_play" through `_audioCommand`, separate from the five music
        // buttons.
        var replay = DialogButton("▶  Replay Q Track", false);
        replay.Click += async (_, _) => await RunAudioAsync("question_media_play", replay);
        top.Children.Add(replay);

        var toolbox = new Grid
        {
            HorizontalAlignment = HorizontalAlignment.Stretch,
            Margin = new Thickness(12, 0, 0, 0)
        };
        toolbox.ColumnDefinitions.Add(new ColumnDefinition());
        // Column 0 is star-sized for the track name, and the next five auto columns hold the
        // transport buttons in the order listed below.
        for (var index = 0; index < 5; index++)
            toolbox.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        _masterTrack.Margin = new Thickness(0, 0, 10, 0);
        toolbox.Children.Add(_masterTrack);
        // Starts at 1 because column 0 holds `_masterTrack`.
        var column = 1;
        foreach (var control in new[]
        {
            ("|◀", "music_previous"),
            ("▶", "music_play"),
            ("▶|", "music_next"),
            ("Ⅱ", "music_pause"),
            ("■", "music_stop")
        })
        {
            var button = DialogButton(control.Item1, false);
            button.MinWidth = 62;
            // `control` and `button` are fresh variables in each pass of the loop, so each handler
            // sends its own command and disables only its own button.
            button.Click += async (_, _) => await RunAudioAsync(control.Item2, button);
            Grid.SetColumn(button, column++);
            toolbox.Children.Add(button);
        }
        Grid.SetColumn(toolbox, 1);
        top.Children.Add(toolbox);
        root.Children.Add(top);

        var controls = new Grid { Margin = new Thickness(0, 0, 0, 8) };
        controls.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        controls.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        controls.ColumnDefinitions.Add(new ColumnDefinition());
        controls.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        controls.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        controls.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

        controls.Children.Add(new TextBlock
        {
            Text = "Round",
            FontWeight = FontWeights.SemiBold,
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 8, 0)
        });
        // `Apply` sets `SelectedItem` while `_applying` is true, so that change is ignored and
        // does not send a second request.
        _round.SelectionChanged += async (_, _) => await RoundChangedAsync();
        Grid.SetColumn(_round, 1);
        controls.Children.Add(_round);

        _summary.Margin = new Thickness(14, 0, 10, 0);
        Grid.SetColumn(_summary, 2);
        controls.Children.Add(_summary);

        var rapidPanel = new StackPanel { Orientation = Orientation.Horizontal };
        rapidPanel.Children.Add(new TextBlock
        {
            Text = "Quick",
            VerticalAlignment = VerticalAlignment.Center,
            Margin = new Thickness(0, 0, 6, 0)
        });
        _rapid.Padding = new Thickness(7, 4, 7, 4);
        // `RapidKeyDownAsync` sets `e.Handled` before its first await; marking the event handled
        // only works while the handler is still running synchronously.
        _rapid.KeyDown += async (_, e) => await RapidKeyDownAsync(e);
        rapidPanel.Children.Add(_rapid);
        Grid.SetColumn(rapidPanel, 3);
        controls.Children.Add(rapidPanel);

        var fontDown = DialogButton("Font−", false);
        // Steps of 2 from the default 15 give 13, which the clamp raises to 14; see `ChangeFont`.
        fontDown.Click += (_, _) => ChangeFont(-2);
        Grid.SetColumn(fontDown, 4);
        controls.Children.Add(fontDown);

        var fontUp = DialogButton("Font+", false);
        fontUp.Click += (_, _) => ChangeFont(2);
        Grid.SetColumn(fontUp, 5);
        controls.Children.Add(fontUp);
        Grid.SetRow(controls, 1);
        root.Children.Add(controls);

        Grid.SetRow(_status, 2);
        root.Children.Add(_status);

        // Both score grids share this tab and sit in the same cell; `Apply` collapses whichever
        // one the round type does not use.
        _entryTab.Content = BuildEntryPanel();
        var correctionTab = new TabItem
        {
            Header = "Bonus / Score Correction",
            Content = _correctionGrid
        };
        _tabs.Items.Add(_entryTab);
        _tabs.Items.Add(correctionTab);
        // `CorrectionsActive` reads the selected tab index, so switching tabs must recompute the
        // quick-entry state and the bottom label.
        _tabs.SelectionChanged += (_, _) => UpdateModeControls();
        Grid.SetRow(_tabs, 3);
        root.Children.Add(_tabs);

        // Three equal columns: the entered count on the left, the team total in the centre and the
        // point value on the right.
        var footer = new Grid { Margin = new Thickness(6, 8, 6, 4) };
        footer.ColumnDefinitions.Add(new ColumnDefinition());
        footer.ColumnDefinitions.Add(new ColumnDefinition());
        footer.ColumnDefinitions.Add(new ColumnDefinition());
        _entered.HorizontalAlignment = HorizontalAlignment.Left;
        _totalTeams.HorizontalAlignment = HorizontalAlignment.Center;
        _points.HorizontalAlignment = HorizontalAlignment.Right;
        footer.Children.Add(_entered);
        Grid.SetColumn(_totalTeams, 1);
        footer.Children.Add(_totalTeams);
        Grid.SetColumn(_points, 2);
        footer.Children.Add(_points);
        Grid.SetRow(footer, 4);
        root.Children.Add(footer);

        _bottom.Margin = new Thickness(0);
        Grid.SetRow(_bottom, 5);
        root.Children.Add(_bottom);

        return root;
    }

    /// <summary>
    /// Both grids occupy the single cell of this panel and overlap; their visibility, set in
    /// `Apply`, decides which one is seen.
    /// </summary>
    private Grid BuildEntryPanel()
    {
        var panel = new Grid();
        panel.Children.Add(_standardGrid);
        panel.Children.Add(_bonusGrid);
        return panel;
    }

    /// <summary>
    /// Star widths are relative within a grid. In the standard grid the shares are 3 + 1.5 + 0.75 +
    /// 3.1 + 0.9 = 9.25, so the Team column gets 3/9.25 of the width, four times the share of "Team
    /// #".
    /// </summary>
    private void ConfigureScoreGrids()
    {
        ConfigureGridBase(_standardGrid, _scores);
        // Same `_scores` collection as the standard grid, so a refresh updates both views at once.
        ConfigureGridBase(_bonusGrid, _scores);
        ConfigureGridBase(_correctionGrid, _corrections);

        _standardGrid.Columns.Add(TextColumn("Team", nameof(ScoreRow.TeamName), 3));
        _standardGrid.Columns.Add(TextColumn("Status", nameof(ScoreRow.EnteredMarker), 1.5, nameof(ScoreRow.EnteredMarkerBrush), true));
        _standardGrid.Columns.Add(TextColumn("Team #", nameof(ScoreRow.TeamNumber), 0.75));
        _standardGrid.Columns.Add(CreateAnswerButtonsColumn());
        _standardGrid.Columns.Add(TextColumn("Total Score", nameof(ScoreRow.TotalScore), 0.9));

        _bonusGrid.Columns.Add(TextColumn("Team", nameof(ScoreRow.TeamName), 3));
        _bonusGrid.Columns.Add(TextColumn("Status", nameof(ScoreRow.EnteredMarker), 1.5, nameof(ScoreRow.EnteredMarkerBrush), true));
        _bonusGrid.Columns.Add(TextColumn("Team #", nameof(ScoreRow.TeamNumber), 0.75));
        _bonusGrid.Columns.Add(CreateBonusEntryColumn());
        _bonusGrid.Columns.Add(TextColumn("Total Score", nameof(ScoreRow.TotalScore), 0.9));

        _correctionGrid.Columns.Add(TextColumn("Team", nameof(ScoreCorrectionRow.TeamName), 2.7));
        _correctionGrid.Columns.Add(TextColumn("Status", nameof(ScoreCorrectionRow.CorrectionStatus), 1.5, nameof(ScoreCorrectionRow.CorrectionStatusBrush), true));
        _correctionGrid.Columns.Add(TextColumn("Team #", nameof(ScoreCorrectionRow.TeamNumber), 0.7));
        _correctionGrid.Columns.Add(TextColumn("Current Total", nameof(ScoreCorrectionRow.TotalScore), 0.9));
        _correctionGrid.Columns.Add(CreateCorrectionColumn());
        _correctionGrid.Columns.Add(TextColumn("New Total", nameof(ScoreCorrectionRow.CorrectedTotal), 0.9));
    }

    /// <summary>
    /// `source` is cast to `IEnumerable`, so passing anything that is not a collection throws here.
    /// Grids are read-only; input happens only through the template buttons and text boxes, and a
    /// `NaN` row height lets rows grow with the font size above the 31-pixel minimum.
    /// </summary>
    private static void ConfigureGridBase(DataGrid grid, object source)
    {
        grid.ItemsSource = (System.Collections.IEnumerable)source;
        grid.AutoGenerateColumns = false;
        grid.Margin = new Thickness(0);
        grid.RowHeight = double.NaN;
        grid.MinRowHeight = 31;
        grid.CanUserResizeRows = false;
        grid.CanUserSortColumns = false;
        grid.IsReadOnly = true;
        grid.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
        // Looked up from application resources, where a missing key throws.
        grid.Resources[typeof(ScrollBar)] = Application.Current.FindResource("WideScrollBar");
        grid.RowStyle = (Style)Application.Current.FindResource("ScoreGridRow");
        grid.CellStyle = (Style)Application.Current.FindResource("ScoreGridCell");
        // Any selection is removed at once so rows never stay highlighted. Setting `SelectedItem`
        // to null raises this event again, but the null check then ends it.
        grid.SelectionChanged += (_, _) =>
        {
            if (grid.SelectedItem is not null)
            {
                grid.SelectedItem = null;
                grid.CurrentCell = new DataGridCellInfo();
            }
        };
    }

    /// <summary>
    /// Builds a bound, star-width text column. `foregroundBinding` names a brush property on the
    /// row so each cell can colour its own text, and `bold` is used only by the status columns.
    /// </summary>
    private static DataGridTextColumn TextColumn(
        string header,
        string binding,
        double star,
        string? foregroundBinding = null,
        bool bold = false)
    {
        var style = new Style(typeof(TextBlock));
        style.Setters.Add(new Setter(TextBlock.VerticalAlignmentProperty, VerticalAlignment.Center));
        style.Setters.Add(new Setter(TextBlock.PaddingProperty, new Thickness(7, 3, 7, 3)));
        if (bold)
            style.Setters.Add(new Setter(TextBlock.FontWeightProperty, FontWeights.Bold));
        if (foregroundBinding is not null)
        {
            style.Setters.Add(new Setter(
                TextBlock.ForegroundProperty,
                new Binding(foregroundBinding)));
        }

        return new DataGridTextColumn
        {
            Header = header,
            Binding = new Binding(binding),
            Width = new DataGridLength(star, DataGridLengthUnitType.Star),
            ElementStyle = style
        };
    }

    /// <summary>
    /// Template factory: each row gets its own A–D and Clear buttons, whose `DataContext` is that
    /// row, which `ScoreButtonAsync` relies on.
    /// </summary>
    private DataGridTemplateColumn CreateAnswerButtonsColumn()
    {
        var panel = new FrameworkElementFactory(typeof(StackPanel));
        panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
        panel.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);
        foreach (var answer in new[] { "A", "B", "C", "D" })
            panel.AppendChild(CreateScoreButton(answer, false));
        panel.AppendChild(CreateScoreButton("Clear", true));

        return new DataGridTemplateColumn
        {
            Header = "Scoring",
            CellTemplate = new DataTemplate { VisualTree = panel },
            Width = new DataGridLength(3.1, DataGridLengthUnitType.Star)
        };
    }

    /// <summary>
    /// A letter button sends "score_answer" with its letter, and Clear sends "score_clear" with an
    /// empty answer. All five buttons of a row bind to the same brushes, so they share one colour
    /// per row.
    /// </summary>
    private FrameworkElementFactory CreateScoreButton(string text, bool clear)
    {
        var button = new FrameworkElementFactory(typeof(Button));
        button.SetValue(ContentControl.ContentProperty, text);
        button.SetValue(StyleProperty, FindResource("FlatScoreButton"));
        button.SetBinding(Control.BackgroundProperty, new Binding(nameof(ScoreRow.ScoreButtonBrush)));
        button.SetBinding(Control.ForegroundProperty, new Binding(nameof(ScoreRow.ScoreButtonForeground)));
        button.AddHandler(
            Button.ClickEvent,
            new RoutedEventHandler(async (sender, _) =>
                await ScoreButtonAsync(sender, clear ? "score_clear" : "score_answer", clear ? string.Empty : text)));
        return button;
    }

    /// <summary>
    /// Bonus cell: a wager box plus two "Wager All" buttons; green sets the wager to the team's
    /// total and red to its negative, both through `WagerAll`.
    /// </summary>
    private DataGridTemplateColumn CreateBonusEntryColumn()
    {
        var panel = new FrameworkElementFactory(typeof(StackPanel));
        panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
        panel.SetValue(HorizontalAlignmentProperty, HorizontalAlignment.Center);

        var box = EntryTextBox(nameof(ScoreRow.BonusScoreText));
        // Reacts on every keystroke, so `BonusReady` and the entered count follow the text as it
        // is typed.
        box.AddHandler(TextBox.TextChangedEvent, new TextChangedEventHandler(BonusEntryTextChanged));
        box.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(EntryBoxKeyDown));
        panel.AppendChild(box);

        var positive = new FrameworkElementFactory(typeof(Button));
        positive.SetValue(ContentControl.ContentProperty, "Wager All");
        positive.SetValue(StyleProperty, FindResource("GreenScoreButton"));
        positive.AddHandler(Button.ClickEvent, new RoutedEventHandler((sender, _) => WagerAll(sender, true)));
        panel.AppendChild(positive);

        var negative = new FrameworkElementFactory(typeof(Button));
        negative.SetValue(ContentControl.ContentProperty, "Wager All");
        negative.SetValue(StyleProperty, FindResource("RedScoreButton"));
        negative.AddHandler(Button.ClickEvent, new RoutedEventHandler((sender, _) => WagerAll(sender, false)));
        panel.AppendChild(negative);

        return new DataGridTemplateColumn
        {
            Header = "Scoring",
            CellTemplate = new DataTemplate { VisualTree = panel },
            Width = new DataGridLength(2.8, DataGridLengthUnitType.Star)
        };
    }

    /// <summary>
    /// This box has no `TextChanged` handler, so `CorrectionReady` changes only when Enter is
    /// pressed in it or when the rows are rebuilt.
    /// </summary>
    private DataGridTemplateColumn CreateCorrectionColumn()
    {
        var box = EntryTextBox(nameof(ScoreCorrectionRow.CorrectionAmountText));
        box.AddHandler(UIElement.KeyDownEvent, new KeyEventHandler(EntryBoxKeyDown));
        return new DataGridTemplateColumn
        {
            Header = "Adjustment",
            CellTemplate = new DataTemplate { VisualTree = box },
            Width = new DataGridLength(1.2, DataGridLengthUnitType.Star)
        };
    }

    /// <summary>
    /// The two-way binding with a `PropertyChanged` trigger writes every keystroke back to the
    /// named row property, not only when focus leaves the box.
    /// </summary>
    private static FrameworkElementFactory EntryTextBox(string binding)
    {
        var box = new FrameworkElementFactory(typeof(TextBox));
        box.SetValue(FrameworkElement.WidthProperty, 100d);
        box.SetValue(Control.PaddingProperty, new Thickness(7, 3, 7, 3));
        box.SetValue(FrameworkElement.MarginProperty, new Thickness(3, 1, 3, 1));
        box.SetValue(TextBox.TextAlignmentProperty, TextAlignment.Center);
        box.SetBinding(
            TextBox.TextProperty,
            new Binding(binding)
            {
                Mode = BindingMode.TwoWay,
                UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            });
        return box;
    }

    /// <summary>
    /// When the state has no score rows, only the audio label and status text change and everything
    /// else keeps its current value; the `finally` still clears `_applying` after that early
    /// return.
    /// </summary>
    private void Apply(HostState state)
    {
        _state = state;
        UpdateAudioState(state);
        _applying = true;
        try
        {
            _status.Text = state.ErrorMessage ?? string.Empty;
            if (state.ScoreRows is null)
                return;

            // Compared before `_selectedRound` is updated below. On the first `Apply`, "" against
            // any non-empty round gives true, so nothing pending is kept.
            var roundChanged = !string.Equals(
                _selectedRound,
                state.SelectedRound ?? string.Empty,
                StringComparison.Ordinal);
            // Done while `_applying` is true, so the `SelectionChanged` this raises does not send
            // a request.
            _round.ItemsSource = state.Rounds ?? [];
            _round.SelectedItem = state.SelectedRound;
            UpdateRows(state.ScoreRows);
            // After a round change, adjustments typed for the previous round are dropped rather
            // than moved to teams with the same ID.
            UpdateCorrections(state.ScoreRows, preservePending: !roundChanged);
            if (roundChanged)
            {
                _selectedRound = state.SelectedRound ?? string.Empty;
                _bonusSaved = false;
            }
            _isBonus = state.UtilityIsBonus;
            _entryTab.Header = _isBonus ? "Bonus Scoring" : "Answers";
            _standardGrid.Visibility = _isBonus ? Visibility.Collapsed : Visibility.Visible;
            _bonusGrid.Visibility = _isBonus ? Visibility.Visible : Visibility.Collapsed;
            // Standard rounds never count as saved. A bonus round counts as saved when the host
            // reports final scores ready or when every row, in a non-empty list, is `Entered`;
            // otherwise the earlier value stands.
            if (!_isBonus)
                _bonusSaved = false;
            else if (state.FinalScoresReady ||
                     (_scores.Count > 0 && _scores.All(x => x.Entered)))
            {
                _bonusSaved = true;
            }
            _summary.Text = _isBonus
                ? $"Bonus scoring     Teams: {_scores.Count}"
                : $"{state.PointValue} points     Correct answer: {state.UtilityCorrectAnswer}     Teams: {_scores.Count}";
            _totalTeams.Text = $"Total Teams {_scores.Count}";
            _points.Text = $"Round point value: {state.PointValue}";
            // Must run after `_isBonus` is set, because it reads that flag and redraws the bottom
            // label.
            UpdateModeControls();
        }
        finally
        {
            _applying = false;
        }
    }

    /// <summary>
    /// Uses `MusicTrack` first, and falls back to `CurrentTrack` only for a message whose type is
    /// "music", in any case. A null track leaves the label unchanged, while an empty or blank name
    /// shows "No track playing".
    /// </summary>
    internal void UpdateAudioState(HostState state)
    {
        var track = state.MusicTrack;
        if (track is null &&
            string.Equals(state.MessageType, "music", StringComparison.OrdinalIgnoreCase))
        {
            track = state.CurrentTrack;
        }
        if (track is null)
            return;

        var displayTrack = track;
        _masterTrack.Text = string.IsNullOrWhiteSpace(displayTrack)
            ? "No track playing"
            : displayTrack;
    }

    /// <summary>
    /// If the incoming team IDs match the current ones in count and order, the existing row objects
    /// are updated in place through `ApplyFrom`. Otherwise the collection is replaced with the
    /// incoming objects: for example a..c against a,c,b differs in order and is rebuilt.
    /// </summary>
    private void UpdateRows(ScoreRow[] incoming)
    {
        if (_scores.Count != incoming.Length ||
            !_scores.Select(x => x.TeamId).SequenceEqual(incoming.Select(x => x.TeamId)))
        {
            _scores.Clear();
            for (var i = 0; i < incoming.Length; i++)
            {
                incoming[i].DisplayIndex = i;
                _scores.Add(incoming[i]);
            }
            return;
        }

        for (var i = 0; i < incoming.Length; i++)
        {
            // The index is set on both the incoming and the kept row, so the kept row ends with
            // index `i` whatever `ApplyFrom` copies.
            incoming[i].DisplayIndex = i;
            _scores[i].ApplyFrom(incoming[i]);
            _scores[i].DisplayIndex = i;
        }
    }

    /// <summary>
    /// Always rebuilds the correction rows from the score rows, carrying over amounts by `TeamId`.
    /// For example, with pending {t1: 5} and incoming t1, t2, t1 gets 5 and is ready while t2 gets
    /// 0 and is not. Duplicate `TeamId`s among the current rows make `ToDictionary` throw.
    /// </summary>
    private void UpdateCorrections(ScoreRow[] incoming, bool preservePending)
    {
        var pending = preservePending
            ? _corrections.ToDictionary(x => x.TeamId, x => x.CorrectionAmount)
            : new Dictionary<string, int>();
        _corrections.Clear();
        for (var i = 0; i < incoming.Length; i++)
        {
            var team = incoming[i];
            var amount = pending.GetValueOrDefault(team.TeamId);
            _corrections.Add(new ScoreCorrectionRow
            {
                TeamId = team.TeamId,
                TeamNumber = team.TeamNumber,
                TeamName = team.TeamName,
                TotalScore = team.TotalScore,
                WordBonusApplied = team.WordBonusApplied,
                CorrectionAmount = amount,
                CorrectionReady = amount != 0,
                DisplayIndex = i
            });
        }
    }

    /// <summary>
    /// The button comes from the row template, so its `DataContext` is the `ScoreRow` it scores;
    /// any other sender is ignored.
    /// </summary>
    private async Task ScoreButtonAsync(object sender, string command, string answer)
    {
        var button = sender as Button;
        if (button?.DataContext is not ScoreRow row)
            return;
        await RunScoreAsync(command, row, answer, button);
    }

    /// <summary>
    /// The payload always includes the row's `BonusScore` and the round currently shown in the
    /// combo box, even for answer and clear commands.
    /// </summary>
    private async Task RunScoreAsync(
        string command,
        ScoreRow row,
        string answer = "",
        Button? source = null)
    {
        if (_commandInFlight)
            return;
        _commandInFlight = true;
        if (source is not null)
            source.IsEnabled = false;
        try
        {
            var data = JsonSerializer.Serialize(new
            {
                round = _round.SelectedItem?.ToString() ?? string.Empty,
                teamId = row.TeamId,
                answer,
                score = row.BonusScore
            });
            // If `_request` throws, the `finally` still re-enables the button and clears the flag
            // before the exception propagates.
            Apply(await _request("scores", command, data));
        }
        finally
        {
            if (source is not null)
                source.IsEnabled = true;
            _commandInFlight = false;
        }
    }

    /// <summary>
    /// A total of 40 becomes a wager of +40 or −40. Nothing is sent here; the row is only marked
    /// ready and the round as unsaved, so the bottom button offers Save.
    /// </summary>
    private void WagerAll(object sender, bool positive)
    {
        var button = sender as Button;
        if (button?.DataContext is not ScoreRow row)
            return;
        row.BonusScore = positive ? row.TotalScore : -row.TotalScore;
        row.BonusReady = true;
        _bonusSaved = false;
        UpdateBottomText();
    }

    /// <summary>
    /// Ignored during `Apply`, so refreshed rows are not marked as edited.
    /// </summary>
    private void BonusEntryTextChanged(object sender, TextChangedEventArgs e)
    {
        if (_applying ||
            sender is not TextBox box ||
            box.DataContext is not ScoreRow row)
        {
            return;
        }
        // Blank text resets the row to 0 and not ready. "12000" is clamped to 9999 and marked
        // ready. Text such as "1a" is not ready, but the previous `BonusScore` is kept.
        var text = box.Text.Trim();
        if (string.IsNullOrWhiteSpace(text))
        {
            row.BonusScore = 0;
            row.BonusReady = false;
        }
        else if (int.TryParse(text, out var value))
        {
            row.BonusScore = Math.Clamp(value, -9999, 9999);
            row.BonusReady = true;
            _bonusSaved = false;
        }
        else
        {
            row.BonusReady = false;
        }
        UpdateBottomText();
    }

    /// <summary>
    /// Enter commits the typed value, then moves focus to the same box in the next row so a list
    /// can be typed straight through.
    /// </summary>
    private void EntryBoxKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Enter || sender is not TextBox box)
            return;
        e.Handled = true;
        var nextIndex = -1;
        DataGrid? grid = null;
        if (box.DataContext is ScoreRow row)
        {
            // Forces the binding to write back before parsing, so the row property matches the
            // text that was read.
            box.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
            var parsed = int.TryParse(box.Text.Trim(), out var score);
            if (parsed)
                row.BonusScore = Math.Clamp(score, -9999, 9999);
            row.BonusReady = parsed;
            if (row.BonusReady)
                _bonusSaved = false;
            // On the last row this equals the item count, so the bounds check below fails and
            // focus stays in the current box.
            nextIndex = _scores.IndexOf(row) + 1;
            grid = _bonusGrid;
        }
        else if (box.DataContext is ScoreCorrectionRow correction)
        {
            // Only a non-zero integer counts, so typing 0 takes a team out of the save list.
            correction.CorrectionReady = int.TryParse(box.Text, out var amount) && amount != 0;
            nextIndex = _corrections.IndexOf(correction) + 1;
            grid = _correctionGrid;
        }
        UpdateBottomText();
        if (grid is not null && nextIndex >= 0 && nextIndex < grid.Items.Count)
        {
            var item = grid.Items[nextIndex];
            // Bringing the row into view and forcing a layout pass creates its container when the
            // grid virtualizes rows, so `ContainerFromIndex` does not return null.
            grid.ScrollIntoView(item);
            grid.UpdateLayout();
            if (grid.ItemContainerGenerator.ContainerFromIndex(nextIndex) is DataGridRow rowControl &&
                FindVisualChild<TextBox>(rowControl) is { } next)
            {
                next.Focus();
                next.SelectAll();
                return;
            }
        }
        // Fallback when there is no next row or no box is found: keep editing here with the text
        // selected.
        box.Focus();
        box.SelectAll();
    }

    /// <summary>
    /// Spaces are removed and letters upper-cased, so "12 d" becomes "12D": team number 12, answer
    /// D. A lone "D" fails the length check, and a final letter outside A–D is rejected.
    /// </summary>
    private async Task RapidKeyDownAsync(KeyEventArgs e)
    {
        if (e.Key != Key.Enter)
            return;
        e.Handled = true;
        var text = _rapid.Text.Trim().Replace(" ", string.Empty).ToUpperInvariant();
        if (text.Length < 2 ||
            !"ABCD".Contains(text[^1]) ||
            !int.TryParse(text[..^1], out var number))
        {
            _status.Text = "Use team number plus answer letter, for example 12D.";
            return;
        }
        // Matches on the displayed team number, not the ID, and takes the first row with that
        // number.
        var row = _scores.FirstOrDefault(x => x.TeamNumber == number);
        if (row is null)
        {
            _status.Text = $"Team #{number} is not in this round.";
            return;
        }
        // If another answer command is still running, this call returns without sending, and the
        // box is cleared anyway.
        await RunScoreAsync("score_answer", row, text[^1].ToString());
        _rapid.Clear();
        _rapid.Focus();
    }

    /// <summary>
    /// Unlike the other commands, the payload here is the bare round name rather than JSON.
    /// </summary>
    private async Task RoundChangedAsync()
    {
        if (_applying || _round.SelectedItem is null)
            return;
        Apply(await _request("scores", "request_scores", _round.SelectedItem.ToString()!));
    }

    /// <summary>
    /// The button stays disabled until the audio command finishes, so a second click on it cannot
    /// overlap the first.
    /// </summary>
    private async Task RunAudioAsync(string command, Button button)
    {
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

    /// <summary>
    /// Index 1 is the correction tab because it was added second in `BuildLayout`.
    /// </summary>
    private bool CorrectionsActive => _tabs.SelectedIndex == 1;

    /// <summary>
    /// The three cases follow the label logic in `UpdateBottomText`. On the correction tab, ready
    /// adjustments are saved or the window closes. In a standard round, or a bonus round already
    /// saved, it closes. Otherwise the ready wagers are sent.
    /// </summary>
    private async Task BottomAsync()
    {
        if (CorrectionsActive)
        {
            var pending = _corrections
                .Where(x => x.CorrectionReady)
                .ToArray();
            if (pending.Length == 0)
            {
                Close();
                return;
            }
            var round = _round.SelectedItem?.ToString() ?? string.Empty;
            var data = JsonSerializer.Serialize(pending.Select(x => new
            {
                round,
                teamId = x.TeamId,
                amount = x.CorrectionAmount
            }).ToArray());
            var result = await _request("scores", "score_corrections_all", data);
            var saved = string.IsNullOrWhiteSpace(result.ErrorMessage);
            if (saved)
            {
                // Amounts are zeroed before `Apply`, because `Apply` carries pending amounts over
                // within the same round; without this step the saved adjustments would reappear as
                // ready.
                foreach (var correction in _corrections)
                {
                    correction.CorrectionAmount = 0;
                    correction.CorrectionReady = false;
                }
            }
            Apply(result);
            // Written after `Apply`, which has just set the status to the state's error text.
            _status.Text = saved
                ? $"{pending.Length} score adjustment{(pending.Length == 1 ? string.Empty : "s")} saved."
                : result.ErrorMessage;
            UpdateBottomText();
            return;
        }

        if (!_isBonus)
        {
            Close();
            return;
        }
        if (_bonusSaved)
        {
            Close();
            return;
        }

        var selectedRound = _round.SelectedItem?.ToString() ?? string.Empty;
        // Only ready rows are sent, in the form { round, scores: [ { round, teamId, score } ] };
        // rows without a valid entry are left out.
        var scores = _scores
            .Where(x => x.BonusReady)
            .Select(x => new
            {
                round = selectedRound,
                teamId = x.TeamId,
                score = x.BonusScore
            })
            .ToArray();
        var bonusResult = await _request("scores", "score_bonus_all", JsonSerializer.Serialize(new
        {
            round = selectedRound,
            scores
        }));
        Apply(bonusResult);
        // Assigned after `Apply`, which may set `_bonusSaved` itself; this result takes
        // precedence.
        _bonusSaved = string.IsNullOrWhiteSpace(bonusResult.ErrorMessage);
        UpdateBottomText();
    }

    /// <summary>
    /// Quick entry works only for a standard round on the Answers tab; otherwise it is disabled and
    /// emptied.
    /// </summary>
    private void UpdateModeControls()
    {
        _rapid.IsEnabled = !_isBonus && !CorrectionsActive;
        if (!_rapid.IsEnabled)
            _rapid.Clear();
        UpdateBottomText();
    }

    /// <summary>
    /// In bonus mode, rows with a ready wager count as entered even before they are saved. The
    /// label reads "Save Adjustments" when an adjustment is ready on the correction tab, "Save" for
    /// an unsaved bonus round, and "Close" otherwise.
    /// </summary>
    private void UpdateBottomText()
    {
        _entered.Text = $"Results Entered {_scores.Count(x => x.Entered || (_isBonus && x.BonusReady))}";
        _bottom.Content = CorrectionsActive && _corrections.Any(x => x.CorrectionReady)
            ? "Save Adjustments"
            : CorrectionsActive || !_isBonus || _bonusSaved ? "Close" : "Save";
    }

    /// <summary>
    /// From 15, +2 gives 17; at 34, +2 stays 34. The grids are set directly as well as the window.
    /// </summary>
    private void ChangeFont(double amount)
    {
        SessionFontSize = Math.Clamp(SessionFontSize + amount, 14, 34);
        FontSize = SessionFontSize;
        _standardGrid.FontSize = _bonusGrid.FontSize = _correctionGrid.FontSize = SessionFontSize;
    }
}
