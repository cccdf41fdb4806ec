/*
 * Sends a list of LogMsg entries in one message, tagged with an optional quantum space id and
 * service name; both are nullable and travel as nil when unset. The keys are the property names.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.LoggingBus.Messages.LogMsgBatch;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : FiberMsg
{
    [Key(nameof(qSpace))] public long? qSpace { get; set; }

    [Key(nameof(ServiceName))]
    [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
    public string? ServiceName { get; set; }

    [Key(nameof(Batch))] public List<LogMsg> Batch { get; set; }
}
