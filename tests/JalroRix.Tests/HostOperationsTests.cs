using System.Text.Json;
using JalroRix.Engine;
using Row = JalroRix.Engine.ModernHostOperations.ScoreRow;

namespace JalroRix.Tests;

public class HostOperationsTests
{
    internal static readonly Main Loaded = new();

    /// <summary>Writes and starts a four-round game with host, venue and region set.</summary>
    internal static void StartGame(TestRoot root)
    {
        root.WriteGame(4);
        new QuestionRepository().CreateRuntimeRounds(4);
        ModernHostOperations.SaveEvent(JsonSerializer.Serialize(new
        {
            hosts = new[] { "Sam" }, events = new[] { "GarriVia" }, venues = new[] { "The Anchor" },
            regions = new[] { "North" }, selectedHost = "Sam", selectedEvent = "GarriVia",
            selectedVenue = "The Anchor", selectedRegion = "North"
        }));
    }

    /// <summary>Adds a team as the teams editor sends it and returns its id.</summary>
    internal static string AddTeam(string name, int number, int players = 0, bool hidden = false, bool bonus = false, int league = 0)
    {
        ModernHostOperations.AddTeam(TeamPayload("", name, number, players, hidden, bonus, league));
        return ModernHostOperations.CaptureTeams().Teams.Single(team => team.Number == number).Id;
    }

    private static string TeamPayload(string id, string name, int number, int players = 0, bool hidden = false, bool bonus = false, int league = 0) =>
        JsonSerializer.Serialize(new { id, name, number, players, hidden, bonus, leagueNumber = league });

    /// <summary>Mirrors what the engine sets and records when it loads a question; question 5 is the Ante Up.</summary>
    internal static void Load(int round, int number, string letter = "Bonus")
    {
        Loaded.CurrentRound = round;
        Loaded.BonusQuestion = Loaded.AnteUpActive = number == 5;
        Loaded.TiebreakerActive = false;
        ActiveQuestion.Round = round;
        ActiveQuestion.Number = number;
        ActiveQuestion.PointValue = round * 5;
        ActiveQuestion.CorrectLetter = letter;
        ModernHostOperations.RecordLoadedQuestion(Loaded);
    }

    /// <summary>The payload of the scores editor's answer, clear and bonus commands.</summary>
    internal static string Score(string round, string teamId, string answer = "", int score = 0) =>
        JsonSerializer.Serialize(new { round, teamId, answer, score });

    [Fact]
    public void TeamsAreAddedUpdatedDeletedAndTheirNamesKeptInTheLibrary()
    {
        using var root = new TestRoot();
        var id = AddTeam("Quizzards", 3);
        Assert.Equal(4, ModernHostOperations.CaptureTeams().NextTeamNumber);
        ModernHostOperations.UpdateTeam(TeamPayload(id, " Quiz Wizards ", 3, 5, true, true, 12));
        Assert.Equal(new ModernHostOperations.TeamRow(id, "Quiz Wizards", 3, 5, true, true, 12),
            ModernHostOperations.CaptureTeams().Teams.Single());
        ModernHostOperations.DeleteTeam(TeamPayload(id, "", 0));
        Assert.Empty(ModernHostOperations.CaptureTeams().Teams);
        // The word bonus row went with the team.
        Assert.Equal(0L, TestRoot.Runtime("SELECT COUNT(*) FROM Results"));
        Assert.Equal(1, ModernHostOperations.CaptureTeams().NextTeamNumber);

        ModernHostOperations.AddTeamLibraryName(" Bar Flies ");
        ModernHostOperations.AddTeamLibraryName("Alpha");
        Assert.Equal(["Alpha", "Bar Flies"], ModernHostOperations.CaptureTeams().TeamNames);
        ModernHostOperations.RemoveTeamLibraryName("bar flies");
        Assert.Equal(["Alpha"], ModernHostOperations.CaptureTeams().TeamNames);
        Assert.Contains("Alpha", File.ReadAllText(AppPaths.PreferencesFile));
    }

    [Fact]
    public void EventSaveIsCapturedAndLetsTeamsBeEntered()
    {
        using var root = new TestRoot();
        Assert.False(ModernHostOperations.CaptureTeams().EventVenueReady);
        ModernHostOperations.SaveEvent(JsonSerializer.Serialize(new
        {
            hosts = new[] { "Sam", "sam" }, events = new[] { "GarriVia" }, venues = new[] { "The Anchor", "Mill" },
            regions = new[] { "North" }, selectedHost = "Sam", selectedEvent = "GarriVia",
            selectedVenue = " The Anchor ", selectedRegion = "North"
        }));
        var state = ModernHostOperations.CaptureEvent();
        Assert.Equal(["Sam"], state.HostNames);
        Assert.Equal(["Mill", "The Anchor"], state.VenueNames);
        Assert.Equal(["North"], state.RegionNames);
        Assert.Equal(("Sam", "The Anchor", "North"), (state.SelectedHost, state.SelectedVenue, state.SelectedRegion));
        Assert.Equal(("The Anchor", "North"), (EventVenueSettings.CurrentVenue, EventVenueSettings.CurrentRegion));
        Assert.True(ModernHostOperations.CaptureTeams().EventVenueReady);
        Assert.Contains("The Anchor", File.ReadAllText(AppPaths.PreferencesFile));
    }

