/*
 * Describes a bulk purge of logs together with a DryRun flag. Logs are selected by tag, time
 * range, volume limits, log-level range, and name, category or message filters. The request is
 * sent as a MessagePack map keyed by the string constants at the end.
 */
using MessagePack;
using Microsoft.Extensions.Logging;
using System;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.Purge
{
    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        /***************************************************************/

        [Key(KEY_DRY_RUN)]
        public bool DryRun { get; set; }

        [Key(KEY_RAY_TAG)]
        public string Filter_RayTag { get; set; }

        /// <summary>
        /// Nullable bounds: null is written as nil, which a reader can tell apart from any
        /// DateTime.
        /// </summary>
        [Key(KEY_TIMESTAMP_NEWER_THAN)]
        public DateTime? Filter_Timestamp_NewerThan { get; set; }

        [Key(KEY_TIMESTAMP_OLDER_THAN)]
        public DateTime? Filter_Timestamp_OlderThan { get; set; }

        /// <summary>
        /// Nullable ints. Null is distinct from 0, so a sender can leave either volume limit out
        /// entirely.
        /// </summary>
        [Key(KEY_DELETE_OLDEST)]
        public int? Filter_Volume_DeleteOlder { get; set; }

        [Key(KEY_KEEP_NEWEST)]
        public int? Filter_Volume_KeepLatest { get; set; }

        /// <summary>
        /// Neither level is initialized here, so both start at LogLevel.Trace, which is value 0.
        /// The List request, by contrast, starts its maximum at Critical. A purge request built
        /// without setting the maximum therefore sends Trace for both.
        /// </summary>
        [Key(KEY_LOGLEVEL_MINIMUM)]
        public LogLevel Filter_Minimum_LogLevel { get; set; }

        [Key(KEY_LOGLEVEL_MAXIMUM)]
        public LogLevel Filter_Maximum_LogLevel { get; set; }

        [Key(KEY_SERVICE_NAME)]
        public string Filter_ServiceName { get; set; }

        [Key(KEY_MODULE_NAME)]
        public string Filter_ModuleName { get; set; }

        [Key(KEY_ACTION_NAME)]
        public string Filter_ActionName { get; set; }

        [Key(KEY_CATEGORY)]
        public string Filter_Category { get; set; }

        [Key(KEY_LOG_MESSAGE)]
        public string Filter_LogMessage { get; set; }

        /***************************************************************/

        const string KEY_DRY_RUN = "DryRun";

        const string KEY_RAY_TAG = "Filter_RayTag";

        const string KEY_TIMESTAMP_NEWER_THAN = "Filter_Timestamp_NewerThan";
        const string KEY_TIMESTAMP_OLDER_THAN = "Filter_Timestamp_OlderThan";

        /// <summary>
        /// The constant names say oldest and newest, while the key strings say DeleteOlder and
        /// KeepLatest. Only the strings go on the wire.
        /// </summary>
        const string KEY_DELETE_OLDEST = "Filter_Volume_DeleteOlder";
        const string KEY_KEEP_NEWEST = "Filter_Volume_KeepLatest";

        const string KEY_LOGLEVEL_MINIMUM = "Filter_Minimum_LogLevel";
        const string KEY_LOGLEVEL_MAXIMUM = "Filter_Maximum_LogLevel";
        const string KEY_SERVICE_NAME = "Filter_ServiceName";
        const string KEY_MODULE_NAME = "Filter_ModuleName";
        const string KEY_ACTION_NAME = "Filter_ActionName";
        const string KEY_CATEGORY = "Filter_Category";
        const string KEY_LOG_MESSAGE = "Filter_LogMessage";
    }
}
