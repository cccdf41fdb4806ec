/*
 * Identifies where a reply must go: a client, a component within it, and a correlation number. The
 * struct has MessagePack keys and hand-written packing to a Stream or to a span with a running
 * offset. Equality compares all three parts, and the operators and both Equals overloads go
 * through the ref overload.
 */
using MessagePack;
using Welbelio.SPChannel;
using System;
using System.ComponentModel;
using System.IO;

namespace Welbelio.Glow.Kaleidoscope;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public struct ReplyInfo : IEquatable<ReplyInfo>
{
    #region Constants

    /// <summary>
    /// 4 bytes for ClientId, 4 for ComponentId and 8 for CorrelationId, 16 in total. ExchangeMsg's
    /// Length adds this value, so it must match what Pack writes.
    /// </summary>
    public const int PackSize = 4 + 4 + 8;

    #endregion Constants

    #region Properties

    [Key( 0 )]
    public ClientUID ClientId { get; set; }

    [Key( 1 )]
    public uint ComponentId { get; set; }

    [Key( 2 )]
    public ulong CorrelationId { get; set; }

    #endregion Properties

    /// <summary>
    /// True only when all three parts are set. A default instance, or any instance with ComponentId
    /// 0 or CorrelationId 0, is invalid.
    /// </summary>
    public bool IsValid()
    {
        return ( ClientId.IsValid() &&
                 ComponentId != 0 &&
                 CorrelationId != 0 );
    }

    public override bool Equals( object obj )
    {
        if( obj is ReplyInfo other )
            return Equals( ref other );
        return false;
    }

    public bool Equals( ReplyInfo other ) => Equals( ref other );

    /// <summary>
    /// Takes the struct by ref to avoid copying its 16 bytes. The other Equals overloads and both
    /// operators call this one.
    /// </summary>
    public bool Equals( ref ReplyInfo other )
    {
        return (ClientId.Equals( other.ClientId ) && ComponentId == other.ComponentId && CorrelationId == other.CorrelationId);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine( ClientId, ComponentId, CorrelationId );
    }

    public static bool operator ==( ReplyInfo left, ReplyInfo right )
    {
        return left.Equals( ref right );
    }

    public static bool operator !=( ReplyInfo left, ReplyInfo right )
    {
        return !left.Equals( ref right );
    }

    #region Pack/UnPack

    public void Pack<TStream>( TStream stream ) where TStream : Stream
    {
        ClientId.Pack( stream );
        stream.WriteUInt32( ComponentId );
        stream.WriteUInt64( CorrelationId );
    }

    /// <summary>
    /// Both Pack overloads write ClientId, then ComponentId, then CorrelationId, and both UnPack
    /// overloads read them back in that order.
    /// </summary>
    public void Pack( Span<byte> stream, ref int offset )
    {
        ClientId.Pack( stream, ref offset );
        stream.WriteUInt32( ref offset, ComponentId );
        stream.WriteUInt64( ref offset, CorrelationId );
    }

    public static ReplyInfo UnPack<TStream>( TStream stream ) where TStream : Stream => new()
    {
        ClientId = ClientUID.UnPack( stream ),
        ComponentId = stream.ReadUInt32(),
        CorrelationId = stream.ReadUInt64(),
    };

    public static ReplyInfo UnPack( ReadOnlySpan<byte> stream, ref int offset ) => new()
    {
        ClientId = ClientUID.UnPack( stream, ref offset ),
        ComponentId = stream.ReadUInt32( ref offset ),
        CorrelationId = stream.ReadUInt64( ref offset ),
    };

    #endregion Pack/UnPack
}
