/*
 * Downloads the day's question database and its required media once a host authorization code has
 * been checked. DownloadAsync validates the code and then runs the synchronous FTP work on the
 * thread pool. It then fetches the media and fails with a listing if any media item failed.
 * DownloadQuestionFileCore reads an authorization list from the server, matches a line for the
 * code, enforces weekday and expiry rules, and logs each rejection. It then installs the
 * date-named database through a temporary file, keeping the prior copy. The pending-results guard
 * is checked at the start and again just before the live database is replaced.
 */
using System.Globalization;
using System.IO;
using System.Net;

namespace JalroRix.Engine;

internal static class GameDownloadService
{
    internal static async Task<GameDownloadResult> DownloadAsync(
        string authorizationCode,
        IProgress<TransferProgress> progress,
        CancellationToken token)
    {
        token.ThrowIfCancellationRequested();
        PendingResultsGuard.EnsureNoPendingResults();
        // Whitespace around the code is ignored here and trimmed again when passed on, so
        // "ab12cd34 " is accepted as eight characters.
        if (authorizationCode.Trim().Length != 8)
        {
            throw new InvalidOperationException("The Authorization Code must contain exactly eight characters.");
        }

        // The FTP calls block, so they run on the thread pool; the result is the audit warning
        // text, or null when logging succeeded.
        var auditWarning = await Task.Run(
            () => DownloadQuestionFile(authorizationCode.Trim(), progress, token),
            token);
        var mediaResult = await MediaDownloadService.DownloadRequiredAsync(progress, token);
        // Only the first twelve failure lines go into the message, after the summary.
        if (mediaResult.Failures.Count > 0)
        {
            throw new InvalidOperationException(
                mediaResult.Summary + Environment.NewLine
                + string.Join(Environment.NewLine, mediaResult.Failures.Take(12)));
        }

        var status = "Today's game and all required media are ready.";
        if (auditWarning is not null)
            status += Environment.NewLine + auditWarning;
        return new GameDownloadResult(status, mediaResult);
    }

    private static string? DownloadQuestionFile(
        string authorizationCode,
        IProgress<TransferProgress> progress,
        CancellationToken token)
        => DownloadQuestionFileCore(
            authorizationCode,
            progress,
            token,
            () => new ModernFtpConnection(
                "ftp://ftp.quizfiles.example/",
                "downloads@quizfiles.example",
                "<FTP_PASSWORD>",
                redirect: false),
            DateTime.Now);

