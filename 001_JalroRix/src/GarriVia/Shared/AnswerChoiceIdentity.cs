/*
 * Turns a question's correct answer into a zero-based index among at most four choices, preferring
 * a letter and falling back to matching the answer text; -1 means unresolved.
 */
using System;
using System.Linq;

namespace GarriVia.Shared
{
    internal static class AnswerChoiceIdentity
    {
        internal static int ResolveIndex(
            string? correctLetter,
            string? correctAnswer,
            string[] answers)
        {
            string letter = (correctLetter ?? string.Empty).Trim().ToUpperInvariant();
            // For example, " b " trims and uppercases to "B", giving 1.
            if (letter.Length == 1 && letter[0] is >= 'A' and <= 'D')
                return letter[0] - 'A';

            string answer = (correctAnswer ?? string.Empty).Trim();
            if (answer.Length == 0 || answers == null) return -1;

            int match = -1;
            for (int i = 0; i < Math.Min(4, answers.Length); i++)
                if (string.Equals((answers[i] ?? string.Empty).Trim(), answer,
                                  StringComparison.OrdinalIgnoreCase))
                {
                    // Two matching choices are ambiguous, so the result is -1.
                    if (match >= 0) return -1;
                    match = i;
                }
            return match;
        }
    }
}
