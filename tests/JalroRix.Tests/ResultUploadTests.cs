using JalroRix.Engine;
using MySqlConnector;

namespace JalroRix.Tests;

public class ResultUploadTests(FtpServer server) : IClassFixture<FtpServer>
{
    static ResultUploadTests()
    {
        if (Environment.GetEnvironmentVariable("JALRORIX_RESULTS_CONNECTION") is null)
            Environment.SetEnvironmentVariable("JALRORIX_RESULTS_CONNECTION", "Server=127.0.0.1;Database=jalrorix;Uid=jalrorix;Pwd=jalrorix;");
    }

    [Fact]
    public async Task QueuedScoresGoToTheDatabaseOtherFilesToFtpAndFailuresStayQueued()
    {
        using var root = new TestRoot();
        var team = "Team " + Guid.NewGuid().ToString("N");
        File.WriteAllLines(Path.Combine(AppPaths.Results, "mgt-results-20200102-210000.svr"),
            [$"North|{team}|4|The Anchor|01/02/2020|57|3", $"North|{team}|2|The Anchor|01/02/2020|oops"]);
        File.WriteAllLines(Path.Combine(AppPaths.Results, "mgt-results-20200103-210000.svr"), [$"North|{team}|4| |01/03/2020|60|3"]);
        // Its second row is refused by the database, so its first row must not stay inserted.
        File.WriteAllLines(Path.Combine(AppPaths.Results, "mgt-results-20200104-210000.svr"),
            [$"North|{team}|5|The Anchor|01/04/2020|40|3", $"North|{team}{new string('x', 200)}|5|The Anchor|01/04/2020|40|3"]);
        File.WriteAllText(Path.Combine(AppPaths.Results, "answers.csv"), "1,a");
        Directory.CreateDirectory(server.Local("/results"));

        var result = await ResultTransferService.UploadPendingAsync(new Progress<TransferProgress>(), default);

        Assert.Equal((1, 1), (result.ScoreFiles, result.OtherFiles));
        Assert.Collection(result.Failures.Where(failure => failure.StartsWith("mgt-")),
            failure => Assert.StartsWith("mgt-results-20200103-210000.svr: A queued score row is missing its region or venue.", failure),
            failure => Assert.StartsWith("mgt-results-20200104-210000.svr: Data too long for column 'TeamName'", failure));
        Assert.Equal(["mgt-results-20200103-210000.svr", "mgt-results-20200104-210000.svr"], Directory.GetFiles(AppPaths.Results).Select(Path.GetFileName).Order());
        Assert.Contains("mgt-results-20200103-210000.svr", File.ReadAllText(AppPaths.ResultUploadLog));
        Assert.Equal("1,a", File.ReadAllText(server.Local("/results/answers.csv")));
        using var connection = new MySqlConnection(ServerSettings.ResultsConnection);
        connection.Open();
        using var command = new MySqlCommand("SELECT CONCAT_WS(',',Region,NumPlayers,Venue,DATE(Date),Score,LeagueNumber) FROM LeagueScores WHERE TeamName=@team ORDER BY Id", connection);
        command.Parameters.AddWithValue("@team", team);
        var rows = new List<string>();
        using (var reader = command.ExecuteReader())
            while (reader.Read()) rows.Add(reader.GetString(0));
        Assert.Equal(["North,4,The Anchor,2020-01-02,57,3", "North,2,The Anchor,2020-01-02,0,0"], rows);
        command.CommandText = "DELETE FROM LeagueScores WHERE TeamName=@team";
        command.ExecuteNonQuery();
    }
}
