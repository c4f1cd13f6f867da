/*
 * Reports the counts from a result upload and any failures that left results queued.
 */
namespace JalroRix.Engine;

internal sealed record ResultUploadResult(
    int ScoreFiles, int OtherFiles, int AnalyticsQuestions, IReadOnlyList<string> Failures)
{
    /// <summary>
    /// The failure text shows at most ten failures, one per line.
    /// </summary>
    internal string Summary => Failures.Count == 0
        ? $"Uploaded {ScoreFiles} score file(s), {OtherFiles} result file(s), and {AnalyticsQuestions} analytics question(s)."
        : "Some results remain queued. " + string.Join(Environment.NewLine, Failures.Take(10));
}
