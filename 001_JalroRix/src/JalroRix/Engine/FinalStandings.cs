using System.Security.Cryptography;
using System.Text;

namespace JalroRix.Engine;

/// <summary>
/// The end of the game: whether the final question's answer is shown, whether final scores are
/// ready, whether a tiebreaker was played, and the finishing order the host confirmed for tied
/// teams.
/// </summary>
internal static class FinalStandings
{
    private static bool _answerShown;
    private static bool _ready;
    private static bool _tiebreakerUsed;
    private static string? _confirmedSignature;
    private static string[] _confirmedOrder = [];

    internal static void Reset()
    {
        _answerShown = false;
        _ready = false;
        _tiebreakerUsed = false;
        _confirmedSignature = null;
        _confirmedOrder = [];
    }

    /// <summary>
    /// A tiebreaker is played to settle ties, so an order confirmed before it no longer counts.
    /// </summary>
    internal static void MarkTiebreakerUsed()
    {
        _tiebreakerUsed = true;
        _answerShown = false;
        _confirmedSignature = null;
    }

    internal static void MarkFinalQuestionShown() => _answerShown = false;

    internal static void MarkAnswerShown() => _answerShown = true;

    internal static bool IsAnswerShown() => _answerShown;

    internal static void MarkReady() => _ready = true;

    internal static bool IsReady() => _ready;

    /// <summary>
    /// Teams in finishing order with places 1, 2, 3...; equal scores are ordered by the confirmed
    /// order while the scores still match it, otherwise by name.
    /// </summary>
    internal static FinalPositionsState Capture(ModernHostOperations.ScoreRow[] scores)
    {
        var signature = Signature(scores);
        var confirmed = signature == _confirmedSignature;
        var teams = scores
            .OrderByDescending(row => row.TotalScore)
            .ThenBy(row => confirmed ? Array.IndexOf(_confirmedOrder, row.TeamId) : 0)
            .ThenBy(row => row.TeamName, StringComparer.OrdinalIgnoreCase)
            .Select((row, index) => new FinalPositionTeam(row.TeamId, row.TeamNumber, row.TeamName, row.TotalScore,
                index + 1, scores.Count(other => other.TotalScore == row.TotalScore) > 1))
            .ToArray();
        return new FinalPositionsState(teams, signature, teams.Any(team => team.CanOrder) && !confirmed,
            confirmed, _tiebreakerUsed);
    }

    /// <summary>
    /// Saves the host's order, refused when the scores changed since the window captured them.
    /// </summary>
    internal static void Confirm(ModernHostOperations.ScoreRow[] scores, FinalPositionsRequest request)
    {
        var signature = Signature(scores);
        if (request.Signature != signature)
            throw new InvalidOperationException(
                "The scores changed after the final positions were opened. Close this window and check the final positions again.");
        _confirmedSignature = signature;
        _confirmedOrder = request.TeamIds;
    }

    /// <summary>
    /// A hash of every team's id and total, so any score change or added or removed team gives a
    /// new signature.
    /// </summary>
    private static string Signature(ModernHostOperations.ScoreRow[] scores) =>
        Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(string.Join('\n', scores
            .OrderBy(row => row.TeamId, StringComparer.Ordinal)
            .Select(row => $"{row.TeamId}:{row.TotalScore}")))));
}

internal sealed record FinalPositionTeam(string TeamId, int TeamNumber, string TeamName, int Score, int Place, bool CanOrder);

/// <summary>
/// ConfirmationRequired is set while tied teams have no confirmed order for these scores.
/// </summary>
internal sealed record FinalPositionsState(FinalPositionTeam[] Teams, string Signature, bool ConfirmationRequired,
    bool Confirmed, bool TiebreakerUsed);

/// <summary>
/// The confirmed order that FinalPositionsWindow sends: team ids from first place down, with the
/// signature of the state it opened with.
/// </summary>
internal sealed class FinalPositionsRequest
{
    public string Signature { get; set; } = string.Empty;
    public string[] TeamIds { get; set; } = [];
}
