/*
 * Identifies a consumer by client id and component id, together with a reply target, in a
 * MessagePack object with integer keys 0 to 2.
 */
using System.ComponentModel;

using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Messages;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class RequestCancelationMsg : ApiMessage
{
  #region PROPERTIES

  [Key( 0 )]
  public ClientUID ConsumerClientId { get; set; }

  [Key( 1 )]
  public uint ConsumerComponentId { get; set; }

  [Key( 2 )]
  public ReplyInfo ReplyTo { get; set; }
  #endregion PROPERTIES
}
