/*
 * Holds process-wide protocol settings: the separators for dynamic routing keys, the protocol name
 * and version, a message size limit, and the list of message types that belong to the protocol.
 */
using System;
using System.ComponentModel;

namespace Welbelio.Glow.Kaleidoscope;

[EditorBrowsable( EditorBrowsableState.Never )]
public static class Protocol
{
    /// <summary>
    /// Each separator exists as a char and as a one-character string holding the same symbol, so
    /// splitting by char and by string agree; changing one requires changing its twin.
    /// </summary>
    public const char DynamicRoutingKeySeparator =  '>';
    public const string DynamicRoutingKeySeparatorStr =  ">";
    public const char DynamicRoutingKeyParameterSeparator =  '|';
    public const string DynamicRoutingKeyParameterSeparatorStr =  "|";

    public static readonly string Name = "Kaleidoscope";

    public static readonly int Version = 0;

    /// <summary>
    /// 100 * 1024 * 1024 = 104,857,600 bytes. Unlike the readonly fields, this is a mutable static,
    /// so any code can change it at run time for the whole process.
    /// </summary>
    public static int MaxMessageSize = 100 * 1024 * 1024;

    /// <summary>
    /// readonly fixes only the array reference; its entries can still be replaced. It lists the
    /// request/response pairs and the single messages, and LANDiscoveryMsg is not among them.
    /// </summary>
    public static readonly Type[] Types = new Type[]
    {
        typeof( Messages.Hello.Request ),
        typeof( Messages.Hello.Response ),
        typeof( Messages.Tunnel.OpenTunnel.Request ),
        typeof( Messages.ExchangeMsg ),
        typeof( Messages.ExchangeMsgAck ),
        typeof( Messages.QueueMsg ),
        typeof( Messages.QueueMsgBatch ),
        typeof( Messages.QueueMsgAck ),
        typeof( Messages.QueueMsgAckBatch ),
        typeof( Messages.QueueMsgResult ),
        typeof( Messages.QueueMsgResultBatch ),
        typeof( Messages.RequestStatusUpdateMsg ),
        typeof( Messages.RequestCancelationMsg ),
        typeof( Messages.FreezeThaw.Request ),
        typeof( Messages.FreezeThaw.Response ),
        typeof( Messages.QueueConsumer.SubscribeToQueueRequest ),
        typeof( Messages.Exchanges.DeclareExchangeRequest ),
        typeof( Messages.Exchanges.DeclareExchangeResponse ),
        typeof( Messages.Exchanges.DeleteBindingsRequest ),
        typeof( Messages.Exchanges.DeleteBindingsResponse ),
        typeof( Messages.Streaming.OpenStreamChannelRequest ),
        typeof( Messages.Streaming.OpenStreamChannelAnswer ),
        typeof( Messages.Streaming.ActivateStreamRequest ),
        typeof( Messages.Streaming.ActivateStreamResponse ),
        typeof( Messages.Tunneling.OpenTunnelAnswer ),
        typeof( Messages.Tunneling.OpenTunnelRequest ),
        typeof( Messages.Tunneling.ActivateTunnelRequest ),
        typeof( Messages.Tunneling.ActivateTunnelResponse ),
        typeof( Messages.GetClients.Request ),
        typeof( Messages.GetClients.Response ),
        typeof( Messages.GetClientP2PInfo.Request ),
        typeof( Messages.GetClientP2PInfo.Response ),
        typeof( Messages.SignP2PConnectionRequest.Request ),
        typeof( Messages.SignP2PConnectionRequest.Response ),
        typeof( Messages.GetRoutingTargets.Request ),
        typeof( Messages.GetRoutingTargets.Response ),
    };
}
