/*
 * Asks for a tunnel to one quantum space, given by its numeric id under the string key
 * QuantumSpaceId.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.OpenBlazeTunnel;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
    [Key("QuantumSpaceId")]
    public long QuantumSpaceId { get; set; }
}
