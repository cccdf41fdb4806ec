/*
 * Groups up to four QueueMsg items in fixed slots M0 to M3. They are serialized either by
 * MessagePack keys 0 to 3 or by the fast path, which writes a presence flag before each slot and
 * packs only the non-null slots. Items stops at the first null slot after M0, so slots are
 * expected to be filled in order. Reset clears all slots so the instance can be reused.
 */
using System.Collections.Generic;
using System.ComponentModel;

using MessagePack;

using Welbelio.SPChannel;

namespace Welbelio.Glow.Kaleidoscope.Messages;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class QueueMsgBatch : ApiMessage, IFastMessage, IResetableMessage
{
  #region PROPERTIES

  [Key( 0 )]
  public QueueMsg M0 { get; set; }

  [Key( 1 )]
  public QueueMsg M1 { get; set; }

  [Key( 2 )]
  public QueueMsg M2 { get; set; }

  [Key( 3 )]
  public QueueMsg M3 { get; set; }



  #endregion PROPERTIES

  /// <summary>
  /// M0 is always yielded, even when null. Enumeration ends at the first null among M1 to M3, so a
  /// gap hides any later items.
  /// </summary>
  public IEnumerable<QueueMsg> Items()
  {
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
      // The leading 4 counts one presence byte per slot; with two non-null messages of 10 bytes
      // each, the total is 4 + 20 = 24.
      return
        4 +    // for storing whether the messages are null or not

        ( M0 != null ? ( (IFastMessage)M0 ).Length : 0 ) + 
        ( M1 != null ? ( (IFastMessage)M1 ).Length : 0 ) +
        ( M2 != null ? ( (IFastMessage)M2 ).Length : 0 ) +
        ( M3 != null ? ( (IFastMessage)M3 ).Length : 0 );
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
  /// Flags are read in the order Pack writes them. A slot whose flag is false is left unchanged, so
  /// call Reset before reusing an instance.
  /// </summary>
  public void UnPack( ref int offset, ReadOnlySpan<byte> stream )
  {
    if( stream.ReadBoolean( ref offset ) )
    {
      M0 = new QueueMsg();
      M0.UnPack( ref offset, stream ); /* Key = 0 */
    }
    
    if( stream.ReadBoolean( ref offset ) )
    {
      M1 = new QueueMsg();
      M1.UnPack( ref offset, stream ); /* Key = 1 */
    }
    
    if( stream.ReadBoolean( ref offset ) )
    {
      M2 = new QueueMsg();
      M2.UnPack( ref offset, stream ); /* Key = 2 */
    }
    
    if( stream.ReadBoolean( ref offset ) )
    {
      M3 = new QueueMsg();
      M3.UnPack( ref offset, stream ); /* Key = 3 */
    }
  }
  #endregion IFastMessage Members
}
