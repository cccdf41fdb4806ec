/*
 * One page of listed jobs, where each entry pairs a job description with its state, progress,
 * failure and assignment details, and NextId comes with the page for paging.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SDK.Fiber.FiberMsg
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }
        [Key("Entries")]
        public List<JobData> Entries { get; set; }
        [Key("NextId")]
        public long NextId { get; set; }

        /// <summary>
        /// JobData uses positional integer keys even though the outer reply uses string keys, so
        /// its field order matters on the wire.
        /// </summary>
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class JobData
        {
            [Key(0)]
            public AppJobDesc Job { get; set; }
            [Key(1)]
            public AppJobStates State { get; set; }
            [Key(2)]
            public int ExecutionTimeMs { get; set; }
            [Key(3)]
            public int StatusPercentage { get; set; }
            [Key(4)]
            public string StatusMessage { get; set; }
            [Key(5)]
            public int Failures { get; set; }
            [Key(6)]
            public string FailureMessage { get; set; }
            [Key(7)]
            public string FailureException { get; set; }
            [Key(8)]
            public string AssignedToEntity { get; set; }
            /// <summary>
            /// Times travel as raw tick counts instead of DateTime values. A null
            /// AssignmentTimeoutAtTicks means no timeout value was sent.
            /// </summary>
            [Key(9)]
            public long? AssignmentTimeoutAtTicks { get; set; }
            [Key(10)]
            public long AddedAtTicks { get; set; }
            [Key(11)]
            public long EditAtTicks { get; set; }
        }
    }
}
