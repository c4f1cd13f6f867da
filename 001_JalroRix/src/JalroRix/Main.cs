namespace JalroRix;

/// <summary>
/// The legacy form state that the engine keeps in step with the loaded question. The score
/// operations read the question's round and type from it.
/// </summary>
internal sealed class Main
{
    internal bool BonusQuestion { get; set; }
    internal bool AnteUpActive { get; set; }
    internal bool TiebreakerActive { get; set; }
    internal int CurrentRound { get; set; }
    internal TextState Label_round_dalvebex { get; } = new();
}
