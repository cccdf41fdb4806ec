/*
 * Groups up to four QueueMsgResult entries in slots M0 to M3, using MessagePack keys 0 to 3 or a
 * fast encoding of one presence byte per slot followed by the packed result when present. Items
 * stops at the first null slot after M0, Reset clears every slot, and UnPack assigns only the
 * slots whose flag is set.
 */
using System.Collections.Generic;
using System.ComponentModel;

using MessagePack;

using Welbelio.SPChannel;

namespace Welbelio.Glow.Kaleidoscope.Messages;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class QueueMsgResultBatch : ApiMessage, IFastMessage, IResetableMessage
{
  #region PROPERTIES

  [Key( 0 )]
  public QueueMsgResult M0 { get; set; }

  [Key( 1 )]
  public QueueMsgResult M1 { get; set; }

  [Key( 2 )]
  public QueueMsgResult M2 { get; set; }

  [Key( 3 )]
  public QueueMsgResult M3 { get; set; }

  #endregion PROPERTIES

  public IEnumerable<QueueMsgResult> Items()
  {
    // M0 is returned unconditionally, so enumerating an empty batch yields a single null.
    yield return M0;
    if( M1 is null )
      yield break;

    yield return M1;
    if( M2 is null )
      yield break;

    yield return M2;
    if( M3 is null )
      yield break;

    yield return M3;
  }

  #region IResetableMessage Members
  
  public void Reset()
  {
    M0 = null;
    M1 = null;
    M2 = null;
    M3 = null;
  }
  #endregion IResetableMessage Members

  #region IFastMessage Members
  
  [IgnoreMember]
  int IFastMessage.Length
  {
    get
    {
      // Each slot costs one flag byte plus its result. With M0 holding no response (6 bytes) and
      // M1 to M3 null, Length is 1 + 6 + 1 + 1 + 1 = 10.
      return
        1 + ( M0 == null ? 0 : ( (IFastMessage)M0 ).Length ) + 
        1 + ( M1 == null ? 0 : ( (IFastMessage)M1 ).Length ) + 
        1 + ( M2 == null ? 0 : ( (IFastMessage)M2 ).Length ) + 
        1 + ( M3 == null ? 0 : ( (IFastMessage)M3 ).Length ); // 1 (for is null indicator of each field)
    }
  }
  
  public void Pack( ref int offset, Span<byte> stream )
  {
    stream.WriteBoolean( ref offset, M0 != null ); /* Key = 0 */

    if( M0 != null )
      M0.Pack( ref offset, stream ); /* Key = 0 */

    stream.WriteBoolean( ref offset, M1 != null );

    if( M1 != null )
      M1.Pack( ref offset, stream ); /* Key = 1 */

    stream.WriteBoolean( ref offset, M2 != null );

    if( M2 != null )
      M2.Pack( ref offset, stream ); /* Key = 2 */

    stream.WriteBoolean( ref offset, M3 != null );

    if( M3 != null )
      M3.Pack( ref offset, stream ); /* Key = 3 */
  }
  /// <summary>
  /// Flags must be read in exactly the order Pack writes them; any mismatch shifts every later
  /// field.
  /// </summary>
  public void UnPack( ref int offset, ReadOnlySpan<byte> stream )
  {
    if( stream.ReadBoolean( ref offset ) )
    {
      M0 = new QueueMsgResult();
      M0.UnPack( ref offset, stream ); /* Key = 0 */
    }

    
    if( stream.ReadBoolean( ref offset ) )
    {
      M1 = new QueueMsgResult();
      M1.UnPack( ref offset, stream ); /* Key = 1 */
    }

    
    if( stream.ReadBoolean( ref offset ) )
    {
      M2 = new QueueMsgResult();
      M2.UnPack( ref offset, stream ); /* Key = 2 */
    }

    
    if( stream.ReadBoolean( ref offset ) )
    {
      M3 = new QueueMsgResult();
      M3.UnPack( ref offset, stream ); /* Key = 3 */
    }
  }
  #endregion IFastMessage Members
}
