/*
 * Reports the outcome of one exchange message: whether it succeeded, the delivery counts, the
 * names of the queues reached and an error code. Like ExchangeMsg, it has MessagePack keys plus a
 * manual binary form, where Length must equal what Pack writes and UnPack reads the same sequence
 * back. Reset restores the defaults for reuse.
 */
using MessagePack;
using Welbelio.SPChannel;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.Kaleidoscope.Messages;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class ExchangeMsgAck : ApiMessage, IFastMessage, IResetableMessage
{
    #region ErrorCodes

    /// <summary>
    /// Travels as one byte. None is 0 and the rest count up by one in declaration order, so
    /// inserting a member in the middle shifts the code of every later member.
    /// </summary>
    [EditorBrowsable( EditorBrowsableState.Never )]
    public enum ErrorCodes : byte
    {
        None = 0,
        InternalError,
        CouldNotSendMessage,
        InvalidRoutingKey,
        InvalidParameters,
        Forbidden,
        ExchangeNotFound,
        ExchangeDeliveryFailed,
        BindingNotFound,
        QueueNotFound,
        QueueMessageInvalid,
        QueueDeliveryFailed,
        ClientNotFound,
        ClientDeliveryFailed,
    }

    #endregion ErrorCodes

    #region Properties

    /// <summary>
    /// True if the server consumed the message
    /// </summary>
    [Key( 0 )]
    public bool IsSuccess { get; set; }

    [Key( 1 )]
    public int DeliveredToQueuesCount { get; set; }

    [Key( 2 )]
    public int DeliveredToConsumerEstimationCount { get; set; }

    [Key( 3 )]
    public List<string> DeliveredToQueues { get; set; }

    [Key( 4 )]
    public ErrorCodes ErrorCode { get; set; }

    #endregion Properties

    #region Methods

    public void Reset()
    {
        IsSuccess = false;
        DeliveredToQueuesCount = 0;
        DeliveredToConsumerEstimationCount = 0;
        DeliveredToQueues = null;
        ErrorCode = ErrorCodes.None;
    }

    /// <summary>
    /// 1 for IsSuccess, 4 and 4 for the two counts, 2 for the list-count prefix, the UTF-8 sizes of
    /// the names, and 1 for ErrorCode. With no names, that is 12 bytes.
    /// </summary>
    [IgnoreMember]
    int IFastMessage.Length => (
        1 +
        4 +
        4 +
        2 +
        count( DeliveredToQueues ) +
        1 );

    public void Pack( ref int offset, Span<byte> stream )
    {
        stream.WriteBoolean( ref offset, IsSuccess );
        stream.WriteInt32( ref offset, DeliveredToQueuesCount );
        stream.WriteInt32( ref offset, DeliveredToConsumerEstimationCount );
        var count = DeliveredToQueues?.Count ?? 0;
        // A null or empty list writes a 16-bit 0 and no names, which UnPack takes as an empty
        // list.
        stream.WriteUInt16( ref offset, (ushort)count );
        if( count > 0 )
        {
            foreach( var q in DeliveredToQueues )
                stream.WriteStringUTF8( ref offset, q );
        }
        stream.WriteByte( ref offset, ((byte)ErrorCode) );
    }

    public void UnPack( ref int offset, ReadOnlySpan<byte> stream )
    {
        IsSuccess = stream.ReadBoolean( ref offset );
        DeliveredToQueuesCount = stream.ReadInt32( ref offset );
        DeliveredToConsumerEstimationCount = stream.ReadInt32( ref offset );
        // The 16-bit count is limited with ClampCeil(10000) before the list is allocated, and each
        // name is read with a 16384 cap. When the count is 0, DeliveredToQueues is left untouched,
        // which is null after Reset.
        var count = ((int)stream.ReadUInt16( ref offset )).ClampCeil( 10000 );
        if( count > 0 )
        {
            DeliveredToQueues = new List<string>( count );
            for( int i = 0; i < count; i++ )
                DeliveredToQueues.Add( stream.ReadStringUTF8( ref offset, 16384 ) );
        }
        ErrorCode = ((ErrorCodes)stream.ReadByte( ref offset ));
    }

    /// <summary>
    /// Sums the UTF-8 sizes of the names for Length. A null or empty list gives 0, which matches
    /// Pack writing no names in that case.
    /// </summary>
    private static int count( List<string> strings )
    {
        if( strings == null || strings.Count == 0 )
            return 0;
        var len = 0;
        foreach( var s in strings )
            len += s.CountStringWritingUTF8Bytes();
        return len;
    }

    #endregion Methods
}
