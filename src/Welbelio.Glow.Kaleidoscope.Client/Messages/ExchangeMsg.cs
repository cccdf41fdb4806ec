/*
 * Carries one message sent to a named exchange under a routing key, in two wire forms: MessagePack
 * through the keyed properties, and a hand-written binary layout through Pack and UnPack.
 * IFastMessage.Length sizes the buffer that Pack then fills field by field in a fixed order, and
 * UnPack must read the fields back in that same order. ArrivalTimestamp stays local, excluded from
 * every serializer. Reset clears every field, including that timestamp, so an instance can be
 * reused.
 */
using MessagePack;
using MessagePack.Formatters;
using Welbelio.SPChannel;
using System;
using System.ComponentModel;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Kaleidoscope.Messages;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class ExchangeMsg : ApiMessage, IFastMessage, IResetableMessage
{
    // information when the message reached Kaleidoscope
    [NonSerialized]
    [IgnoreMember]
    [JsonIgnore]
    public TimespanEx ArrivalTimestamp;

    #region Flags

    /// <summary>
    /// Bit flags stored in one byte that can be combined; for example, IsRequest with
    /// NeedDeliveryInformation is 0x01 | 0x04 = 0x05.
    /// </summary>
    [Flags]
    [EditorBrowsable( EditorBrowsableState.Never )]
    public enum ExchangeMsgFlags : byte
    {
        None = 0x00,
        IsRequest = 0x01,
        IsResponse = 0x02,
        NeedDeliveryInformation = 0x04,
        EarlyExit = 0x08,
        IsCancellable = 0x10,
    }

    #endregion Flags

    #region Properties

    [Key( 0 )]
    [MessagePackFormatter( typeof( StringInterningFormatter ) )]
    public string ExchangeName { get; set; }

    [Key( 1 )]
    [MessagePackFormatter( typeof( StringInterningFormatter ) )]
    public string RoutingKey { get; set; }

    [Key( 2 )]
    public ExchangeMsgFlags Flags { get; set; }

    /// <summary>
    /// In milliseconds
    /// </summary>
    [Key( 3 )]
    public int Timeout { get; set; }

    [Key( 4 )]
    public uint ToF { get; set; }

    [Key( 5 )]
    public uint PreferredConsumer { get; set; }

    [Key( 6 )]
    public ReplyInfo ReplyTo { get; set; }

    [Key( 7 )]
    public uint MsgType { get; set; }

    [Key( 8 )]
    public byte Serializer { get; set; }

    [Key( 9 )]
    public Byte[] Payload { get; set; }

    #endregion Properties

    [IgnoreMember]
    int IFastMessage.Length
    {
        get
        {
            // Must match what Pack writes byte for byte: both strings through the UTF-8 counting
            // helper, 1 for Flags, 4 each for Timeout, ToF and PreferredConsumer,
            // ReplyInfo.PackSize (16), 4 for MsgType, 1 for Serializer, then 4 plus the payload
            // length, with a null Payload counting 0. With 100 payload bytes and empty strings,
            // the fixed part is 38 and the total is 138 plus the string sizes.
            return Extensions.CountStringWritingUTF8Bytes( ExchangeName ) +
                   Extensions.CountStringWritingUTF8Bytes( RoutingKey ) +
                   1 +
                   4 +
                   4 +
                   4 +
                   ReplyInfo.PackSize +
                   4 +
                   1 +
                   4 + ( Payload?.Length ?? 0 );
        }
    }

    /// <summary>
    /// The order of these writes is the wire layout, and offset moves past each field. Reordering a
    /// line here without the same change in UnPack makes the receiver misread every later field.
    /// </summary>
    public void Pack( ref int offset, Span<byte> stream )
    {
        stream.WriteStringUTF8( ref offset, ExchangeName );
        stream.WriteStringUTF8( ref offset, RoutingKey );
        stream.WriteByte( ref offset, ((byte)Flags) );
        stream.WriteInt32( ref offset, Timeout );
        stream.WriteUInt32( ref offset, ToF );
        stream.WriteUInt32( ref offset, PreferredConsumer );
        ReplyTo.Pack( stream, ref offset );
        stream.WriteUInt32( ref offset, MsgType );
        stream.WriteByte( ref offset, Serializer );
        stream.WriteBuffer( ref offset, Payload );
    }

    public void UnPack( ref int offset, ReadOnlySpan<byte> stream )
    {
        // The two strings are read with different length caps, 10 KiB for ExchangeName and 64 KiB
        // for RoutingKey.
        ExchangeName = stream.ReadStringUTF8( ref offset, maxStringLength: 10 * 1024 );
        RoutingKey = stream.ReadStringUTF8( ref offset, 64 * 1024 );
        Flags = ((ExchangeMsgFlags)stream.ReadByte( ref offset ));
        Timeout = stream.ReadInt32( ref offset );
        ToF = stream.ReadUInt32( ref offset );
        PreferredConsumer = stream.ReadUInt32( ref offset );
        ReplyTo = ReplyInfo.UnPack( stream, ref offset );
        MsgType = stream.ReadUInt32( ref offset );
        Serializer = stream.ReadByte( ref offset );
        Payload = stream.ReadBuffer( ref offset );
    }

    /// <summary>
    /// Drops the string and payload references and zeroes the rest, so a pooled instance carries
    /// nothing over from its last use.
    /// </summary>
    public void Reset()
    {
        ExchangeName = null;
        RoutingKey = null;
        Flags = default;
        Timeout = default;
        ToF = default;
        PreferredConsumer = default;
        ReplyTo = default;
        MsgType = default;
        Serializer = default;
        Payload = null;
        ArrivalTimestamp = default;
    }
}
