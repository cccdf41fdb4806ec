/*
 * Gives the logging framework one cached Logger per category, each built with the options that are
 * current when it is created. An options-monitor subscription swaps in changed options for loggers
 * created later, and disposing the provider ends that subscription and empties the cache.
 */
using System;
using System.Collections.Concurrent;


using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace Welbelio.Glow.SDK.Client.Logging {

    internal sealed class GlowClientLoggerProvider : ILoggerProvider {

        internal GlowClientLoggerOptions _options;
        private readonly ConcurrentDictionary<string, Logger> _loggers = new ConcurrentDictionary<string, Logger>();
        private IDisposable _onChangeToken;

        public GlowClientLoggerProvider(IOptionsMonitor<GlowClientLoggerOptions> config) {
            _options = config.CurrentValue;
            _onChangeToken = config.OnChange(updatedConfig => _options = updatedConfig);
        }

        public ILogger CreateLogger(string categoryName) {
            return _loggers.GetOrAdd(categoryName, name => new Logger(name, _options));
        }

        public void Dispose() {
            _loggers.Clear();
            _onChangeToken.Dispose();
        }
    }
}
