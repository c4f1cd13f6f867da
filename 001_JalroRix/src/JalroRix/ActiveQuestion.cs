namespace JalroRix;

/// <summary>
/// The loaded question's point value, round, number and correct letter, set by the engine and read
/// when the loaded question is recorded on its round.
/// </summary>
internal static class ActiveQuestion
{
    internal static int PointValue { get; set; }
    internal static int Round { get; set; }
    internal static int Number { get; set; }
    internal static string CorrectLetter { get; set; } = string.Empty;
}
