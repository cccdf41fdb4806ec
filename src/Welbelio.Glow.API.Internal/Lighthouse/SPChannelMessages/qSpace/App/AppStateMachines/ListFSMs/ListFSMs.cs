/*
 * Request and response messages for paging through the state machine entries of one bucket. Both
 * outer types are MessagePack maps keyed by property name. The entry descriptor inside the
 * response is instead encoded as an array by its integer keys, so the two follow different
 * compatibility rules when fields are renamed or reordered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.ListFSMs
{
    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        /// <summary>
        /// The members have implicit values, Added_New2Old = 0 and Added_Old2New = 1, so an unset
        /// SortingRule holds Added_New2Old. Reordering the members changes what already encoded
        /// requests mean.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum SortingRules
        {
            Added_New2Old,
            Added_Old2New,
        }
        
        public long BucketId { get; set; }
        public long? FromLastAddedTick { get; set; }
        public SortingRules SortingRule { get; set; }
        
        // Filters
        public DateTime? Filter_TimestampFrom { get; set; }
        public DateTime? Filter_TimestampTo { get; set; }
        public string? FilterBy_Id { get; set; }
        public bool Filter_Completed { get; set; }
        public bool Filter_Running { get; set; }
        public bool Filter_Faulted { get; set; }
        public bool Filter_Canceled { get; set; }
        
        /// <summary>
        /// Has no initializer, so a newly built Request carries null here until the sender assigns
        /// a list.
        /// </summary>
        public List<TagFilter> Filter_Tags { get; set; }
        [MessagePackObject(true)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class TagFilter : SafeType
        {
            public string Key { get; set; }
            public string Value { get; set; }
        }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        public bool IsSuccess { get; set; }
        public bool IsPermissionDenied { get; set; }
        
        public string? Message { get; set; }
        
        public bool IsPaused { get; set; }
        public bool IsEnabled { get; set; }
        public List<AppStateMachineBucketEntryDescriptor> FSMs { get; set; }

        public bool HasMoreEntries { get; set; }

        public int Counts_Completed { get; set; }
        public int Counts_Running { get; set; }
        public int Counts_Failed { get; set; }
        public int Counts_Faulted { get; set; }
        public int Counts_Canceled { get; set; }

        /// <summary>
        /// Uses integer keys instead of names, so each property is written at its Key index.
        /// Existing indexes must keep their meaning and new fields need new indexes, while renaming
        /// a property is harmless.
        /// </summary>
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class AppStateMachineBucketEntryDescriptor : SafeType
        {
            [Key(0)]
            public Guid Id { get; set; }
            [Key(1)]
            public AppStateMachineStates State { get; set; }
            [Key(2)]
            public long AddedTicks { get; set; }
            [Key(3)]
            public string? Description { get; set; }
            [Key(4)]
            public bool HasFailedState { get; set; }
        }
    }
}
