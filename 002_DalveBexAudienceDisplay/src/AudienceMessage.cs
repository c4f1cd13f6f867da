/*
 * Holds the data for one audience display message as a flat set of settable properties, with teams
 * carried as separate name, score and rank records; neither type checks values, so that is left to
 * the code that fills or reads them.
 */
using System.Collections.Generic;

namespace DalveBexAudienceDisplay;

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
    /// These arrays are nullable, so a null array stays distinct from an empty one.
    /// </summary>
    public int[]? AnswerPercentages { get; set; }
    public int SubmittedAnswerCount { get; set; }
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
    /// Defaults to 7 when not set, while the other value fields default to 0 or false.
    /// </summary>
    public int ScoreboardTeamsPerPage { get; set; } = 7;
    public List<AudienceTeam>? Teams { get; set; }
}

internal sealed class AudienceTeam
{
    public string? Name { get; set; }
    public int Score { get; set; }
    /// <summary>
    /// Stored apart from Score, so nothing here keeps rank and score consistent.
    /// </summary>
    public int Rank { get; set; }
}
