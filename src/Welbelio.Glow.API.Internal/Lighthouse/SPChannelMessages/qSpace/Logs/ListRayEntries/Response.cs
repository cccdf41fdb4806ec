/*
 * Returns the entries of a ray together with metadata records. The outer fields form a
 * string-keyed MessagePack map. The metadata and entry types, and the scope and event-id structs
 * inside entries, use integer keys and are written as MessagePack arrays in index order. Each
 * entry carries a MetadataId of type long, the same type as the Metadata dictionary keys and
 * LogMetadataDescriptor.Id.
 */
using MessagePack;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel;


namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Logs.ListRayEntries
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
        /// An int sent separately from Entries; nothing here ties it to Entries.Count.
        /// </summary>
        [Key(KEY_TOTAL_RECORD_COUNT)]
        public int TotalRecordCount { get; set; }

        /// <summary>
        /// Written as a MessagePack map with integer keys. A Dictionary holds each key once, so no
        /// id can appear twice.
        /// </summary>
        [Key(KEY_METADATA_RECORDS_DICTIONARY)]
        public Dictionary<long, LogMetadataDescriptor> Metadata { get; set; }

        [Key(KEY_ENTRIES)]
        public List<LogEntryDescriptor> Entries { get; set; }

        /***************************************************************/


        [MessagePackObject(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class LogMetadataDescriptor : SafeType
        {
            /// <summary>
            /// Serialized as a seven-element array, from Id at 0 through EntityId at 6. IsOrphan is
            /// the bool at position 1, so inserting a field before it would shift its position.
            /// </summary>
            [Key(MD_ATT_ID)]
            public long Id { get; set; }

            [Key(MD_ATT_IS_ORPHAN)]
            public bool IsOrphan { get; set; }

            [Key(MD_ATT_SERVICE_NAME)]
            public string ServiceName { get; set; }

            [Key(MD_ATT_MODULE_NAME)]
            public string ModuleName { get; set; }

            [Key(MD_ATT_ACTION_NAME)]
            public string ActionName { get; set; }

            [Key(MD_ATT_ENTITY_TYPE)]
            public string EntityType { get; set; }

            [Key(MD_ATT_ENTITY_ID)]
            public string EntityId { get; set; }

            const int MD_ATT_ID = 0;
            const int MD_ATT_IS_ORPHAN = 1;
            const int MD_ATT_SERVICE_NAME = 2;
            const int MD_ATT_MODULE_NAME = 3;
            const int MD_ATT_ACTION_NAME = 4;
            const int MD_ATT_ENTITY_TYPE = 5;
            const int MD_ATT_ENTITY_ID = 6;
        }


        [MessagePackObject(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class LogEntryDescriptor : SafeType
        {
            /// <summary>
            /// Serialized as a fifteen-element array with indices 0 to 14. Unlike the orphan-entry
            /// type, there is no EntityId at 15; a new member at 15 would line up with that type's
            /// EntityId position.
            /// </summary>
            [Key(LE_ATT_ID)]
            public long Id { get; set; }

            [Key(LE_ATT_TIMESTAMP_TICKS)]
            public long TimestampTicks { get; set; }

            [Key(LE_ATT_LOG_LEVEL)]
            public LogLevel LogLevel { get; set; }

            /// <summary>
            /// LogEntryFlags goes out as its underlying integer, as does LogLevel at index 2.
            /// </summary>
            [Key(LE_ATT_FLAGS)]
            public LogEntryFlags Flags { get; set; }

            [Key(LE_ATT_METADATA_ID)]
            public long MetadataId { get; set; }

            [Key(LE_ATT_OPERATION_ID)]
            public string OperationId { get; set; }

            /// <summary>
            /// A uint at index 6, so it is never negative.
            /// </summary>
            [Key(LE_ATT_PHOTON_ID_NONCE)]
            public uint PhotonId_Nonce { get; set; }

            /// <summary>
            /// A struct, so it is never null. When unset, it is written as Id 0, ParentId 0 and
            /// Value null.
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
            /// Property values are strings, and the map itself may be null.
            /// </summary>
            [Key(LE_ATT_PROPERTIES)]
            public Dictionary<string, string> Properties { get; set; }

            [Key(LE_ATT_STATE)]
            public string State { get; set; }

            [Key(LE_ATT_STATE_TYPE)]
            public string StateType { get; set; }

            /// <summary>
            /// A string, so any exception detail arrives as text rather than as an exception
            /// object.
            /// </summary>
            [Key(LE_ATT_EXCEPTION)]
            public string Exception { get; set; }


            /// <summary>
            /// Positions 0, 1 and 2 hold Id, ParentId and Value.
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
            /// Id sits at position 0 and Name at position 1.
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
            /// These are array positions. Each number must stay unique and unchanged, because peers
            /// read members by index, not by name.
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
        }

        /***************************************************************/

        const string KEY_IS_SUCCESS = "IsSuccess";
        const string KEY_IS_PERMISSION_DENIED = "IsPermissionDenied";
        const string KEY_MESSAGE = "Message";
        const string KEY_TOTAL_RECORD_COUNT = "TotalRecordCount";
        const string KEY_METADATA_RECORDS_DICTIONARY = "Metadata";
        const string KEY_ENTRIES = "Entries";

        /***************************************************************/
    }
}
