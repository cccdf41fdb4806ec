/*
 * MessagePack request removing a queue's bindings from an exchange under the given routing keys.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;


[MessagePackObject]
public sealed partial class UnBindQueue : SafeType
{
    [Key(0)]
    public string ExchangeName { get; set; }
    [Key(1)]
    public string[] RoutingKeys { get; set; }
    [Key(2)]
    public string QueueName { get; set; }
}
