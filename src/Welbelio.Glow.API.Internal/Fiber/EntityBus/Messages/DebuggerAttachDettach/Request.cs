/*
 * Names a quantum space by id and name plus a service, and carries the Attached and
 * IsReactorDebugger flags along with a Prism schema. The keys come from nameof, so renaming a
 * property also renames its wire key.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.HologramDescriptors.Prism;

namespace Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
    [Key(nameof(QuantumSpaceId))] public long QuantumSpaceId { get; set; }
    [Key(nameof(QuantumSpaceName))] public string QuantumSpaceName { get; set; }
    [Key(nameof(ServiceName))] public string ServiceName { get; set; }
    [Key(nameof(Attached))] public bool Attached { get; set; }
    [Key(nameof(PrismSchema))] public Welbelio.Glow.SDK.HologramDescriptors.Prism.Schema PrismSchema { get; set; }
    [Key(nameof(IsReactorDebugger))] public bool IsReactorDebugger { get; set; }
}
