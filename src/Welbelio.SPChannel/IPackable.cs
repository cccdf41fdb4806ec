/*
 * Lets an object write its own content into a ChunkStream.
 */
using System.ComponentModel;

namespace Welbelio.SPChannel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IPackable
    {
        public void Pack(ChunkStream stream);
    }
}
