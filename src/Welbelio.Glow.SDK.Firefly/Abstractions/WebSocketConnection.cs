using System.Net.WebSockets;

namespace Welbelio.Glow.SDK.Firefly.Abstractions;

/// <summary>
/// Default server side of an upgraded connection, used when the host sets no
/// WebSocketConnectionFactory: the upgraded socket stream carries both directions.
/// </summary>
internal sealed class WebSocketConnection : IWebSocketConnection
{
    private readonly Func<Task<Stream?>> upgradeSocket;
    private readonly WebSocketConnectionOptions options;
    private Stream? stream;
    private WebSocket? server;
    private bool isDisposed;

    public IActionContext Context { get; }

    public CancellationToken ConnectionAborted => Context.CancellationToken;

    public bool IsDisposed => isDisposed;

    public WebSocketConnection(IActionContext ctx, Func<Task<Stream?>> upgradeSocket, WebSocketConnectionOptions options)
    {
        this.Context = ctx;
        this.upgradeSocket = upgradeSocket;
        this.options = options;
    }

    /// <summary>
    /// Takes the upgraded stream and opens the server socket on it; without options there is no
    /// sub-protocol and the keep-alive interval is 20 seconds.
    /// </summary>
    public async Task<WebSocket> GetServerSocket()
    {
        stream = await upgradeSocket() ?? throw new InvalidOperationException("The connection could not be upgraded");
        server = WebSocket.CreateFromStream(stream, true, options?.SubProtocol, options?.KeepAliveInterval ?? TimeSpan.FromSeconds(20));
        return server;
    }

    public async ValueTask DisposeAsync()
    {
        lock (this)
        {
            if (isDisposed)
                return;
            isDisposed = true;
        }

        try { server?.Dispose(); } catch { }
        try { if (stream is not null) await stream.DisposeAsync(); } catch { }
    }
}
