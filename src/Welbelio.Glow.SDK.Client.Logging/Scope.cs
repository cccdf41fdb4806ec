/*
 * Records one BeginScope call: its state, the state's JSON, a process-wide id and the scope it was
 * begun inside. On dispose, it restores that parent as the logger's current scope.
 */
using System;
using System.Text.Json;
using System.Threading;

namespace Welbelio.Glow.SDK.Client.Logging {
    internal sealed class Scope : IDisposable {

        /// <summary>
        /// Starts at a random int; Interlocked.Increment wraps from int.MaxValue to int.MinValue,
        /// and the uint cast maps negative values to high ids.
        /// </summary>
        private static int s_ScopeIdCnt = new System.Random().Next();

        private readonly Logger _logger;
        private bool _isDisposed;

        public Scope Parent { get; }
        public readonly uint Id;
        public object? State { get; }
        public string? StateJson { get; }

        internal Scope(Logger logger, object? state, Scope? parent) {
            _logger = logger;
            State = state;
            Parent = parent;

            if (state != null) {
                // Source-generated LoggerMessage states are stored as their ToString text rather
                // than serialized.
                if (state.GetType().FullName!.StartsWith("Microsoft.Extensions.Logging.LoggerMessage+LogValues")) {
                    StateJson = state.ToString();
                } else {
                    try {
                        StateJson = JsonSerializer.Serialize(state, Logger.jsonSettings);
                    } catch (Exception ex) {
                        StateJson = "State serialization failed (" + ex.Message + ")";
                    }
                }
            }

            // For example, if the counter goes from -1 to 0, the cast gives Id 0, so a second
            // increment yields 1.
            Id = (uint)Interlocked.Increment(ref s_ScopeIdCnt);
            // skip zero on overflow
            if (Id == 0) {
                Id = (uint)Interlocked.Increment(ref s_ScopeIdCnt);
            }
        }

        public override string? ToString() {
            return this.State?.ToString();
        }

        public int Count() {
            return this.Parent?.Count() ?? 1;
        }

        public void Dispose() {
            // A repeated Dispose does nothing, so a second call cannot reset the current scope
            // again.
            if (_isDisposed) return;
            _logger.currentScope.Value = this.Parent;
            _isDisposed = true;
        }
    }
}
