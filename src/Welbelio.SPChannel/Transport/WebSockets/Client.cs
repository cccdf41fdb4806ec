using System.ComponentModel;
using System.Net.WebSockets;

namespace Welbelio.SPChannel.Transport.WebSockets
{
    /// <summary>
    /// Client side of an SPChannel connection over a WebSocket the caller has already connected
    /// (the counterpart of <see cref="Server"/>): the socket is carried as a byte stream and the
    /// client side negotiation runs as on the other transports.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Client : CommonStreamConnection<WebSocketLinkInfo>
    {
        static readonly TimespanEx connectionStepTimeout = TimespanEx.FromSeconds(120);

        public Client(string Host, string Port, Protocol Protocol, IList<ISerializer>? Serializers = null) : base(false, Protocol, Serializers!)
        {
            RemoteHost = Host;
            RemotePort = Port;
            IsPersistent = false;
        }

        /// <summary>
        /// Adds <paramref name="webSocket"/> as the link, negotiates and opens the connection.
        /// Throws when the link or the negotiation fails (the link is then removed).
        /// </summary>
        public async Task Connect(WebSocket webSocket)
        {
            ArgumentNullException.ThrowIfNull(webSocket);

            var stream = WebSocketStream.Create(webSocket, WebSocketMessageType.Binary, ownsWebSocket: false);
            var link = new WebSocketLinkInfo()
            {
                WebSocket = webSocket,
                NetReaderStream = stream,
                NetWriterStream = stream,
            };

            if (await _AddLink(link).ConfigureAwait(false) == false)
                throw new Exception("Could not add link");

            var error = new AsyncRef<string>();
            if (!await PerformClientSideNegotiation(connectionStepTimeout, error).ConfigureAwait(false))
            {
                LastConnectionError = error.Value ?? "Negotiation failed";
                await RemoveLink(link, "Negotiation failed", false, false).ConfigureAwait(false);
                throw new NegotiationFailedException(LastConnectionError);
            }

            await Open().ConfigureAwait(false);
        }

        protected override async ValueTask _OnClose(string Message)
        {
            await base._OnClose(Message);
            await RemoveAllLinks(Message, false, false);
        }
    }
}
