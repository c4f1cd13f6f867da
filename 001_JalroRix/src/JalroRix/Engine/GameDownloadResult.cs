namespace JalroRix.Engine;

/// <summary>
/// Message is the status shown to the host after a game download.
/// </summary>
internal sealed record GameDownloadResult(string Message, MediaDownloadResult Media);
