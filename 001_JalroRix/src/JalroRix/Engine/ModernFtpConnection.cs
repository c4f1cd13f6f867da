using System.IO;
using System.Text;
using FluentFTP;

namespace JalroRix.Engine;

/// <summary>
/// One entry of a server folder listing. Size is -1 when the server gives none.
/// </summary>
internal sealed record ModernFtpItem(string Name, long Size, bool IsDirectory);

/// <summary>
/// An open FTP session whose working folder is the path of the URL it was given. Paths starting
/// with '/' are taken from the server root, others from that folder. JALRORIX_FTP_HOST (host[:port]),
/// when set, replaces the URL's host, and then JALRORIX_FTP_USER and JALRORIX_FTP_PASSWORD, when
/// set, replace the user and password; a connection opened with redirect false (the game download,
/// whose authorization list is read from the game server alone) ignores them.
/// </summary>
internal sealed class ModernFtpConnection : IDisposable
{
    private readonly FtpClient _client;

    internal ModernFtpConnection(string url, string user, string password, bool redirect = true)
    {
        var target = new Uri(url);
        if (redirect && Environment.GetEnvironmentVariable("JALRORIX_FTP_HOST") is { Length: > 0 } host)
        {
            target = new Uri("ftp://" + host);
            user = Environment.GetEnvironmentVariable("JALRORIX_FTP_USER") ?? user;
            password = Environment.GetEnvironmentVariable("JALRORIX_FTP_PASSWORD") ?? password;
        }
        _client = new FtpClient(target.Host, user, password, target.Port);
        try
        {
            _client.Connect();
            _client.SetWorkingDirectory(GetRemotePath(url));
        }
        catch
        {
            _client.Dispose();
            throw;
        }
    }

    /// <summary>
    /// The URL's path without escapes: "ftp://host/themes/" gives "/themes/".
    /// </summary>
    internal static string GetRemotePath(string url) => Uri.UnescapeDataString(new Uri(url).AbsolutePath);

    internal string DownloadText(string remote)
    {
        if (!_client.DownloadBytes(out var bytes, remote))
            throw new IOException($"{remote} could not be downloaded.");
        return Encoding.UTF8.GetString(bytes);
    }

    internal void DownloadFile(string remote, string local, Action<FtpProgress>? progress = null)
    {
        if (_client.DownloadFile(local, remote, FtpLocalExists.Overwrite, FtpVerify.None, progress) != FtpStatus.Success)
            throw new IOException($"{remote} could not be downloaded.");
    }

    internal bool FileExists(string remote) => _client.FileExists(remote);

    internal ModernFtpItem[] GetListing(string remote) => _client.GetListing(remote)
        .Select(item => new ModernFtpItem(item.Name, item.Size, item.Type == FtpObjectType.Directory))
        .ToArray();

    /// <summary>
    /// The transfer ends when the returned stream is disposed.
    /// </summary>
    internal Stream OpenRead(string remote) => _client.OpenRead(remote);

    internal void UploadFile(string local, string remote)
    {
        if (_client.UploadFile(local, remote) != FtpStatus.Success)
            throw new IOException($"{Path.GetFileName(local)} could not be uploaded.");
    }

    /// <summary>
    /// Adds the text to the end of the remote file, creating it when absent.
    /// </summary>
    internal void AppendText(string remote, string text)
    {
        if (_client.UploadBytes(Encoding.UTF8.GetBytes(text), remote, FtpRemoteExists.AddToEnd) != FtpStatus.Success)
            throw new IOException($"{remote} could not be written.");
    }

    public void Dispose() => _client.Dispose();
}
