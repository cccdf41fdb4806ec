/*
 * MessagePack reply to the job-list request: the shared outcome fields plus a list of Job
 * summaries, each a nested type serialized as its own string-keyed map. Job holds the same job
 * fields as the view response, without Metadata or Logs.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.List
{
    [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }
        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }
        [Key("Message")]
        public string? Message { get; set; }
        /// <summary>
        /// Nullable, so a null list and an empty list are distinct on the wire: nil versus an empty
        /// array.
        /// </summary>
        [Key("Jobs")]
        public List<Job>? Jobs { get; set; }

        /// <summary>
        /// Nested, unsealed and not derived from SafeType; its own MessagePackObject attribute is
        /// what lets each list element be serialized.
        /// </summary>
        [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
        public class Job
        {
            [Key("Id")]
            public long Id { get; set; }
            [Key("Name")]
            public string? Name { get; set; }
            [Key("Description")]
            public string? Description { get; set; }
            [Key("IsEnabled")]
            public bool IsEnabled { get; set; }
            [Key("IsRunning")]
            public bool IsRunning { get; set; }
            [Key("Category")]
            public JobCategories Category { get; set; }
            [Key("SubCategory")]
            public int SubCategory { get; set; }
            [Key("CronExpression")]
            public string? CronExpression { get; set; }
            [Key("Flags")]
            public JobFlags Flags { get; set; }
            [Key("CreatedAt")]
            public DateTime CreatedAt { get; set; }
            [Key("EditAt")]
            public DateTime EditAt { get; set; }
        }
    }
}
