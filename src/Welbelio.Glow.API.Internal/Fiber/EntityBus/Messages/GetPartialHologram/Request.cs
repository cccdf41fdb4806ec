/*
 * Asks for a hologram limited to one service, named by ServiceName under a string key equal to the
 * property name.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.GetPartialHologram;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
    [Key(nameof(ServiceName))]
    public string ServiceName { get; set; }
}
