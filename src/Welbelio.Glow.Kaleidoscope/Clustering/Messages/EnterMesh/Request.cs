/*
 * MessagePack request deriving from SafeType, carrying a node id and an entity id for entering the
 * mesh.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.EnterMesh
{
    [MessagePackObject]
    public sealed partial class Request : SafeType
    {
        [Key(0)]
        public KaleidoscopeUID NodeId { get; set; }

        [Key(1)]
        public string EntityId { get; set; }
    }
}
