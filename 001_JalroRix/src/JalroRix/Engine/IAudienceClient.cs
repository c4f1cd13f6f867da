/*
 * Declares download authorization outcomes and the contract for an asynchronously disposable
 * audience client that starts on demand, sends audience messages and can be blanked.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace JalroRix.Engine;

internal enum DownloadAuthorizationOutcome { Accepted, UnknownCode, WrongDay, Expired }

internal interface IAudienceClient : IAsyncDisposable {
 bool IsAvailable {get;}
 Task<bool> EnsureStartedAsync(CancellationToken cancellationToken=default);
 Task<bool> SendAsync(AudienceMessage message,CancellationToken cancellationToken=default);
 Task BlankAsync(CancellationToken cancellationToken=default);
}
