/*
 * MessagePack notices exchanged between nodes when a client attaches or detaches. ClientConnected
 * carries what a node needs to register the client as remote; ClientDisconnected names the owning
 * node and the client. Key numbers fix each field's wire position.
 */
using MessagePack;
using MessagePack.Resolvers;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;


[MessagePackObject]
public sealed partial class ClientConnected
{
    [Key(0)]
    public ClientUID ClientId { get; set; }
    [Key(1)]
    public string EntityId { get; set; }
    [Key(2)]
    public string EntityType { get; set; }
    [Key(3)]
    public long QuantumSpaceFence { get; set; }
    [Key(4)]
    public string? ServiceName { get; set; }
    [Key(5)]
    public bool IsDebugger { get; set; }
    [Key(6)]
    public KaleidoscopeUID KaleidoscopeId { get; set; }
}

[MessagePackObject]
public sealed partial class ClientDisconnected
{
    [Key(0)]
    public KaleidoscopeUID KaleidoscopeId { get; set; }
    [Key(1)]
    public ClientUID ClientId { get; set; }
}
