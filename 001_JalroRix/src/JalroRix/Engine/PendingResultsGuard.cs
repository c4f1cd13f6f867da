/*
 * Decides whether a new game download must be refused, based on whether the Results folder holds
 * any top-level files. GetBlockingMessage returns null when the folder is empty and otherwise
 * returns a user-facing message; EnsureNoPendingResults turns that message into an exception.
 */
using System;
using System.IO;
using System.Linq;
using System.Security;

namespace JalroRix.Engine;

// Downloading a new game is blocked while result files are still waiting locally to be uploaded.
internal static class PendingResultsGuard
{
    internal static string? GetBlockingMessage()
    {
        string[] names;
        try
        {
            // Any file of any name counts as pending, and subfolders are ignored.
            names = Directory.EnumerateFiles(AppPaths.Results, "*", SearchOption.TopDirectoryOnly)
                .Select(Path.GetFileName)
                .OrderBy(name => name, StringComparer.OrdinalIgnoreCase)
                .ToArray();
        }
        catch (Exception exception) when (exception is IOException or UnauthorizedAccessException or SecurityException)
        {
            // If the folder cannot be read, the download is blocked. A missing Results folder
            // raises DirectoryNotFoundException, which is an IOException, so it also lands here.
            return "Game download is blocked because the Results folder could not be checked. Keep your saved results and contact support before downloading another game.";
        }

        if (names.Length == 0)
        {
            return null;
        }

        var count = names.Length == 1 ? "1 pending result file" : $"{names.Length} pending result files";
        // For example, with 5 files the message lists the first 3 in alphabetical order, followed
        // by "...and 2 more."
        var more = names.Length > 3 ? $"{Environment.NewLine}...and {names.Length - 3} more." : string.Empty;
        return
            "Upload results before downloading another game." + Environment.NewLine + Environment.NewLine +
            "There are " + count + " in the Results folder. Click Upload Results and complete the upload, then try again." + Environment.NewLine + Environment.NewLine +
            "If a file cannot upload, keep it and contact support. Downloads remain blocked until the pending results are resolved." + Environment.NewLine + Environment.NewLine +
            string.Join(Environment.NewLine, names.Take(3)) + more;
    }

    internal static void EnsureNoPendingResults()
    {
        if (GetBlockingMessage() is { } message)
        {
            throw new InvalidOperationException(message);
        }
    }
}
