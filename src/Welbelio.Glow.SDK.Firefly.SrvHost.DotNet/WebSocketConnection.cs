/*
 * Turns an action's request body into a server-side WebSocket. The socket reads from the body
 * stream, and everything it writes goes into an in-memory pipe that consumers read through
 * DownstreamReader. GetServerSocket must run to create the socket. Teardown happens once, on
 * response completion or on disposing DownstreamReader, whichever comes first.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.IO.Pipelines;
using System.Net.WebSockets;
using System.Reflection.Emit;
using System.Threading;
using System.Threading.Tasks;
using Welbelio;
using Welbelio.Glow.SDK.Firefly;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

sealed class WebSocketConnection : IWebSocketConnection, IAsyncDisposable
{
    WebSocketConnectionOptions options;
    Func<Task<Stream>> bodySteamFactory;

    public IActionContext Context { get; }

    public CancellationToken ConnectionAborted => Context.CancellationToken;
    public Stream DownstreamReader { get; }

    bool isDisposed;
    FullDuplexStream fullStream;
    Pipe downstreamPipe;
    WebSocket server;
    Stream bodyStream;

    public WebSocketConnection(IActionContext ctx, Func<Task<Stream>> bodySteamFactory, WebSocketConnectionOptions options)
    {
        this.Context = ctx;
        downstreamPipe = new Pipe();
        DownstreamReader = new CallBackOnDisposeStreamWrapper<Stream>(downstreamPipe.Reader.AsStream(), streamDisposeCallBack: s => DisposeAsync());
        this.bodySteamFactory = bodySteamFactory;
        this.options = options;
        ctx.OnResponseCompleted(disposer, this);
    }


    public async Task<WebSocket> GetServerSocket()
    {
        bodyStream = await bodySteamFactory();
        fullStream = new FullDuplexStream(bodyStream, downstreamPipe.Writer.AsStream(), false);
        // The socket is created as the server side; keep-alive falls back to 20 seconds when
        // options or its interval is null.
        server = WebSocket.CreateFromStream(fullStream, true, options?.SubProtocol, options?.KeepAliveInterval ?? TimeSpan.FromSeconds(20));
        return server;
    }

    static Task disposer(object ctx) => ctx is WebSocketConnection wsc ? wsc.DisposeAsync().AsTask() : Task.CompletedTask;

    public bool IsDisposed => isDisposed;

    public async ValueTask DisposeAsync()
    {
        lock (this)
        {
            // The flag is checked and set under the monitor, so the response-completed hook and
            // reader disposal cannot both run the teardown.
            if (isDisposed)
                return;
            isDisposed = true;
        }

        // Each step is wrapped on its own, so one failure still lets the pipe ends and the body
        // stream close.
        try { server.Dispose(); }
        catch { }

        try { await downstreamPipe.Reader.CompleteAsync(); }
        catch { }

        try { await downstreamPipe.Writer.CompleteAsync(); }
        catch { }

        if (bodyStream != null)
        {
            try { bodyStream.Dispose(); }
            catch { }
        }
    }
}
