using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

/// <summary>
/// Three-slot array; a null BindRoutingKeys array travels as nil.
/// </summary>
public partial class DeclareExchange
{
}
