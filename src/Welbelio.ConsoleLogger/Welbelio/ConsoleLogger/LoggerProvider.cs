/*
 * Hands out one Logger per category name, creating it on the first request and returning the
 * cached instance after that. Dispose only empties the cache; all loggers write through the static
 * ConsoleWriter.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using Microsoft.Extensions.Logging;
using Spectre.Console;

namespace Welbelio.ConsoleLogger;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class LoggerProvider : ILoggerProvider
{
    private readonly ConcurrentDictionary<string, Logger> _loggers
        = new();

    public ILogger CreateLogger(string categoryName)
        => _loggers.GetOrAdd(categoryName, name => new Logger(name));

    public void Dispose() => _loggers.Clear();
}
