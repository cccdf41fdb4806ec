/*
 * Server side of one named-pipe client, created or reused by the named-pipe Server under the
 * client's key. It reports loopback without any check. On close it removes its links and then
 * notifies the server, which drops and disposes it unless it is persistent.
 */
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport;
using Welbelio.SPChannel.Transport.NamedPipes;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Welbelio.SPChannel.Transport.NamedPipes
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ServerConnection : CommonNamedPipeConnection, IServerConnection
    {
        public readonly Server Server;
        IServer IServerConnection.Server { get => Server; }

        public override Task<bool> IsLoopbackAsync(bool FullDNSCheck = false, bool allowDocker0 = false)
        {
            return Welbelio.TaskEx.True;
        }

        public TimespanEx ReconnectionTimeout { get; set; } = TimespanEx.FromMinutes(5);

        public ServerConnection(Server Server, Protocol Protocol, IList<ISerializer> Serializers) : base(IsServerSide: true, Protocol, Serializers)
        {
            this.Server = Server;
        }

        protected override async ValueTask _OnClose(string Message)
        {
            // The base close runs first, then the links are removed, then the server is told, so
            // the server sees a connection with no links.
            await base._OnClose(Message);

            // close all child channels
            await RemoveAllLinks(Message, false);

            // auto remove from server
            this.Server?.onConnectionClosed(this, Message);
        }
    }
}
