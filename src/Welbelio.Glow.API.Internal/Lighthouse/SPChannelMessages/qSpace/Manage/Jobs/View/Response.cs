/*
 * MessagePack reply to the job view request: outcome flags and message, the full job record
 * including Metadata, and an optional list of log entries. The outer type is written as a
 * string-keyed map, while each LogEntry is written as a compact array.
 */
using MessagePack;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Jobs.View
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
        [Key("Metadata")]
        public string? Metadata { get; set; }
        [Key("CreatedAt")]
        public DateTime CreatedAt { get; set; }
        [Key("EditAt")]
        public DateTime EditAt { get; set; }
        /// <summary>
        /// Nullable, so a reply can leave out logs entirely by sending nil here.
        /// </summary>
        [Key("Logs")]
        public List<LogEntry>? Logs { get; set; }

        /// <summary>
        /// Uses integer keys, so MessagePack writes each entry as an array in key order 0 to 5.
        /// Inserting, removing or renumbering a key shifts every later field and breaks peers, so a
        /// new field has to take the next free index.
        /// </summary>
        [MessagePackObject, EditorBrowsable(EditorBrowsableState.Never)]
        public class LogEntry
        {
            [Key(0)] public DateTime Started { get; set; }
            [Key(1)] public int Duration { get; set; }
            [Key(2)] public int ResultCode { get; set; }
            [Key(3)] public string? ResultMessage { get; set; }
            [Key(4)] public string? ResultData { get; set; }
            [Key(5)] public string? ResultException { get; set; }
        }
    }
}
