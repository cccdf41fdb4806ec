/*
 * A restart request with no fields of its own, so its type alone carries the message.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.EntityRestart;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
}
