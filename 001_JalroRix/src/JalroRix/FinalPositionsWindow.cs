/*
 * Shows a dialog that lists the final finishing order and lets the host reorder only teams whose
 * scores are tied, using the arrow buttons or Alt+Up/Down. Each move swaps two rows and then hands
 * the Place values back out in ascending order, so the place column always reads top to bottom.
 * Confirming serializes the signature and the team ids in on-screen order to JSON and passes it to
 * the save callback. The dialog closes with a true result only when the returned state reports the
 * positions as confirmed with no error. While a save is running, the _saving flag blocks moving,
 * cancelling and closing.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using JalroRix.Engine;

namespace JalroRix;

internal sealed class FinalPositionsWindow : Window
{
    /// <summary>
    /// Working copy of the teams in display order; Move rearranges it and ConfirmAsync sends it in
    /// this order.
    /// </summary>
    private readonly ObservableCollection<FinalPositionTeam> _teams;
    /// <summary>
    /// Copied from the incoming state and sent back unchanged with every save request.
    /// </summary>
    private readonly string _signature;
    private readonly Func<string, Task<HostState>> _save;
    private readonly TextBlock _error;
    /// <summary>
    /// True while a save is in flight; CanMove, the Cancel handler and the Closing handler all
    /// check it.
    /// </summary>
    private bool _saving;

    internal DataGrid PositionsGrid { get; }

    internal Button MoveUpButton { get; }

    internal Button MoveDownButton { get; }

    internal Button ConfirmButton { get; }

    internal FinalPositionsWindow(FinalPositionsState state, Func<string, Task<HostState>> save)
    {
        PositionsGrid = new DataGrid
        {
            AutoGenerateColumns = false,
            IsReadOnly = true,
            CanUserAddRows = false,
            CanUserDeleteRows = false,
            CanUserSortColumns = false,
            CanUserReorderColumns = false,
            SelectionMode = DataGridSelectionMode.Single,
            HeadersVisibility = DataGridHeadersVisibility.Column,
            RowHeaderWidth = 0,
            FontSize = 19,
            RowBackground = Brushes.White,
            AlternatingRowBackground = new SolidColorBrush(Color.FromRgb(211, 230, 246)),
            Foreground = Brushes.Black,
            Background = Brushes.White,
            MinRowHeight = 40
        };
        _error = new TextBlock { Foreground = Brushes.Firebrick, TextWrapping = TextWrapping.Wrap, FontSize = 16 };
        Title = "Confirm Final Positions";
        // The window is capped at 940 by 660 but shrinks to fit the work area, less a small
        // margin.
        Width = Math.Min(940, SystemParameters.WorkArea.Width - 32);
        Height = Math.Min(660, SystemParameters.WorkArea.Height - 40);
        MinWidth = 560; MinHeight = 380; Background = Brushes.White;
        Foreground = Brushes.Black; WindowStartupLocation = WindowStartupLocation.CenterOwner;
        ShowInTaskbar = false;
        _teams = new ObservableCollection<FinalPositionTeam>(state.Teams);
        _signature = state.Signature;
        _save = save;
        var grid = new Grid { Margin = new Thickness(16), Background = Brushes.White };
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        grid.RowDefinitions.Add(new RowDefinition());
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        grid.ColumnDefinitions.Add(new ColumnDefinition());
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
        var heading = new TextBlock
        {
            Text = "Final Finishing Order", FontSize = 26, FontWeight = FontWeights.Bold,
            Foreground = Brushes.Black, Margin = new Thickness(0, 0, 0, 14)
        };
        Grid.SetColumnSpan(heading, 2); grid.Children.Add(heading);
        PositionsGrid.Columns.Add(Column("Place", "Place", new DataGridLength(80)));
        PositionsGrid.Columns.Add(Column("Team #", "TeamNumber", new DataGridLength(90)));
        PositionsGrid.Columns.Add(Column("Team", "TeamName", new DataGridLength(1, DataGridLengthUnitType.Star)));
        PositionsGrid.Columns.Add(Column("Points", "Score", new DataGridLength(110)));
        PositionsGrid.ItemsSource = _teams;
        PositionsGrid.SelectionChanged += (_, _) => UpdateButtons();
        PositionsGrid.PreviewKeyDown += (_, e) =>
        {
            // The check is for Alt alone, so Alt combined with Shift or Ctrl does not move rows.
            if (Keyboard.Modifiers is not ModifierKeys.Alt) return;
            // With Alt held the arrow comes as a system key.
            var key = e.Key == Key.System ? e.SystemKey : e.Key;
            if (key is Key.Up or Key.Down)
            {
                Move(key == Key.Up ? -1 : 1);
                e.Handled = true;
            }
        };
        Grid.SetRow(PositionsGrid, 1); grid.Children.Add(PositionsGrid);
        var buttons = new StackPanel { VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(12, 0, 0, 0) };
        MoveUpButton = Button("↑", "Move tied team up", () => Move(-1));
        MoveDownButton = Button("↓", "Move tied team down", () => Move(1));
        buttons.Children.Add(MoveUpButton); buttons.Children.Add(MoveDownButton);
        Grid.SetRow(buttons, 1); Grid.SetColumn(buttons, 1); grid.Children.Add(buttons);
        Grid.SetRow(_error, 2); Grid.SetColumnSpan(_error, 2); grid.Children.Add(_error);
        var actions = new StackPanel
        {
            Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right,
            Margin = new Thickness(0, 14, 0, 0)
        };
        // Escape also routes here through IsCancel, and it is ignored while a save is running.
        var cancel = Button("Cancel", "Return without showing final scores", () => { if (!_saving) DialogResult = false; });
        cancel.IsCancel = true;
        // The click action is empty because the real work is the async handler attached below, so
        // its exceptions reach ConfirmAsync's catch.
        ConfirmButton = Button("Save & Show Final Scores", "Save finishing order and begin the reveal", () => { });
        ConfirmButton.MinWidth = 260;
        ConfirmButton.Click += async (_, _) => await ConfirmAsync();
        // Keeping this false stops Enter from starting a save by accident.
        ConfirmButton.IsDefault = false;
        actions.Children.Add(cancel); actions.Children.Add(ConfirmButton);
        Grid.SetRow(actions, 3); Grid.SetColumnSpan(actions, 2); grid.Children.Add(actions);
        // Closing is refused during a save, so the window cannot disappear while a save is still
        // pending.
        Content = grid; Closing += (_, e) => { if (_saving) e.Cancel = true; };
        // Preselects the first team that can be reordered; FindIndex returns -1 if none can, which
        // leaves nothing selected and both move buttons disabled.
        PositionsGrid.SelectedIndex = state.Teams.ToList().FindIndex(team => team.CanOrder);
        UpdateButtons();
    }

    /// <summary>
    /// Builds a read-only text column bound to the named FinalPositionTeam property, with black,
    /// wrapping, vertically centred text.
    /// </summary>
    private static DataGridTextColumn Column(string title, string path, DataGridLength width) =>
        new()
        {
            Header = title,
            Binding = new System.Windows.Data.Binding(path),
            Width = width,
            ElementStyle = new Style(typeof(TextBlock))
            {
                Setters =
                {
                    new Setter(TextBlock.ForegroundProperty, Brushes.Black),
                    new Setter(MarginProperty, new Thickness(8, 6, 8, 6)),
                    new Setter(VerticalAlignmentProperty, VerticalAlignment.Center),
                    new Setter(TextBlock.TextWrappingProperty, TextWrapping.Wrap)
                }
            }
        };

    /// <summary>
    /// Creates a button styled by the PrimaryDialogButton resource, which WPF's FindResource throws
    /// on if missing, and uses a larger font for single-character arrow labels.
    /// </summary>
    private Button Button(string content, string tooltip, Action click)
    {
        var button = new Button
        {
            Content = content, ToolTip = tooltip, MinHeight = 42,
            MinWidth = 58, Margin = new Thickness(4), FontSize = content.Length == 1 ? 25 : 16,
            Style = (Style)FindResource("PrimaryDialogButton")
        };
        button.Click += (_, _) => click();
        return button;
    }

    /// <summary>
    /// A move is allowed only when no save is running, a row is selected, the target row exists,
    /// the selected team is orderable and the neighbour has exactly the same score.
    /// </summary>
    private bool CanMove(int offset)
    {
        var index = PositionsGrid.SelectedIndex;
        var target = index + offset;
        return !_saving && index >= 0 && target >= 0 && target < _teams.Count &&
            _teams[index].CanOrder && _teams[target].Score == _teams[index].Score;
    }

    internal void Move(int offset)
    {
        // Offsets other than one step either way are rejected, so Move can only swap adjacent
        // rows.
        if (offset is not (-1 or 1) || !CanMove(offset)) return;
        var index = PositionsGrid.SelectedIndex;
        _teams.Move(index, index + offset);
        // The Place values are collected in sorted order before rows are rewritten. For example,
        // if A at place 3 and B at place 4 are tied and B moves up, the order becomes B, A and the
        // sorted places 3, 4 make B third and A fourth.
        var places = _teams.Select(team => team.Place).Order().ToArray();
        // Each row is replaced by a copy with its new Place, which makes the collection send
        // replace notifications so the grid redraws.
        for (var i = 0; i < _teams.Count; i++) _teams[i] = _teams[i] with { Place = places[i] };
        // The selection is set again after the rows are replaced so it follows the moved team.
        PositionsGrid.SelectedIndex = index + offset;
        PositionsGrid.ScrollIntoView(PositionsGrid.SelectedItem);
        UpdateButtons();
    }

    private void UpdateButtons()
    {
        MoveUpButton.IsEnabled = CanMove(-1);
        MoveDownButton.IsEnabled = CanMove(1);
    }

    internal async Task ConfirmAsync()
    {
        // A second click while a save is running does nothing.
        if (_saving) return;
        _saving = true; ConfirmButton.IsEnabled = false; PositionsGrid.IsEnabled = false;
        UpdateButtons();
        try
        {
            var request = new FinalPositionsRequest
            {
                Signature = _signature,
                TeamIds = _teams.Select(team => team.TeamId).ToArray()
            };
            var response = await _save(JsonSerializer.Serialize(request));
            // A null response, missing FinalPositions, an unconfirmed result or any non-blank
            // error message all count as failure.
            if (response?.FinalPositions?.Confirmed is not true ||
                !string.IsNullOrWhiteSpace(response.ErrorMessage))
            {
                // Uses the server's message when there is one, otherwise a generic retry prompt.
                _error.Text = response?.ErrorMessage ?? "Final positions were not saved. Try again.";
                return;
            }
            // _saving is cleared before DialogResult is set because the Closing handler would
            // otherwise cancel the close.
            _saving = false; DialogResult = true;
        }
        catch (Exception error) { _error.Text = error.Message; }
        finally
        {
            // Runs after both success and failure, re-enabling the controls so a failed save can
            // be retried.
            _saving = false; ConfirmButton.IsEnabled = true; PositionsGrid.IsEnabled = true;
            UpdateButtons();
        }
    }
}
