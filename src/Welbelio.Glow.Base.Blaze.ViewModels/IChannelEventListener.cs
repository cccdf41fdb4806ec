/*
 * Receives messages and requests arriving on the system channel and on the quantum space channel,
 * each paired with the IChannel, connection and RPC channel involved.
 */
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using System.ComponentModel;

namespace Welbelio.Glow.Base.Blaze.ViewModels;

[EditorBrowsable(EditorBrowsableState.Never)]
public interface IChannelEventListener
{
    ValueTask Handle_SystemChannel_MessageReceived(IChannel channel, IConnection Connection, CommonRPCChannel Channel, object Message);

    /// <summary>
    /// Request handlers return an object, which may be null, and take a cancellation token. Message
    /// handlers return nothing.
    /// </summary>
    ValueTask<object?> Handle_SystemChannel_RequestReceived(IChannel channel, IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken);

    ValueTask Handle_QuantumSpace_MessageReceived(IChannel channel, IConnection Connection, CommonRPCChannel Channel, object Message);

    ValueTask<object?> Handle_QuantumSpace_RequestReceived(IChannel channel, IConnection Connection, CommonRPCChannel Channel, object Request, CancellationToken cancellationToken);
}
