/*
 * Returns log entries and, optionally, a category list for the orphan-entry query. The outer
 * Response is a string-keyed MessagePack map. LogEntryDescriptor and its nested ScopeDescriptor
 * and EventIdDescriptor structs use integer keys, so each is written as a MessagePack array whose
 * positions are those integers. This entry type matches the one in ListRayEntries except for
 * EntityId at index 15.
 */
using MessagePack;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListOrphanRayEntries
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
        /// A list that defaults to null when not set.
        /// </summary>
        [Key(KEY_CATEGORIES)]
        public List<string> Categories { get; set; }

        [Key(KEY_ENTRIES)]
        public List<LogEntryDescriptor> Entries { get; set; }

        /***************************************************************/

        [MessagePackObject(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class LogEntryDescriptor : SafeType
        {
            /// <summary>
            /// Integer keys make this type an array, with Id as element 0 and EntityId as element
            /// 15, giving 16 elements. Reordering or reusing a number shifts how every peer reads
            /// the entry, so a new member needs a fresh index.
            /// </summary>
            [Key(LE_ATT_ID)]
            public long Id { get; set; }

            [Key(LE_ATT_TIMESTAMP_TICKS)]
            public long TimestampTicks { get; set; }

            [Key(LE_ATT_LOG_LEVEL)]
            public LogLevel LogLevel { get; set; }

            [Key(LE_ATT_FLAGS)]
            public LogEntryFlags Flags { get; set; }

            [Key(LE_ATT_METADATA_ID)]
            public long MetadataId { get; set; }

            [Key(LE_ATT_OPERATION_ID)]
            public string OperationId { get; set; }

            [Key(LE_ATT_PHOTON_ID_NONCE)]
            public uint PhotonId_Nonce { get; set; }

            /// <summary>
            /// ScopeDescriptor is a struct, so Scope is never null. When unset, it is written as Id
            /// 0, ParentId 0 and Value null.
            /// </summary>
            [Key(LE_ATT_SCOPE)]
            public ScopeDescriptor Scope { get; set; }

            [Key(LE_ATT_EVENT_ID)]
            public EventIdDescriptor EventId { get; set; }

            [Key(LE_ATT_CATEGORY)]
            public string Category { get; set; }

            [Key(LE_ATT_MESSAGE)]
            public string Message { get; set; }

            /// <summary>
            /// A string-to-string map, so property values arrive already as text. The map itself
            /// may be null.
            /// </summary>
            [Key(LE_ATT_PROPERTIES)]
            public Dictionary<string, string> Properties { get; set; }

            [Key(LE_ATT_STATE)]
            public string State { get; set; }

            [Key(LE_ATT_STATE_TYPE)]
            public string StateType { get; set; }

            [Key(LE_ATT_EXCEPTION)]
            public string Exception { get; set; }

            /// <summary>
            /// Index 15 exists only in this entry type; the ListRayEntries entry ends at index 14.
            /// </summary>
            [Key(LE_ATT_ENTITY_ID)]
            public string EntityId { get; set; }


            /// <summary>
            /// Serialized as a three-element array: Id, ParentId and Value at positions 0, 1 and 2.
            /// </summary>
            [MessagePackObject(false)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public struct ScopeDescriptor
            {
                [Key(SD_Id)]
                public uint Id { get; set; }

                [Key(SD_ParentId)]
                public uint ParentId { get; set; }

                [Key(SD_Value)]
                public string Value { get; set; }

                const int SD_Id = 0;
                const int SD_ParentId = 1;
                const int SD_Value = 2;
            }


            /// <summary>
            /// Serialized as a two-element array, with Id at 0 and Name at 1.
            /// </summary>
            [MessagePackObject(false)]
            [EditorBrowsable(EditorBrowsableState.Never)]
            public struct EventIdDescriptor
            {
                [Key(ED_Id)]
                public int Id { get; set; }

                [Key(ED_Name)]
                public string Name { get; set; }

                const int ED_Id = 0;
                const int ED_Name = 1;
            }

            /// <summary>
            /// These int constants are array positions. The numbers must stay unique and keep their
            /// current values for existing peers to read entries correctly.
            /// </summary>
            const int LE_ATT_ID = 0;
            const int LE_ATT_TIMESTAMP_TICKS = 1;
            const int LE_ATT_LOG_LEVEL = 2;
            const int LE_ATT_FLAGS = 3;
            const int LE_ATT_METADATA_ID = 4;
            const int LE_ATT_OPERATION_ID = 5;
            const int LE_ATT_PHOTON_ID_NONCE = 6;
            const int LE_ATT_SCOPE = 7;
            const int LE_ATT_EVENT_ID = 8;
            const int LE_ATT_CATEGORY = 9;
            const int LE_ATT_MESSAGE = 10;
            const int LE_ATT_PROPERTIES = 11;
            const int LE_ATT_STATE = 12;
            const int LE_ATT_STATE_TYPE = 13;
            const int LE_ATT_EXCEPTION = 14;
            const int LE_ATT_ENTITY_ID = 15;
        }

        /****************************************************************/

        const string KEY_IS_SUCCESS               = "IsSuccess";
        const string KEY_IS_PERMISSION_DENIED     = "IsPermissionDenied";
        const string KEY_MESSAGE                  = "Message";
        const string KEY_CATEGORIES               = "Categories";
        const string KEY_ENTRIES                  = "Entries";
    }

}
