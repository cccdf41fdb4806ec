/*
 * Reports the outcome of one delivery: its id, a status byte and an optional ExchangeMsg response.
 * The fast path writes a 4-byte DeliveryId, a 1-byte StatusCode and a presence flag, then the
 * response only when it is set, so Length is 6 plus the response length. Reset zeroes the fields
 * for reuse.
 */
using System.ComponentModel;

using MessagePack;

using Welbelio.SPChannel;

namespace Welbelio.Glow.Kaleidoscope.Messages;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class QueueMsgResult : ApiMessage, IFastMessage, IResetableMessage
{
  #region PROPERTIES

  [Key( 0 )]
  public uint DeliveryId { get; set; }

  [Key( 1 )]
  public byte StatusCode { get; set; }

  [Key( 2 )]
  public ExchangeMsg Response { get; set; }

  #endregion PROPERTIES

  #region ENUMS
  [EditorBrowsable( EditorBrowsableState.Never )]
  public enum StatusCodes : byte
  {
    Consumed = 0,
    Rejected = 1,
    Canceled = 2,
  }
  #endregion ENUMS

  #region IResetableMessage Members
  
  public void Reset()
  {
    DeliveryId = 0;
    StatusCode = 0;
    Response = null;
  }
  #endregion IResetableMessage Members

  #region IFastMessage Members
  
  [IgnoreMember]
  int IFastMessage.Length
  {
    get
    {
      return 
        6 + // 4 (DeliveryId) + 1 (StatusCode) + 1 (Response is set?)
        ( Response == null ? 0 : ( (IFastMessage)Response ).Length );
    }
  }
  
  public void Pack( ref int offset, Span<byte> stream )
  {
    stream.WriteUInt32( ref offset, DeliveryId ); /* Key = 0 */
    stream.WriteByte( ref offset, StatusCode ); /* Key = 1 */
    stream.WriteBoolean( ref offset, Response != null ); /* Key = 2 */

    if( Response != null )
      Response.Pack( ref offset, stream ); /* Key = 2 */
  }
  public void UnPack( ref int offset, ReadOnlySpan<byte> stream )
  {
    DeliveryId = stream.ReadUInt32( ref offset ); /* Key = 0 */

    StatusCode = stream.ReadByte( ref offset ); /* Key = 1 */

    // When the flag is false, Response is not assigned and keeps any earlier value unless Reset
    // ran first.
    if( stream.ReadBoolean( ref offset ) /* Key = 2 */ )
    {
      Response = new ExchangeMsg();
      Response.UnPack( ref offset, stream ); /* Key = 2 */
    }
  }
  #endregion IFastMessage Members
}
