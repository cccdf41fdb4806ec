/*
 * Server-side connection that adds a settable reconnection timeout and a reference back to its
 * IServer.
 */
using System.ComponentModel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Messages.RequestMonitor;

namespace Welbelio.SPChannel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IServerConnection : IConnection
    {
        public TimespanEx ReconnectionTimeout { get; set; }

        public IServer Server { get; }
    }
}
