/*
 * Hosts one end of an anonymous-pipe channel. StartServer creates an inbound and an outbound
 * inheritable pipe and registers them as one link. It returns the client ends' handles as a hex
 * string, which another process can use to attach. Negotiation then runs in the background and
 * opens the connection if it succeeds. Closing removes all links.
 */
using System.ComponentModel;
using System.IO.Pipes;
using static Welbelio.SPChannel.Transport.TrueAnonymousPipes.Client;

namespace Welbelio.SPChannel.Transport.TrueAnonymousPipes;

[EditorBrowsable(EditorBrowsableState.Never)]
public class Server : CommonStreamConnection<ConnectedServerPipeInfo>
{
    public Server(Protocol Protocol, IList<ISerializer>? Serializers = null) : base(true, Protocol, Serializers)
    {
        IsPersistent = false;
    }

    protected override async ValueTask _OnClose(string? Message)
    {
        await base._OnClose(Message);
        await RemoveAllLinks(Message, false, false);
    }

    public Task StopServer()
    {
        return Close("Stopping server");
    }

    public string? StartServer()
    {
        return StartServer(out _);
    }

    public string? StartServer(out Task<bool> NegotiationTask)
    {
        // Assigned first so that an early return, such as a failed _AddLink, still hands back a
        // task that completes with false.
        NegotiationTask = Task.FromResult(false);

        var _socketLink = new ConnectedServerPipeInfo()
        {
            pipeIn = new AnonymousPipeServerStream(PipeDirection.In, HandleInheritability.Inheritable),
            pipeOut = new AnonymousPipeServerStream(PipeDirection.Out, HandleInheritability.Inheritable),

            IsLoopback = true
        };
        _socketLink.NetReaderStream = _socketLink.pipeIn;
        _socketLink.NetWriterStream = _socketLink.pipeOut;

        // .Result blocks until the link is registered; a null return tells the caller the server
        // did not start.
        if (! _AddLink(_socketLink).Result)
            return null;

        var ClientConnectionHandler = new ConnectionHandlerInfo()
        {
            Rx = _socketLink.pipeIn.GetClientHandleAsString(),
            Tx = _socketLink.pipeOut.GetClientHandleAsString(),
        };

        string? URL = ClientConnectionHandler.ToMsgPack(true).ToHexString();

        // The same hex string serves as LocalPort, acting as this server's address.
        LocalPort = URL;

        NegotiationTask = Task.Run(async () =>
        {
            try
            {
                // Waits up to 30 seconds for the handshake; a false result returns without calling
                // Open.
                if (!await PerformServerSideNegotiation(TimespanEx.FromSeconds(30), true).ConfigureAwait(false))
                    return false;

                await Open();
                await Task.Delay(100).ConfigureAwait(false);
                return true;
            }
            catch (Exception e)
            {
                DebugEx.Assert(e, $"Unhandled exception during server negotiation", false);
                return false;
            }
        });

        return URL;
    }

    /// <summary>
    /// Disposes the server's copies of the client pipe handles, which should happen once the client
    /// process holds them; any exception is swallowed.
    /// </summary>
    public void ReleaseTempHandles()
    {
        try {
            var link = socketLink;
            if (link != null) {
                link.pipeIn.DisposeLocalCopyOfClientHandle ();
                link.pipeOut.DisposeLocalCopyOfClientHandle ();
            }
        }
        catch { }
    }
}
