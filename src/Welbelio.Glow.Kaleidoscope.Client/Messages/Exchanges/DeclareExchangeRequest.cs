namespace Welbelio.Glow.Kaleidoscope.Messages.Exchanges;

using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;

/// <summary>
/// API - DeclareExchange Request
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class DeclareExchangeRequest : ApiMessage
{
  /// <summary>
  /// Gets or sets the name of the exchange.
  /// </summary>
  [Key(0)]
  [MessagePackFormatter(typeof(StringInterningFormatter))]
  public string ExchangeName { get; set; }

  /// <summary>
  /// Gets or sets the bind routing keys. If set, requires <see cref="BindQueueName"/>.
  /// </summary>
  [Key(1)]
  public string[] BindRoutingKeys { get; set; }

  /// <summary>
  /// Gets or sets the name of the binding target queue. If set, requires <see cref="BindRoutingKeys"/>.
  /// </summary>
  [Key(2)]
  [MessagePackFormatter(typeof(StringInterningFormatter))]
  public string BindQueueName { get; set; }
}
