/*
 * Answers a service restart with a success flag and a message, both under string keys.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.SPChannel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceRestart;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : Welbelio.Glow.SDK.Fiber.FiberMsg
{
    [Key("IsSuccess")]
    public bool IsSuccess { get; set; }

    [Key("Message")]
    public string Message { get; set; }
}
