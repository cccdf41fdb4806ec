/*
 * Counterpart of IPackable: an object reads its content back from a MemoryStream.
 */
using System.ComponentModel;
using System.IO;

namespace Welbelio.SPChannel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IUnPackable
    {
        public void UnPack(MemoryStream stream);
    }
}
