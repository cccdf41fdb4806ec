/*
 * Carries a list of delivery ids. Its fast encoding is a 32-bit count followed by each id as a
 * 32-bit value, so Length is 4 + 4 × count; for example, 3 ids take 16 bytes.
 */
using System.Collections.Generic;
using System.ComponentModel;

using MessagePack;

using Welbelio.SPChannel;

namespace Welbelio.Glow.Kaleidoscope.Messages;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class QueueMsgAckBatch : ApiMessage, IFastMessage
{
  #region PROPERTIES

  [Key( 0 )]
  public List<uint> DeliveryIds { get; set; }

  #endregion PROPERTIES
  #region IFastMessage Members
  
  [IgnoreMember]
  int IFastMessage.Length
  {
    get
    {
      return 4 + // number of elements
        ( DeliveryIds?.Count ?? 0 ) * 4; // each uint is 4 bytes
    }
  }
  
  public void Pack( ref int offset, Span<byte> buffer )
  {
    // A null list is written as a count of zero, the same as an empty list.
    int count = DeliveryIds?.Count ?? 0;
    buffer.WriteInt32( ref offset, count ); /* Key = 0 */
    if( count > 0 )
    {
      foreach( uint id in DeliveryIds )
        buffer.WriteUInt32( ref offset, id ); /* Key = 0 */
    }
  }
  public void UnPack( ref int offset, ReadOnlySpan<byte> buffer )
  {
    int count = buffer.ReadInt32( ref offset ); /* Key = 0 */
    
    // On a zero count DeliveryIds is not assigned, so a fresh instance keeps it null.
    if( count > 0 )
    {
      // The initial capacity is capped at the bytes left divided by four, so a large count in the
      // header reserves no more than the remaining buffer could hold. The loop still reads count
      // values.
      DeliveryIds = new ( Math.Min( count, ( buffer.Length - offset ) / 4 ) );
      for( int i = 0; i < count; i++ )
        DeliveryIds.Add( buffer.ReadUInt32( ref offset ) ); /* Key = 0 */
    }
  }
  #endregion IFastMessage Members
}
