/*
 * Sorts each team's latest score row for a round into positive, negative or zero wagers and turns
 * the counts into percentages. It does this by reusing AnswerDistribution.FromCounts with a fourth
 * slot that always stays zero.
 */
using Microsoft.Data.Sqlite;
using System.Data.Common;

namespace JalroRix.Engine;

internal sealed record WagerDistribution(int[] Percentages, int Teams)
{
    internal static WagerDistribution Read(string roundName)
    {
        // The subquery returns every team with the score from its highest-rowid row for the round,
        // or NULL if the team has none.
        const string sql = """
            SELECT COALESCE(t.TeamHide,0) AS TeamHide,(
                SELECT CAST(r.Score AS INTEGER) FROM Results r
                JOIN Rounds q ON q.RoundID=r.RoundID
                WHERE r.TeamID=t.TeamID AND q.RoundName=@round ORDER BY r.rowid DESC LIMIT 1) AS Wager
            FROM Teams t
            """;
        var counts = new int[4];
        using var connection = new DatabaseConnection($"Data Source={AppPaths.RuntimeDatabase};Version=3;");
        connection.Open();
        using var command = new SqliteCommand(sql, connection);
        command.Parameters.AddWithValue("@round", roundName);
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            // A team with no row for the round counts as a zero wager.
            var wager = reader["Wager"] is DBNull ? 0 : Convert.ToInt32(reader["Wager"]);
            // Hidden teams are skipped only when their wager is zero or missing. A hidden team
            // with a nonzero wager is still counted.
            if (Convert.ToInt32(reader["TeamHide"]) != 0 && wager == 0) continue;
            counts[wager > 0 ? 0 : wager < 0 ? 1 : 2]++;
        }
        var distribution = AnswerDistribution.FromCounts(counts);
        // The fourth count is always zero, so it gets 0 percent. Dropping it leaves three values
        // that still add up to 100, or are all zero.
        return new WagerDistribution(distribution.Percentages[..3], distribution.Submitted);
    }
}
