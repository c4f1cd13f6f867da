/*
 * Plain settable data classes that carry one audience-screen state: question and answers, timer
 * text and colour, answer and wager percentages with their counts, slide text and media, and a
 * ranked team list.
 */
namespace JalroRix.Engine;

/// <summary>
/// Every property except the booleans, numbers and ScoreboardTeamsPerPage defaults to null, so
/// consumers must handle fields that were never set.
/// </summary>
internal sealed class AudienceMessage
{
    public string? Command { get; set; }
    public string? State { get; set; }
    public bool FadeQuestionHeader { get; set; }
    public string? RoundInfo { get; set; }
    public string? Category { get; set; }
    public string? TimerText { get; set; }
    public string? TimerColor { get; set; }
    public string? Question { get; set; }
    public string[]? Answers { get; set; }
    /// <summary>
    /// Has the same shape as AnswerDistribution's Percentages, while SubmittedAnswerCount matches
    /// its Submitted count.
    /// </summary>
    public int[]? AnswerPercentages { get; set; }
    public int SubmittedAnswerCount { get; set; }
    /// <summary>
    /// Has the same shape as WagerDistribution's three-entry Percentages and its Teams count.
    /// </summary>
    public int[]? WagerPercentages { get; set; }
    public int WagerTeamCount { get; set; }
    public string? CorrectAnswer { get; set; }
    public string? CorrectLetter { get; set; }
    public string? FunFact { get; set; }
    public string? ImagePath { get; set; }
    public string? SlideVideoChannel { get; set; }
    public string? TextContent { get; set; }
    public string? TextForeground { get; set; }
    public string? TextBackground { get; set; }
    public double TextFontSize { get; set; }
    public bool FinalReveal { get; set; }
    public bool UseFinalPositions { get; set; }
    /// <summary>
    /// Defaults to seven teams per scoreboard page unless it is set.
    /// </summary>
    public int ScoreboardTeamsPerPage { get; set; } = 7;
    public List<AudienceTeam>? Teams { get; set; }
}

internal sealed class AudienceTeam
{
    /// <summary>
    /// Starts as an empty string, so a team name is never null.
    /// </summary>
    public string Name { get; set; } = string.Empty;
    public int Score { get; set; }
    public int Rank { get; set; }
}
