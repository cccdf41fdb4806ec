/*
 * Opens a Lighthouse connection over a WebSocket. Connect builds the socket, wraps it in an
 * SPChannel Client with the Lighthouse protocol descriptor, and stores both in fields that
 * IsConnected reads and DisconnectAsync tears down.
 */
using Welbelio.Glow.Base.GUI;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport.WebSockets;
using System;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using LighthouseProtocol = Welbelio.Glow.API.Internal.Lighthouse.Protocol;

namespace Welbelio.Glow.Blaze.Transports;

public class Websockets : ITransport
{
    ClientWebSocket? socket;
    Client? client;

    /// <summary>
    /// True only when the socket is Open and a client exists that reports IsOpen; a null socket or
    /// client gives false.
    /// </summary>
    public bool IsConnected => socket?.State == WebSocketState.Open ? client?.IsOpen ?? false : false;
    
    public async Task<Connection> Connect(bool ssl, string host, int port, string username, string accessToken, CancellationToken cancellationToken, Action<string>? progressCB = null)
    {
        socket = new ClientWebSocket();
        progressCB?.Invoke($"Connecting websocket to Lighthouse at{Environment.NewLine}{host}:{port} ...");
        string protocol = "ws";
        if (ssl) protocol = "wss";
        // Uses wss when ssl is set and ws otherwise; the access token is escaped into the query so
        // that characters such as + or & survive.
        await socket.ConnectAsync(new Uri($"{protocol}://{host}:{port}/WebSocket?access_token={Uri.EscapeDataString(accessToken)}"), cancellationToken);
        Welbelio.SPChannel.Protocol protocolDescriptor = new Welbelio.SPChannel.Protocol(LighthouseProtocol.Name, LighthouseProtocol.Version, LighthouseProtocol.Types);
        progressCB?.Invoke("Setting up connection to Lighthouse ...");
        Client newClient = new Client(
            host,
            port.ToString(),
            protocolDescriptor
        );
        await newClient.Connect(socket);
        // The client field is set only after Connect succeeds, whereas the socket field is already
        // replaced at the start.
        client = newClient;

        return newClient;
    }

    public async Task DisconnectAsync()
    {
        // Both fields are swapped to null atomically, so a concurrent second call gets null and
        // skips teardown. The client is then closed and disposed, followed by the socket, with
        // each failure swallowed.
        var old_socket = Interlocked.Exchange(ref socket, default);
        var old_client = Interlocked.Exchange(ref client, default);
        if (old_client != null)
        {
            try { await old_client.Close("User disconnection request"); }
            catch { }
        }

        if (old_client != null)
        {
            try { await old_client.DisposeAsync(); }
            catch { }
        }

        if (old_socket != null)
        {
            try { old_socket.Dispose(); }
            catch { }
        }
    }
}
