/*
 * Acknowledges a log batch with IsSuccess and a DropLog flag, each keyed by its property name.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
{
    [Key(nameof(IsSuccess))] public bool IsSuccess { get; set; }

    [Key(nameof(DropLog))] public bool DropLog { get; set; }
}
