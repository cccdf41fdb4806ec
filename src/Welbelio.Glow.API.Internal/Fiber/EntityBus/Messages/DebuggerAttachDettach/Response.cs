/*
 * Reports the result of the attach or detach request. QuantumSpaceId is nullable, so a response
 * can come back without an id.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.DebuggerAttachDettach;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
{
    [Key(nameof(IsSuccess))] public bool IsSuccess { get; set; }
    [Key(nameof(Message))] public string Message { get; set; }
    [Key(nameof(QuantumSpaceId))] public long? QuantumSpaceId { get; set; }
}
