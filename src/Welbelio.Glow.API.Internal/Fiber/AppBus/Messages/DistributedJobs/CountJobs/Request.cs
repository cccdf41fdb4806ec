/*
 * Asks for the number of jobs in a queue and scope that match a set of filters. The keys are
 * strings, so MessagePack writes a map keyed by those names, and sender and receiver must agree on
 * the names rather than on the order.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.CountJobs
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

        /// <summary>
        /// Both timestamp bounds are nullable, so either end of the range can be left open.
        /// </summary>
        [Key("Filter_TimestampFrom")]
        public DateTime? Filter_TimestampFrom { get; set; }
        [Key("Filter_TimestampTo")]
        public DateTime? Filter_TimestampTo { get; set; }

        /// <summary>
        /// Each state and kind filter is a plain bool that defaults to false when not set.
        /// </summary>
        [Key("Filter_Completed")]
        public bool Filter_Completed { get; set; }
        [Key("Filter_Pending")]
        public bool Filter_Pending { get; set; }
        [Key("Filter_Scheduled")]
        public bool Filter_Scheduled { get; set; }
        [Key("Filter_Running")]
        public bool Filter_Running { get; set; }
        [Key("Filter_Failed")]
        public bool Filter_Failed { get; set; }
        [Key("Filter_Faulted")]
        public bool Filter_Faulted { get; set; }
        [Key("Filter_Canceled")]
        public bool Filter_Canceled { get; set; }
        [Key("Filter_OneTime")]
        public bool Filter_OneTime { get; set; }
        [Key("Filter_Recurring")]
        public bool Filter_Recurring { get; set; }

        [Key("Filter_Tags")]
        public List<TagFilter> Filter_Tags { get; set; }

        /// <summary>
        /// One key and value pair to match against a job's tags. It derives from SafeType and uses
        /// string keys, like its parent.
        /// </summary>
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class TagFilter : SafeType
        {
            [Key("Key")]
            public string Key { get; set; }
            [Key("Value")]
            public string Value { get; set; }
        }
    }
}
