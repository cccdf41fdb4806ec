/*
 * Request and response for purging state machine entries from one bucket. The request combines
 * optional timestamp and volume limits, which stay null when unset, with four status flags that
 * default to false. The response returns a Deleted count and carries the dry run state in
 * IsDryRun.
 */
using System;
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppStateMachines.Purge
{
    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        public long BucketId { get; set; }
        public bool DryRun { get; set; }
        public DateTime? Filter_Timestamp_NewerThan { get; set; }
        public DateTime? Filter_Timestamp_OlderThan { get; set; }
        public int? Filter_Volume_DeleteOlder { get; set; }
        /// <summary>
        /// Nullable int, so zero and an absent value stay distinct on the wire.
        /// </summary>
        public int? Filter_Volume_KeepLatest { get; set; }
        public bool Filter_Completed { get; set; }
        public bool Filter_Running { get; set; }
        public bool Filter_Faulted { get; set; }
        public bool Filter_Canceled { get; set; }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        public bool IsSuccess { get; set; }
        public bool IsPermissionDenied { get; set; }
        public string? Message { get; set; }
        public int Deleted { get; set; }
        public bool IsDryRun { get; set; }
    }
}
