/*
 * Lets a mesh component register a callback for discovered nodes; registration returns a bool.
 */
using System.ComponentModel;

namespace Welbelio.SPChannel.Mesh
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IMeshNodeDiscoverer
    {
        public bool RegisterEventCallback_OnNodeDiscovered(Mesh.OnNodeDiscoveredDelegate OnNodeDiscovered);
    }
}
