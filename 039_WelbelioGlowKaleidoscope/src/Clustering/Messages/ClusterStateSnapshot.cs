using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages;

[MessagePackObject(false)]
public class ClusterStateSnapshot
{
    [Key(0)] public KaleidoscopeUID Id { get; set; }
    /// <summary>
    /// Written as an unsigned 64-bit integer and read back with ReadUInt64.
    /// </summary>
    [Key(1)] public ulong StateHashCode { get; set; }
}
