/*
 * Describes a server that starts and stops asynchronously, reporting each outcome as a bool. It
 * exposes a negotiator of the connection's delegate type. One event fires while a new connection
 * is being set up, and another once it is accepted, with a flag telling whether it is new.
 */
using System.ComponentModel;
using System.Threading.Tasks;
using static Welbelio.SPChannel.IConnection;

namespace Welbelio.SPChannel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IServer
    {
        public NegiationHandlerDelegate Negotiator { get; set; }

        public bool IsRunning { get;}

        public Task<bool> StartAsync();
        public Task<bool> StopAsync(bool CloseAllChannels = false);

        public delegate void OnNewConnectionPrepareDelegate(IServer Server, IServerConnection Connection);
        public delegate void OnNewConnectionAcceptedDelegate(IServer Server, IServerConnection Connection, bool IsNew);


        public event OnNewConnectionPrepareDelegate OnNewConnectionSetup;

        public event OnNewConnectionAcceptedDelegate OnConnectionAccepted;
    }
}
