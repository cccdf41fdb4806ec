using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

/// <summary>
/// Array of two with KaleidoscopeId first, the reverse of ClientConnected's order.
/// </summary>
[MessagePackObject(false)]
public class ClientDisconnected
{
    [Key(0)] public KaleidoscopeUID KaleidoscopeId { get; set; }
    [Key(1)] public ClientUID ClientId { get; set; }
}