    /// <summary>
    /// The connection factory and the clock value are parameters; DownloadQuestionFile supplies the
    /// live server and DateTime.Now.
    /// </summary>
    internal static string? DownloadQuestionFileCore(
        string authorizationCode,
        IProgress<TransferProgress> progress,
        CancellationToken token,
        Func<ModernFtpConnection> connect,
        DateTime timestamp)
    {
        token.ThrowIfCancellationRequested();
        PendingResultsGuard.EnsureNoPendingResults();
        progress.Report(new TransferProgress(0, "Authorizing this game download...", null));

        using var ftp = connect();
        var authorization = ftp.DownloadText("/authorization2.txt");

        var today = timestamp.Date;
        // Each authorization line is pipe-separated with at least five fields: a tag, the code, an
        // expiry, a value passed to the log, and allowed weekdays. The first matching line wins,
        // and both comparisons ignore case.
        var match = authorization.Split(['\r', '\n'], StringSplitOptions.RemoveEmptyEntries)
            .FirstOrDefault(line =>
            {
                var parts = line.Split('|');
                return parts.Length >= 5
                    && parts[0].Trim().Equals("garrivia", StringComparison.OrdinalIgnoreCase)
                    && parts[1].Trim().Equals(authorizationCode, StringComparison.OrdinalIgnoreCase);
            });
        if (match is null)
        {
            DownloadAuthorizationLog.TryRecord(
                ftp,
                timestamp,
                authorizationCode,
                string.Empty,
                DownloadAuthorizationOutcome.UnknownCode);
            throw new InvalidOperationException(
                "The host Authorization Code was not accepted. Code 27.");
        }
        var parts = match.Split('|');
        var expirationText = parts[2].Trim();
        var allowedDays = parts[4].Trim();
        // Allowed days are digits of DayOfWeek with Sunday as 0, matched by substring. With
        // "12345", a Saturday (6) is rejected, while an empty field allows every day.
        if (allowedDays.Length > 0 && !allowedDays.Contains(((int)today.DayOfWeek).ToString(CultureInfo.InvariantCulture), StringComparison.Ordinal))
        {
            DownloadAuthorizationLog.TryRecord(
                ftp,
                timestamp,
                authorizationCode,
                parts[3],
                DownloadAuthorizationOutcome.WrongDay);
            throw new InvalidOperationException("This host is not authorized to download on this day of the week. Code 19.");
        }
        // An empty expiry means no expiry. Otherwise the date must parse exactly as MM/dd/yyyy. It
        // is exclusive, so the code is already refused on the expiry day itself, and an unparsable
        // date is refused too.
        if (expirationText.Length > 0)
        {
            if (!DateTime.TryParseExact(
                    expirationText,
                    "MM/dd/yyyy",
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out var expiration)
                || today >= expiration.Date)
            {
                DownloadAuthorizationLog.TryRecord(
                    ftp,
                    timestamp,
                    authorizationCode,
                    parts[3],
                    DownloadAuthorizationOutcome.Expired);
                throw new InvalidOperationException(
                    "The host Authorization Code has expired or has an invalid expiry date. Code 12.");
            }
        }
        // This is the last cancellation check; the transfers below do not observe the token.
        token.ThrowIfCancellationRequested();

        var fileName = today.ToString("MM-dd-yyyy", CultureInfo.InvariantCulture) + ".db3";
        var remote = "/mgt_games/" + fileName;
        // Downloading under a ".download" name keeps the live database untouched until the new
        // file has passed validation.
        var temporaryLocal = Path.Combine(AppPaths.Root, fileName + ".download");
        string? auditWarning = null;
        progress.Report(new TransferProgress(8, "Downloading today's question set...", fileName));
        try
        {
            ftp.DownloadFile(remote, temporaryLocal, null);
            QuestionRepository.ValidateQuestionFile(temporaryLocal);
            // Checked again right before overwriting, so results that appeared during the download
            // still block the swap.
            PendingResultsGuard.EnsureNoPendingResults();

            // The backup always holds the database that was live just before this install.
            if (File.Exists(AppPaths.QuestionDatabase))
                File.Copy(AppPaths.QuestionDatabase, AppPaths.PreviousQuestionDatabase, true);
            File.Move(temporaryLocal, AppPaths.QuestionDatabase, true);
            ThemeSetManager.MarkDailyGameInstalled();
            // Option files are fetched only after the database is in place, and their failures
            // cannot undo it.
            DownloadOptional(ftp, "/mgt_games/mgt_options.cfg",
                Path.Combine(AppPaths.Root, "mgt_options.cfg"));
            DownloadOptional(ftp, "/mgt_games/mgt_scoreboard_options.cfg",
                Path.Combine(AppPaths.Root, "mgt_scoreboard_options.cfg"));
            progress.Report(new TransferProgress(15, "Question set verified. Checking media...", fileName));
        }
        finally
        {
            // After a successful move there is nothing to delete; otherwise this removes the
            // leftover download, and delete errors are ignored.
            try { File.Delete(temporaryLocal); } catch { }
            // This log call runs whether or not the block above completed. A non-null result is a
            // warning that is reported here and returned to the caller.
            auditWarning = DownloadAuthorizationLog.TryRecord(
                ftp,
                timestamp,
                authorizationCode,
                parts[3],
                DownloadAuthorizationOutcome.Accepted);
            if (auditWarning is not null)
                progress.Report(new TransferProgress(15, auditWarning, null));
        }
        return auditWarning;
    }

    /// <summary>
    /// A missing remote file keeps the existing local copy. The local file is replaced only after a
    /// complete transfer to the temporary name.
    /// </summary>
    private static void DownloadOptional(ModernFtpConnection ftp, string remote, string local)
    {
        try
        {
            if (!ftp.FileExists(remote))
                return;
            var temporary = local + ".download";
            ftp.DownloadFile(remote, temporary, null);
            File.Move(temporary, local, true);
        }
        catch
        {
            // Optional display settings must never block a validated daily database.
        }
    }
}