    [Fact]
    public void AnswersAreScoredAgainstTheirRoundAndCanBeChangedOrCleared()
    {
        using var root = new TestRoot();
        StartGame(root);
        var alpha = AddTeam("Alpha", 1);
        var beta = AddTeam("Beta", 2);
        // A round's answer sheets are scored after the next question was loaded.
        Load(2, 3, "C");
        Load(2, 4, "B");
        ModernHostOperations.EnterAnswer(Loaded, Score("Round 2-3", alpha, "c"));
        ModernHostOperations.EnterAnswer(Loaded, Score("Round 2-3", beta, "A"));
        var scores = ModernHostOperations.CaptureScores(Loaded, "Round 2-3");
        Assert.Equal(("Round 2-3", 10, "C", false), (scores.SelectedRound, scores.PointValue, scores.CorrectAnswer, scores.IsBonus));
        Assert.Equal([new Row(alpha, 1, "Alpha", 10, 10, "C", true, 0, false, true),
            new Row(beta, 2, "Beta", 0, 0, "A", true, 0, false, false)], scores.Scores);

        ModernHostOperations.EnterAnswer(Loaded, Score("Round 2-3", beta, "C"));
        ModernHostOperations.ClearAnswer(Score("Round 2-3", alpha));
        scores = ModernHostOperations.CaptureScores(Loaded, "Round 2-3");
        Assert.Equal([(0, false, ""), (10, true, "C")], scores.Scores.Select(row => (row.TotalScore, row.Entered, row.Answer)));
        var distribution = AnswerDistribution.Read("Round 2-3");
        Assert.Equal([0, 0, 100, 0], distribution.Percentages);
        Assert.Equal(1, distribution.Submitted);

        var error = Assert.Throws<InvalidOperationException>(() => ModernHostOperations.EnterAnswer(Loaded, Score("Round 3-1", alpha, "A")));
        Assert.Contains("Round 3-1", error.Message);
    }

    [Fact]
    public void AnteUpWagersAreSavedForAllTeams()
    {
        using var root = new TestRoot();
        StartGame(root);
        string[] teams = [AddTeam("Alpha", 1), AddTeam("Beta", 2), AddTeam("Gamma", 3)];
        Load(1, 1, "A");
        foreach (var team in teams[..2]) ModernHostOperations.EnterAnswer(Loaded, Score("Round 1-1", team, "A"));
        Load(1, 5);
        var json = JsonSerializer.Serialize(new
        {
            round = "Round 1-Bonus",
            scores = teams.Zip([5, -5, 0], (teamId, score) => new { round = "Round 1-Bonus", teamId, score })
        });
        Assert.Equal("Round 1-Bonus", ModernHostOperations.ApplyBonusAll(json));
        Assert.Equal("Round 1-Bonus", ModernHostOperations.RequestedRound(json));
        var scores = ModernHostOperations.CaptureScores(Loaded, "Round 1-Bonus");
        Assert.True(scores.IsBonus);
        Assert.Equal([(5, 10, true, true), (-5, 0, true, false), (0, 0, true, false)],
            scores.Scores.Select(row => (row.BonusScore, row.TotalScore, row.Entered, row.AnswerCorrect)));
        Assert.Equal([34, 33, 33], WagerDistribution.Read("Round 1-Bonus").Percentages);

        ModernHostOperations.ApplyBonus(Score("Round 1-Bonus", teams[2], score: 3));
        Assert.Equal(3, ModernHostOperations.CaptureScores(Loaded).Scores[2].TotalScore);

        // The editor's marker turns green when a positive wager is typed on a ready row.
        var row = new ScoreRow { BonusReady = true };
        var changed = new List<string?>();
        row.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        row.BonusScoreText = "5";
        Assert.Contains("EnteredMarkerBrush", changed);
    }

