using System.ComponentModel;
using System.Net.WebSockets;

namespace Welbelio.SPChannel.Transport.WebSockets
{
    /// <summary>
    /// The link of a <see cref="Server"/>: one accepted WebSocket carried as a byte stream.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class WebSocketLinkInfo : LinkInfo
    {
        public WebSocket? WebSocket;

        public override bool IsConnected { get => WebSocket?.State == WebSocketState.Open; }

        public override void _onClose(string message)
        {
            try
            {
                NetReaderStream?.Dispose();
            }
            catch { }
            try
            {
                WebSocket?.Abort();
            }
            catch { }
            WebSocket = null;
        }
    }

    /// <summary>
    /// Server side of an SPChannel connection over a WebSocket that the web host has already
    /// accepted (and authenticated). The transport security is the web host's (HTTPS), so the
    /// frames go unencrypted over the socket; negotiation runs as on the other transports.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Server : CommonStreamConnection<WebSocketLinkInfo>
    {
        static readonly TimespanEx connectionStepTimeout = TimespanEx.FromSeconds(120);

        public delegate Task ServerEventDelegate(Server Server);

        /// <summary>Raised (and awaited) once the server side negotiation has succeeded.</summary>
        public event ServerEventDelegate? OnNegotiationCompleted;

        /// <summary>Called (and awaited) after negotiation, right before the connection opens.</summary>
        public ServerEventDelegate? OnConnectionAccepted;

        public Server(Protocol Protocol, IList<ISerializer>? Serializers = null) : base(IsServerSide: true, Protocol, Serializers!)
        {
        }

        /// <summary>
        /// Runs the connection on <paramref name="webSocket"/>: adds it as the link, negotiates,
        /// raises the events and opens the connection. False when the link or the negotiation
        /// fails (the connection is then closed).
        /// </summary>
        public async Task<bool> StartServer(WebSocket webSocket)
        {
            ArgumentNullException.ThrowIfNull(webSocket);

            var stream = WebSocketStream.Create(webSocket, WebSocketMessageType.Binary, ownsWebSocket: false);
            var link = new WebSocketLinkInfo()
            {
                WebSocket = webSocket,
                NetReaderStream = stream,
                NetWriterStream = stream,
            };

            try
            {
                if (await _AddLink(link).ConfigureAwait(false) == false)
                    return false;

                if (await PerformServerSideNegotiation(connectionStepTimeout, IsNewConnection: true).ConfigureAwait(false) == false)
                    throw new NegotiationFailedException("Negotiation Rejected");

                foreach (var handler in OnNegotiationCompleted?.GetInvocationList() ?? [])
                    await ((ServerEventDelegate)handler)(this).ConfigureAwait(false);

                if (OnConnectionAccepted != null)
                    await OnConnectionAccepted(this).ConfigureAwait(false);

                await Open().ConfigureAwait(false);
                return true;
            }
            catch (Exception ex)
            {
                DebugEx.TraceWarning($"[SPC.WebSocketServer] Failed setting up connection from {RemoteHost} ({ex.Message})");
                try { await RemoveAllLinks("exception:" + ex.Message).ConfigureAwait(false); } catch { }
                return false;
            }
        }

        /// <summary>
        /// Base close first, then the link goes, as on the other server connections.
        /// </summary>
        protected override async ValueTask _OnClose(string Message)
        {
            await base._OnClose(Message);

            await RemoveAllLinks(Message, false);
        }
    }
}
