using System;
using System.ComponentModel;
using System.IO;
using System.Threading.Tasks;

namespace Welbelio.SPChannel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public interface ISerializer
    {
        public string Name { get; }

        public byte[] Pack(object obj);
        public ValueTask Pack(object obj, Stream stream);

        public object Unpack(
#if NET6_0_OR_GREATER
			Type objType,
#else
			Type? objType,
#endif
			ReadOnlyMemory<byte> buffer);
    }
}
