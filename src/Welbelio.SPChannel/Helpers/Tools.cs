/*
 * PackHeader writes the fields of a HeaderInfo into a span one after another, each write moving a
 * shared offset forward. The field order here fixes the byte layout of a packed header.
 */
using System;
using System.ComponentModel;
using System.IO.Pipelines;
using System.Runtime.CompilerServices;
using MessagePack;
using Welbelio.SPChannel.Exceptions;
using Welbelio.SPChannel.Transport;

namespace Welbelio.SPChannel.Helpers;

[EditorBrowsable(EditorBrowsableState.Never)]
internal static class Tools
{

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static int PackHeader(Span<byte> headerMem, in HeaderInfo header)
    {
        // The offset starts at zero, so the value returned at the end is the number of bytes
        // written, which is the packed header's length.
        int offset = 0;
        headerMem.WriteByte(ref offset, header.Flags);
        headerMem.WriteUInt16(ref offset, header.MsgTypeID);
        headerMem.WriteUInt32(ref offset, header.MessageLength);
        headerMem.WriteByte(ref offset, header.SerializerID);
        headerMem.WriteUInt32(ref offset, header.ChannelID);
        headerMem.WriteUInt32(ref offset, header.MessageID);
        headerMem.WriteUInt32(ref offset, header.CorrelationID);
        headerMem.WriteUInt16(ref offset, header.FragmentID);
        return offset;
    }
}
