/*
 * Mirrors the slide image and video files of one remote FTP folder into the local pre-game slides
 * folder. It first clears leftover partial files. It then lists the remote folder and queues only
 * files whose local copy is missing or has a different length. Up to four workers drain the shared
 * queue, each with its own connection, and each file is written to a ".download" file and checked
 * for size before it replaces the real file. Failed files get three attempts each and are reported
 * together as one IOException after all workers finish. Progress reports and log lines are written
 * per file, and log writes share one lock.
 */
using System.Collections.Concurrent;
using System.IO;

namespace JalroRix.Engine;

/// <summary>
/// Files holds the slide files present locally afterwards, sorted by name without regard to case.
/// </summary>
internal sealed record SlidesDownloadResult(int Downloaded, int Available, string[] Files);

internal static class PreGameSlidesService
{
    static readonly object LogSync = new();

    internal static Task<SlidesDownloadResult> DownloadAsync(IProgress<TransferProgress> progress, CancellationToken token) =>
        Task.Run(() => Download(progress, token), token);

    static SlidesDownloadResult Download(IProgress<TransferProgress> progress, CancellationToken token)
    {
        // Partial files left by an interrupted run are removed first, and delete errors are
        // ignored so that one locked file does not stop the fetch.
        Directory.CreateDirectory(AppPaths.PreGameSlides);
        foreach (var partial in Directory.EnumerateFiles(AppPaths.PreGameSlides, "*.download"))
            try
            { File.Delete(partial); }
            catch { }

        ModernFtpItem[] available;
        using (var connection = new ModernFtpConnection(
            "ftp://quiz-host.example/",
            "slides-user",
            "<FTP_PASSWORD>"))
        {
            // Only non-empty files with slide extensions are kept, sorted without regard to case
            // so that the queue order is stable.
            available = connection.GetListing("/quiz-host.example/content/New Default Pre-Game Slides/pre-game slides")
                .Where(item => !item.IsDirectory && IsSlide(item.Name) && item.Size > 0)
                .OrderBy(item => item.Name, StringComparer.OrdinalIgnoreCase)
                .ToArray();
        }

        // Freshness is judged by byte length alone, so a local file with the same length as the
        // server file is kept as it is.
        var jobs = available.Select(item =>
                new Job(item, Path.Combine(AppPaths.PreGameSlides, Path.GetFileName(item.Name))))
            .Where(job => !File.Exists(job.LocalPath) ||
                          new FileInfo(job.LocalPath).Length != job.Item.Size)
            .ToArray();

        // When nothing needs fetching, progress jumps to 100 and the result lists whatever slide
        // files are on disk, including any that are not on the server.
        if (jobs.Length == 0)
        {
            progress.Report(new TransferProgress(100, "Pre-game slides are current.",
                $"{available.Length} slides verified"));
            AppendLog($"Pre-game slide fetch complete: all {available.Length} slides already current.");
            var unchangedFiles = Directory.EnumerateFiles(AppPaths.PreGameSlides)
                .Where(path => IsSlide(Path.GetFileName(path)))
                .OrderBy(Path.GetFileName, StringComparer.OrdinalIgnoreCase)
                .ToArray();
            return new SlidesDownloadResult(0, available.Length, unchangedFiles);
        }

        var queue = new ConcurrentQueue<Job>(jobs);
        var failures = new ConcurrentBag<string>();
        var completed = 0;
        var downloaded = 0;
        // For example, 10 jobs give 4 workers and 2 jobs give 2, so no worker starts with an empty
        // queue.
        var degree = Math.Min(4, jobs.Length);

        Task.WaitAll(Enumerable.Range(0, degree).Select(_ => Task.Run(() =>
        {
            // Each worker creates its connection lazily and reuses it across its jobs; after a
            // failure the connection is dropped so that the next attempt reconnects.
            ModernFtpConnection? connection = null;
            try
            {
                while (queue.TryDequeue(out var job))
                {
                    // Cancellation is checked between files, not during a transfer.
                    token.ThrowIfCancellationRequested();
                    var saved = false;
                    Exception? last = null;
                    // Writing to a sibling ".download" file means a half-written file never takes
                    // the real name, and Move overwrites the old copy only after the size check
                    // passes.
                    var partial = job.LocalPath + ".download";
                    for (var attempt = 1; attempt <= 3 && !saved; attempt++)
                    {
                        try
                        {
                            connection ??= new ModernFtpConnection(
                                "ftp://quiz-host.example/",
                                "slides-user",
                                "<FTP_PASSWORD>");
                            if (File.Exists(partial))
                                File.Delete(partial);
                            connection.DownloadFile(
                                "/quiz-host.example/content/New Default Pre-Game Slides/pre-game slides/" + job.Item.Name,
                                partial);
                            if (!File.Exists(partial) ||
                                new FileInfo(partial).Length != job.Item.Size)
                                throw new InvalidDataException(
                                    "Downloaded size did not match the server slide.");
                            File.Move(partial, job.LocalPath, true);
                            Interlocked.Increment(ref downloaded);
                            saved = true;
                            AppendLog($"Downloaded pre-game slide / {job.Item.Name}");
                        }
                        catch (Exception ex)
                        {
                            last = ex;
                            connection?.Dispose();
                            connection = null;
                            try
                            {
                                File.Delete(partial);
                            }
                            catch { }
                            // The worker waits 600 ms after the first failure, 1200 ms after the
                            // second, and not at all after the third.
                            if (attempt < 3)
                                Thread.Sleep(600 * attempt);
                        }
                    }

                    // A file that failed still counts as completed below, so progress reaches 100
                    // either way.
                    if (!saved)
                    {
                        failures.Add($"{job.Item.Name}: {last?.GetBaseException().Message}");
                        AppendLog($"FAILED pre-game slide / {job.Item.Name}: {last?.GetBaseException().Message}");
                    }

                    var done = Interlocked.Increment(ref completed);
                    // The percentage uses integer division, so 3 of 7 done gives 300 / 7 = 42.
                    progress.Report(new TransferProgress(done * 100 / jobs.Length,
                        $"Fetching pre-game slides: {done} of {jobs.Length}", job.Item.Name));
                }
            }
            finally
            {
                connection?.Dispose();
            }
        }, token)).ToArray());

        // WaitAll has already joined every worker, and the failures are sorted so that the message
        // order does not depend on thread timing.
        if (!failures.IsEmpty)
            throw new IOException(
                $"{failures.Count} pre-game slide(s) could not be downloaded after three attempts:{Environment.NewLine}" +
                string.Join(Environment.NewLine, failures.OrderBy(value => value)));

        AppendLog($"Pre-game slide fetch complete: {downloaded} downloaded, {available.Length} available.");
        var files = Directory.EnumerateFiles(AppPaths.PreGameSlides)
            .Where(path => IsSlide(Path.GetFileName(path)))
            .OrderBy(Path.GetFileName, StringComparer.OrdinalIgnoreCase)
            .ToArray();
        // Downloaded is reported as jobs.Length, which matches the actual count because any
        // failure threw above.
        return new SlidesDownloadResult(jobs.Length, available.Length, files);
    }

    /// <summary>
    /// Workers append concurrently, so the lock keeps lines whole; the "s" format gives a sortable
    /// local timestamp.
    /// </summary>
    static void AppendLog(string message)
    {
        lock (LogSync)
            File.AppendAllText(AppPaths.TransferLog,
                $"{DateTime.Now:s} {message}{Environment.NewLine}");
    }

    /// <summary>
    /// The extension match ignores case, and .mp4 is included so that videos count as slides.
    /// </summary>
    static bool IsSlide(string name) => new[]
        { ".png", ".jpg", ".jpeg", ".bmp", ".gif", ".mp4" }.Contains(
        Path.GetExtension(name), StringComparer.OrdinalIgnoreCase);

    sealed record Job(ModernFtpItem Item, string LocalPath);
}
