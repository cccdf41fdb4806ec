using MessagePack;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.BrokerQueue;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.EnterMesh;
using Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;
/// <summary>
/// Three lists in fixed order (exchanges, clients, queues); a null list travels as nil.
/// </summary>
[MessagePackObject(false)]
public class NodeSync
{
    [Key(0)] public List<ExhangeInfo> Exchanges { get; set; }
    [Key(1)] public List<ClientConnected> Clients { get; set; }
    [Key(2)] public List<DeclareQueue> Queues { get; set; }

    [MessagePackObject(false)]
    public class ExhangeInfo
    {
        [Key(0)] public string ExchangeName { get; set; }
        /// <summary>
        /// Encoded as a MessagePack map from string to a string list.
        /// </summary>
        [Key(1)] public Dictionary<string, List<string>> RoutingKeys { get; set; }
    }
}
