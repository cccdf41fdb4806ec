/*
 * Reports through IsSuccess whether the restart succeeded, with Message as text. The keys are the
 * property names, taken via nameof.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.EntityRestart;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
{
    [Key(nameof(IsSuccess))] public bool IsSuccess { get; set; }
    [Key(nameof(Message))] public string Message { get; set; }
}
