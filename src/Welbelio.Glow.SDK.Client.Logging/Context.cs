using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK.Client.Logging {
    /// <summary>
    /// Collects all logs (including scopes) created, as part of a request or process in general !
    /// </summary>
    internal sealed class Context : IRayLoggingContext, IDisposable {
        internal Uri _client_base_uri = null;
        internal GlowClientLoggerOptions? Options { get; set; } = null;
        /// <summary>
        /// The configured Uri takes precedence. _client_base_uri is used only while no options have
        /// been attached by a Log call.
        /// </summary>
        public Uri? Uri => Options?.Uri ?? _client_base_uri;
        public string? Token { get; internal set; } = null;
        public List<RayLogMessage> logs = null;
        public bool IsFlushed => this.logs == null;
        public bool IsDisposed { get; private set; } = false;

        public async Task FlushAsync() {
            var _token = this.Token;
            List<RayLogMessage> _logs;
            // Taken and cleared under the lock Logger.Log adds under, so no entry goes into the
            // list once it is taken.
            lock (this) {
                _logs = this.logs;
                this.logs = null;
            }
            var _uri = this.Uri;
            // Everything is snapshotted and cleared before awaiting, so a second flush or a
            // dispose sees IsFlushed and sends nothing twice.
            var tokenSendMethod = this.Options?.TokenSendMethod ?? GlowClientLoggerOptions.TokenSendMethods.QueryString;
            this.Token = null;
            // With no target, no token or no entries, nothing is sent, but the list is still
            // dropped.
            if (_uri != null && _token != null && _logs != null && _logs.Count > 0) {
                await LogFlusher.flushLogs(_uri, _token, tokenSendMethod, _logs);
            }
        }

        public void Dispose() {
            this.IsDisposed = true;
            // Pops only when this context is on top. It then also pops contexts below it that were
            // already disposed out of order.
            if (Logger.GetCurrentContext() == this) {
                var ctx = Logger.currentContext.Value;
                ctx?.Pop();
                while (Logger.GetCurrentContext()?.IsDisposed == true) {
                    Logger.currentContext.Value?.Pop();
                }
            }
            if (!this.IsFlushed) {
                // The flush runs in the background so Dispose never blocks, and flush errors are
                // swallowed.
                Task.Run(async () => {
                    try {
                        await this.FlushAsync();
                    } catch (Exception) {
                        // ignore flush errors on dispose
                    } finally {
                        this.Options = null;
                    }
                });
            } else {
                this.Options = null;
            }
        }
    }
}
