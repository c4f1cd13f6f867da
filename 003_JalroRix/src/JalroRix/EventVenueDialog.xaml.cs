/*
 * Keeps four editable string lists (hosts, events, venues, regions), each shown in its own combo
 * box, and saves them through an injected command. The constructor loads an initial HostState.
 * SaveAsync adds the current selections to the lists and sends lists and selections as JSON. It
 * then applies the returned state, which refreshes the lists and shows any error. Add buttons ask
 * for a value in a nested dialog, and remove buttons drop the selected entry; matching ignores
 * case throughout.
 */
namespace JalroRix;

using System.Collections.ObjectModel;
using System.Text.Json;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

/// <summary>
///     Dialog for editing the host, event, venue and region lists.
/// </summary>
internal sealed partial class EventVenueDialog : UserControl
{
    private readonly ObservableCollection<string> _hosts = [];
    private readonly ObservableCollection<string> _events = [];
    private readonly ObservableCollection<string> _venues = [];
    private readonly ObservableCollection<string> _regions = [];
    /// <summary>
    /// Called with a category, an action name and a JSON payload; a null result counts as a failed
    /// save.
    /// </summary>
    private readonly Func<string, string, string, Task<HostState?>> _command;

    internal EventVenueDialog(HostState initial, Func<string, string, string, Task<HostState?>> command)
    {
        // Must run first, because it assigns HostBox and the other boxes used on the next lines.
        InitializeComponent();
        _command = command;
        HostBox.ItemsSource = _hosts;
        EventBox.ItemsSource = _events;
        VenueBox.ItemsSource = _venues;
        RegionBox.ItemsSource = _regions;
        ApplyState(initial);
    }

    internal async Task<bool> SaveAsync()
    {
        StatusBar.IsOpen = false;
        var selectedHost = SelectedValue(HostBox);
        var selectedEvent = SelectedValue(EventBox);
        var selectedVenue = SelectedValue(VenueBox);
        var selectedRegion = SelectedValue(RegionBox);
        // A selection shorter than two characters is not added to its list but is still sent as
        // the selected value.
        IncludeTypedValue(_hosts, selectedHost);
        IncludeTypedValue(_events, selectedEvent);
        IncludeTypedValue(_venues, selectedVenue);
        IncludeTypedValue(_regions, selectedRegion);
        var payload = JsonSerializer.Serialize(new
        {
            hostNames = _hosts.ToArray(),
            eventNames = _events.ToArray(),
            venueNames = _venues.ToArray(),
            regionNames = _regions.ToArray(),
            selectedEvent = selectedEvent,
            selectedVenue = selectedVenue,
            selectedRegion = selectedRegion,
            selectedHost = selectedHost
        });
        // No state at all is a failed save.
        var state = await _command("event", "event_save", payload) ?? new HostState { ErrorMessage = "The event settings were not saved." };
        ApplyState(state);
        // Success means the returned state has no non-blank error; any error, including the
        // fallback message, stays shown in StatusBar.
        return string.IsNullOrWhiteSpace(state.ErrorMessage);
    }

    private void ApplyState(HostState state)
    {
        StatusBar.Message = state.ErrorMessage ?? string.Empty;
        StatusBar.IsOpen = !string.IsNullOrWhiteSpace(state.ErrorMessage);
        // A state without EventNames leaves lists and selections untouched, so an error-only reply
        // updates just the status bar.
        if (state.EventNames is null)
            return;
        // A missing host, venue or region array empties that list.
        Replace(_hosts, state.HostNames ?? Array.Empty<string>());
        Replace(_events, state.EventNames);
        Replace(_venues, state.VenueNames ?? Array.Empty<string>());
        Replace(_regions, state.RegionNames ?? Array.Empty<string>());
        // Runs after the lists are replaced because SelectValue searches box.Items; a value not in
        // the list leaves the box unselected.
        SelectValue(HostBox, state.SelectedHost);
        SelectValue(EventBox, state.SelectedEvent);
        SelectValue(VenueBox, state.SelectedVenue);
        SelectValue(RegionBox, state.SelectedRegion);
    }

