/*
 * Keeps local themed question databases in a subfolder beside the active database, downloads
 * missing or changed ones from an FTP folder, and swaps a chosen one in as the active database.
 * Fetching and enabling both run the pending-results guard first, then check each file by opening
 * it with the venue database password and counting rows in its data table. A download lands in a
 * .download file and replaces the local copy only after the size and validation checks pass.
 * Enabling stages a copy, backs up the active file and restores that backup if any later step
 * fails, including saving the chosen name to host settings.
 */
using Microsoft.Data.Sqlite;
using System.IO;
namespace GarriVia
{
    internal static class ThemeSetManager
    {
        /// <summary>
        /// Subfolder of the base folder that holds downloaded theme databases; the active database
        /// sits in the base folder itself.
        /// </summary>
        private const string ThemeFolderName = "MGT_Themed_Games";
        private const string ActiveDatabaseName = "GarriVia.db3";
        private const string ThemeFtpUrl = "ftp://ftp.quizhost.example/themes/";
        private const string ThemeFtpUser = "downloads@quizhost.example";
        private const string ThemeFtpPassword = "<FTP_PASSWORD>";
        /// <summary>
        /// Lists theme names as file names without the .db3 extension, top level only, sorted
        /// ignoring case; a missing folder yields an empty array and is not created. Files are
        /// listed without validation, so a corrupt file still appears here and fails later in
        /// EnableTheme.
        /// </summary>
        internal static string[] GetAvailableThemeSets()
        {
            var folder = GetThemeFolder();
            if (!Directory.Exists(folder))
            {
                return Array.Empty<string>();
            }

            return Directory.EnumerateFiles(folder, "*.db3", SearchOption.TopDirectoryOnly)
                .Select(Path.GetFileNameWithoutExtension)
                .Where(name => !string.IsNullOrWhiteSpace(name))
                .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
                .ToArray()!;
        }

        /// <summary>
        /// Connects with the built-in server settings; FetchThemesCore takes a connection factory,
        /// which lets a caller supply another connection.
        /// </summary>
        internal static ThemeFetchResult FetchThemes()
        {
            return FetchThemesCore(() => new ModernFtpConnection(
                ThemeFtpUrl,
                ThemeFtpUser,
                ThemeFtpPassword));
        }

        /// <summary>
        /// The connection is disposed when the method returns. Every listed entry that passes the
        /// name check counts as available, but only files that were fetched, verified and moved
        /// into place count as downloaded. An exception from any one file stops the loop and
        /// propagates, so no result is returned, though files already moved in stay.
        /// </summary>
        internal static ThemeFetchResult FetchThemesCore(
            Func<ModernFtpConnection> connect)
        {
            // Runs before the folder is created or any file is touched.
            PendingResultsGuard.EnsureNoPendingResults();

            var folder = GetThemeFolder();
            Directory.CreateDirectory(folder);

            int downloaded = 0;
            int available = 0;
            using ModernFtpConnection ftp = connect();
            string remoteFolder =
                ModernFtpConnection.GetRemotePath(ThemeFtpUrl);
            foreach (var item in ftp.GetListing(remoteFolder))
            {
                // Directories and names that are not plain .db3 file names are skipped and not
                // counted, so a remote name never resolves outside the theme folder.
                if (item.IsDirectory || !IsSafeThemeFileName(item.Name))
                {
                    continue;
                }

                available++;
                string destination = Path.Combine(folder, item.Name);
                // An existing local copy is kept only when its length matches the listed size and
                // it opens as a valid database; e.g. a listed size of 40960 bytes against a
                // 20480-byte local file forces a download.
                bool needsDownload = !File.Exists(destination);
                if (!needsDownload)
                {
                    FileInfo info = new(destination);
                    needsDownload =
                        info.Length != item.Size ||
                        !IsValidDatabase(destination);
                }

                if (!needsDownload)
                {
                    continue;
                }

                // Downloading to a side file keeps the existing copy intact until the new one is
                // verified.
                string incomplete = destination + ".download";
                try
                {
                    using Stream source =
                        ftp.OpenRead(CombineRemotePath(
                            remoteFolder, item.Name));
                    // The target stream is closed in its own block before the length check and
                    // validation read the file.
                    using (FileStream target =
                        new(
                            incomplete,
                            FileMode.Create,
                            FileAccess.Write,
                            FileShare.None))
                    {
                        source.CopyTo(target);
                    }

                    // A negative listed size skips this check, leaving validation as the only
                    // test.
                    if (item.Size >= 0 &&
                        new FileInfo(incomplete).Length != item.Size)
                    {
                        throw new InvalidDataException(
                            item.Name + " did not download completely.");
                    }

                    ValidateDatabase(incomplete);
                    // Overwriting replaces an older or invalid local copy with the verified
                    // download.
                    File.Move(incomplete, destination, overwrite: true);
                    downloaded++;
                }
                finally
                {
                    // After a successful move the side file no longer exists; after a failure this
                    // removes the partial file.
                    TryDelete(incomplete);
                }
            }
            return new ThemeFetchResult(downloaded, available);
        }

