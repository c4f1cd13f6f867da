using System.Text.Json;
using JalroRix.Engine;
using MySqlConnector;

namespace JalroRix.Tests;

public class QuestionStatsTests
{
    static QuestionStatsTests()
    {
        if (Environment.GetEnvironmentVariable("JALRORIX_RESULTS_CONNECTION") is null)
            Environment.SetEnvironmentVariable("JALRORIX_RESULTS_CONNECTION", "Server=127.0.0.1;Database=jalrorix;Uid=jalrorix;Pwd=jalrorix;");
    }

    /// <summary>A four-round game with two teams; question ids are fresh so runs don't meet in the results database.</summary>
    private static (string Standard, string Bonus) PlayGame()
    {
        new QuestionRepository().CreateRuntimeRounds(4);
        TestRoot.Runtime("INSERT INTO Teams(TeamID,TeamName,TeamNumber) VALUES('t1','One',1),('t2','Two',2)");
        foreach (var (team, round, answer, score, joker) in new[]
                 { ("t1", "Round 1-1", "B", 0, 0), ("t2", "Round 1-1", "A", 5, 1), ("t1", "Round 1-1", "A", 5, 0), ("t2", "Round 1-Bonus", "", -10, 0) })
            TestRoot.Runtime("INSERT INTO Results(TeamID,RoundID,Score,Answer,Joker) SELECT @team,RoundID,@score,@answer,@joker FROM Rounds WHERE RoundName=@round",
                ("@team", team), ("@round", round), ("@answer", answer), ("@score", score), ("@joker", joker));
        var ids = (Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N"));
        QuestionStatsTracker.ResetSession();
        QuestionStatsTracker.RecordShownQuestion(ids.Item1, QuestionStatsTracker.CurrentRoundName(false, 1, 1, false), "R1-Q1 - 5 Points", "multiple-choice", "Right", 5, "A");
        QuestionStatsTracker.RecordShownQuestion(ids.Item1, QuestionStatsTracker.CurrentRoundName(false, 1, 1, false), "R1-Q1 - 5 Points", "multiple-choice", "Right", 5, "A");
        QuestionStatsTracker.RecordShownQuestion(ids.Item2, QuestionStatsTracker.CurrentRoundName(false, 1, 5, true), "R1 Ante Up!", "bonus", "Right", 5, "D");
        return ids;
    }

    [Fact]
    public void CapturingAGameAddsEachTeamsLatestAnswerToEveryShownQuestionOnce()
    {
        using var root = new TestRoot();
        var (standard, bonus) = PlayGame();
        QuestionStatsTracker.RecordShownQuestion("901", QuestionStatsTracker.CurrentRoundName(true, 5, 1, false), "Tiebreaker", "tiebreaker", "1969", 0, "");
        QuestionStatsTracker.CaptureCurrentGameStats();
        QuestionStatsTracker.CaptureCurrentGameStats();

        var file = Assert.Single(Directory.GetFiles(AppPaths.Analytics));
        var game = JsonSerializer.Deserialize<QuestionStatsTracker.CapturedGame>(File.ReadAllText(file))!;
        Assert.Equal([standard, bonus, "901"], game.Questions.Select(question => question.Id));
        Assert.Equal([new("A", 5, false), new("A", 5, true)], game.Questions[0].Answers);
        Assert.Equal(new QuestionStatsTracker.AnswerEntry("", -10, false), Assert.Single(game.Questions[1].Answers));
        Assert.Empty(game.Questions[2].Answers);
    }

    [Fact]
    public void AFailedRecordingIsLoggedInsteadOfThrown()
    {
        using var root = new TestRoot();
        Directory.CreateDirectory(Path.Combine(AppPaths.QuestionStats, "current-game.json"));
        QuestionStatsTracker.RecordShownQuestion("11", "Round 1-1", "R1-Q1 - 5 Points", "multiple-choice", "Right", 5, "A");
        Assert.Contains("show-question", File.ReadAllText(Path.Combine(root.Path, "question-stats-error.log")));
    }

    [Fact]
    public void UploadSendsEachCapturedGameOnceAndKeepsItPendingWhenTheServerRefuses()
    {
        using var root = new TestRoot();
        var (standard, _) = PlayGame();
        QuestionStatsTracker.CaptureCurrentGameStats();

        Assert.ThrowsAny<MySqlException>(() => QuestionStatsTracker.UploadPendingQuestionAnalytics(ServerSettings.ResultsConnection + "Pwd=wrong;"));
        Assert.Single(Directory.GetFiles(AppPaths.Analytics, "game-*.json"));
        Assert.Equal(2, QuestionStatsTracker.UploadPendingQuestionAnalytics(ServerSettings.ResultsConnection));
        Assert.Equal(0, QuestionStatsTracker.UploadPendingQuestionAnalytics(ServerSettings.ResultsConnection));

        using var connection = new MySqlConnection(ServerSettings.ResultsConnection);
        connection.Open();
        using var command = new MySqlCommand("SELECT RoundName,Answers FROM QuestionAnalytics WHERE QuestionId=@id", connection);
        command.Parameters.AddWithValue("@id", standard);
        using var reader = command.ExecuteReader();
        Assert.True(reader.Read());
        Assert.Equal("Round 1-1", reader.GetString(0));
        Assert.Contains("\"Joker\":true", reader.GetString(1));
        Assert.False(reader.Read());
    }

    [Fact]
    public void PurgesRemoveLegacyExportsAndUploadedAnalyticsOnly()
    {
        using var root = new TestRoot();
        QuestionStatsTracker.RecordShownQuestion("11", "Round 1-1", "R1-Q1 - 5 Points", "multiple-choice", "Right", 5, "A");
        File.WriteAllText(Path.Combine(AppPaths.QuestionStats, "question-stats-2023.csv"), "old");
        File.WriteAllText(Path.Combine(AppPaths.Analytics, "game-1.json"), "{}");
        File.WriteAllText(Path.Combine(AppPaths.Analytics, "game-0.uploaded"), "{}");
        QuestionStatsTracker.PurgeLegacyQuestionStatsExports();
        QuestionStatsTracker.PurgeCompletedLocalAnalytics();
        Assert.Equal(["current-game.json"], Directory.GetFiles(AppPaths.QuestionStats).Select(Path.GetFileName));
        Assert.Equal(["game-1.json"], Directory.GetFiles(AppPaths.Analytics).Select(Path.GetFileName));
    }
}
