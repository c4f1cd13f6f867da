/*
 * Builds a modal WPF dialog for editing saved host, venue and region names, plus one event value
 * that cannot be changed. The constructor lays out the rows and then calls Apply, which fills the
 * three name collections and the combo texts from a HostState. The +/- buttons change a collection
 * locally through a prompt dialog or by matching the combo text. On Save, any typed text is folded
 * into the lists, everything is sent as JSON through the injected request delegate, and the
 * returned state is applied again. The window closes only if that returned state has no error
 * message.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.ObjectModel;
using System.Text.Json;

namespace JalroRix;

internal sealed class EventVenueEditorWindow : Window
{
    /// <summary>
    /// Takes three strings and returns a fresh HostState; SaveAsync calls it with "event",
    /// "event_save" and the JSON payload.
    /// </summary>
    private readonly Func<string, string, string, Task<HostState>> _request;
    /// <summary>
    /// These collections are the combos' ItemsSource, so Replace and Include update the drop-down
    /// lists in place.
    /// </summary>
    private readonly ObservableCollection<string> _hosts = new();
    private readonly ObservableCollection<string> _venues = new();
    private readonly ObservableCollection<string> _regions = new();
    private readonly ComboBox _host = CreateCombo();
    private readonly ComboBox _venue = CreateCombo();
    private readonly ComboBox _region = CreateCombo();
    /// <summary>
    /// Shows the ErrorMessage of the last applied state; Apply sets it to empty when there is no
    /// error.
    /// </summary>
    private readonly TextBlock _status = new()
    {
        TextWrapping = TextWrapping.Wrap,
        Foreground = Brushes.Firebrick,
        FontSize = 14.0,
    };

    internal EventVenueEditorWindow(HostState state, Func<string, string, string, Task<HostState>> request)
    {
        _request = request;
        Title = "Host / Event / Venue / Region";
        Width = 760;
        Height = 480;
        MinWidth = 650;
        MinHeight = 440;
        WindowStartupLocation = WindowStartupLocation.CenterOwner;
        Background = Brushes.White;
        var root = new Grid { Margin = new Thickness(24) };
        // Rows 0-3 hold the value rows and row 4 takes the spare height for the status text. Row 5
        // holds the buttons.
        for (var i = 0; i < 4; i++)
            root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        root.RowDefinitions.Add(new RowDefinition());
        root.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        AddValueRow(root, 0, "Host Name", _host, _hosts);
        AddFixedValueRow(root, 1, "Event", "GarriVia");
        AddValueRow(root, 2, "Venue", _venue, _venues);
        AddValueRow(root, 3, "Region", _region, _regions);
        Grid.SetRow(_status, 4);
        // The left margin of 135 puts the status past the 125-wide label column of each value row.
        _status.Margin = new Thickness(135, 10, 0, 0);
        root.Children.Add(_status);
        var actionGrid = new Grid { Margin = new Thickness(135, 18, 0, 0) };
        actionGrid.ColumnDefinitions.Add(new ColumnDefinition());
        actionGrid.ColumnDefinitions.Add(new ColumnDefinition());
        var save = new Button
        {
            Content = "Save",
            IsDefault = true,
            Style = (Style)FindResource("PrimaryDialogButton"),
            Margin = new Thickness(0, 0, 6, 0),
        };
        // Save is also the default button, so pressing Enter runs SaveAsync as well.
        save.Click += async (_, _) => await SaveAsync();
        var close = new Button
        {
            Content = "Close",
            IsCancel = true,
            Style = (Style)FindResource("RoundedButton"),
            Margin = new Thickness(6, 0, 0, 0),
        };
        Grid.SetColumn(close, 1);
        actionGrid.Children.Add(save);
        actionGrid.Children.Add(close);
        Grid.SetRow(actionGrid, 5);
        root.Children.Add(actionGrid);
        Content = root;
        // Apply runs last because it writes into the combos and the status block, which are added
        // to the layout above.
        Apply(state);
    }

    /// <summary>
    /// IsEditable lets the user type names that are not in the list. Turning off text search stops
    /// typing from jumping to an existing item.
    /// </summary>
    private static ComboBox CreateCombo() =>
        new()
        {
            IsEditable = true,
            IsTextSearchEnabled = false,
            FontSize = 17,
            Padding = new Thickness(8, 5, 8, 5),
            MinWidth = 380,
            MinHeight = 42,
            VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
        };

    /// <summary>
    /// Uses the same four columns as AddFixedValueRow (125 label, flexible value, two 54-wide
    /// buttons) so all rows line up.
    /// </summary>
    private void AddValueRow(Grid root, int row, string label, ComboBox box, ObservableCollection<string> values)
    {
        var grid = new Grid { Margin = new Thickness(0, 6, 0, 6) };
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(125) });
        grid.ColumnDefinitions.Add(new ColumnDefinition());
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(54) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(54) });
        var text = new TextBlock
        {
            Text = label,
            FontSize = 17,
            FontWeight = FontWeights.SemiBold,
            VerticalAlignment = System.Windows.VerticalAlignment.Center,
        };
        box.ItemsSource = values;
        Grid.SetColumn(box, 1);
        var add = new Button
        {
            Content = "+",
            Width = 52,
            Height = 42,
            MinWidth = 52,
            MinHeight = 42,
            FontSize = 22,
            Padding = new Thickness(0),
            HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
            VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
            Style = (Style)FindResource("RoundedButton"),
            Margin = new Thickness(2, 0, 0, 0),
            ToolTip = "Add a saved " + label.ToLowerInvariant(),
        };
        // The closure captures this row's label, combo and collection, so each + button only
        // changes its own list.
        add.Click += (_, _) => AddSavedValue(label, box, values);
        Grid.SetColumn(add, 2);
        var remove = new Button
        {
            Content = "-",
            Width = 52,
            Height = 42,
            MinWidth = 52,
            MinHeight = 42,
            FontSize = 22,
            Padding = new Thickness(0),
            HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center,
            VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
            Style = (Style)FindResource("RoundedButton"),
            Margin = new Thickness(2, 0, 0, 0),
            ToolTip = "Remove the selected " + label.ToLowerInvariant(),
        };
        remove.Click += (_, _) => RemoveSavedValue(box, values);
        Grid.SetColumn(remove, 3);
        grid.Children.Add(text);
        grid.Children.Add(box);
        grid.Children.Add(add);
        grid.Children.Add(remove);
        Grid.SetRow(grid, row);
        root.Children.Add(grid);
    }

    /// <summary>
    /// This row has no combo or buttons; the value spans the remaining three columns and never
    /// reaches the payload from the UI.
    /// </summary>
    private static void AddFixedValueRow(Grid root, int row, string label, string value)
    {
        var grid = new Grid { Margin = new Thickness(0, 6, 0, 6) };
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(125) });
        grid.ColumnDefinitions.Add(new ColumnDefinition());
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(54) });
        grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(54) });
        var text = new TextBlock
        {
            Text = label,
            FontSize = 17,
            FontWeight = FontWeights.SemiBold,
            VerticalAlignment = System.Windows.VerticalAlignment.Center,
        };
        var fixedText = new TextBlock
        {
            Text = value,
            FontSize = 17,
            VerticalAlignment = System.Windows.VerticalAlignment.Center,
            Margin = new Thickness(8, 0, 0, 0),
        };
        Grid.SetColumn(fixedText, 1);
        Grid.SetColumnSpan(fixedText, 3);
        grid.Children.Add(text);
        grid.Children.Add(fixedText);
        Grid.SetRow(grid, row);
        root.Children.Add(grid);
    }

    private void AddSavedValue(string label, ComboBox box, ObservableCollection<string> values)
    {
        var window = new ValuePromptWindow("Add " + label, label) { Owner = this };
        // A result of false or null (closed without confirming) leaves the list and the text
        // unchanged.
        if (window.ShowDialog() != true)
            return;
        // Include trims and skips case-insensitive duplicates, but the combo gets the prompt's
        // value exactly as entered.
        Include(values, window.Value);
        box.Text = window.Value;
    }

    /// <summary>
    /// Removes the first entry equal to the trimmed combo text, ignoring case, and clears the text
    /// even when nothing matched. For example, text " alpha " removes "Alpha".
    /// </summary>
    private static void RemoveSavedValue(ComboBox box, ObservableCollection<string> values)
    {
        var value = box.Text.Trim();
        var existing = values.FirstOrDefault(x => string.Equals(x, value, StringComparison.OrdinalIgnoreCase));
        if (existing is not null)
            values.Remove(existing);
        box.Text = string.Empty;
    }

    /// <summary>
    /// Used both at construction and after each save, so a failed save still refreshes the lists
    /// and the selections from the returned state.
    /// </summary>
    private void Apply(HostState state)
    {
        Replace(_hosts, state.HostNames);
        Replace(_venues, state.VenueNames);
        Replace(_regions, state.RegionNames);
        _host.Text = state.SelectedHost ?? string.Empty;
        _venue.Text = state.SelectedVenue ?? string.Empty;
        _region.Text = state.SelectedRegion ?? string.Empty;
        _status.Text = state.ErrorMessage ?? string.Empty;
    }

    /// <summary>
    /// A null source counts as empty. Blank entries are dropped, and case-insensitive duplicates
    /// keep their first spelling before sorting. For example, ["b", " ", "B", "a"] becomes ["a",
    /// "b"].
    /// </summary>
    private static void Replace(ObservableCollection<string> target, IEnumerable<string> values)
    {
        target.Clear();
        foreach (var value in (values ?? []).Where(x => !string.IsNullOrWhiteSpace(x)).Distinct(StringComparer.OrdinalIgnoreCase)
                     .OrderBy(x => x, StringComparer.OrdinalIgnoreCase))
            target.Add(value);
    }

    private async Task SaveAsync()
    {
        // Adds typed but unsaved names first, so each selected value also appears in its list in
        // the payload.
        Include(_hosts, _host.Text);
        Include(_venues, _venue.Text);
        Include(_regions, _region.Text);
        var payload = JsonSerializer.Serialize(new
        {
            hosts = _hosts.ToArray(),
            events = new[] { "GarriVia" },
            venues = _venues.ToArray(),
            regions = _regions.ToArray(),
            selectedHost = _host.Text.Trim(),
            selectedEvent = "GarriVia",
            selectedVenue = _venue.Text.Trim(),
            selectedRegion = _region.Text.Trim(),
        });
        // Disabling the window during the await blocks a second Save click or edits while the
        // request is pending.
        IsEnabled = false;
        try
        {
            var state = await _request("event", "event_save", payload);
            Apply(state);
            // A blank error closes the dialog; otherwise it stays open and Apply has already shown
            // the message in the status block.
            if (string.IsNullOrWhiteSpace(state.ErrorMessage))
                Close();
        }
        finally
        {
            // Runs even if the request throws, so the window never stays disabled; the exception
            // still propagates.
            IsEnabled = true;
        }
    }

    /// <summary>
    /// Appends the trimmed text unless it is empty or matches an entry ignoring case. For example,
    /// with ["Alpha"], " alpha " adds nothing and "Beta " appends "Beta" at the end, unsorted until
    /// the next Replace.
    /// </summary>
    private static void Include(ObservableCollection<string> values, string text)
    {
        var value = text.Trim();
        if (value.Length > 0 && !values.Any(x => string.Equals(x, value, StringComparison.OrdinalIgnoreCase)))
            values.Add(value);
    }
}
