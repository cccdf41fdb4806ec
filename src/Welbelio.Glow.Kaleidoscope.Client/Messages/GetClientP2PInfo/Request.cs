namespace Welbelio.Glow.Kaleidoscope.Messages.GetClientP2PInfo;

using System.ComponentModel;
using MessagePack;

/// <summary>
/// API Request message for GetClientP2PInfo.
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : ApiMessage
{
  /// <summary>
  /// Gets or sets target client's UID
  /// </summary>
  [Key(0)]
  public ClientUID ClientId { get; set; }
}
