/*
 * Holds fixed FTP endpoints, credentials and remote paths for authorization, daily games, results
 * and pre-game slides. It also holds the results database connection string, which is read from
 * the environment once at type initialization.
 */
namespace JalroRix.Engine;

internal static class ServerSettings
{
    /// <summary>
    /// ResultTransferService uploads queued files that are not .svr through this account, under
    /// ResultsPath.
    /// </summary>
    internal const string MainFtpRoot = "ftp://ftp.quiz-host.example/";
    internal const string MainFtpUser = "results@quiz-host.example";
    internal const string MainFtpPassword = "<FTP_PASSWORD>";
    internal const string AuthorizationPath = "/authorization2.txt";
    internal const string DailyGamesPath = "/mgt_games";
    internal const string ResultsPath = "/results";
    internal const string SlidesFtpRoot = "ftp://quiz-host.example/";
    internal const string SlidesFtpUser = "<SLIDES_FTP_USER>";
    internal const string SlidesFtpPassword = "<SLIDES_FTP_PASSWORD>";
    internal const string SlidesPath = "/quiz-host.example/games/New Default Pre-Game Slides/pre-game slides";
    /// <summary>
    /// JALRORIX_RESULTS_CONNECTION, when set, points the results database at another server.
    /// </summary>
    internal static readonly string ResultsConnection = Environment.GetEnvironmentVariable("JALRORIX_RESULTS_CONNECTION") ?? "Server=203.0.113.10;Database=<DATABASE>;Uid=<DB_USER>;Pwd=<DB_PASSWORD>;";
}
