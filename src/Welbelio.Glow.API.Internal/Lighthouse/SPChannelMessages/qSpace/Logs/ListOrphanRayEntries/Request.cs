/*
 * Queries log entries tied to a service and an entity. It also carries a start tick, entity types,
 * a category filter, whether to return categories, whether to include non-orphans and a maximum
 * count, all in a string-keyed MessagePack map.
 */
using MessagePack;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListOrphanRayEntries
{
    [MessagePackObject(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        /***************************************************************/

        [Key(KEY_SERVICE_NAME)]
        public string ServiceName { get; set; }

        [Key(KEY_ENTITY_ID)]
        public string EntityId { get; set; }

        [Key(KEY_FROM_TICK)]
        public long FromTick { get; set; }

        /// <summary>
        /// An array that defaults to null. Null and an empty array are distinct on the wire.
        /// </summary>
        [Key(KEY_ENTITY_TYPES)]
        public string[] EntityTypes { get; set; }

        [Key(KEY_FILTER_CATEGORY)]
        public string Filter_Category { get; set; }

        [Key(KEY_GET_CATEGORIES)]
        public bool GetCategories { get; set; }

        [Key(KEY_INCLUDE_NON_ORPHANS)]
        public bool IncludeNonOrphans { get; set; }

        /// <summary>
        /// Defaults to 0 when not set, and nothing here bounds it.
        /// </summary>
        [Key(KEY_MAX_LOG_COUNT)]
        public int MaxLogCount { get; set; }

        /***************************************************************/

        const string KEY_SERVICE_NAME         = "ServiceName";
        const string KEY_ENTITY_ID            = "EntityId";
        const string KEY_FROM_TICK            = "FromTick";
        const string KEY_ENTITY_TYPES         = "EntityTypes";
        const string KEY_FILTER_CATEGORY      = "Filter_Category";
        const string KEY_GET_CATEGORIES       = "GetCategories";
        const string KEY_INCLUDE_NON_ORPHANS  = "IncludeNonOrphans";
        const string KEY_MAX_LOG_COUNT        = "MaxLogCount";
    }

}
