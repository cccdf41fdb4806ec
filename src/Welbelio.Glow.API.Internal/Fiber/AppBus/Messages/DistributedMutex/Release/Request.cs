/*
 * Asks to release one distributed mutex, naming it with the same name, scope and owner code
 * fields, at the same integer keys, as an entry in the refresh batch.
 */
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Release;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
    [Key(0)]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string Name { get; set; }

    [Key(1)]
    public GlowAppScope Scope { get; set; }

    [Key(2)]
    public int OwnerCode { get; set; }
}
