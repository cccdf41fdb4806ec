/*
 * A PushBus request naming a service, a client and a reason, sent as a MessagePack map keyed by
 * name. Its strings pass through StringInterningFormatter, which interns them on read so repeated
 * values share one instance.
 */
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.DisconnectClient;

[MessagePackObject(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
  [Key("ServiceName")]
  [MessagePackFormatter(typeof(StringInterningFormatter))]
  public string ServiceName { get; set; }

  [Key("ClientId")]
  [MessagePackFormatter(typeof(StringInterningFormatter))]
  public string ClientId { get; set; }

  /// <summary>
  /// A raw byte from 0 to 255 with no values defined in this type. It is carried separately from
  /// the free-text Reason.
  /// </summary>
  [Key("ReasonCode")]
  public byte ReasonCode { get; set; }

  [Key("Reason")]
  [MessagePackFormatter(typeof(StringInterningFormatter))]
  public string Reason { get; set; }
}