    private static void Replace(ObservableCollection<string> target, IEnumerable<string> values)
    {
        target.Clear();
        // Drops blank entries, keeps the first of entries that differ only in case, and sorts
        // ignoring case, so ["b", "A", "a", " "] becomes ["A", "b"].
        foreach (var item in values.Where(value => !string.IsNullOrWhiteSpace(value)).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(value => value, StringComparer.OrdinalIgnoreCase))
            target.Add(item);
    }

    private async Task PromptAddValueAsync(string title, ObservableCollection<string> values, ComboBox box)
    {
        var input = new TextBox { Header = title, MinWidth = 360 };
        var dialog = new ContentDialog
        {
            Title = title,
            Content = input,
            XamlRoot = XamlRoot,
            PrimaryButtonText = "OK",
            CloseButtonText = "Cancel",
            DefaultButton = ContentDialogButton.Primary
        };
        // Cancel leaves the list and selection unchanged.
        if (await dialog.ShowAsync() != ContentDialogResult.Primary)
            return;
        var value = input.Text.Trim();
        // New entries are appended unsorted until the next ApplyState; typing "x" adds nothing,
        // and SelectValue then finds no match and clears the selection.
        IncludeTypedValue(values, value);
        SelectValue(box, value);
    }

    private static void IncludeTypedValue(ObservableCollection<string> values, string value)
    {
        if (value.Length < 2)
            return;
        if (!values.Any(item => string.Equals(item, value, StringComparison.OrdinalIgnoreCase)))
            values.Add(value);
    }

    private static void RemoveSelected(ObservableCollection<string> values, ComboBox box)
    {
        var value = SelectedValue(box);
        // With nothing selected the value is empty, nothing matches and the list is unchanged.
        var item = values.FirstOrDefault(item => string.Equals(item, value, StringComparison.OrdinalIgnoreCase));
        if (item is not null)
            values.Remove(item);
        // Clears the selection even when nothing was removed.
        box.SelectedItem = null;
    }

    /// <summary>
    /// Gives an empty string, never null, when nothing is selected.
    /// </summary>
    private static string SelectedValue(ComboBox box) => (box.SelectedItem?.ToString() ?? string.Empty).Trim();

    private static void SelectValue(ComboBox box, string? value)
    {
        var selected = (value ?? string.Empty).Trim();
        if (string.IsNullOrWhiteSpace(selected))
        {
            box.SelectedItem = null;
            return;
        }
        // Becomes null when no item matches, ignoring case.
        box.SelectedItem = box.Items.OfType<string>()
            .FirstOrDefault(item => string.Equals(item, selected, StringComparison.OrdinalIgnoreCase));
    }

    private async void EventAdd_Click(object sender, RoutedEventArgs e) => await PromptAddValueAsync("Add Event", _events, EventBox);

    private async void HostAdd_Click(object sender, RoutedEventArgs e) => await PromptAddValueAsync("Add Host Name", _hosts, HostBox);

    private void HostRemove_Click(object sender, RoutedEventArgs e) => RemoveSelected(_hosts, HostBox);

    private void EventRemove_Click(object sender, RoutedEventArgs e) => RemoveSelected(_events, EventBox);

    private async void VenueAdd_Click(object sender, RoutedEventArgs e) => await PromptAddValueAsync("Add Venue", _venues, VenueBox);

    private void VenueRemove_Click(object sender, RoutedEventArgs e) => RemoveSelected(_venues, VenueBox);

    private async void RegionAdd_Click(object sender, RoutedEventArgs e) => await PromptAddValueAsync("Add Region", _regions, RegionBox);

    private void RegionRemove_Click(object sender, RoutedEventArgs e) => RemoveSelected(_regions, RegionBox);
}
