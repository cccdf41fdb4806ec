namespace Welbelio.Glow.Kaleidoscope.Messages.GetRoutingTargets;

using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;

/// <summary>
/// API - GetRoutingTargets Request
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : ApiMessage
{
  /// <summary>
  /// Gets or sets the exchange name.
  /// </summary>
  [Key(0)]
  [MessagePackFormatter(typeof(StringInterningFormatter))]
  public string ExchangeName { get; set; }

  /// <summary>
  /// Gets or sets the routing keys hash codes.
  /// </summary>
  [Key(1)]
  public Dictionary<string, uint> RoutingKeys { get; set; }
}
