/*
 * Fixes the identity of the peer-to-peer protocol: its name, version 0 and the message types it
 * carries. P2PPeer.Connect passes all three to the SPChannel Protocol for each outgoing peer
 * client.
 */
using System.ComponentModel;
using Welbelio.Glow.Kaleidoscope.Client.P2P.Messages;
using Welbelio.Glow.Kaleidoscope.Client.P2P.Messages.Hello;
using Welbelio.Glow.Kaleidoscope.Messages;
using Welbelio.Glow.Kaleidoscope.Messages.Streaming;
using Welbelio.Glow.Kaleidoscope.Messages.Tunneling;

namespace Welbelio.Glow.Kaleidoscope.Client.P2P;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class P2PProtocol
{
    /// <summary>
    /// These bounds cover 1000 port numbers, 14000 through 14999.
    /// </summary>
    public const int FromPort = 14000;
    public const int ToPort = 14999;

    public static readonly string Name = "Kaleidoscope P2P";
    public static readonly int Version = 0;

    /// <summary>
    /// This list includes every type P2PPeer handles in OnMessageReceived and OnRequestReceived,
    /// plus their answers and the Hello request/response pair.
    /// </summary>
    public static readonly Type[] Types =
    [
        /**/  typeof(Messages.GenericResponse),
        /**/  typeof(Messages.Hello.Request),
        /**/  typeof(Messages.Hello.Response),
        /**/  typeof(Messages.QueueMsg),
        /**/  typeof(Messages.QueueMsgResult),
        /**/  typeof(QueueMsgAckBatch),
        /**/  typeof(OpenTunnelRequest),
        /**/  typeof(OpenTunnelAnswer),
        /**/  typeof(ActivateTunnelRequest),
        /**/  typeof(ActivateTunnelResponse),
        /**/  typeof(OpenStreamChannelRequest),
        /**/  typeof(OpenStreamChannelAnswer),
        /**/  typeof(ActivateStreamRequest),
        /**/  typeof(ActivateStreamResponse),
        /**/  typeof(RequestStatusUpdateMsg),
        /**/  typeof(RequestCancelationMsg),
    ];
}
