/*
 * Sends a batch of distributed mutex refresh entries in one message, and each entry names a mutex
 * by name, scope and owner code. The integer keys make MessagePack write each object as an array,
 * so the key numbers fix each field's position on the wire.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedMutex.Refresh;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class RefreshRequest
    {
        [Key(0)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Name { get; set; }

        [Key(1)]
        public GlowAppScope Scope { get; set; }

        [Key(2)]
        public int OwnerCode { get; set; }
    }

    [Key(0)]
    public List<RefreshRequest> RefreshRequests { get; set; }
}
