/*
 * Works out every file and folder location from one root directory. The root is chosen once by
 * checking the app's base directory, then the current directory, for either database file, and
 * falls back to the base directory. The test overrides for the root and the preferences file are
 * read each time a property is accessed. Folder properties create their directory on every read.
 * Preferences live under local application data rather than the root.
 */
using System.IO;

namespace JalroRix.Engine;

internal static class AppPaths
{
    /// <summary>
    /// Resolved once when the class is first used. OverrideRootForTesting sets another field and
    /// does not rerun ResolveRoot.
    /// </summary>
    private static readonly string ResolvedRoot = ResolveRoot();
    private static string? _preferencesFileOverride;

    internal static string Root => _rootOverride ?? ResolvedRoot;

    private static string? _rootOverride;
    internal static string RuntimeDatabase => Path.Combine(Root, "db.db3");
    internal static string QuestionDatabase => Path.Combine(Root, "GarriVia.db3");
    internal static string Audio => EnsureDirectory("audio");
    internal static string Images => EnsureDirectory("images");
    internal static string Video => EnsureDirectory("video");
    internal static string Results => EnsureDirectory("Results");
    internal static string PreGameSlides => EnsureDirectory("pre_game_slides");
    internal static string Analytics => EnsureDirectory("Analytics");
    internal static string QuestionStats => EnsureDirectory("QuestionStats");
    internal static string PreferencesDirectory => EnsureLocalDirectory("GarriVia");
    /// <summary>
    /// When an override is set, the `??` skips PreferencesDirectory, so that folder is not created.
    /// </summary>
    internal static string PreferencesFile => _preferencesFileOverride
        ?? Path.Combine(PreferencesDirectory, "host-preferences.json");
    internal static string PreviousQuestionDatabase => Path.Combine(Root, "GarriVia.prev");
    internal static string TransferLog => Path.Combine(Root, "media-transfer.log");
    internal static string ResultUploadLog => Path.Combine(Root, "results-upload-error.log");
    /// <summary>
    /// Unlike PreferencesDirectory, this path is nested one folder deeper under local application
    /// data and is never created here.
    /// </summary>
    internal static string UserSettingsRoot => _preferencesFileOverride is string path
        ? Path.GetDirectoryName(path)!
        : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "Example Vendor", "GarriVia");

    internal static void OverridePreferencesFileForTesting(string path)
    {
        if (string.IsNullOrWhiteSpace(path))
            throw new ArgumentException("A test preferences path is required.", nameof(path));
        var fullPath = Path.GetFullPath(path);
        // The parent folder is created up front so that later writes to the preferences file have
        // somewhere to go.
        Directory.CreateDirectory(Path.GetDirectoryName(fullPath)!);
        _preferencesFileOverride = fullPath;
    }

    internal static void OverrideRootForTesting(string path)
    {
        // The folder must already exist; unlike the preferences override, nothing is created here.
        if (string.IsNullOrWhiteSpace(path) || !Directory.Exists(path))
            throw new ArgumentException("An existing test package path is required.", nameof(path));
        _rootOverride = Path.GetFullPath(path);
    }

    private static string ResolveRoot()
    {
        // BaseDirectory usually ends with a separator. Trimming it keeps the returned root in the
        // same form as the current-directory alternative.
        var baseDirectory = Path.TrimEndingDirectorySeparator(AppContext.BaseDirectory);
        if (File.Exists(Path.Combine(baseDirectory, "GarriVia.db3"))
            || File.Exists(Path.Combine(baseDirectory, "db.db3"))) return baseDirectory;

        var current = Environment.CurrentDirectory;
        return File.Exists(Path.Combine(current, "GarriVia.db3"))
            || File.Exists(Path.Combine(current, "db.db3")) ? current : baseDirectory;
    }

    private static string EnsureDirectory(string name)
    {
        var path = Path.Combine(Root, name);
        // CreateDirectory does nothing if the folder already exists, so calling this on every
        // property read is harmless.
        Directory.CreateDirectory(path);
        return path;
    }

    private static string EnsureLocalDirectory(string name)
    {
        var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), name);
        Directory.CreateDirectory(path);
        return path;
    }
}
