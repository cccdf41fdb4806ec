/*
 * Reports how a job run ended: outcome flags, error text, run time, result bytes and an optional
 * time to run again, all packed positionally.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.SubmitResult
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
        /// IsFaulted, CompletedSuccessfully and IsCancelled are independent bools, and this class
        /// does not stop more than one of them from being set.
        /// </summary>
        [Key(3)]
        public bool IsFaulted { get; set; }
        [Key(4)]
        public bool CompletedSuccessfully { get; set; }
        [Key(5)]
        public string ErrorMessage { get; set; }
        [Key(6)]
        public string Exception { get; set; }
        [Key(7)]
        public int ExecutionTimeMilliseconds { get; set; }
        [Key(8)]
        public byte[] ResultData { get; set; }
        /// <summary>
        /// A null RescheduleAt carries no next run time.
        /// </summary>
        [Key(9)]
        public DateTimeOffset? RescheduleAt { get; set; }
        [Key(10)]
        public bool IsCancelled { get; set; }
    }
}
