/*
 * Exposes stored name lists as StringCollection properties on one shared instance and writes the
 * venue, region and team lists back on Save. Each property is filled once, when the instance is
 * created. The event name list starts from a fixed default and is never saved. TextState only
 * holds a string that starts empty.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using JalroRix.Engine;

namespace Preferences
{
    internal sealed class PreferenceCompatibility
    {
        private static StringCollection ToCollection(IEnumerable<string> values)
        {
            StringCollection collection = new();
            // Values pass through Normalize before they are added.
            collection.AddRange(HostPreferencesStore.Normalize(values));
            return collection;
        }

        internal void Save()
        {
            // Each stored list is replaced by a copy of the current collection before the store is
            // persisted.
            HostPreferencesStore.Current.VenueNames = venue_name_text.Cast<string>().ToList();
            HostPreferencesStore.Current.RegionNames = region_name_text.Cast<string>().ToList();
            HostPreferencesStore.Current.TeamNames = team_name_text.Cast<string>().ToList();
            HostPreferencesStore.Save();
        }

        internal StringCollection event_name_text { get; set; } = ToCollection(new[] { "Quiz Night Live" });
        internal StringCollection venue_name_text { get; set; } = ToCollection(HostPreferencesStore.Current.VenueNames);
        internal StringCollection region_name_text { get; set; } = ToCollection(HostPreferencesStore.Current.RegionNames);
        internal StringCollection team_name_text { get; set; } = ToCollection(HostPreferencesStore.Current.TeamNames);
    }

    internal static class SettingsHolder
    {
        internal static PreferenceCompatibility Settings { get; } = new();
    }
}

namespace GarriVia
{
    internal sealed class TextState
    {
        internal string Text { get; set; } = string.Empty;
    }
}
