/*
 * Base for client components that bind and unbind a queue to an exchange under a set of routing
 * keys. RequeueRequest is a fixed marker byte array that RxHandlerResult.Requeue carries as its
 * response.
 */
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

namespace Welbelio.Glow.Kaleidoscope.Client;

[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class QueueConsumer : ClientComponent
{
    public static readonly byte[] RequeueRequest = Encoding.UTF8.GetBytes("$$$RequeueRequest$$$");

    protected QueueConsumer(ClientConnection ClientConnection)
        : base(ClientConnection)
    {
    }

    /// <summary>
    /// bind queue
    /// </summary>
    public abstract Task<bool> BindQueue(string Exchange, string[] RoutingKeys);

    /// <summary>
    /// unbind queue
    /// </summary>
    public abstract Task<bool> UnbindQueue(string Exchange, string[] RoutingKeys);
}
