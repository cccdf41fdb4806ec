/*
 * Carries a 64-bit hash of state in a MessagePack message.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages;

public partial class ClusterStateSnapshot
{
    /// <summary>
    /// Key 1 fixes this value's slot when the message is serialized.
    /// </summary>
    [Key(1)] public ulong StateHashCode { get; set; }
}
