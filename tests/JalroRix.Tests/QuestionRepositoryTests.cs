using System.IO;
using JalroRix.Engine;

namespace JalroRix.Tests;

public class QuestionRepositoryTests
{
    private static int CountUnused(string where) => Convert.ToInt32(Query($"SELECT COUNT(*) FROM data WHERE used=0 AND ({where})"));

    private static object? Query(string sql)
    {
        using var connection = new DatabaseConnection($"Data Source={AppPaths.QuestionDatabase};Version=3;Password={TestRoot.QuestionPassword};");
        connection.Open();
        using var command = new Microsoft.Data.Sqlite.SqliteCommand(sql, connection);
        return command.ExecuteScalar();
    }

    [Fact]
    public void NewGameIsValidatedAndGetsFiveRoundsRowsPerRound()
    {
        using var root = new TestRoot();
        root.WriteGame(4);
        var questions = new QuestionRepository();
        questions.ValidateForNewGame(4);
        Assert.Contains("Round 5 needs four", Assert.Throws<InvalidOperationException>(() => questions.ValidateForNewGame(5)).Message);
        Assert.Throws<InvalidOperationException>(() => questions.ValidateForNewGame(3));

        TestRoot.Runtime("INSERT INTO Results (TeamID,RoundID,Score) VALUES ('t','r',5)");
        questions.CreateRuntimeRounds(4);
        Assert.Equal(20L, TestRoot.Runtime("SELECT COUNT(*) FROM Rounds"));
        Assert.Equal(4L, TestRoot.Runtime("SELECT RoundNumber FROM Rounds WHERE RoundName='Round 4-Bonus'"));
        Assert.Equal(1L, TestRoot.Runtime("SELECT COUNT(*) FROM Rounds WHERE RoundName='Round 2-3'"));
        Assert.Equal(0L, TestRoot.Runtime("SELECT COUNT(*) FROM Results"));
    }

    [Fact]
    public void SelectsEachKindOfQuestion()
    {
        using var root = new TestRoot();
        root.WriteGame(4);
        var questions = new QuestionRepository();

        var standard = questions.SelectQuestion(3, 2, false);
        Assert.Equal(3, standard.Round);
        Assert.Equal(15, standard.PointValue);
        Assert.Equal(4, standard.Answers.Length);
        Assert.Equal($"Right {standard.Id}", standard.Answers[standard.CorrectLetter[0] - 'A']);
        Assert.StartsWith("3", standard.Id);

        var bonus = questions.SelectQuestion(2, 5, false);
        Assert.True(bonus.IsBonus);
        Assert.Equal(("25", "Bonus", 0), (bonus.Id, bonus.CorrectLetter, bonus.Answers.Length));

        var tiebreaker = questions.SelectQuestion(5, 1, true);
        Assert.True(tiebreaker.IsTiebreaker);
        Assert.Equal(("Tiebreaker", 0), (tiebreaker.CorrectLetter, tiebreaker.PointValue));
    }

    [Fact]
    public void ShownQuestionsAreNotSelectedAgainUntilReset()
    {
        using var root = new TestRoot();
        root.WriteGame(4);
        var questions = new QuestionRepository();
        for (var i = 0; i < 4; i++) questions.MarkShown(questions.SelectQuestion(1, i + 1, false));
        Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), Query("SELECT date_used FROM data WHERE id='11'"));
        Assert.Equal(new GameInventory(12, 4, 2), questions.InspectInventory(4));
        Assert.Contains("Round 1 Question 1", Assert.Throws<InvalidOperationException>(() => questions.SelectQuestion(1, 1, false)).Message);

        Assert.Equal(22, questions.ResetQuestions());
        Assert.Equal(new GameInventory(16, 4, 2), questions.InspectInventory(4));
    }

    [Fact]
    public void RecoveryReturnsTheQuestionsStillToPlay()
    {
        using var root = new TestRoot();
        root.WriteGame(4);
        var questions = new QuestionRepository();
        Query("UPDATE data SET used=1,date_used='2026-01-0'||(CAST(id AS INTEGER)%10)");

        questions.PrepareRecovery(4, 2, 3);
        // Rounds 3 and 4 come back whole, round 2 gets its two latest standard questions and its
        // Ante Up question, round 1 and the tiebreakers stay used.
        Assert.Equal(8, CountUnused("CAST(rank AS INTEGER)>2 AND question_type=''"));
        Assert.Equal("23,24,25", string.Join(",", Enumerable.Range(21, 5).Where(id => CountUnused($"id='{id}'") == 1)));
        Assert.Equal(0, CountUnused("CAST(rank AS INTEGER)<2 OR question_type='tiebreaker'"));

        Assert.Throws<InvalidOperationException>(() => questions.PrepareRecovery(4, 5, 1));
        Assert.Throws<InvalidOperationException>(() => questions.PrepareRecovery(4, 1, 6));
    }

    [Fact]
    public void MediaValidationExpandsDualImages()
    {
        using var root = new TestRoot();
        root.WriteQuestions((1, 1, "", "Q1_DUAL_A.png", "song.mp3", ""), (2, 1, "bonus", "map.jpg", "", "clip.mp4"));
        File.WriteAllText(Path.Combine(AppPaths.Images, "Q1_DUAL_A.png"), "a");
        File.WriteAllText(Path.Combine(AppPaths.Images, "map.jpg"), "m");

        Assert.Equal(["Q1_DUAL_B.png", "song.mp3", "clip.mp4"], new QuestionRepository().ValidateMedia());
        Assert.Equal(5, new QuestionRepository().GetMediaReferences().Count);
        var (first, second) = QuestionRepository.ResolveRuntimeImagePaths("DUAL_map.jpg");
        Assert.Equal(("DUAL_map_A.jpg", "DUAL_map_B.jpg"), (Path.GetFileName(first), Path.GetFileName(second)));
        Assert.Equal(Path.Combine(AppPaths.Images, "x.png"), QuestionRepository.ResolveRuntimeImagePaths("../x.png").PrimaryPath);
    }

    [Fact]
    public void DownloadedQuestionFileMustHoldQuestions()
    {
        using var root = new TestRoot();
        var path = Path.Combine(root.Path, "small.db3");
        File.WriteAllText(path, "x");
        Assert.Throws<InvalidDataException>(() => QuestionRepository.ValidateQuestionFile(path));
        root.WriteGame(4);
        QuestionRepository.ValidateQuestionFile(AppPaths.QuestionDatabase);
    }
}
