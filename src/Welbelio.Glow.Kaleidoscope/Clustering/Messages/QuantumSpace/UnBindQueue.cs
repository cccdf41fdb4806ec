using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

/// <summary>
/// Same three-slot layout as DeclareExchange: exchange, keys, queue.
/// </summary>
public partial class UnBindQueue
{
}
