/*
 * Asks about one client of one service, identified by two interned strings stored under the map
 * keys ServiceName and ClientId.
 */
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Fiber;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.ProbeClient;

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

}
