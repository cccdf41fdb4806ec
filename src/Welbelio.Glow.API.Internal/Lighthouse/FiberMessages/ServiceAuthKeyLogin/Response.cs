/*
 * Reports the outcome of a service auth key login: a success flag, a message and a key validity
 * flag.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.SPChannel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.ServiceAuthKeyLogin;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : Welbelio.Glow.SDK.Fiber.FiberMsg
{
    [Key("IsSuccess")]
    public bool IsSuccess { get; set; }

    [Key("Message")]
    public string Message { get; set; }

    /// <summary>
    /// Independent of IsSuccess, so the two flags can differ in one reply.
    /// </summary>
    [Key("IsKeyValid")]
    public bool IsKeyValid { get; set; }
}
