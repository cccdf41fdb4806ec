/*
 * Reply to the extended get, carrying the job description plus its state, progress, failure
 * details, assignment and timestamps, all in one positional MessagePack array.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.GetJobEx
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SDK.Fiber.FiberMsg
    {
        [Key(0)]
        public bool IsSuccess { get; set; }
        [Key(1)]
        public AppJobDesc Job { get; set; }
        [Key(2)]
        public AppJobStates State { get; set; }
        /// <summary>
        /// Times here are typed as TimeSpan and DateTime, while the list reply carries the same
        /// facts as milliseconds and raw ticks.
        /// </summary>
        [Key(3)]
        public TimeSpan ExecutionTime { get; set; }
        /// <summary>
        /// Progress is a plain int percentage, and this class does not check its range.
        /// </summary>
        [Key(4)]
        public int StatusPercentage { get; set; }
        [Key(5)]
        public string StatusMessage { get; set; }
        [Key(6)]
        public int Failures { get; set; }
        [Key(7)]
        public string FailureMessage { get; set; }
        [Key(8)]
        public string FailureException { get; set; }
        [Key(9)]
        public string AssignedToEntity { get; set; }
        [Key(10)]
        public DateTime? AssignmentTimeoutAt { get; set; }
        [Key(11)]
        public DateTime AddedAt { get; set; }
        [Key(12)]
        public DateTime EditAt { get; set; }
    }
}
