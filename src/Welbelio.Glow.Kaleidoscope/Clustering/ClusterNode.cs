/*
 * Mesh node type that adds a string entity identifier.
 */
using Welbelio.SPChannel.Mesh;


namespace Welbelio.Glow.Kaleidoscope.Clustering;

internal sealed class ClusterNode : MeshNodeBase
{
    public string EntityId;
}
