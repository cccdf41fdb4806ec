using MessagePack;
using System.Collections.Generic;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.QuantumSpace;

/// <summary>
/// Full-state snapshot sent to a peer; any list may be null and is then skipped.
/// </summary>
[MessagePackObject]
public sealed partial class NodeSync
{
    [Key(0)]
    public List<ExhangeInfo>? Exchanges { get; set; }

    [Key(1)]
    public List<ClientConnected>? Clients { get; set; }

    [Key(2)]
    public List<DeclareQueue>? Queues { get; set; }

    [MessagePackObject]
    public sealed partial class ExhangeInfo
    {
        [Key(0)]
        public string ExchangeName { get; set; }
        /// <summary>
        /// Maps each routing key to the names of the queues bound under it. Encoded as a
        /// MessagePack map from string to a string list.
        /// </summary>
        [Key(1)]
        public Dictionary<string, List<string>>? RoutingKeys { get; set; }
    }


}
