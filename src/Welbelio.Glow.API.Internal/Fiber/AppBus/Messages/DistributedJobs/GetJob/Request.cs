/*
 * Asks for one job by its Guid within a queue and scope, with AssignToMe as an extra switch. The
 * string keys make MessagePack write it as a map.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.GetJob
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SDK.Fiber.FiberMsg
    {
        [Key("Queue")]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Queue { get; set; }
        [Key("Scope")]
        public GlowAppScope Scope { get; set; }
        [Key("JobId")]
        public Guid JobId { get; set; }
        [Key("AssignToMe")]
        public bool AssignToMe { get; set; }
    }
}
