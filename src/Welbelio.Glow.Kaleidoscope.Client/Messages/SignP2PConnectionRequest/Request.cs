/*
 * Names the target client of a connection-signing request in a single MessagePack field.
 */
using System.ComponentModel;

using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Messages.SignP2PConnectionRequest;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Request : ApiMessage
{
  [Key( 0 )]
  public ClientUID ToClientId { get; set; }
}
