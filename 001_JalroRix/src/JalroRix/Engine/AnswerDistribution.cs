/*
 * Reads each team's latest answer for a named round from the runtime SQLite database and turns the
 * A to D tallies into whole-number percentages that add up to 100. Read walks the round's result
 * rows from highest rowid down and keeps only the first row it sees for each team. FromCounts does
 * the rounding and is also used by WagerDistribution.
 */
using Microsoft.Data.Sqlite;
using System.Data.Common;

namespace JalroRix.Engine;

internal sealed record AnswerDistribution(int[] Percentages, int Submitted)
{
    internal static AnswerDistribution Read(string roundName)
    {
        var counts = new int[4];
        using var connection = new DatabaseConnection($"Data Source={AppPaths.RuntimeDatabase};Version=3;");
        connection.Open();
        using var command = new SqliteCommand("""
            SELECT r.TeamID,r.Answer FROM Results r JOIN Rounds q ON q.RoundID=r.RoundID
            JOIN Teams t ON t.TeamID=r.TeamID
            WHERE q.RoundName=@round ORDER BY r.rowid DESC
            """, connection);
        command.Parameters.AddWithValue("@round", roundName);
        using var reader = command.ExecuteReader();
        // Rows arrive highest rowid first, so the first row kept for a team is its latest one and
        // any older rows for that team are skipped.
        var teams = new HashSet<string>(StringComparer.Ordinal);
        while (reader.Read())
        {
            if (!teams.Add(Convert.ToString(reader["TeamID"]) ?? string.Empty)) continue;

            var answer = (Convert.ToString(reader["Answer"]) ?? string.Empty).Trim().ToUpperInvariant();
            // A team whose latest answer is blank or not one letter from A to D is still marked as
            // seen, but it adds nothing to the counts or to Submitted.
            if (answer.Length == 1 && answer[0] is >= 'A' and <= 'D') counts[answer[0] - 'A']++;
        }
        return FromCounts(counts);
    }

    internal static AnswerDistribution FromCounts(int[] counts)
    {
        if (counts.Length != 4 || counts.Any(count => count < 0))
            throw new ArgumentException("Four nonnegative answer counts are required.", nameof(counts));

        var total = counts.Sum();
        // With no counted answers, every percentage is zero, avoiding a division by zero.
        if (total == 0) return new AnswerDistribution(new int[4], 0);

        // Each share is rounded down. For counts 1,1,1,0 the shares are 33,33,33,0, so the
        // remainder is 1.
        var percentages = counts.Select(count => (int)(100L * count / total)).ToArray();
        var remainder = 100 - percentages.Sum();
        // The leftover points go to the slots with the largest dropped fractions, lowest index
        // first on ties. In the example, slot 0 gets the point, giving 34,33,33,0.
        var recipients = Enumerable.Range(0, 4)
            .OrderByDescending(index => 100L * counts[index] % total)
            .ThenBy(index => index)
            .ToArray();
        // Four rounded-down shares lose less than 4 points in total, so remainder is at most 3 and
        // stays within recipients.
        for (var index = 0; index < remainder; index++) percentages[recipients[index]]++;
        return new AnswerDistribution(percentages, total);
    }
}
