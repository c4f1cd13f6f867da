/*
 * Turns the current game into a queued result file and later uploads every queued file.
 * QueueCurrentGame reads team totals from the local SQLite runtime database and writes them as
 * pipe-delimited rows to a timestamped .svr file in the results folder. UploadPendingAsync runs
 * off the calling thread and handles files oldest first. It inserts .svr files into the MySQL
 * LeagueScores table and sends any other file by FTP to the results path. Each uploaded file is
 * deleted, while a file that fails stays queued and its error is logged. Question analytics are
 * uploaded after the files.
 */
namespace JalroRix.Engine;

using Microsoft.Data.Sqlite;
using MySqlConnector;
using System.Globalization;
using System.IO;
using JalroRix;
using GarriVia;

internal static class ResultTransferService
{
    internal static string? QueueCurrentGame()
    {
        // With no runtime database there is nothing to queue, so no file is written and null is
        // returned.
        if (!System.IO.File.Exists(AppPaths.RuntimeDatabase)) return null;
        var rows = new List<string>();
        ModernHostOperations.EnsureTeamLeagueNumberColumn();
        using var connection = new DatabaseConnection($"Data Source={AppPaths.RuntimeDatabase};Version=3;");
        connection.Open();
        // Joker rows count double, so scores 3 and 5 with the joker on the 5 total 3 + 10 = 13.
        // The LEFT JOIN with COALESCE keeps teams that have no results, with a total of 0.
        using var command = new SqliteCommand("SELECT t.TeamName,t.TeamNumberPlayers,t.LeagueNumber,COALESCE(SUM(CASE WHEN r.Joker=1 THEN CAST(r.Score AS INTEGER)*2 ELSE CAST(r.Score AS INTEGER) END),0) AS TotalScore FROM Teams t LEFT JOIN Results r ON r.TeamID=t.TeamID GROUP BY t.TeamID,t.TeamName,t.TeamNumberPlayers,t.LeagueNumber ORDER BY CAST(t.TeamNumber AS INTEGER),t.TeamName", connection);
        using var reader = command.ExecuteReader();
        // The region and venue are cleaned like every text field, so a pipe or line break cannot
        // shift the columns of a row.
        var region = CleanField(EventVenueSettings.CurrentRegion);
        var venue = CleanField(EventVenueSettings.CurrentVenue);
        if (region.Length == 0 || venue.Length == 0) throw new InvalidOperationException("Select a venue and region in Event / Venue before queuing game results.");
        var date = DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        while (reader.Read())
        {
            var name = CleanField(Convert.ToString(reader["TeamName"]));
            var players = Convert.ToString(reader["TeamNumberPlayers"], CultureInfo.InvariantCulture) ?? "0";
            var total = Convert.ToString(reader["TotalScore"], CultureInfo.InvariantCulture) ?? "0";
            var league = Convert.ToString(reader["LeagueNumber"], CultureInfo.InvariantCulture) ?? "0";
            // The field order is region, name, players, venue, date, total, league, and the
            // validation and insert code read them by these positions (0 to 6).
            rows.Add(string.Join('|', region, name, players, venue, date, total, league));
        }
        // A database with no teams gives null and leaves no empty file in the queue.
        if (rows.Count == 0) return null;
        // The sortable yyyyMMdd-HHmmss stamp makes the path ordering in UploadPending follow queue
        // time.
        var path = Path.Combine(AppPaths.Results, $"mgt-results-{DateTime.Now:yyyyMMdd-HHmmss}.svr");
        System.IO.File.WriteAllLines(path, rows);
        // A failure to capture stats is only logged, so the result file already written stays
        // queued.
        try { QuestionStatsTracker.CaptureCurrentGameStats(); QuestionStatsTracker.PurgeLegacyQuestionStatsExports(); }
        catch (Exception capture) { QuestionStatsTracker.LogRecordingFailure("queue-results", capture); }
        return path;
    }

    internal static Task<ResultUploadResult> UploadPendingAsync(IProgress<TransferProgress> progress, CancellationToken token) => Task.Run(() => UploadPending(progress, token), token);

