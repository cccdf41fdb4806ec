/*
 * Adds a peer-to-peer routing code to a MessagePack message.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;

public partial class ConsumerAdd
{
    /// <summary>
    /// Key 3 fixes this value's slot when the message is serialized.
    /// </summary>
    [Key(3)] public uint P2PRoutingKeyCode { get; set; }
}
