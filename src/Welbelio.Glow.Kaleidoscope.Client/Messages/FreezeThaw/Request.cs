namespace Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw;

using System.ComponentModel;
using MessagePack;

/// <summary>
/// API - FreezeThaw Request
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : ApiMessage
{
  /// <summary>
  /// Gets a value indicating whether this message wants to freeze or thaw.
  /// </summary>
  [Key(0)]
  public bool Freeze { get; set; }
}
