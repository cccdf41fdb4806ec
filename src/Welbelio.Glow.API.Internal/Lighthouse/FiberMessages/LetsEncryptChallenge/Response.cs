/*
 * Replies to a LetsEncryptChallenge request with a single success flag under the key IsSuccess.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.SPChannel;

namespace Welbelio.Glow.API.Internal.Lighthouse.FiberMessages.LetsEncryptChallenge;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : Welbelio.Glow.SDK.Fiber.FiberMsg
{
    [Key("IsSuccess")]
    public bool IsSuccess { get; set; }
}
