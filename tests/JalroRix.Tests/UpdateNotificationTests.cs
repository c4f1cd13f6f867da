using JalroRix.Engine;
using Sgme.Licensing.Net10;

namespace JalroRix.Tests;

public class UpdateNotificationTests
{
    private static SgmeLicenseResult Offer(string version, string url = "https://127.0.0.1/update") => new(true, url, version);

    [Fact]
    public async Task AnOfferIsHeldUntilItCanBeShownAndShownOncePerVersion()
    {
        var canShow = true;
        var lookups = 0;
        var shown = new List<string?>();
        var answer = new TaskCompletionSource<SgmeLicenseResult>();
        var session = new UpdateNotificationSession(() => { lookups++; return answer.Task; }, () => canShow, x => shown.Add(x.LatestVersion), false);

        // A dialog opens while the lookup runs: the offer waits for the next refresh.
        var refresh = session.RefreshAsync();
        canShow = false;
        answer.SetResult(Offer("2.1"));
        await refresh;
        Assert.Empty(shown);
        canShow = true;
        await session.RefreshAsync();
        Assert.Equal(["2.1"], shown);
        Assert.Equal(1, lookups);

        await session.RefreshAsync(forceLookup: true);
        Assert.Equal(["2.1"], shown);
        answer = new TaskCompletionSource<SgmeLicenseResult>();
        answer.SetResult(Offer("2.2"));
        await session.RefreshAsync(forceLookup: true);
        Assert.Equal(["2.1", "2.2"], shown);
        Assert.Equal(3, lookups);
    }

    [Fact]
    public async Task ARefreshDuringALookupIsSkippedAndAFailedLookupIsRetried()
    {
        var lookups = 0;
        var shown = new List<string?>();
        var answer = new TaskCompletionSource<SgmeLicenseResult>();
        var session = new UpdateNotificationSession(() => { lookups++; return answer.Task; }, () => true, x => shown.Add(x.LatestVersion), false);

        var first = session.RefreshAsync();
        Assert.True(session.RefreshAsync().IsCompletedSuccessfully);
        Assert.Equal(1, lookups);
        answer.SetException(new IOException("offline"));
        await first;
        Assert.False(session.LookupSucceeded);

        // An offer without a download address is not shown; after a successful lookup only a
        // forced refresh looks up again.
        answer = new TaskCompletionSource<SgmeLicenseResult>();
        answer.SetResult(Offer("2.1", url: " "));
        await session.RefreshAsync();
        await session.RefreshAsync();
        Assert.Equal(2, lookups);
        Assert.True(session.LookupSucceeded);
        Assert.Empty(shown);
    }
}
