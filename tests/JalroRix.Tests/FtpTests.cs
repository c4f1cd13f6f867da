using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using JalroRix.Engine;
using GarriVia;

namespace JalroRix.Tests;

/// <summary>
/// Debian's pyftpdlib on 127.0.0.1 and a free port, serving a temporary folder with one user;
/// JALRORIX_FTP_HOST, _USER and _PASSWORD point every ModernFtpConnection but the game download's
/// at it.
/// </summary>
public sealed class FtpServer : IDisposable
{
    internal string Folder { get; } = Directory.CreateTempSubdirectory("jalrorix-ftp-").FullName;
    internal string Url { get; }
    private readonly Process _process;

    public FtpServer()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        var start = new ProcessStartInfo("/usr/bin/python3") { RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (var argument in new[] { "-m", "pyftpdlib", "-i", "127.0.0.1", "-p", port.ToString(), "-d", Folder, "-w", "-u", "tester", "-P", "secret" })
            start.ArgumentList.Add(argument);
        _process = Process.Start(start)!;
        _process.OutputDataReceived += (_, _) => { };
        _process.ErrorDataReceived += (_, _) => { };
        _process.BeginOutputReadLine();
        _process.BeginErrorReadLine();
        for (var attempt = 0; ; attempt++)
        {
            try { using var probe = new TcpClient("127.0.0.1", port); break; }
            catch (SocketException) when (attempt < 100 && !_process.HasExited) { Thread.Sleep(100); }
        }
        Url = $"ftp://127.0.0.1:{port}/";
        Environment.SetEnvironmentVariable("JALRORIX_FTP_HOST", $"127.0.0.1:{port}");
        Environment.SetEnvironmentVariable("JALRORIX_FTP_USER", "tester");
        Environment.SetEnvironmentVariable("JALRORIX_FTP_PASSWORD", "secret");
    }

    /// <summary>The local path of a server path such as "/images/a.png".</summary>
    internal string Local(string remote) => Path.Combine(Folder, remote.TrimStart('/'));

    internal void Put(string remote, string content) => Put(remote, Encoding.UTF8.GetBytes(content));

    internal void Put(string remote, byte[] content)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Local(remote))!);
        File.WriteAllBytes(Local(remote), content);
    }

    public void Dispose()
    {
        foreach (var name in new[] { "JALRORIX_FTP_HOST", "JALRORIX_FTP_USER", "JALRORIX_FTP_PASSWORD" })
            Environment.SetEnvironmentVariable(name, null);
        _process.Kill();
        _process.WaitForExit();
        Directory.Delete(Folder, true);
    }
}

public class FtpTests(FtpServer server) : IClassFixture<FtpServer>
{
    private static readonly IProgress<TransferProgress> Progress = new Progress<TransferProgress>();

    /// <summary>The game download's connection, opened on the test server's own URL.</summary>
    private ModernFtpConnection Connect() => new(server.Url, "tester", "secret", redirect: false);

    [Fact]
    public async Task MediaDownloadFetchesWhatTheQuestionsReferenceAndPruneClearsTheRest()
    {
        using var root = new TestRoot();
        var stale = Path.Combine(AppPaths.Images, "old.png");
        File.WriteAllText(stale, "old");
        MediaCacheMaintenance.PruneStaleMedia();
        Assert.True(File.Exists(stale));

        root.WriteQuestions((1, 1, "", "pic.png", "song.mp3", ""), (2, 1, "", "map.png", "", "clip.mp4"));
        server.Put("/images/pic.png", "picture");
        server.Put("/images/map.png", "map");
        server.Put("/audio/song.mp3", "music");
        Directory.CreateDirectory(server.Local("/video"));
        File.WriteAllText(Path.Combine(AppPaths.Images, "map.png"), "MAP");

        var result = await MediaDownloadService.DownloadRequiredAsync(Progress, default);

        Assert.Equal((2, 2), (result.Required, result.Downloaded));
        Assert.Equal(["/video / clip.mp4 (not found on server)"], result.Failures);
        Assert.Equal("music", File.ReadAllText(Path.Combine(AppPaths.Audio, "song.mp3")));
        Assert.Equal("MAP", File.ReadAllText(Path.Combine(AppPaths.Images, "map.png")));
        MediaCacheMaintenance.PruneStaleMedia();
        Assert.Equal(["map.png", "pic.png"], Directory.GetFiles(AppPaths.Images).Select(Path.GetFileName).Order());
    }

    [Fact]
    public async Task PreGameSlidesFetchTheSlidesAndThenFindThemCurrent()
    {
        using var root = new TestRoot();
        const string folder = "/quiz-host.example/content/New Default Pre-Game Slides/pre-game slides/";
        server.Put(folder + "B.mp4", "video");
        server.Put(folder + "a.png", "image");
        server.Put(folder + "notes.txt", "not a slide");
        server.Put(folder + "empty.jpg", "");
        File.WriteAllText(Path.Combine(AppPaths.PreGameSlides, "a.png.download"), "partial");

        var first = await PreGameSlidesService.DownloadAsync(Progress, default);
        var second = await PreGameSlidesService.DownloadAsync(Progress, default);

        Assert.Equal((2, 2), (first.Downloaded, first.Available));
        Assert.Equal(["a.png", "B.mp4"], first.Files.Select(Path.GetFileName));
        Assert.Equal(["a.png", "B.mp4"], Directory.GetFiles(AppPaths.PreGameSlides).Select(Path.GetFileName).Order(StringComparer.OrdinalIgnoreCase));
        Assert.Equal((0, 2), (second.Downloaded, second.Available));
    }

