using MessagePack;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

/// <summary>
/// Written as a 7-element array in key order; renumbering keys breaks peers, while extra trailing
/// slots are skipped on read.
/// </summary>
public partial class ClientConnected
{
}
