/*
 * Describes a channel that carries a raw Stream in one direction or both. Its length is optional
 * and can be checked, read and set. A cancellation token signals that disposal of the stream was
 * requested.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Threading;

namespace Welbelio.SPChannel.Channels
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IStreamChannel : IAsyncDisposable, IHasIsDisposed
    {
        public StreamingDirection StreamingDirection { get; }
        public bool IsOpen { get; }
        public Stream Stream { get; }
        public CancellationToken StreamDisposeRequestedToken { get; }

        public bool HasStreamLength();
        public long? GetStreamLength();
        public void SetStreamLength(long? length);
    }
}