    [Fact]
    public void ThemedSetsAreFetchedAndEnabled()
    {
        using var root = new TestRoot();
        var theme = QuestionFile(root);
        server.Put("/themes/Pub Night.db3", theme);
        server.Put("/themes/readme.txt", "not a set");
        Directory.CreateDirectory(server.Local("/themes/folder.db3"));
        root.WriteGame(4);

        Assert.Equal("Downloaded 1 themed question set.", ThemeSetManager.FetchThemes().Message);
        Assert.Equal("Themed question sets are up to date.", ThemeSetManager.FetchThemes().Message);
        Assert.Equal(["Pub Night"], ThemeSetManager.GetAvailableThemeSets());
        ThemeSetManager.EnableTheme(" Pub Night.db3 ");
        Assert.Equal(theme, File.ReadAllBytes(AppPaths.QuestionDatabase));
        Assert.Equal("Pub Night", HostPreferencesStore.Current.CurrentThemeSet);
    }

    [Fact]
    public void ABadThemedSetLeavesTheActiveGameAndAFailedEnableRollsBack()
    {
        using var root = new TestRoot();
        var folder = Directory.CreateDirectory(Path.Combine(AppPaths.Root, "MGT_Themed_Games")).FullName;
        File.WriteAllBytes(Path.Combine(folder, "Good.db3"), QuestionFile(root));
        File.WriteAllText(Path.Combine(folder, "Broken.db3"), "not a database");
        root.WriteGame(4);
        var active = File.ReadAllBytes(AppPaths.QuestionDatabase);

        Assert.ThrowsAny<Exception>(() => ThemeSetManager.EnableTheme("Broken"));
        Assert.Equal(active, File.ReadAllBytes(AppPaths.QuestionDatabase));

        // The choice cannot be saved: the copied set is replaced by the previous game again.
        _ = HostPreferencesStore.Current;
        Directory.CreateDirectory(AppPaths.PreferencesFile);
        Assert.Throws<IOException>(() => ThemeSetManager.EnableTheme("Good"));
        Assert.Equal(active, File.ReadAllBytes(AppPaths.QuestionDatabase));
        Assert.Equal(["GarriVia.db3"], Directory.GetFiles(AppPaths.Root, "GarriVia.db3*").Select(Path.GetFileName));
    }

    [Fact]
    public void AuthorizationRefusalsAreRecordedOnTheServer()
    {
        using var root = new TestRoot();
        server.Put("/authorization2.txt",
            "other|UNKNOWN1|01/01/2020|tag|\r\ngarrivia|CODEWEEK|01/01/0001|venue-7|7\r\ngarrivia|codeexpd|01/01/0001|venue-8|\r\n");
        string Refusal(string code, DateTime timestamp) => Assert.Throws<InvalidOperationException>(
            () => GameDownloadService.DownloadQuestionFileCore(code, Progress, default, Connect, timestamp)).Message;

        Assert.EndsWith("Code 27.", Refusal("UNKNOWN1", new DateTime(2020, 1, 6)));
        Assert.EndsWith("Code 19.", Refusal("CODEWEEK", new DateTime(2020, 1, 7, 9, 30, 0)));
        Assert.EndsWith("Code 12.", Refusal("CODEEXPD", new DateTime(2020, 1, 1)));
        var log = server.Local(DownloadAuthorizationLog.RemotePath);
        Assert.Equal([
            "2020-01-06 00:00:00|UNKNOWN1||UnknownCode",
            "2020-01-07 09:30:00|CODEWEEK|venue-7|WrongDay",
            "2020-01-01 00:00:00|CODEEXPD|venue-8|Expired"], File.ReadAllLines(log));
        Assert.False(File.Exists(AppPaths.QuestionDatabase));

        File.Delete(log);
        Directory.CreateDirectory(log);
        using (var ftp = Connect())
            Assert.StartsWith("The download could not be recorded",
                DownloadAuthorizationLog.TryRecord(ftp, DateTime.Now, "CODEWEEK", "", DownloadAuthorizationOutcome.WrongDay));
        Directory.Delete(log);
    }

    [Fact]
    public void PendingResultsBlockGameAndThemeDownloads()
    {
        using var root = new TestRoot();
        File.WriteAllText(Path.Combine(AppPaths.Results, "mgt-results-20200101-120000.svr"), "queued");

        var refusal = Assert.Throws<InvalidOperationException>(() => GameDownloadService.DownloadQuestionFileCore(
            "ABCDEFGH", Progress, default, () => throw new Xunit.Sdk.XunitException("connected"), DateTime.Now));
        Assert.StartsWith("Upload results before downloading another game.", refusal.Message);
        Assert.Throws<InvalidOperationException>(() => ThemeSetManager.FetchThemes());
        Assert.Throws<InvalidOperationException>(() => ThemeSetManager.EnableTheme("Any"));
    }

    /// <summary>The bytes of a one-question GarriVia.db3; the file itself is removed again.</summary>
    private static byte[] QuestionFile(TestRoot root)
    {
        root.WriteQuestions((1, 1, "", "", "", ""));
        var bytes = File.ReadAllBytes(AppPaths.QuestionDatabase);
        File.Delete(AppPaths.QuestionDatabase);
        return bytes;
    }
}
