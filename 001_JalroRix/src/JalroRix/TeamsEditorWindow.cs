/*
 * Runs a WPF editor for a game's team roster, with a form of name, number, players, hide, bonus
 * and league fields above a DataGrid of TeamRow items, and totals and a status line below. Each
 * change is sent through the injected request delegate as a "teams" command with a JSON or
 * plain-string payload. The HostState that comes back is fed into Apply, which rebuilds the grid,
 * the saved-name list and the form. Selecting a grid row loads it into the form, and ClearForm
 * resets the form for a new team. Two suppress flags and a revision counter stop code-driven
 * changes to the grid and the editable name ComboBox from re-triggering their own handlers or
 * applying stale caret fixes.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace JalroRix;

internal sealed class TeamsEditorWindow : Window
{
    /// <summary>
    /// Called with ("teams", command, payload) and awaited for the resulting HostState; the command
    /// is one of team_add, team_update, team_delete, team_library_add or team_library_remove.
    /// </summary>
    private readonly Func<string, string, string, Task<HostState>> _request;
    /// <summary>
    /// Source of the grid; Apply replaces its whole contents from each new state rather than
    /// patching rows one by one.
    /// </summary>
    private readonly ObservableCollection<TeamRow> _teams = new();
    /// <summary>
    /// Saved team names, deduplicated case-insensitively by Apply; the ComboBox never binds to this
    /// collection, it only receives the filtered arrays built by UpdateTeamNameSuggestions.
    /// </summary>
    private readonly ObservableCollection<string> _teamNames = new();
    private readonly DataGrid _grid = new();
    /// <summary>
    /// Editable so the typed text becomes the team name; built-in text search is off because prefix
    /// filtering is done by hand.
    /// </summary>
    private readonly ComboBox _name = new() { IsEditable = true, IsTextSearchEnabled = false };
    /// <summary>
    /// The numeric boxes accept any text; ParseNumber turns anything that is not an int into 0 when
    /// the value is read.
    /// </summary>
    private readonly TextBox _number = NumericBox("1", 105);
    private readonly TextBox _players = NumericBox("0", 105);
    private readonly TextBox _league = NumericBox("0", 90);
    private readonly CheckBox _hidden = new() { Content = "Hide", VerticalAlignment = VerticalAlignment.Center };
    private readonly CheckBox _bonus = new() { Content = "Add Bonus", VerticalAlignment = VerticalAlignment.Center };
    private readonly TextBlock _status = new() { Foreground = System.Windows.Media.Brushes.Firebrick, TextWrapping = TextWrapping.Wrap };
    private readonly TextBlock _totals = new();
    /// <summary>
    /// Last successfully applied state; an error response leaves it unchanged.
    /// </summary>
    private HostState _state;
    /// <summary>
    /// Id of the row loaded into the form, kept as a fallback edit target if the grid loses its
    /// selection; empty means the form describes a new team.
    /// </summary>
    private string _selectedId = string.Empty;
    /// <summary>
    /// Set while code changes the grid selection, so SelectRow ignores those changes.
    /// </summary>
    private bool _suppressSelectionChanged;
    /// <summary>
    /// Set while code writes to the ComboBox, so its TextChanged and SelectionChanged handlers do
    /// not re-enter.
    /// </summary>
    private bool _suppressNamePrediction;
    /// <summary>
    /// Incremented by every suggestion update and every pick; deferred caret fixes compare against
    /// it and give up if a newer change has happened.
    /// </summary>
    private int _nameSuggestionRevision;
    /// <summary>
    /// Lays out five rows: the header with font buttons, the form, the grid taking the remaining
    /// height, the footer with totals and status, and Close. ConfigureGrid runs before the grid is
    /// placed, and Apply runs last so every control exists when the first state fills them.
    /// </summary>
    internal TeamsEditorWindow(HostState state, Func<string, string, string, Task<HostState>> request)
    {
        _state = state;
        _request = request;
        Title = "Teams Entry";
        Width = 1220; Height = 760; MinWidth = 1100; MinHeight = 580;
        // FontSize comes from the static session size, so a newly opened window starts at the last
        // size chosen.
        WindowStartupLocation = WindowStartupLocation.CenterOwner; Background = System.Windows.Media.Brushes.White; FontSize = SessionFontSize;
        ConfigureGrid();
        var root = new Grid { Margin = new Thickness(14) };
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition());
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        var header = new Grid { Margin = new Thickness(0,0,0,10) };
        header.ColumnDefinitions.Add(new ColumnDefinition());
        header.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        header.Children.Add(new TextBlock { Text = "Add, update, or remove teams for this game.", FontSize = 17, Foreground = System.Windows.Media.Brushes.DimGray, VerticalAlignment = VerticalAlignment.Center });
        var font = new StackPanel { Orientation = Orientation.Horizontal };
        var smaller = DialogButton("Font−"); smaller.Click += (_,_) => ChangeFont(-2);
        var larger = DialogButton("Font+"); larger.Click += (_,_) => ChangeFont(2);
        font.Children.Add(smaller); font.Children.Add(larger); Grid.SetColumn(font, 1); header.Children.Add(font); root.Children.Add(header);
        var form = BuildForm(); Grid.SetRow(form, 1); root.Children.Add(form);
        Grid.SetRow(_grid, 2); root.Children.Add(_grid);
        var footer = new Grid { Margin = new Thickness(0,8,0,4) };
        footer.ColumnDefinitions.Add(new ColumnDefinition()); footer.ColumnDefinitions.Add(new ColumnDefinition());
        footer.Children.Add(_totals); Grid.SetColumn(_status, 1); footer.Children.Add(_status);
        Grid.SetRow(footer, 3); root.Children.Add(footer);
        // IsCancel lets the Escape key close the window as well.
        var close = DialogButton("Close", true); close.IsCancel = true; close.Margin = new Thickness(0,4,0,0); Grid.SetRow(close, 4); root.Children.Add(close);
        Content = root; Apply(state);
    }
    private static TextBox NumericBox(string text, double width = 105)
    { return new TextBox { Text = text, Width = width, Padding = new Thickness(8,5,8,5), VerticalContentAlignment = VerticalAlignment.Center }; }
    /// <summary>
    /// Styles are looked up by resource key, and FindResource throws if a key cannot be found.
    /// </summary>
    private Button DialogButton(string text, bool primary = false)
    { return new Button { Content = text, Style = (Style)FindResource(primary ? "PrimaryDialogButton" : "RoundedButton") }; }
    /// <summary>
    /// A star column for the name is followed by five fixed-width field columns, with a row of
    /// action buttons below. Add, Update and Delete all go through SaveTeamAsync with their own
    /// command; Clear only resets the form locally.
    /// </summary>
    private Grid BuildForm()
    {
        var panel = new Grid { Margin = new Thickness(0,0,0,10) };
        panel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        panel.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        var fields = new Grid();
        fields.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        fields.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(118) });
        fields.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(104) });
        fields.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(110) });
        fields.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(128) });
        fields.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(118) });
        AddField(fields, 0, "Team Name", BuildNameSelector()); AddField(fields, 1, "Team Number", _number); AddField(fields, 2, "Players", _players);
        AddField(fields, 3, "Hide Score", _hidden); AddField(fields, 4, "Add Bonus", _bonus); AddField(fields, 5, "League Number", _league);
        panel.Children.Add(fields);
        var buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0,8,0,0) };
        var add = DialogButton("Add", true); add.Click += async (_,_) => await SaveTeamAsync("team_add");
        var update = DialogButton("Update"); update.Click += async (_,_) => await SaveTeamAsync("team_update");
        var clear = DialogButton("Clear"); clear.Click += (_,_) => ClearForm();
        var delete = new Button { Content = "Delete", Style = (Style)FindResource("DangerDialogButton") }; delete.Click += async (_,_) => await SaveTeamAsync("team_delete");
        buttons.Children.Add(add); buttons.Children.Add(update); buttons.Children.Add(clear); buttons.Children.Add(delete); Grid.SetRow(buttons, 1); panel.Children.Add(buttons);
        return panel;
    }
    /// <summary>
    /// Places the editable ComboBox beside + and − buttons, which edit the saved name list rather
    /// than the roster.
    /// </summary>
    private Grid BuildNameSelector()
    {
        var grid = new Grid();
        grid.ColumnDefinitions.Add(new ColumnDefinition());
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        _name.ItemsSource = Array.Empty<string>();
        // Not synchronized, so assigning a new ItemsSource does not auto-select its first item and
        // overwrite the typed text.
        _name.IsSynchronizedWithCurrentItem = false;
        _name.Padding = new Thickness(8,5,8,5);
        _name.StaysOpenOnEdit = true;
        // TextChanged is raised by the ComboBox's inner editable TextBox and bubbles up, so it is
        // caught with AddHandler; the handler gets that TextBox from e.OriginalSource.
        _name.AddHandler(TextBox.TextChangedEvent, new TextChangedEventHandler(TeamNameTextChanged));
        _name.SelectionChanged += TeamNameSelectionChanged;
        var add = DialogButton("+"); add.Width = 52; add.MinWidth = 52; add.Height = 42; add.MinHeight = 42; add.FontSize = 22;
        add.Padding = new Thickness(0); add.HorizontalContentAlignment = HorizontalAlignment.Center; add.VerticalContentAlignment = VerticalAlignment.Center;
        add.ToolTip = "Add a team name to the saved list"; add.Click += async (_,_) => await LibraryAddAsync();
        var remove = DialogButton("−"); remove.Width = 52; remove.MinWidth = 52; remove.Height = 42; remove.MinHeight = 42; remove.FontSize = 22;
        remove.Padding = new Thickness(0); remove.HorizontalContentAlignment = HorizontalAlignment.Center; remove.VerticalContentAlignment = VerticalAlignment.Center;
        remove.ToolTip = "Remove this team name from the saved list"; remove.Click += async (_,_) => await LibraryRemoveAsync();
        Grid.SetColumn(add, 1); Grid.SetColumn(remove, 2);
        grid.Children.Add(_name); grid.Children.Add(add); grid.Children.Add(remove);
        return grid;
    }
    /// <summary>
    /// The outermost fields drop their outside margin, column 0 on the left and column 5 on the
    /// right, so the row lines up with the edges of the grid.
    /// </summary>
    private static void AddField(Grid grid, int column, string label, UIElement control)
    { var panel = new StackPanel { Margin = new Thickness(column == 0 ? 0 : 5, 0, column == 5 ? 0 : 5, 0) }; panel.Children.Add(new TextBlock { Text = label, FontWeight = FontWeights.SemiBold, Margin = new Thickness(0,0,0,5) }); panel.Children.Add(control); Grid.SetColumn(panel, column); grid.Children.Add(panel); }
    private void ConfigureGrid()
    { _grid.ItemsSource = _teams; _grid.Margin = new Thickness(0); _grid.AutoGenerateColumns = false;
      // Fires for user clicks and for code changes alike; SelectRow filters out the code changes
      // through _suppressSelectionChanged.
      _grid.SelectionChanged += (_,__) => SelectRow();
      _grid.Columns.Add(new DataGridTextColumn { Header = "Team Name", Binding = new Binding("Name"), Width = new DataGridLength(1, DataGridLengthUnitType.Star) });
      _grid.Columns.Add(new DataGridTextColumn { Header = "Number", Binding = new Binding("Number"), Width = 100 });
      _grid.Columns.Add(new DataGridTextColumn { Header = "Players", Binding = new Binding("Players"), Width = 100 });
      _grid.Columns.Add(CreateTeamToggleColumn("Hide", "Hidden", false, 90));
      _grid.Columns.Add(CreateTeamToggleColumn("Add Bonus", "AddBonus", true, 120));
      _grid.Columns.Add(new DataGridTextColumn { Header = "League #", Binding = new Binding("LeagueNumber"), Width = 115 }); }
    /// <summary>
    /// The TwoWay binding writes a click straight into the row's Hidden or AddBonus property. The
    /// bonus flag tells StageRowToggle which form checkbox to sync.
    /// </summary>
    private DataGridTemplateColumn CreateTeamToggleColumn(string header, string property, bool bonus, double width)
    {
        // A checkbox column edits immediately on one click instead of first
        // selecting the row and then clicking a separate checkbox.
        var checkbox = new FrameworkElementFactory(typeof(CheckBox));
        checkbox.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
        checkbox.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
        checkbox.SetBinding(ToggleButton.IsCheckedProperty, new Binding(property) { Mode = BindingMode.TwoWay });
        // Click is raised after the CheckBox has toggled, so the handler sees the new checked
        // value.
        checkbox.AddHandler(Button.ClickEvent, new RoutedEventHandler((sender, _) => StageRowToggle(sender, bonus)));
        return new DataGridTemplateColumn
        {
            Header = header,
            CellTemplate = new DataTemplate { VisualTree = checkbox },
            Width = width
        };
    }
    /// <summary>
    /// An error response only shows its message and keeps the current state, rows and form.
    /// Otherwise the rows are replaced and the previous selection is restored by Id, or left empty
    /// if that Id is gone. Names, the readiness warning and the totals are then refreshed, and the
    /// form is reloaded from the restored row or cleared.
    /// </summary>
    private void Apply(HostState state)
    {
        if (!string.IsNullOrWhiteSpace(state.ErrorMessage)) { _status.Foreground = System.Windows.Media.Brushes.Firebrick; _status.Text = state.ErrorMessage; return; }
        _state = state; var previous = _selectedId;
        // Suppressed because clearing the rows and reselecting raise SelectionChanged; the form is
        // reloaded once at the end instead.
        _suppressSelectionChanged = true;
        try { _teams.Clear(); foreach (var row in state.TeamRows ?? Array.Empty<TeamRow>()) _teams.Add(row); _grid.SelectedItem = string.IsNullOrWhiteSpace(previous) ? null : _teams.FirstOrDefault(x => x.Id == previous); }
        finally { _suppressSelectionChanged = false; }
        _teamNames.Clear();
        // Blank names are dropped, and names differing only in case keep the first spelling, so
        // "Eagles", "eagles", " " becomes just "Eagles".
        foreach (var name in (state.TeamNames ?? Array.Empty<string>()).Where(x => !string.IsNullOrWhiteSpace(x)).Distinct(StringComparer.OrdinalIgnoreCase)) _teamNames.Add(name);
        _status.Foreground = System.Windows.Media.Brushes.Firebrick;
        _status.Text = state.EventVenueReady ? string.Empty : "Set the host, event, and venue before adding teams.";
        // For example, rows with 3, 4 and 0 players give "Teams: 3     Players: 7".
        _totals.Text = $"Teams: {_teams.Count}     Players: {_teams.Sum(x=>x.Players)}";
        if (_grid.SelectedItem is TeamRow selected) LoadSelectedTeam(selected); else ClearForm();
    }
    /// <summary>
    /// Only user-driven selection loads the form.
    /// </summary>
    private void SelectRow()
    { if (_suppressSelectionChanged || _grid.SelectedItem is not TeamRow team) return; LoadSelectedTeam(team); }
    private void TeamNameTextChanged(object sender, TextChangedEventArgs e)
    {
        // Only the editor TextBox's own changes are handled, and changes made while the flag is
        // set come from code.
        if (_suppressNamePrediction || e.OriginalSource is not TextBox text) return;
        UpdateTeamNameSuggestions(text.Text, true, text.CaretIndex);
    }
    /// <summary>
    /// Picking a suggestion copies it into the text and closes the list. A deferred step at Input
    /// priority then puts the caret at the end with nothing selected, after the ComboBox has
    /// updated its editor.
    /// </summary>
    private void TeamNameSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (_suppressNamePrediction || _name.SelectedItem is not string selected) return;
        // Taking a new revision cancels any deferred caret fix still pending from an earlier
        // keystroke.
        var revision = ++_nameSuggestionRevision;
        _suppressNamePrediction = true;
        try
        {
            _name.Text = selected;
            _name.IsDropDownOpen = false;
        }
        finally { _suppressNamePrediction = false; }
        _name.Dispatcher.BeginInvoke(new Action(() =>
        {
            // Skips if another suggestion update has run since, or if the text no longer equals
            // the pick.
            if (revision != _nameSuggestionRevision || !string.Equals(_name.Text, selected, StringComparison.Ordinal)) return;
            // PART_EditableTextBox is the template part name of an editable ComboBox's text
            // editor; without it there is nothing to adjust.
            if (_name.Template.FindName("PART_EditableTextBox", _name) is not TextBox editable) return;
            _suppressNamePrediction = true;
            try
            {
                if (!string.Equals(editable.Text, selected, StringComparison.Ordinal)) editable.Text = selected;
                editable.CaretIndex = editable.Text.Length;
                editable.SelectionLength = 0;
            }
            finally { _suppressNamePrediction = false; }
        }), System.Windows.Threading.DispatcherPriority.Input);
    }
    /// <summary>
    /// Filters the saved names by case-insensitive prefix, sorts them case-insensitively and makes
    /// that array the ComboBox items. With names "Bears", "east side" and "Eagles", the text "ea"
    /// gives ["Eagles", "east side"], and empty text keeps all names. The matches are returned for
    /// the testing hook.
    /// </summary>
    private string[] UpdateTeamNameSuggestions(string text, bool openDropdown, int caretIndex)
    {
        // Apply suggestions on the UI thread. Block reentrant TextChanged and
        // SelectionChanged work while the ComboBox and editor synchronize.
        var revision = ++_nameSuggestionRevision;
        var matches = _teamNames
            .Where(name => text.Length == 0 || name.StartsWith(text, StringComparison.OrdinalIgnoreCase))
            .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
            .ToArray();
        _suppressNamePrediction = true;
        try
        {
            _name.ItemsSource = matches;
            // Clearing the selection stops the new list from pushing an item into the text, and
            // setting Text afterwards keeps what was typed.
            _name.SelectedIndex = -1;
            _name.Text = text;
            // The list opens only while typing, with non-empty text and at least one match.
            _name.IsDropDownOpen = openDropdown && text.Length > 0 && matches.Length > 0;
            // Replacing ItemsSource and Text can move the editor's caret, so a deferred step puts
            // it back where the user was typing.
            _name.Dispatcher.BeginInvoke(new Action(() =>
            {
                if (revision != _nameSuggestionRevision || !string.Equals(_name.Text, text, StringComparison.Ordinal)) return;
                if (_name.Template.FindName("PART_EditableTextBox", _name) is not TextBox editable) return;
                _suppressNamePrediction = true;
                try
                {
                    if (!string.Equals(editable.Text, text, StringComparison.Ordinal)) editable.Text = text;
                    // Clamped because the caret index came from the earlier text: caret 5 with
                    // text of length 3 lands at 3.
                    editable.CaretIndex = Math.Clamp(caretIndex, 0, editable.Text.Length);
                    editable.SelectionLength = 0;
                }
                finally { _suppressNamePrediction = false; }
            }), System.Windows.Threading.DispatcherPriority.Input);
        }
        finally { _suppressNamePrediction = false; }
        return matches;
    }
    /// <summary>
    /// Also records the Id so that ResolveSelectedTeamId can fall back to it; the name goes through
    /// the suggestion path without opening the list.
    /// </summary>
    private void LoadSelectedTeam(TeamRow team)
    {
        _selectedId = team.Id;
        UpdateTeamNameSuggestions(team.Name, false, team.Name.Length);
        _number.Text = team.Number.ToString(); _players.Text = team.Players.ToString();
        _hidden.IsChecked = team.Hidden; _bonus.IsChecked = team.AddBonus; _league.Text = team.LeagueNumber.ToString();
    }
    /// <summary>
    /// Clears the grid selection without reloading, resets the name and its list, and proposes the
    /// state's next team number with a floor of 1, so NextTeamNumber 0 gives "1" and 7 gives "7".
    /// </summary>
    private void ClearForm()
    { _selectedId = string.Empty; _suppressSelectionChanged = true; try { _grid.SelectedItem = null; } finally { _suppressSelectionChanged = false; } UpdateTeamNameSuggestions(string.Empty, false, 0); _number.Text = Math.Max(1, _state.NextTeamNumber).ToString(); _players.Text = "0"; _hidden.IsChecked = false; _bonus.IsChecked = false; _league.Text = "0"; }
    /// <summary>
    /// Prefers the grid's selected row, then the stored _selectedId; either counts only if a row
    /// with that Id still exists in _teams by ordinal comparison. Empty means there is no valid
    /// target.
    /// </summary>
    private string ResolveSelectedTeamId()
    {
        // The highlighted DataGridRow is the edit target.
        if (_grid.SelectedItem is TeamRow selected && !string.IsNullOrWhiteSpace(selected.Id) && _teams.Any(team => string.Equals(team.Id, selected.Id, StringComparison.Ordinal))) return selected.Id;
        if (!string.IsNullOrWhiteSpace(_selectedId) && _teams.Any(team => string.Equals(team.Id, _selectedId, StringComparison.Ordinal))) return _selectedId;
        return string.Empty;
    }
    /// <summary>
    /// An anonymous object serialized to JSON with these lower-case property names. Numeric fields
    /// go through ParseNumber, so bad text sends 0, and a checkbox counts as true only when
    /// checked, not when null.
    /// </summary>
    private object TeamPayload(string selectedId = null)
    { return new { id = selectedId ?? ResolveSelectedTeamId(), name = _name.Text.Trim(), number = ParseNumber(_number.Text), players = ParseNumber(_players.Text), hidden = _hidden.IsChecked == true, bonus = _bonus.IsChecked == true, leagueNumber = ParseNumber(_league.Text) }; }
    private async Task SaveTeamAsync(string command)
    {
        // Readiness gates only add and update; delete can run before the event and venue are set.
        if (!_state.EventVenueReady && command is "team_add" or "team_update") { _status.Text = "Set the host, event, and venue before adding teams."; return; }
        var name = _name.Text.Trim();
        // A DELETE needs only the selected row ID. Text retained from a previous
        // selection must not block removal that the backend can perform.
        if (command != "team_delete" && (name.Length == 0 || name.Length > 30)) { _status.Text = "Team names must contain 1 to 30 characters."; return; }
        var selectedId = ResolveSelectedTeamId();
        if (command is "team_update" or "team_delete" && string.IsNullOrWhiteSpace(selectedId)) { _status.Foreground = System.Windows.Media.Brushes.Firebrick; _status.Text = "Select a team in the roster before updating or deleting."; return; }
        // The Id resolved above is passed on, so the payload targets the same row that passed the
        // check.
        await RunAsync(command, System.Text.Json.JsonSerializer.Serialize(TeamPayload(selectedId)));
    }
    /// <summary>
    /// Selecting and loading the clicked row ties the form to the row whose box was clicked, so
    /// Update targets that row.
    /// </summary>
    private void StageRowToggle(object sender, bool bonus)
    {
        // The row checkbox is a staged edit. It changes only the DataGrid item
        // and loaded controls until the operator presses Update.
        if (sender is not FrameworkElement { DataContext: TeamRow row }) return;
        _suppressSelectionChanged = true;
        try { _grid.SelectedItem = row; }
        finally { _suppressSelectionChanged = false; }
        LoadSelectedTeam(row);
        if (bonus) _bonus.IsChecked = row.AddBonus; else _hidden.IsChecked = row.Hidden;
        _status.Foreground = System.Windows.Media.Brushes.DimGray;
        _status.Text = "Click Update to save changes to the selected team.";
    }
    private async Task LibraryAddAsync()
    {
        // Owner is set so the prompt opens as a dialog over this window.
        var dialog = new ValuePromptWindow("Add Team Name", "Team Name") { Owner = this };
        if (dialog.ShowDialog() != true) return;
        var value = dialog.Value;
        // The prompt's value is checked for 1 to 30 characters before sending, without the
        // trimming applied to the form name.
        if (value.Length is < 1 or > 30) { _status.Text = "Team names must contain 1 to 30 characters."; return; }
        await RunAsync("team_library_add", value);
        // After the command, the new name is shown in the box with the caret at its end.
        UpdateTeamNameSuggestions(value, false, value.Length);
    }
    private async Task LibraryRemoveAsync()
    { var name = _name.Text.Trim(); if (name.Length == 0) return; await RunAsync("team_library_remove", name); }
    /// <summary>
    /// Disables the whole window during the request so a second command cannot start, and finally
    /// re-enables it even on failure. A state error is shown by Apply and skips the form reset, and
    /// a thrown exception shows its message. Successful roster commands clear the form, and an
    /// update then shows a green confirmation.
    /// </summary>
    private async Task RunAsync(string command, string payload)
    { IsEnabled = false; try { var state = await _request("teams", command, payload); Apply(state); if (!string.IsNullOrWhiteSpace(state.ErrorMessage)) return; if (command is "team_add" or "team_delete" or "team_update") ClearForm(); if (command == "team_update") { _status.Foreground = System.Windows.Media.Brushes.ForestGreen; _status.Text = "Team updated."; } } catch (Exception error) { _status.Text = error.Message; } finally { IsEnabled = true; } }
    /// <summary>
    /// Single throws unless exactly one row has the Id. The selection here is not suppressed, so
    /// SelectRow loads the form just as a click would.
    /// </summary>
    internal void SelectTeamForTesting(string teamId)
    {
        var team = _teams.Single(x => string.Equals(x.Id, teamId, StringComparison.Ordinal));
        _grid.SelectedItem = team;
    }
    internal void SetAddBonusForTesting(bool value) { _bonus.IsChecked = value; }
    internal string SelectedTeamIdForTesting => ResolveSelectedTeamId();
    internal int EditedTeamNumberForTesting => ParseNumber(_number.Text);
    internal Task UpdateSelectedTeamForTestingAsync() => SaveTeamAsync("team_update");
    internal string[] TeamNameSuggestionsForTesting(string text) => UpdateTeamNameSuggestions(text, false, text.Length);
    /// <summary>
    /// Static, so every window of this type shares one size and a new window starts at the last
    /// size chosen.
    /// </summary>
    private static double SessionFontSize = 16;
    private void ChangeFont(double delta)
    {
        // Steps by 2 within 14 to 26, so 16 + 2 gives 18 and 26 + 2 stays 26.
        SessionFontSize = Math.Clamp(SessionFontSize + delta, 14, 26);
        FontSize = SessionFontSize;
        _grid.FontSize = SessionFontSize;
    }
    /// <summary>
    /// Trims and parses; empty, non-numeric or out-of-range text becomes 0, so " 12 " gives 12 and
    /// "12a" gives 0.
    /// </summary>
    private static int ParseNumber(string text) { return int.TryParse(text.Trim(), out var value) ? value : 0; }
}
