/*
 * Defines the tunnel messages: an open request and its answer, then an activate request and its
 * response. Each is tied to a client id and a tunnel token and uses MessagePack integer keys.
 */
using System.ComponentModel;

using MessagePack;

namespace Welbelio.Glow.Kaleidoscope.Messages.Tunneling;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class OpenTunnelAnswer : ApiMessage
{
  [Key( 0 )]
  public bool IsAccepted { get; set; }

  /// <summary>
  /// Declared as object, so the answer can carry any serializable value the responder chooses.
  /// </summary>
  [Key( 1 )]
  public object UserResponse { get; set; }

  [Key( 2 )]
  public ClientUID ClientId { get; set; }

  [Key( 3 )]
  public string TunnelToken { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class OpenTunnelRequest : ApiMessage
{
  [Key( 0 )]
  public ClientUID ClientId { get; set; }

  [Key( 1 )]
  public string TunnelToken { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class ActivateTunnelRequest : ApiMessage
{
  [Key( 0 )]
  public ClientUID ClientId { get; set; }

  [Key( 1 )]
  public string TunnelToken { get; set; }
}

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class ActivateTunnelResponse : ApiMessage
{
  [Key( 0 )]
  public bool IsAccepted { get; set; }
}
