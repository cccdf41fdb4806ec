namespace Welbelio.Glow.Kaleidoscope.Messages.FreezeThaw;

using System.ComponentModel;
using MessagePack;

/// <summary>
/// API - FreezeThaw Response
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : ApiMessage
{
  /// <summary>
  /// Gets or sets a value indicating whether this response is success.
  /// </summary>
  [Key(0)]
  public bool IsSuccess { get; set; }
}
