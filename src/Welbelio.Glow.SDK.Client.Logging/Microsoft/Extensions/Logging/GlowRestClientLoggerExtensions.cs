using System.Collections.Generic;

namespace Microsoft.Extensions.Logging {
    public static class GlowRestClientLoggerExtensions {

        /// <summary>
        /// Begin a new Glow Logging scope to collect logs and flush them later.
        /// Useful to start a new scope in e.g middleware and make sure that logs get
        /// flushed when leaving the scope.
        /// </summary>
        /// <returns></returns>
        public static Welbelio.Glow.SDK.Client.Logging.IRayLoggingContext BeginClientLoggingScope(this ILogger logger) {
            var ctx = new Welbelio.Glow.SDK.Client.Logging.Context();

            // A value set on an AsyncLocal inside an async method does not flow back to its
            // caller, so the context must be opened in the flow that logs.
            var stack = Welbelio.Glow.SDK.Client.Logging.Logger.currentContext.Value ?? (
                Welbelio.Glow.SDK.Client.Logging.Logger.currentContext.Value = new Stack<Welbelio.Glow.SDK.Client.Logging.Context>()
            );

            Welbelio.Glow.SDK.Client.Logging.Logger.currentContext.Value.Push(ctx);
            // The caller must dispose the context to pop it and send its entries. Nothing is sent
            // unless a Token has been set.
            return ctx;
        }
    }
}