    [Fact]
    public void ScoreCorrectionsAddToTheTotalButNotToTheRound()
    {
        using var root = new TestRoot();
        StartGame(root);
        var alpha = AddTeam("Alpha", 1);
        var beta = AddTeam("Beta", 2);
        Load(1, 1, "B");
        ModernHostOperations.EnterAnswer(Loaded, Score("Round 1-1", alpha, "B"));
        var json = JsonSerializer.Serialize(new[] { new { round = "Round 1-1", teamId = alpha, amount = -3 }, new { round = "Round 1-1", teamId = beta, amount = 7 } });
        ModernHostOperations.ApplyScoreCorrectionsAll(json);
        ModernHostOperations.ApplyScoreCorrectionsAll(JsonSerializer.Serialize(new[] { new { round = "Round 1-1", teamId = beta, amount = 1 } }));
        Assert.Equal("Round 1-1", ModernHostOperations.RequestedRound(json));
        var scores = ModernHostOperations.CaptureScores(Loaded, "Round 1-1");
        Assert.Equal([(5, 2, "B"), (0, 8, "")], scores.Scores.Select(row => (row.RoundScore, row.TotalScore, row.Answer)));
        Assert.Equal(1, AnswerDistribution.Read("Round 1-1").Submitted);

        // The editor's status colour follows a typed adjustment.
        var row = new ScoreCorrectionRow();
        var changed = new List<string?>();
        row.PropertyChanged += (_, e) => changed.Add(e.PropertyName);
        row.CorrectionAmountText = "7";
        Assert.Contains("CorrectionStatusBrush", changed);
    }

    [Fact]
    public void TeamsMarkedAddBonusGetTheWordBonusInEveryGame()
    {
        using var root = new TestRoot();
        StartGame(root);
        var alpha = AddTeam("Alpha", 1, bonus: true);
        AddTeam("Beta", 2);
        Assert.Equal([(25, true), (0, false)],
            ModernHostOperations.CaptureScores(Loaded).Scores.Select(row => (row.TotalScore, row.WordBonusApplied)));
        // A new game clears every result; the bonus comes back with the scores.
        new QuestionRepository().CreateRuntimeRounds(4);
        Assert.Equal(25, ModernHostOperations.CaptureScores(Loaded).Scores[0].TotalScore);
        ModernHostOperations.UpdateTeam(TeamPayload(alpha, "Alpha", 1));
        Assert.Equal((0, false), ModernHostOperations.CaptureScores(Loaded).Scores.Select(row => (row.TotalScore, row.WordBonusApplied)).First());
    }

    [Fact]
    public void TotalsAddUpAcrossRoundsWithJokersDoubledAndHiddenTeamsLeftOut()
    {
        using var root = new TestRoot();
        StartGame(root);
        var alpha = AddTeam("Alpha", 1);
        var beta = AddTeam("Beta", 2);
        var hidden = AddTeam("Hidden", 3, hidden: true);
        Load(1, 2, "A");
        ModernHostOperations.EnterAnswer(Loaded, Score("Round 1-2", alpha, "A"));
        Load(3, 1, "D");
        foreach (var team in new[] { alpha, beta, hidden }) ModernHostOperations.EnterAnswer(Loaded, Score("Round 3-1", team, "D"));
        TestRoot.Runtime("UPDATE Results SET Joker=1 WHERE TeamID=@team AND RoundID=(SELECT RoundID FROM Rounds WHERE RoundName='Round 3-1')",
            ("@team", alpha));
        var scores = ModernHostOperations.CaptureScores(Loaded);
        Assert.Equal([(alpha, 30, 35), (beta, 15, 15)], scores.Scores.Select(row => (row.TeamId, row.RoundScore, row.TotalScore)));
    }

    [Fact]
    public void OnlyTheLastRoundsAnteUpIsTheFinalOne()
    {
        using var root = new TestRoot();
        root.WriteGame(4);
        new QuestionRepository().CreateRuntimeRounds(4);
        Assert.True(ModernHostOperations.IsFinalAnteUpRound(Loaded, "Round 4-Bonus"));
        Assert.False(ModernHostOperations.IsFinalAnteUpRound(Loaded, "Round 3-Bonus"));
        Assert.False(ModernHostOperations.IsFinalAnteUpRound(Loaded, "Round 4-4"));
        new QuestionRepository().CreateRuntimeRounds(5);
        Assert.False(ModernHostOperations.IsFinalAnteUpRound(Loaded, "Round 4-Bonus"));
        Assert.True(ModernHostOperations.IsFinalAnteUpRound(Loaded, "Round 5-Bonus"));
    }

    [Fact]
    public void AnOlderFileGetsTheLeagueNumberColumn()
    {
        using var root = new TestRoot();
        TestRoot.Runtime("DROP TABLE Teams");
        TestRoot.Runtime("CREATE TABLE Teams (TeamID TEXT, TeamName TEXT)");
        TestRoot.Runtime("INSERT INTO Teams VALUES ('old','Alpha')");
        ModernHostOperations.EnsureTeamLeagueNumberColumn();
        Assert.Equal(0L, TestRoot.Runtime("SELECT LeagueNumber FROM Teams"));
    }
}
