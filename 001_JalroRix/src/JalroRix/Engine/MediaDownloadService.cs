using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace JalroRix.Engine;

/// <summary>
/// Makes sure every media file that the question repository references exists locally, with the
/// same byte size as on the FTP server. First, a single connection lists each distinct remote
/// folder and builds a map from path to size. Each reference is then classed as missing on the
/// server (a failure), already present with a matching size (skipped), or needing a download. Up to
/// four workers drain a shared queue of downloads. Each worker uses its own lazily opened
/// connection, writes to a .download file, checks its size, moves it into place and tries each file
/// up to three times.
/// </summary>
internal sealed record MediaDownloadResult(
    int Required,
    int Downloaded,
    IReadOnlyList<string> Failures)
{
    /// <summary>
    /// Required is 0 both when nothing needed downloading and when every reference failed lookup.
    /// For example, 0 jobs with 2 lookup failures produces "Downloaded 0 of 0 files. 2 file(s)
    /// could not be verified."
    /// </summary>
    internal string Summary => Failures.Count == 0
        ? Required == 0 ? "All game media is present." : $"Downloaded and verified {Downloaded} media files."
        : $"Downloaded {Downloaded} of {Required} files. {Failures.Count} file(s) could not be verified.";
}

internal static class MediaDownloadService
{
    private static readonly object LogSync = new();

    /// <summary>
    /// Passing the token to Task.Run cancels the task if it has not started yet; after that,
    /// cancellation is observed through ThrowIfCancellationRequested inside.
    /// </summary>
    internal static Task<MediaDownloadResult> DownloadRequiredAsync(IProgress<TransferProgress> progress, CancellationToken token)
        => Task.Run(() => DownloadRequired(progress, token), token);

    private static MediaDownloadResult DownloadRequired(IProgress<TransferProgress> progress, CancellationToken token)
    {
        var repository = new QuestionRepository();
        var references = repository.GetMediaReferences();
        // Keys compare case-insensitively, so differences in folder or name casing between the
        // question data and the server listing still match.
        var serverSizes = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);

        using (var discovery = new ModernFtpConnection("ftp://ftp.media-host.example/", "media@media-host.example", "<FTP_PASSWORD>"))
        foreach (var folder in references.Select(item => item.RemoteFolder).Distinct(StringComparer.OrdinalIgnoreCase))
        {
            token.ThrowIfCancellationRequested();
            progress.Report(new TransferProgress(0, "Checking game media...", $"Reading {folder}"));
            foreach (var item in discovery.GetListing(folder).Where(item => !item.IsDirectory))
            {
                // TrimEnd plus "/" builds the same key whether the folder is given as "clips" or
                // "clips/", giving "clips/a.mp4" in both cases.
                serverSizes[folder.TrimEnd('/') + "/" + item.Name] = item.Size;
            }
        }

        var failures = new ConcurrentBag<string>();
        var jobs = new List<Job>();
        foreach (var reference in references)
        {
            var remote = reference.RemoteFolder.TrimEnd('/') + "/" + reference.FileName;
            // A server size of zero or less counts the same as a missing file, so such a file is
            // never downloaded.
            if (!serverSizes.TryGetValue(remote, out var remoteSize) || remoteSize <= 0)
            {
                failures.Add($"{reference.RemoteFolder} / {reference.FileName} (not found on server)");
                continue;
            }

            // Size is the only check: a local file with the same length as the server file is
            // accepted without downloading.
            if (File.Exists(reference.LocalPath) && new FileInfo(reference.LocalPath).Length == remoteSize) continue;
            jobs.Add(new Job(reference, remoteSize));
        }

        if (jobs.Count == 0)
        {
            return new MediaDownloadResult(0, 0, failures.OrderBy(value => value).ToArray());
        }

        // Several independent FTP connections improve aggregate throughput
        // without changing the verified download path or exposing an unsafe
        // number of simultaneous transfers.
        var queue = new ConcurrentQueue<Job>(jobs);
        var completed = 0;
        var downloaded = 0;
        // There are never more workers than jobs; for example, 2 jobs start 2 workers, and 9 jobs
        // start 4.
        var workerCount = Math.Min(4, jobs.Count);
        // WaitAll blocks this pool thread until all workers finish. A cancellation or other
        // exception thrown in a worker comes out of WaitAll as an AggregateException instead of a
        // result.
        Task.WaitAll(Enumerable.Range(0, workerCount).Select(_ => Task.Run(() =>
        {
            ModernFtpConnection? connection = null;
            try
            {
                while (queue.TryDequeue(out var job))
                {
                    token.ThrowIfCancellationRequested();
                    var fileDone = false;
                    Exception? error = null;
                    for (var attempt = 1; attempt <= 3 && !fileDone; attempt++)
                    {
                        var partial = job.Reference.LocalPath + ".download";
                        try
                        {
                            connection ??= new ModernFtpConnection("ftp://ftp.media-host.example/", "media@media-host.example", "<FTP_PASSWORD>");
                            // Any leftover partial file is removed, so each attempt starts from an
                            // empty file.
                            if (File.Exists(partial)) File.Delete(partial);
                            connection.DownloadFile(job.Reference.RemoteFolder + "/" + job.Reference.FileName, partial);
                            if (!File.Exists(partial) || new FileInfo(partial).Length != job.Size)
                                throw new InvalidDataException("Downloaded size did not match the server file.");
                            // overwrite replaces a local copy whose size was wrong.
                            File.Move(partial, job.Reference.LocalPath, overwrite: true);
                            Interlocked.Increment(ref downloaded);
                            fileDone = true;
                            AppendLog($"Downloaded {job.Reference.RemoteFolder} / {job.Reference.FileName}");
                        }
                        catch (Exception exception)
                        {
                            error = exception;
                            // After any failure the connection is dropped, and the next attempt,
                            // or the next job, reconnects from scratch.
                            connection?.Dispose();
                            connection = null;
                            try { File.Delete(partial); } catch { }
                            // The backoff is 600 ms after the first failure and 1200 ms after the
                            // second, with no sleep after the third.
                            if (attempt < 3) Thread.Sleep(600 * attempt);
                        }
                    }

                    if (!fileDone)
                    {
                        // Only the error from the last attempt is recorded.
                        failures.Add($"{job.Reference.RemoteFolder} / {job.Reference.FileName}: {error?.GetBaseException().Message}");
                        AppendLog($"FAILED {job.Reference.RemoteFolder} / {job.Reference.FileName}: {error?.GetBaseException().Message}");
                    }
                    // Completed counts failed files as well. For example, 3 done out of 8 reports
                    // 3*100/8 = 37 percent, using integer division.
                    var count = Interlocked.Increment(ref completed);
                    progress.Report(new TransferProgress(
                        count * 100 / jobs.Count,
                        $"Downloading game media: {count} of {jobs.Count}",
                        job.Reference.FileName));
                }
            }
            finally
            {
                connection?.Dispose();
            }
        }, token)).ToArray());

        return new MediaDownloadResult(jobs.Count, downloaded, failures.OrderBy(value => value).ToArray());
    }

    /// <summary>
    /// The lock serialises log appends from the concurrent workers.
    /// </summary>
    private static void AppendLog(string message)
    {
        lock (LogSync)
        {
            File.AppendAllText(AppPaths.TransferLog, $"{DateTime.Now:s} {message}{Environment.NewLine}");
        }
    }

    private sealed record Job(MediaReference Reference, long Size);
}
