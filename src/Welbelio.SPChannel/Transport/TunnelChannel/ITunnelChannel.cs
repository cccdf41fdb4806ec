/*
 * Describes a tunnel channel that reports its remote host and port and holds a settable target
 * TunnelConnection. It forwards TunnelMessage objects asynchronously with a priority and a
 * cancellation token, and supports both synchronous and asynchronous disposal.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Messages.TunnelChannel;

namespace Welbelio.SPChannel.Transport.TunnelChannel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ITunnelChannel : IAsyncDisposable, IDisposable
    {
        public string RemoteHost { get; }
        public string RemotePort { get; }

        public TunnelConnection TargetConnection { get; set; }

        public ValueTask ForwardMessage(TunnelMessage Message, MessagePriority priority, CancellationToken cancellationToken);
    }
}
