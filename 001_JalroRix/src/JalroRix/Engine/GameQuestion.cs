/*
 * Holds one quiz question's text, answer options, media file paths, flags, round and numbering,
 * and point value as an immutable record.
 */
namespace JalroRix.Engine;

internal sealed record GameQuestion(
    string Id,
    string Question,
    string Category,
    string[] Answers,
    string CorrectAnswer,
    string CorrectLetter,
    string Notes,
    string FunFact,
    string ImagePath,
    string AnswerImagePath,
    string VideoPath,
    string AudioPath,
    bool IsBonus,
    bool IsTiebreaker,
    int Round,
    int Number,
    int PointValue);
