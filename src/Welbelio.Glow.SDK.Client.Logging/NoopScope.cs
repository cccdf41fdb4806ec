/*
 * A do-nothing disposable that BeginScope returns when no logging context is open.
 */
using System;

namespace Welbelio.Glow.SDK.Client.Logging {
    internal sealed class NoopScope : IDisposable {
        public static readonly NoopScope Instance = new NoopScope();
        public void Dispose() { }
    }
}
