/*
 * Answer is typed as object, so MessagePack's standard resolver decodes it into primitives, arrays
 * or dictionaries rather than a specific class.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.OpenBlazeTunnel;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
{
    [Key("Answer")]
    public object Answer { get; set; }
}
