/*
 * Maps free-text fade settings to one of four fixed labels and answers whether a fade-in or a
 * fade-out applies.
 */
namespace JalroRix.Engine;

internal static class QuestionFadePolicy
{
    internal const string NoFade = "No fade";
    internal const string FadeStart = "Fade start";
    internal const string FadeEnd = "Fade end";
    internal const string FadeStartAndEnd = "Fade start & end";

    /// <summary>
    /// Matching trims the text and ignores case, so " fade END " gives FadeEnd; null, empty or
    /// unknown text gives NoFade.
    /// </summary>
    internal static string Normalize(string? value)
    {
        var text = value?.Trim() ?? string.Empty;
        if (text.Equals(FadeStart, StringComparison.OrdinalIgnoreCase))
            return FadeStart;
        if (text.Equals(FadeEnd, StringComparison.OrdinalIgnoreCase))
            return FadeEnd;
        if (text.Equals(FadeStartAndEnd, StringComparison.OrdinalIgnoreCase))
            return FadeStartAndEnd;
        return NoFade;
    }

    /// <summary>
    /// FadeStartAndEnd counts for both checks.
    /// </summary>
    internal static bool HasFadeIn(string? value) =>
        Normalize(value) is FadeStart or FadeStartAndEnd;

    internal static bool HasFadeOut(string? value) =>
        Normalize(value) is FadeEnd or FadeStartAndEnd;
}
