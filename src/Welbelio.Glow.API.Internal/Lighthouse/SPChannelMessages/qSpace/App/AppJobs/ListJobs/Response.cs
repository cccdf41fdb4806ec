/*
 * Reply to the job list request, serialized as a MessagePack map keyed by the Key strings. It
 * carries status fields, the queue's paused and enabled flags, one page of job entries with a
 * HasMoreEntries flag, and counts per category. Each job entry uses integer keys and serializes as
 * a five-element array.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.ListJobs
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]             public bool                      IsSuccess                  { get; set; } = false;
        [Key("IsPermissionDenied")]    public bool                      IsPermissionDenied         { get; set; } = false;
        [Key("Message")]               public string                    Message                    { get; set; } = null;

        /// <summary>
        /// These flags belong to the queue as a whole, separate from the per-job State values in
        /// Jobs.
        /// </summary>
        [Key("IsPaused")]              public bool                      IsPaused                   { get; set; } = false;
        [Key("IsEnabled")]             public bool                      IsEnabled                  { get; set; } = false;
        /// <summary>
        /// Jobs is null until set, so check it before enumerating. HasMoreEntries defaults to
        /// false.
        /// </summary>
        [Key("Jobs")]                  public List<AppJobQueueEntryDescriptor> Jobs                { get; set; } = null;
        [Key("HasMoreEntries")]        public bool                      HasMoreEntries             { get; set; } = false;

        /// <summary>
        /// The nine counts mirror the nine Filter_ flags of the Request by name. All default to 0,
        /// and as ints each is capped at int.MaxValue.
        /// </summary>
        [Key("Counts_Completed")]      public int                       Counts_Completed           { get; set; } = 0;
        [Key("Counts_Pending")]        public int                       Counts_Pending             { get; set; } = 0;
        [Key("Counts_Scheduled")]      public int                       Counts_Scheduled           { get; set; } = 0;
        [Key("Counts_Running")]        public int                       Counts_Running             { get; set; } = 0;
        [Key("Counts_Failed")]         public int                       Counts_Failed              { get; set; } = 0;
        [Key("Counts_Faulted")]        public int                       Counts_Faulted             { get; set; } = 0;
        [Key("Counts_Canceled")]       public int                       Counts_Canceled            { get; set; } = 0;
        [Key("Counts_OneTime")]        public int                       Counts_OneTime             { get; set; } = 0;
        [Key("Counts_Recurring")]      public int                       Counts_Recurring           { get; set; } = 0;

        /// <summary>
        /// Each entry serializes as a MessagePack array in key order: Id, Type, State, AddedTicks,
        /// Description. Renumbering a key breaks readers of existing payloads. AddedTicks is a raw
        /// long, not a DateTime.
        /// </summary>
        [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
        public sealed class AppJobQueueEntryDescriptor : SafeType
        {
            [Key(0)]      public Guid            Id              { get; set; } 
            [Key(1)]      public AppJobTypes     Type            { get; set; }
            [Key(2)]      public AppJobStates    State           { get; set; }
            [Key(3)]      public long            AddedTicks      { get; set; }
            [Key(4)]      public string          Description     { get; set; }
        }

    }
}
