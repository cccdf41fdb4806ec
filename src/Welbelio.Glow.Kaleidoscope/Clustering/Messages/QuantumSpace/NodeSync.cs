using MessagePack;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.EnterMesh;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;
/// <summary>
/// Three lists in fixed order (exchanges, clients, queues); a null list travels as nil.
/// </summary>
public partial class NodeSync
{
    public partial class ExhangeInfo
    {
    }
}
