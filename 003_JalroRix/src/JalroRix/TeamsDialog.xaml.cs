/*
 * Edits the event's team list and a saved library of team names. Each change calls the injected
 * command delegate with area "teams", a command name and either a JSON payload or a plain string.
 * The HostState it returns is redrawn through ApplyState. The control is disabled while a command
 * runs. Adding and updating teams wait until the host reports the event and venue as set, and
 * names longer than 30 characters are refused. The font size is stored in a static field, so later
 * instances in the same process open at the last size chosen.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using System.Collections.ObjectModel;
using System.Text.Json;

namespace JalroRix;

internal sealed partial class TeamsDialog : UserControl
{
    private static double SessionTeamFontSize = 15;
    private const int MaximumTeamNameLength = 30;
    private readonly ObservableCollection<TeamRow> _teams = [];
    private readonly ObservableCollection<string> _teamNames = [];
    /// <summary>
    /// The arguments are area, command and payload; the result is the state to show next.
    /// </summary>
    private readonly Func<string, string, string, Task<HostState>> _command;
    /// <summary>
    /// An empty string means no row is selected and is sent as the id in that case.
    /// </summary>
    private string _selectedTeamId = string.Empty;
    private bool _eventVenueReady;

    internal TeamsDialog(HostState initial, Func<string, string, string, Task<HostState>> command)
    {
        InitializeComponent();
        _command = command;
        FontSize = SessionTeamFontSize;
        TeamsList.ItemsSource = _teams;
        ApplyState(initial);
    }

    private void ApplyState(HostState state)
    {
        // The error is shown even when TeamRows is null; then the rest of the state, including the
        // venue flag, keeps its earlier values.
        ShowError(state.ErrorMessage);
        if (state.TeamRows is null) return;
        _eventVenueReady = state.EventVenueReady;
        _teams.Clear();
        foreach (var team in state.TeamRows) _teams.Add(team);
        Replace(_teamNames, state.TeamNames ?? []);
        TeamNameBox.ItemsSource = _teamNames;
        // A next number of 0 or below falls back to 1.
        TeamNumberBox.Value = state.NextTeamNumber > 0 ? state.NextTeamNumber : 1;
        // For example, 3 teams with 4, 5 and 6 players shows "Teams: 3     Players: 15".
        var players = _teams.Sum(team => team.Players);
        SummaryText.Text = $"Teams: {_teams.Count}     Players: {players}";
        _selectedTeamId = string.Empty;
        // Clearing the selection raises SelectionChanged, which returns early, so the form fields
        // keep their values while the id becomes empty.
        TeamsList.SelectedItem = null;
        // The warning is shown only when there is no error, so it never replaces an error message.
        if (!_eventVenueReady && string.IsNullOrWhiteSpace(state.ErrorMessage))
        {
            StatusBar.Severity = InfoBarSeverity.Warning;
            StatusBar.Message = "Set the event and venue before adding or updating teams. Existing teams can still be reviewed or deleted.";
            StatusBar.IsOpen = true;
        }
    }

    private async Task RunAsync(string command, object? payload = null)
    {
        // Disabling the control blocks repeat clicks, and finally turns it back on even if the
        // command throws.
        IsEnabled = false;
        try
        {
            var json = payload is null ? null : JsonSerializer.Serialize(payload);
            ApplyState(await _command("teams", command, json));
        }
        finally { IsEnabled = true; }
    }

    private async Task RunValueAsync(string command, string value)
    {
        IsEnabled = false;
        try
        {
            ApplyState(await _command("teams", command, value));
        }
        finally { IsEnabled = true; }
    }

    /// <summary>
    /// An empty NumberBox gives NaN, which is sent as 0; other values are truncated, so 3.7 becomes
    /// 3. The property names become the JSON keys.
    /// </summary>
    private object TeamPayload() => new
    {
        id = _selectedTeamId,
        name = SelectedTeamName(),
        number = double.IsNaN(TeamNumberBox.Value) ? 0 : (int)TeamNumberBox.Value,
        players = double.IsNaN(PlayersBox.Value) ? 0 : (int)PlayersBox.Value,
        hidden = HideScoreCheckBox.IsChecked == true,
        addBonus = AddBonusCheckBox.IsChecked == true,
        leagueNumber = double.IsNaN(LeagueNumberBox.Value) ? 0 : (int)LeagueNumberBox.Value
    };

    private async void Add_Click(object sender, RoutedEventArgs e)
    {
        if (!RequireEventVenue() || !TryGetValidTeamName(out _)) return;
        await RunAsync("team_add", TeamPayload());
    }

    private async void Update_Click(object sender, RoutedEventArgs e)
    {
        if (!RequireEventVenue() || !TryGetValidTeamName(out _)) return;
        await RunAsync("team_update", TeamPayload());
    }

    /// <summary>
    /// Delete checks neither the venue flag nor the name, so existing teams can be removed before
    /// the event is set.
    /// </summary>
    private async void Delete_Click(object sender, RoutedEventArgs e) => await RunAsync("team_delete", TeamPayload());

    private async void RowHide_Tapped(object sender, TappedRoutedEventArgs e)
    {
        await ToggleRowFlagAsync(sender, toggleBonus: false);
    }

    private async void RowAddBonus_Tapped(object sender, TappedRoutedEventArgs e)
    {
        await ToggleRowFlagAsync(sender, toggleBonus: true);
    }

    /// <summary>
    /// The sender's Tag must hold the team id. The other fields are copied from the row, not the
    /// form, and one flag is flipped: with toggleBonus true, Hidden false and AddBonus true, it
    /// sends hidden false and addBonus false.
    /// </summary>
    private async Task ToggleRowFlagAsync(object sender, bool toggleBonus)
    {
        if (sender is not FrameworkElement { Tag: string id }) return;
        var team = _teams.FirstOrDefault(item => string.Equals(item.Id, id, StringComparison.Ordinal));
        if (team is null) return;
        var payload = new
        {
            id = team.Id,
            name = team.Name,
            number = team.Number,
            players = team.Players,
            hidden = toggleBonus ? team.Hidden : !team.Hidden,
            addBonus = toggleBonus ? !team.AddBonus : team.AddBonus,
            leagueNumber = team.LeagueNumber
        };
        await RunAsync("team_update", payload);
    }

    private async void LibraryAdd_Click(object sender, RoutedEventArgs e)
    {
        if (!TryGetValidTeamName(out var teamName)) return;
        await RunValueAsync("team_library_add", teamName);
        // ApplyState has already replaced the name list by now, so the new entry can be matched
        // and selected.
        SelectTeamName(teamName);
    }

    /// <summary>
    /// No validation is done here, so an empty name can be sent.
    /// </summary>
    private async void LibraryRemove_Click(object sender, RoutedEventArgs e)
        => await RunValueAsync("team_library_remove", SelectedTeamName());

    private void Clear_Click(object sender, RoutedEventArgs e)
    {
        _selectedTeamId = string.Empty;
        TeamsList.SelectedItem = null;
        TeamNameBox.SelectedIndex = -1;
        TeamNameBox.Text = string.Empty;
        PlayersBox.Value = 0;
        HideScoreCheckBox.IsChecked = false;
        AddBonusCheckBox.IsChecked = false;
        LeagueNumberBox.Value = 0;
        // Runs locally only; team numbers 2 and 7 give 8, and an empty list gives 1.
        var nextNumber = _teams.Count == 0 ? 1 : _teams.Max(team => team.Number) + 1;
        TeamNumberBox.Value = nextNumber;
    }

    private void TeamsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (TeamsList.SelectedItem is not TeamRow team) return;
        _selectedTeamId = team.Id;
        SelectTeamName(team.Name);
        TeamNumberBox.Value = team.Number;
        PlayersBox.Value = team.Players;
        HideScoreCheckBox.IsChecked = team.Hidden;
        AddBonusCheckBox.IsChecked = team.AddBonus;
        LeagueNumberBox.Value = team.LeagueNumber;
    }

    private void FontDown_Click(object sender, RoutedEventArgs e)
    {
        // Steps by 2 within 14 to 26; A+ from 15 goes 17, 19 ... 25 and then stops at 26.
        FontSize = Math.Max(14, FontSize - 2);
        // Saved so the next dialog opens at this size.
        SessionTeamFontSize = FontSize;
    }

    private void FontUp_Click(object sender, RoutedEventArgs e)
    {
        FontSize = Math.Min(26, FontSize + 2);
        SessionTeamFontSize = FontSize;
    }

    private string SelectedTeamName()
    {
        // Typed text takes priority over the selected item, and both are trimmed.
        var typed = TeamNameBox.Text.Trim();
        if (!string.IsNullOrWhiteSpace(typed)) return typed;
        return TeamNameBox.SelectedItem?.ToString()?.Trim() ?? string.Empty;
    }

    private bool TryGetValidTeamName(out string teamName)
    {
        teamName = SelectedTeamName();
        if (string.IsNullOrWhiteSpace(teamName))
        {
            ShowError("Type a team name before adding it to the saved list.");
            return false;
        }
        // The length is checked after trimming, so a name of 31 characters is rejected.
        if (teamName.Length > MaximumTeamNameLength)
        {
            ShowError($"Team names may be up to {MaximumTeamNameLength} characters.");
            return false;
        }
        return true;
    }

    private void SelectTeamName(string? value)
    {
        var selected = value?.Trim() ?? string.Empty;
        // An exact match wins over a case-insensitive one; with no match the selection is cleared
        // but the text is still set.
        var match = _teamNames.FirstOrDefault(name => string.Equals(name, selected, StringComparison.Ordinal))
            ?? _teamNames.FirstOrDefault(name => string.Equals(name, selected, StringComparison.OrdinalIgnoreCase));
        TeamNameBox.SelectedItem = match;
        TeamNameBox.Text = selected;
    }

    private static void Replace(ObservableCollection<string> target, IEnumerable<string> values)
    {
        target.Clear();
        foreach (var value in values) target.Add(value);
    }

    private void ShowError(string? message)
    {
        StatusBar.Severity = InfoBarSeverity.Error;
        StatusBar.Message = message ?? string.Empty;
        // A null or blank message closes the bar, so a state with no error clears an earlier one.
        StatusBar.IsOpen = !string.IsNullOrWhiteSpace(message);
    }

    private bool RequireEventVenue()
    {
        // Reads the flag cached from the last applied state; the host is not asked again.
        if (_eventVenueReady) return true;
        StatusBar.Severity = InfoBarSeverity.Warning;
        StatusBar.Message = "Set the event and venue before adding or updating teams.";
        StatusBar.IsOpen = true;
        return false;
    }
}
