using System.Text.Json;
using JalroRix.Engine;
using HostScore = JalroRix.Engine.ModernHostOperations.ScoreRow;

namespace JalroRix.Tests;

public class FinalStandingsTests
{
    private static HostScore Row(string id, int total) => new(id, 0, "Team " + id, 0, total, "", true, 0, false, false);

    [Fact]
    public void DistinctScoresTakePlacesInScoreOrderWithoutConfirmation()
    {
        FinalStandings.Reset();
        var state = FinalStandings.Capture([Row("a", 30), Row("b", 50), Row("c", 40)]);
        Assert.Equal(["b", "c", "a"], state.Teams.Select(team => team.TeamId));
        Assert.Equal([1, 2, 3], state.Teams.Select(team => team.Place));
        Assert.False(state.ConfirmationRequired);
        Assert.DoesNotContain(state.Teams, team => team.CanOrder);
    }

    [Fact]
    public void TiedTeamsNeedAConfirmedOrderThatAScoreChangeMakesStale()
    {
        FinalStandings.Reset();
        HostScore[] scores = [Row("a", 50), Row("b", 50), Row("c", 40)];
        var state = FinalStandings.Capture(scores);
        Assert.True(state.ConfirmationRequired);
        Assert.Equal([true, true, false], state.Teams.Select(team => team.CanOrder));

        // The window's JSON, read back as GameEngine reads it.
        var json = JsonSerializer.Serialize(new FinalPositionsRequest { Signature = state.Signature, TeamIds = ["b", "a", "c"] });
        FinalStandings.Confirm(scores, JsonSerializer.Deserialize<FinalPositionsRequest>(json, new JsonSerializerOptions { PropertyNameCaseInsensitive = true })!);
        var confirmed = FinalStandings.Capture(scores);
        Assert.True(confirmed.Confirmed);
        Assert.False(confirmed.ConfirmationRequired);
        Assert.Equal(["b", "a", "c"], confirmed.Teams.Select(team => team.TeamId));
        Assert.Equal([1, 2, 3], confirmed.Teams.Select(team => team.Place));

        scores[2] = Row("c", 45);
        var changed = FinalStandings.Capture(scores);
        Assert.True(changed.ConfirmationRequired);
        Assert.Equal(["a", "b", "c"], changed.Teams.Select(team => team.TeamId));
        var stale = new FinalPositionsRequest { Signature = state.Signature, TeamIds = ["b", "a", "c"] };
        Assert.Throws<InvalidOperationException>(() => FinalStandings.Confirm(scores, stale));
        Assert.False(FinalStandings.Capture(scores).Confirmed);
    }

    [Fact]
    public void FinalScoresWaitForTheFinalAnswerAndATiebreakerReopensTheOrder()
    {
        FinalStandings.Reset();
        HostScore[] scores = [Row("a", 50), Row("b", 50)];
        Assert.False(FinalStandings.IsAnswerShown());
        FinalStandings.MarkFinalQuestionShown();
        Assert.False(FinalStandings.IsAnswerShown());
        FinalStandings.MarkAnswerShown();
        Assert.True(FinalStandings.IsAnswerShown());
        FinalStandings.Confirm(scores, new FinalPositionsRequest { Signature = FinalStandings.Capture(scores).Signature, TeamIds = ["b", "a"] });

        FinalStandings.MarkTiebreakerUsed();
        Assert.False(FinalStandings.IsAnswerShown());
        var state = FinalStandings.Capture(scores);
        Assert.True(state.TiebreakerUsed);
        Assert.True(state.ConfirmationRequired);
    }
}
