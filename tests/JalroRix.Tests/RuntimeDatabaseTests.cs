using System.IO;
using JalroRix.Engine;

namespace JalroRix.Tests;

public class RuntimeDatabaseTests
{
    private static void Result(string team, string round, int score, string answer) =>
        TestRoot.Runtime("INSERT INTO Results (TeamID,RoundID,Score,Answer) SELECT @team,RoundID,@score,@answer FROM Rounds WHERE RoundName=@round",
            ("@team", team), ("@round", round), ("@score", score), ("@answer", answer));

    private static void Team(string id, bool hidden) =>
        TestRoot.Runtime("INSERT INTO Teams (TeamID,TeamName,TeamHide) VALUES (@id,@id,@hidden)", ("@id", id), ("@hidden", hidden ? 1 : 0));

    [Fact]
    public void AnswerAndWagerSharesCountEachTeamsLatestResult()
    {
        using var root = new TestRoot();
        new QuestionRepository().CreateRuntimeRounds(4);
        Team("a", false); Team("b", false); Team("c", false); Team("h", true);
        Result("a", "Round 1-1", 0, "A"); Result("a", "Round 1-1", 0, "b");
        Result("b", "Round 1-1", 0, "B"); Result("c", "Round 1-1", 0, "x"); Result("h", "Round 1-2", 0, "C");
        var answers = AnswerDistribution.Read("Round 1-1");
        Assert.Equal([0, 100, 0, 0], answers.Percentages);
        Assert.Equal(2, answers.Submitted);

        Result("a", "Round 1-Bonus", 20, ""); Result("b", "Round 1-Bonus", -10, "");
        var wagers = WagerDistribution.Read("Round 1-Bonus");
        Assert.Equal([34, 33, 33], wagers.Percentages);
        Assert.Equal(3, wagers.Teams);
    }

    [Fact]
    public void SharesHandOutRoundingPointsToLargestRemainders()
    {
        Assert.Equal([34, 33, 33, 0], AnswerDistribution.FromCounts([1, 1, 1, 0]).Percentages);
        Assert.Equal([0, 0, 0, 0], AnswerDistribution.FromCounts([0, 0, 0, 0]).Percentages);
        Assert.Throws<ArgumentException>(() => AnswerDistribution.FromCounts([1, -1, 0, 0]));
    }

    [Fact]
    public void PendingResultsBlockDownloads()
    {
        using var root = new TestRoot();
        Assert.Null(PendingResultsGuard.GetBlockingMessage());
        foreach (var name in new[] { "e", "d", "c", "b", "a" }) File.WriteAllText(Path.Combine(AppPaths.Results, name + ".svr"), "");
        var message = Assert.Throws<InvalidOperationException>(PendingResultsGuard.EnsureNoPendingResults).Message;
        Assert.Contains("5 pending result files", message);
        Assert.EndsWith("a.svr\nb.svr\nc.svr\n...and 2 more.".Replace("\n", Environment.NewLine), message);
    }

    [Fact]
    public void PreferencesAreSavedAndReadBack()
    {
        using var root = new TestRoot();
        HostPreferencesStore.Current.MusicVolume = 80;
        HostPreferencesStore.Current.TeamNames = [.. HostPreferencesStore.Normalize([" Bob", "bob", "", "alice"])];
        HostPreferencesStore.Save();
        TestRoot.ReloadPreferences();
        Assert.Equal((80, "alice,Bob"), (HostPreferencesStore.Current.MusicVolume, string.Join(",", HostPreferencesStore.Current.TeamNames)));
    }

    [Fact]
    public void CorruptPreferencesFallBackToDefaults()
    {
        using var root = new TestRoot();
        File.WriteAllText(AppPaths.PreferencesFile, "{ not json");
        Assert.Equal(210, HostPreferencesStore.Current.QuestionLengthSeconds);
    }

    [Fact]
    public void FirstRunSetupKeepsAnExistingDatabase()
    {
        using var root = new TestRoot();
        Team("kept", false);
        FirstRunDatabaseSetup.Ensure(root.Path);
        Assert.Equal(1L, TestRoot.Runtime("SELECT COUNT(*) FROM Teams"));
    }
}
