namespace Welbelio.Glow.Kaleidoscope.Messages.Hello;

using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;

/// <summary>
/// API - Authentication Response
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : ApiMessage
{
  /// <summary>
  /// Gets or sets the Kaleidoscope version info.
  /// </summary>
  [Key(nameof(Version))]
  public string Version { get; set; }

  /// <summary>
  /// Gets or sets a value indicating whether the authentication succeeded.
  /// </summary>
  [Key(nameof(IsSuccess))]
  public bool IsSuccess { get; set; }

  /// <summary>
  /// Response message
  /// </summary>
  [Key(nameof(Message))]
  public string Message { get; set; }

  /// <summary>
  /// Kaleidoscope Entity ID
  /// </summary>
  [Key(nameof(KaleidoscopeEntityId))]
  [MessagePackFormatter(typeof(StringInterningFormatter))]
  public string KaleidoscopeEntityId { get; set; }

  /// <summary>
  /// Kaleidoscope Ephemeral Unique ID
  /// </summary>
  [Key(nameof(KaleidoscopeId))]
  public KaleidoscopeUID KaleidoscopeId { get; set; }
}
