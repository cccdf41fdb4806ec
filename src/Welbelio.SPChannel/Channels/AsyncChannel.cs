/*
 * AsyncChannel and ParallelAsyncChannel add nothing to AsyncChannelBase. The base hands each
 * inbound message and request to delegates that callers set, passing along the connection and the
 * channel.
 */
using System.ComponentModel;
using System.Threading.Tasks;

namespace Welbelio.SPChannel.Channels;

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class AsyncChannel : AsyncChannelBase
{
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class ParallelAsyncChannel : AsyncChannelBase
{
}



[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class AsyncChannelBase : CustomAsyncChannel, CommonRPCChannel.IHasMessageEvents
{
    public OnMessageReceivedDelegate OnMessageReceived { get; set; }
    public OnRequestReceivedDelegate OnRequestReceived { get; set; }
    public OnRequestReceivedExDelegate OnRequestReceivedEx { get; set; }

    protected sealed override ValueTask MessageReceived(object Message) => OnMessageReceived?.Invoke(this.Connection, this, Message) ?? default;
    protected override ValueTask<object> RequestReceived(InProcessRequestInfo context, object request)
    {
        // OnRequestReceived wins when both delegates are set. Only OnRequestReceivedEx receives
        // the InProcessRequestInfo context.
        if (OnRequestReceived != null) return OnRequestReceived(this.Connection, this, request, context.CancellationToken);
        else if (OnRequestReceivedEx != null) return OnRequestReceivedEx(this.Connection, this, context, request, context.CancellationToken);

        // With neither delegate set, every request is answered with null.
        return new ValueTask<object>((object)null);
    }
}
