using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

/// <summary>
/// Three-slot array; a null BindRoutingKeys array travels as nil.
/// </summary>
[MessagePackObject(false)]
public class DeclareExchange
{
    [Key(0)] public string ExchangeName {get; set;}
    [Key(1)] public string[] BindRoutingKeys {get; set;}
    [Key(2)] public string BindQueueName {get; set;}
}
