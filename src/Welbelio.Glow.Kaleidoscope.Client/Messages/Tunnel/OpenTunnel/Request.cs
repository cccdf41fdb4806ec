/*
 * Request message carrying one string, serialized by MessagePack as element 0 of an array.
 */
using System.ComponentModel;

using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Messages.Tunnel.OpenTunnel;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class Request : ApiMessage
{
  [Key( 0 )]
  public string UserData { get; set; }
}
