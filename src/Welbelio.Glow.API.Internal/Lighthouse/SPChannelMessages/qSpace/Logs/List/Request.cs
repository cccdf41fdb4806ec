/*
 * Describes a paged, sorted and filtered query over stored log rays, sent as a MessagePack map
 * whose keys are the string constants at the bottom. The paging and sorting fields pick the slice
 * and order, and the Filter_ fields carry the filter values; nullable ones can be sent as nil. The
 * nested LogFilterProperty pairs and the SortingRules enum travel inside the same message.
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
    public sealed class Request : SafeType
    {
        /***************************************************************/

        [Key(KEY_LOAD_SAVED_LOGS)]
        public bool LoadSavedLogs { get; set; }

        /// <summary>
        /// The page number and page size are plain ints that default to 0. Nothing here checks
        /// their range.
        /// </summary>
        [Key(KEY_PAGINATION_PAGE_NO)]
        public int Pagination_Page { get; set; }

        [Key(KEY_PAGINATION_RESULTS_PER_PAGE)]
        public int Pagination_ResultsPerPage { get; set; }

        /// <summary>
        /// SortingRules values travel as their integer numbers. The default Timestamp_Old2New goes
        /// out as 0, and LogEntries_High2Low goes out as 2.
        /// </summary>
        [Key(KEY_SORTING_RULE)]
        public SortingRules SortingRule { get; set; }

        [Key(KEY_FILTER_RAY_ID)]
        public string Filter_RayId { get; set; }

        [Key(KEY_FILTER_RAY_TAG)]
        public string Filter_RayTag { get; set; }

        [Key(KEY_FILTER_RAY_ENTRY_METHOD)]
        public Methods Filter_EntryMethod { get; set; }

        [Key(KEY_FILTER_SOURCE_IP)]
        public string Filter_SourceIP { get; set; }

        /// <summary>
        /// Both the property and its key start with a lowercase f, unlike the other filters. The
        /// key is matched as written, so the peer must use filter_ClientId exactly.
        /// </summary>
        [Key(KEY_FILTER_CLIENT_ID)]
        public string filter_ClientId { get; set; }

        /// <summary>
        /// Nullable, like the two timestamp filters below. Null goes out as MessagePack nil, which
        /// a reader can tell apart from 0 or DateTime.MinValue.
        /// </summary>
        [Key(KEY_FILTER_DEPLOYMENT_ID)]
        public long? Filter_DeploymentId { get; set; }

        [Key(KEY_FILTER_TIMESTAMP_FROM)]
        public DateTime? Filter_TimestampFrom { get; set; }

        [Key(KEY_FILTER_TIMESTAMP_TO)]
        public DateTime? Filter_TimestampTo { get; set; }

        /// <summary>
        /// Not initialized, so it starts at LogLevel.Trace, the enum's value 0. Together with the
        /// maximum's Critical default, the pair spans Trace through Critical unless set.
        /// </summary>
        [Key(KEY_FILTER_LOGLEVEL_MINIMUM)]
        public LogLevel Filter_Minimum_LogLevel { get; set; }

        /// <summary>
        /// Starts at LogLevel.Critical rather than the enum default. A request built without
        /// setting it still covers every level up to Critical, leaving out only None.
        /// </summary>
        [Key(KEY_FILTER_LOGLEVEL_MAXIMUM)]
        public LogLevel Filter_Maximum_LogLevel { get; set; } = LogLevel.Critical;

        [Key(KEY_FILTER_SERVICE_NAME)]
        public string Filter_ServiceName { get; set; }

        [Key(KEY_FILTER_MODULE_NAME)]
        public string Filter_ModuleName { get; set; }

        [Key(KEY_FILTER_ACTION_NAME)]
        public string Filter_ActionName { get; set; }

        [Key(KEY_FILTER_CATEGORY)]
        public string Filter_Category { get; set; }

        [Key(KEY_FILTER_LOG_MESSAGE)]
        public string Filter_LogMessage { get; set; }

        [Key(KEY_FILTER_USER_ID)]
        public string Filter_AppUserId { get; set; }

        [Key(KEY_FILTER_USER_NAME)]
        public string Filter_AppUserName { get; set; }

        [Key(KEY_FILTER_USER_EMAIL)]
        public string Filter_AppUserEmail { get; set; }

        /// <summary>
        /// Not initialized, and a null list and an empty list are different values on the wire.
        /// </summary>
        [Key(KEY_FILTER_LOG_PROPERTIES)]
        public List<LogFilterProperty> Filter_Properties { get; set; }

        /***************************************************************/

        [MessagePackObject(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class LogFilterProperty : SafeType
        {
            /// <summary>
            /// Key and Value are free strings. The nested type is its own string-keyed map, and its
            /// LFP_ constants are private to it.
            /// </summary>
            [Key(LFP_KEY_KEY)]
            public string Key { get; set; }

            [Key(LFP_KEY_VALUE)]
            public string Value { get; set; }


            const string LFP_KEY_KEY = "Key";
            const string LFP_KEY_VALUE = "Value";
        }

        /// <summary>
        /// The enum numbers are fixed explicitly. Because the integer is what gets serialized,
        /// renumbering a member changes what peers read.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public enum SortingRules
        {
            Timestamp_Old2New = 0,
            Timestamp_New2Old = 1,
            LogEntries_High2Low = 2,
            LogEntries_Low2High = 3
        }

        /***************************************************************/

        const string KEY_LOAD_SAVED_LOGS = "LoadSavedLogs";

        const string KEY_PAGINATION_PAGE_NO = "Pagination_Page";
        const string KEY_PAGINATION_RESULTS_PER_PAGE = "Pagination_ResultsPerPage";

        const string KEY_SORTING_RULE = "SortingRule";

        const string KEY_FILTER_RAY_ID = "Filter_RayId";
        const string KEY_FILTER_RAY_TAG = "Filter_RayTag";
        const string KEY_FILTER_SOURCE_IP = "Filter_SourceIP";
        const string KEY_FILTER_CLIENT_ID = "filter_ClientId";
        const string KEY_FILTER_DEPLOYMENT_ID = "Filter_DeploymentId";
        const string KEY_FILTER_TIMESTAMP_FROM = "Filter_TimestampFrom";
        const string KEY_FILTER_TIMESTAMP_TO = "Filter_TimestampTo";
        const string KEY_FILTER_RAY_ENTRY_METHOD = "Filter_EntryMethod";
        const string KEY_FILTER_LOGLEVEL_MINIMUM = "Filter_Minimum_LogLevel";
        const string KEY_FILTER_SERVICE_NAME = "Filter_ServiceName";
        const string KEY_FILTER_MODULE_NAME = "Filter_ModuleName";
        const string KEY_FILTER_ACTION_NAME = "Filter_ActionName";
        const string KEY_FILTER_CATEGORY = "Filter_Category";
        const string KEY_FILTER_LOG_MESSAGE = "Filter_LogMessage";
        const string KEY_FILTER_USER_ID = "Filter_AppUserId";
        const string KEY_FILTER_USER_NAME = "Filter_AppUserName";
        const string KEY_FILTER_USER_EMAIL = "Filter_AppUserEmail";
        const string KEY_FILTER_LOG_PROPERTIES = "Filter_Properties";
        /// <summary>
        /// The order of constants has no effect, because string keys are written by name. That is
        /// why this maximum key can sit after all the others.
        /// </summary>
        const string KEY_FILTER_LOGLEVEL_MAXIMUM = "Filter_Maximum_LogLevel";
    }
}
