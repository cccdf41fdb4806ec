/*
 * Extended get request for a job by Guid within a queue and scope, where LoadDataPayload chooses
 * whether payload data is asked for. Unlike GetJob, it uses positional integer keys.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.GetJobEx
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SDK.Fiber.FiberMsg
    {
        [Key(0)]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string Queue { get; set; }
        [Key(1)]
        public GlowAppScope Scope { get; set; }
        [Key(2)]
        public Guid JobId { get; set; }
        [Key(3)]
        public bool LoadDataPayload { get; set; }
    }
}
