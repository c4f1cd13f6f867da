using System.IO;
using System.IO.Pipes;
using System.Text;
using System.Text.Json;

namespace DalveBexAudienceDisplay;

/// <summary>
/// Serves the pipe GarriViaAudience and hands each JSON line, read as an AudienceMessage, to a
/// callback on the pipe's thread. A line that is not JSON goes to the second callback and reading
/// goes on.
/// </summary>
internal sealed class AudiencePipeServer
{
    internal const string PipeName = "GarriViaAudience";
    private readonly Action<AudienceMessage> _received;
    private readonly Action<string> _rejected;

    internal AudiencePipeServer(Action<AudienceMessage> received, Action<string> rejected)
    {
        _received = received;
        _rejected = rejected;
    }

    /// <summary>
    /// Serves one dashboard at a time and waits for the next when it goes away; returns after
    /// handing over a shutdown message.
    /// </summary>
    internal async Task RunAsync(CancellationToken cancellationToken = default)
    {
        while (true)
        {
            await using var pipe = new NamedPipeServerStream(
                PipeName, PipeDirection.In, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
            await pipe.WaitForConnectionAsync(cancellationToken);
            using var reader = new StreamReader(pipe, Encoding.UTF8);
            while (await reader.ReadLineAsync(cancellationToken) is { } line)
            {
                AudienceMessage? message;
                try { message = JsonSerializer.Deserialize<AudienceMessage>(line); }
                catch (JsonException)
                {
                    _rejected(line);
                    continue;
                }
                if (message is null) continue;
                _received(message);
                if (message.Command == "shutdown") return;
            }
        }
    }
}
