/*
 * Reports the result of a mutex release. Message is nullable and can arrive as nil, so readers
 * must handle it being absent.
 */
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Release;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
{
    [Key(0)]
    public bool IsSuccess { get; set; }

    [Key(1)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? Message { get; set; }
}
