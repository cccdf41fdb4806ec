using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

/// <summary>
/// Same three-slot layout as DeclareExchange: exchange, keys, queue.
/// </summary>
[MessagePackObject(false)]
public class UnBindQueue
{
	[Key(0)] public string ExchangeName { get; set; }
	[Key(1)] public string[] RoutingKeys { get; set; }
	[Key(2)] public string QueueName { get; set; }
}
