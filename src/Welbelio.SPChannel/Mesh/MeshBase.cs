using System.ComponentModel;

namespace Welbelio.SPChannel.Mesh;

/// <summary>
/// What every mesh has regardless of its node and channel types: its name, this node's id and
/// the default request timeout.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class Mesh(string MeshName, uint NodeId)
{
    /// <summary>Raised by a node discoverer for each peer it finds.</summary>
    public delegate void OnNodeDiscoveredDelegate(string Host, int Port);

    public string MeshName { get; } = MeshName;
    public uint MyNodeId { get; } = NodeId;
    public TimespanEx DefaultRequestTimeout { get; set; } = TimespanEx.FromSeconds(20);
    public bool IsDisposed { get; protected set; }
}
