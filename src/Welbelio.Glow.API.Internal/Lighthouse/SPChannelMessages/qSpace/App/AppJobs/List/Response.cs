/*
 * Reply to the job queue list request: status flags and a message, then queue descriptors and
 * service names. The response and its descriptor classes use string keys and serialize as
 * MessagePack maps. MetricsSample uses integer keys and serializes as a five-element array, so its
 * key numbers fix the wire order.
 */
using MessagePack;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppJobs.List
{
    [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
    public sealed class Response : SafeType
    {
        /// <summary>
        /// IsSuccess and IsPermissionDenied both default to false, so a response built in code
        /// reads as a failure until the sender sets them.
        /// </summary>
        [Key("IsSuccess")]             public bool                                   IsSuccess            { get; set; } = false;
        [Key("IsPermissionDenied")]    public bool                                   IsPermissionDenied   { get; set; } = false;
        [Key("Message")]               public string                                 Message              { get; set; } = null;

        /// <summary>
        /// Queues and Services default to null rather than empty lists, so readers must null-check
        /// both before enumerating.
        /// </summary>
        [Key("Queues")]                public List<AppQueueDescriptor>               Queues               { get; set; } = null;
        [Key("Services")]              public List<ServiceInfoDescriptor>            Services             { get; set; } = null;

        [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
        public sealed class AppQueueDescriptor : SafeType
        {
            [Key("Id")]             public long                               Id           { get; set; }
            [Key("Name")]           public string                             Name         { get; set; }
            [Key("Scope")]          public GlowAppScope                       Scope        { get; set; }
            [Key("Description")]    public string                             Description  { get; set; }
            [Key("IsEnabled")]      public bool                               IsEnabled    { get; set; }
            [Key("IsPaused")]       public bool                               IsPaused     { get; set; }

            /// <summary>
            /// Unlike the lists above, MetricsLog starts as an empty list, so a descriptor
            /// constructed in code begins with an empty log rather than null.
            /// </summary>
            [Key("MetricsLog")]     public List<MetricsSample>                MetricsLog   { get; set; } = new List<MetricsSample>();
            [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
            public struct MetricsSample
            {
                /// <summary>
                /// Keys 0 to 4 are array positions: Timestamp first, then the four unsigned 64-bit
                /// counters. Renumbering or reordering them changes the wire layout.
                /// </summary>
                [Key(0)]    public DateTime Timestamp  { get; set; }
                [Key(1)]    public ulong    Enqueues   { get; set; }
                [Key(2)]    public ulong    Dequeues   { get; set; }
                [Key(3)]    public ulong    DataRead   { get; set; }
                [Key(4)]    public ulong    DataWrite  { get; set; }
            }
        }

        [MessagePackObject(false), EditorBrowsable( EditorBrowsableState.Never )]
        public sealed class ServiceInfoDescriptor : SafeType
        {
            [Key("Name")]               public string                           Name    { get; set; } 
        }
    
    }
}
