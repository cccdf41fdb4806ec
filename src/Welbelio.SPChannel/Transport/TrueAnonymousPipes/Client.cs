using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Pipes;
using System.Threading.Tasks;
using MessagePack;

namespace Welbelio.SPChannel.Transport.TrueAnonymousPipes;

/// <summary>
/// Child-process side of an anonymous-pipe connection: Server.StartServer gives a text (hex of
/// the MessagePack'd pipe handles) that the parent passes to the child, which connects with it.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public class Client : CommonStreamConnection<Client.ConnectedClientPipeInfo>
{
    /// <summary>The server's two inheritable pipe handles: Rx is its in-pipe, Tx its out-pipe.</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ConnectionHandlerInfo
    {
        /// <summary>Handle of the server's in-pipe (the client writes into it).</summary>
        [Key(0)] public string Rx;
        /// <summary>Handle of the server's out-pipe (the client reads from it).</summary>
        [Key(1)] public string Tx;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ConnectedServerPipeInfo : LinkInfo
    {
        public AnonymousPipeServerStream pipeIn;
        public AnonymousPipeServerStream pipeOut;

        public override bool IsConnected => (pipeIn?.IsConnected ?? false) && (pipeOut?.IsConnected ?? false);

        public override void _onClose(string message)
        {
            try { pipeIn?.Dispose(); } catch { }
            try { pipeOut?.Dispose(); } catch { }
            pipeIn = null;
            pipeOut = null;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ConnectedClientPipeInfo : LinkInfo
    {
        public AnonymousPipeClientStream pipeIn;
        public AnonymousPipeClientStream pipeOut;

        public override bool IsConnected => (pipeIn?.IsConnected ?? false) && (pipeOut?.IsConnected ?? false);

        public override void _onClose(string message)
        {
            try { pipeIn?.Dispose(); } catch { }
            try { pipeOut?.Dispose(); } catch { }
            pipeIn = null;
            pipeOut = null;
        }
    }

    private readonly string connectionUrl;

    public Client(string ConnectionUrl, Protocol Protocol, IList<ISerializer>? Serializers = null) : base(false, Protocol, Serializers)
    {
        connectionUrl = ConnectionUrl ?? throw new ArgumentNullException(nameof(ConnectionUrl));
        RemoteHost = "localhost";
        RemotePort = ConnectionUrl;
        IsPersistent = false;
    }

    public override Task<bool> IsLoopbackAsync(bool FullDNSCheck = false, bool allowDocker0 = false) => TaskEx.True;

    /// <summary>Opens the pipes named by the connection text, negotiates and opens the connection.</summary>
    public async Task<bool> Connect(TimespanEx? timeout = null)
    {
        if (IsDisposed)
            return false;
        if (IsOpen)
            return true;

        ConnectedClientPipeInfo? link = null;
        try
        {
            var handles = Convert.FromHexString(connectionUrl).FromMsgPack<ConnectionHandlerInfo>(true)
                ?? throw new ArgumentException("Invalid connection handles");

            link = new ConnectedClientPipeInfo
            {
                pipeIn = new AnonymousPipeClientStream(PipeDirection.In, handles.Tx),
                pipeOut = new AnonymousPipeClientStream(PipeDirection.Out, handles.Rx),
                IsLoopback = true,
            };
            link.NetReaderStream = link.pipeIn;
            link.NetWriterStream = link.pipeOut;

            if (!await _AddLink(link).ConfigureAwait(false))
                throw new Exception("Could not add link");

            var error = new AsyncRef<string>();
            if (!await PerformClientSideNegotiation(timeout ?? TimespanEx.FromSeconds(30), error).ConfigureAwait(false))
            {
                LastConnectionError = error.Value ?? "Negotiation failed";
                await RemoveLink(link, "Negotiation failed", false, false).ConfigureAwait(false);
                return false;
            }

            await Open().ConfigureAwait(false);
            return true;
        }
        catch (Exception ex)
        {
            LastConnectionError = ex.Message;
            if (link is not null)
                await RemoveLink(link, "Connection failed", false, false).ConfigureAwait(false);
            return false;
        }
    }

    protected override async ValueTask _OnClose(string Message)
    {
        await base._OnClose(Message);
        await RemoveAllLinks(Message, false, false);
    }
}
