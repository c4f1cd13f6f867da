using System.Globalization;
using JalroRix.Engine;
using static JalroRix.Tests.HostOperationsTests;

namespace JalroRix.Tests;

public class ResultQueueTests
{
    [Fact]
    public void QueuedGameHoldsEachTeamsTotalInAnSvrFile()
    {
        using var root = new TestRoot();
        StartGame(root);
        var alpha = AddTeam("Alpha", 1, players: 4, bonus: true, league: 12);
        var beta = AddTeam("Beta|Pipe", 2, players: 3, hidden: true);
        Load(1, 1, "A");
        ModernHostOperations.EnterAnswer(Loaded, Score("Round 1-1", alpha, "A"));
        ModernHostOperations.EnterAnswer(Loaded, Score("Round 1-1", beta, "A"));
        var path = ResultTransferService.QueueCurrentGame();
        Assert.Equal(".svr", Path.GetExtension(path));
        var date = DateTime.Now.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture);
        Assert.Equal([$"North|Alpha|4|The Anchor|{date}|30|12", $"North|Beta Pipe|3|The Anchor|{date}|5|0"],
            File.ReadAllLines(path!));
    }

    [Fact]
    public void QueuingRefusesWithoutRegion()
    {
        using var root = new TestRoot();
        ModernHostOperations.SaveEvent("""{"selectedHost":"Sam","selectedVenue":"The Anchor"}""");
        AddTeam("Alpha", 1);
        var error = Assert.Throws<InvalidOperationException>(ResultTransferService.QueueCurrentGame);
        Assert.Contains("venue and region", error.Message);
        Assert.Empty(Directory.GetFiles(AppPaths.Results));
    }
}
