/*
 * Holds the user's media, slideshow, game and text-screen settings in one mutable object, shared
 * by the whole process. HostPreferencesStore loads this object lazily from a JSON file on first
 * access to Current. Every later access returns that same instance, so a change made through one
 * window is seen by all the others. Save writes the current instance back atomically through a
 * temporary file. Normalize tidies name lists: it trims, drops blanks, removes case-insensitive
 * duplicates and sorts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace JalroRix.Engine;

// User-chosen services/media: selections, folders, volume, slideshow settings.
// Shared by every dashboard window in the process (Slideshow and Music both open
// independently and must see one consistent, continuously restored state).
internal sealed class HostPreferences
{
    /// <summary>
    /// The initializers supply defaults for a new instance and for any property missing from the
    /// JSON, because System.Text.Json only assigns the properties present in the file.
    /// </summary>
    public string MusicFolder { get; set; } = string.Empty;
    public bool MusicUseSubfolders { get; set; }
    public bool RemoveWhenPlayed { get; set; }
    public int MusicVolume { get; set; } = 50;
    public string SlideshowFolder { get; set; } = string.Empty;
    public List<string> SlideshowPlaylist { get; set; } = [];
    public int SlideshowIntervalSeconds { get; set; }
    public bool SlideshowLoop { get; set; }
    public string AuthorizationCode { get; set; } = string.Empty;
    public int QuestionLengthSeconds { get; set; } = 210;
    public string AnteUpSlidePath { get; set; } = string.Empty;
    public int ScoreboardTeamsPerPage { get; set; } = 7;
    public bool ShowAnswerPercentages { get; set; } = true;
    public string QuestionMediaFade { get; set; } = "Fade start & end";
    public List<string> TeamNames { get; set; } = [];
    public List<string> HostNames { get; set; } = [];
    public List<string> VenueNames { get; set; } = [];
    public List<string> RegionNames { get; set; } = [];
    public string SelectedHost { get; set; } = string.Empty;
    public string SelectedVenue { get; set; } = string.Empty;
    public string SelectedRegion { get; set; } = string.Empty;
    public string CurrentThemeSet { get; set; } = string.Empty;
    public string TextScreenText { get; set; } = string.Empty;
    /// <summary>
    /// Colours are stored as #AARRGGBB strings, so the defaults are opaque white text on an opaque
    /// black background.
    /// </summary>
    public string TextForeground { get; set; } = "#FFFFFFFF";
    public string TextBackground { get; set; } = "#FF000000";
    public int TextFontSize { get; set; } = 40;
}

internal static class HostPreferencesStore
{
    /// <summary>
    /// One lock covers both the lazy load and Save, so a save cannot interleave with the first load
    /// and two saves cannot race on the same .tmp file.
    /// </summary>
    private static readonly object Sync = new();
    private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true };

    private static HostPreferences? _current;

    // Every dashboard window shares this one loaded + persisted copy per process,
    // so switching between Music and Slideshow never loses or resets a selection.
    internal static HostPreferences Current
    {
        get
        {
            lock (Sync)
            {
                // The file is read only when _current is still null; after that the same object is
                // returned, and edits to it stay in memory until Save is called.
                return _current ??= LoadCore();
            }
        }
    }

    internal static void Save()
    {
        lock (Sync)
        {
            // The JSON is written to a sibling .tmp file and then moved over the real file, so an
            // interrupted write leaves the previous preferences intact instead of a truncated
            // file.
            var temp = AppPaths.PreferencesFile + ".tmp";
            // Reading Current here re-enters Sync on the same thread, which Monitor allows; if
            // nothing has loaded yet, this loads first and writes those values back.
            File.WriteAllText(temp, JsonSerializer.Serialize(Current, JsonOptions));
            File.Move(temp, AppPaths.PreferencesFile, overwrite: true);
        }
    }

    /// <summary>
    /// For example, [" Bob", "bob", "", null, "Al"] becomes ["Al", "Bob"]: Distinct keeps the first
    /// spelling it meets, so the casing of the earliest entry wins.
    /// </summary>
    internal static string[] Normalize(IEnumerable<string> values)
    {
        return (values ?? Array.Empty<string>())
            .Select(value => value?.Trim() ?? string.Empty)
            .Where(value => value.Length > 0)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .OrderBy(value => value, StringComparer.OrdinalIgnoreCase)
            .ToArray();
    }

    private static HostPreferences LoadCore()
    {
        try
        {
            // If the file does not exist, the method falls through to a fresh instance with
            // defaults.
            if (File.Exists(AppPaths.PreferencesFile))
            {
                // A file whose JSON is the literal null deserializes to null, which is why the ??
                // falls back to defaults.
                return JsonSerializer.Deserialize<HostPreferences>(File.ReadAllText(AppPaths.PreferencesFile), JsonOptions) ?? new HostPreferences();
            }
        }
        catch
        {
            // A corrupt preferences file just resets to defaults.
        }
        return new HostPreferences();
    }
}
