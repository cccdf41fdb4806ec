/*
 * Contract for packing messages into and unpacking them from byte spans; the offset is passed by
 * reference so implementations can move it forward.
 */
using System;

namespace Welbelio.SPChannel
{
    public interface IFastMessage
    {
        int Length { get; }

        void Pack(ref int offset, Span<byte> buffer);
        void UnPack(ref int offset, ReadOnlySpan<byte> buffer);
    }
}
