using System.IO;

namespace JalroRix.Engine;

internal static class MediaCacheMaintenance
{
    /// <summary>
    /// Deletes the files in the images, audio and video folders that the current question file no
    /// longer references. Without a readable question file nothing is deleted, and a file that
    /// cannot be deleted stays.
    /// </summary>
    internal static void PruneStaleMedia()
    {
        if (!File.Exists(AppPaths.QuestionDatabase)) return;
        HashSet<string> keep;
        try
        {
            keep = new QuestionRepository().GetMediaReferences()
                .Select(reference => reference.LocalPath).ToHashSet(StringComparer.OrdinalIgnoreCase);
        }
        catch
        {
            return;
        }
        foreach (var folder in new[] { AppPaths.Images, AppPaths.Audio, AppPaths.Video })
        foreach (var path in Directory.EnumerateFiles(folder).Where(path => !keep.Contains(path)))
        {
            try { File.Delete(path); } catch { }
        }
    }
}
