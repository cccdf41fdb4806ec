/*
 * Reports progress on a job by Guid within a queue and scope, as a percentage and a status text.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitStatus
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
        /// <summary>
        /// ProgressPercentage is a plain int, and no range is enforced here.
        /// </summary>
        [Key(3)]
        public int ProgressPercentage { get; set; }
        [Key(4)]
        public string Status { get; set; }
    }
}
