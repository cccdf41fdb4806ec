namespace Welbelio.Glow.Kaleidoscope.Messages.Exchanges;

using System.ComponentModel;
using MessagePack;

/// <summary>
/// API - DeclareExchange Response
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class DeclareExchangeResponse : ApiMessage
{
  /// <summary>
  /// Gets or sets a value indicating whether this instance is success.
  /// </summary>
  [Key(0)]
  public bool IsSuccess { get; set; }
}
