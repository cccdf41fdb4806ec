using System.ComponentModel;

namespace Welbelio.SPChannel
{
    /// <summary>
    /// A message that writes and reads its own binary form (intrinsic serializer id 5).
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface IMessage : IPackable, IUnPackable
    {
    }
}
