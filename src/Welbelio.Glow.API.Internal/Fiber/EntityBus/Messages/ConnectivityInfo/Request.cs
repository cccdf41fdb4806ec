/*
 * Requests connectivity details. Its one flag uses the string key IgnoreSelfConnections, so
 * MessagePack writes it as a map entry.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
    [Key("IgnoreSelfConnections")]
    public bool IgnoreSelfConnections { get; set; }
}
