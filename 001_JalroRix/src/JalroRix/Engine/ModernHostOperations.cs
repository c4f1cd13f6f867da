namespace JalroRix.Engine;

/// <summary>
/// Runs the teams, event/venue and scoring commands on db.db3 and the host preferences.
/// </summary>
internal static class ModernHostOperations
{
    internal sealed record TeamRow(string Id, string Name, int Number, int Players, bool Hidden, bool AddBonus, int LeagueNumber);

    internal sealed record TeamsState(TeamRow[] Teams, string[] TeamNames, int NextTeamNumber, bool EventVenueReady);

    internal sealed record EventState(string[] HostNames, string[] EventNames, string[] VenueNames, string[] RegionNames,
        string SelectedEvent, string SelectedVenue, string SelectedRegion, string SelectedHost);

    /// <summary>One team's line for one round: the round's score, the game total and the entered answer.</summary>
    internal sealed record ScoreRow(string TeamId, int TeamNumber, string TeamName, int RoundScore, int TotalScore,
        string Answer, bool Entered, int BonusScore, bool WordBonusApplied, bool AnswerCorrect);

    internal sealed record ScoresState(string[] Rounds, string SelectedRound, int PointValue, bool IsBonus,
        string CorrectAnswer, ScoreRow[] Scores);
}
