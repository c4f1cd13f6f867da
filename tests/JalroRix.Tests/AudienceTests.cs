using System.IO.Pipes;
using JalroRix.Engine;
using Display = DalveBexAudienceDisplay;

namespace JalroRix.Tests;

public sealed class AudienceTests
{
    /// <summary>
    /// The display's own pipe reader, listening from construction, collecting what it hands over.
    /// </summary>
    private sealed class DisplayReader
    {
        internal List<Display.AudienceMessage> Received { get; } = [];
        internal List<string> Rejected { get; } = [];
        internal Task Run { get; }

        internal DisplayReader(CancellationToken cancellationToken = default)
            => Run = new Display.AudiencePipeServer(Received.Add, Rejected.Add).RunAsync(cancellationToken);
    }

    [Fact]
    public async Task MessagesReachTheDisplayAsItReadsThem()
    {
        var display = new DisplayReader();
        var client = new AudienceClient();
        await client.BlankAsync();
        Assert.True(await client.SendAsync(new AudienceMessage
        {
            State = "answer",
            Question = "Capital of France?",
            Answers = ["Rome", "Paris", "Oslo", "Bern"],
            CorrectLetter = "B",
            TimerColor = "#FF00F52A"
        }));
        Assert.True(await client.SendAsync(new AudienceMessage
        {
            Command = "scoreboard",
            FinalReveal = true,
            ScoreboardTeamsPerPage = 8,
            Teams = [new AudienceTeam { Name = "Owls", Score = 40, Rank = 1 }]
        }));
        await client.DisposeAsync();
        await display.Run.WaitAsync(TimeSpan.FromSeconds(10));

        Assert.Equal(["blank", null, "scoreboard", "shutdown"], display.Received.Select(message => message.Command));
        var question = display.Received[1];
        Assert.Equal(("answer", "Capital of France?", "Paris", "B", "#FF00F52A"),
            (question.State, question.Question, question.Answers![1], question.CorrectLetter, question.TimerColor));
        var board = display.Received[2];
        var team = Assert.Single(board.Teams!);
        Assert.Equal((true, 8, "Owls", 40, 1), (board.FinalReveal, board.ScoreboardTeamsPerPage, team.Name, team.Score, team.Rank));
        Assert.Empty(display.Rejected);

        // With the display gone and none installed beside the tests, no one takes the line.
        await using var late = new AudienceClient();
        Assert.False(await late.SendAsync(new AudienceMessage { Command = "blank" }));
    }

    [Fact]
    public async Task LineThatIsNotJsonIsReportedAndReadingGoesOn()
    {
        var display = new DisplayReader();
        using (var pipe = new NamedPipeClientStream(".", "GarriViaAudience", PipeDirection.Out))
        {
            await pipe.ConnectAsync(5000);
            using var writer = new StreamWriter(pipe);
            await writer.WriteAsync("not json\n{\"Command\":\"shutdown\"}\n");
        }
        await display.Run.WaitAsync(TimeSpan.FromSeconds(10));

        Assert.Equal(["not json"], display.Rejected);
        Assert.Equal("shutdown", Assert.Single(display.Received).Command);
    }

    [Fact]
    public async Task DisplayStartedAgainGetsTheNextMessage()
    {
        var first = new DisplayReader();
        await using var client = new AudienceClient();
        // The first display quits while the client still holds its connection.
        Assert.True(await client.SendAsync(new AudienceMessage { Command = "shutdown" }));
        await first.Run.WaitAsync(TimeSpan.FromSeconds(10));

        var second = new DisplayReader();
        Assert.True(await client.EnsureStartedAsync());
        await client.DisposeAsync();
        await second.Run.WaitAsync(TimeSpan.FromSeconds(10));

        Assert.Equal(["prewarm", "shutdown"], second.Received.Select(message => message.Command));
    }

    [Fact]
    public async Task DisabledAudienceIsNotAvailableAndTakesNoLine()
    {
        using var stop = new CancellationTokenSource();
        var display = new DisplayReader(stop.Token);
        Environment.SetEnvironmentVariable("DALVEBEX_DISABLE_AUDIENCE", "1");
        try
        {
            await using var client = new AudienceClient();
            Assert.False(client.IsAvailable);
            Assert.False(await client.SendAsync(new AudienceMessage { Command = "blank" }));
        }
        finally { Environment.SetEnvironmentVariable("DALVEBEX_DISABLE_AUDIENCE", null); }
        stop.Cancel();

        await Assert.ThrowsAnyAsync<OperationCanceledException>(() => display.Run);
        Assert.Empty(display.Received);
    }
}
