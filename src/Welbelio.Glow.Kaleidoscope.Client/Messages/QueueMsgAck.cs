/*
 * Carries a single success flag that can be encoded either through MessagePack or through the
 * hand-written IFastMessage path, which packs it as one byte.
 */
using System.ComponentModel;

using MessagePack;

using Welbelio.SPChannel;

namespace Welbelio.Glow.Kaleidoscope.Messages;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class QueueMsgAck : ApiMessage, IFastMessage
{
  #region PROPERTIES

  [Key( 0 )]
  public bool IsSuccess { get; set; }

  #endregion PROPERTIES

  #region IFastMessage Members
  
  [IgnoreMember]
  int IFastMessage.Length
  {
    get
    {
      return 1; // IsSuccess is stored in one byte
    }
  }
  
  /// <summary>
  /// Pack and UnPack must stay symmetric: both move offset by exactly the one byte that Length
  /// reports.
  /// </summary>
  public void Pack( ref int offset, Span<byte> buffer )
  {
    buffer.WriteBoolean( ref offset, IsSuccess );
  }
  public void UnPack( ref int offset, ReadOnlySpan<byte> buffer )
  {
    IsSuccess = buffer.ReadBoolean( ref offset );
  }
  #endregion IFastMessage Members
}
