/*
 * MessagePack request to declare an exchange by name, optionally binding one queue under the
 * listed routing keys.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;


[MessagePackObject]
public sealed partial class DeclareExchange : SafeType
{
    [Key(0)]
    public string ExchangeName { get; set; }
    [Key(1)]
    public string[] BindRoutingKeys { get; set; }

    [Key(2)]
    public string? BindQueueName { get; set; }

}
