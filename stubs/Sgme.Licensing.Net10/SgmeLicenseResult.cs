// A stand-in for the result type of the vendor's licensing library Sgme.Licensing.Net10, which no
// package registry serves: only the update offer that UpdateNotificationSession reads.
namespace Sgme.Licensing.Net10;

/// <summary>The licence server's answer about updates: whether a newer version exists, and where.</summary>
internal sealed record SgmeLicenseResult(bool UpdateAvailable, string? UpdateUrl, string? LatestVersion);