        /// <summary>
        /// Makes a downloaded theme the active database and records its name; the name may be given
        /// with or without .db3. A missing or invalid file throws before the active file is
        /// touched.
        /// </summary>
        internal static void EnableTheme(string themeName)
        {
            PendingResultsGuard.EnsureNoPendingResults();

            string normalized = NormalizeThemeName(themeName);
            string source = Path.Combine(GetThemeFolder(), normalized + ".db3");
            if (!File.Exists(source))
            {
                throw new FileNotFoundException(
                    "The selected themed question set has not been downloaded.",
                    source);
            }

            ValidateDatabase(source);

            string baseFolder = GetBaseFolder();
            string active = Path.Combine(baseFolder, ActiveDatabaseName);
            string temporary = Path.Combine(
                baseFolder,
                ActiveDatabaseName + ".theme-stage");
            string rollback = Path.Combine(
                baseFolder,
                ActiveDatabaseName + ".theme-rollback");

            try
            {
                // Copying to a stage file and validating it first finds a bad copy while the
                // active file is still untouched.
                File.Copy(source, temporary, overwrite: true);
                ValidateDatabase(temporary);

                // With no active file there is no backup, so a later failure leaves the new copy
                // in place.
                if (File.Exists(active))
                {
                    File.Copy(active, rollback, overwrite: true);
                }

                File.Copy(temporary, active, overwrite: true);
                ValidateDatabase(active);
                // Saved last, so the setting names a theme only after the active file has
                // validated; if saving throws, the catch restores the backup.
                PersistentHostSettings.SaveCurrentThemeSet(normalized);
            }
            catch
            {
                // Restores the previous active file from the backup for any failure after the
                // backup was made, then rethrows the original exception.
                if (File.Exists(rollback))
                {
                    File.Copy(rollback, active, overwrite: true);
                }

                throw;
            }
            finally
            {
                // Both side files are removed whatever the outcome.
                TryDelete(temporary);
                TryDelete(rollback);
            }
        }

        /// <summary>
        /// Clears the saved theme name to an empty string; a failure to save is ignored.
        /// </summary>
        internal static void MarkDailyGameInstalled()
        {
            try
            {
                PersistentHostSettings.SaveCurrentThemeSet(string.Empty);
            }
            catch
            {
                // The Daily Game download has already succeeded.
            }
        }

        /// <summary>
        /// Uses the configured database folder when it is set, otherwise the application directory
        /// with trailing separators trimmed.
        /// </summary>
        private static string GetBaseFolder()
        {
            return string.IsNullOrWhiteSpace(EventVenueSettings.DatabaseFolder)
                ? AppContext.BaseDirectory.TrimEnd(
                    Path.DirectorySeparatorChar,
                    Path.AltDirectorySeparatorChar)
                : EventVenueSettings.DatabaseFolder;
        }

