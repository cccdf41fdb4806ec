/*
 * Logs a state value under a per-call category, rendered by the caller's formatter.
 */
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.SDK.Firefly;
public interface IFireflyLogger
{
    void Log<TState>(string category, LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter);
}
