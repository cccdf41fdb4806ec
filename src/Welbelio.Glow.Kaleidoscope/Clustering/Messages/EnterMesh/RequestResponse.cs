/*
 * Defines MessagePack request and response types, and the response carries a node id.
 */
using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Clustering.Messages.EnterMesh;

public partial class Request
{
}

public partial class Response
{
    /// <summary>
    /// Serialized under key 2.
    /// </summary>
    [Key(2)] public KaleidoscopeUID NodeId { get; set; }
}
