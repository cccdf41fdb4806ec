/*
 * Request to purge jobs from one queue, narrowed by optional time bounds, volume limits, and state
 * and kind flags. The matching Response returns a Deleted count and an IsDryRun flag. It is
 * serialized as a MessagePack map keyed by the Key strings.
 */
using MessagePack;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.Purge
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Request : SafeType
    {           
        [Key("QueueId")]                      public  long      QueueId                     { get; set; } = 0;
        [Key("DryRun")]                       public  bool      DryRun                      { get; set; } = false;

        /// <summary>
        /// The time bounds are nullable, so an unset bound is distinct from DateTime.MinValue and
        /// is sent as nil.
        /// </summary>
        [Key("Filter_Timestamp_NewerThan")]   public  DateTime? Filter_Timestamp_NewerThan   { get; set; } = null;
        [Key("Filter_Timestamp_OlderThan")]   public  DateTime? Filter_Timestamp_OlderThan   { get; set; } = null;
        /// <summary>
        /// The volume filters are nullable ints, so 0 remains a real value distinct from unset.
        /// </summary>
        [Key("Filter_Volume_DeleteOlder")]    public  int?      Filter_Volume_DeleteOlder    { get; set; } = null;
        [Key("Filter_Volume_KeepLatest")]     public  int?      Filter_Volume_KeepLatest     { get; set; } = null;

        /// <summary>
        /// All state flags default to false. They match the state filter flags of the ListJobs
        /// request by name, but this request has no tag or id filters.
        /// </summary>
        [Key("Filter_Completed")]             public  bool      Filter_Completed            { get; set; } = false;
        [Key("Filter_Pending")]               public  bool      Filter_Pending              { get; set; } = false;
        [Key("Filter_Scheduled")]             public  bool      Filter_Scheduled            { get; set; } = false;
        [Key("Filter_Running")]               public  bool      Filter_Running              { get; set; } = false;
        [Key("Filter_Failed")]                public  bool      Filter_Failed               { get; set; } = false;
        [Key("Filter_Faulted")]               public  bool      Filter_Faulted              { get; set; } = false;
        [Key("Filter_Canceled")]              public  bool      Filter_Canceled             { get; set; } = false;

        [Key("Filter_OneTime")]               public  bool      Filter_OneTime              { get; set; } = false;
        [Key("Filter_Recurring")]             public  bool      Filter_Recurring            { get; set; } = false;
    }
}
