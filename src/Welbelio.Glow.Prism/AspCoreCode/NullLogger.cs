/*
 * Discards all logging: IsEnabled always reports false, Log ignores its input, and BeginScope
 * hands back one shared scope whose Dispose does nothing, so callers can share the single
 * Instance.
 */
using System.Buffers;
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.Prism.AspCoreCode;

internal sealed class NullLogger : ILogger
{
 public static readonly NullLogger Instance = new NullLogger();

 public IDisposable BeginScope<TState>(TState state)
  => NullScope.Instance;

 public bool IsEnabled(LogLevel logLevel)
  => false;

 public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
 {
  // no-op: throws away logs
 }

 private sealed class NullScope : IDisposable
 {
  public static readonly NullScope Instance = new NullScope();
  public void Dispose() { }
 }
}
