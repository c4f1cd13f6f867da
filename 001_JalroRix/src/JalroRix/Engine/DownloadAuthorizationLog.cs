using System.Globalization;

namespace JalroRix.Engine;

/// <summary>
/// Records each download authorization attempt as one line of the server's log file beside the
/// authorization list: time, code, the value from the code's line, and the outcome.
/// </summary>
internal static class DownloadAuthorizationLog
{
    internal const string RemotePath = "/authorization2.log";

    /// <summary>
    /// Returns null when the record was written, otherwise a warning for the host.
    /// </summary>
    internal static string? TryRecord(ModernFtpConnection ftp, DateTime timestamp, string code, string value,
        DownloadAuthorizationOutcome outcome)
    {
        try
        {
            ftp.AppendText(RemotePath, string.Join('|',
                timestamp.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                code, value.Trim(), outcome) + "\r\n");
            return null;
        }
        catch (Exception exception)
        {
            return "The download could not be recorded on the server: " + exception.GetBaseException().Message;
        }
    }
}
