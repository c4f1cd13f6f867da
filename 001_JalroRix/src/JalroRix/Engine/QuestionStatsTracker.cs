using System.IO;
using System.Text.Json;
using Microsoft.Data.Sqlite;
using MySqlConnector;

namespace JalroRix.Engine;

/// <summary>
/// Records the questions shown in the current game (QuestionStats/current-game.json), captures them
/// with the teams' answers into Analytics/game-*.json when results are queued, and uploads those to
/// the results database; an uploaded file is renamed to .uploaded until the next start purges it.
/// </summary>
internal static class QuestionStatsTracker
{
    internal sealed record AnswerEntry(string Answer, int Score, bool Joker);

    internal sealed record ShownQuestion(string Id, string RoundName, string RoundLabel, string Kind,
        string CorrectAnswer, int PointValue, string CorrectLetter, AnswerEntry[] Answers);

    internal sealed record CapturedGame(DateTime CapturedAt, ShownQuestion[] Questions);

    private static string SessionFile => Path.Combine(AppPaths.QuestionStats, "current-game.json");

    /// <summary>
    /// Everything in QuestionStats except the current game's record is an export of an older
    /// version, which kept its statistics there before they moved to Analytics.
    /// </summary>
    internal static void PurgeLegacyQuestionStatsExports()
    {
        foreach (var path in Directory.EnumerateFiles(AppPaths.QuestionStats))
            if (!Path.GetFileName(path).Equals("current-game.json", StringComparison.OrdinalIgnoreCase))
                File.Delete(path);
    }

    internal static void PurgeCompletedLocalAnalytics()
    {
        foreach (var path in Directory.EnumerateFiles(AppPaths.Analytics, "*.uploaded"))
            File.Delete(path);
    }

    internal static void ResetSession() => File.Delete(SessionFile);

    /// <summary>
    /// A question shown again is recorded once. A failure is logged, never thrown, so statistics
    /// cannot stop a question from being shown.
    /// </summary>
    internal static void RecordShownQuestion(string id, string roundName, string roundLabel, string kind,
        string correctAnswer, int pointValue, string correctLetter)
    {
        try
        {
            var shown = ReadSession();
            if (shown.Any(question => question.Id == id)) return;
            shown.Add(new ShownQuestion(id, roundName, roundLabel, kind, correctAnswer, pointValue, correctLetter, []));
            File.WriteAllText(SessionFile, JsonSerializer.Serialize(shown));
        }
        catch (Exception ex) { LogRecordingFailure("show-question", ex); }
    }

    /// <summary>
    /// The Rounds name of a question, as QuestionRepository.CreateRuntimeRounds writes it. Tiebreakers
    /// have no round row.
    /// </summary>
    internal static string CurrentRoundName(bool tiebreaker, int round, int number, bool bonus) =>
        tiebreaker ? "Tiebreaker" : $"Round {round}-{(bonus ? "Bonus" : number)}";

    /// <summary>
    /// Adds each team's latest answer for every shown question and moves the game into Analytics,
    /// so a game is captured once.
    /// </summary>
    internal static void CaptureCurrentGameStats()
    {
        var shown = ReadSession();
        if (shown.Count == 0) return;
        using var connection = new DatabaseConnection($"Data Source={AppPaths.RuntimeDatabase};Version=3;");
        connection.Open();
        var questions = shown.Select(question => question with { Answers = ReadAnswers(connection, question.RoundName) }).ToArray();
        var path = Path.Combine(AppPaths.Analytics, $"game-{DateTime.Now:yyyyMMdd-HHmmss-fff}.json");
        File.WriteAllText(path, JsonSerializer.Serialize(new CapturedGame(DateTime.Now, questions)));
        ResetSession();
    }

    /// <summary>
    /// Sends every captured game not yet uploaded, one transaction a game, and returns the number
    /// of questions sent.
    /// </summary>
    internal static int UploadPendingQuestionAnalytics(string connectionString)
    {
        var pending = Directory.EnumerateFiles(AppPaths.Analytics, "game-*.json").Order().ToArray();
        if (pending.Length == 0) return 0;
        using var connection = new MySqlConnection(connectionString);
        connection.Open();
        var sent = 0;
        foreach (var path in pending)
        {
            var game = JsonSerializer.Deserialize<CapturedGame>(File.ReadAllText(path))!;
            using (var transaction = connection.BeginTransaction())
            {
                foreach (var question in game.Questions)
                {
                    using var command = new MySqlCommand("""
                        INSERT INTO QuestionAnalytics(CapturedAt,QuestionId,RoundName,RoundLabel,Kind,CorrectAnswer,CorrectLetter,PointValue,Answers)
                        VALUES(@captured,@id,@round,@label,@kind,@answer,@letter,@points,@answers)
                        """, connection, transaction);
                    command.Parameters.AddWithValue("@captured", game.CapturedAt);
                    command.Parameters.AddWithValue("@id", question.Id);
                    command.Parameters.AddWithValue("@round", question.RoundName);
                    command.Parameters.AddWithValue("@label", question.RoundLabel);
                    command.Parameters.AddWithValue("@kind", question.Kind);
                    command.Parameters.AddWithValue("@answer", question.CorrectAnswer);
                    command.Parameters.AddWithValue("@letter", question.CorrectLetter);
                    command.Parameters.AddWithValue("@points", question.PointValue);
                    command.Parameters.AddWithValue("@answers", JsonSerializer.Serialize(question.Answers));
                    command.ExecuteNonQuery();
                }
                transaction.Commit();
            }
            File.Move(path, Path.ChangeExtension(path, ".uploaded"));
            sent += game.Questions.Length;
        }
        return sent;
    }

    internal static void LogRecordingFailure(string context, Exception ex) =>
        File.AppendAllText(Path.Combine(AppPaths.Root, "question-stats-error.log"),
            $"{DateTime.Now:s} {context}: {ex.GetBaseException().Message}{Environment.NewLine}");

    internal static void LogUploadFailure(Exception ex) =>
        File.AppendAllText(AppPaths.ResultUploadLog,
            $"{DateTime.Now:s} Question analytics: {ex.GetBaseException().Message}{Environment.NewLine}");

    private static List<ShownQuestion> ReadSession() => File.Exists(SessionFile)
        ? JsonSerializer.Deserialize<List<ShownQuestion>>(File.ReadAllText(SessionFile)) ?? []
        : [];

    /// <summary>
    /// Rows arrive newest first, so only each team's latest result for the round counts, as in
    /// AnswerDistribution.
    /// </summary>
    private static AnswerEntry[] ReadAnswers(SqliteConnection connection, string roundName)
    {
        using var command = new SqliteCommand("""
            SELECT r.TeamID,r.Answer,r.Score,r.Joker FROM Results r JOIN Rounds q ON q.RoundID=r.RoundID
            JOIN Teams t ON t.TeamID=r.TeamID
            WHERE q.RoundName=@round ORDER BY r.rowid DESC
            """, connection);
        command.Parameters.AddWithValue("@round", roundName);
        using var reader = command.ExecuteReader();
        var teams = new HashSet<string>(StringComparer.Ordinal);
        var answers = new List<AnswerEntry>();
        while (reader.Read())
            if (teams.Add(Convert.ToString(reader["TeamID"]) ?? string.Empty))
                answers.Add(new AnswerEntry(Convert.ToString(reader["Answer"]) ?? string.Empty,
                    Convert.ToInt32(reader["Score"]), Convert.ToInt32(reader["Joker"]) != 0));
        return answers.ToArray();
    }
}
