/*
 * Server side of one socket client, tied to the socket Server that created it. Closing runs the
 * base handling, removes every link and reports the close to the server. Disposing reports to the
 * server before the base disposal runs.
 */
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport;
using Welbelio.SPChannel.Transport.Sockets;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Welbelio.SPChannel.Transport.Sockets
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ServerConnection : CommonSocketConnection, IServerConnection
    {
        public readonly Server Server;
        IServer IServerConnection.Server { get => Server; }

        public TimespanEx ReconnectionTimeout { get; set; } = TimespanEx.FromMinutes(5);

        public ServerConnection(Server Server, Protocol Protocol, IList<ISerializer> Serializers) : base(IsServerSide: true, Protocol, Serializers)
        {
            this.Server = Server;
        }

        protected override async ValueTask _OnClose(string Message)
        {
            await base._OnClose(Message);

            // close all child channels
            await RemoveAllLinks(Message, false);

            // auto remove from server
            this.Server?.onConnectionClosed(this, Message);
        }

        protected override ValueTask _OnDisposed()
        {
            // auto remove from server
            this.Server?.onConnectionDisposed(this);

            return base._OnDisposed();
        }

    }
}
