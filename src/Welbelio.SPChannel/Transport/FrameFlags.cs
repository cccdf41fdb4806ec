/*
 * Byte-sized bit flags for transport frames. Each named value is a distinct bit, so any mix fits
 * one byte: IsFastMessage | BigFrame = 0x06.
 */
using Welbelio.SPChannel.Transport.NamedPipes;
using Welbelio.SPChannel.Transport.Sockets;
using System;
using System.Buffers;
using System.ComponentModel;

namespace Welbelio.SPChannel.Transport
{
    [Flags]
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal enum FrameFlags : byte
    {
        NONE = 0,
        SecondaryKeySet = 0x01,
        IsFastMessage = 0x02,
        BigFrame = 0x04
    }
}
