/*
 * Defines the log-ray listing exchange: a request made of paging, sorting and filter fields, and a
 * response with a filtered total plus one descriptor per ray. Request and response use full-name
 * string keys, while LogRayDescriptor uses short keys such as "ts" and "cnt". Log levels come from
 * Microsoft.Extensions.Logging.LogLevel, and the flags on each row come from RayLogFlags.
 */
using MessagePack;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;

namespace Welbelio.Glow.SDK.Lighthouse.API.Dtos.QuantumSpace.Logs.List
{
    [MessagePackObject]
    public sealed class Request : SafeType
    {
        [Key("LoadSavedLogs")]
        public bool LoadSavedLogs { get; set; }
        [Key("Pagination_Page")]
        public int Pagination_Page { get; set; }
        [Key("Pagination_ResultsPerPage")]
        public int Pagination_ResultsPerPage { get; set; }
        [Key("SortingRule")]
        public SortingRules SortingRule{ get; set; }
        [Key("Filter_RayId")]
        public string Filter_RayId { get; set; }
        [Key("Filter_RayTag")]
        public string Filter_RayTag { get; set; }
        [Key("Filter_EntryMethod")]
        public Methods Filter_EntryMethod { get; set; }
        [Key("Filter_SourceIP")]
        public string Filter_SourceIP { get; set; }
        /// <summary>
        /// Unlike its neighbours, both the property and its wire key start with a lowercase f, and
        /// MessagePack matches string keys exactly, so a sender must use that spelling.
        /// </summary>
        [Key("filter_ClientId")]
        public string filter_ClientId { get; set; }
        /// <summary>
        /// Filter_DeploymentId and the two timestamp filters are nullable, so a request can leave
        /// them unset, which differs from sending 0 or DateTime.MinValue.
        /// </summary>
        [Key("Filter_DeploymentId")]
        public long? Filter_DeploymentId { get; set; }
        [Key("Filter_TimestampFrom")]
        public DateTime? Filter_TimestampFrom { get; set; }
        [Key("Filter_TimestampTo")]
        public DateTime? Filter_TimestampTo { get; set; }
        /// <summary>
        /// The minimum level defaults to LogLevel.Trace (0) and the maximum to Critical (5), so an
        /// untouched request spans every level except None (6).
        /// </summary>
        [Key("Filter_Minimum_LogLevel")]
        public LogLevel Filter_Minimum_LogLevel { get; set; }
        [Key("Filter_Maximum_LogLevel")]
        public LogLevel Filter_Maximum_LogLevel { get; set; } = LogLevel.Critical;
        [Key("Filter_ServiceName")]
        public string Filter_ServiceName { get; set; }
        [Key("Filter_ModuleName")]
        public string Filter_ModuleName { get; set; }
        [Key("Filter_ActionName")]
        public string Filter_ActionName { get; set; }
        [Key("Filter_Category")]
        public string Filter_Category { get; set; }
        [Key("Filter_LogMessage")]
        public string Filter_LogMessage { get; set; }
        [Key("Filter_AppUserId")]
        public string Filter_AppUserId { get; set; }
        [Key("Filter_AppUserName")]
        public string Filter_AppUserName { get; set; }
        [Key("Filter_AppUserEmail")]
        public string Filter_AppUserEmail { get; set; }
        /// <summary>
        /// Each LogFilterProperty is a Key/Value pair of strings; the list stays null unless a
        /// caller sets it.
        /// </summary>
        [Key("Filter_Properties")]
        public List<LogFilterProperty> Filter_Properties { get; set; }


        [MessagePackObject]
        public sealed class LogFilterProperty : SafeType
        {
            [Key("Key")]
            public string Key { get; set; }
            [Key("Value")]
            public string Value { get; set; }
        }


        /// <summary>
        /// Not a MessagePack object itself; it travels as the enum's underlying int, and
        /// Timestamp_Old2New (0) is what an unset SortingRule holds.
        /// </summary>
        public enum SortingRules
        {
            Timestamp_Old2New,
            Timestamp_New2Old,
            LogEntries_High2Low,
            LogEntries_Low2High,
        }
    }

    [MessagePackObject]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }

        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }

        [Key("Message")]
        public string Message { get; set; }

        /// <summary>
        /// Sent as its own count beside LogRays rather than taken from the list's length.
        /// </summary>
        [Key("TotalFilteredRecordCount")]
        public int TotalFilteredRecordCount { get; set; }

        [Key("LogRays")]
        public List<LogRayDescriptor> LogRays { get; set; }




        /// <summary>
        /// Its short keys are written into every row of LogRays, so renaming one, such as "ts" or
        /// "cnt", changes the wire format the other side reads.
        /// </summary>
        [MessagePackObject]
        public sealed class LogRayDescriptor : SafeType
        {
            [Key("id")]
            public long Id { get; set; }
            [Key("ts")]
            public long TimestampTicks { get; set; }
            [Key("rid")]
            public string RayId { get; set; }
            [Key("fav")]
            public bool IsSaved { get; set; }
            [Key("ll")]
            public Microsoft.Extensions.Logging.LogLevel LogLevel { get; set; }
            [Key("f")]
            public RayLogFlags Flags { get; set; }
            [Key("cid")]
            public string ClientId { get; set; }
            [Key("tag")]
            public string Tag { get; set; }
            [Key("did")]
            public long DeploymentId { get; set; }
            [Key("ip")]
            public string SourceIP { get; set; }
            [Key("cnt")]
            public long LogEntriesCount { get; set; }
            [Key("en.proto")]
            public string Entry_Protocol { get; set; }
            [Key("en.res")]
            public string Entry_Resource { get; set; }
            [Key("en.method")]
            public Methods Entry_Method { get; set; }
            [Key("ex.rescode")]
            public int Exit_ResultCode { get; set; }
            [Key("ex.res")]
            public string Exit_Result { get; set; }
            /// <summary>
            /// Both durations are uint, so they hold 0 to 4294967295 and cannot carry a negative
            /// value.
            /// </summary>
            [Key("ex.proc.dur")]
            public uint Exit_ProcessingDuration { get; set; }
            [Key("ex.tot.dur")]
            public uint Exit_TotalDuration { get; set; }
            [Key("app_uid")]
            public string AppUserId { get; set; }
            [Key("app_uname")]
            public string AppUserName { get; set; }
            [Key("app_email")]
            public string AppUserEmail { get; set; }
        }

    }

}
