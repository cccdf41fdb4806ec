/*
 * MessagePack message carrying one cluster identifier at key 0.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages;


[MessagePackObject]
public sealed partial class ClusterStateSnapshot : SafeType
{
    [Key(0)]
    public KaleidoscopeUID Id { get; set; }


}
