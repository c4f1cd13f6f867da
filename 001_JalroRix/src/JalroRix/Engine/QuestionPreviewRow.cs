/*
 * Immutable record for one preview row: question text, category, three answers, the correct
 * answer, bonus and media flags, notes and two image paths.
 */
namespace JalroRix.Engine;

internal sealed record QuestionPreviewRow(
    string Question,
    string Category,
    string Answer1,
    string Answer2,
    string Answer3,
    string CorrectAnswer,
    bool IsBonus,
    bool HasImage,
    bool HasAudio,
    bool HasVideo,
    string Notes,
    string ImagePath,
    string DualImagePath);
