/*
 * Shows an update offer through a callback only while presenting is allowed, holding it as pending
 * until then. After one successful lookup, later refreshes skip the lookup unless forced. Each
 * version is offered at most once per session.
 */
namespace JalroRix.Engine;

using Sgme.Licensing.Net10;

internal sealed class UpdateNotificationSession
{
    private readonly Func<Task<SgmeLicenseResult>> _lookup;
    private readonly Func<bool> _canPresent;
    private readonly Action<SgmeLicenseResult> _present;
    private readonly SemaphoreSlim _lookupLock = new(1,1);
    private SgmeLicenseResult? _pending;
    private string? _offeredVersion;
    internal bool LookupSucceeded { get; private set; }
    internal UpdateNotificationSession(Func<Task<SgmeLicenseResult>> lookup, Func<bool> canPresent, Action<SgmeLicenseResult> present, bool startupLookupSucceeded)
    {
        _lookup = lookup; _canPresent = canPresent; _present = present; LookupSucceeded = startupLookupSucceeded;
    }
    internal async Task RefreshAsync(bool forceLookup = false)
    {
        // WaitAsync(0) skips a refresh that overlaps a running one instead of queuing it.
        if (!_canPresent() || !await _lookupLock.WaitAsync(0)) return;
        try
        {
            // A pending offer is shown first, and a new lookup follows only when forced.
            if (_pending is not null) { PresentPending(); if (!forceLookup) return; }
            if (LookupSucceeded && !forceLookup) return;
            var result = await _lookup();
            if (result is null) return;
            LookupSucceeded = true;
            // An offer is kept only when an update exists, its URL is not blank and its version
            // differs, ignoring case, from the last one offered.
            if (result.UpdateAvailable && !string.IsNullOrWhiteSpace(result.UpdateUrl) && !string.Equals(result.LatestVersion, _offeredVersion, StringComparison.OrdinalIgnoreCase)) _pending = result;
            PresentPending();
        }
        catch { }
        finally { _lookupLock.Release(); }
    }
    private void PresentPending()
    {
        if (_pending is null || !_canPresent()) return;
        // The pending offer is cleared and its version recorded before the callback, so it is not
        // shown twice.
        var result = _pending; _pending = null; _offeredVersion = result.LatestVersion; _present(result);
    }
}
