/*
 * MessagePack reply giving a success flag and an entity id; the id sits at key 3, leaving keys 1
 * and 2 unassigned.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.EnterMesh
{
    [MessagePackObject]
    public sealed partial class Response : SafeType
    {
        [Key(0)]
        public bool IsSuccess { get; set; }

        [Key(3)]
        public string EntityId { get; set; }
    }
}
