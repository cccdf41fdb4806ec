/*
 * Holds the socket behind one link, reports its connection state, and disposes the socket when the
 * link closes.
 */
using System.ComponentModel;
using System.Net.Sockets;
using Welbelio;

namespace Welbelio.SPChannel.Transport.Sockets
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class SocketLinkInfo : LinkInfo
    {
        public Socket Socket;

        public override bool IsConnected
        {
            get
            {
                try
                {
                    // Any exception from reading Connected is reported as disconnected.
                    return Socket?.Connected ?? false;
                } catch { return false; }
            }
        }

        public override void _onClose(string message)
        {
            // Exchange makes only the first close dispose the socket, because later calls find the
            // field already null.
            System.Threading.Interlocked.Exchange(ref Socket, null)?.CloseAndDispose();
        }
    }
}
