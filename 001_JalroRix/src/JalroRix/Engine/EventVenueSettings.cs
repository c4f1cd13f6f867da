namespace JalroRix.Engine;

/// <summary>
/// The venue and region that the event save wrote, and where the active question database lives.
/// </summary>
internal static class EventVenueSettings
{
    internal static string CurrentVenue => HostPreferencesStore.Current.SelectedVenue;
    internal static string CurrentRegion => HostPreferencesStore.Current.SelectedRegion;
    internal static string DatabaseFolder => AppPaths.Root;
    internal static string DatabasePassword => QuestionRepository.QuestionPassword;
}

internal static class PersistentHostSettings
{
    internal static void SaveCurrentThemeSet(string name)
    {
        HostPreferencesStore.Current.CurrentThemeSet = name;
        HostPreferencesStore.Save();
    }
}
