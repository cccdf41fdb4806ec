/*
 * Provides a logger and logger factory that discard everything: IsEnabled reports false for every
 * level, Log does nothing, and BeginScope returns a shared do-nothing disposable. The factory
 * ignores added providers and hands out one shared logger for every category name.
 */
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.Prism
{
    internal sealed class NoopLogger : ILogger
    {
        IDisposable ILogger.BeginScope<TState>(TState state)
            => NoopScope_inst;

        bool ILogger.IsEnabled(LogLevel logLevel)
            => false;

        void ILogger.Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception, Func<TState, Exception?, string> formatter)
        { }

        /// <summary>
        /// One static scope instance serves every BeginScope call, so opening a scope allocates
        /// nothing and disposing it has no effect.
        /// </summary>
        private static readonly NoopScope NoopScope_inst = new NoopScope();
        private sealed class NoopScope : IDisposable
        {
            public void Dispose() { }
        }
    }
    internal sealed class NoopLoggerFactory : ILoggerFactory
    {
        public static readonly NoopLoggerFactory Instance = new();
        public void AddProvider(ILoggerProvider provider)
        {
        }
        public ILogger CreateLogger(string categoryName)  
            => NoopLogger_Instance;
        public void Dispose()
        {
        }
        private static readonly NoopLogger NoopLogger_Instance = new();
    }
}