    private static ResultUploadResult UploadPending(IProgress<TransferProgress> progress, CancellationToken token)
    {
        // Every file in the results folder is taken, not only .svr files.
        var files = Directory.EnumerateFiles(AppPaths.Results).OrderBy(path => path).ToArray();
        var failures = new List<string>();
        int results = 0, downloads = 0, analytics = 0;
        for (var index = 0; index < files.Length; index++)
        {
            var path = files[index];
            // Cancellation is checked before each file and is not caught below, so it ends the
            // run. Files already uploaded have been deleted by then.
            token.ThrowIfCancellationRequested();
            try
            {
                if (Path.GetExtension(path).Equals(".svr", StringComparison.OrdinalIgnoreCase)) { UploadScoreFile(path); results++; }
                else { using var ftp = new ModernFtpConnection(ServerSettings.MainFtpRoot, ServerSettings.MainFtpUser, ServerSettings.MainFtpPassword); ftp.UploadFile(path, $"{ServerSettings.ResultsPath}/{Path.GetFileName(path)}"); downloads++; }
                // The delete comes only after a successful upload, so a failed file is retried on
                // the next run.
                System.IO.File.Delete(path);
            }
            catch (Exception ex)
            {
                var message = Path.GetFileName(path) + ": " + ex.GetBaseException().Message;
                failures.Add(message);
                System.IO.File.AppendAllText(AppPaths.ResultUploadLog, $"{DateTime.Now:s} {message}{Environment.NewLine}");
            }
            // The files fill 0 to 80 percent. With 4 files the second reports (2*80)/4 = 40.
            progress.Report(new TransferProgress(files.Length == 0 ? 50 : ((index+1)*80)/files.Length, $"Uploading queued results: {index+1} of {files.Length}", Path.GetFileName(path)));
        }
        try
        {
            progress.Report(new TransferProgress(90, "Uploading private question analytics..."));
            analytics = QuestionStatsTracker.UploadPendingQuestionAnalytics(ServerSettings.ResultsConnection);
        }
        catch (Exception ex) { QuestionStatsTracker.LogUploadFailure(ex); failures.Add("Question analytics: " + ex.GetBaseException().Message); }
        progress.Report(new TransferProgress(100, "Result upload complete."));
        return new ResultUploadResult(results, downloads, analytics, failures);
    }

    private static void UploadScoreFile(string path)
    {
        ValidateQueuedScoreFile(path);
        using var connection = new MySqlConnection(ServerSettings.ResultsConnection);
        connection.Open();
        // The rows go in as one transaction, so a row that fails leaves none of the file inserted
        // and the queued file can be uploaded again whole.
        using var transaction = connection.BeginTransaction();
        // Error 1054 (unknown column) on the first insert means the server has no LeagueNumber
        // column. The flag then drops the league value for that row and every later row of the
        // file.
        var includeLeague = true;
        foreach (var line in System.IO.File.ReadLines(path))
        {
            var fields = line.Split('|');
            if (includeLeague)
            {
                try { ExecuteScoreInsert(connection, transaction, fields, true); continue; }
                catch (MySqlException ex) when (ex.Number == 1054) { includeLeague = false; }
            }
            ExecuteScoreInsert(connection, transaction, fields, includeLeague);
        }
        transaction.Commit();
    }

    /// <summary>
    /// Every row needs at least six fields with a non-blank region and venue. One bad row rejects
    /// the whole file before any connection is made.
    /// </summary>
    internal static void ValidateQueuedScoreFile(string path)
    {
        foreach (var line in System.IO.File.ReadLines(path))
        {
            var fields = line.Split('|');
            if (fields.Length < 6 || string.IsNullOrWhiteSpace(fields[0]) || string.IsNullOrWhiteSpace(fields[3])) throw new System.IO.InvalidDataException("A queued score row is missing its region or venue. Correct the saved result before uploading.");
        }
    }
    private static void ExecuteScoreInsert(MySqlConnection connection, MySqlTransaction transaction, string[] fields, bool includeLeague)
    {
        using var command = new MySqlCommand(includeLeague ? "INSERT INTO LeagueScores(Region,TeamName,NumPlayers,Venue,Date,Score,LeagueNumber) VALUES(@region,@name,@players,@venue,@date,@score,@league)" : "INSERT INTO LeagueScores(Region,TeamName,NumPlayers,Venue,Date,Score) VALUES(@region,@name,@players,@venue,@date,@score)", connection, transaction);
        // Players, score and league become 0 when they are not integers, and league is also 0 for
        // a six-field row. A date that does not parse becomes today.
        command.Parameters.AddWithValue("@region", fields[0]); command.Parameters.AddWithValue("@name", fields[1]); command.Parameters.AddWithValue("@players", ParseInt(fields[2])); command.Parameters.AddWithValue("@venue", fields[3]); command.Parameters.AddWithValue("@date", DateTime.TryParse(fields[4], CultureInfo.InvariantCulture, DateTimeStyles.None, out var played) ? played : DateTime.Today); command.Parameters.AddWithValue("@score", ParseInt(fields[5])); if (includeLeague) command.Parameters.AddWithValue("@league", fields.Length > 6 ? ParseInt(fields[6]) : 0);
        command.ExecuteNonQuery();
    }
    private static int ParseInt(string value) => int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed) ? parsed : 0;
    /// <summary>
    /// Null becomes an empty string.
    /// </summary>
    private static string CleanField(string? value) => (value ?? string.Empty).Replace('|',' ').Replace('\r',' ').Replace('\n',' ').Trim();
}
