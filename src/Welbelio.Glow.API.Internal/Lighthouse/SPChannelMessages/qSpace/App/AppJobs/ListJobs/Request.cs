/*
 * Request for one page of jobs in a single queue, serialized as a MessagePack map keyed by the Key
 * strings. It carries a queue id, an optional starting position, a sort order and optional filters
 * by time range, id text, state, kind and tags. The matching Response reports HasMoreEntries and a
 * count per filter category.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ListJobs
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Request : SafeType
    {           
        [Key("QueueId")]                   public  long                   QueueId                 { get; set; } = 0;
        /// <summary>
        /// Nullable, so an unset position is distinct from a tick value of 0.
        /// </summary>
        [Key("FromLastAddedTick")]         public  long?                  FromLastAddedTick       { get; set; } = null;
        /// <summary>
        /// Defaults to oldest-first ordering.
        /// </summary>
        [Key("SortingRule")]               public  SortingRules           SortingRule             { get; set; } = SortingRules.Added_Old2New;

        [Key("Filter_TimestampFrom")]      public DateTime?               Filter_TimestampFrom    { get; set; } = null;
        [Key("Filter_TimestampTo")]        public DateTime?               Filter_TimestampTo      { get; set; } = null;
        [Key("FilterBy_Id")]               public string                  FilterBy_Id             { get; set; } = null;
        /// <summary>
        /// Every flag defaults to false. The nine flags line up by name with the nine Counts_
        /// fields of the Response.
        /// </summary>
        [Key("Filter_Completed")]          public bool                    Filter_Completed        { get; set; } = false;
        [Key("Filter_Pending")]            public bool                    Filter_Pending          { get; set; } = false;
        [Key("Filter_Scheduled")]          public bool                    Filter_Scheduled        { get; set; } = false;
        [Key("Filter_Running")]            public bool                    Filter_Running          { get; set; } = false;
        [Key("Filter_Failed")]             public bool                    Filter_Failed           { get; set; } = false;
        [Key("Filter_Faulted")]            public bool                    Filter_Faulted          { get; set; } = false;
        [Key("Filter_Canceled")]           public bool                    Filter_Canceled         { get; set; } = false;
        [Key("Filter_OneTime")]            public bool                    Filter_OneTime          { get; set; } = false;
        [Key("Filter_Recurring")]          public bool                    Filter_Recurring        { get; set; } = false;
        /// <summary>
        /// Null by default. Each TagFilter pairs a Key with a Value, and both are null unless set.
        /// </summary>
        [Key("Filter_Tags")]               public List<TagFilter>         Filter_Tags             { get; set; } = null;

        [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
        public sealed class TagFilter : SafeType
        {
            [Key("Key")]       public string         Key         { get; set; } = null;
            [Key("Value")]     public string         Value       { get; set; } = null;
        }

        /// <summary>
        /// MessagePack serializes this enum as its underlying integer, so Added_New2Old is 0 and
        /// Added_Old2New is 1. Inserting or reordering members changes what existing payloads mean.
        /// </summary>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public enum SortingRules
        {
            Added_New2Old,
            Added_Old2New
        }

    }

}
