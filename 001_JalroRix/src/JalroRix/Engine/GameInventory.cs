/*
 * Immutable record holding three integer counts, compared by value rather than by reference.
 */
namespace JalroRix.Engine;

internal sealed record GameInventory(int RegularQuestions, int BonusQuestions, int Tiebreakers);
