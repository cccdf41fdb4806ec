using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

/// <summary>
/// Array of two with KaleidoscopeId first, the reverse of ClientConnected's order.
/// </summary>
public partial class ClientDisconnected
{
}
