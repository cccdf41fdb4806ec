/*
 * Wraps one untyped Answer under the key Answer, matching the shape of OpenStreamAnswer.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.IntrinsicMessages;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class OpenTunnelAnswer : FiberMsg
{
    [Key("Answer")]
    public object Answer { get; set; }
}
