/*
 * Asks for a page of jobs from a queue and scope, filtered the same way as the count request and
 * ordered by a sorting rule. The string keys make MessagePack write a map, so fields are matched
 * by name.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedJobs.ListJobs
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
        /// Page size and an optional starting id drive paging, and the reply returns a NextId
        /// alongside the entries.
        /// </summary>
        [Key("Count")]
        public int Count { get; set; }
        [Key("StartId")]
        public long? StartId { get; set; }
        /// <summary>
        /// LoadDataPayload chooses whether job payload data is asked for with each entry.
        /// </summary>
        [Key("LoadDataPayload")]
        public bool LoadDataPayload { get; set; }
        /// <summary>
        /// When not set, SortingRule defaults to Added_New2Old, the enum's zero value.
        /// </summary>
        [Key("SortingRule")]
        public SortingRules SortingRule { get; set; }

        // Filters
        [Key("Filter_TimestampFrom")]
        public DateTime? Filter_TimestampFrom { get; set; }
        [Key("Filter_TimestampTo")]
        public DateTime? Filter_TimestampTo { get; set; }

        /// <summary>
        /// Each state and kind filter is a bool that defaults to false.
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
        /// A tag key and value pair to match. It has the same shape as the count request's
        /// TagFilter but is a distinct type.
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

        /// <summary>
        /// Sort order by time added: Added_New2Old is 0 and Added_Old2New is 1 on the wire.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum SortingRules
        {
            Added_New2Old,
            Added_Old2New,
        }
    }
}
