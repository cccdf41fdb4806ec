/*
 * Returns one page of log rays for the list request: the shared success, permission-denied and
 * message fields, TotalFilteredRecordCount, and a list of LogRayDescriptor items. The outer
 * message uses the string constants at the end as keys. Each descriptor uses short literal keys
 * such as "id" and "ts", which keeps the per-item cost low when many rays are sent.
 */
using MessagePack;
using Microsoft.Extensions.Logging;
using Welbelio.Glow.SDK;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.List
{

    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        /***************************************************************/

        [Key(KEY_IS_SUCCESS)]
        public bool IsSuccess { get; set; }

        [Key(KEY_IS_PERMISSION_DENIED)]
        public bool IsPermissionDenied { get; set; }

        [Key(KEY_MESSAGE)]
        public string Message { get; set; }

        /// <summary>
        /// An int sent separately from LogRays; nothing here ties it to the length of the list.
        /// </summary>
        [Key(KEY_TOTAL_FILTERED_RECORD_COUNT)]
        public int TotalFilteredRecordCount { get; set; }

        [Key(KEY_LOG_RAYS)]
        public List<LogRayDescriptor> LogRays { get; set; }

        /***************************************************************/

        [MessagePackObject(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class LogRayDescriptor : SafeType
        {
            /// <summary>
            /// Keys in this nested type are inline string literals rather than constants. A key
            /// containing dots, such as "en.proto", is still one flat map key.
            /// </summary>
            [Key("id")]
            public long Id { get; set; }

            /// <summary>
            /// A long tick count, not a DateTime, so the reader converts it itself.
            /// </summary>
            [Key("ts")]
            public long TimestampTicks { get; set; }

            [Key("rid")]
            public string RayId { get; set; }

            [Key("fav")]
            public bool IsSaved { get; set; }

            [Key("ll")]
            public LogLevel LogLevel { get; set; }

            /// <summary>
            /// RayLogFlags is serialized as its underlying integer, like the LogLevel and Methods
            /// values in this type.
            /// </summary>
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
            /// Both durations are uint, so they cannot be negative.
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

        /***************************************************************/

        const string KEY_IS_SUCCESS = "IsSuccess";
        const string KEY_IS_PERMISSION_DENIED = "IsPermissionDenied";
        const string KEY_MESSAGE = "Message";
        const string KEY_TOTAL_FILTERED_RECORD_COUNT = "TotalFilteredRecordCount";
        const string KEY_LOG_RAYS = "LogRays";
    }
}
