using MessagePack;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

/// <summary>
/// Written as a 7-element array in key order; renumbering keys breaks peers, while extra trailing
/// slots are skipped on read.
/// </summary>
[MessagePackObject(false)]
public class ClientConnected
{
	[Key(0)] public ClientUID ClientId { get; set; }
	[Key(1)] public string EntityId { get; set; }
	[Key(2)] public string EntityType { get; set; }
	[Key(3)] public long QuantumSpaceFence { get; set; }
	[Key(4)] public string ServiceName { get; set; }
	[Key(5)] public bool IsDebugger { get; set; }
	[Key(6)] public KaleidoscopeUID KaleidoscopeId { get; set; }
}
