/*
 * Wraps one untyped Answer value under the string key Answer, the same shape as OpenTunnelAnswer.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.IntrinsicMessages;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class OpenStreamAnswer : FiberMsg
{
    [Key("Answer")]
    public object Answer { get; set; }
}