        private static string GetThemeFolder()
        {
            return Path.Combine(GetBaseFolder(), ThemeFolderName);
        }

        /// <summary>
        /// Accepts only a bare .db3 name with no directory part and no invalid characters; e.g.
        /// "quiz.db3" passes, while "sub/quiz.db3" fails because Path.GetFileName returns
        /// "quiz.db3", which differs from the input.
        /// </summary>
        private static bool IsSafeThemeFileName(string fileName)
        {
            return
                fileName.EndsWith(".db3", StringComparison.OrdinalIgnoreCase) &&
                string.Equals(
                    Path.GetFileName(fileName),
                    fileName,
                    StringComparison.Ordinal) &&
                fileName.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
        }

        /// <summary>
        /// Trims and drops a .db3 extension, e.g. "  Movies.db3 " becomes "Movies"; null, blank,
        /// path-bearing or invalid names throw InvalidDataException.
        /// </summary>
        private static string NormalizeThemeName(string? value)
        {
            string name = (value ?? string.Empty).Trim();
            if (name.EndsWith(".db3", StringComparison.OrdinalIgnoreCase))
            {
                name = Path.GetFileNameWithoutExtension(name);
            }

            if (string.IsNullOrWhiteSpace(name) ||
                !string.Equals(
                    Path.GetFileName(name),
                    name,
                    StringComparison.Ordinal) ||
                name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new InvalidDataException(
                    "Select a valid themed question set.");
            }

            return name;
        }

        /// <summary>
        /// Trims trailing slashes so the join has exactly one slash, e.g. "/themes/" and "a.db3"
        /// give "/themes/a.db3".
        /// </summary>
        private static string CombineRemotePath(string folder, string fileName)
        {
            return folder.TrimEnd('/') + "/" + fileName;
        }

        /// <summary>
        /// Turns any validation exception into false for the download check.
        /// </summary>
        private static bool IsValidDatabase(string path)
        {
            try
            {
                ValidateDatabase(path);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Throws when the file is missing or zero bytes, or when opening it with the venue
        /// database password or counting rows in its data table fails; the count itself is
        /// discarded.
        /// </summary>
        private static void ValidateDatabase(string path)
        {
            if (!File.Exists(path) || new FileInfo(path).Length == 0)
            {
                throw new InvalidDataException(
                    "The themed question database is empty or missing.");
            }

            string connection =
                "data source=" + path + "; Version=3;Password="
                + EventVenueSettings.DatabasePassword + ";";
            using DatabaseConnection database =
                new(connection);
            database.Open();
            using SqliteCommand command = new(
                "SELECT COUNT(*) FROM data",
                database);
            _ = Convert.ToInt64(command.ExecuteScalar());
        }

        /// <summary>
        /// Swallows every exception, so cleanup in finally blocks never replaces an exception that
        /// is already propagating.
        /// </summary>
        private static void TryDelete(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
            }
            catch
            {
                // Temporary cleanup cannot affect the active question set.
            }
        }
    }

    /// <summary>
    /// Counts from one fetch; Downloaded never exceeds Available because a download is counted only
    /// after its entry was counted as available in the same loop.
    /// </summary>
    internal readonly record struct ThemeFetchResult(
        int Downloaded,
        int Available)
    {
        internal string Message
        {
            get
            {
                // Available takes priority; otherwise Downloaded 0 reports up to date, 1 gives
                // "Downloaded 1 themed question set." and 3 gives "Downloaded 3 themed question
                // sets."
                if (Available == 0)
                {
                    return "No themed question sets were found on the server.";
                }
                return Downloaded == 0
                    ? "Themed question sets are up to date."
                    : $"Downloaded {Downloaded} themed question set"
                      + (Downloaded == 1 ? string.Empty : "s") + ".";
            }
        }
    }
}
