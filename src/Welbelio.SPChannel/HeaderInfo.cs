/*
 * Mutable value type holding one message header: flags, type, length, serializer, and channel,
 * message, correlation and fragment IDs.
 */
using System;
using System.ComponentModel;

namespace Welbelio.SPChannel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct HeaderInfo
    {
        public byte Flags;
        public ushort MsgTypeID;
        public uint MessageLength;
        public byte SerializerID;
        public uint ChannelID;
        public uint MessageID;
        public uint CorrelationID;
        public ushort FragmentID;
    }
}
